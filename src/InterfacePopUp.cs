/*
 * Keeps the shared interface (resources panel, corner buttons and goals list) in step with a stack
 * of open pop-ups. It has two kinds of tables. Per pop-up id, it records which items are visible
 * and which items move to that pop-up's layer. Per item flag, it records the action that shows or
 * hides the item and the action that places it. ShowPopUp and HidePopUp events push or pop ids on
 * _popUps, and the top id's flags are then applied. After a hide, a coroutine waits out the close
 * animation and moves each item to the layer of the highest pop-up in the stack that activates it.
 * Unknown ids fall back to the "#NotInit" entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class InterfacePopUp : AbstractPopUp
{
  public Transform trResources;
  public UIPanel forAnchorTop;
  public UIPanel forAnchorBot;
  public Transform btnsParent;
  public InterfaceButton btnFb;
  public InterfaceButton btnTapJoy;
  public InterfaceButton btnGoals;
  public InterfaceButton btnSetting;
  public InterfaceButton btnZoom;
  public InterfaceButton btnStub;
  public InterfaceGoalsList goalsList;

  /// <summary>
  /// Keyed by a single item flag, so every lookup must pass exactly one flag. The value shows the
  /// item on true and hides it on false.
  /// </summary>
  private Dictionary<InterfaceItemsFlags, Action<bool>> _showerActions = new Dictionary<InterfaceItemsFlags, Action<bool>>();
  /// <summary>
  /// Keyed by a single item flag. The value moves that item to the depth of the given layer.
  /// </summary>
  private Dictionary<InterfaceItemsFlags, Action<int>> _locationActions = new Dictionary<InterfaceItemsFlags, Action<int>>();
  /// <summary>
  /// For each pop-up id, the items that are moved to that pop-up's layer.
  /// </summary>
  private Dictionary<string, InterfaceItemsFlags> _actives = new Dictionary<string, InterfaceItemsFlags>();
  /// <summary>
  /// For each pop-up id, the items that are visible while it is the top pop-up.
  /// </summary>
  private Dictionary<string, InterfaceItemsFlags> _showes = new Dictionary<string, InterfaceItemsFlags>();
  /// <summary>
  /// Stack of open pop-up ids, with the bottom first. initMapButtons seeds it with "Map",
  /// showHandler pushes and hideHandler pops, and relocation uses each entry's index as its layer.
  /// </summary>
  private List<string> _popUps = new List<string>();

  private ViewCameraController _viewCameraController;
  private PlayerIconController _playerIconController;
  /// <summary>
  /// Base scale of the corner buttons, multiplied by the width factor in setUpScale.
  /// </summary>
  private float buttonScale = 0.7f;

  public override void init()
  {
    // The tables filled here are read by showHandler and hideHandler, so this must run before the
    // first ShowPopUp or HidePopUp event. initMapButtons comes last and pushes the base "Map"
    // entry.
    init("Interface", new AbstractPopUpButtonManager[]
    {
      new InterfacePopUpButtonManager()
    });

    initButtons();
    initDictionaryes();
    initActions();
    initMapButtons();
  }

  private void initButtons()
  {
  }

  protected override void setUpData(PopUpShowEventArgs eventArgs)
  {
    PopUpInterfaceShowEventArgs convertedEventArgs = (PopUpInterfaceShowEventArgs)eventArgs;
    // Both controllers are kept for closeLevelPack and openFeaturedGoals. Any args type other than
    // PopUpInterfaceShowEventArgs throws InvalidCastException on the cast above.
    _viewCameraController = convertedEventArgs.viewCameraController;
    _playerIconController = convertedEventArgs.playerIconController;
  }

  protected override void setUpScale()
  {
    // The interface widens by however much the scene exceeds its narrowest width. With 100 extra
    // units, the width is 614 and the scale is 614 / 514 ≈ 1.195; at the narrowest width the scale
    // is exactly 1.
    float currentWidthForInterface = PopUpConsts.WidthScene - PopUpConsts.NarrowestWidthScene + InterfacePopUpConsts.WidthAnchorMapInterface;
    float scale = currentWidthForInterface / InterfacePopUpConsts.WidthAnchorMapInterface;

    Vector4 clipRangeTop = forAnchorTop.clipRange;
    // The top clip area grows in both width and height; the bottom one below only widens and keeps
    // its height.
    forAnchorTop.clipRange = new Vector4(clipRangeTop.x, clipRangeTop.y, currentWidthForInterface, InterfacePopUpConsts.HeightAnchorMapInterface * scale);

    Vector4 clipRangeBot = forAnchorBot.clipRange;
    forAnchorBot.clipRange = new Vector4(clipRangeBot.x, clipRangeBot.y, currentWidthForInterface, clipRangeBot.w);

    trResources.localScale = new Vector3(scale, scale, 1.0f);

    Vector3 buttonScaleVector = new Vector3(buttonScale * scale, buttonScale * scale, 1.0f);
    // Passing true includes inactive buttons, so buttons hidden now still get the new scale.
    InterfaceButton[] buttons = btnsParent.GetComponentsInChildren<InterfaceButton>(true);
    foreach (var button in buttons)
    {
      button.transform.localScale = buttonScaleVector;
    }
  }

  private void Awake()
  {
    // Registered here and removed in OnDestroy, so the handlers live exactly as long as this
    // object.
    addEventHandlers();
    int maxLevel = GlobalDataKeeper.runtime.levelToPlay.num;
    // The goals button stays only if some open goal is at or below the level to play, ignoring
    // AllStarsInPack goals.
    List<GoalInfo> goals = GlobalDataKeeper.runtime.globalGoalsController.getAllOpen().Where(a => a.level <= maxLevel && a.type != GoalInfo.Type.AllStarsInPack ).ToList<GoalInfo>();
        Debug.Log("Count Goals = " + goals.Count);
        setActiveGoalsButton(goals.Count != 0);
  }

  private void OnDestroy()
  {
    removeEventHandlers();
  }

  private void Update()
  {
    // Runs every frame, so the Facebook button disappears as soon as the first Facebook bonus
    // counts as earned.
    setActiveFBButton(!bonusControll.alredyEarnFirstFacebookBonus());
  }

  private void initDictionaryes()
  {
    // Dictionary.Add throws on a repeated id, so each pop-up id can be registered only once.
    System.Action<string, InterfaceItemsFlags, InterfaceItemsFlags> addPopUpItems = (id, active, show) =>
                  {
                    _actives.Add(id, active);
                    _showes.Add(id, show);
                  };

    //#NotInit
    addPopUpItems("#NotInit", InterfaceItemsFlags.None, InterfaceItemsFlags.Resources);
    //Map
    addPopUpItems("Map", InterfaceItemsFlags.Resources | InterfaceItemsFlags.Goals | InterfaceItemsFlags.Settings | InterfaceItemsFlags.FBSignIn | InterfaceItemsFlags.TapJoy,
            InterfaceItemsFlags.Resources | InterfaceItemsFlags.Goals | InterfaceItemsFlags.Settings | InterfaceItemsFlags.FBSignIn | InterfaceItemsFlags.TapJoy);
    //LevelPack
    addPopUpItems("LevelPack", InterfaceItemsFlags.Resources | InterfaceItemsFlags.Goals | InterfaceItemsFlags.Zoom | InterfaceItemsFlags.GoalsList, InterfaceItemsFlags.Resources | InterfaceItemsFlags.Goals | InterfaceItemsFlags.Zoom | InterfaceItemsFlags.GoalsList);

    //LevelShopPopUp
    addPopUpItems("LevelShop", InterfaceItemsFlags.Resources | InterfaceItemsFlags.GoalsList, InterfaceItemsFlags.Resources | InterfaceItemsFlags.GoalsList);
  }

  private void initActions()
  {
    _showerActions.Add(InterfaceItemsFlags.Resources, flag =>
                       {
                       });
    _showerActions.Add(InterfaceItemsFlags.Goals, flag =>
                       {
                         btnGoals.setActive(flag);
                       });
    _showerActions.Add(InterfaceItemsFlags.Settings, flag =>
                       {
                         btnSetting.setActive(flag);
                       });
    _showerActions.Add(InterfaceItemsFlags.FBSignIn, flag =>
                       {
                         btnFb.setActive(flag);
                       });
    _showerActions.Add(InterfaceItemsFlags.TapJoy, flag =>
                       {
                         btnTapJoy.setActive(flag);
                       });
    _showerActions.Add(InterfaceItemsFlags.Zoom, flag =>
                       {
                         btnZoom.setActive(flag);
                       });
    _showerActions.Add(InterfaceItemsFlags.GoalsList, flag =>
                       {
                         if (flag == true)
                         {
                           goalsList.show();
                         }else
                         {
                           goalsList.hide();
                         }
                       });

    // Depth is the negated layer times LayerDepth; layer 2 puts the panel at z = -2 * LayerDepth.
    _locationActions.Add(InterfaceItemsFlags.Resources, layer =>
                         {
                           trResources.localPosition = new Vector3(trResources.localPosition.x, trResources.localPosition.y, -layer * PopUpConsts.LayerDepth);
                         });
    _locationActions.Add(InterfaceItemsFlags.Goals, layer =>
                         {
                           btnGoals.locate(layer);
                         });
    _locationActions.Add(InterfaceItemsFlags.Settings, layer =>
                         {
                           btnSetting.locate(layer);
                         });
    _locationActions.Add(InterfaceItemsFlags.FBSignIn, layer =>
                         {
                           btnFb.locate(layer);
                         });
    _locationActions.Add(InterfaceItemsFlags.TapJoy, layer =>
                         {
                           btnTapJoy.locate(layer);
                         });
    _locationActions.Add(InterfaceItemsFlags.Zoom, layer =>
                         {
                           btnZoom.locate(layer);
                         });
    _locationActions.Add(InterfaceItemsFlags.GoalsList, layer =>
                         {
                           goalsList.locate(layer);
                         });
  }

  private void addEventHandlers()
  {
    EventDispatcher.Instance.AddEventHandler("ShowPopUp", showHandler);
    EventDispatcher.Instance.AddEventHandler("HidePopUp", hideHandler);
  }

  private void removeEventHandlers()
  {
    EventDispatcher.Instance.RemoveEventHandler("ShowPopUp", showHandler);
    EventDispatcher.Instance.RemoveEventHandler("HidePopUp", hideHandler);
  }

  private void showHandler(EventArgs eventArgs)
  {
    PopUpEventArgs ea = (PopUpEventArgs)eventArgs;
    string popUp = ea.id;
    _popUps.Add(popUp);
    // "Bubbling" is still pushed, which keeps hideHandler's pop balanced, but it changes nothing
    // in the interface.
    if (popUp == "Bubbling") return;

    // An id missing from the table uses "#NotInit", which shows only Resources and activates no
    // item.
    var showFlags = _showes.ContainsKey(popUp) ? _showes[popUp] : _showes["#NotInit"];

    if (popUp == "LevelPack")
    {
      // A LevelPack show must carry PopUpLevelPackShowEventArgs, or this cast throws.
      PopUpLevelPackShowEventArgs convertedEventArgs = (PopUpLevelPackShowEventArgs)ea;
      goalsList.init(convertedEventArgs.indexLevelPack);
    }

    // While "LevelPack" is anywhere in the stack, the goals list stays visible even under pop-ups
    // such as "LevelShop" that list it themselves or "Setting" that does not.
    if (_popUps.Contains("LevelPack"))
    {
      showFlags = InterfaceItemsFlagsUtils.Set(showFlags, InterfaceItemsFlags.GoalsList);
    }

    // Items in showFlags are switched on first, then ForEachNot's items are switched off.
    InterfaceItemsFlagsUtils.ForEach(showFlags,
                                    flag =>
                                    {
                                      _showerActions[flag](true);
                                    });
    InterfaceItemsFlagsUtils.ForEachNot(showFlags, flag =>
                                        {
                                          _showerActions[flag](false);
                                        });

    //_______________________________________________________

    var activeFlags = _actives.ContainsKey(popUp) ? _actives[popUp] : _actives["#NotInit"];
    // Here the layer comes from the event; relocation instead uses stack indices.
    int layer = ea.layer;
    InterfaceItemsFlagsUtils.ForEach(activeFlags, flag =>
                                     {
                                       _locationActions[flag](layer);
                                     });
  }

  private void hideHandler(EventArgs eventArgs)
  {
    // Pops the closing pop-up and reads the one now on top. This needs at least two entries; the
    // "Map" entry seeded at init stays underneath.
    _popUps.RemoveAt(_popUps.Count - 1);
    string popUp = _popUps[_popUps.Count - 1];
    // When "Bubbling" becomes the top, visibility and placement are left untouched and no
    // relocation runs.
    if (popUp == "Bubbling") return;

    var showFlags = _showes.ContainsKey(popUp) ? _showes[popUp] : _showes["#NotInit"];
    if (_popUps.Contains("LevelPack"))
    {
      showFlags = InterfaceItemsFlagsUtils.Set(showFlags, InterfaceItemsFlags.GoalsList);
    }

    InterfaceItemsFlagsUtils.ForEach(showFlags,
                                    flag =>
                                    {
                                      _showerActions[flag](true);
                                    });
    InterfaceItemsFlagsUtils.ForEachNot(showFlags,
                                        flag =>
                                        {
                                          _showerActions[flag](false);
                                        });

    // A HidePopUp event must carry PopUpHideEventArgs for this cast.
    PopUpHideEventArgs convertedEventArgs = (PopUpHideEventArgs)eventArgs;
    // Visibility changes at once, but placement waits for the close animation's duration.
    StartCoroutine(relocation(convertedEventArgs.durationAnimation));
  }

  private IEnumerator relocation(float duration)
  {
    yield return new WaitForSeconds(duration);

    // Later stack entries overwrite earlier ones, so each item ends up at the index of the highest
    // pop-up that activates it. With [Map, LevelPack, LevelShop], Resources and GoalsList go to 2,
    // Goals and Zoom go to 1, and Settings, FBSignIn and TapJoy go to 0.
    var orderDictionary = new Dictionary<InterfaceItemsFlags, int>();
    for (int popUpIndex = 0; popUpIndex < _popUps.Count; popUpIndex++)
    {
      string popUp = _popUps[popUpIndex];
      var activeFlags = _actives.ContainsKey(popUp) ? _actives[popUp] : _actives["#NotInit"];
      InterfaceItemsFlagsUtils.ForEach(activeFlags, flag =>
                                       {
                                         orderDictionary[flag] = popUpIndex;
                                       });
    }

    // Items that no pop-up in the stack activates are not moved.
    foreach (var kvp in orderDictionary)
    {
      _locationActions[kvp.Key].Invoke(kvp.Value);
    }
  }

  private void initMapButtons()
  {
    // "Map" is the base of the pop-up stack, which hideHandler reads after popping.
    _popUps.Add("Map");
    btnFb.init(true);
    // Each button is hidden at once and then set active, so the Map buttons start visible; Zoom is
    // only hidden and waits for LevelPack's flags.
    btnFb.setActiveImmediate(false);
    btnFb.setActive(true);
    btnTapJoy.init(false);
    btnTapJoy.setActiveImmediate(false);
    btnTapJoy.setActive(true);
    btnGoals.init(true);
    btnGoals.setActiveImmediate(false);
    btnGoals.setActive(true);
    btnSetting.init(false);
    btnSetting.setActiveImmediate(false);
    btnSetting.setActive(true);
    btnZoom.init(false);
    btnZoom.setActiveImmediate(false);
  }

  public void closeLevelPack()
  {
    PopUpHideEventArgs eventArgs = new PopUpHideEventArgs();
    eventArgs.popUpAnimation = PopUpShowEventArgs.PopUpAnimation.IncScaleWithAlpha;
    PopUpManager.Instance.Close("LevelPack", eventArgs);
    // The camera is scaled down right after LevelPack is asked to close.
    _viewCameraController.scaleDown(null);
  }

  public void openSettings()
  {
    PopUpShowEventArgs popUpEventArgs = new PopUpShowEventArgs();
    popUpEventArgs.popUpAnimation = PopUpShowEventArgs.PopUpAnimation.LeftSwipe;
    popUpEventArgs.shadowAnimation = PopUpShowEventArgs.ShadowAnimation.Alpha;
    popUpEventArgs.colorShadow = new Color32(000, 000, 000, 180);
    PopUpManager.Instance.Open("Setting", popUpEventArgs);
  }

  public void openFeaturedGoals()
  {
    PopUpFeaturedGoalShowEventArgs popUpEventArgs = new PopUpFeaturedGoalShowEventArgs();
    popUpEventArgs.popUpAnimation = PopUpShowEventArgs.PopUpAnimation.LeftSwipe;
    popUpEventArgs.shadowAnimation = PopUpShowEventArgs.ShadowAnimation.Alpha;
    popUpEventArgs.colorShadow = new Color32(000, 000, 000, 180);
    popUpEventArgs.viewCameraController = _viewCameraController;
    popUpEventArgs.playerIconController = _playerIconController;
    PopUpManager.Instance.Open("FeaturedGoals", popUpEventArgs);
  }

  public void openEnergyShop()
  {
    // The shop opens only while energy is not 5; otherwise the call does nothing.
    if (GlobalDataKeeper.runtime.energy != 5)
    {
      PopUpShowEventArgs popUpEventArgs = new PopUpShowEventArgs();
      popUpEventArgs.popUpAnimation = PopUpShowEventArgs.PopUpAnimation.LeftSwipe;
      popUpEventArgs.shadowAnimation = PopUpShowEventArgs.ShadowAnimation.Alpha;
      popUpEventArgs.colorShadow = new Color32(000, 000, 000, 180);
      PopUpManager.Instance.Open("EnergyShop", popUpEventArgs);
    }
  }

  public void setActiveFBButton(bool active)
  {
    // Toggles the whole GameObject, apart from btnFb.setActive, which the show actions use.
    btnFb.gameObject.SetActive(active);
  }

  public void setActiveGoalsButton(bool active)
  {
    btnGoals.gameObject.SetActive(active);
  }

  public void showOrHideGoalsList()
  {
    // Delegates the toggle to goalsList.roolUpOrDown.
    goalsList.roolUpOrDown();
  }
}
