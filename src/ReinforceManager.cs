using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives one weapon through grades 0 to 10, then moves to the next of 100 weapons (index 0 to 99).
/// Reaching the last one sets gameAllClear and wraps the index back to 0.
/// </summary>
public class ReinforceManager : Singleton<ReinforceManager>
{
    /// <summary>
    /// A finished stage queues at most one of these; ShowBonusPopUp consumes it and resets it to
    /// NONE.
    /// </summary>
    private enum BonusPopUpStatus { NONE = 0, BADGE_POPUP_SHOW, STAGE_BONUS_POPUP_SHOW, END_GAME_POPUP_SHOW}
    private BonusPopUpStatus bonusPopUpStatus;

    // 강화 성공 기준 수치 (10단계)
    private static readonly int REINFORCE_FINISH_GRADE = 10;

    // 강화 비용 (300_Coin)
    public static readonly int ENCHANT_COST = 300;
    // 마지막 무기 인덱스
    private static readonly int END_SWORD_INDEX = 99;
    // 강화 완료 시 수치
    private static readonly int REINFORCE_FINISH_LEVEL = 100;

    public bool TestMode = false;

    // 무기 강화 단계 수치
    public int weaponGrade = 0;
    // 무기 배열 인덱스
    public int swordIndex = 0;
    // 무기 리스트
    public List<GameObject> swords;
    // 무기 리스트를 관리하는 부모 오브젝트
    public GameObject swordParent;
    // 현재 무기의 머터리얼
    public Material swordMat;

    // 무기 컬렉션에서 클릭한 무기 정보 확인 플래그
    private bool isCollectObserveMode = false;
    private int observeIdx = -1;

    // 최초 1회 데이터 로드 완료 이벤트 플래그
    public static bool loadFinishReinforceManager = false;

    public Sprite[] fogSprites;
    public GameObject fogObj;

    //무기 카테고티
    public int weaponCategory = -1;

    // 특별 강화 단계 여부
    private bool isSpecialStage = false;
    // 마지막 스테이지 여부
    private bool lastStage = false;

    // 클리어 게임 여부
    public bool gameAllClear = false;

    // 수동 강화 진행 여부
    public bool clickedManualReinforce = false;

    /// <summary>
    /// Subscribes only, with no matching unsubscribe, so each manager must live as long as this
    /// object.
    /// </summary>
    private void Start()
    {
        // 강화 슬라이드와 묶인 이벤트 등록
        Singleton<ReinforceUI>.getInstance.MoveSliderDel += ReinforceWeapon;
        // 강화 시작 이벤트 등록
        Singleton<CamManager>.getInstance.StartGameDele += StartGameDel;
    }

    #region 데이터 로드 이후 게임 세팅 관련

    /// <summary>
    /// The order matters. The saved index and grade must be loaded before the sword list,
    /// probability, special-stage flag and category are derived from them.
    /// </summary>
    public void StartReinforceManager()
    {
        CheckTestMode();
        SetSavedWeaponData();
        InitReinforceManager();
        SetSpecialStage();

        // 강화 확률 세팅 (게임 시작 시)
        Singleton<ProbabilityManager>.getInstance.SetReinforceProbability(swordIndex, weaponGrade, isSpecialStage);

        // 강화 수치 UI에 표시
        Singleton<ReinforceUI>.getInstance.UpdateReinforceLevel(weaponGrade.ToString());
        // 보너스 확률 값 세팅
        Singleton<ProbabilityManager>.getInstance.ResetBonusProbability(swordIndex);

        // 시작 시, 보여질 무기 활성화
        HideAllSwords();
        // swords is filled by SetSwordList inside InitReinforceManager, so that call must come
        // before this index.
        swords[swordIndex].SetActive(true);

        // 강화 완료시 뱃지 팝업
        SetWeaponCategoryIndex();

        // 강화 완료 시, 업적 뱃지 활성화
        Singleton<ReinforceUI>.getInstance.ResetBadges(weaponCategory, gameAllClear);

        // 최초 진입 스테이지 위치까지 scrollView 이동
        Singleton<ReinforceUI>.getInstance.ChangeScrollPos(swordIndex);

        Singleton<KeyManager>.getInstance.SaveAllPrefs();

        // Set only once everything above has run; other code waits on this static flag.
        loadFinishReinforceManager = true;
    }

    private void CheckTestMode()
    {
        if (TestMode)
        {
            // Test mode only speeds up the slider; the saved data is still read the same way.
            Singleton<ReinforceUI>.getInstance.sliderSpeed = 15.0f;
        }
    }

    private void HideAllSwords()
    {
        for (int i = 0; i < swords.Count; i++)
        {
            swords[i].SetActive(false);
        }
    }

