/*
 * Creates scene-sized blockers at popup depths in response to popup events. TouchBlockManager
 * keeps one blocker per layer shown with turnTouchBlock, one temporary blocker during a popup
 * animation, and one counted overall blocker that reports clicks as OnClickTouchBlock through
 * ClickableTouchBlock. TouchBlockFactory builds each blocker from a prefab, and each blocker is
 * placed at a z depth derived from its layer and a shift.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClickableTouchBlock : MonoBehaviour {

	/// <summary>
	/// NGUI sends OnClick to this component; only the overall blocker carries it.
	/// </summary>
	void OnClick() {
		EventDispatcher.Instance.Dispatch("OnClickTouchBlock",new System.EventArgs());
	}
}

public class TouchBlockFactory : MonoBehaviour {
	
	public GameObject prefabTouchBlock;
	
	public GameObject createTouchBlock() {
		GameObject goTouchBlock = (GameObject) Instantiate(prefabTouchBlock);
		Transform transformTouchBlock = goTouchBlock.transform;
		transformTouchBlock.parent = transform;
		transformTouchBlock.localPosition = Vector3.zero;
		
		// One percent larger than the scene, so with WidthScene 1024 each side scales to 1034.24.
		Vector3 localScale = new Vector3(PopUpConsts.WidthScene,PopUpConsts.HeightScene,1);
		localScale.x *= 1.01f;
		localScale.y *= 1.01f;
		transformTouchBlock.localScale = localScale;
		return goTouchBlock;
	}
}
	
public class TouchBlockManager : MonoBehaviour {
	
	public TouchBlockFactory touchBlockFactory;
	
	private GameObject _animationTouchBlock;
	private GameObject _overallTouchBlock;
	
	/// <summary>
	/// Nesting depth of EnableTouchBlock minus DisableTouchBlock; the overall blocker is active
	/// while this is above zero.
	/// </summary>
	private int _counterOverallTouchBlock = 0;
	
	/// <summary>
	/// Maps each layer to its blocker, which is created on show and destroyed on hide.
	/// </summary>
	private Dictionary<int,GameObject> _layers = new Dictionary<int,GameObject>();
	
	void Awake() {
		
		EventDispatcher.Instance.AddEventHandler ("StartAnimationPopUp",			addAnimationTouchBlock);
		EventDispatcher.Instance.AddEventHandler ("EndAnimationPopUp",				removeAnimationTouchBlock);
		
		EventDispatcher.Instance.AddEventHandler ("ShowPopUp",						addTouchBlock);
	    EventDispatcher.Instance.AddEventHandler ("HidePopUp",						removeTouchBlock);
		
		EventDispatcher.Instance.AddEventHandler ("EnableTouchBlock",					enableMainTouchBlock);
		EventDispatcher.Instance.AddEventHandler ("DisableTouchBlock",					disableMainTouchBlock);
	}
	
	void OnDestroy() {
		EventDispatcher.Instance.RemoveEventHandler ("StartAnimationPopUp",					addAnimationTouchBlock);
		EventDispatcher.Instance.RemoveEventHandler ("EndAnimationPopUp",					removeAnimationTouchBlock);

		EventDispatcher.Instance.RemoveEventHandler ("ShowPopUp",					addTouchBlock);
		EventDispatcher.Instance.RemoveEventHandler ("HidePopUp",					removeTouchBlock);
		
		EventDispatcher.Instance.RemoveEventHandler ("EnableTouchBlock",				enableMainTouchBlock);
		EventDispatcher.Instance.RemoveEventHandler ("DisableTouchBlock",				disableMainTouchBlock);
	}
	
	/// <summary>
	/// Only one animation block is held; a second start before an end destroys the earlier one
	/// before it is replaced.
	/// </summary>
	private void addAnimationTouchBlock(System.EventArgs eventArgs) {
		PopUpEventArgs popUpEventArgs = eventArgs as PopUpEventArgs;
		int layer = popUpEventArgs.layer;
		Destroy(_animationTouchBlock);
		_animationTouchBlock = touchBlockFactory.createTouchBlock();
		// With a shift of -25, layer 2 lands at z = -125.
		locate(_animationTouchBlock,layer,PopUpConsts.LayerAnimationTouchBlockShift);
	}

	private void removeAnimationTouchBlock(System.EventArgs eventArgs) {
		Destroy(_animationTouchBlock);
	}

	private void addTouchBlock(System.EventArgs eventArgs) {
		PopUpShowEventArgs showEventArgs = eventArgs as PopUpShowEventArgs;
		if (showEventArgs.turnTouchBlock == false) {
			return;
		}
		
		int layer = showEventArgs.layer;
		int maxLayer = MathUtil.MaxElement(_layers);
		
		GameObject newTouchBlock = touchBlockFactory.createTouchBlock();
		// With a shift of 20, layer 2 lands at z = -80.
		locate(newTouchBlock,layer,PopUpConsts.LayerBackGroundTouchBlockShift);
		
		_layers.Add(layer,newTouchBlock);
	}

	private void removeTouchBlock(System.EventArgs eventArgs) {
		PopUpHideEventArgs hideEventArgs = eventArgs as PopUpHideEventArgs;
		int layer = hideEventArgs.layer;

		// Layers shown without a touch block were never added, so hiding them does nothing.
		if (!_layers.ContainsKey(layer)) {
			return;
		}
		
		int maxLayer = MathUtil.MaxElement(_layers);
		// A non-top layer is still removed; the warning is the only difference.
		if (layer != maxLayer) {
			Debug.LogWarning("You Close non top TouchBlock");
		}
		
		//remove from layer
		GameObject prevTouchBlock = _layers[layer];
		Destroy(prevTouchBlock);
		
		_layers.Remove(layer);
	}
	
	private void enableMainTouchBlock(System.EventArgs eventArgs) {
		if (_overallTouchBlock == null) {
			_overallTouchBlock = touchBlockFactory.createTouchBlock();
			_overallTouchBlock.AddComponent<ClickableTouchBlock>();
			// Fixed layer 50 with no shift puts the blocker at z = -2500.
			locate(_overallTouchBlock,50,0);
		} 
		_counterOverallTouchBlock++;
		// Two enables followed by one disable leave the counter at 1, so the blocker stays on.
		bool active = (_counterOverallTouchBlock == 0 ? false : true);
		_overallTouchBlock.SetActive(active);
	}
	
	private void disableMainTouchBlock(System.EventArgs eventArgs) {
		// Extra disables are logged and ignored, so the counter never drops below zero.
		if (_counterOverallTouchBlock == 0) {
			Debug.LogError("disableMainTouchBlock but is disable now");
			return;
		}
		_counterOverallTouchBlock--;
		bool active = (_counterOverallTouchBlock == 0 ? false : true);
		_overallTouchBlock.SetActive(active);
	}
	
	private void locate(GameObject go,int layer, float shift) {
		Vector3 local = new Vector3(0,0,-layer * PopUpConsts.LayerDepth + shift);
		go.transform.localPosition = local;
	}
}
