/*
 * Places friends' avatars on the map's level-pack buttons and keeps them current. init refreshes
 * the score data and draws the avatars. Event handlers redraw or hide the avatars on sign-out, on
 * downloads and on level-pack pop-up events, and regaining focus requests fresh data again. Each
 * redraw starts by calling deleteAll on every pack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MapPopUpAvatarsController : MonoBehaviour
{
    private List<LevelPackButton> _levelPacks;
    private PlayerIconController _playerIconController;


    public void init(List<LevelPackButton> levelPacks, PlayerIconController playerIconController)
    {
        _levelPacks = levelPacks;
        _playerIconController = playerIconController;

        tryUpdateData();
        locateFriendsAvatars(true);
    }


    void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            tryUpdateData();
        }
    }

    /// <summary>
    /// Handlers follow the enabled state, so a disabled controller ignores all of these events.
    /// </summary>
    void OnEnable()
    {
        addEventHandlers();
    }

    void OnDisable()
    {
        removeEventHandlers();
    }

    private void addEventHandlers()
    {
        EventDispatcher.Instance.AddEventHandler("FBSignOut", OnSignOut);
        EventDispatcher.Instance.AddEventHandler("FBAvatarDonwloaded", OnComplitedAvatarDownload);
        EventDispatcher.Instance.AddEventHandler("FBFriendsDonwloaded", OnComplitedFriendsDownload);

        EventDispatcher.Instance.AddEventHandler("ShowPopUpLevelPack", hideAvatars);
        EventDispatcher.Instance.AddEventHandler("HidePopUpLevelPack", showAvatars);
    }

    private void removeEventHandlers()
    {
        EventDispatcher.Instance.RemoveEventHandler("FBSignOut", OnSignOut);
        EventDispatcher.Instance.RemoveEventHandler("FBAvatarDonwloaded", OnComplitedAvatarDownload);
        EventDispatcher.Instance.RemoveEventHandler("FBFriendsDonwloaded", OnComplitedFriendsDownload);

        EventDispatcher.Instance.RemoveEventHandler("ShowPopUpLevelPack", hideAvatars);
        EventDispatcher.Instance.RemoveEventHandler("HidePopUpLevelPack", showAvatars);
    }

    private void showAvatars(EventArgs eventArgs)    { locateFriendsAvatars(true); }
    private void hideAvatars(EventArgs eventArgs)    { locateFriendsAvatars(false); }

    /// <summary>
    /// Only signed-in players upload their own score and ask for friends' scores again.
    /// </summary>
    private void tryUpdateData()
    {
        if (GlobalDataKeeper.runtime.isSignedIn)
        {
            Singleton<LeaderboardHandler>.Instance.uploadMeScore();
            Singleton<FacebookHandler>.Instance.tryReloadedScoreFriends();
        }
    }

    private void OnSignOut(EventArgs eventArgs)
    {
        _playerIconController.refreshAvatar();

        locateFriendsAvatars(false);
    }

    private void OnComplitedAvatarDownload(EventArgs eventArgs)
    {
        _playerIconController.refreshAvatar();
    }

    /// <summary>
    /// While the LevelPack pop-up is open the avatars stay hidden, matching hideAvatars; otherwise
    /// they are redrawn with the new data.
    /// </summary>
    private void OnComplitedFriendsDownload(EventArgs eventArgs)
    {
        if (PopUpManager.Instance.isOpen("LevelPack"))
        {
            locateFriendsAvatars(false);
        }
        else
        {
            locateFriendsAvatars(true);
        }
    }

    private void locateFriendsAvatars(bool isLocate)
    {
        foreach (var levelPack in _levelPacks)
        {
            levelPack._friendsAvatars.deleteAll();
        }

        if (isLocate)
        {
            // With no friends, the packs are just left cleared.
            if (AvatarsStorage.Instance.friends.Count < 1)
                return;

            foreach (UserInformation friend in AvatarsStorage.Instance.friends)
            {
                // Maps a friend's current level to a zero-based pack index; for example, a
                // currentLevel of CountLevelsInPack - 1 already yields index 1.
                int index = (friend.currentLevel + 1) / OverallConsts.CountLevelsInPack;

                var countLevelPacks = OverallConsts.CountLevels / OverallConsts.CountLevelsInPack;
                // Values past the last pack are clamped to it, so a friend beyond the final level
                // still appears on the last pack.
                if (index >= countLevelPacks)
                {
                    index = countLevelPacks - 1;
                }

                _levelPacks[index]._friendsAvatars.add(friend.avatar);
            }
        }
    }
}