    // 로드된 데이터를 각 변수에 넣어주는 함수
    public void SetLoadedSwordValue()
    {
        swordIndex = Singleton<KeyManager>.getInstance.GetValue2();
        weaponGrade = Singleton<KeyManager>.getInstance.GetValue3();
        gameAllClear = Singleton<KeyManager>.getInstance.GetValue4();
    }

    // 마지막으로 저장된 키 데이터를 로드하여 게임에 세팅하는 함수
    private void SetSavedWeaponData()
    {
        // Both branches read the same keys, so TestMode changes nothing here.
        if (!TestMode)
        {
            swordIndex = Singleton<KeyManager>.getInstance.GetValue2();
            weaponGrade = Singleton<KeyManager>.getInstance.GetValue3();
            gameAllClear = Singleton<KeyManager>.getInstance.GetValue4();
        }

        else
        {
            swordIndex = Singleton<KeyManager>.getInstance.GetValue2();
            weaponGrade = Singleton<KeyManager>.getInstance.GetValue3();
            gameAllClear = Singleton<KeyManager>.getInstance.GetValue4();
        }

        SetSavedWeponUI();
    }

    // 수집에서 확인 가능하도록 해당 무기 버튼 숨김 해제
    private void SetSavedWeponUI()
    {
        if (!gameAllClear)
        {
            // Only weapons before the current index are finished, so swordIndex 5 shows collection
            // buttons 0 to 4.
            for (int i = 0; i < swordIndex; i++)
            {
                Singleton<ReinforceUI>.getInstance.ShowCollectBtn(i);
                Singleton<ReinforceUI>.getInstance.ShowSword(i);
                Singleton<ReinforceUI>.getInstance.SetCollectionBtnAlpha(i, 1.0f);
            }
        }

        else if (gameAllClear)
        {
            // After a full clear every button is shown, whatever swordIndex now holds.
            for (int i = 0; i < REINFORCE_FINISH_LEVEL; i++)
            {
                Singleton<ReinforceUI>.getInstance.ShowCollectBtn(i);
                Singleton<ReinforceUI>.getInstance.ShowSword(i);
                Singleton<ReinforceUI>.getInstance.SetCollectionBtnAlpha(i, 1.0f);
            }
        }

        Singleton<ReinforceUI>.getInstance.ResetPlayArrow(swordIndex);
        // Stages are shown 1-based, so index 0 is stage 1.
        Singleton<ReinforceUI>.getInstance.UpdateStageUI(swordIndex + 1);
        UpdateWeaponNameLabel(swordIndex);
    }

    // 강화 단계 정보 1개를 저장하는 함수
    public void SaveCurrentWeaponGrade()
    {
        Singleton<KeyManager>.getInstance.SaveValue3(weaponGrade);
    }

    // 강화 중인 무기 정보를 저장하는 함수
    public void SaveCurrentStage()
    {
        Singleton<KeyManager>.getInstance.SaveValue2(swordIndex);
    }
    #endregion

    // -------------------------------------------------------- //

    #region 초기화 & 베이스 기능
    private void InitReinforceManager()
    {
        // 게임 상태 정보 초기화
        GameStatusManager.GameStatus = GameStatusManager.CurrentGameStatus.WAIT;

        SetSwordList();

        // 칼 강화 확률 초기화
        Singleton<ProbabilityManager>.getInstance.ResetProbability(swordIndex);

        // 칼 강화 단계 표시 초기화
        Singleton<ReinforceUI>.getInstance.UpdateReinforceLevel("0");

        // 칼 머터리얼 초기화
        ResetSwordMat();

        // 강화 완료시 뱃지 팝업
        bonusPopUpStatus = BonusPopUpStatus.NONE;
    }

    // UI 상 칼 리스트를 ReinforceManager에 가져옴
    private void SetSwordList()
    {
        // Appends without clearing, so a second call would duplicate every entry. It must run once
        // per list.
        foreach (Transform child in swordParent.transform)
        {
            swords.Add(child.gameObject);
        }
    }

    // 강화 관련 값들 초기화하는 함수
    private void ResetReinforceValues()
    {
        // Called when switching weapons: the grade returns to 0 and the bonus probability is
        // cleared before the new weapon's value is set.
        GameStatusManager.GameStatus = GameStatusManager.CurrentGameStatus.WAIT;
        weaponGrade = 0;

        Singleton<ReinforceUI>.getInstance.UpdateReinforceLevel(weaponGrade.ToString());
        Singleton<ReinforceUI>.getInstance.UpdateStageUI(swordIndex + 1);
        Singleton<ProbabilityManager>.getInstance.ClearBonusProbability();
        ResetSwordMat();
        Singleton<ProbabilityManager>.getInstance.ResetBonusProbability(swordIndex);
    }
    #endregion

