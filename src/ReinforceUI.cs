/*
 * Drives the reinforcement screen's UI: it shows and hides panels and pop-ups, fills the
 * collection buttons with weapon sprites, and runs timed effects as coroutines. Awake builds the
 * button list before Start subscribes AfterSliderEvent to MoveSliderDel, so a run started by
 * StartSlider fills the bar, raises the event, and then hides the slider. Weapon degree and name
 * are stored in two fields and joined by UpdateWeaponName whenever either changes. Every method
 * that takes an index reads collectButtons, which holds only the children that were active when
 * SetCollectButtons ran.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using Firebase.Auth;

public class ReinforceUI : Singleton<ReinforceUI>
{


    public Text probValue;
    public Text weaponName;

    public GameObject reinforceRoot;

    public GameObject collectionBoard;
    public GameObject collectButtonsParent;
    public GameObject playArrow;

    /// <summary>
    /// Degree and name are kept between calls so that changing only one of them still rebuilds the
    /// full label.
    /// </summary>
    private string currentWeaponDegree = "";
    private string currentWeaponName = "";

    /// <summary>
    /// SetCollectButtons appends the active children here in hierarchy order, after any entries
    /// already assigned in the inspector; the list position is the index that ShowCollectBtn,
    /// ShowSword and the other indexed methods use.
    /// </summary>
    public List<GameObject> collectButtons;

    public GameObject reinforceBtn;

    public GameObject reinforceSlider;
    public GameObject bonusPercent;

    private Coroutine sliderCoroutine;

    /// <summary>
    /// Fill amount gained per second. InitReinforceUI sets it to 0.8, which replaces any inspector
    /// value, so a fill from 0 to 1 takes about 1.25 seconds.
    /// </summary>
    public float sliderSpeed;

    public GameObject reinforceMsg;
    public GameObject successMsg;
    public GameObject failMsg;

    /// <summary>
    /// Kept so that a new message can stop the previous hide timer, which gives each message its
    /// full 0.7 seconds.
    /// </summary>
    private Coroutine reinforceMsgCoroutine;

    /// <summary>
    /// Raised once each time a slider fill reaches 1.
    /// </summary>
    public event Action MoveSliderDel;

    public GameObject successPopUp;
    public GameObject getBadgePopUp;
    public GameObject mainMenuUI;
    public GameObject reinforcePropsUI;
    public GameObject observeUI;
    public GameObject watchedAdsPopUp;
    public GameObject watchedCoinText;
    public GameObject startCoinPopUp;
    public GameObject bonusCoinPopUp;
    public GameObject endingPopUp;
    public GameObject restartPopUp;
    public GameObject stageUI;
    public GameObject shopUI;
    public GameObject settingUI;
    public GameObject myInfoUI;
    public GameObject adsUI;
    public GameObject[] badges;

    public ScrollRect swordScrollRect;

    private Coroutine moveBonusPercentCoroutine;

    public GameObject autoplayBtnImage;
    public GameObject autoplayUI;
    public GameObject stopAutoplayPopUp;

    public GameObject startUI;
    public GameObject coinUI;
    public GameObject reinforceUI;
    public GameObject autoplayBtn;

    public GameObject googleLoginBtn;

    /// <summary>
    /// Unity runs every Awake before any Start, so collectButtons is filled before other
    /// components' Start methods can index it.
    /// </summary>
    private void Awake()
    {
        InitReinforceUI();
    }

    private void Start()
    {
        MoveSliderDel += AfterSliderEvent;

    }

    private void InitReinforceUI()
    {
        startUI.SetActive(true);
        sliderSpeed = 0.8f;
        SetCollectButtons();
        autoplayUI.SetActive(false);
        getBadgePopUp.SetActive(false);

    }
    /// <summary>
    /// Sprite numbers start at 1 and go up only for active children, so the third active button
    /// gets Weapons/weapon3 and inactive children use no number. Each button's first child must
    /// have a child named Sword with an Image.
    /// </summary>
    private void SetCollectButtons()
    {
        int swordNum = 1;
        Sprite sprite = null;
        foreach (Transform collectButton in collectButtonsParent.transform)
        {
            if (collectButton.gameObject.activeSelf)
            {
                collectButtons.Add(collectButton.gameObject);
                var swordImage = collectButton.GetChild(0).Find("Sword").GetComponent<Image>();
                sprite = Resources.Load<Sprite>("Weapons/weapon" + swordNum.ToString());
                // overrideSprite leaves the Image's own sprite field unchanged.
                swordImage.overrideSprite = sprite;
                swordNum++;
            }
        }

    }

    public void UpdateReinforceLevel(string str)
    {
        currentWeaponDegree = str;

        UpdateWeaponName();

    }

    public void UpdateProbValue(float prob)
    {

        // The format shows at most one decimal and no leading zero, so 12.34 shows as 12.3 and 0.5
        // shows as .5.
        probValue.text = string.Format("{0:#.#}", prob);

    }

    public void ShowCollectionUI()
    {
        collectionBoard.SetActive(true);
    }

    public void CloseCollectionUI()
    {
        collectionBoard.SetActive(false);
    }

    /// <summary>
    /// Makes the button fully opaque and clickable, and hides the child named Image under its first
    /// child.
    /// </summary>
    public void ShowCollectBtn(int idx)
    {
        collectButtons[idx].GetComponent<CanvasGroup>().alpha = 1;
        collectButtons[idx].GetComponent<CanvasGroup>().interactable = true;
        collectButtons[idx].transform.GetChild(0).Find("Image").gameObject.SetActive(false);

    }

    public void ResetPlayArrow(int idx)
    {
        // SetParent keeps the world position by default, so the arrow is centred on its new button
        // only after localPosition is reset below.
        playArrow.transform.SetParent(collectButtons[idx].transform);
        collectButtons[idx].transform.GetComponent<CanvasGroup>().alpha = 1;

        collectButtons[idx].transform.GetComponent<CanvasGroup>().interactable = true;
        playArrow.GetComponent<RectTransform>().localPosition = Vector3.zero;

    }

    public void HidePlayArrow()
    {
        playArrow.SetActive(false);
    }

    public void ClosePlayArrow()
    {
        // Returns the arrow to the button container, centred and hidden, so it no longer follows
        // any one button.
        playArrow.transform.SetParent(collectButtonsParent.transform);

        playArrow.GetComponent<RectTransform>().localPosition = Vector3.zero;
        playArrow.SetActive(false);
    }

    public void ShowSword(int idx)
    {
        GameObject swordObj = collectButtons[idx].transform.GetChild(0).Find("Sword").gameObject;

        // Copies the text under the button's Image child into the Text two levels under Sword,
        // before the sword is shown.
        swordObj.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = collectButtons[idx].transform.GetChild(0).Find("Image").GetChild(0).GetComponent<Text>().text;
         
        swordObj.SetActive(true);
    }

    public void CloseReinforceRoot()
    {
        reinforceRoot.SetActive(false);
    }

    /// <summary>
    /// Each frame adds sliderSpeed times the frame time to fillAmount, which Image clamps at 1, so
    /// the loop ends. At 0.8 and 60 frames per second that is about 0.0133 a frame, or about 75
    /// frames.
    /// </summary>
    IEnumerator MoveSlider(GameObject sd)
    {
        sd.GetComponent<Image>().fillAmount = 0;

        while (sd.GetComponent<Image>().fillAmount < 1)
        {
            sd.GetComponent<Image>().fillAmount += sliderSpeed * Time.deltaTime;

            yield return null;
        }

        MoveSliderDel.Invoke();

    }

    void AfterSliderEvent()
    {
        reinforceSlider.SetActive(false);
    }

    /// <summary>
    /// The delay uses Invoke with a method name string, so renaming ShowReinforceBtnNow breaks the
    /// delayed path without a compile error.
    /// </summary>
    public void ShowReinforceBtn(float waitTime)
    {
        if (waitTime > 0)
        {
            Invoke("ShowReinforceBtnNow", waitTime);
        }
        else
        {
            ShowReinforceBtnNow();
        }
    }

    void ShowReinforceBtnNow()
    {
        // The stage and autoplay state is checked when the button is about to appear, not when it
        // was scheduled.
        if (GameStatusManager.GameStatus != GameStatusManager.CurrentGameStatus.STAGE_CLEAR && !AutoPlayManager.useAutoMode)
            reinforceBtn.SetActive(true);
    }

    public void StartSlider()
    {
        reinforceSlider.SetActive(true);

        var reinforceSliderObj = reinforceSlider.transform.Find("Slider").gameObject;

        if (sliderCoroutine != null)
        {
            sliderCoroutine = null;
        }

        sliderCoroutine = StartCoroutine(MoveSlider(reinforceSliderObj));

    }

    public void DeactivateUI(GameObject obj)
    {
        obj.SetActive(false);

    }

    public void SetSliderSpeed(float speed)
    {
        sliderSpeed = speed;
    }

    /// <summary>
    /// Exactly one of the success and fail texts is left active, and then the 0.7 second display
    /// timer restarts.
    /// </summary>
    public void ShowReinforceMsg(bool success)
    {
        if (success)
        {
            successMsg.SetActive(true);
            failMsg.SetActive(false);
        }
        else
        {
            successMsg.SetActive(false);
            failMsg.SetActive(true);
        }

        if (reinforceMsgCoroutine != null)
        {
            StopCoroutine(reinforceMsgCoroutine);
        }

        reinforceMsgCoroutine = StartCoroutine(ReinforceMsgShow());
    }

    IEnumerator ReinforceMsgShow()
    {

        reinforceMsg.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        reinforceMsg.SetActive(false);
    }

    public void ShowSuccessPopUp()
    {
        StartCoroutine(StartSuccessPopUp());

    }

    /// <summary>
    /// Stays fully visible for one second, then fades by half the frame time each frame, which
    /// takes about two more seconds, before it is deactivated.
    /// </summary>
    IEnumerator StartSuccessPopUp()
    {

        CanvasGroup c = successPopUp.GetComponent<CanvasGroup>();

        c.alpha = 1f;

        successPopUp.SetActive(true);
        yield return new WaitForSeconds(1f);

        while (c.alpha > 0)
        {
            c.alpha -= Time.deltaTime / 2;
            yield return null;
        }

        successPopUp.SetActive(false);

    }

    public void OnOffReinforceInfoUI(bool isShow)
    {
        // This hides the parent object of probValue, not just the text. The button is left alone
        // while autoplay is on.
        probValue.transform.parent.gameObject.SetActive(isShow);

        if (AutoPlayManager.useAutoMode == false)
        {
            reinforceBtn.SetActive(isShow);
        }

    }

    public void SetCollectionBtnAlpha(int idx, float value)
    {
        collectButtons[idx].GetComponent<CanvasGroup>().alpha = value;
    }

    public void ShowWatchedAdsUI(int coinAmount)
    {

        // Thousands separators depend on the current culture. For example, 12345 becomes "+
        // 12,345" and 0 becomes "+ 0".
        string resultCoinAmount = "+ " + string.Format("{0:#,###0}", coinAmount);


        watchedCoinText.GetComponent<Text>().text = resultCoinAmount;
        watchedAdsPopUp.SetActive(true);

    }

    public void OnClickCloseWatchedAdsPopUp()
    {
        watchedAdsPopUp.SetActive(false);
    }

    public void ShowStartCoinPopUp()
    {
        startCoinPopUp.SetActive(true);
    }

    public void OnClickStartCoinPopUp()
    {
        startCoinPopUp.SetActive(false);
    }

    public void SetWeaponNameLabel(string name)
    {
        currentWeaponName = name;
        UpdateWeaponName();
    }

    public void SetWeaponNameLabel(int degree, string name)
    {
        currentWeaponDegree = degree.ToString();
        currentWeaponName = name;
        UpdateWeaponName();
    }

    private void UpdateWeaponName()
    {
        // A degree of 5 gives "+5 " followed by the current name.
        weaponName.text = "+" + currentWeaponDegree + " " + currentWeaponName;

    }

    public void UpdateStageUI(int stage)
    {
        stageUI.GetComponent<Text>().text = "# " + stage.ToString();
    }

    public void ShowShopUI()
    {
        shopUI.SetActive(true);
    }

    public void CloseShopUI()
    {
        shopUI.SetActive(false);
    }

    public void ShowSettingUI()
    {
        // Only hides the login button; this method does not show it again in other modes.
        if (DatabaseLoadMode.DataLoadMode == DatabaseLoadMode.DataLoadModeEnum.ANDROID_MODE)
        {
            googleLoginBtn.SetActive(false);
        }

        settingUI.SetActive(true);
    }

    public void HideeSettingUI()
    {
        settingUI.SetActive(false);
    }

    public void ShowMyInfoUI()
    {
        myInfoUI.SetActive(true);
    }

    public void CloseMyInfoUI()
    {
        myInfoUI.SetActive(false);
    }

    /// <summary>
    /// Badges up to and including idx are shown and the rest are hidden. With five badges and idx
    /// 2, badges 0 to 2 show and 3 to 4 hide. An idx of -1 hides all of them, and gameAllClear
    /// shows all regardless of idx.
    /// </summary>
    public void ResetBadges(int idx, bool gameAllClear)
    {
        for (int i = 0; i < badges.Length; i++)
        {
            if (!gameAllClear)
            {
                if (i <= idx)
                {
                    badges[i].SetActive(true);
                }
                else
                {
                    badges[i].SetActive(false);
                }
            }
            else // all clear
            {
                badges[i].SetActive(true);
            }

        }

    }

    /// <summary>
    /// A position of 1 is the top of the list, and each index step moves down 1%. Index 30 gives
    /// 0.7, index 100 or more gives 0, and negative indexes clamp to 1.
    /// </summary>
    public void ChangeScrollPos(int index)
    {
        float result = 1f - 0.01f * index;

        if (result < 0f)
        {
            result = 0f;
        }
        else if (result > 1f)
        {
            result = 1f;
        }

        swordScrollRect.verticalNormalizedPosition = result;
    }

    public void ShowBonusPercent()
    {
        // Stops any running rise first, so two coroutines never move the same text at once.
        if (moveBonusPercentCoroutine != null)
        {
            StopCoroutine(moveBonusPercentCoroutine);
            moveBonusPercentCoroutine = null;
        }

        bonusPercent.GetComponent<Text>().color = Color.yellow;

        moveBonusPercentCoroutine = StartCoroutine(MoveBonusPercent());
    }

    /// <summary>
    /// The text fades to transparent over 0.8 seconds in scaled time. Meanwhile it moves one unit
    /// along its own up axis per step, waiting at least 0.01 seconds each time, until its local y
    /// reaches -120. When world and local units match, that is 50 steps from -170.
    /// </summary>
    IEnumerator MoveBonusPercent()
    {

        bonusPercent.transform.localPosition = new Vector3(395, -170, 0);

        bonusPercent.SetActive(false);

        bonusPercent.SetActive(true);
        bonusPercent.GetComponent<Text>().CrossFadeAlpha(0, 0.8f, false);
       
        while (bonusPercent.transform.localPosition.y < -120)
        {

            bonusPercent.transform.Translate(Vector3.up);
            yield return new WaitForSeconds(0.01f);
        }

        bonusPercent.SetActive(false);
        bonusPercent.transform.localPosition = new Vector3(395, -170, 0);
    }

    public void ShowAdsPopup()
    {
        adsUI.SetActive(true);
    }

    public void CloseAdsPopup()
    {
        adsUI.SetActive(false);
    }

    /// <summary>
    /// badgeNum is a zero-based index into badges, the same as in ResetBadges. The popup's Badge
    /// child takes that badge's sprite.
    /// </summary>
    public void ShowGetBadgePopUp(int badgeNum)
    {
        Sprite spr = badges[badgeNum].GetComponent<Image>().sprite;
        getBadgePopUp.transform.Find("Badge").GetComponent<Image>().sprite = spr;
        getBadgePopUp.SetActive(true);


    }

    public void ResetBonusPercentValue(float value)
    {
        // Uses current-culture formatting, so 2.5 becomes "+ 2.5".
        string result = "+ " + value.ToString();
        bonusPercent.GetComponent<Text>().text = result;
    }

    public void OnOffBonusCoinPopUp(bool isShow)
    {
        bonusCoinPopUp.SetActive(isShow);
    }

    public void OnClickCloseBadgePopUp()
    {
        getBadgePopUp.SetActive(false);
    }
}
