// The level shop, boosts, energy and currency packs on the map (J5, J10, J11, J12).
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
    /// <summary>Boots on the map with the saved prefs and opens the level shop of a level of the first island.</summary>
    void openLevelShop(int level)
    {
        BootOnLevel(8);
        // The level button name pads the level number to two digits, so level 8 taps btnLevel_08;
        // the waits let the island and the level shop pop-ups open.
        Run("tap btnLevelPack_01", "wait 4", "tap btnLevel_" + level.ToString("D2"), "wait 2");
    }

    [Fact]
    public void TickingAPaidBoostDebitsItsCurrencyAndUntickingOrClosingRefundsIt()
    {
        PlayerPrefs.SetInt("bananas", 600);
        openLevelShop(8);
        // Levels are indexed from zero, so index 7 is level 8.
        LevelInfo level = GlobalDataKeeper.runtime.levels[7];
        Assert.Contains("cannot be tapped", Run("tap btnBoost_3"));

        // Ticking boost 1 takes 600 bananas down to 100, so it costs 500; the saved pref is
        // written at once, not only when the shop closes.
        Run("tap btnBoost_1");
        Assert.Equal(100, GlobalDataKeeper.runtime.bananas);
        Assert.Equal(100, SavedPref("bananas"));
        Assert.Equal(new[] { BoostInfo.Type.B_LONG_LINE }, level.buyedBoosts.Select(b => b.getType()));
        // A second tap unticks the boost and refunds the full 500.
        Run("tap btnBoost_1");
        Assert.Equal(600, GlobalDataKeeper.runtime.bananas);
        Assert.Empty(level.buyedBoosts);

        // Boost 2 is paid in gems: the starting 20 drop to 12, so it costs 8.
        Run("tap btnBoost_1", "tap btnBoost_2");
        Assert.Equal(12, GlobalDataKeeper.runtime.gems);
        // Closing the shop returns to the map pop-ups, refunds both currencies and clears the
        // ticked boosts.
        Run("tap btnClose", "wait 1");
        Assert.Equal(new[] { "Interface", "LevelPack" }, OpenPopUps());
        Assert.Equal(600, GlobalDataKeeper.runtime.bananas);
        Assert.Equal(20, GlobalDataKeeper.runtime.gems);
        Assert.Empty(level.buyedBoosts);
    }

    [Fact]
    public void PlaySpendsOneEnergyAndStartsTheLevelWithItsTickedBoosts()
    {
        PlayerPrefs.SetInt("bananas", 600);
        openLevelShop(8);
        // The energy is taken when Play is tapped, before the game scene loads: 5 becomes 4.
        Run("tap btnBoost_1", "tap btnPlay");
        Assert.Equal(4, GlobalDataKeeper.runtime.energy);

        // Once the game scene is loaded, the boost counts as bought there and its 500 bananas stay
        // spent.
        Run("wait 3");
        Assert.Equal(OverallConsts.SceneGame, Application.loadedLevelName);
        Assert.Equal(8, GlobalDataKeeper.runtime.selectedLevel.num);
        Assert.Equal(100, GlobalDataKeeper.runtime.bananas);
        Assert.True(BoostController.boostIsBought(BoostInfo.Type.B_LONG_LINE));
    }

    [Fact]
    public void LevelSevenGivesItsFirstBoostFreeAndClosingRefundsNothing()
    {
        PlayerPrefs.SetInt("bananas", 600);
        openLevelShop(7);
        // On level 7 the first boost is shown as free and is already ticked, so it cannot be
        // tapped; closing clears it and credits nothing, leaving the 600 bananas as they were.
        Run("tap btnNext", "wait 1");
        Assert.Equal("free", Commands.Find("btnBoost_1/price").GetComponent<UILabel>().text);
        Assert.Contains("cannot be tapped", Run("tap btnBoost_1"));
        Assert.Contains(GlobalDataKeeper.runtime.levels[6].buyedBoosts, b => b.getType() == BoostInfo.Type.B_LONG_LINE);

        Run("tap btnClose", "wait 1");
        Assert.Equal(600, GlobalDataKeeper.runtime.bananas);
        Assert.Empty(GlobalDataKeeper.runtime.levels[6].buyedBoosts);
    }

    [Fact]
    public void ABoostPaidForOnePlayIsNotGivenAgainOnTheReplay()
    {
        PlayerPrefs.SetInt("bananas", 600);
        openLevelShop(8);
        // Pausing and replaying leads back to the level shop; the balance stays at 100, so there
        // was no second charge, and the next play starts without the boost.
        Run("tap btnBoost_1", "tap btnPlay", "wait 6", "tap btnPause", "wait 1", "tap btnReplay", "wait 8");
        Assert.Equal("LevelShop", OpenPopUps().Last());
        Assert.Equal(100, GlobalDataKeeper.runtime.bananas);

        Run("tap btnPlay", "wait 3");
        Assert.Equal(OverallConsts.SceneGame, Application.loadedLevelName);
        Assert.False(BoostController.boostIsBought(BoostInfo.Type.B_LONG_LINE));
    }

    [Fact]
    public void NotEnoughBananasOffersAPackThatBillingSellsAndOnlyAPaidPurchaseCredits()
    {
        // No bananas are set here, so the balance is 0 and the 500-banana boost cannot be
        // afforded; the OutOf pop-up offers the 5500 pack, and no boost is ticked.
        openLevelShop(8);
        Run("tap btnBoost_1", "wait 1");
        Assert.Equal("OutOf", OpenPopUps().Last());
        Assert.Equal("5500", Commands.Find("OutOf/labelOfferCount").GetComponent<UILabel>().text);
        Assert.Empty(GlobalDataKeeper.runtime.levels[7].buyedBoosts);

        // Buy only sends the bundle-prefixed SKU to billing; the balance stays at 0 until the
        // purchase completes, and then both the runtime value and the saved pref become 5500.
        Run("tap btnBuy", "wait 1");
        Assert.Equal(new[] { GlobalConstants.BundleName + ".bananas5500" }, OnePF.OpenIAB.requests);
        Assert.Equal(0, GlobalDataKeeper.runtime.bananas);
        OnePF.OpenIAB.completePurchaseForTest(GlobalConstants.BundleName + ".bananas5500");
        Run("wait 1");
        Assert.Equal(5500, GlobalDataKeeper.runtime.bananas);
        Assert.Equal(5500, SavedPref("bananas"));
    }

    [Fact]
    public void TheInGameAddButtonOpensTheCurrencyShopWhichAsksBillingForThePack()
    {
        BootOnLevel(2, 4);
        // The in-game path runs through the wheel, slot_1 and btnAdd, and it opens the
        // CurrencyShop as the only pop-up.
        Run("tap btnWheel", "tap slot_1", "tap btnAdd", "wait 1");
        Assert.Equal(new[] { "CurrencyShop" }, OpenPopUps());
        Assert.Equal("46", Commands.Find("offer_2/_labelNewOffer").GetComponent<UILabel>().text);

        // Asking billing for the 46-pearl pack leaves the gems at 20 until a purchase completes.
        Run("tap btnBuyCurrency_2", "wait 1");
        Assert.Equal(new[] { GlobalConstants.BundleName + ".pearls46" }, OnePF.OpenIAB.requests);
        Assert.Equal(20, GlobalDataKeeper.runtime.gems);
    }

    [Fact]
    public void EveryPurchaseLeftUnconsumedIsCreditedAtTheNextStart()
    {
        // Two purchases are completed before the game starts and are left owned; at start both are
        // credited, 12 + 22 + 46 = 80, and consumed, so nothing remains owned.
        PlayerPrefs.SetInt("firstGemsBonus", 0);
        PlayerPrefs.SetInt("gems", 12);
        PlayerPrefs.Save();
        OnePF.OpenIAB.completePurchaseForTest(GlobalConstants.BundleName + ".pearls22");
        OnePF.OpenIAB.completePurchaseForTest(GlobalConstants.BundleName + ".pearls46");
        Start();
        Run("wait 1");
        Assert.Equal(12 + 22 + 46, GlobalDataKeeper.runtime.gems);
        Assert.Empty(OnePF.OpenIAB.owned);
    }

    [Fact]
    public void WithNoEnergyPlayOpensTheEnergyShopWhoseRefillCostsTwentyGems()
    {
        // With no energy, Play opens the EnergyShop instead of starting the level.
        PlayerPrefs.SetInt("energy", 0);
        openLevelShop(8);
        Run("tap btnPlay", "wait 1");
        Assert.Equal("EnergyShop", OpenPopUps().Last());

        // The refill spends the default 20 gems (20 − 20 = 0), saves an energy of 5 and closes
        // back to the level shop; Play then spends one as usual.
        Run("tap btnRefill", "wait 1");
        Assert.Equal("LevelShop", OpenPopUps().Last());
        Assert.Equal(5, GlobalDataKeeper.runtime.energy);
        Assert.Equal(0, GlobalDataKeeper.runtime.gems);
        Assert.Equal(5, SavedPref("energy"));
        Run("tap btnPlay", "wait 3");
        Assert.Equal(OverallConsts.SceneGame, Application.loadedLevelName);
        Assert.Equal(4, GlobalDataKeeper.runtime.energy);
    }

    [Fact]
    public void WithoutTwentyGemsTheRefillOffersThePearlPackInstead()
    {
        PlayerPrefs.SetInt("energy", 0);
        PlayerPrefs.SetInt("firstGemsBonus", 0);
        PlayerPrefs.SetInt("gems", 19);
        openLevelShop(8);
        Run("tap btnPlay", "wait 1", "tap btnRefill", "wait 1");
        // Skip(3) passes over the three pop-ups under the EnergyShop (Interface, LevelPack and
        // LevelShop); with 19 gems, one short of 20, the refill offers the 22-pearl pack and
        // spends nothing.
        Assert.Equal(new[] { "EnergyShop", "OutOf" }, OpenPopUps().Skip(3));
        Assert.Equal("22", Commands.Find("OutOf/labelOfferCount").GetComponent<UILabel>().text);
        Assert.Equal(0, GlobalDataKeeper.runtime.energy);
        Assert.Equal(19, GlobalDataKeeper.runtime.gems);
    }

    [Fact]
    public void EnergyComesBackOneAnHourFromTheSavedTimeUpToFive()
    {
        PlayerPrefs.SetInt("energy", 1);
        // 150 minutes give two whole hours, so energy goes from 1 to 3; the saved time moves
        // forward by those two hours only, which keeps the leftover 30 minutes, hence the 29 to 31
        // range.
        PlayerPrefs.SetString("time_lastEnergyGain", DateTime.Now.AddMinutes(-150).ToString());
        BootOnLevel(8);
        Assert.Equal(3, GlobalDataKeeper.runtime.energy);
        Assert.Equal("3", Commands.Find("btnEnergy/label").GetComponent<UILabel>().text);
        Assert.InRange((DateTime.Now - GlobalDataKeeper.runtime.time_lastEnergyGain).TotalMinutes, 29, 31);

        // Ten hours would give ten points, but energy stops at 5; a tap on btnEnergy with full
        // energy then opens no shop.
        GlobalDataKeeper.runtime.time_lastEnergyGain = DateTime.Now.AddHours(-10);
        Run("wait 0.1", "tap btnEnergy", "wait 1");
        Assert.Equal(5, GlobalDataKeeper.runtime.energy);
        Assert.Equal(new[] { "Interface" }, OpenPopUps());
    }
}
