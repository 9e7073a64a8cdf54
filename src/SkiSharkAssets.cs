using UnityEngine;
using System.Collections.Generic;
using Soomla;
using Soomla.Store;

/// <summary>
/// Store catalogue handed to SoomlaStore.Initialize: one currency, seven market packs and five
/// single-use goods bought with crystals.
/// </summary>
public class SkiSharkAssets : IStoreAssets
{

    /// <summary>
    /// Soomla compares this number with the one it saved to decide whether to reload the catalogue,
    /// so raise it whenever an item below changes.
    /// </summary>
    public int GetVersion()
    {
        return 8;
    }

    public VirtualCurrency[] GetCurrencies()
    {
        // Each getter must list every matching static item below. An item left out of these arrays
        // is unknown to the store.
        return new VirtualCurrency[]{CRYSTALS};
    }

    public VirtualGood[] GetGoods()
    {
        return new VirtualGood[]{NIGHT_LEVEL, EXTRA_TIME_LEVEL, EXTRA_LIFE_LEVEL, EXTRA_LIFE_NIGHT_LEVEL, EXTRA_TIME_BIRD_LEVEL};
    }

    public VirtualCurrencyPack[] GetCurrencyPacks()
    {
        return new VirtualCurrencyPack[]{PACK_1000, PACK_3000, PACK_7000, PACK_13000, PACK_24000, PACK_60000, PACK_130000};
    }

    public VirtualCategory[] GetCategories()
    {
        return new VirtualCategory[]{GENERAL_CATEGORY};
    }

    /** IDs */

    public const string CRYSTAL_CURRENCY_ITEM_ID = "crystals";
    /// <summary>
    /// Passed to PurchaseWithMarket as market product IDs, so they must match the products set up
    /// in the app store. The numbers in the names repeat the pack sizes used by the switch in
    /// PressBuyCrystalsBtn.
    /// </summary>
    public const string PACK_1000_PRODUCT_ID = "1000_pack";
    public const string PACK_3000_PRODUCT_ID = "3000_pack";
    public const string PACK_7000_PRODUCT_ID = "7000_pack";
    public const string PACK_13000_PRODUCT_ID = "13000_pack";
    public const string PACK_24000_PRODUCT_ID = "24000_pack";
    public const string PACK_60000_PRODUCT_ID = "60000_pack";
    public const string PACK_130000_PRODUCT_ID = "130000_pack";

    //CONSUMABLES
	public const string NIGHT_LEVEL_ITEM_ID = "night_level";
    public const string EXTRA_TIME_ITEM_ID = "extra_time";
    public const string EXTRA_LIFE_ITEM_ID = "extra_life";
    public const string EXTRA_LIFE_NIGHT_ITEM_ID = "extra_life_night";
	public const string EXTRA_TIME_BIRDS_ITEM_ID = "extra_time_birds";

    /** Virtual Items **/

    public static VirtualCurrency CRYSTALS = new VirtualCurrency(
            "Crystals",                                 // name
            "Crystals",                                 // description
            CRYSTAL_CURRENCY_ITEM_ID                    // item id
        );

    /// <summary>
    /// Price scales better with size: 0.99 buys 1000 crystals, about 1010 per unit, while 99.99
    /// buys 130000, 1300 per unit.
    /// </summary>
    public static VirtualCurrencyPack PACK_1000 = new VirtualCurrencyPack(
            "1000 Crystals",                                // name
            "1000 Crystals",                                // description
            PACK_1000_PRODUCT_ID,                           // item id
            1000,                                           // number of currencies in the pack
            CRYSTAL_CURRENCY_ITEM_ID,                       // the currency associated with this pack
            new PurchaseWithMarket(PACK_1000_PRODUCT_ID, 0.99)  // purchase type
        );

    /// <summary>
    /// The amount field is what the balance grows by, and the case label in PressBuyCrystalsBtn
    /// must equal it: 3000 here.
    /// </summary>
    public static VirtualCurrencyPack PACK_3000 = new VirtualCurrencyPack(
            "3000 Crystals",                                // name
            "3000 Crystals",                                // description
            PACK_3000_PRODUCT_ID,                           // item id
            3000,                                           // number of currencies in the pack
            CRYSTAL_CURRENCY_ITEM_ID,                       // the currency associated with this pack
            new PurchaseWithMarket(PACK_3000_PRODUCT_ID, 1.99)  // purchase type
        );

    public static VirtualCurrencyPack PACK_7000 = new VirtualCurrencyPack(
            "7000 Crystals",                                // name
            "7000 Crystals",                                // description
            PACK_7000_PRODUCT_ID,                           // item id
            7000,                                           // number of currencies in the pack
            CRYSTAL_CURRENCY_ITEM_ID,                       // the currency associated with this pack
            new PurchaseWithMarket(PACK_7000_PRODUCT_ID, 4.99)  // purchase type
        );