    #region 강화 성공 / 실패 여부 확인 이후 이벤트 설정

    // 무기 강화 시도에 대한 결과 이벤트 처리
    // 성공 시 무기 강화 진행, 실패 시 보너스 확률 세팅 및 재시도
    private void ReinforceWeapon()
    {
        // Called by the slider delegate after the coins were already taken in OnClickReinforceBtn.
        bool isSuccessReinforce = Singleton<ProbabilityManager>.getInstance.SuccessReinforce();

        if (isSuccessReinforce)
        {
            EnchantSuccessEvent();

            // The 3 second delay on success matches the wait before auto-play returns to WAIT
            // below.
            Singleton<ReinforceUI>.getInstance.ShowReinforceBtn(3.0f);
        }
        else
        {
            EnchantFailEvent();
            Singleton<ReinforceUI>.getInstance.ShowReinforceBtn(0.0f);
        }

        // The material brightness follows the grade, so this must run after the grade changes.
        ResetSwordMat();

        // 강화 결과 확률 세팅
        Singleton<ProbabilityManager>.getInstance.SetReinforceProbability(swordIndex, weaponGrade, isSpecialStage);

        // 강화 결과 표시
        Singleton<ReinforceUI>.getInstance.UpdateReinforceLevel(weaponGrade.ToString());

        // 강화 시도 UI 표시
        TryCountManager.tryCount += 1;
        Singleton<KeyManager>.getInstance.SaveKeyToPrefs();
        Singleton<TryCountManager>.getInstance.SaveTryCount();

        //강화완료후 초기화해주는 함수
        ReinforceFinishEvent(isSuccessReinforce);
    }

    // 강화 성공 시의 이벤트
    private void EnchantSuccessEvent()
    {
        // Success only adds a grade. Grade 10 is handled by ReinforceFinishEvent, which resets it
        // to 0.
        weaponGrade += 1;
        Singleton<ProbabilityManager>.getInstance.ClearBonusProbability();
        Singleton<SoundManager>.getInstance.PlayEnchentSuccessSound();

        if (weaponGrade != REINFORCE_FINISH_GRADE)
        {
            Singleton<ParticleManager>.getInstance.ShowSuccessEffect();

            Singleton<ReinforceUI>.getInstance.ShowReinforceMsg(true);
            Singleton<KeyManager>.getInstance.SaveAllPrefs();
            // Plain success scores only below grade 10; the final step scores through the finish
            // event instead.
            Singleton<ScoreManager>.getInstance.ChangeTotalScore(0);
        }

        else
        {
            Singleton<ParticleManager>.getInstance.ShowCompleteEffect();
        }
    }

    // 강화 실패 시의 이벤트
    private void EnchantFailEvent()
    {
        Singleton<SoundManager>.getInstance.PlayEnchentFailSound();
        Singleton<ReinforceUI>.getInstance.ShowReinforceMsg(false);
        Singleton<ProbabilityManager>.getInstance.AddFailBonulProbability();
        Singleton<ScoreManager>.getInstance.ChangeTotalScore(1);
        Singleton<ReinforceUI>.getInstance.ShowBonusPercent();
    }

