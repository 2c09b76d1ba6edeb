/*
 * Connects the game to Unity IAP. It registers one no-ads product and nine currency packs, shows
 * their store prices in the shop labels once the store is ready, and credits the player when a
 * purchase arrives. InitializePurchasing fills the active product IDs and starts initialization,
 * which finishes later: Unity IAP then calls OnInitialized or OnInitializeFailed, and afterwards
 * ProcessPurchase or OnPurchaseFailed for each purchase attempt. The store controller and
 * extension provider live in static fields, so they outlive scene loads, and an instance in a
 * later scene reuses them instead of initializing again. Purchases are credited through
 * SaveManager and announced through TopNotificationBarManager.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class IAPManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Awake sets this without any check, so the most recently awakened instance replaces any
    /// earlier one.
    /// </summary>
    public static IAPManager Instance { get; set; }
    private void Awake ()
    {
        Instance = this;
    }

    /// <summary>
    /// The static controller survives scene changes. On a later scene the store is already up, so
    /// OnInitialized is called directly with the saved objects just to fill this scene's price
    /// labels. Unity IAP is started only on the first run, or on a run after initialization failed.
    /// </summary>
    private void Start ()
    {
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
        else
        {
            OnInitialized(m_StoreController, m_StoreExtensionProvider);
        }
    }


    /// <summary>
    /// Price labels for the five cash packs in ascending order, from the 200,000 pack in cashText_1
    /// to the 15,000,000 pack in cashText_5. They are written only in the garage scene.
    /// </summary>
    [Header("UI CASH Texts")]
    [SerializeField] private Text cashText_1;
    [SerializeField] private Text cashText_2;
    [SerializeField] private Text cashText_3;
    [SerializeField] private Text cashText_4;
    [SerializeField] private Text cashText_5;

    [Header("UI GOLD Texts")]
    [SerializeField] private Text goldText_1;
    [SerializeField] private Text goldText_2;
    [SerializeField] private Text goldText_3;
    [SerializeField] private Text goldText_4;

    [Header("UI NO ADS Text - Garage")]
    [SerializeField] private Text noAdsText;

    [Header("UI NO ADS Text - Play Level")]
    [SerializeField] private Text noAdsText_PlayLevel;



    /// <summary>
    /// Static so that initialization happens once per app run. Both this and the extension provider
    /// must be non-null for IsInitialized to report true.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;


    [Header("---Android---")]
    public static string androidPRODUCT_NO_ADS = "noads";
    public static string androidPRODUCT_200_GOLD = "gold200";
    public static string androidPRODUCT_900_GOLD = "gold900";
    public static string androidPRODUCT_2500_GOLD = "gold2500";
    public static string androidPRODUCT_6000_GOLD = "gold6000";
    public static string androidPRODUCT_200000_CASH = "cash200000";
    public static string androidPRODUCT_900000_CASH = "cash900000";
    public static string androidPRODUCT_2500000_CASH = "cash2500000";
    public static string androidPRODUCT_6000000_CASH = "cash6000000";
    public static string androidPRODUCT_15000000_CASH = "cash15000000";

    [Header("---IOS---")]
    public static string iosPRODUCT_NO_ADS = "noads";
    public static string iosPRODUCT_200_GOLD = "gold200";
    public static string iosPRODUCT_900_GOLD = "gold900";
    public static string iosPRODUCT_2500_GOLD = "gold2500";
    public static string iosPRODUCT_6000_GOLD = "gold6000";
    public static string iosPRODUCT_200000_CASH = "cash200000";
    public static string iosPRODUCT_900000_CASH = "cash900000";
    public static string iosPRODUCT_2500000_CASH = "cash2500000";
    public static string iosPRODUCT_6000000_CASH = "cash6000000";
    public static string iosPRODUCT_15000000_CASH = "cash15000000";

    /// <summary>
    /// Active product IDs. They are used both to register products and to match incoming purchases
    /// in ProcessPurchase, so registration and matching always use the same strings.
    /// </summary>
    private static string PRODUCT_NO_ADS = "noads";
    private static string PRODUCT_200_GOLD = "gold200";
    private static string PRODUCT_900_GOLD = "gold900";
    private static string PRODUCT_2500_GOLD = "gold2500";
    private static string PRODUCT_6000_GOLD = "gold6000";
    private static string PRODUCT_200000_CASH = "cash200000";
    private static string PRODUCT_900000_CASH = "cash900000";
    private static string PRODUCT_2500000_CASH = "cash2500000";
    private static string PRODUCT_6000000_CASH = "cash6000000";
    private static string PRODUCT_15000000_CASH = "cash15000000";


    /// <summary>
    /// Returns at once if the store is already up. Otherwise it builds the product catalogue and
    /// hands it to Unity IAP. The result arrives later through OnInitialized or OnInitializeFailed,
    /// not when this method returns.
    /// </summary>
    public void InitializePurchasing ()
    {
        if (IsInitialized())
        {
            return;
        }

        PRODUCT_NO_ADS = androidPRODUCT_NO_ADS;
        PRODUCT_200_GOLD = androidPRODUCT_200_GOLD;
        PRODUCT_900_GOLD = androidPRODUCT_900_GOLD;
        PRODUCT_2500_GOLD = androidPRODUCT_2500_GOLD;
        PRODUCT_6000_GOLD = androidPRODUCT_6000_GOLD;
        PRODUCT_200000_CASH = androidPRODUCT_200000_CASH;
        PRODUCT_900000_CASH = androidPRODUCT_900000_CASH;
        PRODUCT_2500000_CASH = androidPRODUCT_2500000_CASH;
        PRODUCT_6000000_CASH = androidPRODUCT_6000000_CASH;
        PRODUCT_15000000_CASH = androidPRODUCT_15000000_CASH;

        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // No-ads is non-consumable, so the store keeps it as owned. Every currency pack is
        // consumable and can be bought again once ProcessPurchase completes it.
        builder.AddProduct(PRODUCT_NO_ADS, ProductType.NonConsumable);
        builder.AddProduct(PRODUCT_200_GOLD, ProductType.Consumable);
        builder.AddProduct(PRODUCT_900_GOLD, ProductType.Consumable);
        builder.AddProduct(PRODUCT_2500_GOLD, ProductType.Consumable);
        builder.AddProduct(PRODUCT_6000_GOLD, ProductType.Consumable);
        builder.AddProduct(PRODUCT_200000_CASH, ProductType.Consumable);
        builder.AddProduct(PRODUCT_900000_CASH, ProductType.Consumable);
        builder.AddProduct(PRODUCT_2500000_CASH, ProductType.Consumable);
        builder.AddProduct(PRODUCT_6000000_CASH, ProductType.Consumable);
        builder.AddProduct(PRODUCT_15000000_CASH, ProductType.Consumable);

        // This call is asynchronous: the store controller is still null right after it, so
        // anything that needs prices or purchases must wait for OnInitialized.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized ()
    {
        return (m_StoreController != null && m_StoreExtensionProvider != null);
    }


    /// <summary>
    /// Restoring works only on Apple players and only after initialization has finished. In every
    /// other case the method just logs and returns.
    /// </summary>
    public void RestorePurchases ()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

            // The callback receives a success flag. The restored items themselves are delivered to
            // ProcessPurchase, which credits them the same way as new purchases.
            apple.RestoreTransactions((result) =>
            {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }


    //This will be called when Unity IAP has finished initialising.
    public void OnInitialized (IStoreController controller, IExtensionProvider extensions)
    {

        // Runs both as the Unity IAP callback and from Start on later scenes. It stores the
        // controller and extensions, then writes localized prices into whichever labels the
        // current scene has. WhatSceneAreWeIn decides whether this is the garage scene or a play
        // scene.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;

        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;


        #region CASH
        // Each lookup uses a literal product ID rather than the PRODUCT_ fields, so renaming a
        // product means changing it here too.
        if (WhatSceneAreWeIn.Instance.IsThisGarageScene() == true)
        {
            cashText_1.text = m_StoreController.products.WithID("cash200000").metadata.localizedPriceString;
            cashText_2.text = m_StoreController.products.WithID("cash900000").metadata.localizedPriceString;
            cashText_3.text = m_StoreController.products.WithID("cash2500000").metadata.localizedPriceString;
            cashText_4.text = m_StoreController.products.WithID("cash6000000").metadata.localizedPriceString;
            cashText_5.text = m_StoreController.products.WithID("cash15000000").metadata.localizedPriceString;
        }
        #endregion

        #region GOLD
        if (WhatSceneAreWeIn.Instance.IsThisGarageScene() == true)
        {
            goldText_1.text = m_StoreController.products.WithID("gold200").metadata.localizedPriceString;
            goldText_2.text = m_StoreController.products.WithID("gold900").metadata.localizedPriceString;
            goldText_3.text = m_StoreController.products.WithID("gold2500").metadata.localizedPriceString;
            goldText_4.text = m_StoreController.products.WithID("gold6000").metadata.localizedPriceString;
        }
        #endregion



        #region No Ads Text
        // The no-ads price goes to the garage label in the garage and to the play-level label in
        // any other scene.
        if (WhatSceneAreWeIn.Instance.IsThisGarageScene() == true)
        {
            noAdsText.text = m_StoreController.products.WithID("noads").metadata.localizedPriceString;
        }
        else
        {
            noAdsText_PlayLevel.text = m_StoreController.products.WithID("noads").metadata.localizedPriceString;
        }
        #endregion

    }


    /// <summary>
    /// Only logs. The controller stays null, so IsInitialized stays false and the next Start of
    /// this component calls InitializePurchasing again.
    /// </summary>
    public void OnInitializeFailed (InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// Compares the purchased product ID ordinally, so case must match exactly, against the active
    /// IDs and credits the matching reward. For example, a purchase of gold900 calls
    /// IAPBoughtGold(900), which adds 900 gold and saves, then shows a gold notification. Cash
    /// packs go through IAPBoughtCash and the money notification instead.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs args)
    {
        #region Money
        #region Third
        // 200,000
        if (string.Equals(args.purchasedProduct.definition.id, PRODUCT_200000_CASH, StringComparison.Ordinal))
        {
            Debug.Log("You've just bought 200,000 CASH! Good times");
            SaveManager.Instance.IAPBoughtCash(200000);
            TopNotificationBarManager.Instance.ShowTopNotificationForMoney("IAP", 200000);
        }


        // 900,000
        else if (string.Equals(args.purchasedProduct.definition.id, PRODUCT_900000_CASH, StringComparison.Ordinal))
        {
            Debug.Log("You've just bought 900,000 CASH! Good times");
            SaveManager.Instance.IAPBoughtCash(900000);
            TopNotificationBarManager.Instance.ShowTopNotificationForMoney("IAP", 900000);
        }
        #endregion

        #region Fourth
        // 2,500,000
        else if (string.Equals(args.purchasedProduct.definition.id, PRODUCT_2500000_CASH, StringComparison.Ordinal))
        {
            Debug.Log("You've just bought 2,500,000 CASH! Good times");
            SaveManager.Instance.IAPBoughtCash(2500000);
            TopNotificationBarManager.Instance.ShowTopNotificationForMoney("IAP", 2500000);
        }

        // 6,000,000
        else if (string.Equals(args.purchasedProduct.definition.id, PRODUCT_6000000_CASH, StringComparison.Ordinal))
        {
            Debug.Log("You've just bought 6,000,000 CASH! Good times");
            SaveManager.Instance.IAPBoughtCash(6000000);
            TopNotificationBarManager.Instance.ShowTopNotificationForMoney("IAP", 6000000);
        }
        #endregion

        #region Fifth
        // 15,000,000
        else if (string.Equals(args.purchasedProduct.definition.id, PRODUCT_15000000_CASH, StringComparison.Ordinal))
        {
            Debug.Log("You've just bought 15,000,000 CASH! Good times");
            SaveManager.Instance.IAPBoughtCash(15000000);
            TopNotificationBarManager.Instance.ShowTopNotificationForMoney("IAP", 15000000);
        }
        #endregion
        #endregion

        #region Gold
        // 200 GOLD
        else if (string.Equals(args.purchasedProduct.definition.id, PRODUCT_200_GOLD, StringComparison.Ordinal))
        {
            Debug.Log("You've just bought 200 gold! Good times");
            SaveManager.Instance.IAPBoughtGold(200);
            TopNotificationBarManager.Instance.ShowTopNotificationAdForGold("IAP", 200);
        }

        // 900 GOLD
        else if (string.Equals(args.purchasedProduct.definition.id, PRODUCT_900_GOLD, StringComparison.Ordinal))
        {
            Debug.Log("You've just bought 900 gold! Great times");
            SaveManager.Instance.IAPBoughtGold(900);
            TopNotificationBarManager.Instance.ShowTopNotificationAdForGold("IAP", 900);
        }

        // 2500 GOLD
        else if (string.Equals(args.purchasedProduct.definition.id, PRODUCT_2500_GOLD, StringComparison.Ordinal))
        {
            Debug.Log("You've just bought 2500 gold! Great times");
            SaveManager.Instance.IAPBoughtGold(2500);
            TopNotificationBarManager.Instance.ShowTopNotificationAdForGold("IAP", 2500);
        }

        // 6000 GOLD
        else if (string.Equals(args.purchasedProduct.definition.id, PRODUCT_6000_GOLD, StringComparison.Ordinal))
        {
            Debug.Log("You've just bought 6000 gold! Great times");
            SaveManager.Instance.IAPBoughtGold(6000);
            TopNotificationBarManager.Instance.ShowTopNotificationAdForGold("IAP", 6000);
        }
        #endregion

        else if (string.Equals(args.purchasedProduct.definition.id, PRODUCT_NO_ADS, StringComparison.Ordinal))
        {
            // No notification is shown here. SaveManager sets the no-ads flag, removes ads and
            // hides the banner.
            Debug.Log("You've just bought NO ADS!");
            SaveManager.Instance.IAPBoughtNoAds();
        }

        // Or ... an unknown product has been purchased by this user.
        else
        {
            // An unknown ID is only logged and grants nothing, but the method still goes on to
            // return Complete below.
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));

        }

        // Complete tells Unity IAP that the transaction is finished, so a consumable is not
        // delivered to ProcessPurchase again.
        return PurchaseProcessingResult.Complete;


    }

    public void OnPurchaseFailed (Product product, PurchaseFailureReason failureReason)
    {
        // Logs the store-specific ID, not the definition ID that the rest of this class matches
        // on.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
