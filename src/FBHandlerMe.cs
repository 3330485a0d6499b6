/*
 * Loads the signed-in Facebook user's avatar and saved progress, then reconciles that progress
 * with local progress through a small state machine. The constructor starts in the idle state and
 * immediately asks it to download. The idle state switches to the downloads state, fetches the
 * avatar and then posts a score request, with each step continuing in an async callback. Every
 * result ends in transmitMeInfoToGame, which forwards to whichever state is current. So after
 * destroy() switches to the destroy state, late callbacks are silently dropped instead of touching
 * the game or invoking the caller's handlers.
 */
using System;
using Prime31;
using UnityEngine;

/// <summary>
/// One instance handles one load; the three state objects are created once and share this handler's
/// fields.
/// </summary>
public class FBHandlerMe
{
    private FBHandlerMe.State _downloadsState;
    private FBHandlerMe.State _idleState;
    private FBHandlerMe.State _destroyState;
    /// <summary>
    /// Filled step by step by the idle state (id, avatar, currentLevel) and then handed to
    /// AvatarsStorage by the downloads state.
    /// </summary>
    private UserInformation _meInfo = new UserInformation();
    private FBHandlerMe.State _currentState;
    /// <summary>
    /// May be null; callers pass null when nobody waits for the end of loading, and every
    /// invocation checks for null.
    /// </summary>
    private System.Action _completeMeLoading;
    private System.Action _errorMeLoading;

    public FBHandlerMe(System.Action completeHandler, System.Action errorHandler)
    {
        this._destroyState = new FBHandlerMe.DestroyState(this);
        this._idleState = new FBHandlerMe.IdleState(this);
        this._downloadsState = new FBHandlerMe.DownloadsState(this);
        this._currentState = this._idleState;
        this._completeMeLoading = completeHandler;
        this._errorMeLoading = errorHandler;
        // Must run after the handlers are stored, because the avatar callback can reach them.
        this._currentState.tryDonwloadMeInfo();
    }

    /// <summary>
    /// Late download callbacks still arrive, but they reach DestroyState, which ignores them.
    /// </summary>
    public void destroy()
    {
        this.setState(this.getDestroyState());
    }

    /// <summary>
    /// Routed through the current state so the same result is handled or dropped depending on
    /// whether destroy() was called meanwhile.
    /// </summary>
    private void transmitMeInfoToGame(bool successAvatar, bool successScore, bool needReloaded)
    {
        this._currentState.downloadedMe(successAvatar, successScore, needReloaded);
    }

    private void setState(FBHandlerMe.State newState)
    {
        this._currentState = newState;
    }

    private FBHandlerMe.State getIdleState()
    {
        return this._idleState;
    }

    private FBHandlerMe.State getDownloadsState()
    {
        return this._downloadsState;
    }

    private FBHandlerMe.State getDestroyState()
    {
        return this._destroyState;
    }

    /// <summary>
    /// Each concrete state holds its own back-reference to the handler.
    /// </summary>
    private abstract class State
    {
        private FBHandlerMe _FBHandlerMe;

        public abstract void tryDonwloadMeInfo();

        public abstract void downloadedMe(bool successAvatar, bool successScore, bool needReloaded);
    }

    /// <summary>
    /// Current while a download is in flight. It receives the result exactly once and then returns
    /// to idle.
    /// </summary>
    private class DownloadsState : FBHandlerMe.State
    {
        private FBHandlerMe _FBHandlerMe;

        public DownloadsState(FBHandlerMe handlerMe)
        {
            this._FBHandlerMe = handlerMe;
        }

        public override void tryDonwloadMeInfo()
        {
        }

