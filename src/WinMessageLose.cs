/*
 * Shows a loss message chosen by the static curReason, which callers set before the window opens;
 * the OK button opens the winWin window.
 */
using UnityEngine;

public class WinMessageLose : BaseWindow {

	public UILabel labelMessage;
	/// <summary>
	/// This is static so it carries the reason across windows, and it is read only in Start.
	/// </summary>
	public static reason curReason = WinMessageLose.reason.doom;

	protected override void Start () {
		base.Start();
		if (labelMessage == null)
		{
			labelMessage = GetComponentInChildren<UILabel>();

			if (labelMessage == null)
			{
				Debug.LogError("labelMessage not found in Children objects" );
				Destroy(gameObject);
				return;
			}
		}


		labelMessage.text = curReason == reason.doom ? "You hit\na doom bubble" : "A baby bubble\n got sludged!";
	}

	private void btnOkClick(BaseButton btn)
	{
		MenuController.runtime.OpenWindow(MenuController.Window.winWin, false, true);
	}

	public enum reason
	{
		doom,
		sludge
	}
}
