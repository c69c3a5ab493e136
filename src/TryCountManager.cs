/*
 * Decides at startup where game data comes from and reconciles the device and cloud copies. Start
 * reads DatabaseLoadMode: a login check shows the login popup, guest mode loads only device data,
 * and any other mode starts the cloud load. The cloud path waits up to ten seconds for
 * FBDataManager.completeDataLoad and lets whichever side has the higher try count win. It then
 * sets loadCloudFinish, which CloudSyncUIManager's spinner waits on alongside ReinforceManager's
 * flag. StartGoogleLinkage repeats the reconciliation for account linking and reports through
 * FBDataManager.firebaseSaveStauts for the save spinner.
 */
using System.Collections;
using UnityEngine;

public class TryCountManager : Singleton<TryCountManager>
{
    /// <summary>
    /// -1 means no record of attempts, on the device or in the cloud, and it signals a first start.
    /// </summary>
    public static int tryCount = -1;
    private static readonly int failTime = 10; //패자부활 10초 타임아웃
    /// <summary>
    /// Static flags read by CloudSyncUIManager.RotateSyncIcon; failedDBLoad selects its failure
    /// display.
    /// </summary>
    public static bool failedDBLoad = false;
    public static bool loadCloudFinish  = false;

    void Start()
    {
        //튜토리얼 체크 후 타입 결정
        StartModeSetting();
    }

    //게임시작 시 값을 가져오는 방식 설정
    private void StartModeSetting()
    {
        //처음들어왔을 때, 타입 결정 UI 출력, 이후 선택 시 StartTryCountManager 호출
        if(DatabaseLoadMode.DataLoadMode == DatabaseLoadMode.DataLoadModeEnum.LOGIN_CHECK_MODE)
        {
            CloudSyncUIManager.getInstance.ShowHideLoginPopUp(true);
            CloudSyncUIManager.getInstance.SetCloudSyncPopUpUI(false);
        }
        else if (DatabaseLoadMode.DataLoadMode == DatabaseLoadMode.DataLoadModeEnum.GUEST_MODE)
        {
            //디바이스 모드
            SetDeviceDataMode();
            CloudSyncUIManager.getInstance.ShowHideLoginPopUp(false);
            CloudSyncUIManager.getInstance.SetCloudSyncPopUpUI(false);
        }
        else
        {
            CloudSyncUIManager.getInstance.ShowHideLoginPopUp(false);
            CloudSyncUIManager.getInstance.SetCloudSyncPopUpUI(true);
            StartTryCountManager();
        }
    }
    
    //시도간 공유 값 가져오고 각각 값을 넣어줌
    public void StartTryCountManager()
    {
        // loadCloudFinish is cleared before the load starts so that a spinner started by a retry
        // waits for this run.
        loadCloudFinish = false;
        tryCount = LoadLocalTryCount();
        StartCoroutine(StartLoadData());
    }

    //버튼함수
    public void OnClickLoginWIthGoogleBtn()
    {
        CloudSyncUIManager.getInstance.ShowHideLoginPopUp(false);
        CloudSyncUIManager.getInstance.SetCloudSyncPopUpUI(true);
        StartTryCountManager();
    }

    //버튼함수
    public void OnClickGuestLoginBtn()
    {
        CloudSyncUIManager.getInstance.ShowHideGuestLoginPopUp(true);
    }
    //버튼함수
    public void OnClickGuestLoginYes()
    {
        CloudSyncUIManager.getInstance.ShowHideGuestLoginPopUp(false);
        CloudSyncUIManager.getInstance.ShowHideLoginPopUp(false);
        SetDeviceDataMode();
        DatabaseLoadMode.getInstance.SaveDataLoadMode(DatabaseLoadMode.DataLoadModeEnum.GUEST_MODE);
    }

    //버튼함수
    public void OnClickGuestLoginNo()
    {
        CloudSyncUIManager.getInstance.ShowHideGuestLoginPopUp(false);
    }

