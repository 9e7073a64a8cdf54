// Stand-in for the Soomla Store (Soomla.Store), which no registry serves: a virtual economy in memory.
// Its app-store billing is BillingService, which answers every market purchase unpaid.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Soomla.Store
{
    public interface IStoreAssets
    {
        int GetVersion();
        VirtualCurrency[] GetCurrencies();
        VirtualGood[] GetGoods();
        VirtualCurrencyPack[] GetCurrencyPacks();
        VirtualCategory[] GetCategories();
    }

    // The app store's billing stand-in: no app store is reached and nothing is paid.
    // AnswersPaid is set only by a test's own call.
    public static class BillingService
    {
        public static bool Running;
        public static bool AnswersPaid;
    }

    public static class SoomlaStore
    {
        internal static Dictionary<string, VirtualItem> items = new Dictionary<string, VirtualItem>();

        public static bool Initialized { get; private set; }

        public static void Initialize(IStoreAssets assets)
        {
            foreach (VirtualItem item in assets.GetCurrencies().Concat<VirtualItem>(assets.GetGoods()).Concat(assets.GetCurrencyPacks()))
            {
                items[item.ID] = item;
            }
            Initialized = true;
            StoreEvents.OnSoomlaStoreInitialized();
        }

        public static void StartIabServiceInBg()
        {
            BillingService.Running = true;
        }

        public static void StopIabServiceInBg()
        {
            BillingService.Running = false;
        }
    }

    public static class StoreInventory
    {
        static Dictionary<string, int> balances = new Dictionary<string, int>();

        public static int GetItemBalance(string itemId)
        {
            // An unknown id gives 0 here; Soomla throws VirtualItemNotFoundException.
            return balances.TryGetValue(itemId, out int balance) ? balance : 0;
        }

        public static void GiveItem(string itemId, int amount)
        {
            Change(itemId, amount);
        }

        public static void TakeItem(string itemId, int amount)
        {
            Change(itemId, -Math.Min(amount, GetItemBalance(itemId)));
        }

        public static void BuyItem(string itemId)
        {
            PurchasableVirtualItem item = (PurchasableVirtualItem)SoomlaStore.items[itemId];
            // No OnItemPurchaseStarted is raised here, unlike Soomla.
            if (item.PurchaseType is PurchaseWithVirtualItem price)
            {
                // Too few of the price item returns silently; Soomla's BuyItem throws
                // InsufficientFundsException.
                if (GetItemBalance(price.TargetItemId) < price.Amount) return;
                Change(price.TargetItemId, -price.Amount);
                Change(itemId, 1);
                StoreEvents.OnItemPurchased(item, "");
                return;
            }
            StoreEvents.OnMarketPurchaseStarted(item);
            if (!BillingService.AnswersPaid)
            {
                StoreEvents.OnMarketPurchaseCancelled(item);
                return;
            }
            VirtualCurrencyPack pack = (VirtualCurrencyPack)item;
            Change(pack.CurrencyItemId, pack.CurrencyAmount);
            StoreEvents.OnMarketPurchase(item, "", new Dictionary<string, string>());
            StoreEvents.OnItemPurchased(item, "");
        }

        static void Change(string itemId, int amount)
        {
            VirtualItem item = SoomlaStore.items[itemId];
            int balance = balances[itemId] = GetItemBalance(itemId) + amount;
            if (item is VirtualCurrency currency)
                StoreEvents.OnCurrencyBalanceChanged(currency, balance, amount);
            else
                StoreEvents.OnGoodBalanceChanged((VirtualGood)item, balance, amount);
        }
    }

    public static class StoreEvents
    {
        public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase = delegate { };
        public static Action<PurchasableVirtualItem> OnMarketRefund = delegate { };
        public static Action<PurchasableVirtualItem, string> OnItemPurchased = delegate { };
        public static Action<EquippableVG> OnGoodEquipped = delegate { };
        public static Action<EquippableVG> OnGoodUnEquipped = delegate { };
        public static Action<VirtualGood, UpgradeVG> OnGoodUpgrade = delegate { };
        public static Action OnBillingSupported = delegate { };
        public static Action OnBillingNotSupported = delegate { };
        public static Action<PurchasableVirtualItem> OnMarketPurchaseStarted = delegate { };
        public static Action<PurchasableVirtualItem> OnItemPurchaseStarted = delegate { };
        public static Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged = delegate { };
        public static Action<VirtualGood, int, int> OnGoodBalanceChanged = delegate { };
        public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled = delegate { };
        public static Action OnRestoreTransactionsStarted = delegate { };
        public static Action<bool> OnRestoreTransactionsFinished = delegate { };
        public static Action OnSoomlaStoreInitialized = delegate { };
        public static Action<int> OnUnexpectedStoreError = delegate { };
    }
}
