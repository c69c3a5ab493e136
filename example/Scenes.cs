// The start's two scenes, built in code as the editor would have saved them: every component that
// the scripts reach, every serialized field set, every object named and placed where the scripts
// look, and each button bound to the handler that the scripts give it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public partial class Host
{
    /// <summary>Each pressable button by name: its object and its handler.</summary>
    public readonly Dictionary<string, (GameObject button, Action handler)> buttons = new Dictionary<string, (GameObject, Action)>();
    /// <summary>The buttons that act while held: pressed, held for a moment, then let go.</summary>
    public readonly Dictionary<string, Action> releases = new Dictionary<string, Action>();
    /// <summary>
    /// Every object made by Panel, in build order; Show lists the active ones. BuildLogo clears
    /// this and buttons, while BuildGame only adds to them.
    /// </summary>
    public readonly List<GameObject> panels = new List<GameObject>();

    /// <summary>
    /// Set by BuildLogo and cleared by BuildGame, which is how Show tells which scene is up.
    /// </summary>
    public Image logo;
    public ReinforceManager reinforce;
    public ReinforceUI ui;
    public SoundManager sound;
    public GameObject weapon;
    public GameObject camera;
    public EnchantSimulator simulator;

    private void BuildLogo()
    {
        // Clearing here leaves no button from the game scene pressable while the logo is up.
        buttons.Clear();
        panels.Clear();
        logo = Add<Image>(Make("Logo"));
        // The logo image goes to SpriteManager, and its logoImage is the only field set in this
        // scene.
        Add<SpriteManager>(Make("SpriteManager")).logoImage = logo;
    }

    private void BuildGame()
    {
        logo = null;
        // The canvas is the root of every panel but is not a panel itself, so Show never lists it.
        var canvas = Make("Canvas");

        // The world: camera, weapons, fog and the points the inspect view moves between.
        var cam = camera = Make("GameCamera");
        cam.transform.position = new Vector3(0, 10, -10);
        // Weapon is the only object built with a BoxCollider, and it starts disabled, so
        // Host.Picked finds nothing until it is enabled.
        weapon = Make("Weapon", null, true, typeof(BoxCollider));
        weapon.GetComponent<BoxCollider>().enabled = false;
        weapon.transform.localScale = new Vector3(10, 10, 10);
        // weapon1 to weapon100 all start active; Show names the first active child, so weapon1
        // until the others are hidden.
        for (int i = 1; i <= 100; i++)
        {
            Make("weapon" + i, weapon);
        }
        var resetPos = Make("WeaponResetPos");
        // The reset point copies Weapon's scale of 10, so both hold the same size.
        resetPos.transform.localScale = weapon.transform.localScale;
        var moveTarget = Make("ObservePos");
        moveTarget.transform.position = new Vector3(0, 1, -3);
        var fog = Make("Fog", null, false, typeof(SpriteRenderer));

        // The start screen and the game's main UI.
        var startUI = Panel("StartUI", canvas, true);
        // Handlers are lambdas that read fields such as reinforce, ui and scoreManager when
        // pressed, not when built, so they may name managers assigned further down this method.
        Button("start", startUI, () => reinforce.OnClickStartGameBtn(), "Start", "시작", "开始", "スタート");
        var coinUI = Panel("CoinUI", canvas, false);
        // Labels given no text start empty, and Show skips them until a script writes to them.
        var coinText = Label("Coins", coinUI);
        var mainMenu = Panel("MainMenu", canvas, false);
        var score = Label("Score", mainMenu);
        Button("collection", mainMenu, () => reinforce.OnClickCollectionBtn(), "Collection", "컬렉션", "收藏", "コレクション");
        Button("shop", mainMenu, () => reinforce.OnClickShopButton(), "Shop", "상점", "商店", "ショップ");
        Button("settings", mainMenu, () => reinforce.OnClickSettingButton(), "Settings", "설정", "设置", "設定");
        Button("my_info", mainMenu, () => reinforce.OnClickMyInfoButton(), "My info", "내 정보", "我的信息", "マイ情報");
        Button("rank", mainMenu, () => scoreManager.OnClickRankBtn(), "Rank", "랭킹", "排行榜", "ランキング");

        var reinforceUI = Panel("ReinforceUI", canvas, false);
        var props = Make("ReinforceProps", reinforceUI);
        var weaponName = Label("WeaponName", props);
        var stage = Label("Stage", props);
        var info = Make("ReinforceInfo", reinforceUI);
        var prob = Label("Probability", info);
        var bonus = Label("BonusPercent", info);
        // The bonus label starts hidden, as do the slider and the result message below.
        bonus.gameObject.SetActive(false);
        var enchant = Button("enchant", reinforceUI, () => reinforce.OnClickReinforceBtn(), "Enchant", "강화", "强化", "強化");
        var slider = Make("ReinforceSlider", reinforceUI, false);
        // The bar must be an Image on a child named Slider, since Show finds it by that name to
        // print its fill.
        var bar = Add<Image>(Make("Slider", slider));
        var msg = Make("ReinforceMsg", reinforceUI, false);
        var success = Label("SuccessMsg", msg, "Success!", "강화 성공!", "强化成功!", "強化成功!").gameObject;
        var fail = Label("FailMsg", msg, "Failed", "강화 실패", "强化失败", "強化失敗").gameObject;

        // The auto button is registered but hidden, so CanPress refuses it until a script shows
        // it.
        var autoBtn = Button("auto", canvas, () => reinforce.OnClickAutoPlayMode(), "Auto", "자동", "自动", "オート");
        autoBtn.SetActive(false);
        var autoImage = Make("AutoPlayImage", autoBtn);
        var autoUI = Panel("AutoPlayUI", canvas, false);
        Button("auto_stop", autoUI, () => reinforce.OnClickShowAutoPlayBG(), "Auto-play running", "자동 강화 중", "自动强化中", "自動強化中");
        var stopAuto = Panel("StopAutoPlayPopUp", canvas, false);
        Label("StopAutoText", stopAuto, "Stop auto-play?", "자동 강화를 멈출까요?", "停止自动强化？", "自動強化を止めますか？");
        // Buttons given no label strings get no child label.
        Button("auto_stop_yes", stopAuto, () => reinforce.OnClickStopAutoPlayYes());
        Button("auto_stop_no", stopAuto, () => reinforce.OnClickStopAutoPlayNo());

        var observeUI = Panel("ObserveUI", canvas, false);
        Button("observe_end", observeUI, () => reinforce.OnClickEndObserveBtn(), "Close", "닫기", "关闭", "閉じる");
        var observe = Add<ObserveManager>(Make("ObserveManager"));
        // move_up and move_down act while held: Click runs them, lets half a second pass, then
        // runs the release.
        var moveUp = Button("move_up", observeUI, () => observe.OnClickMoveUpBtn());
        var moveDown = Button("move_down", observeUI, () => observe.OnClickMoveDownBtn());
        // Both share one release handler, under the name as the script spells it.
        releases["move_up"] = releases["move_down"] = () => observe.OnCliceMoveEnd();

        // The collection board: 100 slots, each a pressed button with its cover and its weapon.
        var board = Panel("CollectionBoard", canvas, false);
        // The board's layout is CollectionBoard, SwordScroll, CollectButtons, then Slot i holding
        // the collect button with Image/Number and Sword/Frame/Name; Show counts on this order.
        var scroll = Add<ScrollRect>(Make("SwordScroll", board));
        var slots = Make("CollectButtons", scroll.gameObject);
        for (int i = 1; i <= 100; i++)
        {
            var slot = Make("Slot" + i, slots);
            // Each slot starts faint at alpha 0.3 and non-interactable, so CanPress refuses every
            // collect button until a script opens its group.
            var group = Add<CanvasGroup>(slot);
            group.alpha = 0.3f;
            group.interactable = false;
            // All 100 slots share one handler; only the selection that Click sets tells the script
            // which slot was pressed.
            var pressed = Button("collect" + i, slot, () => reinforce.OnClickObserveBtn());
            // One string gives a plain label with no LocalizeValue, so the slot number reads the
            // same in every language.
            Label("Number", Make("Image", pressed), i.ToString());
            // Sword starts hidden; Show counts a weapon as collected once this object is active.
            var sword = Make("Sword", pressed, false);
            Add<Image>(sword);
            Label("Name", Make("Frame", sword));
        }
        // The arrow is built directly rather than through Make, so it has a RectTransform, stays
        // active and is not a panel.
        var arrow = new GameObject("PlayArrow", typeof(RectTransform));
        arrow.transform.SetParent(board.transform);
        Button("collection_close", board, () => reinforce.OnClickCloseBtn(), "Close", "닫기", "关闭", "閉じる");

        // Popups.
        var successPopUp = Panel("SuccessPopUp", canvas, false);
        // This popup gets a CanvasGroup of its own, left at its defaults.
        Add<CanvasGroup>(successPopUp);
        Label("SuccessText", successPopUp, "Complete! +1,000", "강화 완료! +1,000", "强化完成! +1,000", "強化完了! +1,000");
        var badgePopUp = Panel("GetBadgePopUp", canvas, false);
        Add<Image>(Make("Badge", badgePopUp));
        Label("BadgeText", badgePopUp, "New badge! +5,000 coins", "새 배지 획득! +5,000 코인", "获得新徽章! +5,000 金币", "新しいバッジ! +5,000コイン");
        Button("badge_ok", badgePopUp, () => ui.OnClickCloseBadgePopUp());
        var adsDone = Panel("WatchedAdsPopUp", canvas, false);
        var watchedCoins = Label("WatchedCoins", adsDone);
        Button("coins_ok", adsDone, () => ui.OnClickCloseWatchedAdsPopUp());
        var startCoin = Panel("StartCoinPopUp", canvas, false);
        Label("StartCoinText", startCoin, "Welcome gift: 50,000 coins", "시작 보상: 50,000 코인", "开始奖励：50,000 金币", "スタート報酬：50,000コイン");
        Button("start_coin_ok", startCoin, () => ui.OnClickStartCoinPopUp());
        var bonusCoin = Panel("BonusCoinPopUp", canvas, false);
        Label("BonusCoinText", bonusCoin, "Stage bonus +5,000 coins", "스테이지 보너스 +5,000 코인", "关卡奖励 +5,000 金币", "ステージボーナス +5,000コイン");
        Button("bonus_ok", bonusCoin, () => ui.OnOffBonusCoinPopUp(false));
        var ending = Panel("EndingPopUp", canvas, false);
        Label("EndingText", ending, "All 100 weapons finished!", "100개의 무기를 모두 완성했습니다!", "全部 100 件武器已完成！", "100個の武器をすべて完成しました！");
        Button("ending_ok", ending, () => reinforce.OnClickEndingPopUpBtn());
        var restart = Panel("RestartPopUp", canvas, false);
        Label("RestartText", restart, "A new round begins", "새로운 회차가 시작됩니다", "新一轮开始", "新しい周回が始まります");
        Button("restart_ok", restart, () => reinforce.OnClickRestartPopUPBtn());

        var shop = Panel("ShopUI", canvas, false);
        Label("ShopTitle", shop, "Shop", "상점", "商店", "ショップ");
        Button("buy0", shop, () => reinforce.OnClickShopProduct00Btn(), "600,000 coins", "600,000 코인", "600,000 金币", "600,000コイン");
        Button("buy1", shop, () => reinforce.OnClickShopProduct01Btn(), "1,400,000 coins", "1,400,000 코인", "1,400,000 金币", "1,400,000コイン");
        Button("buy2", shop, () => reinforce.OnClickShopProduct02Btn(), "1,500,000 coins", "1,500,000 코인", "1,500,000 金币", "1,500,000コイン");
        // IAPManager.Instance is read when pressed; its object is only made near the end of this
        // method.
        Button("restore", shop, () => IAPManager.Instance.RestorePurchases(), "Restore purchases", "구매 복원", "恢复购买", "購入の復元");
        Button("shop_close", shop, () => reinforce.OnClickShopCloseButton());

        var ads = Panel("AdsUI", canvas, false);
        Label("AdsText", ads, "Not enough coins. Watch an ad for 30,000 coins?", "코인이 부족합니다. 광고를 보고 30,000 코인을 받을까요?", "金币不足。观看广告获得 30,000 金币？", "コインが足りません。広告を見て30,000コインをもらいますか？");
        Button("ads_watch", ads, () => reinforce.OnClickStartAdsBtn());
        Button("ads_shop", ads, () => reinforce.OnClickMoveToShopButton());
        Button("ads_close", ads, () => reinforce.OnClickCloseAdsButton());

        var setting = Panel("SettingUI", canvas, false);
        Label("SettingTitle", setting, "Settings", "설정", "设置", "設定");
        // The music and effects buttons each get two children, off built hidden and on built
        // shown, wired below as the sound switch pairs.
        var bgm = Button("music", setting, () => sound.OnClickBgmOnOff(), "Music", "배경음", "音乐", "BGM");
        var sfx = Button("effects", setting, () => sound.OnClickSfxOnOff(), "Effects", "효과음", "音效", "効果音");
        Button("rate", setting, () => reinforce.OnClickRatingBtn(), "Rate", "평가하기", "评分", "評価する");
        Button("language", setting, () => localize.OnClickOpenLanguageBtn(), "Language", "언어", "语言", "言語");
        // Kept so that ReinforceUI gets it as googleLoginBtn.
        var googleLink = Button("google_link", setting, () => fb.OnClickGoogleLinkage(), "Link Google", "구글 연동", "关联 Google", "Google連携");
        Button("settings_close", setting, () => reinforce.OnClickSettingCloseButton());

        var myInfo = Panel("MyInfoUI", canvas, false);
        Label("MyInfoTitle", myInfo, "My info", "내 정보", "我的信息", "マイ情報");
        // Nine badges, Badge1 to Badge9, start hidden, each with a sprite named badge1 to badge9;
        // Show lists the active ones by object name.
        var badges = new GameObject[9];
        for (int i = 0; i < badges.Length; i++)
        {
            badges[i] = Make("Badge" + (i + 1), myInfo, false);
            Add<Image>(badges[i]).sprite = new Sprite { name = "badge" + (i + 1) };
        }
        Button("my_info_close", myInfo, () => reinforce.OnClickCloseMyInfoButton());

        var langPopup = Panel("SelectLangPopup", canvas, false);
        Label("LangTitle", langPopup, "Language", "언어", "语言", "言語");
        var checks = new GameObject[4];
        // flags and flagLanguages are parallel: flag_chinese passes 6, flag_english 10, and so on
        // in order.
        string[] flags = { "chinese", "english", "japanese", "korean" };
        int[] flagLanguages = { 6, 10, 22, 23 };
        for (int i = 0; i < flags.Length; i++)
        {
            // The value is copied to a local because the lambda runs later: capturing i itself
            // would see 4 after the loop and index past the array.
            int language = flagLanguages[i];
            var flag = Button("flag_" + flags[i], langPopup, () => localize.OnClickSpecificFlag(language));
            // Each flag gets a hidden Check child; the four go to LocalizeUI as langCheckObj in
            // flag order.
            checks[i] = Make("Check", flag, false);
        }
        var langOk = Button("lang_ok", langPopup, () => localize.OnClickLangOkBtn(), "OK", "확인", "确定", "OK");

        var exitPanel = Panel("ExitPanel", canvas, false);
        Label("ExitText", exitPanel, "Quit the game?", "게임을 종료할까요?", "退出游戏？", "ゲームを終了しますか？");
        var exit = Add<ExitGameManager>(Make("ExitGameManager"));
        exit.exitPanel = exitPanel;
        Button("exit_yes", exitPanel, () => exit.OnClickExitYes());
        Button("exit_no", exitPanel, () => exit.OnClickExitNo());

        // Login and cloud sync.
        var login = Panel("LoginPopUp", canvas, false);
        Label("LoginText", login, "Choose how to play", "로그인 방식 선택", "选择登录方式", "ログイン方法を選択");
        Button("google_login", login, () => tryCount.OnClickLoginWIthGoogleBtn(), "Google login", "구글 로그인", "Google 登录", "Googleログイン");
        Button("guest_login", login, () => tryCount.OnClickGuestLoginBtn(), "Guest", "게스트", "游客", "ゲスト");
        var guest = Panel("GuestLoginPopUp", canvas, false);
        Label("GuestText", guest, "Play as guest? Progress stays on this device.", "게스트로 시작할까요? 진행은 이 기기에만 저장됩니다.", "以游客身份开始？进度只保存在本设备。", "ゲストで始めますか？進行はこの端末にのみ保存されます。");
        Button("guest_yes", guest, () => tryCount.OnClickGuestLoginYes());
        Button("guest_no", guest, () => tryCount.OnClickGuestLoginNo());
        // The cloud-sync objects are wired straight into CloudSyncUIManager's fields as they are
        // built.
        var sync = Add<CloudSyncUIManager>(Make("CloudSyncUIManager"));
        sync.loginPopUp = login;
        sync.guestLoginPopUp = guest;
        sync.cloudSyncPopUp = Panel("CloudSyncPopUp", canvas, false);
        sync.retryUI = Make("RetryUI", sync.cloudSyncPopUp);
        sync.retryText = Label("RetryText", sync.retryUI, "Connecting...", "연결 중...", "连接中...", "接続中...").gameObject;
        sync.connectFailText = Label("ConnectFailText", sync.retryUI, "No connection", "연결 실패", "连接失败", "接続失敗").gameObject;
        // Inside the hidden sync popup, RetryUI, RetryText and SyncIcon start visible; the fail
        // texts, retry button, progress area, finish icon and the toast start hidden.
        sync.connectFailText.SetActive(false);
        sync.retryBtn = Button("retry", sync.retryUI, () => sync.OnClickRetryBtn(), "Retry", "재시도", "重试", "再試行");
        sync.retryBtn.SetActive(false);
        sync.progressBG = Make("ProgressBG", sync.cloudSyncPopUp, false);
        // syncLoadBtn holds the syncing label's object, not a button.
        sync.syncLoadBtn = Label("SyncIcon", sync.progressBG, "Syncing...", "동기화 중...", "同步中...", "同期中...").gameObject;
        sync.finishIcon = Label("FinishIcon", sync.progressBG, "Sync complete", "동기화 완료", "同步完成", "同期完了").gameObject;
        sync.finishIcon.SetActive(false);
        sync.dbConnectFailUI = Label("DBConnectFail", sync.cloudSyncPopUp, "Cloud unreachable: playing on device data", "서버 연결 실패: 기기 데이터로 진행", "无法连接云端：使用本机数据", "クラウドに接続できません：端末のデータで進行").gameObject;
        sync.dbConnectFailUI.SetActive(false);
        sync.dbSaveFailUI = Label("DBSaveFail", sync.cloudSyncPopUp, "Save failed", "저장 실패", "保存失败", "保存失敗").gameObject;
        sync.dbSaveFailUI.SetActive(false);
        sync.internetConnectToast = Label("InternetToast", canvas, "Check your internet connection", "인터넷 연결을 확인하세요", "请检查网络连接", "インターネット接続を確認してください").gameObject;
        sync.internetConnectToast.SetActive(false);

        // The managers, each on an object of its own, with their fields set.
        ui = Add<ReinforceUI>(Make("ReinforceUI"));
        ui.probValue = prob;
        ui.weaponName = weaponName;
        ui.reinforceRoot = reinforceUI;
        ui.collectionBoard = board;
        ui.collectButtonsParent = slots;
        ui.playArrow = arrow;
        ui.collectButtons = new List<GameObject>();
        ui.reinforceBtn = enchant;
        ui.reinforceSlider = slider;
        ui.bonusPercent = bonus.gameObject;
        ui.reinforceMsg = msg;
        ui.successMsg = success;
        ui.failMsg = fail;
        ui.successPopUp = successPopUp;
        ui.getBadgePopUp = badgePopUp;
        ui.mainMenuUI = mainMenu;
        ui.reinforcePropsUI = props;
        ui.observeUI = observeUI;
        ui.watchedAdsPopUp = adsDone;
        ui.watchedCoinText = watchedCoins.gameObject;
        ui.startCoinPopUp = startCoin;
        ui.bonusCoinPopUp = bonusCoin;
        ui.endingPopUp = ending;
        ui.restartPopUp = restart;
        ui.stageUI = stage.gameObject;
        ui.shopUI = shop;
        ui.settingUI = setting;
        ui.myInfoUI = myInfo;
        ui.adsUI = ads;
        ui.badges = badges;
        ui.swordScrollRect = scroll;
        ui.autoplayBtnImage = autoImage;
        ui.autoplayUI = autoUI;
        ui.stopAutoplayPopUp = stopAuto;
        ui.startUI = startUI;
        ui.coinUI = coinUI;
        ui.reinforceUI = reinforceUI;
        ui.autoplayBtn = autoBtn;
        ui.googleLoginBtn = googleLink;

        // swords is left empty here; Weapon, parent of the 100 weapon objects, goes in as
        // swordParent.
        reinforce = Add<ReinforceManager>(Make("ReinforceManager"));
        reinforce.swords = new List<GameObject>();
        reinforce.swordParent = weapon;
        reinforce.swordMat = new Material { name = "SwordMaterial" };
        reinforce.fogSprites = new[] { new Sprite { name = "fog" }, new Sprite { name = "fog observe" }, new Sprite { name = "fog special" } };
        reinforce.fogObj = fog;

        Add<CamManager>(Make("CamManager")).gameCam = cam;
        Add<CoinManager>(Make("CoinManager")).nowCoinText = coinText;
        scoreManager = Add<ScoreManager>(Make("ScoreManager"));
        scoreManager.scoreUI = score.gameObject;

        // The music source carries a clip named bgm; the effects source gets no clip here, and
        // Show names whatever clip it is playing.
        sound = Add<SoundManager>(Make("SoundManager"));
        sound.bgmAudioSource = Add<AudioSource>(Make("BGM"));
        sound.bgmAudioSource.clip = new AudioClip { name = "bgm" };
        sound.sfxAudioSource = Add<AudioSource>(Make("SFX"));
        sound.enchantSound = new[] { new AudioClip { name = "success" }, new AudioClip { name = "fail" } };
        // Index 0 is the off child, built hidden, and index 1 the on child, built shown, so both
        // switches start showing on.
        sound.bgmSwitch = new[] { Make("off", bgm, false), Make("on", bgm) };
        sound.sfxSwitch = new[] { Make("off", sfx, false), Make("on", sfx) };

        var particles = Add<ParticleManager>(Make("ParticleManager"));
        // Both effects are unparented and start hidden.
        particles.successEffect = Make("SuccessEffect", null, false);
        particles.completeEffect = Make("CompleteEffect", null, false);

        observe.moveTarget = moveTarget;
        observe.weaponResetPos = resetPos;
        observe.weaponObj = weapon;
        observe.touchObj = Make("TouchArea");
        observe.moveUpBtn = moveUp;
        observe.moveDownBtn = moveDown;

        var localizeUI = Add<LocalizeUI>(Make("LocalizeUI"));
        localizeUI.selectLangPopup = langPopup;
        localizeUI.btnLangOK = langOk;
        localizeUI.langCheckObj = checks;
        localize = Add<LocalizeManager>(Make("LocalizeManager"));

        tryCount = Add<TryCountManager>(Make("TryCountManager"));
        fb = Add<FBDataManager>(Make("FBDataManager"));
        // These managers get no fields: each gets an object named after its type, with the
        // component added through Make.
        foreach (var type in new[] { typeof(DatabaseLoadMode), typeof(KeyManager), typeof(SaveDataManager), typeof(AutoPlayManager), typeof(ProbabilityManager), typeof(UnityAdsHelper), typeof(AppleLeaderboardManager), typeof(IAPManager) })
        {
            Make(type.Name, null, true, type);
        }

        // The simulator button sits on the canvas itself, outside any panel and canvas group, so
        // it is pressable whenever the canvas is active.
        simulator = Add<EnchantSimulator>(Make("EnchantSimulator"));
        Button("simulate", canvas, () => simulator.Simulation(), "Simulator", "시뮬레이터", "模拟器", "シミュレーター");
    }

    private ScoreManager scoreManager;
    private LocalizeManager localize;
    private TryCountManager tryCount;
    private FBDataManager fb;

    /// <summary>
    /// The GameObject constructor adds the components; parenting comes before SetActive, and a null
    /// parent leaves the object at the root.
    /// </summary>
    private static GameObject Make(string name, GameObject parent = null, bool active = true, params Type[] types)
    {
        var obj = new GameObject(name, types);
        obj.transform.SetParent(parent?.transform);
        obj.SetActive(active);
        return obj;
    }

    private static T Add<T>(GameObject obj) where T : Component
    {
        return obj.AddComponent<T>();
    }

    /// <summary>
    /// Panels are also recorded in panels so Show can list the open ones.
    /// </summary>
    private GameObject Panel(string name, GameObject parent, bool active)
    {
        var panel = Make(name, parent, active);
        panels.Add(panel);
        return panel;
    }

    /// <summary>A Text label; given translations (English, Korean, Chinese, Japanese) it carries a LocalizeValue.</summary>
    private static Text Label(string name, GameObject parent, params string[] texts)
    {
        var label = Add<Text>(Make(name, parent));
        // No strings leave the text empty, and any count other than one or four is ignored the
        // same way: Label("Stage", props) is empty, Label("Number", x, "7") is plain.
        if (texts.Length == 1)
        {
            label.text = texts[0];
        }
        else if (texts.Length == 4)
        {
            var values = new string[4];
            // The array is filled by LangMode value, not by argument order, so each translation
            // lines up with the enum.
            values[(int)LangMode.English] = texts[0];
            values[(int)LangMode.Korean] = texts[1];
            values[(int)LangMode.Chinese] = texts[2];
            values[(int)LangMode.Japanese] = texts[3];
            Add<LocalizeValue>(label.gameObject).transValue = values;
            // English is shown until a language is applied.
            label.text = texts[0];
        }
        return label;
    }

    private GameObject Button(string name, GameObject parent, Action handler, params string[] label)
    {
        // The button is a plain GameObject with no Button component; only its entry in buttons
        // makes it pressable through Host.Click.
        var button = Make(name, parent);
        if (label.Length > 0)
        {
            // Its label is a child named after the button plus " label", so start gets "start
            // label".
            Label(name + " label", button, label);
        }
        // A repeated name replaces the earlier entry.
        buttons[name] = (button, handler);
        return button;
    }
}
