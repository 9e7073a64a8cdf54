/*
 * Walks each job through the game's scripts as the example wires them, asserting what a player
 * would see: music, canvases, labels, saved prefs, store balances and the active scene. Tests
 * build a scene with Scenes, call handlers directly, and step Time.Frame so that Start and Update
 * run and a requested load completes. A scene name is therefore checked only after the frame that
 * follows the click.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Soomla.Store;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One test a job of ../shared/JOBS.md, through the scripts as the example joins them.
public class JobTests : GameTest
{
    [Fact]
    public void J1_TitleScreenPlaysMusicThenLoadsMenu()
    {
        Scenes.BuildOpening();
        Time.Frame(0.02f);
        AudioSource music = Scenes.music.GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        Assert.Equal(0.5f, music.volume);

        Scenes.opening.Play_OnClick();
        // The loading object is expected at once, but the scene changes only at the next frame.
        Assert.True(Scenes.opening.loadingGO.activeSelf);
        Time.Frame(0.02f);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void J2_MusicFadesOutSurvivesLoadsAndALaterOneRestartsIt()
    {
        Scenes.BuildOpening();
        Time.Frame(0.02f);
        MusicManager first = Scenes.music;
        AudioSource music = first.GetComponent<AudioSource>();
        first.FadeOut();
        Time.Frame(1f);
        Assert.Equal(0.25f, music.volume);
        Time.Frame(1f);
        Assert.Equal(0f, music.volume);

        // The faded music object must survive the load to Menu. After the menu's own Music is
        // added, the first must still be Instance and play again at 0.5, while the newcomer ends
        // up hidden.
        Scenes.opening.Play_OnClick();
        Time.Frame(0.02f);
        Scenes.BuildMenu();
        Assert.True(first.gameObject.activeSelf);
        Assert.Same(first, MusicManager.Instance);
        Assert.True(music.isPlaying);
        Assert.Equal(0.5f, music.volume);
        Assert.False(Scenes.music.gameObject.activeSelf);
    }

    [Fact]
    public void J3_MenuSwapsCanvasesShowsCrystalsAndPlays()
    {
        StartMenu();
        MenuManager menu = Scenes.menu;
        StoreInventory.GiveItem(SkiSharkAssets.CRYSTAL_CURRENCY_ITEM_ID, 500);

        menu.OpenShop_OnClick();
        Assert.False(menu.mainCanvasGO.activeSelf);
        Assert.True(menu.shopCanvasGO.activeSelf);
        Assert.Equal("500", menu.crystalsCountShop.text);

        StoreInventory.GiveItem(SkiSharkAssets.CRYSTAL_CURRENCY_ITEM_ID, 500);
        menu.BackToMain_OnClick();
        Assert.True(menu.mainCanvasGO.activeSelf);
        Assert.False(menu.shopCanvasGO.activeSelf);
        Assert.Equal("1000", menu.crystalsCountMainMenu.text);

        menu.PlayNormal_OnCLick();
        Assert.False(menu.mainCanvasGO.activeSelf);
        Assert.True(menu.loadingCanvasGO.activeSelf);
        Time.Frame(0.02f);
        Assert.Equal("NormalLevel", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// In the first row, a last score below both keeps best at 300 and raises weekly from 50 to
    /// 100. In the second, a last score of 400 makes both 400.
    /// </summary>
    [Theory]
    [InlineData(300, 50, 100, 300, 100)]
    [InlineData(300, 50, 400, 400, 400)]
    public void J4_ScoresKeepTheLargerOfBestWeeklyAndLast(int best, int weekly, int last, int newBest, int newWeekly)
    {
        PlayerPrefs.SetInt("BestScore", best);
        PlayerPrefs.SetInt("WeeklyScore", weekly);
        PlayerPrefs.SetInt("LastScore", last);
        StartMenu();
        Assert.Equal(newBest, PlayerPrefs.GetInt("BestScore"));
        Assert.Equal(newWeekly, PlayerPrefs.GetInt("WeeklyScore"));
        Assert.Equal(newBest.ToString(), Scenes.scores.allTimeScoreLabel.text);
        Assert.Equal(newWeekly.ToString(), Scenes.scores.weeklyScoreLabel.text);
        // The saved date is a DateTime.ToBinary value stored as a string, and it is expected to be
        // today.
        Assert.Equal(DateTime.Today, DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("sysString"))).Date);
    }

    [Fact]
    public void J5_BackgroundsRiseAndOneAboveTheEndGoesBackToTheStart()
    {
        Scenes.BuildMenu();
        ScrollingBackground background = Scenes.background;
        // Background2 is put above endYPos 10. After a 0.5 s frame Background1 rises from 0 to
        // 1.5, and Background2 is expected at startYPos -10 plus that same 1.5, with x and z back
        // at 0.
        background.backgroundTr2.position = new Vector3(2f, 11f, 1f);
        Time.Frame(0.5f);
        Assert.Equal(new Vector3(0f, 1.5f, 0f), background.backgroundTr1.position);
        Assert.Equal(new Vector3(0f, -8.5f, 0f), background.backgroundTr2.position);
    }

    [Fact]
    public void J6_StoreStartInitialisesTheCatalogueStartsBillingAndSubscribes()
    {
        StartMenu();
        Assert.True(SoomlaStore.Initialized);
        Assert.True(BillingService.Running);
        // Every public StoreEvents field must list the billing component among its handlers,
        // besides the empty default delegate.
        foreach (FieldInfo handlers in typeof(StoreEvents).GetFields())
        {
            Assert.Contains(((Delegate)handlers.GetValue(null)).GetInvocationList(), handler => handler.Target == Scenes.billing);
        }
        Assert.Equal("0", Scenes.menu.crystalsCountMainMenu.text);
        Assert.Equal("0", Scenes.menu.crystalsCountShop.text);

        SkiSharkAssets assets = new SkiSharkAssets();
        Assert.Equal("crystals", Assert.Single(assets.GetCurrencies()).ID);
        Assert.Equal(7, assets.GetCurrencyPacks().Count(pack => pack.PurchaseType is PurchaseWithMarket));
        Assert.Equal(new[] { 1000, 1000, 1000, 2000, 4000 }, assets.GetGoods().Select(good => ((PurchaseWithVirtualItem)good.PurchaseType).Amount));
        Assert.Single(assets.GetCategories());
    }

    [Fact]
    public void J7_CrystalPackAnsweredUnpaidIsCancelledAndPressesUnderWayAreIgnored()
    {
        StartMenu();
        List<string> asked = new List<string>();
        // This handler on purchase start presses a second pack while the first purchase is under
        // way. The expected list shows that press never raising the started event.
        Action<PurchasableVirtualItem> pressAgain = pvi =>
        {
            asked.Add(pvi.ID);
            if (asked.Count == 1) Scenes.billing.PressBuyCrystalsBtn(3000);
        };
        StoreEvents.OnMarketPurchaseStarted += pressAgain;
        Scenes.billing.PressBuyCrystalsBtn(1000);
        Scenes.billing.PressBuyCrystalsBtn(130000);
        // The handler is removed because StoreEvents is static and would keep calling it in later
        // tests.
        StoreEvents.OnMarketPurchaseStarted -= pressAgain;

        // The 130000 press after the cancellation is accepted, so a cancel ends the purchase under
        // way.
        Assert.Equal(new[] { "1000_pack", "130000_pack" }, asked);
        Assert.Equal(0, StoreInventory.GetItemBalance(SkiSharkAssets.CRYSTAL_CURRENCY_ITEM_ID));
        Assert.Equal("0", Scenes.menu.crystalsCountShop.text);
    }

    [Theory]
    [MemberData(nameof(Levels))]
    public void J8_LevelBoughtWithCrystalsLoadsItsScene(string button, string itemId, int price, string scene)
    {
        StartMenu();
        StoreInventory.GiveItem(SkiSharkAssets.CRYSTAL_CURRENCY_ITEM_ID, price);
        Click(button);
        // Exactly the price is given, so the purchase should leave 0 crystals and one of the
        // level.
        Assert.Equal(0, StoreInventory.GetItemBalance(SkiSharkAssets.CRYSTAL_CURRENCY_ITEM_ID));
        Assert.Equal(1, StoreInventory.GetItemBalance(itemId));
        Time.Frame(0.02f);
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void J9_NotEnoughCrystalsDialogIsHiddenOnOk()
    {
        StartMenu();
        Scenes.billing.haveNotEnoughtCrystalsGO.SetActive(true);
        Scenes.billing.NotEnoughtCrystalsOK_OnClick();
        Assert.False(Scenes.billing.haveNotEnoughtCrystalsGO.activeSelf);
    }

    [Fact]
    public void J10_QuitStopsTheBillingService()
    {
        StartMenu();
        Scenes.billing.Quit();
        Assert.False(BillingService.Running);
    }
}
