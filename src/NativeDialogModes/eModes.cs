/*
 * Declares an enum of two modes with fixed values 0 and 1.
 */
using UnityEngine;
using Facebook.MiniJSON;

namespace NativeDialogModes {
	public enum eModes {
		
		WEBVIEW_DIALOG_MODE = 0,
		FAST_APP_SWITCH_SHARE_DIALOG = 1
		
	}
	
}
