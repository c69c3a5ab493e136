/*
 * Drives the cloud sync popup and its spinner. StartSyncUI spins an icon during a cloud load until
 * a minimum time has passed and both load flags, from TryCountManager and ReinforceManager, are
 * set. It then shows a finish icon or a connection failure, chosen by
 * TryCountManager.failedDBLoad. StartSaveSyncUI spins during a save until its time runs out or
 * FBDataManager's save status leaves SAVING. Both spinners use the endTime flag that ShowUiTimer
 * sets, and both close the popup after showing their result for one or two seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CloudSyncUIManager : Singleton<CloudSyncUIManager>
{
    //상태창
    public GameObject cloudSyncPopUp;

    public GameObject retryUI;
    public GameObject retryBtn;
    public GameObject retryText;
    public GameObject connectFailText;
    public GameObject dbConnectFailUI;
    public GameObject loginPopUp;
    public GameObject dbSaveFailUI;
    public GameObject guestLoginPopUp;
    public GameObject progressBG;
    public GameObject syncLoadBtn;
    public GameObject finishIcon;
    public GameObject internetConnectToast;

    /// <summary>
    /// Set by ShowUiTimer; each spinner resets it before starting its timer.
    /// </summary>
    bool endTime;

    public void SetCloudSyncPopUpUI(bool status)
    {
        cloudSyncPopUp.SetActive(status);
    }

    /// <summary>
    /// Shown when no internet is reachable at load time; it swaps the retrying text for the failure
    /// text and offers the retry button.
    /// </summary>
    public void ShowRetryUI()
    {
        retryText.SetActive(false);
        connectFailText.SetActive(true);
        retryBtn.SetActive(true);
    }

    public void CloseCloudSyncUI()
    {
        retryUI.SetActive(false);
    }



    /// <summary>
    /// Unlike StartSaveSyncUI, this does not activate cloudSyncPopUp, so the popup must already be
    /// visible when it is called.
    /// </summary>
    public void StartSyncUI(float time)
    {
        retryUI.SetActive(false);
        retryBtn.SetActive(false);
        progressBG.SetActive(true);
        StartCoroutine(RotateSyncIcon(time));
    }

    IEnumerator ShowUiTimer(float sec)
    {
        yield return new WaitForSeconds(sec);
        endTime = true;
    }

    IEnumerator RotateSyncIcon(float time)
    {
        syncLoadBtn.SetActive(true);
        float speed = 100;
        endTime = false;
        StartCoroutine(ShowUiTimer(time));

        // Keeps spinning while the timer is running or either load flag is still false, so the
        // spinner lasts at least time seconds and then until both loads report finished. Rotating
        // by 100 times fixedDeltaTime on each fixed step gives 100 degrees a second.
        while (!endTime || (!TryCountManager.loadCloudFinish || !ReinforceManager.loadFinishReinforceManager))
        {
            syncLoadBtn.transform.Rotate(Vector3.back * Time.fixedDeltaTime * speed);
            yield return new WaitForFixedUpdate();
        }
        float resultShowTime = 1f;
        if (TryCountManager.failedDBLoad == false)
        {
            syncLoadBtn.SetActive(false);
            finishIcon.SetActive(true);
            // Stores ANDROID_MODE, which StartModeSetting treats as neither login check nor guest,
            // so it sends that mode to cloud sync.
            DatabaseLoadMode.getInstance.SaveDataLoadMode(DatabaseLoadMode.DataLoadModeEnum.ANDROID_MODE);
        }
        else
        {
            syncLoadBtn.SetActive(false);
            progressBG.SetActive(false);
            dbConnectFailUI.SetActive(true);
            resultShowTime = 2f;
        }
        yield return new WaitForSeconds(resultShowTime);
        cloudSyncPopUp.SetActive(false);
    }

    public void StartSaveSyncUI(float time)
    {
        retryUI.SetActive(false);
        retryBtn.SetActive(false);
        progressBG.SetActive(true);
        cloudSyncPopUp.SetActive(true);
        StartCoroutine(SaveRotateSync(time));
    }

    IEnumerator SaveRotateSync(float time)
    {
        syncLoadBtn.SetActive(true);
        float speed = 100;

        endTime = false;

        StartCoroutine(ShowUiTimer(time));

        // Unlike the load spinner, this stops at whichever comes first: the time limit or the save
        // status leaving SAVING. If time runs out while the status is still SAVING, the else
        // branch reports a save failure.
        while (!endTime && (FBDataManager.firebaseSaveStauts == FBDataManager.FirebaseSaveStatus.SAVING))
        {
            syncLoadBtn.transform.Rotate(Vector3.back * Time.fixedDeltaTime * speed);
            yield return new WaitForFixedUpdate();
        }
        float resultShowTime = 1f;
        if (FBDataManager.firebaseSaveStauts == FBDataManager.FirebaseSaveStatus.SAVE_SUCCESS)
        {
            syncLoadBtn.SetActive(false);
            finishIcon.SetActive(true);
            ReinforceUI.getInstance.googleLoginBtn.SetActive(false);
            DatabaseLoadMode.getInstance.SaveDataLoadMode(DatabaseLoadMode.DataLoadModeEnum.ANDROID_MODE);
        }
        else
        {
            syncLoadBtn.SetActive(false);
            progressBG.SetActive(false);
            dbConnectFailUI.SetActive(false);
            dbSaveFailUI.SetActive(true);
            resultShowTime = 2f;
        }

        yield return new WaitForSeconds(resultShowTime);
        cloudSyncPopUp.SetActive(false);
    }


    public void OnClickRetryBtn()
    {
        retryBtn.SetActive(false);
        StartCoroutine(RetryConnect());
    }

    /// <summary>
    /// Restarting through StartTryCountManager clears loadCloudFinish and repeats the whole
    /// reachability check and load.
    /// </summary>
    IEnumerator RetryConnect()
    {
        connectFailText.SetActive(false);
        retryText.SetActive(true);
        yield return new WaitForSeconds(1);
        TryCountManager.getInstance.StartTryCountManager();
    }

    public void ShowHideLoginPopUp(bool status)
    {
        loginPopUp.SetActive(status);
    }

    public void ShowToastMsg()
    {
        StartCoroutine(ShowToastUI());
    }

    IEnumerator ShowToastUI()
    {
        internetConnectToast.SetActive(true);
        yield return new WaitForSeconds(2);
        internetConnectToast.SetActive(false);
    }


    public void ShowHideGuestLoginPopUp(bool status)
    {
        guestLoginPopUp.SetActive(status);
    }
}
