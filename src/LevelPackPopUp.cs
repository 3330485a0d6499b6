/*
 * Pop-up that lists one pack's levels and, when asked, opens a level's shop on its own. setUpData
 * turns levelToPlay.num into a 0-based last opened index and passes it to LevelsController. It
 * then hands the resulting buttons to the avatars controller. When
 * GlobalDataKeeper.haveToPlayLevel is set on enable, touches are blocked for 0.4 s, the level's
 * shop opens, and the flag is cleared so it happens once.
 */
using System;
using System.Collections;
using UnityEngine;

public class LevelPackPopUp : AbstractPopUp
{
  public LevelsController _levelsController;
  public LevelPackPopUpAvatarsController _avatarsController;

  public override void init()
  {
    init("LevelPack", new AbstractPopUpButtonManager[]
    {
      new LevelPackPopUpButtonManager()
    });
  }

  protected override void setUpData(PopUpShowEventArgs eventArgs)
  {
    PopUpLevelPackShowEventArgs convertedEventArgs = (PopUpLevelPackShowEventArgs)eventArgs;
    int indexLevelPack = convertedEventArgs.indexLevelPack;
    // levelToPlay.num is 1-based here; 12 makes index 11 the last opened level.
    int indexLastOpenedLevel = GlobalDataKeeper.runtime.levelToPlay.num - 1;
    _levelsController.init(indexLevelPack, indexLastOpenedLevel);
    _avatarsController.init(indexLevelPack, _levelsController.getLevelButtons());
  }

  public void openLevel(int indexLevel)
  {
    PopUpLevelShopShowEventArgs popUpEventArgs = new PopUpLevelShopShowEventArgs();
    popUpEventArgs.popUpAnimation = PopUpEventArgs.PopUpAnimation.LeftSwipe;
    popUpEventArgs.shadowAnimation = PopUpEventArgs.ShadowAnimation.Alpha;
    popUpEventArgs.colorShadow = new Color32(000, 000, 000, 180);
    popUpEventArgs.indexLevel = indexLevel;
    PopUpManager.Instance.Open("LevelShop", popUpEventArgs);
  }

  void OnEnable()
  {
    if (GlobalDataKeeper.haveToPlayLevel)
    {
      StartCoroutine(openPopUps(0.3f));
    }
  }

  IEnumerator openPopUps(float duration)
  {
    EventDispatcher.Instance.Dispatch("EnableTouchBlock", new EventArgs());
    yield return new WaitForSeconds(duration + 0.1f);
    EventDispatcher.Instance.Dispatch("DisableTouchBlock", new EventArgs());
    // numToPlayLevel is also 1-based; 12 opens the shop for index 11.
    openLevel(GlobalDataKeeper.numToPlayLevel - 1);
    GlobalDataKeeper.haveToPlayLevel = false;
  }
}
