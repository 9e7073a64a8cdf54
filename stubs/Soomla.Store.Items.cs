// Stand-in for the Soomla Store's item types (Soomla.Store), which no registry serves:
// the constructors that SkiSharkAssets calls, keeping what the store stand-in needs.
using System.Collections.Generic;

namespace Soomla.Store
{
    public class VirtualItem
    {
        public string ID;

        public VirtualItem(string name, string description, string itemId)
        {
            // Name and description are dropped here; Soomla's items keep them.
            ID = itemId;
        }
    }

    public class VirtualCurrency : VirtualItem
    {
        public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId) { }
    }

    public class PurchasableVirtualItem : VirtualItem
    {
        public PurchaseType PurchaseType;

        public PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId)
        {
            PurchaseType = purchaseType;
        }
    }

    public class VirtualCurrencyPack : PurchasableVirtualItem
    {
        public int CurrencyAmount;
        public string CurrencyItemId;

        public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType)
        {
            CurrencyAmount = currencyAmount;
            CurrencyItemId = currencyItemId;
        }
    }

    public class VirtualGood : PurchasableVirtualItem
    {
        public VirtualGood(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
    }

    public class SingleUseVG : VirtualGood
    {
        public SingleUseVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
    }

    // Only types for the store handlers' signatures: nothing here equips or upgrades.
    public class EquippableVG { }
    public class UpgradeVG { }

    public class VirtualCategory
    {
        public VirtualCategory(string name, List<string> goodItemIds) { }
    }

    public abstract class PurchaseType { }

    // Bought on the app store, through the billing stand-in.
    public class PurchaseWithMarket : PurchaseType
    {
        /// <summary>
        /// Product id and price are dropped here; Soomla keeps them.
        /// </summary>
        public PurchaseWithMarket(string productId, double price) { }
    }

    // Bought with Amount of the item TargetItemId.
    public class PurchaseWithVirtualItem : PurchaseType
    {
        public string TargetItemId;
        public int Amount;

        public PurchaseWithVirtualItem(string targetItemId, int amount)
        {
            TargetItemId = targetItemId;
            Amount = amount;
        }
    }
}