    // 강화가 완료되었을 때 진행되는 이벤트
    private void ReinforceFinishEvent(bool isSuccess)
    {
        if (weaponGrade == REINFORCE_FINISH_GRADE)
        {
            GameStatusManager.GameStatus = GameStatusManager.CurrentGameStatus.STAGE_CLEAR;
            // Auto-play stops at every finish so the finished weapon can be observed.
            Singleton<AutoPlayManager>.getInstance.StopAutoPlayMode();
            Singleton<ReinforceUI>.getInstance.autoplayBtn.SetActive(false);

            // 강화 완료 시, 해당 무기 강화 UI 관찰 상태 시작
            StartObserve();
            GetCurrentWeaponCategory();

            // The last weapon takes priority over the badge and stage bonus states set by
            // GetCurrentWeaponCategory.
            if (swordIndex == END_SWORD_INDEX)
            {
                bonusPopUpStatus = BonusPopUpStatus.END_GAME_POPUP_SHOW;
            }
            // 보너스 스테이지를 클리어한 상태에서 badge scene 노출되도록 하기 위함
            else if(isSpecialStage && bonusPopUpStatus != BonusPopUpStatus.BADGE_POPUP_SHOW)
            {
                bonusPopUpStatus = BonusPopUpStatus.STAGE_BONUS_POPUP_SHOW;
            }

            Singleton<ReinforceUI>.getInstance.ShowSuccessPopUp();
            Singleton<ScoreManager>.getInstance.ChangeTotalScore(2);

            // 강화 완료 후, 버튼 색상 초기화
            Singleton<ReinforceUI>.getInstance.ResetBadges(weaponCategory, gameAllClear);

            // 강화 완료 후, 스크롤뷰 위치 이동
            Singleton<ReinforceUI>.getInstance.ChangeScrollPos(swordIndex);

            // 현재 무기 버튼 복구
            Singleton<ReinforceUI>.getInstance.ShowSword(swordIndex);
            Singleton<ReinforceUI>.getInstance.ShowCollectBtn(swordIndex);

            // 강화 단계 초기화
            weaponGrade = 0;

            // 강화 중인 무기 인덱스 체크
            if (swordIndex < END_SWORD_INDEX)
            {
                swordIndex += 1;
            }

            // 모든 무기 강화 끝나면 초기화
            else
            {
                // Past index 99 the game wraps to 0 and marks the full clear.
                swordIndex = 0;
                Singleton<KeyManager>.getInstance.SaveValue2Clear();
                gameAllClear = true;
            }
            
            // 확률 초기화
            Singleton<ProbabilityManager>.getInstance.ResetProbability(swordIndex);

            // 키값 저장
            Singleton<KeyManager>.getInstance.SaveAllPrefs();
        }
        else
        {
            if (isSuccess)
            {
                if (!TestMode)
                {
                    // Waits for the success message before auto-play may try again; a failure
                    // returns at once.
                    Invoke("ChangeNowStateToWait", 3.0f);
                }
                else
                {
                    // 테스트 모드 시 딜레이 줄이기
                    Invoke("ChangeNowStateToWait", 0.1f);
                }
            }
            else
            {
                ChangeNowStateToWait();
            }
        }
    }

    private void ChangeNowStateToWait()
    {
        AutoPlayManager.nowStatus = AutoPlayManager.PlayStatus.WAIT;
    }
    #endregion

    // -------------------------------------------------------- //

    #region 무기 인스팩터 모드
    // 강화 완료 된 무기 현황판 모드 시작하는 함수
    private void StartObserve()
    {
        Singleton<ObserveManager>.getInstance.StartObserveMode();
        // Sprite index 1 is used while observing; 0 and 2 are restored by SetSpecialStage.
        ChangePosColor(1);

        // 강화 진척도 관련 UI 숨김
        Singleton<ReinforceUI>.getInstance.mainMenuUI.SetActive(false);
        Singleton<ReinforceUI>.getInstance.reinforcePropsUI.SetActive(false);
        Singleton<ReinforceUI>.getInstance.reinforceBtn.SetActive(false);
        
        if (AutoPlayManager.useAutoMode)
        {
            Singleton<ReinforceUI>.getInstance.observeUI.SetActive(false);
            Singleton<AutoPlayManager>.getInstance.SkipAutoModeToObserve();
        }
        else
        {
            Singleton<ReinforceUI>.getInstance.observeUI.SetActive(true);
        }
    }

    // 무기 현황판 모드 종료하고 다시 강화 원상태로 돌림
    public void EndObserve()
    {
        // 기본 카메라 반경 원상태 복귀
        SetSpecialStage();
        Singleton<ObserveManager>.getInstance.EndObserveMode();

        // 강화 진척도 관련 UI 보여짐
        Singleton<ReinforceUI>.getInstance.mainMenuUI.SetActive(true);
        Singleton<ReinforceUI>.getInstance.reinforcePropsUI.SetActive(true);

        if (!AutoPlayManager.useAutoMode)
        {
            Singleton<ReinforceUI>.getInstance.reinforceBtn.SetActive(true);
        }
        
        Singleton<ReinforceUI>.getInstance.observeUI.SetActive(false);
        Singleton<ReinforceUI>.getInstance.UpdateStageUI(swordIndex + 1);
    }

    // 관찰 종료 후 이벤트
    public void AfterFinishEvent()
    {
        ShowBonusPopUp();

        // 무기 강화 패널을 닫음
        Singleton<ReinforceUI>.getInstance.probValue.transform.parent.gameObject.SetActive(false);

        Singleton<ReinforceUI>.getInstance.OnOffReinforceInfoUI(false);
        // 칼 교체
        StartCollectEvent();
        // The grade is already 0 here, so this saves the fresh start of the next weapon.
        SaveCurrentWeaponGrade();
        Singleton<ReinforceUI>.getInstance.OnOffReinforceInfoUI(true);
        
        if (AutoPlayManager.useAutoMode)
        {
            Singleton<AutoPlayManager>.getInstance.SkipAutoModeToReinforce();
        }
    }

