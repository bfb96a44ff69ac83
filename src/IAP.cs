using UnityEngine;
using UnityEngine.Purchasing;

//This script sells the no-ads product through Unity IAP.
public class IAP : MonoBehaviour, IStoreListener
{
    public static IAP instance;

    IStoreController storeController;

    /// <summary>
    /// The product id "noads" has to match the id in the store's product catalog.
    /// </summary>
    void Awake()
    {
        instance = this;
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct("noads", ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
    }

    public void BuyProductID(string productId)
    {
        storeController.InitiatePurchase(productId);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("IAP initialization failed: " + error);
    }

    //a processed no-ads purchase is stored and removes the button
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (args.purchasedProduct.definition.id == "noads")
        {
            PlayerPrefs.SetInt("noads", 1);
            Destroy(FindObjectOfType<SceneController>().noadsButton);
        }
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log("Purchase of " + product.definition.id + " failed: " + failureReason);
    }
}
