/*
 * Sets up the map scene. init derives the last reached level and pack from the level to play and
 * hands them to the map's sub-controllers. Start then plays music, runs the start-up pop-ups one
 * after another, walks the player icon if a level is pending, and opens that pack's pop-up.
 * Opening a pack first zooms the camera in and shows the LevelPack pop-up from the zoom's
 * completion handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MapPopUp : AbstractPopUp
{
    public CloundsController _cloudsController;
    public DotsController _dotsController;
    public LevelPacksController _levelPacksController;
    public MapPopUpAvatarsController _avatarsController;
    public PlayerIconController _playerIconController;
    public ViewCameraController _viewCameraController;


    public override void init()
    {
        init("Map", new MapPopUpButtonManager());

        // levelToPlay.num is 1-based, so lastOpenedLevel is its zero-based index, and the + 1
        // hands levelToIsland the original number again. Subtracting 1 turns the 1-based island
        // into a pack index.
        var lastOpenedLevel = GlobalDataKeeper.runtime.levelToPlay.num - 1;    //Нумерация уровней с 1
        var lastOpenedLevelPack = Common.levelToIsland(lastOpenedLevel + 1) - 1; //Нумерация пачек уровней с 1

        _viewCameraController.init();
        _cloudsController.init(lastOpenedLevel);
        _dotsController.init(lastOpenedLevelPack);
        // This must run before the two getters below, which return the lists built inside
        // LevelPacksController.init.
        _levelPacksController.init(lastOpenedLevelPack);
        // open is passed as the callback that PlayerIconController invokes once the icon has
        // walked to a pack.
        _playerIconController.init(_viewCameraController, open, _levelPacksController.getTransforms(), _dotsController.getTransforms());
        _avatarsController.init(_levelPacksController.getLevelPacks(), _playerIconController);
    }

    public void openLevelPack(int indexLevelPack)
    {
        StartCoroutine(_playerIconController.goToLevelPack(indexLevelPack));
    }

    IEnumerator Start()
    {
        SoundController.MusicPlay("menu_music", true);

        Singleton<CheckerGameLink>.Instance.tryCheck();
        MapScenePopUpHelper.Instance.showInterfacePopUp(_viewCameraController, _playerIconController);
        // Each step is awaited, so the icon moves only after all start-up pop-ups have finished.
        yield return StartCoroutine(openPopUps());

        yield return StartCoroutine(_playerIconController.initLocate());

        if (GlobalDataKeeper.haveToPlayLevel)
        {
            var indexLevelPack = Common.levelToIsland(GlobalDataKeeper.numToPlayLevel) - 1;
            open(indexLevelPack);
        }
    }


    private void open(int indexLevelPack)
    {
        _viewCameraController.scaleUp(() =>
        {
            var eventArgs = new PopUpLevelPackShowEventArgs();
            eventArgs.popUpAnimation = PopUpEventArgs.PopUpAnimation.IncScaleWithAlpha;
            eventArgs.turnShadow = false;
            eventArgs.indexLevelPack = indexLevelPack;
            
            PopUpManager.Instance.Open("LevelPack", eventArgs);
        });
    }

    private IEnumerator openPopUps()
    {
        // The first wait only blocks touches briefly, and the same delay is passed to each helper.
        float delayBetween = 0.35f;

        EventDispatcher.Instance.Dispatch("EnableTouchBlock", new EventArgs());
        yield return new WaitForSeconds(delayBetween);
        EventDispatcher.Instance.Dispatch("DisableTouchBlock", new EventArgs());

        yield return StartCoroutine(MapScenePopUpHelper.Instance.showGoalsCompletePopUp(delayBetween));
        yield return StartCoroutine(MapScenePopUpHelper.Instance.showNewLinkPopUp(delayBetween));
        yield return StartCoroutine(MapScenePopUpHelper.Instance.showRateItPopUp(delayBetween));
    }


    protected override void setUpScale()
    {
    }
}