    // 강화 완료 후 칼 교체
    private void StartCollectEvent()
    {
        // swordIndex has already been advanced, so the previous weapon sits at swordIndex - 1.
        // Index 0 after a finish means the wrap from 99.
        if (swordIndex > 0)
        {
            if (swordIndex < swords.Count)
            {
                swords[swordIndex - 1].SetActive(false);
                swords[swordIndex].SetActive(true);
                ResetReinforceValues();
                Singleton<ReinforceUI>.getInstance.ResetPlayArrow(swordIndex);
                UpdateWeaponNameLabel(swordIndex);
            }
        }
        else
        {
            // Index 0 here means the full list was cleared, so 99 was the weapon shown last.
            swords[END_SWORD_INDEX].SetActive(false);
            swords[0].SetActive(true);
            ResetReinforceValues();
            Singleton<ReinforceUI>.getInstance.HidePlayArrow();
            UpdateWeaponNameLabel(0);
        }
    }
    #endregion

    #region 그 외 버튼 관련 함수
    // 강화 버튼 클릭 이벤트
    public void OnClickReinforceBtn()
    {
        // Coins are spent before the slider runs; the result is decided later in ReinforceWeapon.
        if (weaponGrade < REINFORCE_FINISH_GRADE)
        {
            if (Singleton<CoinManager>.getInstance.CheckNowCoinAvailable())
            {
                Singleton<CoinManager>.getInstance.ConsumeCoin(ENCHANT_COST);
                Singleton<CoinManager>.getInstance.UpdateCoin();

                if (!AutoPlayManager.useAutoMode)
                {
                    Singleton<ReinforceUI>.getInstance.DeactivateUI(Singleton<ReinforceUI>.getInstance.reinforceBtn);
                }
                Singleton<ReinforceUI>.getInstance.StartSlider();
            }
            // 보유 코인 비용보다 적으면 팝업
            else
            {
                // 자동강화가 설정된 상태에서 코인이 부족할 경우, 자동강화를 중지시킴
                AutoPlayManager.useAutoMode = false;
                Singleton<ReinforceUI>.getInstance.ShowAdsPopup();
            }
        }
    }

    // 컬렉션 버튼 클릭 이벤트
    public void OnClickCollectionBtn()
    {
        Singleton<ReinforceUI>.getInstance.ShowCollectionUI();
    }

    // 컬렉션 닫기 클릭 이벤트
    public void OnClickCloseBtn()
    {
        CheckAllClearGame();
        SetSpecialStage();
        Singleton<ReinforceUI>.getInstance.CloseCollectionUI();
    }

    private void ResetSwordMat()
    {
        // The colour channels are 0 to 1, so grade 0 gives black, grade 5 gives 0.5 grey and grade
        // 10 gives white.
        float color = weaponGrade * 0.1f;

        swordMat.color = new Color(color, color, color, 255);
    }

    // 무기 현황판 끝내기 버튼 이벤트
    public void OnClickEndObserveBtn()
    {
        EndObserve();
        Singleton<ReinforceUI>.getInstance.autoplayBtnImage.transform.parent.gameObject.SetActive(true);

        Singleton<ParticleManager>.getInstance.HideCompleteEffect();

        // Observing a collection item leaves the current weapon unchanged, so this only swaps the
        // model back. A real finish instead continues to AfterFinishEvent.
        if (isCollectObserveMode == true)
        {
            swords[observeIdx].SetActive(false);
            swords[swordIndex].SetActive(true);

            Singleton<ReinforceUI>.getInstance.ShowCollectionUI();

            string text = Singleton<LocalizeManager>.getInstance.GetSwordName(swordIndex);

            Singleton<ReinforceUI>.getInstance.SetWeaponNameLabel(weaponGrade, text);
            ResetSwordMat();
            isCollectObserveMode = false;
        }

        else
        {
            Singleton<ReinforceUI>.getInstance.ShowCollectionUI();
            if (!TestMode)
            {
                // The collection UI is shown briefly before the next weapon is set up.
                Invoke("AfterFinishEvent", 0.5f);
            }
            else
            {
                // 테스트 모드 시 딜레이 줄이기
                Invoke("AfterFinishEvent", 0.1f);
            }
        }
    }    
    
    // 광고 출력 시작 버튼 클릭 이벤트
    public void OnClickStartAdsBtn()
    {
        Singleton<SoundManager>.getInstance.PauseBgm();
        Singleton<ReinforceUI>.getInstance.CloseAdsPopup();
        Singleton<UnityAdsHelper>.getInstance.ShowRewardedAd();
    }

