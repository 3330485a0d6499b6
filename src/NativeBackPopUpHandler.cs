/*
 * Calls a popup's close handler with null when a back event named for its ID arrives.
 */
using UnityEngine;

public class NativeBackPopUpHandler: MonoBehaviour{
	
	private PopUpBaseButton.ButtonEventHandler _closeClickHandler;
	
	private string _ID;
		
	void OnEnable () {
		// The event name is built from _ID when the component is enabled, so init must run before
		// enabling.
		EventDispatcher.Instance.AddEventHandler ("NativeBackPrefix"+ _ID, clickNativeBack);
	}
		
	void OnDisable () {
		EventDispatcher.Instance.RemoveEventHandler ("NativeBackPrefix"+ _ID, clickNativeBack);
	}
	
	public void init(PopUpBaseButton.ButtonEventHandler closeClickHandler,string ID) {
		_ID = ID;
		_closeClickHandler = closeClickHandler;
	}
	
	
	void clickNativeBack(System.EventArgs eventArgs) {
		if (_closeClickHandler != null)
			_closeClickHandler(null);
	}
}
