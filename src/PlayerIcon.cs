/*
 * Moves the player's head icon across the map's islands. PlayerIconController parents the icon to
 * a level-pack transform, walks it island by island with HeadAnimation while the camera follows,
 * and stores in PlayerPrefs, as a level number, the island where the icon rests. FBIcon and
 * LemurIcon are the two alternative faces, chosen by sign-in state. go takes 1-based island
 * numbers, while the pack arrays and callbacks use 0-based indexes, so call sites convert with + 1
 * or - 1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FBIcon : MonoBehaviour
{
    public UITexture uiTexture;

    /// <summary>
    /// The texture is assigned only when the icon is shown; hiding it leaves the previous texture
    /// in place.
    /// </summary>
    public void init(bool active, Texture avatar = null)
    {
        gameObject.SetActive(active);

        if (active)
        {
            uiTexture.mainTexture = avatar;
        }
    }
}

public class LemurIcon : MonoBehaviour
{
    public void init(bool active)
    {
        gameObject.SetActive(active);
    }
}

public class PlayerIconController : MonoBehaviour
{
    public FBIcon fbIcon;
    public LemurIcon lemurIcon;    

    private Action<int> _openLevelPack;
    private ViewCameraController _viewCameraController;
    private Transform[] _levelPacks;
    private Transform[] _dots;

    /// <summary>
    /// The persisted first level of the island the head sits on, defaulting to level 1; go updates
    /// it after each move through islandToLevel.
    /// </summary>
    private int _lemurHeadNumberLevel
    {
        get { return PlayerPrefs.GetInt("lemur_head_Island_onLevel", 1); }
        set { PlayerPrefs.SetInt("lemur_head_Island_onLevel", value); }
    }


    public void init(ViewCameraController viewCameraController, Action<int> openLevelPack, Transform[] levelPacks, Transform[] dots)
    {
        _viewCameraController = viewCameraController;
        _openLevelPack = openLevelPack;
        _levelPacks = levelPacks;
        _dots = dots;

        // Attaching first puts the icon at the saved pack, so the recenter below moves the camera
        // there.
        int lemurHeadNumberLevel = _lemurHeadNumberLevel;
        int lemurHeadIsland = Common.levelToIsland(lemurHeadNumberLevel);

        attachToLevelPack(lemurHeadIsland - 1);
        refreshAvatar();

        _viewCameraController.recenter(transform);
    }

    public void refreshAvatar()
    {
        // The lemur face is used when no own avatar is stored or the player is signed out.
        if (AvatarsStorage.Instance.me == null || !GlobalDataKeeper.runtime.isSignedIn)
        {
            fbIcon.init(false);
            lemurIcon.init(true);
        }
        else
        {
            fbIcon.init(true, AvatarsStorage.Instance.me.avatar);
            lemurIcon.init(false);
        }
    }

    public IEnumerator initLocate()
    {
        EventDispatcher.Instance.Dispatch("EnableTouchBlock", new EventArgs());
        // Blocks touches for half a second before an optional walk to the pending level's island.
        yield return new WaitForSeconds(0.5f);
        EventDispatcher.Instance.Dispatch("DisableTouchBlock", new EventArgs());

        if (GlobalDataKeeper.haveToPlayLevel)
        {
            yield return StartCoroutine(goToPlayLevelPack());
        }
    }

    public void goToFeaturedLevelPack(int indexLevel)
    {
        GlobalDataKeeper.haveToPlayLevel = true;
        // Stores indexLevel + 1 as the level number to play, which is later converted back to
        // an island through levelToIsland.
        GlobalDataKeeper.numToPlayLevel = indexLevel + 1;

        StartCoroutine(goToFeaturedLevelPack());
    }

    /// <summary>
    /// indexLevelPack is zero-based and go takes the island number, hence the + 1. After the walk
    /// the camera keeps following until it settles and is recentred, and only then is the open
    /// callback invoked.
    /// </summary>
    public IEnumerator goToLevelPack(int indexLevelPack)
    {
        EventDispatcher.Instance.Dispatch("EnableTouchBlock", new EventArgs());

        yield return StartCoroutine(go(indexLevelPack + 1));

        _viewCameraController.activationFollow(gameObject);
        yield return StartCoroutine(_viewCameraController.waitFollow());
        _viewCameraController.recenter(transform);
        _viewCameraController.deactivationFollow();

        if (_openLevelPack != null)
        {
            _openLevelPack(indexLevelPack);
        }

        EventDispatcher.Instance.Dispatch("DisableTouchBlock", new EventArgs());
    }

    private IEnumerator goToPlayLevelPack()
    {
        int toPlayLevel = GlobalDataKeeper.numToPlayLevel;
        int toPlayLevelPack = Common.levelToIsland(toPlayLevel);

        yield return StartCoroutine(go(toPlayLevelPack));
    }

    private IEnumerator goToFeaturedLevelPack()
    {
        EventDispatcher.Instance.Dispatch("EnableTouchBlock", new EventArgs());

        var popUpHideEventArgs = new PopUpHideEventArgs();
        popUpHideEventArgs.popUpAnimation = PopUpEventArgs.PopUpAnimation.LeftSwipe;
        popUpHideEventArgs.shadowAnimation = PopUpEventArgs.ShadowAnimation.Alpha;
        PopUpManager.Instance.Close("FeaturedGoals", popUpHideEventArgs);

        // Waits 10% longer than the close animation so that it has finished before the next step.
        float duration = popUpHideEventArgs.durationAnimation * 1.1f;
        yield return new WaitForSeconds(duration);

        // If the head is on another island, any open LevelPack pop-up is closed and the camera
        // zoomed out before the walk there. On the same island, the pack pop-up is opened, or, if
        // it is already open, the LevelShop pop-up is shown for the level.
        if (Common.levelToIsland(_lemurHeadNumberLevel) != Common.levelToIsland(GlobalDataKeeper.numToPlayLevel))
        {
            if (PopUpManager.Instance.isOpen("LevelPack"))
            {
                var eventArgs = new PopUpHideEventArgs();
                eventArgs.popUpAnimation = PopUpEventArgs.PopUpAnimation.IncScaleWithAlpha;
                PopUpManager.Instance.Close("LevelPack", eventArgs);

                _viewCameraController.scaleDown(null);

                // Waits for the slower of the pop-up close and the camera zoom-out, plus 10%.
                duration = Mathf.Max(eventArgs.durationAnimation, _viewCameraController.getDuration()) * 1.1f;
                yield return new WaitForSeconds(duration);
            }

            int indexLevelPack = Common.levelToIsland(GlobalDataKeeper.numToPlayLevel) - 1;
            yield return StartCoroutine(goToLevelPack(indexLevelPack));
        }
        else
        {
            if (!PopUpManager.Instance.isOpen("LevelPack"))
            {
                int indexLevelPack = Common.levelToIsland(GlobalDataKeeper.numToPlayLevel) - 1;
                yield return StartCoroutine(goToLevelPack(indexLevelPack));
            }
            else
            {
                var showEventArgs = new PopUpLevelShopShowEventArgs();
                showEventArgs.popUpAnimation = PopUpEventArgs.PopUpAnimation.LeftSwipe;
                showEventArgs.shadowAnimation = PopUpEventArgs.ShadowAnimation.Alpha;
                showEventArgs.colorShadow = new Color32(0, 0, 0, 180);
                showEventArgs.indexLevel = GlobalDataKeeper.numToPlayLevel - 1;

                GlobalDataKeeper.haveToPlayLevel = false;

                PopUpManager.Instance.Open("LevelShop", showEventArgs);
            }
        }

        EventDispatcher.Instance.Dispatch("DisableTouchBlock", new EventArgs());
    }

    private IEnumerator go(int toLevelPack)
    {
        int curLevel = _lemurHeadNumberLevel;
        int fromLevelPack = Common.levelToIsland(curLevel);

        // On the same island there is nothing to animate, and no touch block is raised.
        if (fromLevelPack == toLevelPack)
            yield break;

        EventDispatcher.Instance.Dispatch("EnableTouchBlock", new EventArgs());

        // Undoes the z offset that attachToLevelPack applied to the starting pack.
        detachToLevelPack(fromLevelPack - 1);

        _viewCameraController.activationFollow(gameObject);

        bool forward = (toLevelPack >= fromLevelPack);

        // Example: from island 2 to 5, or from 5 to 2, startIndex is 1 and lengthPath is 3, so
        // path holds packs 1 to 4 and dots holds dots 1 to 3. Only forward differs between the two
        // directions.
        int startIndex = Math.Min(toLevelPack, fromLevelPack) - 1;
        int lengthPath = Mathf.Abs(toLevelPack - fromLevelPack);

        GameObject[] path = new GameObject[lengthPath + 1];
        GameObject[] dots = new GameObject[lengthPath];

        for (int i = 0; i < path.Length; i++)
        {
            path[i] = _levelPacks[startIndex + i].gameObject;
        }

        for (int i = 0; i < dots.Length; i++)
        {
            dots[i] = _dots[startIndex + i].gameObject;
        }

        HeadAnimation moveAnimation = transform.GetComponent<HeadAnimation>();
        yield return StartCoroutine(moveAnimation.start(path, dots, forward));

        yield return StartCoroutine(_viewCameraController.waitFollow());
        _viewCameraController.recenter(transform);

        _viewCameraController.deactivationFollow();

        // The new island is attached and stored only after the walk and the camera have settled.
        attachToLevelPack(toLevelPack - 1);

        _lemurHeadNumberLevel = Common.islandToLevel(toLevelPack);

        EventDispatcher.Instance.Dispatch("DisableTouchBlock", new EventArgs());
    }

    /// <summary>
    /// Parents the icon to the pack at its origin and moves that pack 15 units along -z.
    /// detachToLevelPack adds the 15 back, so the two calls must stay paired or the offset builds
    /// up.
    /// </summary>
    private void attachToLevelPack(int indexLevelPack)
    {
        transform.parent = _levelPacks[indexLevelPack];
        transform.localPosition = Vector3.zero;
        _levelPacks[indexLevelPack].localPosition -= new Vector3(0, 0, 15f);
    }

    private void detachToLevelPack(int indexLevelPack)
    {
        _levelPacks[indexLevelPack].localPosition += new Vector3(0, 0, 15f);
    }
}
