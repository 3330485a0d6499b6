using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Map scene: wires ShowPopUp/HidePopUp for the pop-ups that WinMapSceneStarter (which inits them all
/// and wires Map and Setting) leaves out, and opens the pop-ups that the map shows by itself.
/// </summary>
public class MapScenePopUpHelper : MonoBehaviour
{
	public static MapScenePopUpHelper Instance { get; private set; }

	public InterfacePopUp Interface;
	public LevelPackPopUp LevelPack;
	public LevelShopPopUp LevelShop;
	public BoostsInfoPopUp BoostsInfo;
	public EnergyShopPopUp EnergyShop;
	public OutOfPopUp OutOf;
	public RateItPopUp RateIt;
	public NewLinkPopUp NewLink;
	public TutorialMapPopUp TutorialMap;
	public FeaturedGoalsPopUp FeaturedGoals;
	public GoalsCompletePopUp GoalsComplete;
	public GoalsRewardPopUp GoalsReward;
	public BubblingPopUp Bubbling;

	private readonly List<KeyValuePair<string, Action<EventArgs>>> _handlers = new List<KeyValuePair<string, Action<EventArgs>>>();

	void Awake()
	{
		Instance = this;
		// What was open belonged to the scene that is gone (e.g. the loading panel).
		PopUpManager.clear();

		register("Interface", Interface);
		register("LevelPack", LevelPack);
		register("LevelShop", LevelShop);
		register("BoostsInfo", BoostsInfo);
		register("EnergyShop", EnergyShop);
		register("OutOf", OutOf);
		register("RateIt", RateIt);
		register("NewLink", NewLink);
		register("TutorialMap", TutorialMap);
		register("FeaturedGoals", FeaturedGoals);
		register("GoalsComplete", GoalsComplete);
		register("GoalsReward", GoalsReward);
		register("Bubbling", Bubbling);
	}

	void register(string id, AbstractPopUp popUp)
	{
		addHandler("ShowPopUp" + id, popUp.show);
		addHandler("HidePopUp" + id, popUp.hide);
	}

	void addHandler(string eventName, Action<EventArgs> handler)
	{
		EventDispatcher.Instance.AddEventHandler(eventName, handler);
		_handlers.Add(new KeyValuePair<string, Action<EventArgs>>(eventName, handler));
	}

	void OnDestroy()
	{
		foreach (KeyValuePair<string, Action<EventArgs>> handler in _handlers)
			EventDispatcher.Instance.RemoveEventHandler(handler.Key, handler.Value);
		if (Instance == this)
			Instance = null;
	}

	/// <summary>
	/// The bar over the map. Its object must start inactive: it listens to ShowPopUp from its Awake,
	/// and must not see its own.
	/// </summary>
	public void showInterfacePopUp(ViewCameraController viewCameraController, PlayerIconController playerIconController)
	{
		PopUpInterfaceShowEventArgs args = new PopUpInterfaceShowEventArgs();
		args.turnShadow = false;
		args.turnTouchBlock = false;
		args.viewCameraController = viewCameraController;
		args.playerIconController = playerIconController;
		PopUpManager.Instance.Open("Interface", args);
	}

	public IEnumerator showGoalsCompletePopUp(float delay)
	{
		if (!GlobalDataKeeper.runtime.globalGoalsController.haveComleted())
			yield break;
		yield return StartCoroutine(openAndWait("GoalsComplete", swipe(new PopUpShowEventArgs()), delay));
	}

	public IEnumerator showNewLinkPopUp(float delay)
	{
		if (!CheckerGameLink.Instance.canShow())
			yield break;
		PopUpShowEventArgs args = new PopUpShowEventArgs();
		args.shadowAnimation = PopUpEventArgs.ShadowAnimation.Alpha;
		yield return StartCoroutine(openAndWait("NewLink", args, delay));
	}

	/// <summary>
	/// RateItShower is the level number from which the prompt shows; 0 means never (as WinRateIt.tryShow).
	/// </summary>
	public IEnumerator showRateItPopUp(float delay)
	{
		int fromLevel = PlayerPrefs.GetInt("RateItShower", 10);
		if (fromLevel <= 0 || fromLevel > GlobalDataKeeper.runtime.levelToPlay.num)
			yield break;
		yield return StartCoroutine(openAndWait("RateIt", swipe(new PopUpShowEventArgs()), delay));
	}

	public IEnumerator showTutorialMapPopUp(float delay, int indexLevel)
	{
		if (!TutorialMapPopUp.haveOnLevel(indexLevel + 1))
			yield break;
		PopUpTutorialMapShowEventArgs args = new PopUpTutorialMapShowEventArgs();
		args.shadowAnimation = PopUpEventArgs.ShadowAnimation.Alpha;
		args._indexLevel = indexLevel;
		yield return StartCoroutine(openAndWait("TutorialMap", args, delay));
	}

	static PopUpShowEventArgs swipe(PopUpShowEventArgs args)
	{
		args.popUpAnimation = PopUpEventArgs.PopUpAnimation.LeftSwipe;
		args.shadowAnimation = PopUpEventArgs.ShadowAnimation.Alpha;
		return args;
	}

	/// <summary>
	/// Waits until the pop-up is closed, then the delay, so that its hide animation is over before the next opens.
	/// </summary>
	IEnumerator openAndWait(string id, PopUpShowEventArgs args, float delay)
	{
		PopUpManager.Instance.Open(id, args);
		while (PopUpManager.Instance.isOpen(id))
			yield return null;
		yield return new WaitForSeconds(delay);
	}
}
