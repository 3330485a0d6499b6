/*
 * Sets up the base behaviour for window components. When a window starts, it subscribes to the
 * click event of every BaseButton beneath it. Each click is routed by reflection to a method whose
 * name is built from the button's name. A virtual helper positions and scales the "root" child
 * through its UIAnchor, choosing values by scene, aspect ratio and which windows are open.
 */
using UnityEngine;
using System.Reflection;
using System;

public class BaseWindow : MonoBehaviour {

	protected virtual void Start() {
		Init ();
	}
	
	/// <summary>
	/// In the "interface" scene, scale follows screen height relative to 570 pixels. For example, a
	/// height of 1140 gives mult 2, so root is scaled 0.92 on the 9:16 branch and 1.0 on the
	/// default branch.
	/// </summary>
	protected virtual void setUpScale() {
		Transform root = this.transform.FindChild("root");
		if (root == null) return;

		UIAnchor anchor = root.GetComponent<UIAnchor>();
		if (anchor == null) return;

		if (Application.loadedLevelName != "interface") {
			anchor.relativeOffset = new Vector2 (0.0f, 0.01f);
		} else {
			float mult = Screen.height / 570.0f;
			if (CheckerAspectRatio.isNineBySixteen()) {
				anchor.relativeOffset = new Vector2(0.0f, 0.04f);
				root.localScale = new Vector3(0.46f * mult, 0.46f * mult, 1.0f);
			} else {
				if (WinLevelSelect.runtime != null && ( WinGoalsList.runtime == null || WinGoalsList.runtime.isOpen() ) ) {
					anchor.relativeOffset = new Vector2(0.0f, 0.08f);
					root.localScale = new Vector3(0.46f * mult, 0.46f * mult, 1.0f);
				} else {
					anchor.relativeOffset = new Vector2(0.0f, 0.0f);
					root.localScale = new Vector3(0.5f * mult, 0.5f * mult, 1.0f);
				}
			}
		}
	}

	private void Init() {
		BaseButton[] buttons = GetComponentsInChildren<BaseButton>();
		foreach (BaseButton button in buttons) {
			button.event_buttonClick += onButtonClick;
		}
	}

	/// <summary>
	/// The method name is the button name up to its first underscore plus "Click", so a button
	/// named "close_btn" calls closeClick(btn). The loop walks up from the runtime type to
	/// BaseWindow inclusive, because GetMethod on a derived type does not return private methods
	/// declared on its bases.
	/// </summary>
	public void onButtonClick(BaseButton btn) {
		Type type = GetType();
		MethodInfo method = null;
		for (; method == null && type != typeof(BaseWindow).BaseType; type = type.BaseType) {
			method = type.GetMethod (btn.name.Substring (0, btn.name.IndexOf ("_")) + "Click", 
                  BindingFlags.Instance | 
			                                   BindingFlags.Public | 
			                                   BindingFlags.NonPublic);
		}
		if (method != null) {
			method.Invoke (this, new object[] { btn });
		}
	}
}
