/*
 * Shows a row of key sprites. The first availableKeys sprites are filled and the rest are empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProgressKeyPlate : MonoBehaviour {
	public List<UISprite> keys = new List<UISprite>();

	public void refreshCount() {
		for (int i = 0; i < keys.Count; i++) {
			if (i < GlobalDataKeeper.runtime.availableKeys) {
				keys[i].spriteName = "GoalsFeatured-Key";
			} else {
				keys[i].spriteName = "GoalsFeatured-EmptyKey";
			}
		}
	}

	public Transform getTransform(int index) {
		// An out-of-range index falls back to the first key, so for example index 5 with five keys
		// returns keys[0].
		if (index < 0 || index >= keys.Count) {
			return keys[0].transform;
		}
		return keys[index].transform;
	}
}
