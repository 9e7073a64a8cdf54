/*
 * Pins the branches that the jobs rest on: the weekly score's seven-day reset, crystal packs
 * answered as paid, owned levels taken back on the next store start, and a level button pressed
 * with too few crystals or with the level already owned.
 */
using System;
using Soomla.Store;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The branches that the jobs rest on.
public class RuleTests : GameTest
{
    [Theory]
    [InlineData(8, 0)]
    [InlineData(6, 500)]
    public void WeeklyScoreResetsSevenDaysAfterTheSavedDate(int daysAgo, int weekly)
    {
        // The saved date is set daysAgo days back: 8 days is past the seven-day limit and 6 is
        // not.
        PlayerPrefs.SetString("sysString", DateTime.Now.AddDays(-daysAgo).ToBinary().ToString());
        PlayerPrefs.SetInt("WeeklyScore", 500);
        PlayerPrefs.SetInt("LastScore", 100);
        StartMenu();
        // In the reset case weekly is expected to be 0 even though LastScore is 100, and the saved
        // date to move to today. Otherwise 500 stays and the date is kept.
        Assert.Equal(weekly, PlayerPrefs.GetInt("WeeklyScore"));
        Assert.Equal(weekly.ToString(), Scenes.scores.weeklyScoreLabel.text);
        DateTime saved = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("sysString")));
        Assert.Equal(DateTime.Today.AddDays(weekly == 0 ? 0 : -daysAgo), saved.Date);
        StartMenu();
        Assert.Equal(weekly.ToString(), Scenes.scores.weeklyScoreLabel.text);
    }

    [Fact]
    public void CrystalsPaidForBuyALevelThatTheNextStoreStartTakesBack()
    {
        StartMenu();
        BillingService.AnswersPaid = true;
        Scenes.billing.PressBuyCrystalsBtn(1000);
        Assert.Equal("1000", Scenes.menu.crystalsCountShop.text);
        // Paid answers add each pack's crystals: 1000 + 3000 = 4000.
        Scenes.billing.PressBuyCrystalsBtn(3000);
        Assert.Equal(4000, StoreInventory.GetItemBalance(SkiSharkAssets.CRYSTAL_CURRENCY_ITEM_ID));
        Assert.Equal("4000", Scenes.menu.crystalsCountMainMenu.text);

        Scenes.billing.Buy_ExtraTimeLevel_OnClick();
        StoreInventory.GiveItem(SkiSharkAssets.NIGHT_LEVEL_ITEM_ID, 2);
        Time.Frame(0.02f);
        Assert.Equal("ExtraTimeLevel", SceneManager.GetActiveScene().name);

        // The restart is expected to take back one of each owned level: extra time goes from 1 to
        // 0 and night from 2 to 1, with crystals left at 4000 − 1000 = 3000.
        StartMenu();
        Assert.Equal(0, StoreInventory.GetItemBalance(SkiSharkAssets.EXTRA_TIME_ITEM_ID));
        Assert.Equal(1, StoreInventory.GetItemBalance(SkiSharkAssets.NIGHT_LEVEL_ITEM_ID));
        Assert.True(Scenes.billing.unlockFor1000LabelExtraTimeLevel.activeSelf);
        Assert.False(Scenes.billing.unlockFor1000LabelNightLevel.activeSelf);
        Assert.Equal("3000", Scenes.menu.crystalsCountMainMenu.text);
    }

    [Theory]
    [MemberData(nameof(Levels))]
    public void OwnedLevelIsPlayedNotBoughtAndTooFewCrystalsChangeNothing(string button, string itemId, int price, string scene)
    {
        StartMenu();
        StoreInventory.GiveItem(SkiSharkAssets.CRYSTAL_CURRENCY_ITEM_ID, price - 1);
        Click(button);
        Assert.Equal(price - 1, StoreInventory.GetItemBalance(SkiSharkAssets.CRYSTAL_CURRENCY_ITEM_ID));
        Assert.Equal(0, StoreInventory.GetItemBalance(itemId));
        Assert.True(Scenes.billing.mainMenuCanvasGO.activeSelf);

        // Now the level is owned and the crystals match the price. The click should spend the
        // owned level, not the crystals, and switch to loading.
        StoreInventory.GiveItem(SkiSharkAssets.CRYSTAL_CURRENCY_ITEM_ID, 1);
        StoreInventory.GiveItem(itemId, 1);
        Click(button);
        Assert.Equal(price, StoreInventory.GetItemBalance(SkiSharkAssets.CRYSTAL_CURRENCY_ITEM_ID));
        Assert.Equal(0, StoreInventory.GetItemBalance(itemId));
        Assert.False(Scenes.billing.mainMenuCanvasGO.activeSelf);
        Assert.True(Scenes.billing.loadingCanvasGO.activeSelf);
        Time.Frame(0.02f);
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
    }
}
