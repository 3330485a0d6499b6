/*
 * Names used to address popups and popup events; event names are formed by joining a prefix to a
 * popup ID, as NativeBackManager and WinMapSceneStarter do with literal strings.
 */
using UnityEngine;

public class PopUpID : MonoBehaviour {
	/// <summary>
	/// ShowPrefix plus Map gives ShowPopUpMap, the event WinMapSceneStarter subscribes for the map
	/// popup.
	/// </summary>
	public const string ShowPrefix = "ShowPopUp";
	public const string HidePrefix = "HidePopUp";
	public const string NativeBackPrefix = "NativeBackPrefix";
	/// <summary>
	/// StartAnimation and EndAnimation equal the literals that NativeBackManager and
	/// TouchBlockManager count and react to.
	/// </summary>
	public const string StartAnimation = "StartAnimationPopUp";
	public const string EndAnimation = "EndAnimationPopUp";
	
	public const string NotInit = "#NotInit";
		
	public const string Map = "Map";
	public const string Setting = "Setting";
	public const string Bubbling = "Bubbling";
	public const string LevelPack = "LevelPack"; 
	public const string LevelShop = "LevelShop"; 
	public const string Interface = "Interface"; 
	public const string FeaturedGoals = "FeaturedGoals";
	public const string CurrencyShop = "CurrencyShop";
	public const string EnergyShop = "EnergyShop";
	public const string OutOf = "OutOf";
	public const string RateIt = "RateIt";
	public const string NewLink = "NewLink";
	public const string TutorialMap = "TutorialMap";
	public const string BoostsInfo = "BoostsInfo";
	public const string GoalsComplete = "GoalsComplete";
	public const string GoalsReward = "GoalsReward";
	public const string Pause = "Pause";
	public const string WinLose = "WinLose";
	public const string LoseMessage = "LoseMessage";
	public const string OutOfBubbles = "OutOfBubbles";
	public const string SplashMenu = "SplashMenu";
	public const string Setting1 = "Setting1";
	public const string Setting2 = "Setting2";
}
