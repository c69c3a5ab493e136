/*
 * Sets up Unity IAP with three consumable gold products and turns each completed purchase into a
 * gold grant through ReinforceManager.PurchasedGoldEvent with index 0, 1 or 2. Initialization is
 * asynchronous: until the store calls OnInitialized and both static references are set, purchase
 * and restore requests only log a failure. After that, each purchase flows from InitiatePurchase
 * to either ProcessPurchase or OnPurchaseFailed.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPManager : MonoBehaviour, IStoreListener {
    public static IAPManager Instance;
    /// <summary>
    /// Static so an initialized store survives this component being recreated; Start skips setup
    /// when it is already set.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    public static string PRODUCT_GOLD00 = "gold00";
    public static string PRODUCT_GOLD01 = "gold01";
    public static string PRODUCT_GOLD02 = "gold02";

    private static string kProductNameAppleSubscription = "com.onnongames.weaponshop";
    private static string kProductNameGooglePlaySubscription = "com.onnongames.weaponshop";

    void Awake() {
        Instance = this;
    }

    void Start() {
        // If we haven't set up the Unity Purchasing reference
        if(m_StoreController == null) {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }

    public void InitializePurchasing() {
        // 이미 초기화 된 경우에는 다시하지 않습니다.
        if(IsInitialized()) {
            return;
        }

        ConfigurationBuilder configurationBuilder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        configurationBuilder.AddProduct(PRODUCT_GOLD00, ProductType.Consumable);
        configurationBuilder.AddProduct(PRODUCT_GOLD01, ProductType.Consumable);
        configurationBuilder.AddProduct(PRODUCT_GOLD02, ProductType.Consumable);


        // Returns at once; the store reports back through OnInitialized or OnInitializeFailed on
        // this listener.
        UnityPurchasing.Initialize(this, configurationBuilder);
    }

    private bool IsInitialized() {
        // 게임을 구매할 수 있는 환경이 구성 되었다면 true
        return(m_StoreController != null && m_StoreExtensionProvider != null);
    }


    public void BuyGOLD00() {
        BuyProductID(PRODUCT_GOLD00);
    }
    public void BuyGOLD01() {
        BuyProductID(PRODUCT_GOLD01);
    }
    public void BuyGOLD02() {
        BuyProductID(PRODUCT_GOLD02);
    }


    /// <summary>
    /// 상품의 productId를 이용하여 구매
    /// </summary>
    /// <param name="productId"></param>
    private void BuyProductID(string productId) {
        if(IsInitialized()) {
            Product product = m_StoreController.products.WithID(productId);

            // product is null when the ID was not registered in InitializePurchasing, and
            // availableToPurchase is false when the store does not offer it.
            if(product != null && product.availableToPurchase) {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // The result arrives later through ProcessPurchase or OnPurchaseFailed, not from
                // this call.
                m_StoreController.InitiatePurchase(product);
            } else {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        } else {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public void RestorePurchases() {
        if(!IsInitialized()) {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // 복원은 Apple App Store에서만 호출되었습니다.
        if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer) {
            Debug.Log("RestorePurchases started ...");

            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

            apple.RestoreTransactions((result) => {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        } else {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    #region IStoreListener
    /// <summary>
    /// Storing both references here is what makes IsInitialized return true.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {

        Debug.Log("OnInitialized: PASS");

        // Purchasing references를 참조할 수 있도록 등록
        m_StoreController = controller;

        // Store-specific subsystem을 참조할 수 있도록 등록
        m_StoreExtensionProvider = extensions;
    }


    public void OnInitializeFailed(InitializationFailureReason error) {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// Matches the product ID with ordinal comparison; gold00, gold01 and gold02 map to event
    /// indexes 0, 1 and 2.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
        if(string.Equals(args.purchasedProduct.definition.id, PRODUCT_GOLD00, StringComparison.Ordinal)) {
            Debug.Log(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            Singleton<ReinforceManager>.getInstance.PurchasedGoldEvent(0);
         }
        else if(string.Equals(args.purchasedProduct.definition.id, PRODUCT_GOLD01, StringComparison.Ordinal)) {
            Debug.Log(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            Singleton<ReinforceManager>.getInstance.PurchasedGoldEvent(1);
        }
        else if(string.Equals(args.purchasedProduct.definition.id, PRODUCT_GOLD02, StringComparison.Ordinal)) {
            Debug.Log(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            Singleton<ReinforceManager>.getInstance.PurchasedGoldEvent(2);
        }


        // Complete is returned for every product, recognized or not, which tells the store the
        // transaction is finished and need not be delivered again; the gold is granted before this
        // return.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
        // Logs the store-specific ID rather than the product ID used in BuyProductID.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
    #endregion
}
