/*
 * Wires each PopUpBaseButton under the pop-up object, inactive ones included, to handler methods
 * found by reflection on the concrete manager subclass. It then adds a back-key handler bound to
 * btnCloseClick and the pop-up's ID. A button whose handler is not found gets no subscription for
 * that event.
 */
using UnityEngine;
using System;
using System.Reflection;

public class AbstractPopUpButtonManager
{
	public AbstractPopUpButtonManager() {
	}
	
	public virtual void init(GameObject go) {
		PopUpBaseButton[] btns = go.GetComponentsInChildren<PopUpBaseButton>(true);
		foreach (PopUpBaseButton btn in btns) {
			btn.init();
			btn.event_buttonClick += getMethod(btn, "Click");
			btn.event_buttonPress += getMethod(btn, "Press");
			btn.event_buttonUnpress += getMethod(btn, "Unpress");
		}
		
		AbstractPopUp popUp = go.GetComponent<AbstractPopUp>();
		NativeBackPopUpHandler backHandler = go.AddComponent<NativeBackPopUpHandler>();
		backHandler.init(getMethod("btnClose", "Click"), popUp.ID);
	}
	
	PopUpBaseButton.ButtonEventHandler getMethod(PopUpBaseButton btn, string postfixMethod) {
		return getMethod(btn.name, postfixMethod);
	}
	
	PopUpBaseButton.ButtonEventHandler getMethod(string name, string postfixMethod) {
		Type currentType = this.GetType();
		
		MethodInfo method = null;
		// Only the part before the first underscore counts: a button named btnBuyCurrency_2 with
		// postfix Click looks up btnBuyCurrencyClick.
		int end = name.IndexOf("_");
		if(end == -1)
			end = name.Length;
		string fullMethod = name.Substring (0, end) + postfixMethod;
		// Walks up to, but not into, object, because a non-public lookup on one type does not
		// return private methods of its base types.
		while(method == null
		      && currentType != typeof(AbstractPopUpButtonManager).BaseType)
		{
			method = currentType.GetMethod(fullMethod, BindingFlags.Instance | BindingFlags.NonPublic);
			currentType = currentType.BaseType;
		}
		
		if (method != null) {
			PopUpBaseButton.ButtonEventHandler delegateTask = Delegate.CreateDelegate(typeof(PopUpBaseButton.ButtonEventHandler), this, method, true) as PopUpBaseButton.ButtonEventHandler;
			if (delegateTask != null)
				return delegateTask;
		}
		return null;
	}
}
