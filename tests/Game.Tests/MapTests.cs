// The map scene (J3, J4, J15, J16, J17, J21): islands, level packs, settings and the pop-ups the map opens itself.
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// BootOnLevel(n) starts the map with level n as the level to play. Pop-ups the map opens on its
/// own, such as the rate prompt and NewLink, appear in OpenPopUps right after boot.
/// </summary>
public class MapTests : GameTest
{
    [Fact]
    public void TheIslandsUpToThePlayersAreOpenAndAnIslandOpensItsLevelPack()
    {
        // Setting RateItShower to 0 stops the rate prompt that would otherwise open from level 10,
        // which leaves only the interface open at level 13.
        PlayerPrefs.SetInt("RateItShower", 0);
        BootOnLevel(13);
        Assert.Equal(OverallConsts.SceneMap, Application.loadedLevelName);
        // With level 13 to play, the second island is open and the third is locked. "cannot be
        // tapped" is what Run returns for a locked button.
        Assert.Equal("open", Commands.Find("btnLevelPack_02").GetComponent<UISprite>().spriteName);
        Assert.Equal("lvl_locked", Commands.Find("btnLevelPack_03").GetComponent<UISprite>().spriteName);
        Assert.Contains("cannot be tapped", Run("tap btnLevelPack_03"));

        Run("tap btnLevelPack_02", "wait 5");
        Assert.Equal(new[] { "Interface", "LevelPack" }, OpenPopUps());
        // The player's head marker moves under the button of the island that was opened.
        Assert.Equal("btnLevelPack_02", Commands.Find("head").transform.parent.name);
        // The second pack starts at level 13, so each pack holds twelve levels. Level 14, after
        // the one to play, is still locked.
        Assert.Equal("13", Commands.Find("btnLevel_01/label").GetComponent<UILabel>().text);
        Assert.Equal("lvl_locked", Commands.Find("btnLevel_02").GetComponent<UISprite>().spriteName);
    }

