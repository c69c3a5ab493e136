using UnityEngine;
using UnityEngine.UI;

public class CoinManager : Singleton<CoinManager> {
    /// <summary>
    /// 게임 시작 시 지급할 코인량
    /// </summary>
    private static readonly int START_COIN_BONUS = 50000;
    /// <summary>
    /// 광고 보상 코인량
    /// </summary>
    private static readonly int WATCHED_ADS_COIN_BONUS = 30000;
    /// <summary>
    /// 특정 스테이지(50, 100)마다 보상 지급할 코인량.
    /// </summary>
    private static readonly int SPECIAL_STAGE_BONUS = 5000;
    /// <summary>
    /// Chosen by buttonIdx 0 to 2 in PurchaseCoin, which matches the product order in IAPManager.
    /// </summary>
    public static readonly int GOLD_PURCHASE_00 = 600000;
    public static readonly int GOLD_PURCHASE_01 = 1400000;
    public static readonly int GOLD_PURCHASE_02 = 1500000;

    /// <summary>
    /// 현재 보유하고 있는 코인량
    /// </summary>
    public int nowCoin;
    public Text nowCoinText;
    /// <summary>
    /// 처음 시작한 상태인지 확인.<br/>
    /// (시작 시 보상을 지급하기 위함).
    /// </summary>
    private bool firstStart;

    /// <summary>
    /// 코인량 변경 확인을 위한 변수
    /// </summary>
    public int totalConsumeAmount;
    public int totalChargeAmount;

    void Start() {
        // Subscribes in Start because CamManager clears this event in its Awake.
        Singleton<CamManager>.getInstance.StartGameDele += SetStartCoin;
    }

    public void SetFirstStart() {
        firstStart = true;
    }

    public void SetCoinManager(bool hasKey, int savedValue = 0) {
        if (hasKey) {
            firstStart = false;
            SetNowCoin(savedValue);
        } else {
            firstStart = true;
        }
    }

    /// <summary>
    /// 게임 재시작시 코인량 갱신.
    /// </summary>
    public void UpdateCoin() {
        // Updates the key in memory only; SaveCoin also writes it to prefs.
        Singleton<KeyManager>.getInstance.SaveValue1(nowCoin, false);
    }

    /// <summary>
    /// 코인량 갱신
    /// </summary>
    /// <param name="data">갱신할 코인량</param>
    private void SaveCoin(int data) {
        Singleton<KeyManager>.getInstance.SaveValue1(data, true);
    }

    private void SetNowCoin(int amount) {
        nowCoin = amount;
        UpdateNowCoinText();
    }

    public bool CheckNowCoinAvailable() {
        // Compares against ENCHANT_COST, not against any amount to spend.
        if (nowCoin >= ReinforceManager.ENCHANT_COST) {
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// 코인 소모 시 호출.
    /// </summary>
    /// <param name="amount">소모할 코인량</param>
    public void ConsumeCoin(int amount) {
        // Spends only while at least ENCHANT_COST is held; otherwise the call does nothing.
        if (nowCoin >= ReinforceManager.ENCHANT_COST) {
            nowCoin -= amount;
            UpdateNowCoinText();

            // The running totals are kept only in TestMode.
            if (Singleton<ReinforceManager>.getInstance.TestMode) {
                totalConsumeAmount += amount;
            }
        }
    }

    /// <summary>
    /// 코인 충전 시 호출.
    /// </summary>
    /// <param name="amount">충전할 코인량</param>
    public void ChargeCoin(int amount) {
        nowCoin += amount;
        UpdateNowCoinText();

        if (Singleton<ReinforceManager>.getInstance.TestMode) {
            totalChargeAmount += amount;
        }
    }

    /// <summary>
    /// 현재 보유중인 코인량 텍스트 갱신.
    /// </summary>
    private void UpdateNowCoinText() {
        // Groups thousands, so 1234567 shows as "1,234,567"; the trailing 0 makes zero show as
        // "0".
        string costStr = string.Format("{0:#,###0}", nowCoin);
        nowCoinText.text = costStr;
    }

    public void WatchedAds() {
        ChargeCoin(WATCHED_ADS_COIN_BONUS);
        SaveCoin(nowCoin);
        Singleton<ReinforceUI>.getInstance.ShowWatchedAdsUI(WATCHED_ADS_COIN_BONUS);
    }

    public void SetStartCoin() {
        // Grants the start bonus only when no saved key was found and the balance is still zero.
        if (nowCoin == 0 && firstStart) {
            ChargeCoin(START_COIN_BONUS);
            Singleton<ReinforceUI>.getInstance.ShowStartCoinPopUp();
            SaveCoin(nowCoin);
        }
    }

    public void PurchaseCoin(int buttonIdx) {
        int purchaseValue = 0;
        // Any other index leaves purchaseValue at 0, so nothing is added, but the save and the
        // popup still happen.
        switch (buttonIdx) {
            case 0:
                purchaseValue = GOLD_PURCHASE_00;
                break;
            case 1:
                purchaseValue = GOLD_PURCHASE_01;
                break;
            case 2:
                purchaseValue = GOLD_PURCHASE_02;
                break;
        }
        ChargeCoin(purchaseValue);
        SaveCoin(nowCoin);
        Singleton<ReinforceUI>.getInstance.ShowWatchedAdsUI(purchaseValue);
    }

    /// <summary>
    /// 특정 스테이지(50, 100)마다 보상 지급.
    /// </summary>
    public void ChargeBonusCoin() {
        ChargeCoin(SPECIAL_STAGE_BONUS);
    }
}
