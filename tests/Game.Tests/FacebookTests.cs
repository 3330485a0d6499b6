// Sign-in, friends, cloud progress and the friends' leaderboard (J14), against the stand-in account and stat server.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test boots the game through GameTest's Start or BootOnLevel, drives it with Run scripts of
/// taps and waits, and then reads the runtime singletons, the stat server's players table or the
/// saved files. Whatever is put in Servers.StatServer.players before Start is the cloud record that
/// sign-in finds.
/// </summary>
public class FacebookTests : GameTest
{
    /// <summary>
    /// Builds a cloud score record of FBConsts.firstPartScoresLength ints, with the given values
    /// first and zeros after. For example, scores(5000) scores 5000 on level one and nothing else.
    /// CopyTo throws if more values are given than the record holds.
    /// </summary>
    static int[] scores(params int[] firstLevels)
    {
        var data = new int[FBConsts.firstPartScoresLength];
        firstLevels.CopyTo(data, 0);
        return data;
    }

    [Fact]
    public void SigningInOnTheSplashPaysTheBonusSavesFriendsUploadsProgressAndPlays()
    {
        Start();
        // The first wait lets the splash show its sign-in button. The last wait leaves time for
        // the session, the friends download and the upload to finish before anything is read.
        Run("wait 2", "tap btnSignIn", "wait 3");

        Assert.True(GlobalDataKeeper.runtime.isSignedIn);
        Assert.Equal(OverallConsts.SceneGame, Application.loadedLevelName);
        Assert.Equal(60, GlobalDataKeeper.runtime.gems);
        // Only friends whose picture arrived are counted, so this checks that three friends were
        // saved together with an avatar.
        Assert.Equal(3, AvatarsStorage.Instance.friends.Count(f => f.avatar != null));
        // The stat server starts with no record for the local account, so finding its id there
        // shows that progress was uploaded.
        Assert.True(Servers.StatServer.players.ContainsKey(Facebook.LocalAccount.id));
    }

