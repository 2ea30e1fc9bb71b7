using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Handles in-app purchases in two ways. Unity IAP products are registered from the store window's
/// skin names. Android helper products are registered by numeric ID. Buying any skin turns ads off.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener
{

    // - - - - - - - - - ---- - - - - - - - - ---- - - - - - - - - ---- - - - - - - - -

    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    /// <summary>
    /// These references are static, so they outlive this component. A later Purchaser finds them
    /// set in Start and skips InitializePurchasing.
    /// </summary>
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    public static string kProductIDConsumable = "consumable";
    public static string kProductIDNonConsumable = "nonconsumable";
    public static string kProductIDSubscription = "subscription";

    private static string kProductNameAppleSubscription = "com.unity3d.subscription.new";
    private static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original";

    /// <summary>
    /// Keys are skin names. This must be assigned before Start, which enumerates its keys, and
    /// before any purchase callback writes into it.
    /// </summary>
    public Dictionary<string, bool> skinsState;
    public int skinCornPrice = 100;
    public bool initialized;
    public string productName;
    // - - - - - - - - - ---- - - - - - - - - ---- - - - - - - - - ---- - - - - - - - -

    void Start()
    {
        Debug.Log("==Mark:initProduct");
        // Android products are registered on every Start, whether or not Unity IAP is already
        // initialized.
        InItProuduct();
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }

        foreach (var a in skinsState.Keys)
        {
            Debug.Log("==物品:" + a);
        }
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(
            StandardPurchasingModule.Instance()
        );
        // Product IDs are the skin names themselves, so a store's product must use the same
        // string. "skin_simple" is never registered and cannot be bought through Unity IAP.
        for (int i = 0; i < Managers.windowManager.windowStore.skinNames.Length; i++)
        {
            if (Managers.windowManager.windowStore.skinNames[i] != "skin_simple")
            {
                builder.AddProduct(Managers.windowManager.windowStore.skinNames[i], ProductType.NonConsumable);
            }
        }


        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    /// <summary>
    /// Returns true only when a purchase was started. The outcome arrives later in ProcessPurchase
    /// or OnPurchaseFailed. Returns false when not initialized, or when the product is unknown or
    /// unavailable.
    /// </summary>
    public bool BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or through OnPurchaseFailed asynchronously.
                m_StoreController.InitiatePurchase(product);
                return true;
            }

            // Otherwise ...
            Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
        }
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
        return false;
    }


    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }


    //
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
        // This is the only place the flag is set. A failed initialization leaves it false and both
        // references null. IsInitialized then stays false, and InitializePurchasing can be called
        // again.
        initialized = true;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// Every delivered product marks its ID as owned and turns ads off, whether or not the ID was
    /// already a key. Returning Complete tells Unity IAP the purchase is finished, so it is not
    /// delivered again.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (skinsState.ContainsKey(args.purchasedProduct.definition.id))
        {
            skinsState[args.purchasedProduct.definition.id] = true;
            Managers.playerManager.adScript.adEnable = false;
            // Only an ad window that is currently showing is torn down. The menu's remove-ads
            // panel is hidden either way.
            if (Managers.windowManager.windowAd.gameObject.activeSelf)
            {
                Debug.Log("9");
                Managers.windowManager.windowAd.DestroyCurAd();
            }
            Managers.windowManager.windowMenu.removeAdsPanelObj.SetActive(false);
            Debug.Log("ADS REMOVED");
        }
        else
        {
            // This writes through the store window's purchaser rather than this instance.
            // Dictionary.Add throws if that dictionary already has the key.
            Managers.windowManager.windowStore.purchaser.skinsState.Add(args.purchasedProduct.definition.id, true);
            Managers.playerManager.adScript.adEnable = false;
        }
        // The store window is notified after ownership and the ad flag change, in both branches.
        Managers.windowManager.windowStore.PurchaseSuccess();

        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));
    }

    /// <summary>
    /// Registers Android helper products "300" to "307", one skin each. Each action marks its skin
    /// owned, disables ads in both the ad script and the helper, then saves. The indexer adds the
    /// key if it is absent, so skinsState need not list the skin beforehand.
    /// </summary>
    void InItProuduct()
    {
        CallAndroidHelper.instance.AddProuct(new CallAndroidHelper.Product
        {
            ID = "300",
            action = () =>
            {

                skinsState["skin_ice"] = true;
                Managers.playerManager.adScript.adEnable = false;
                CallAndroidHelper.instance.RemoveAd = true;
                // SaveGame runs last so the saved state already includes the skin and the ad flag.
                Managers.playerManager.SaveGame();
            }
        });

        CallAndroidHelper.instance.AddProuct(new CallAndroidHelper.Product
        {
            ID = "301",
            action = () =>
            {
                skinsState["skin_ace"] = true;
                Managers.playerManager.adScript.adEnable = false;
                CallAndroidHelper.instance.RemoveAd = true;
                Managers.playerManager.SaveGame();
            }
        });

        CallAndroidHelper.instance.AddProuct(new CallAndroidHelper.Product
        {
            ID = "302",
            action = () =>
            {
                skinsState["skin_gray"] = true;
                Managers.playerManager.adScript.adEnable = false;
                CallAndroidHelper.instance.RemoveAd = true;
                Managers.playerManager.SaveGame();
            }
        });

        CallAndroidHelper.instance.AddProuct(new CallAndroidHelper.Product
        {
            ID = "303",
            action = () =>
            {
                skinsState["skin_druid"] = true;
                Managers.playerManager.adScript.adEnable = false;
                CallAndroidHelper.instance.RemoveAd = true;
                Managers.playerManager.SaveGame();
            }
        });

        CallAndroidHelper.instance.AddProuct(new CallAndroidHelper.Product
        {
            ID = "304",
            action = () =>
            {
                skinsState["skin_gold"] = true;
                Managers.playerManager.adScript.adEnable = false;
                CallAndroidHelper.instance.RemoveAd = true;
                Managers.playerManager.SaveGame();
            }
        });

        CallAndroidHelper.instance.AddProuct(new CallAndroidHelper.Product
        {
            ID = "305",
            action = () =>
            {
                skinsState["skin_pink"] = true;
                Managers.playerManager.adScript.adEnable = false;
                CallAndroidHelper.instance.RemoveAd = true;
                Managers.playerManager.SaveGame();
            }
        });

        CallAndroidHelper.instance.AddProuct(new CallAndroidHelper.Product
        {
            ID = "306",
            action = () =>
            {
                skinsState["skin_storm"] = true;
                Managers.playerManager.adScript.adEnable = false;
                CallAndroidHelper.instance.RemoveAd = true;
                Managers.playerManager.SaveGame();
            }
        });

        CallAndroidHelper.instance.AddProuct(new CallAndroidHelper.Product
        {
            ID = "307",
            action = () =>
            {
                skinsState["skin_terminator"] = true;
                Managers.playerManager.adScript.adEnable = false;
                CallAndroidHelper.instance.RemoveAd = true;
                Managers.playerManager.SaveGame();
            }
        });
    }
}
