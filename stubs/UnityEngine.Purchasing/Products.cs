/*
 * Stand-in for the in-app billing plug-in: products, their definitions and a collection of them.
 */
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.storeSpecificId = id;
            this.type = type;
        }

        public string id { get; }
        public string storeSpecificId { get; }
        public ProductType type { get; }
    }

    public class Product
    {
        public Product(ProductDefinition definition)
        {
            this.definition = definition;
        }

        public ProductDefinition definition { get; }
        /// <summary>
        /// Fixed at true here; in Unity IAP it is true only for products the store reported as
        /// available to buy.
        /// </summary>
        public bool availableToPurchase { get { return true; } }
    }

    public class ProductCollection
    {
        private readonly List<Product> all = new List<Product>();

        internal ProductCollection(IEnumerable<ProductDefinition> definitions)
        {
            foreach (ProductDefinition definition in definitions)
            {
                all.Add(new Product(definition));
            }
        }

        public Product WithID(string id)
        {
            return all.Find(p => p.definition.id == id);
        }
    }
}
