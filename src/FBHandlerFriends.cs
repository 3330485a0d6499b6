using System;
using System.Collections.Generic;
using Facebook;
using Facebook.MiniJSON;
using UnityEngine;

/// <summary>
/// Loads the signed-in player's friends: the list from Facebook, their scores from the stat
/// server (the last level they scored on places them on the map), then their avatars, which are
/// saved and announced with "FBFriendsDonwloaded". After destroy, late answers are dropped.
/// </summary>
public class FBHandlerFriends
{
    private bool _destroyed;
    private bool _loading;
    private List<UserInformation> _friends = new List<UserInformation>();
    private int _avatarsLeft;

    public FBHandlerFriends()
    {
        updateFriendsInfo();
    }

    public void destroy()
    {
        _destroyed = true;
    }

    /// <summary> Starts a new load unless one is running. </summary>
    public void updateFriendsInfo()
    {
        if (_destroyed || _loading)
        {
            return;
        }
        _loading = true;
        FB.API("me/friends", HttpMethod.GET, friendsHandler);
    }

    private void friendsHandler(FBResult result)
    {
        if (_destroyed)
        {
            return;
        }
        if (!string.IsNullOrEmpty(result.Error))
        {
            Debug.LogWarning(FBConsts.TAG_ERROR + result.Error);
            _loading = false;
            return;
        }
        _friends = new List<UserInformation>();
        var answer = (Dictionary<string, object>)Json.Deserialize(result.Text);
        foreach (object item in (List<object>)answer["data"])
        {
            var friend = (Dictionary<string, object>)item;
            UserInformation info = new UserInformation();
            info.id = friend["id"].ToString();
            info.name = friend["name"].ToString();
            _friends.Add(info);
        }
        Singleton<LeaderboardHandler>.Instance.downloadFriendsScore(scoresHandler, _friends);
    }

    private void scoresHandler(bool success)
    {
        if (_destroyed)
        {
            return;
        }
        foreach (UserInformation friend in _friends)
        {
            int[] scores = LeaderboardStorage.Instance.getScoresForIdFriend(friend.id);
            int last = scores == null ? -1 : Array.FindLastIndex(scores, score => score != 0);
            friend.currentLevel = Mathf.Max(last, 0);
        }
        _avatarsLeft = _friends.Count;
        if (_avatarsLeft == 0)
        {
            avatarsLoaded();
            return;
        }
        foreach (UserInformation friend in _friends)
        {
            UserInformation current = friend;
            FacebookUtilities.instance.fetchProfileImageForUserId(current.id, texture => avatarHandler(current, texture));
        }
    }

    private void avatarHandler(UserInformation friend, Texture2D texture)
    {
        if (_destroyed)
        {
            return;
        }
        if (texture != null)
        {
            friend.avatar = CutterAvatars.roundingTexture(texture);
        }
        if (--_avatarsLeft == 0)
        {
            avatarsLoaded();
        }
    }

    /// <summary> Friends whose avatar did not load are left out, as the saved ones are. </summary>
    private void avatarsLoaded()
    {
        _loading = false;
        AvatarsStorage.Instance.updateFriendAvatars(_friends.FindAll(friend => friend.avatar != null));
    }
}
