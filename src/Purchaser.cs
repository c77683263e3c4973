using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using UnityEngine.UI;

/// <summary>
/// Sets up Unity IAP and grants rewards when the store reports a purchase. Other scripts reach it
/// through the static instance.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener
{

    public static Purchaser instance;
    /// <summary>
    /// These references are static, so they outlive this component. Start skips setup once the
    /// controller is set.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    // General product identifiers for the consumable products.
    // Use these handles in the code to reference which product to purchase. Also use these values 
    // when defining the Product Identifiers on the store.
    public static string PRODUCT_NO_ADS = "noads";
    public static string PRODUCT_2000gold = "2000gold";
    public static string PRODUCT_4000gold = "4000gold";
    public static string PRODUCT_10000gold = "10000gold";
    public static string PRODUCT_50000gold = "50000gold";

    public GameObject test;
    string saved;

    private void Start()
    {
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    private void Awake()
    {
        instance = this;
    }
    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.Configure<IGooglePlayConfiguration>().SetPublicKey("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
        // noads is registered as Consumable, so the store does not keep it as owned. The NoAds
        // PlayerPrefs flag is the only record of it.
        builder.AddProduct(PRODUCT_NO_ADS, ProductType.Consumable);
        builder.AddProduct(PRODUCT_2000gold, ProductType.Consumable);
        builder.AddProduct(PRODUCT_4000gold, ProductType.Consumable);
        builder.AddProduct(PRODUCT_10000gold, ProductType.Consumable);
        builder.AddProduct(PRODUCT_50000gold, ProductType.Consumable);
        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }


    /// <summary>
    /// Both references are assigned together in OnInitialized, so they are either both null or both
    /// set.
    /// </summary>
    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    /// <summary>
    /// Does nothing once NoAds is 1. Because the product is consumable, the store itself would
    /// allow buying it again.
    /// </summary>
    public void BuyNoAds() {if (!(PlayerPrefs.HasKey("NoAds") && PlayerPrefs.GetInt("NoAds") == 1))BuyProductID(PRODUCT_NO_ADS);}
    public void Buy2000gold() { BuyProductID(PRODUCT_2000gold); }
    public void Buy4000gold()
    {
        BuyProductID(PRODUCT_4000gold);
    }
    public void Buy10000gold()
    {
        BuyProductID(PRODUCT_10000gold);
    }
    public void Buy50000gold()
    {
        BuyProductID(PRODUCT_50000gold);
    }

    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // Shows a two-digit status in the test label: the first digit is the controller and
            // the second the extension provider, with 1 meaning set. "10" means only the
            // controller is set. The earlier text is saved here and restored by fade.
            saved = test.GetComponent<Text>().text;
            string s = string.Empty;
            if (m_StoreController != null) s += "1";
            else s += "0";
            if (m_StoreExtensionProvider != null) s += "1";
            else s += "0";
            test.GetComponent<Text>().text = s;
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
            StartCoroutine(fade());
        }
    }
    System.Collections.IEnumerator fade()
    {
        // The status code stays visible for three seconds before the saved label text returns.
        yield return new WaitForSeconds(3);
        test.GetComponent<Text>().text = saved;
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
            apple.RestoreTransactions((result) =>
            {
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
    }


    /// <summary>
    /// After a failure both references stay null, so every buy call takes the not-initialized
    /// branch until InitializePurchasing runs again.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }
    static System.Action<bool> pw;

    /// <summary>
    /// Product IDs must match exactly, because the comparison is ordinal and case-sensitive. Gold
    /// purchases credit the country balance through CategoryManager and the lifetime total through
    /// PlayManager. Both singletons are assigned in their Start methods, so they must exist before
    /// a purchase is delivered.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // A consumable product has been purchased by this user.

        if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_NO_ADS, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("NoAds", 1);
            // The NoAds button is hidden at once. On later launches CategoryManager.Start hides it
            // from the saved flag.
            CategoryManager.instance.noads.active = false;
            MessageBox.instance.closeScroll();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_2000gold, StringComparison.Ordinal))
        {
            CategoryManager.instance.MoneyIncreased(2000);
            audioManager.instance.TourSuccess();
            PlayManager.Instance.moneyIncreased(2000);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_4000gold, StringComparison.Ordinal))
        {
            PlayManager.Instance.moneyIncreased(4000);
            CategoryManager.instance.MoneyIncreased(4000);
            audioManager.instance.TourSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_10000gold, StringComparison.Ordinal))
        {
            PlayManager.Instance.moneyIncreased(10000);
            CategoryManager.instance.MoneyIncreased(10000);
            audioManager.instance.TourSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_50000gold, StringComparison.Ordinal))
        {
            PlayManager.Instance.moneyIncreased(50000);
            CategoryManager.instance.MoneyIncreased(50000);
            audioManager.instance.TourSuccess();
        }
        
        else
        {
            // An unrecognized product still falls through to Complete, so the store treats it as
            // delivered and does not offer it again.
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