    // 완성된 무기 관찰 시작하기 버튼 클릭 이벤트
    public void OnClickObserveBtn()
    {
        Singleton<ReinforceUI>.getInstance.autoplayBtnImage.transform.parent.gameObject.SetActive(false);

        // 칼 교체가 되고 있는 시점에서(1 ~ 100) 해당 값을 참조해서 강화를 콜드 하기 때문에 현재의 인덱스를 불러와서 칼을 확인시켜주는 방식을 취함.
        string text = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.transform.Find("Image").GetChild(0).GetComponent<UnityEngine.UI.Text>().text;

        if(text != null)
        {
            // Converts to a 0-based sword index, so label "12" becomes index 11. A non-numeric
            // label throws here.
            observeIdx = int.Parse(text) - 1;
            swords[swordIndex].SetActive(false);
            swords[observeIdx].SetActive(true);

            // 칼 머터리얼 초기화 - 흰색으로 초기화, 밝은 상태가 되었고 ui로 가려서 색을 보이지 않음.
            swordMat.color = Color.white;
        }
        else
        {
            Debug.LogWarning("ERROR : Button Index Not Found");
        }

        
        // 무기 컬렉션 관찰 모드 켜짐
        isCollectObserveMode = true;

        // 무기 최초 강화 진행 상태(무기 확인 시 0(N)으로 보여지기 때문에 수정)
        string sword = Singleton<LocalizeManager>.getInstance.GetSwordName(observeIdx);
        // Collected weapons are always shown at grade 10, the finished grade.
        Singleton<ReinforceUI>.getInstance.SetWeaponNameLabel(REINFORCE_FINISH_GRADE, sword);

        // 컬렉션 창 끄고 UI 정리, 버튼과 무기
        Singleton<ReinforceUI>.getInstance.CloseCollectionUI();
        Singleton<ReinforceUI>.getInstance.UpdateStageUI(observeIdx + 1);

        // 완성된 무기 관찰 시작
        StartObserve();
    }

    // 상점 버튼 클릭 이벤트
    public void OnClickShopButton()
    {
        Singleton<ReinforceUI>.getInstance.ShowShopUI();
    }

    // 상점 닫기 버튼 클릭 이벤트
    public void OnClickShopCloseButton()
    {
        Singleton<ReinforceUI>.getInstance.CloseShopUI();
    }

    // 설정 버튼 클릭 이벤트
    public void OnClickSettingButton()
    {
        Singleton<ReinforceUI>.getInstance.ShowSettingUI();
    }

    // 설정 닫기 버튼 클릭 이벤트
    public void OnClickSettingCloseButton()
    {
        Singleton<ReinforceUI>.getInstance.HideeSettingUI();
    }

    // 내정보 팝업 닫기
    public void OnClickCloseMyInfoButton()
    {
        Singleton<ReinforceUI>.getInstance.CloseMyInfoUI();
    }

    // 내정보 팝업
    public void OnClickMyInfoButton()
    {
        Singleton<ReinforceUI>.getInstance.ShowMyInfoUI();
    }

    // 광고 팝업 닫기 버튼 클릭 이벤트
    public void OnClickCloseAdsButton()
    {
        Singleton<ReinforceUI>.getInstance.CloseAdsPopup();
    }

    // 광고 팝업에서 상점으로 넘어가는 버튼 클릭 이벤트
    public void OnClickMoveToShopButton()
    {
        Singleton<ReinforceUI>.getInstance.CloseAdsPopup();
        Singleton<ReinforceUI>.getInstance.ShowShopUI();
    }

    // 상점에서 골드 구매했을 때 이벤트
    public void PurchasedGoldEvent(int goldNum)
    {
        Singleton<ReinforceUI>.getInstance.CloseShopUI();
        Singleton<CoinManager>.getInstance.PurchaseCoin(goldNum);
        Singleton<SoundManager>.getInstance.ResumeBgm();

        if (DatabaseLoadMode.DataLoadMode == DatabaseLoadMode.DataLoadModeEnum.ANDROID_MODE)
        {
            Singleton<FBDataManager>.getInstance.SaveToFirebase();
        }
        else
        {
            Singleton<KeyManager>.getInstance.SaveAllPrefs();
        }
    }

    // 코인 팩 1 구입 버튼 클릭
    public void OnClickShopProduct00Btn()
    {
        IAPManager.Instance.BuyGOLD00();
    }

    // 코인 팩 2 구입 버튼 클릭
    public void OnClickShopProduct01Btn()
    {
        IAPManager.Instance.BuyGOLD01();
    }

    // 코인 팩 3 구입 버튼 클릭
    public void OnClickShopProduct02Btn()
    {
        IAPManager.Instance.BuyGOLD02();
    }

