/*
 * Shows a goal's text, and shows its completion sprite when the goal is completed.
 */
using UnityEngine;

public class GoalsItem : MonoBehaviour {
	public UILabel message;
	public UISprite complete;

	public void init(string text, bool isCompleted) {
		message.text = text;
		// The sprite is only switched on here, never off, so it keeps whatever active state the
		// prefab gave it.
		if (isCompleted) {	
			complete.gameObject.SetActive( true );
		}
	}
}