    //UI가 그려진 다음 데이터를 그리기위해서 0.1초 대기
    IEnumerator StartLoadData()
    {
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(CheckTryCountAndroid());
    }

    //로컬에 저장된 시도횟수 가져오기
    private int LoadLocalTryCount()
    {
        int tryTemp;
        if (PlayerPrefs.HasKey("ZALLAREL_COUNT"))
        {
            // The default argument cannot apply because HasKey was checked first; without the key
            // the result is -1.
            tryTemp = PlayerPrefs.GetInt("ZALLAREL_COUNT", tryCount);
        }
        else
        {
            tryTemp = -1;
        }

        return tryTemp;
    }

    //기기 내에 시도횟수 저장
    public void SaveTryCount()
    {
        PlayerPrefs.SetInt("ZALLAREL_COUNT", tryCount);
    }

    //모바일인 경우 시도횟수를 파이어베이스와 비교해서 넣어줌
    public IEnumerator CheckTryCountAndroid()
    {
        if (FBDataManager.getInstance.CheckInternetReachable()){
            CloudSyncUIManager.getInstance.StartSyncUI(3f);
            FBDataManager.getInstance.OnClickStartFBManager();
            //데이터 불러오는 시간 대기
            int retryCount = 0;

            // Polls once a second; if the data arrives only after the tenth wait, retryCount is
            // already 10 and the load is treated as timed out.
            while (!FBDataManager.completeDataLoad && retryCount < TryCountManager.failTime)
            {
                yield return new WaitForSeconds(1f);
                retryCount++;
            }

            //패자부활전
            if (retryCount < TryCountManager.failTime)
            {
                int cloudTryCount = FBDataManager.getInstance.GetDataValue1();

                // Branches by try count. If both are -1, it starts a new user and saves to
                // Firebase. If local is below cloud, as with local -1 and cloud 4, it copies the
                // cloud data to the device. Otherwise, including equal counts such as 5 and 5, it
                // pushes the device data to the cloud.
                if (TryCountManager.tryCount == -1 && cloudTryCount == -1) //신규 유저 Data Reset
                {
                    TryCountManager.tryCount = 0;
                    CoinManager.getInstance.SetFirstStart();
                    FBDataManager.getInstance.SaveToFirebase();
                    DatabaseLoadMode.getInstance.SaveDataLoadMode(DatabaseLoadMode.DataLoadModeEnum.ANDROID_MODE);
                    TryCountManager.loadCloudFinish = true;
                }
                else if (TryCountManager.tryCount < cloudTryCount) //클라우드 데이터화 값을 기기로 가져옴
                {
                    TryCountManager.tryCount = cloudTryCount;
                    KeyManager.getInstance.GetLoadKey(FBDataManager.getInstance.GetDataKey());
                    ReinforceManager.getInstance.SetLoadedSwordValue();
                    // int.Parse throws on score text that is not a whole number, which would end
                    // this coroutine before loadCloudFinish is set.
                    ScoreManager.getInstance.totalScore = int.Parse(FBDataManager.getInstance.zallarelScr);
                    KeyManager.getInstance.SaveAllPrefs();
                    ScoreManager.getInstance.UpdateScore();
                    TryCountManager.loadCloudFinish = true;
                }
                else //클라우드 데이터가 내 기기보다 낮을 때 클라우드 데이터 초기화
                {
                    ScoreManager.getInstance.StartScoreManager();
                    KeyManager.getInstance.SetSavedKey();
                    ReinforceManager.getInstance.SetLoadedSwordValue();
                    FBDataManager.getInstance.SaveToFirebase();
                    TryCountManager.loadCloudFinish = true;
                }
                ReinforceManager.getInstance.StartReinforceManager();
            }
            else //로딩 시간이 10초 넘었을 경우 처리
            { 
                // Falls back to device data; failedDBLoad makes the spinner show the connection
                // failure once both finish flags are set.
                failedDBLoad = true;
                KeyManager.getInstance.SetSavedKey();
                //remote로 불러오는 데이터값이 없을 때 기기 기반으로 로컬 데이터 불러옴
                if (tryCount == -1)
                {
                    TryCountManager.tryCount = 0;
                    Singleton<CoinManager>.getInstance.SetFirstStart();
                }
                else
                {
                    ScoreManager.getInstance.StartScoreManager();
                }
                ReinforceManager.getInstance.StartReinforceManager();
                TryCountManager.loadCloudFinish = true;
            }
        }
        else
        {
            // With no internet only the retry UI is shown, and loadCloudFinish stays false until a
            // retry succeeds.
            Singleton<CloudSyncUIManager>.getInstance.ShowRetryUI();
            yield break;
        }
    }