    public void OnClickAutoPlayMode()
    {
        if (Singleton<CoinManager>.getInstance.CheckNowCoinAvailable())
        {
            if(AutoPlayManager.useAutoMode == true)
            {
                Singleton<AutoPlayManager>.getInstance.StopAutoPlayMode();
            }
            else
            {
                Singleton<ReinforceUI>.getInstance.reinforceBtn.SetActive(false);
                Singleton<AutoPlayManager>.getInstance.StartAuto();
                Singleton<ReinforceUI>.getInstance.autoplayUI.SetActive(true);
            }
        }
        // 보유 코인 비용보다 적으면 팝업
        else
        {
            AutoPlayManager.useAutoMode = false;
            Singleton<ReinforceUI>.getInstance.ShowAdsPopup();
        }
    }

    public void OnClickStopAutoPlayYes()
    {
        Singleton<ReinforceUI>.getInstance.stopAutoplayPopUp.SetActive(false);
        Singleton<ReinforceUI>.getInstance.autoplayUI.SetActive(false);
        Singleton<AutoPlayManager>.getInstance.StopAutoPlayMode();
        Singleton<KeyManager>.getInstance.SaveAllPrefs();
    }

    public void OnClickStopAutoPlayNo()
    {
        Singleton<ReinforceUI>.getInstance.stopAutoplayPopUp.SetActive(false);
    }

    public void OnClickShowAutoPlayBG()
    {
        Singleton<ReinforceUI>.getInstance.stopAutoplayPopUp.SetActive(true);
    }

