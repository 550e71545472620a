/*
 * Sells the single non-consumable no-ads product through Unity IAP, acting as the store listener.
 * Start initializes purchasing unless a store controller already exists. OnInitialized stores the
 * controller and extension provider in static fields, so they outlive this component and later
 * instances skip initialization. BuyNoAd works only after that, and ProcessPurchase then records
 * the no-ads flag read by AdmodManager, removes the banner and reloads the menu scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;

public class Purchaser : MonoBehaviour, IStoreListener
{
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    public static string productNoAd = "tienlen_noad";

    /// <summary>
    /// Set in Awake; IAPManager reaches BuyNoAd through this property.
    /// </summary>
    public static Purchaser Instance { set; get; }

    // Use this for initialization
    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        // A second call after initialization returns here without building another configuration.
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.AddProduct(productNoAd, ProductType.NonConsumable);

        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    public void BuyNoAd()
    {
        BuyProductID(productNoAd);
    }

    //------------------------------custom---------------------------------
    void BuyProductID(string productId)
    {
        // Before OnInitialized has run, or if initialization failed, purchase attempts only print
        // a message.
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                MonoBehaviour.print(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                MonoBehaviour.print("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            MonoBehaviour.print("BuyProductID FAIL. Not initialized.");
        }
    }
    //------------------------------custom---------------------------------
    //  
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        MonoBehaviour.print("OnInitializeFailed InitializationFailureReason:" + error);
    }


    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // The ordinal comparison matches the product id exactly, with no culture-specific
        // handling.
        if (String.Equals(args.purchasedProduct.definition.id, productNoAd, StringComparison.Ordinal))
        {
            MonoBehaviour.print("you pay no ad");

            // 100 is the value AdmodManager.Awake compares against to stop requesting banners and
            // rewarded videos.
            PlayerPrefs.SetInt(Contants.key_purchase_noads, 100);

            AdmodManager.Instance.ClearAdmod();
            SceneManager.LoadScene("MenuScenes");
        }

        else
        {
            MonoBehaviour.print(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Complete is returned for recognized and unrecognized products alike, so the store treats
        // every delivered purchase as finished.
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        MonoBehaviour.print(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));
    }
}