    [Fact]
    public void SigningInFromTheMapSettingsClosesTheLoadingPanel()
    {
        BootOnLevel(8);
        Run("tap btnSetting", "wait 1", "tap Setting/btnFb", "wait 3");

        Assert.True(GlobalDataKeeper.runtime.isSignedIn);
        // The settings button's label only reads "SIGN OUT" if the sign-in result reached the open
        // settings pop-up.
        Assert.Equal("SIGN OUT", Commands.Find("Setting/btnFb/label").GetComponent<UILabel>().text);
        // The loading panel opened for sign-in must be gone, leaving just the map interface and
        // the settings pop-up.
        Assert.Equal(new[] { "Interface", "Setting" }, OpenPopUps());
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void ACloudRecordAheadOfTheDeviceReplacesLocalProgress()
    {
        // Seven scored levels put this record ahead of a fresh device, so sign-in adopts it
        // instead of uploading local progress.
        Servers.StatServer.players[Facebook.LocalAccount.id] = scores(900, 800, 700, 600, 500, 400, 300);
        Start();
        Run("wait 2", "tap btnSignIn", "wait 3");

        // With seven levels scored, level 8 becomes the one to play, and the first level's high
        // score comes from the record's first value.
        Assert.Equal(8, GlobalDataKeeper.runtime.levelToPlay.num);
        Assert.Equal(900, GlobalDataKeeper.runtime.levels[0].playerHighScore);
        // Adopting the record ends on the map, while the fresh start in the first test goes
        // straight into the game scene.
        Assert.Equal(OverallConsts.SceneMap, Application.loadedLevelName);
    }

    [Fact]
    public void FriendsScoresReachTheLevelShopScoreboard()
    {
        Servers.StatServer.players[Facebook.LocalAccount.id] = scores(900, 800, 700, 600, 500, 400, 300);
        // A second player with 5000 on level one. The shop shows the name Ann beside that score.
        Servers.StatServer.players["100002"] = scores(5000);
        Start();
        // The longer wait after sign-in leaves time for the friends' scores to arrive before the
        // level pack and the level 1 shop are opened.
        Run("wait 2", "tap btnSignIn", "wait 5", "tap btnLevelPack_01", "wait 3", "tap btnLevel_01", "wait 2");
        string shop = Run("show LevelShop");
        Assert.Contains("name: \"Ann\"", shop);
        Assert.Contains("\"5000\"", shop);
    }

    [Theory]
    [InlineData(500)]
    [InlineData(5000)]
    public void WithoutItsPictureThePlayersRowStillShowsItsScore(int friendScore)
    {
        Servers.StatServer.players[Facebook.LocalAccount.id] = scores(900, 800, 700, 600, 500, 400, 300);
        Servers.StatServer.players["100002"] = scores(friendScore);
        Start();
        Run("wait 2", "tap btnSignIn", "wait 5");
        // The player's own picture is cleared after sign-in and before the shop opens, so the
        // player's row has to be built without an avatar.
        AvatarsStorage.Instance.me.avatar = null;
        Run("tap btnLevelPack_01", "wait 3", "tap btnLevel_01", "wait 2");

        var rows = Commands.Find("LevelShop/scoreboard/avatars").GetComponentsInChildren<LeaderBoard_Avatar>();
        // The rows must run from the highest score down. With 500, the player's 900 comes first.
        // With 5000, the friend's row leads. Comparing the texts in order checks both the number
        // of rows and their order.
        Assert.Equal(new[] { "900", friendScore.ToString() }.OrderByDescending(int.Parse), rows.Select(r => r.score.text));
    }

    [Fact]
    public void ACachedScoreOfSomeoneNotAmongTheFriendsIsLeftOffTheScoreboard()
    {
        Servers.StatServer.players[Facebook.LocalAccount.id] = scores(900, 800, 700, 600, 500, 400, 300);
        Servers.StatServer.players["100002"] = scores(5000);
        Start();
        Run("wait 2", "tap btnSignIn", "wait 5");
        // Dropping the friend from the list leaves its score cached. Clearing the errors logged so
        // far means the final check sees only errors raised while opening the shop.
        AvatarsStorage.Instance.friends.RemoveAll(f => f.id == "100002");
        Engine.errors.Clear();
        Run("tap btnLevelPack_01", "wait 3", "tap btnLevel_01", "wait 2");

        // The shop still opens on top of the level pack even though the cached score belongs to
        // nobody in the list.
        Assert.Equal(new[] { "Interface", "LevelPack", "LevelShop" }, OpenPopUps());
        Assert.DoesNotContain("\"5000\"", Run("show LevelShop"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void SigningInAfterAStartWithNoSessionPreparesTheScoreCache()
    {
        Start();
        Run("wait 2", "tap btnSignIn", "wait 3");
        // GetInt falls back to 0, so the check only passes if preparing the score cache wrote the
        // current level version under the save-version key.
        Assert.Equal(SaveConsts.CurrentLevelVersion, PlayerPrefs.GetInt(SaveConsts.StringSaveVersion, 0));
    }

    [Fact]
    public void SigningOutInTheSettingsForgetsTheSessionAndTheFriends()
    {
        Servers.StatServer.players[Facebook.LocalAccount.id] = scores(900, 800, 700, 600, 500, 400, 300);
        Start();
        // Signing out is the same settings button tapped a second time while signed in.
        Run("wait 2", "tap btnSignIn", "wait 5", "tap btnSetting", "wait 1", "tap Setting/btnFb", "wait 1");

        Assert.False(GlobalDataKeeper.runtime.isSignedIn);
        Assert.Empty(AvatarsStorage.Instance.friends);
        // Signing out must also delete the friends' files under the data folder's
        // FacebookInfo/friends, not only empty the in-memory list.
        Assert.Empty(System.IO.Directory.GetFiles(System.IO.Path.Combine(data, "FacebookInfo", "friends")));
    }
}