    private void SetDeviceDataMode()
    {
        // Loads from the device only, with the same first-start rule as the cloud path: no local
        // count means starting from zero and calling CoinManager.SetFirstStart.
        tryCount = LoadLocalTryCount();
        KeyManager.getInstance.SetSavedKey();

        if(TryCountManager.tryCount == -1)
        {
            TryCountManager.tryCount = 0;
            CoinManager.getInstance.SetFirstStart();
        }
        else
        {
            ScoreManager.getInstance.StartScoreManager();
        }

        ReinforceManager.getInstance.StartReinforceManager();
    }

    public IEnumerator StartGoogleLinkage()
    {
        // The save spinner gets ten seconds, matching the ten one-second polls below; the fail
        // panels are hidden after it starts.
        CloudSyncUIManager.getInstance.StartSaveSyncUI(10f);
        CloudSyncUIManager.getInstance.dbSaveFailUI.SetActive(false);
        CloudSyncUIManager.getInstance.dbConnectFailUI.SetActive(false);

        FBDataManager.getInstance.OnClickStartFBManager();
        //데이터 불러오는 시간 대기
        int retryCount = 0;

        while (!FBDataManager.completeDataLoad && retryCount < TryCountManager.failTime)
        {
            yield return new WaitForSeconds(1f);
            retryCount++;
        }

        //패자부활전
        if (retryCount < TryCountManager.failTime)
        {
            int cloudTryCount = FBDataManager.getInstance.GetDataValue1();

            // There is no new-user branch here: when the cloud count is not higher, device data
            // goes to the cloud. Success is reported at once only when cloud data is taken. The
            // push leaves the status at SAVING, so the spinner keeps waiting for that status to
            // change or for its ten seconds to end.
            if (TryCountManager.tryCount < cloudTryCount) //클라우드 데이터화 값을 기기로 가져옴
            {
                TryCountManager.tryCount = cloudTryCount;
                KeyManager.getInstance.GetLoadKey(FBDataManager.getInstance.GetDataKey());                
                ReinforceManager.getInstance.SetLoadedSwordValue();
                ScoreManager.getInstance.totalScore = int.Parse(FBDataManager.getInstance.zallarelScr);
                KeyManager.getInstance.SaveAllPrefs();
                ScoreManager.getInstance.UpdateScore();
                FBDataManager.firebaseSaveStauts = FBDataManager.FirebaseSaveStatus.SAVE_SUCCESS;

                ReinforceManager.getInstance.StartReinforceManager();
                ScoreManager.getInstance.StartScoreManager();
            }
            else //클라우드 데이터가 내 기기보다 낮을 때 클라우드 데이터 초기화
            {
                ScoreManager.getInstance.StartScoreManager();
                KeyManager.getInstance.SetSavedKey();
                ReinforceManager.getInstance.SetLoadedSwordValue();
                FBDataManager.getInstance.SaveToFirebase();
                FBDataManager.firebaseSaveStauts = FBDataManager.FirebaseSaveStatus.SAVING;
            }
        }
        else //로딩 시간이 10초 넘었을 경우 처리
        {
            // Timing out reports a save failure, which SaveRotateSync shows through dbSaveFailUI.
            FBDataManager.firebaseSaveStauts = FBDataManager.FirebaseSaveStatus.SAVE_FAIL;
        }
    }
}
