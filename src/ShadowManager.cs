/*
 * Dims the screen behind stacked popups using only two shadow objects. ShadowManager listens for
 * ShowPopUp and HidePopUp, records shadowed layers, and alternates the two Shadow instances from
 * ShadowFactory: the foreground one sits behind the top popup while the other fades out or waits.
 * Shadow places and colours its object and fades it through a TweenAlpha, while AnimationShadow on
 * the same object performs the show and hide motions chosen by the event's shadowAnimation.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimationShadow : MonoBehaviour {
	
	private UIPanel _panel = null;
	
	static UITweener.OnFinished ft;
	
	void Awake() {
		_panel = GetComponentInChildren<UIPanel>();
	}
		
	/// <summary>
	/// Swipe modes start a scene width or height off screen and slide back to the current position;
	/// with WidthScene 1024 and x at 0, LeftSwipe tweens x from -1024 to 0.
	/// </summary>
	public void show(PopUpEventArgs eventArgs) {
		GameObject shadow = gameObject;
		PopUpEventArgs.ShadowAnimation shadowAnimation = eventArgs.shadowAnimation;
		if (shadowAnimation == PopUpEventArgs.ShadowAnimation.LeftSwipe
		||	shadowAnimation == PopUpEventArgs.ShadowAnimation.RightSwipe
		||	shadowAnimation == PopUpEventArgs.ShadowAnimation.UpSwipe
		||	shadowAnimation == PopUpEventArgs.ShadowAnimation.DownSwipe) {
			_panel.alpha = 1.0f;
			Vector3 from = transform.localPosition;
			Vector3 to = transform.localPosition;
			if (shadowAnimation == PopUpEventArgs.ShadowAnimation.LeftSwipe) {
				from = transform.localPosition - new Vector3(PopUpConsts.WidthScene,0,0);
				to = transform.localPosition;
			} else if (shadowAnimation == PopUpEventArgs.ShadowAnimation.RightSwipe) {
				from = transform.localPosition + new Vector3(PopUpConsts.WidthScene,0,0);
				to = transform.localPosition;
			} else if (shadowAnimation == PopUpEventArgs.ShadowAnimation.UpSwipe) {
				from = transform.localPosition + new Vector3(0,PopUpConsts.HeightScene,0);
				to = transform.localPosition;
			} else if (shadowAnimation == PopUpEventArgs.ShadowAnimation.DownSwipe) {
				from = transform.localPosition - new Vector3(0,PopUpConsts.HeightScene,0);
				to = transform.localPosition;
			}
			
			//create tween
			TweenPosition tween = shadow.AddComponent<TweenPosition>();
			tween.duration = eventArgs.durationAnimation;
			tween.method = UITweener.Method.Linear;
			tween.from = from;
			tween.to = to;
			tween.onFinished = delegate(UITweener target) {
				Destroy(target);
			};
			tween.Play(true);
			tween.enabled = true;
		} else if (shadowAnimation == PopUpEventArgs.ShadowAnimation.Alpha) {
			// The Alpha mode reuses the TweenAlpha that must already be on this object, the same
			// one that Shadow.upAlpha and downAlpha drive; clearing onFinished drops any callback
			// left by an earlier run.
			TweenAlpha tween = shadow.GetComponent<TweenAlpha> ();
			tween.onFinished = null;
			tween.duration = eventArgs.durationAnimation;
			tween.from = 0.0f;
			tween.to = 100.0f / 100.0f;
			tween.Reset();
			tween.Play(true);
		} else if (shadowAnimation == PopUpEventArgs.ShadowAnimation.None) {
			_panel.alpha = 1.0f;
		}
	}
	
	public void hide(PopUpEventArgs eventArgs) {
		GameObject shadow = gameObject;
		PopUpEventArgs.ShadowAnimation shadowAnimation = eventArgs.shadowAnimation;
		if (shadowAnimation == PopUpEventArgs.ShadowAnimation.LeftSwipe
		||	shadowAnimation == PopUpEventArgs.ShadowAnimation.RightSwipe
		||	shadowAnimation == PopUpEventArgs.ShadowAnimation.UpSwipe
		||	shadowAnimation == PopUpEventArgs.ShadowAnimation.DownSwipe) {
			Vector3 from = transform.localPosition;
			Vector3 to = transform.localPosition;
			if (shadowAnimation == PopUpEventArgs.ShadowAnimation.LeftSwipe) {
				from = transform.localPosition;
				to = transform.localPosition - new Vector3(PopUpConsts.WidthScene,0,0);
			} else if (shadowAnimation == PopUpEventArgs.ShadowAnimation.RightSwipe) {
				from = transform.localPosition;
				to = transform.localPosition + new Vector3(PopUpConsts.WidthScene,0,0);
			} else if (shadowAnimation == PopUpEventArgs.ShadowAnimation.UpSwipe) {
				from = transform.localPosition;
				to = transform.localPosition + new Vector3(0,PopUpConsts.HeightScene,0);
			} else if (shadowAnimation == PopUpEventArgs.ShadowAnimation.DownSwipe) {
				from = transform.localPosition;
				to = transform.localPosition - new Vector3(0,PopUpConsts.HeightScene,0);
			}
			
			//create tween
			TweenPosition tween = shadow.AddComponent<TweenPosition>();
			tween.duration = eventArgs.durationAnimation;
			tween.method = UITweener.Method.Linear;
			tween.from = from;
			tween.to = to;
			tween.onFinished = delegate(UITweener target) {
				// Once off screen, the object jumps back to its starting position with alpha 0, so
				// it stays in place but invisible for the next show.
				shadow.transform.localPosition = from;	
				_panel.alpha = 0.0f;
				Destroy(target);
			};
			tween.Play(true);
			tween.enabled = true;
		} else if (shadowAnimation == PopUpEventArgs.ShadowAnimation.Alpha) {
			TweenAlpha tween = shadow.GetComponent<TweenAlpha> ();
			tween.onFinished = null;
			tween.duration = eventArgs.durationAnimation;
			tween.from = 100.0f / 100.0f;
			tween.to = 0.0f;
			tween.Reset();
			tween.Play(true);
		} else if (shadowAnimation == PopUpEventArgs.ShadowAnimation.None) {
			_panel.alpha = 0.0f;
		}
	}
}

/// <summary>
/// Fields are set only by init, which ShadowFactory.createShadow calls; every other method needs
/// init to have run first.
/// </summary>
public class Shadow: MonoBehaviour {
	
	private UISprite _sprite;
	
	private TweenAlpha _TA;
	private AnimationShadow _anim;
	
	public void init() {
		_anim = GetComponent<AnimationShadow> ();
		_TA = GetComponent<TweenAlpha>();
		_sprite = GetComponentInChildren<UISprite>();
	}
	
	public void coloring(Color32 color) {
		_sprite.color = color;
	}
	
	public void locate(int layer) {
		// Layer depth plus the shadow shift: layer 2 gives z = -100 + 15 = -85.
		transform.localPosition = new Vector3(0,0,-layer * PopUpConsts.LayerDepth + PopUpConsts.LayerShadowShift);
	}
	
	public void show(PopUpEventArgs eventArgs) {
		_anim.show(eventArgs);
	}
	
	public void hide(PopUpEventArgs eventArgs) {
		_anim.hide(eventArgs);
	}
	
	public void upAlpha(PopUpEventArgs eventArgs) {
		_TA.onFinished = null;
		_TA.duration = eventArgs.durationAnimation;
		_TA.from = 0.0f;
		_TA.to = 100.0f / 100.0f;
		_TA.Reset();
		_TA.Play(true);
	}
	
	public void downAlpha(PopUpEventArgs eventArgs) {
		_TA.onFinished = null;
		_TA.duration = eventArgs.durationAnimation;
		_TA.from = 1.0f;
		_TA.to = 0.0f;
		_TA.Reset();
		_TA.Play(true);
	}
}

public class ShadowFactory : MonoBehaviour {
	
	public GameObject prefabShadow;
	
	/// <summary>
	/// Instantiates the prefab under this transform, scaled to the scene size plus 1 percent, so
	/// 1024 by 1024 becomes 1034.24 by 1034.24. The prefab must carry a Shadow component.
	/// </summary>
	public Shadow createShadow() {
		GameObject goShadow = (GameObject) Instantiate(prefabShadow);
		Transform transformShadow = goShadow.transform;
		transformShadow.parent = transform;
		transformShadow.localPosition = Vector3.zero;
		Vector3 localScale = new Vector3(PopUpConsts.WidthScene,PopUpConsts.HeightScene,1);
		localScale.x *= 1.01f;
		localScale.y *= 1.01f;
		transformShadow.localScale = localScale;
		Shadow shadow = goShadow.GetComponent<Shadow>();
		shadow.init();
		return shadow;
	}
}

public class ShadowManager : MonoBehaviour {
	public ShadowFactory shadowFactory;
	
	private Shadow _foregroundShadow;
	private Shadow _backgroundShadow;
	
	/// <summary>
	/// Maps each shadowed layer to its show arguments, whose colorShadow recolours the shadow when
	/// a lower layer becomes the top again; showing the same layer twice makes Add throw.
	/// </summary>
	private Dictionary<int,PopUpShowEventArgs> _layers = new Dictionary<int,PopUpShowEventArgs>();
	
	void Awake() {
		_backgroundShadow = shadowFactory.createShadow();
		_foregroundShadow = shadowFactory.createShadow();
		
		EventDispatcher.Instance.AddEventHandler("ShowPopUp", addShadow);
		EventDispatcher.Instance.AddEventHandler("HidePopUp", removeShadow);
	}
	
	void OnDestroy() {
		EventDispatcher.Instance.RemoveEventHandler("ShowPopUp", addShadow);
		EventDispatcher.Instance.RemoveEventHandler("HidePopUp", removeShadow);
	}
	
	private void addShadow(System.EventArgs eventArgs) {
		PopUpShowEventArgs showEventArgs = eventArgs as PopUpShowEventArgs;
		// Unshadowed popups stay out of _layers, so a later hide for them returns at the
		// ContainsKey check.
		if (showEventArgs.turnShadow == false) {
			return;
		}
		
		int countlayers = _layers.Count;
		int layer = showEventArgs.layer;
		int topLayer =  MathUtil.MaxElement(_layers);
		
		_layers.Add(layer,showEventArgs);
		
		// When a shadow is already up, the current foreground fades out and the swap makes the
		// idle shadow the new foreground for this layer.
		if (countlayers >= 1) {
			_foregroundShadow.downAlpha(showEventArgs);
			OverallUtils.Swap<Shadow>(ref _foregroundShadow, ref _backgroundShadow);
		}
		
		_foregroundShadow.locate(layer);
		_foregroundShadow.show(showEventArgs);
		_foregroundShadow.coloring(showEventArgs.colorShadow);
	}

	private void removeShadow(System.EventArgs eventArgs) {
		PopUpHideEventArgs hideEventArgs = eventArgs as PopUpHideEventArgs;
		int layer = hideEventArgs.layer;
		
		if (!_layers.ContainsKey(layer)) {
			return;
		}
		int countLayers = _layers.Count;
		// Computed before removal, so the comparison below includes the layer being hidden.
		int topLayer =  MathUtil.MaxElement(_layers);
		
		_layers.Remove(layer);
		
		// Hiding a lower layer only forgets it; both shadows keep their places.
		if (layer != topLayer) {
			Debug.LogWarning("You Close non top Shadow");
			return;
		}
		
		_foregroundShadow.hide(hideEventArgs);
		
		// countLayers is the count before removal, so 1 means no shadowed popup remains.
		if (countLayers <= 1) {
			return;
		}
		// The idle shadow moves to the next highest layer, fades in and becomes the foreground;
		// for layers {1, 3}, hiding 3 places it at z = -35 with layer 1's colour.
		_backgroundShadow.locate( MathUtil.MaxElement(_layers) );
		_backgroundShadow.upAlpha(hideEventArgs);
		OverallUtils.Swap<Shadow>(ref _foregroundShadow, ref _backgroundShadow);
		
		_foregroundShadow.coloring(_layers[ MathUtil.MaxElement(_layers) ].colorShadow);
	}
}
