/*
 * Sells the game's in-app products through Unity IAP and grants them locally. A singleton that
 * persists across scenes registers fifteen products on Start. UI code calls BuyItems with a
 * numeric item id, which is mapped to a product id and passed to BuyProductID. The store answers
 * through the IStoreListener callbacks: OnInitialized stores the controller and extensions, and
 * ProcessPurchase unlocks character keys, adds coins or sets the remove-ads flag in PlayerPrefs,
 * then sends a Facebook analytics event. The controller fields are static, so they outlive any one
 * instance and gate every purchase call.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class Purchaser : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Product ids shared by registration, purchasing and ProcessPurchase, so changing one here
    /// changes all three uses; each must match a product set up in the store.
    /// </summary>
    public static string _character2 = "com.fun.rooftop.snipers.funny.games.ch01";
    public static string _character2Miss = "com.fun.rooftop.snipers.funny.games.ch02";
    public static string _character3 = "com.fun.rooftop.snipers.funny.games.ch03";
    public static string _character4 = "com.fun.rooftop.snipers.funny.games.ch04";
    public static string _character5 = "com.fun.rooftop.snipers.funny.games.ch05";
    public static string _character6 = "com.fun.rooftop.snipers.funny.games.ch06";
    public static string _character7 = "com.fun.rooftop.snipers.funny.games.ch07";
    public static string _character8 = "com.fun.rooftop.snipers.funny.games.ch08";
    public static string _character9 = "com.fun.rooftop.snipers.funny.games.ch09";
    public static string _buy80Coins = "com.fun.rooftop.snipers.funny.games.80coins";
    public static string _buy200Coins = "com.fun.rooftop.snipers.funny.games.200coins";
    public static string _buy450Coins = "com.fun.rooftop.snipers.funny.games.450coins";
    /// <summary>
    /// Although named as a coin pack, ProcessPurchase also turns on RemoveAds for this product.
    /// </summary>
    public static string _buy700Coins = "com.fun.rooftop.snipers.funny.games.700coinsremoveads";
    public static string _buyFullVersionAllCharacters = "com.fun.rooftop.snipers.funny.games.buyfullversion";
    public static string _RemoveAds = "com.fun.rooftop.snipers.funny.games.noads";
    public static Purchaser instance;
    /// <summary>
    /// Both must be set for IsInitialized to be true; being static, they keep an initialized store
    /// available to any later Purchaser instance.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;
    private static Action<bool> cf;

    private void Awake()
    {
        // Only the first Purchaser is kept across scene loads; later copies destroy their
        // GameObject.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        // A controller left by an earlier instance means setup already finished, so initialization
        // is skipped.
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        // Product types set store behaviour: Consumable products can be bought again and again,
        // while NonConsumable products are owned once and can be restored.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Supplies the public key the Google Play store module uses for its purchase handling.
        builder
            .Configure<IGooglePlayConfiguration>()
            .SetPublicKey("YOUR_GOOGLE_PLAY_PUBLIC_KEY");

        builder.AddProduct(_character2, ProductType.NonConsumable);
        builder.AddProduct(_character2Miss, ProductType.NonConsumable);
        builder.AddProduct(_character3, ProductType.NonConsumable);
        builder.AddProduct(_character4, ProductType.NonConsumable);
        builder.AddProduct(_character5, ProductType.NonConsumable);
        builder.AddProduct(_character6, ProductType.NonConsumable);
        builder.AddProduct(_character7, ProductType.NonConsumable);
        builder.AddProduct(_character8, ProductType.NonConsumable);
        builder.AddProduct(_character9, ProductType.NonConsumable);
        builder.AddProduct(_buy80Coins, ProductType.Consumable);
        builder.AddProduct(_buy200Coins, ProductType.Consumable);
        builder.AddProduct(_buy450Coins, ProductType.Consumable);
        builder.AddProduct(_buy700Coins, ProductType.Consumable);
        builder.AddProduct(_buyFullVersionAllCharacters, ProductType.NonConsumable);
        builder.AddProduct(_RemoveAds, ProductType.NonConsumable);

        // Initialization is asynchronous: the result arrives later through OnInitialized or
        // OnInitializeFailed. Until OnInitialized runs, BuyProductID and RestorePurchases only log
        // a failure.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        // Becomes true only after OnInitialized has stored both values.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    /// <summary>
    /// Starts the store's purchase flow for a product id. The outcome comes later through
    /// ProcessPurchase or OnPurchaseFailed, not as a return value. An unknown id, a product not
    /// available for purchase, or an uninitialized store only logs an error.
    /// </summary>
    public void BuyProductID(string productId)
    {
        Debug.LogError("ProductID" + productId);

        if (IsInitialized())
        {
            var product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                Debug.LogError(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.LogError(
                    "BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.LogError("BuyProductID FAIL. Not initialized.");
        }
    }

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.LogError("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restoring is handled only on iPhone, macOS player and macOS editor; every other platform
        // only logs.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer ||
            Application.platform == RuntimePlatform.OSXEditor)
        {
            IAppleExtensions apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

            // Restored transactions reach the app through ProcessPurchase; this callback only
            // reports whether the restore request succeeded.
            apple.RestoreTransactions((bool result) =>
            {
                Debug.LogError("RestorePurchases continuing: " + result +
                          ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.LogError("RestorePurchases FAIL. Not supported on this platform. Current = " +
                      Application.platform);
        }
    }

    /// <summary>
    /// Called by Unity IAP once setup succeeds; storing both values enables purchases.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.LogError("OnInitialized: PASS");

        m_StoreController = controller;

        m_StoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // The fields stay null, so purchasing stays disabled unless InitializePurchasing is called
        // again.
        Debug.LogError("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// Grants the purchased item by comparing its id ordinally against each product field in turn;
    /// the first match writes its unlocks or coins and sends FBAnalyticsIAP with a number pair
    /// chosen per product. An unmatched id only logs. Every path returns Complete, which tells
    /// Unity IAP the purchase is finished, so the store does not deliver it again.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (string.Equals(args.purchasedProduct.definition.id, _character2, StringComparison.Ordinal))
        {
            Debug.LogError(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            // Each character product sets two keys, Player1N and Player2N, with the same N;
            // _character2 uses N=2.
            PlayerPrefs.SetInt("Player12", 1);
            PlayerPrefs.SetInt("Player22", 1);

            FaceBookAnalytics.Instance.FBAnalyticsIAP(2, 5);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, _character2Miss, StringComparison.Ordinal))
        {
            Debug.LogError(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            // _character2Miss unlocks N=1, the slot BuyItems reaches through item 1.
            PlayerPrefs.SetInt("Player11", 1);
            PlayerPrefs.SetInt("Player21", 1);

            FaceBookAnalytics.Instance.FBAnalyticsIAP(2, 6);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, _character3, StringComparison.Ordinal))
        {
            Debug.LogError(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            PlayerPrefs.SetInt("Player13", 1);
            PlayerPrefs.SetInt("Player23", 1);

            FaceBookAnalytics.Instance.FBAnalyticsIAP(2, 6);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, _character4, StringComparison.Ordinal))
        {
            Debug.LogError(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            PlayerPrefs.SetInt("Player14", 1);
            PlayerPrefs.SetInt("Player24", 1);

            FaceBookAnalytics.Instance.FBAnalyticsIAP(2, 7);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, _character5, StringComparison.Ordinal))
        {
            Debug.LogError(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            PlayerPrefs.SetInt("Player15", 1);
            PlayerPrefs.SetInt("Player25", 1);

            FaceBookAnalytics.Instance.FBAnalyticsIAP(2, 8);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, _character6, StringComparison.Ordinal))
        {
            Debug.LogError(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            PlayerPrefs.SetInt("Player16", 1);
            PlayerPrefs.SetInt("Player26", 1);

            FaceBookAnalytics.Instance.FBAnalyticsIAP(2, 9);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, _character7, StringComparison.Ordinal))
        {
            Debug.LogError(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            PlayerPrefs.SetInt("Player17", 1);
            PlayerPrefs.SetInt("Player27", 1);

            FaceBookAnalytics.Instance.FBAnalyticsIAP(2, 10);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, _character8, StringComparison.Ordinal))
        {
            Debug.LogError(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            PlayerPrefs.SetInt("Player18", 1);
            PlayerPrefs.SetInt("Player28", 1);

            FaceBookAnalytics.Instance.FBAnalyticsIAP(2, 11);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, _character9, StringComparison.Ordinal))
        {
            Debug.LogError(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            PlayerPrefs.SetInt("Player19", 1);
            PlayerPrefs.SetInt("Player29", 1);

            FaceBookAnalytics.Instance.FBAnalyticsIAP(2, 12);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, _buy80Coins, StringComparison.Ordinal))
        {
            Debug.LogError(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            // AddCoins goes through CoinManager.instance, which must exist whenever a coin
            // purchase is processed, including purchases the store delivers right after
            // initialization.
            AddCoins(80);
            FaceBookAnalytics.Instance.FBAnalyticsIAP(1, 1);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, _buy200Coins, StringComparison.Ordinal))
        {
            Debug.LogError(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            AddCoins(200);
            FaceBookAnalytics.Instance.FBAnalyticsIAP(1, 2);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, _buy450Coins, StringComparison.Ordinal))
        {
            Debug.LogError(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            AddCoins(450);
            FaceBookAnalytics.Instance.FBAnalyticsIAP(1, 3);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, _buy700Coins, StringComparison.Ordinal))
        {
            Debug.LogError(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            AddCoins(700);
            // This pack both adds 700 coins and sets RemoveAds.
            PlayerPrefs.SetString(SharedPref.RemoveAds, "true");
            FaceBookAnalytics.Instance.FBAnalyticsIAP(1, 4);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, _buyFullVersionAllCharacters,
            StringComparison.Ordinal))
        {
            Debug.LogError(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            // The full version sets RemoveAds and both keys for every N from 1 to 9, the same keys
            // the nine single-character branches set.
            PlayerPrefs.SetString(SharedPref.RemoveAds, "true");
            PlayerPrefs.SetInt("Player11", 1);
            PlayerPrefs.SetInt("Player21", 1);
            PlayerPrefs.SetInt("Player12", 1);
            PlayerPrefs.SetInt("Player22", 1);
            PlayerPrefs.SetInt("Player13", 1);
            PlayerPrefs.SetInt("Player23", 1);
            PlayerPrefs.SetInt("Player14", 1);
            PlayerPrefs.SetInt("Player24", 1);
            PlayerPrefs.SetInt("Player15", 1);
            PlayerPrefs.SetInt("Player25", 1);
            PlayerPrefs.SetInt("Player16", 1);
            PlayerPrefs.SetInt("Player26", 1);
            PlayerPrefs.SetInt("Player17", 1);
            PlayerPrefs.SetInt("Player27", 1);
            PlayerPrefs.SetInt("Player18", 1);
            PlayerPrefs.SetInt("Player28", 1);
            PlayerPrefs.SetInt("Player19", 1);
            PlayerPrefs.SetInt("Player29", 1);

            FaceBookAnalytics.Instance.FBAnalyticsIAP(4, 0);
        }else if (string.Equals(args.purchasedProduct.definition.id, _RemoveAds, StringComparison.Ordinal))
        {
            Debug.LogError(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            // RemoveAds is stored as the string "true", so code reading it must compare against
            // that exact text.
            PlayerPrefs.SetString(SharedPref.RemoveAds, "true");
            FaceBookAnalytics.Instance.FBAnalyticsIAP(3, 0);
        }
        else
        {
            Debug.LogError("SomeThing is Purchased !");
        }

        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // Logs the store-specific id and the reason; no PlayerPrefs key is changed.
        Debug.LogError(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));
    }

    /// <summary>
    /// Maps menu item numbers to products: 1 to 9 are characters, 11 to 14 coin packs, 15 the full
    /// version and 16 remove ads. Item 10 and any other number do nothing. When the network is not
    /// reachable, the request is dropped without any store call or message.
    /// </summary>
    public void BuyItems(int itemId)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable) return;

        switch (itemId)
        {
            // Item 1 buys _character2Miss and item 2 buys _character2, which match the N=1 and N=2
            // unlock keys in ProcessPurchase.
            case 1:

                BuyCharacter1();
                break;
            case 2:

                BuyCharacter2();
                break;
            case 3:

                BuyCharacter3();
                break;
            case 4:

                BuyCharacter4();
                break;
            case 5:

                BuyCharacter5();
                break;
            case 6:

                BuyCharacter6();
                break;
            case 7:

                BuyCharacter7();
                break;

            case 8:

                BuyCharacter8();
                break;
            case 9:

                BuyCharacter9();
                break;
            case 11:

                Buy_80Coins();
                break;
            case 12:

                Buy_200Coins();
                break;
            case 13:

                Buy_450Coins();
                break;
            case 14:

                Buy_700Coins();
                break;

            case 15:

                Buy_FullVersion_AllCharacters();
                break;

            case 16:

                BuyRemoveAds();
                break;
        }
    }

    /// <summary>
    /// Each Buy* wrapper below passes one product field to BuyProductID; the purchase result
    /// arrives later through the store callbacks.
    /// </summary>
    private void BuyRemoveAds()
    {
        BuyProductID(_RemoveAds);
    }

    /// <summary>
    /// BuyCharacter1 sells _character2Miss, not _character2.
    /// </summary>
    private void BuyCharacter1()
    {
        BuyProductID(_character2Miss);
    }

    private void BuyCharacter2()
    {
        BuyProductID(_character2);
    }

    private void BuyCharacter3()
    {
        BuyProductID(_character3);
    }

    private void BuyCharacter4()
    {
        BuyProductID(_character4);
    }

    private void BuyCharacter5()
    {
        BuyProductID(_character5);
    }

    private void BuyCharacter6()
    {
        BuyProductID(_character6);
    }

    private void BuyCharacter7()
    {
        BuyProductID(_character7);
    }

    private void BuyCharacter8()
    {
        BuyProductID(_character8);
    }

    private void BuyCharacter9()
    {
        BuyProductID(_character9);
    }

    private void Buy_80Coins()
    {
        BuyProductID(_buy80Coins);
    }

    private void Buy_200Coins()
    {
        BuyProductID(_buy200Coins);
    }

    private void Buy_450Coins()
    {
        BuyProductID(_buy450Coins);
    }

    private void Buy_700Coins()
    {
        BuyProductID(_buy700Coins);
    }

    private void Buy_FullVersion_AllCharacters()
    {
        BuyProductID(_buyFullVersionAllCharacters);
    }

    /// <summary>
    /// The coin count is handed to CoinManager.instance.AddCoinsNow.
    /// </summary>
    private void AddCoins(int coins)
    {
        CoinManager.instance.AddCoinsNow(coins);
    }
}