        /// <summary>
        /// Only successAvatar and needReloaded are read; a failed score download with a good avatar
        /// is treated as success.
        /// </summary>
        public override void downloadedMe(bool successAvatar, bool successScore, bool needReloaded)
        {
            if (successAvatar)
            {
                AvatarsStorage.Instance.updateMeAvatars(this._FBHandlerMe._meInfo);
                string loadedLevelName = Application.loadedLevelName;
                // needReloaded is true only after server progress overwrote local data. Reloading
                // the map scene makes it show the new level state; other scenes are left alone.
                if (needReloaded && loadedLevelName == OverallConsts.SceneMap)
                    GlobalDataKeeper.runtime.loadLevel(loadedLevelName, true);
                if (this._FBHandlerMe._completeMeLoading != null)
                    this._FBHandlerMe._completeMeLoading();
            }
            else
            {
                if (this._FBHandlerMe._errorMeLoading != null)
                    this._FBHandlerMe._errorMeLoading();
                // Shown after the error handler, which FacebookHandler wires to tryLogout, so the
                // user is signed out and then told why.
                DialogManager.Instance.ShowSubmitDialog("No connection", new Action<bool>(this.handlerNoConnection));
            }
            // Returning to idle lets tryDonwloadMeInfo start another download later.
            this._FBHandlerMe.setState(this._FBHandlerMe.getIdleState());
        }

        private void handlerNoConnection(bool res)
        {
        }
    }

    /// <summary>
    /// Owns the download steps. Its callbacks run while DownloadsState is current, and they report
    /// back through transmitMeInfoToGame.
    /// </summary>
    private class IdleState : FBHandlerMe.State
    {
        private FBHandlerMe _FBHandlerMe;

        public IdleState(FBHandlerMe handlerMe)
        {
            this._FBHandlerMe = handlerMe;
        }

        /// <summary>
        /// The state switch comes first, so a second call during the download reaches
        /// DownloadsState and does nothing.
        /// </summary>
        public override void tryDonwloadMeInfo()
        {
            this._FBHandlerMe.setState(this._FBHandlerMe.getDownloadsState());
            this._FBHandlerMe._meInfo.id = FB.UserId;
            // The callback receives null when the image request fails.
            FacebookUtilities.instance.fetchProfileImageForUserId(this._FBHandlerMe._meInfo.id, new Action<Texture2D>(this.meAvatarHandler));
        }

        private void meAvatarHandler(Texture2D texture)
        {
            // A missing avatar ends the load as a failure without asking for the score.
            if (texture == null)
            {
                this._FBHandlerMe.transmitMeInfoToGame(false, false, false);
            }
            else
            {
                // The score is fetched only after an avatar has been stored.
                this._FBHandlerMe._meInfo.avatar = CutterAvatars.roundingTexture(texture);
                this.tryDonwloadMeScore();
            }
        }

        private void tryDonwloadMeScore()
        {
            JSONControll jsonControll = JSONControll.creatJsonController();
            // Produces {"type":"get","values":["<id>"]} with the user id inserted.
            string request = "{\"type\":\"get\",\"values\":[" + '"' + this._FBHandlerMe._meInfo.id + '"' + "]}";
            jsonControll.POST(request, new Action<string>(this.successHandlerMeScore), new Action(this.errorHandlerMeScore));
        }

        /// <summary>
        /// Parses the server reply into per-player score and goal arrays keyed by id.
        /// </summary>
        private void successHandlerMeScore(string jsonString)
        {
            System.Collections.Generic.Dictionary<string, int[]> playerScore;
            System.Collections.Generic.Dictionary<string, int[]> playerGoals;
            JSONParsers.ParsingPlayerInfo(jsonString, out playerScore, out playerGoals);
            // Without exactly one entry for the player (none on a first sign-in), local progress is
            // kept and uploaded.
            if (playerScore.Count != 1)
            {
                this.choiseLocalScore();
                return;
            }
            // Server arrays shorter than CountLevels are padded with 0, so a missing level counts
            // as unplayed.
            int[] fbScores = new int[OverallConsts.CountLevels];
            string id = this._FBHandlerMe._meInfo.id;
            for (int index = 0; index < OverallConsts.CountLevels; ++index)
                fbScores[index] = index >= playerScore[id].Length ? 0 : playerScore[id][index];
            // currentLevel becomes the index of the last level with a non-zero server score, or 0
            // if none has one. For example, scores {100, 80, 0} give 1.
            int lastScoredLevel = Array.FindLastIndex<int>(fbScores, score => score != 0);
            this._FBHandlerMe._meInfo.currentLevel = lastScoredLevel == -1 ? 0 : lastScoredLevel;
            // Walks from the highest level down, and the first level whose scores differ decides
            // which side wins. For example, local {100, 50, 0} against server {100, 80, 0} matches
            // at index 2 and differs at index 1 (50 < 80), so the server data is applied.
            for (int index = OverallConsts.CountLevels - 1; index >= 0; --index)
            {
                int playerHighScore = GlobalDataKeeper.runtime.levels[index].playerHighScore;
                int fbScore = fbScores[index];
                if (playerHighScore < fbScore)
                {
                    this.choiseFBScore(fbScores, playerGoals[id]);
                    return;
                }
                if (playerHighScore > fbScore)
                {
                    this.choiseLocalScore();
                    return;
                }
            }
            this._FBHandlerMe.transmitMeInfoToGame(true, true, false);
        }

