/*
 * Turns an Escape press into a NativeBackPrefix event addressed to the popup that PopUpManager
 * reports on top, which NativeBackPopUpHandler receives. Presses are ignored while any popup
 * animation or overall touch block is open, as counted by _counter, and for _delay seconds after
 * each handled press.
 */
using UnityEngine;

public class NativeBackManager : MonoBehaviour {
	
	/// <summary>
	/// Start and enable events minus end and disable events; back handling runs only when this is
	/// exactly zero.
	/// </summary>
	private int _counter = 0;
	private bool _active = true;
	
	private float _delay = 0.1f;
	
	void OnEnable() {
		EventDispatcher.Instance.AddEventHandler ("StartAnimationPopUp",		inc);
		EventDispatcher.Instance.AddEventHandler ("EnableTouchBlock",			inc);
		EventDispatcher.Instance.AddEventHandler ("EndAnimationPopUp",			dec);
		EventDispatcher.Instance.AddEventHandler ("DisableTouchBlock",			dec);
	}
	
	void  OnDisable () {	
		EventDispatcher.Instance.RemoveEventHandler ("StartAnimationPopUp",		inc);
		EventDispatcher.Instance.RemoveEventHandler ("EnableTouchBlock",		inc);
		EventDispatcher.Instance.RemoveEventHandler ("EndAnimationPopUp",		dec);
		EventDispatcher.Instance.RemoveEventHandler ("DisableTouchBlock",		dec);
	}
	
	void inc(System.EventArgs eventArgs) {
		_counter++;
	}
	
	void dec(System.EventArgs eventArgs) {
		_counter--;
	}
	
	void Update () {
		if (_counter!=0) {
			return;
		}
		if (_active && Input.GetKeyDown(KeyCode.Escape)) {
			_active = false;
			Invoke("setActive",_delay);
			EventDispatcher.Instance.Dispatch("NativeBackPrefix"+ PopUpManager.Instance.getPeekID(),new System.EventArgs());
		}
	}
	
	void setActive() {
		_active = true;
	}
}
