/*
 * Counts a label from 0 to a target over a duration once start is called, e.g. 300 over 2 s reads
 * 150 at 1 s.
 */
using UnityEngine;

public class WinLoseLabelAnimation : MonoBehaviour {
	UILabel _label;
	float _duration;
	float _time;
	int _toValue;

	public void start(int toValue, float duration) {
		enabled = true;
		_time = 0;
		_duration = duration;
		_toValue = toValue;
		_label = GetComponent<UILabel> ();
	}

	void Update() {
		if (!enabled)
			return;
		_time += Time.deltaTime;
		if (_time > _duration) {
			// Clamping makes the last frame show the exact target and stop.
			_time = _duration;
		}
		_label.text = (_toValue * _time / _duration).ToString ("F0");
		if (_time == _duration) {
			enabled = false;
		}
	}
}