    public void OnClickRatingBtn()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL("https://itunes.apple.com/app/idAPP_STORE_ID");
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.onnongames.weaponshop1");
        }
        // 예외 대비하여 지정
        else
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.onnongames.weaponshop1");
        }
    }

    public void OnClickStartGameBtn()
    {
        Singleton<CamManager>.getInstance.StartMoveCam();
        Singleton<ReinforceUI>.getInstance.startUI.SetActive(false);
    }

    public void OnClickEndingPopUpBtn()
    {
        Singleton<ReinforceUI>.getInstance.endingPopUp.SetActive(false);
    }

    public void OnClickRestartPopUPBtn()
    {
        Singleton<ReinforceUI>.getInstance.restartPopUp.SetActive(false);
        Singleton<ReinforceUI>.getInstance.ResetPlayArrow(0);
        Singleton<ReinforceUI>.getInstance.playArrow.SetActive(true);
    }

    public void UpdateWeaponNameLabel(int idx)
    {
        string sword = Singleton<LocalizeManager>.getInstance.GetSwordName(idx);
        Singleton<ReinforceUI>.getInstance.SetWeaponNameLabel(sword);
    }

    public void UpdateWeaponNameLabel()
    {
        string sword = Singleton<LocalizeManager>.getInstance.GetSwordName(swordIndex);
        Singleton<ReinforceUI>.getInstance.SetWeaponNameLabel(sword);
    }
    #endregion
    #region 뱃지 관련 함수
    ///강화 전에 무기의 카테고리를 선별하는 함수
    private void GetCurrentWeaponCategory()
    {
        bool isSwordCategory = false;
        // The case values are the last index before each badge range starts in
        // SetWeaponCategoryIndex. For example, finishing 19 earns category 0, which that method
        // uses for indexes 20 to 31.
        switch (swordIndex)
        {
            #region 업적 카테고리 선정후 처리

            case 19: weaponCategory = 0; isSwordCategory = true; break;
            case 31: weaponCategory = 1; isSwordCategory = true; break;
            case 47: weaponCategory = 2; isSwordCategory = true; break;
            case 59: weaponCategory = 3; isSwordCategory = true; break;
            case 67: weaponCategory = 4; isSwordCategory = true; break;
            case 83: weaponCategory = 5; isSwordCategory = true; break;
            case 91: weaponCategory = 6; isSwordCategory = true; break;
            case 95: weaponCategory = 7; isSwordCategory = true; break;

            #endregion

        }

        //강화 스텍이 업적에 해당 할시
        if (isSwordCategory)
        {
            //전체 깬상태가 아니면 업적으로 사용
            if (!gameAllClear)
            {
                // The first pass earns a badge. After a full clear the same stages only give bonus
                // coins.
                bonusPopUpStatus = BonusPopUpStatus.BADGE_POPUP_SHOW;
                
            }

            //전체 깼다면 현재 남아있는 보너스 재화 업데이트 처리 
            else if (gameAllClear) bonusPopUpStatus = BonusPopUpStatus.STAGE_BONUS_POPUP_SHOW;
        }
    }
    #region 업적 카테고리별 순서

    //업적이 시작되는 스텍
    ///업적 사용에 해당되는 스텍
    ///0 : 19
    ///1 : 31
    ///2 : 47
    ///3 : 59
    ///4 : 67
    ///5 : 83
    ///6 : 91
    ///7 : 95 이후 업적 X

    #endregion

    //업적 효과 출력 함수
    private void ShowBonusPopUp()
    {
        // Every non-NONE state is consumed once, then cleared at the end.
        if (bonusPopUpStatus == BonusPopUpStatus.NONE) { return; }

        else if(bonusPopUpStatus == BonusPopUpStatus.BADGE_POPUP_SHOW)
        {
            Singleton<CoinManager>.getInstance.ChargeBonusCoin();
            Singleton<ReinforceUI>.getInstance.ShowGetBadgePopUp(weaponCategory);
        }
        else if (bonusPopUpStatus == BonusPopUpStatus.STAGE_BONUS_POPUP_SHOW)
        {
            Singleton<CoinManager>.getInstance.ChargeBonusCoin();
            Singleton<ReinforceUI>.getInstance.OnOffBonusCoinPopUp(true);
        }
        else if(bonusPopUpStatus == BonusPopUpStatus.END_GAME_POPUP_SHOW)
        {
           EndGameEvent();
        }

        bonusPopUpStatus = BonusPopUpStatus.NONE;
    }
    #endregion

    //무기 체크
    //인덱스 체크 함수
    private void SetWeaponCategoryIndex()
    {
        // Rebuilds the category of badges already earned from the saved index. Indexes up to 19
        // have earned none (-1).
        if (swordIndex <= 19) { weaponCategory = -1; }
        else if (swordIndex <= 31) { weaponCategory = 0; }
        else if (swordIndex <= 47) { weaponCategory = 1; }
        else if (swordIndex <= 59) { weaponCategory = 2; }
        else if (swordIndex <= 67) { weaponCategory = 3; }
        else if (swordIndex <= 83) { weaponCategory = 4; }
        else if (swordIndex <= 91) { weaponCategory = 5; }
        else if (swordIndex <= 95) { weaponCategory = 6; }
        else if (swordIndex < REINFORCE_FINISH_LEVEL) { weaponCategory = 7; }
    }

    public void StartGameDel()
    {
        Singleton<ReinforceUI>.getInstance.coinUI.SetActive(true);
        Singleton<ReinforceUI>.getInstance.mainMenuUI.SetActive(true);
        Singleton<ReinforceUI>.getInstance.reinforceUI.SetActive(true);
        Singleton<ReinforceUI>.getInstance.autoplayBtn.SetActive(true);
        fogObj.SetActive(true);
        StartCoroutine(ChangeFogAlpha(fogObj.GetComponent<SpriteRenderer>()));
    }

    //시작 나무 페이드인
    IEnumerator ChangeFogAlpha(SpriteRenderer rend)
    {
        float alpha = 0;
        // The alpha rises by 0.8 per second and the loop runs while alpha is below 250, so it runs
        // for a very long time. The final 255 alpha is only reached after that.
        while (rend.color.a < 250)
        {
            rend.color = new Color(255f, 255f, 255f, alpha);
            alpha += Time.deltaTime * 0.8f;

            yield return new WaitForFixedUpdate();
        }
        rend.color = new Color(255f, 255f, 255f, 255);
    }

    //보너스 스테이지 생성후 색상 변화 체크
    private void SetSpecialStage()
    {
        //10번째의 스텍
        if (swordIndex % 10 == 9)
        {
            isSpecialStage = true;
        }

        else
        {
            isSpecialStage = false;
        }

        ResetPosColor();
    }

    //색상 조절 함수
    private void ResetPosColor()
    {
        if (isSpecialStage)
        {
            ChangePosColor(2);
        }

        else ChangePosColor(0);
    }

    //마지막 스텍 도착시 처리 함수
    private void EndGameEvent()
    {
        Singleton<ReinforceUI>.getInstance.endingPopUp.SetActive(true);
        // Badge 8 belongs to finishing the last weapon, beyond categories 0 to 7.
        Singleton<ReinforceUI>.getInstance.badges[8].SetActive(true);
        lastStage = true;
    }

    private void CheckAllClearGame()
    {
        // The restart popup appears once, on the first collection close after the ending.
        if (lastStage == true)
        {
            Singleton<ReinforceUI>.getInstance.restartPopUp.SetActive(true);
            lastStage = false;
        }
    }

    private void ChangePosColor(int colorIdx)
    {
        fogObj.GetComponent<SpriteRenderer>().sprite = fogSprites[colorIdx];
    }
}
