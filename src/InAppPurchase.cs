/*
 * Sells diamonds, two cars and ad removal through Unity IAP. Start initializes the store once and
 * keeps the controller in static fields, so later instances skip setup. Each public Buy method
 * passes a product id to BuyProductID, which starts a purchase only after initialization and only
 * for an available product. The store then calls ProcessPurchase, which grants the reward through
 * PlayerPrefs or LevelUp and always returns Complete.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class InAppPurchase : MonoBehaviour ,IStoreListener
{
 public static string PRODUCT_20_DIAMOND = "diamond20";
 public static string PRODUCT_50_DIAMOND = "diamond50";
 public static string PRODUCT_110_DIAMOND = "diamond110";

public static string PRODUCT_2ND_CAR = "secondcarbuy";
 public static string PRODUCT_3RD_CAR ="thirdcarbuy";
 public static string REMOVE_ADS = "removeads";

    private static IStoreController m_StoreController;         
    private static IExtensionProvider m_StoreExtensionProvider; 

 void Start()
 {
        // Written on every Start, so Ads reads yes until a REMOVE_ADS purchase is processed
        // afterwards.
        PlayerPrefs.SetString("Ads", "yes");

        // Statics outlive this object, so once the first initialization has succeeded, a later
        // instance skips setup.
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

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.AddProduct(PRODUCT_20_DIAMOND, ProductType.Consumable);
        builder.AddProduct(PRODUCT_50_DIAMOND, ProductType.Consumable);
        builder.AddProduct(PRODUCT_110_DIAMOND, ProductType.Consumable);

        // The car products are registered as Consumable, and only REMOVE_ADS is NonConsumable.
        builder.AddProduct(PRODUCT_2ND_CAR, ProductType.Consumable);
        builder.AddProduct(PRODUCT_3RD_CAR, ProductType.Consumable);
        builder.AddProduct(REMOVE_ADS, ProductType.NonConsumable);

    

        // Initialization is asynchronous; the result arrives in OnInitialized or
        // OnInitializeFailed on this object.
        UnityPurchasing.Initialize(this, builder);
    }

    bool IsInitialized()
    {
        // Both fields become non-null only in OnInitialized, so this stays false while setup is
        // pending or after it has failed.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void Buy20Dimonds()
    {
        BuyProductID(PRODUCT_20_DIAMOND);
    }
    public void Buy50Dimonds()
    {
        BuyProductID(PRODUCT_50_DIAMOND);
    }
    public void Buy110Dimonds()
    {
        BuyProductID(PRODUCT_110_DIAMOND);
    }

    public void Buy2ndCar()
    {
        BuyProductID(PRODUCT_2ND_CAR);
    }
    public void Buy3rdCar()
    {
        BuyProductID(PRODUCT_3RD_CAR);
    }

    public void BuyRemoveAds()
    {
        BuyProductID(REMOVE_ADS);
    }

    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            // WithID returns null for an id the builder did not register, hence the null check.
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
     
        Debug.Log("OnInitialized: PASS");
        // Stored statically so that IsInitialized and purchases work from any later instance.
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {

        if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_20_DIAMOND, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            // GetInt yields 0 for a missing key, so a first 20-diamond purchase leaves missiles at
            // 13; the other packs add 27 and 48.
            PlayerPrefs.SetInt("missiles", PlayerPrefs.GetInt("missiles")+13);
            
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_50_DIAMOND, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            PlayerPrefs.SetInt("missiles", PlayerPrefs.GetInt("missiles")+27);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_110_DIAMOND, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            PlayerPrefs.SetInt("missiles", PlayerPrefs.GetInt("missiles")+48);



        } else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_2ND_CAR, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            // LevelUp.instance must be set when a car purchase is processed, or this throws before
            // car2 is saved.
            LevelUp.instance.secondCarButtonOff();
            PlayerPrefs.SetFloat("car2", 100);
        } else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_3RD_CAR, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            LevelUp.instance.thirdCarButtonOff();
            PlayerPrefs.SetFloat("car3", 100);
        } else if (String.Equals(args.purchasedProduct.definition.id, REMOVE_ADS, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            PlayerPrefs.SetString("Ads","no");
        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }
 
        // Complete tells the store the purchase is finished; it is returned for unrecognized ids
        // too, so those are not delivered again.
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // Logs the store-specific id rather than the product id used elsewhere.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