    public static VirtualCurrencyPack PACK_13000 = new VirtualCurrencyPack(
            "13000 Crystals",                                // name
            "13000 Crystals",                                // description
            PACK_13000_PRODUCT_ID,                           // item id
            13000,                                           // number of currencies in the pack
            CRYSTAL_CURRENCY_ITEM_ID,                       // the currency associated with this pack
            new PurchaseWithMarket(PACK_13000_PRODUCT_ID, 9.99)  // purchase type
        );

    public static VirtualCurrencyPack PACK_24000 = new VirtualCurrencyPack(
            "24000 Crystals",                                // name
            "24000 Crystals",                                // description
            PACK_24000_PRODUCT_ID,                           // item id
            24000,                                           // number of currencies in the pack
            CRYSTAL_CURRENCY_ITEM_ID,                       // the currency associated with this pack
            new PurchaseWithMarket(PACK_24000_PRODUCT_ID, 19.99)  // purchase type
        );

    public static VirtualCurrencyPack PACK_60000 = new VirtualCurrencyPack(
            "60000 Crystals",                                // name
            "60000 Crystals",                                // description
            PACK_60000_PRODUCT_ID,                           // item id
            60000,                                           // number of currencies in the pack
            CRYSTAL_CURRENCY_ITEM_ID,                       // the currency associated with this pack
            new PurchaseWithMarket(PACK_60000_PRODUCT_ID, 49.99)  // purchase type
        );

    public static VirtualCurrencyPack PACK_130000 = new VirtualCurrencyPack(
            "130000 Crystals",                                // name
            "130000 Crystals",                                // description
            PACK_130000_PRODUCT_ID,                           // item id
            130000,                                           // number of currencies in the pack
            CRYSTAL_CURRENCY_ITEM_ID,                       // the currency associated with this pack
            new PurchaseWithMarket(PACK_130000_PRODUCT_ID, 99.99)  // purchase type
        );

    /** Virtual Goods **/

    //CONSUMABLE

    public static VirtualGood NIGHT_LEVEL = new SingleUseVG(
			"Night Level",                                         //name
			"Unlock night level. Remove ads.",                             //description
			NIGHT_LEVEL_ITEM_ID,                                     //item id
			new PurchaseWithVirtualItem(CRYSTAL_CURRENCY_ITEM_ID, 1000)    //the way this virtual good is purchased
		);

    /// <summary>
    /// SingleUseVG: each purchase adds one to the balance and TakeItem removes one, so one purchase
    /// pays for one play of the level.
    /// </summary>
    public static VirtualGood EXTRA_TIME_LEVEL = new SingleUseVG(
			"Extra Time Level",                                         //name
			"Play 120 seconds instead of 60. Remove ads.",                             //description
			EXTRA_TIME_ITEM_ID,                                     //item id
			new PurchaseWithVirtualItem(CRYSTAL_CURRENCY_ITEM_ID, 1000)    //the way this virtual good is purchased
		);

    public static VirtualGood EXTRA_LIFE_LEVEL = new SingleUseVG(
			"Extra Life",                                         //name
			"Play with 6 lifes instead of 3. Remove ads.",                             //description
			EXTRA_LIFE_ITEM_ID,                                     //item id
			new PurchaseWithVirtualItem(CRYSTAL_CURRENCY_ITEM_ID, 1000)    //the way this virtual good is purchased
		);

    /// <summary>
    /// Crystal prices here (1000, 1000, 1000, 2000, 4000) are repeated as the balance checks in the
    /// Buy_*_OnClick methods. Keep both in step.
    /// </summary>
    public static VirtualGood EXTRA_LIFE_NIGHT_LEVEL = new SingleUseVG(
			"Extra Life Night Level",                                         //name
			"Play with 6 lifes and extra time. Remove ads.",                             //description
			EXTRA_LIFE_NIGHT_ITEM_ID,                                     //item id
			new PurchaseWithVirtualItem(CRYSTAL_CURRENCY_ITEM_ID, 2000)    //the way this virtual good is purchased
		);

    public static VirtualGood EXTRA_TIME_BIRD_LEVEL = new SingleUseVG(
			"Extra Life Night Level",                                         //name
			"No Bombs extra time and birds. Remove ads.",                             //description
			EXTRA_TIME_BIRDS_ITEM_ID,                                     //item id
			new PurchaseWithVirtualItem(CRYSTAL_CURRENCY_ITEM_ID, 4000)    //the way this virtual good is purchased
		);

    /* Virtual Categories */
    public static VirtualCategory GENERAL_CATEGORY = new VirtualCategory("General", new List<string>(new string[] {NIGHT_LEVEL_ITEM_ID, EXTRA_TIME_ITEM_ID, EXTRA_LIFE_ITEM_ID, EXTRA_LIFE_NIGHT_ITEM_ID, EXTRA_TIME_BIRDS_ITEM_ID}));

}
