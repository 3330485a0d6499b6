/*
 * Draws an immediate-mode debug panel whose visibility lives in showGUI across frames. When the
 * panel is open, its buttons add currency to GlobalDataKeeper.runtime, show whether the current
 * goal is complete, and flip two PlayerPrefs flags.
 */
using UnityEngine;

public class GUIMenuGameScreen : MonoBehaviour
{
	private bool showGUI = false;

	private void OnGUI() {}

	/// <summary>
	/// Calls to this method are compiled only when the DEVELOPMENT symbol is defined.
	/// </summary>
	[System.Diagnostics.Conditional("DEVELOPMENT")]
	private void showDebugButtons()
	{
		if (GUILayout.Button("toggle dbg gui", GUILayout.Height(Screen.height * 0.9f / 20)))
		{
			showGUI = !showGUI;
		}
		
		if (showGUI)
		{
			int linesOnScreen = 40;
			// About 40 lines of text fit in 90% of the screen height, so at 1080 px the font is 24
			// and buttons are 48.
			int fontSize = (int)(Screen.height * 0.9f / linesOnScreen);
			int buttonHeight = fontSize * 2;
			
			// Later buttons would stay bold and resized if these skin values were not restored at
			// the end.
			int defaultFontSize = GUI.skin.button.fontSize;
			FontStyle defaultFontStyle = GUI.skin.button.fontStyle;

			GUI.skin.button.fontSize = fontSize;
			GUI.skin.button.fontStyle = FontStyle.Bold;

			if (GUILayout.Button("add bananas", GUILayout.Height(buttonHeight)))
			{
				GlobalDataKeeper.runtime.bananas += 10000;
			}

			if (GUILayout.Button("add pearls", GUILayout.Height(buttonHeight)))
			{
				GlobalDataKeeper.runtime.gems += 100;
			}

			bool goalComplited = false;
			// With no GoalsController, the label shows False.
			if (GoalsController.runtime != null)
			{
				goalComplited = GoalsController.runtime.getGoal().goalIsComplete();
			}
			if (GUILayout.Button("Goal = " + goalComplited.ToString(), GUILayout.Height(buttonHeight)))
			{

			}

			string prefsAsyncKey = "PrefsAsunc";
			// A missing key defaults to 1, so the flag reads ON until first pressed; each press
			// writes the inverse.
			bool isAsyncLoad = (PlayerPrefs.GetInt(prefsAsyncKey, 1) != 0);
			string textButton = isAsyncLoad ? "Async ON" : "Async OFF";
			if (GUILayout.Button(textButton, GUILayout.Height(buttonHeight)))
			{
				PlayerPrefs.SetInt(prefsAsyncKey, isAsyncLoad ? 0 : 1);
			}

			string prefsRigidbodyKey = "PrefsRigidbody";
			bool isRBActive = (PlayerPrefs.GetInt(prefsRigidbodyKey, 1) != 0);
			string textRBButton = isRBActive ? "Rigidbody Move ON" : "Rigidbody Move OFF";
			if (GUILayout.Button(textRBButton, GUILayout.Height(buttonHeight)))
			{
				PlayerPrefs.SetInt(prefsRigidbodyKey, isRBActive ? 0 : 1);
			}

			GUI.skin.button.fontSize = defaultFontSize;
			GUI.skin.button.fontStyle = defaultFontStyle;
		}
	}
}
