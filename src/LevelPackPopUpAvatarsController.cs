/*
 * Puts friends' avatars on the level buttons of the current pack. init stores the pack index and
 * buttons, and these must be set before the object is enabled, because OnEnable places avatars at
 * once. Facebook sign-out clears them, and a friends download redraws them only while "LevelPack"
 * is open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelPackPopUpAvatarsController : MonoBehaviour
{
  private int _indexLevelPack;
  private List<LevelButton> _levels;

  public void init(int indexLevelPack, List<LevelButton> levels)
  {
    _levels = levels;
    _indexLevelPack = indexLevelPack;
  }

  void OnEnable()
  {
    locateFriendsAvatars(GlobalDataKeeper.runtime.isSignedIn);
    addEventHandlers();
  }

  void OnDisable()
  {
    removeEventHandlers();
  }

  private void addEventHandlers()
  {
    EventDispatcher.Instance.AddEventHandler("FBSignOut", hideAvatars);
    EventDispatcher.Instance.AddEventHandler("FBFriendsDonwloaded", OnComplitedFriendsDownload);
  }

  private void removeEventHandlers()
  {
    EventDispatcher.Instance.RemoveEventHandler("FBSignOut", hideAvatars);
    EventDispatcher.Instance.RemoveEventHandler("FBFriendsDonwloaded", OnComplitedFriendsDownload);
  }

  private void showAvatars(EventArgs eventArgs)
  {
   locateFriendsAvatars(true);
  }

  private void hideAvatars(EventArgs eventArgs)
  {
    locateFriendsAvatars(false);
  }

  private void OnComplitedFriendsDownload(EventArgs eventArgs)
  {
    if (PopUpManager.Instance.isOpen("LevelPack"))
    {
      locateFriendsAvatars(true);
    }
    else
    {
      locateFriendsAvatars(false);
    }
  }

  private void locateFriendsAvatars(bool isLocate)
  {
    // Every slot is cleared first, so repeat calls never stack avatars; _levels needs at least
    // CountLevelsInPack entries.
    for (int i = 0; i < OverallConsts.CountLevelsInPack; i++)
    {
      _levels[i]._friendsAvatars.deleteAll();
    }
    if (isLocate)
    {
      foreach(UserInformation user in AvatarsStorage.Instance.friends)
      {
        // A friend is placed at the level after their current one, clamped to the last level and
        // last pack. With 15 levels per pack, currentLevel 20 gives level 21, pack 1, slot 6.
        int inclusiveLevel = Mathf.Min(user.currentLevel + 1, OverallConsts.CountLevels - 1);
        int inclusivePack = Mathf.Min(inclusiveLevel / OverallConsts.CountLevelsInPack, OverallConsts.CountIsland - 1);
        if (_indexLevelPack == inclusivePack)
        {
          _levels[inclusiveLevel % OverallConsts.CountLevelsInPack]._friendsAvatars.add(user.avatar);
        }
      }
    }
  }
}