        /// <summary>
        /// The avatar already loaded, so the load still counts as successful for the downloads
        /// state.
        /// </summary>
        private void errorHandlerMeScore()
        {
            this._FBHandlerMe.transmitMeInfoToGame(true, false, false);
        }

        /// <summary>
        /// Local progress wins, so it is pushed to the leaderboard, and no reload is needed because
        /// nothing local changed.
        /// </summary>
        private void choiseLocalScore()
        {
            // Must run after the handlers are stored, because the avatar callback can reach them.
            Singleton<LeaderboardHandler>.Instance.uploadMeScore();
            this._FBHandlerMe.transmitMeInfoToGame(true, true, false);
        }

        /// <summary>
        /// Overwrites local progress with the server's: goal progress, then per-level high scores
        /// and stars, then the next level to play. It saves and asks for a map reload.
        /// </summary>
        private void choiseFBScore(int[] fbScores, int[] fbGoals)
        {
            // An empty goals array leaves local goal progress untouched.
            if (fbGoals.Length != 0)
            {
                for (int i = 0; i < OverallConsts.CountIsland; ++i)
                {
                    for (int j = 0; j < OverallConsts.CountChainsInIsland; ++j)
                    {
                        string key = string.Format("GoalsProgress_Pack{0}_Chain{1}", i, j);
                        // Goals are stored flat, island by island. With 3 chains per island,
                        // island 1 chain 2 reads fbGoals[1*3+2] = fbGoals[5].
                        PlayerPrefs.SetInt(key, fbGoals[i * OverallConsts.CountChainsInIsland + j]);
                    }
                }
                GlobalDataKeeper.runtime.globalGoalsController.refreshStates();
            }
            // fbScores has CountLevels entries, so this relies on levels.Count not exceeding that.
            for (int index = 0; index < GlobalDataKeeper.runtime.levels.Count; ++index)
            {
                LevelInfo level = GlobalDataKeeper.runtime.levels[index];
                GlobalDataKeeper.runtime.addPlayerHighscore(level, fbScores[index]);
                level.gainedStars = Common.getGainedStars(level, fbScores[index]);
            }
            // The level after the last scored one, clamped to the final level. For example,
            // currentLevel 1 gives index 2, and currentLevel at the last index stays on the last
            // index.
            int levelToPlayIndex = Mathf.Min(OverallConsts.CountLevels - 1, this._FBHandlerMe._meInfo.currentLevel + 1);
            GlobalDataKeeper.runtime.levelToPlay = GlobalDataKeeper.runtime.levels[levelToPlayIndex];
            GlobalDataKeeper.runtime.lastPlayedLevel = GlobalDataKeeper.runtime.levels[levelToPlayIndex];
            PlayerPrefs.SetInt("lemur_head_Island_onLevel", GlobalDataKeeper.runtime.levelToPlay.num);
            GlobalDataKeeper.runtime.Save();
            // needReloaded = true tells DownloadsState to reload the map scene.
            this._FBHandlerMe.transmitMeInfoToGame(true, true, true);
        }

        public override void downloadedMe(bool successAvatar, bool successScore, bool needReloaded)
        {
        }
    }

    /// <summary>
    /// Terminal state set by destroy(). It ignores both download requests and results.
    /// </summary>
    private class DestroyState : FBHandlerMe.State
    {
        private FBHandlerMe _FBHandlerMe;

        public DestroyState(FBHandlerMe handlerMe)
        {
            this._FBHandlerMe = handlerMe;
        }

        public override void tryDonwloadMeInfo()
        {
        }

        public override void downloadedMe(bool successAvatar, bool successScore, bool needReloaded)
        {
        }
    }
}