    [Fact]
    public void ALevelOfAnOpenPackOpensItsShopAndALockedLevelCannotBeTapped()
    {
        BootOnLevel(8);
        Run("tap btnLevelPack_01", "wait 4");
        // With level 8 to play, level 9 is locked and tapping it leaves the pop-ups unchanged.
        Assert.Contains("cannot be tapped", Run("tap btnLevel_09"));
        Assert.Equal(new[] { "Interface", "LevelPack" }, OpenPopUps());

        Run("tap btnLevel_08", "wait 1");
        Assert.Equal(new[] { "Interface", "LevelPack", "LevelShop" }, OpenPopUps());
        // The shop header shows the level number as digit sprites, so the first digit of level 8
        // is the sprite "8".
        Assert.Equal("8", Commands.Find("LevelShop/header/firstDigit").GetComponent<UISprite>().spriteName);
        // Close shuts the shop and zoom shuts the level pack, which leaves only the interface.
        Run("tap btnClose", "wait 1", "tap btnZoom", "wait 2");
        Assert.Equal(new[] { "Interface" }, OpenPopUps());
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void SoundAndAlertsSwitchAndAreSavedAsInts()
    {
        BootOnLevel(8);
        AudioSource music = Commands.Find("menu_music_0").GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        // Sound and alerts are switched off, the music stops, and the alert button takes its off
        // sprite.
        Run("tap btnSetting", "wait 1", "tap btnSound", "tap btnAlert");
        Assert.False(GlobalDataKeeper.runtime.isSoundOn);
        Assert.False(GlobalDataKeeper.runtime.isAlertOn);
        Assert.False(music.isPlaying);
        Assert.Equal("Settings-alert-off", Commands.Find("btnAlert").GetComponent<UISprite>().spriteName);

        // Sound is switched back on before quitting, so the saved values are 1 for sound and 0 for
        // alerts.
        Run("tap btnSound", "tap btnClose", "wait 1", "quit");
        Assert.True(music.isPlaying);
        Assert.Equal(1, SavedPref("isSoundOn"));
        Assert.Equal(0, SavedPref("isAlertOn"));
    }

    [Fact]
    public void TheRatePromptAppearsFromLevelTenAndRateUsOpensTheStoreAndStopsIt()
    {
        BootOnLevel(10);
        Assert.Equal(new[] { "Interface", "RateIt" }, OpenPopUps());
        Run("tap btnRateUs", "wait 1");
        // Rate Us opens the store page for the game's bundle and saves 0 in RateItShower, which
        // keeps the prompt away afterwards.
        Assert.Equal(new[] { "market://details?id=" + GlobalConstants.BundleName }, Engine.openedUrls);
        Assert.Equal(0, SavedPref("RateItShower"));

        // The map is loaded again to check that the prompt does not return once RateItShower is 0.
        GlobalDataKeeper.runtime.loadLevel(OverallConsts.SceneMap);
        Run("wait 4");
        Assert.Equal(new[] { "Interface" }, OpenPopUps());
    }

    [Fact]
    public void LaterPutsTheRatePromptOffTwoIslandsPastTheCurrentLevel()
    {
        BootOnLevel(10);
        Run("tap btnLater", "wait 1");
        // Later stores the current level plus two packs. With twelve levels per pack, that is 10 +
        // 24 = 34.
        Assert.Equal(10 + 2 * OverallConsts.CountLevelsInPack, SavedPref("RateItShower"));

        // levels[32] is level 33, below 34, so the prompt stays away. levels[33] is level 34, and
        // the prompt is back.
        GlobalDataKeeper.runtime.levelToPlay = GlobalDataKeeper.runtime.levels[32];
        GlobalDataKeeper.runtime.loadLevel(OverallConsts.SceneMap);
        Run("wait 4");
        Assert.Equal(new[] { "Interface" }, OpenPopUps());
        GlobalDataKeeper.runtime.levelToPlay = GlobalDataKeeper.runtime.levels[33];
        GlobalDataKeeper.runtime.loadLevel(OverallConsts.SceneMap);
        Run("wait 4");
        Assert.Equal(new[] { "Interface", "RateIt" }, OpenPopUps());
    }

    [Fact]
    public void ANewPackageFromTheServerOpensNewLinkAndContinueOpensItsStorePage()
    {
        // A package name from the package server makes the map open NewLink.
        Servers.PackageServer.gplay = "com.example.sequel";
        BootOnLevel(8);
        Assert.Equal(new[] { "Interface", "NewLink" }, OpenPopUps());
        Run("tap btnContinue");
        Assert.Equal(new[] { "market://details?id=com.example.sequel" }, Engine.openedUrls);
        Run("tap btnClose", "wait 1");
        Assert.Equal(new[] { "Interface" }, OpenPopUps());
    }

    [Fact]
    public void ThePackageServerIsAskedOnlyOnceADay()
    {
        Servers.PackageServer.gplay = "com.example.sequel";
        // With today's date already saved under CheckGameLink:Date, the server is not asked, so
        // NewLink does not open even though a package is waiting.
        PlayerPrefs.SetString("CheckGameLink:Date", DateTime.Now.ToShortDateString());
        BootOnLevel(8);
        Assert.Equal(new[] { "Interface" }, OpenPopUps());
    }

    [Fact]
    public void TheLevelSevenShopOpensTheMapTutorialAndNextClosesIt()
    {
        BootOnLevel(8);
        Run("tap btnLevelPack_01", "wait 4", "tap btnLevel_07", "wait 2");
        // The level 7 shop adds the map tutorial and an arrow clone on top of the shop.
        Assert.Equal(new[] { "Interface", "LevelPack", "LevelShop", "TutorialMap" }, OpenPopUps());
        Assert.Equal("Buy boosts to help you beat hard levels. Try this one!", Commands.Find("TutorialMap/labelMessage").GetComponent<UILabel>().text);
        Assert.NotNull(Commands.Find("arrow(Clone)"));

        // Next closes the tutorial and destroys the arrow, leaving the shop open.
        Run("tap btnNext", "wait 1");
        Assert.Equal(new[] { "Interface", "LevelPack", "LevelShop" }, OpenPopUps());
        Assert.Null(Commands.Find("arrow(Clone)"));
    }

    [Fact]
    public void LevelFiveHasATwoStepEnergyTutorialAndLevelSixNone()
    {
        BootOnLevel(8);
        Run("tap btnLevelPack_01", "wait 4", "tap btnLevel_06", "wait 2");
        Assert.Equal(new[] { "Interface", "LevelPack", "LevelShop" }, OpenPopUps());
        Run("tap btnClose", "wait 1", "tap btnLevel_05", "wait 2");
        // [^1] is the pop-up opened last, so this checks that the tutorial sits on top of the
        // shop.
        Assert.Equal("TutorialMap", OpenPopUps()[^1]);

        // The first Next moves to the energy tutorial's second message, and the second Next closes
        // the tutorial.
        Run("tap btnNext", "wait 1");
        Assert.Equal("If you run out, play again later! You earn more over time!", Commands.Find("TutorialMap/labelMessage").GetComponent<UILabel>().text);
        Run("tap btnNext", "wait 1");
        Assert.Equal(new[] { "Interface", "LevelPack", "LevelShop" }, OpenPopUps());
        Assert.Empty(Engine.errors);
    }
}
