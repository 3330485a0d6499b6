/*
 * Manages windows through a static runtime instance and a stack of opened windows, both set in
 * Awake. OpenWindow instantiates the prefab whose WindowTransform index equals the Window value. A
 * full window first destroys every child of parent. A pop-up keeps them and is placed 10 units
 * below the lowest "win" child in z. Each opened window is pushed, and windows such as
 * WinBoostInfo pop themselves on close. In the "interface" scene the map opens at Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuController : MonoBehaviour
{

	/// <summary>
	/// These values are indices into WindowTransform, so adding or reordering members needs the
	/// array changed to match.
	/// </summary>
	public enum Window
	{
		winGame,
		winPause,
		winSettings,
		winWin,
		winLevelSelect,
		winShop,
		winMap,
		WinGoals,
		WinVCBank,
		WinTutorial,
		WinOutOf,
		WinBoostInfo,
		WinExtraAmun,
		WinRateIt,
		WinLoseMessage,
		WinBubbling,
		WinGoalsReward,
		WinFeaturedGoals,
		WinSplashButtons,
		WinNewGameLink
	}

	public Transform parent;
	public static MenuController runtime;
	public Transform[] WindowTransform;
	private Transform win_add;
	public Window prewWindow;
	public Stack<Transform> openedWindows;
	
	private void Awake()
	{
		runtime = this;
		openedWindows = new Stack<Transform>();
	}
	
	private void Start() 
	{
        if (Application.loadedLevelName == "interface")
        {
            OpenWindow(Window.winMap);
        }
	}
	
	// close destroy PopUp
	public void ClosePopUp(GameObject PopUp)
	{
		GameObject.Destroy(PopUp);
	}

	/// <summary>
	/// Closes the open bank, every out-of pop-up in the WinOutOf list and the in-game boost pop-up,
	/// skipping any whose runtime is null.
	/// </summary>
	public void CloseAllGameScenePopUp()
	{
		if (WinVCBank.runtime != null) { WinVCBank.runtime.ClosePopUp(); }
		if (WinOutOf.runtime != null) { foreach (WinOutOf wof in WinOutOf.runtime) { wof.ClosePopUp(); } }
		if (IngameBoostPopup.runtime != null) { IngameBoostPopup.runtime.ClosePopUp(); }
	}

	public void OpenWindowDelayed(Window win, float delay, bool popUp = false)
	{
		StartCoroutine(openWindowDelayed(win, delay, popUp));
	}
	
	/// <summary>
	/// With a non-null window, Stack.Peek throws if no window has been pushed yet.
	/// </summary>
	public bool isPeek(BaseWindow window)
	{
		if (window != null)
		{
			if (window.transform == openedWindows.Peek())
				return true;
		}
		
		return false;
	}
	
	public bool isOpen(BaseWindow window)
	{
		if (window == null)
			return false;
		return openedWindows.Contains(window.transform);
	}
	
	private IEnumerator openWindowDelayed(Window win, float delay, bool popUp = false)
	{
		yield return new WaitForSeconds(delay);
		OpenWindow(win, popUp);
	}
	
	// create new window (Prefab) on scene and init him in parent (transform parent)
	public void OpenWindow(Window win, bool popUp = false, bool forGameScene = false)
	{
		// isPopUp is set before Instantiate, so it already holds while the prefab is created and
		// placed; it is cleared again after a pop-up.
		UIRootScale.isPopUp = popUp;
		
		if (!popUp)
		{
			// DestroyImmediate is needed because Destroy is deferred, so childCount would never
			// drop and the loop would not end.
			while (parent.childCount != 0)
			{
				DestroyImmediate(parent.GetChild(0).gameObject);
			}
		}
		
		win_add = Instantiate(WindowTransform[(int)win]) as Transform;
		
		// don't scale if it is game scene
		if (forGameScene == false)
		{
			// A UIRootScale is added only when none exists anywhere under the window.
			var panelRotScale = win_add.GetComponentInChildren<UIRootScale>();
			if (panelRotScale == null)
            {
                win_add.gameObject.AddComponent<UIRootScale>();
			}
		}
		
		win_add.name = win.ToString();
		
		float newDepth = win_add.localPosition.z;
		if (popUp)
		{
			// The search starts from the prefab's own z. E.g. with "win" children at 0 and -10,
			// the new pop-up goes to -20.
			float minimalDepth = newDepth;
			foreach (Transform child in parent)
			{
				if (child.localPosition.z < minimalDepth && child.name.ToLower().Contains("win"))
				{
					minimalDepth = child.localPosition.z;
				}
			}
			
			newDepth = minimalDepth - 10;	
		}
	
		win_add.parent = parent;
		win_add.localPosition = new Vector3(0, 0, newDepth);
		win_add.localScale = new Vector3(1f, 1f, 1f);
		
		// Full windows and pop-ups both go on the stack, so Escape checks in windows compare
		// against the newest one.
		openedWindows.Push(win_add);
		if (popUp)
			UIRootScale.isPopUp = false;
	}
}
