/*
 * Stand-in for the in-app billing plug-in: the store itself. Initialize hands the listener a
 * controller on the next frame; the store answers unpaid, so every purchase ends in
 * OnPurchaseFailed on a later frame and ProcessPurchase is never called from here.
 */
namespace UnityEngine.Purchasing
{
    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable
    }

    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider
    {
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store(listener, new ProductCollection(builder.products));
            // Initialization here never fails; Unity IAP calls OnInitializeFailed when the store
            // cannot be reached or offers none of the products.
            Engine.Later(() => listener.OnInitialized(store, store));
        }

        private class Store : IStoreController, IExtensionProvider
        {
            private readonly IStoreListener listener;

            public Store(IStoreListener listener, ProductCollection products)
            {
                this.listener = listener;
                this.products = products;
            }

            public ProductCollection products { get; }

            public void InitiatePurchase(Product product)
            {
                Debug.Log("Store: payment for '" + product.definition.id + "' declined");
                Engine.Later(() => listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined));
            }
        }
    }
}
