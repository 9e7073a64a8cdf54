using System.Linq;
using Soomla.Store;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine and store stand-ins keep static state, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from cleared PlayerPrefs, an empty scene, no music, store balances at 0 and billing answering unpaid.
public abstract class GameTest
{
    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        BillingService.AnswersPaid = false;
        SoomlaStore.StopIabServiceInBg();
        // The static Instance would carry the previous test's music into this one, so its object
        // is destroyed and the field cleared before the load below removes the rest.
        if (MusicManager.Instance != null) UnityEngine.Object.Destroy(MusicManager.Instance.gameObject);
        MusicManager.Instance = null;
        SceneManager.LoadScene("Test");
        Time.Frame(0f);
        // Before the store is initialised its item table is empty, and taking an item would fail
        // on the lookup. After initialisation, each currency and good is emptied by taking its
        // whole balance.
        if (!SoomlaStore.Initialized) return;
        SkiSharkAssets assets = new SkiSharkAssets();
        foreach (VirtualItem item in assets.GetCurrencies().Concat<VirtualItem>(assets.GetGoods()))
        {
            StoreInventory.TakeItem(item.ID, StoreInventory.GetItemBalance(item.ID));
        }
    }

    protected static void StartMenu()
    {
        Scenes.BuildMenu();
        Time.Frame(0.02f);
    }

    public static TheoryData<string, string, int, string> Levels = new TheoryData<string, string, int, string>
    {
        { "Buy_NightLevel_OnClick", SkiSharkAssets.NIGHT_LEVEL_ITEM_ID, 1000, "NightLevel" },
        { "Buy_ExtraTimeLevel_OnClick", SkiSharkAssets.EXTRA_TIME_ITEM_ID, 1000, "ExtraTimeLevel" },
        { "Buy_ExtraLifeLevel_OnClick", SkiSharkAssets.EXTRA_LIFE_ITEM_ID, 1000, "ExtraLifeLevel" },
        { "Buy_ExtraLifeNightLevel_OnClick", SkiSharkAssets.EXTRA_LIFE_NIGHT_ITEM_ID, 2000, "ExtraLifeNightLevel" },
        { "Buy_ExtraTimeBirds_OnClick", SkiSharkAssets.EXTRA_TIME_BIRDS_ITEM_ID, 4000, "ExtraTimeBirds" },
    };

    /// <summary>
    /// An unknown name gives a null method, and the Invoke then throws.
    /// </summary>
    protected static void Click(string button)
    {
        typeof(SkiSharkBilling).GetMethod(button).Invoke(Scenes.billing, null);
    }
}
