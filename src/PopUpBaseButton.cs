/*
 * Turns NGUI's OnClick and OnPress messages on this object into C# events and plays a sound on
 * each click. init adds a press-scale effect and caches a sprite, and sprite and spriteName read
 * that cache, so init must run first.
 */
using UnityEngine;

public class PopUpBaseButton : MonoBehaviour
{
	public 	delegate 	void ButtonEventHandler(PopUpBaseButton button);
	public 	event 		ButtonEventHandler event_buttonPress;
	public 	event 		ButtonEventHandler event_buttonClick;
	public 	event 		ButtonEventHandler event_buttonUnpress;
	
	UISprite _sprite = null;

	/// <summary>
	/// UIButtonScale is added only when no TweenScale is present, and pressing shrinks the button
	/// to 0.9 on each axis. The sprite is the first UISprite found among the object and its
	/// children, including inactive ones.
	/// </summary>
	public 	void init() {
		bool scaleExist = GetComponent<TweenScale>() != null;

		if (!scaleExist)
		{
			UIButtonScale buttonScale =   gameObject.AddComponent<UIButtonScale>();
                          buttonScale.pressed =   Vector3.one * 0.9f;   
                          buttonScale.hover   =   Vector3.one;   
                          
		}
        var arraySprites = GetComponentsInChildren<UISprite>(true);
		if(arraySprites.Length > 0){
			_sprite = arraySprites[0];	
		}
		if(_sprite == null){
			_sprite = GetComponent<UISprite>();
		}
		if(_sprite == null){
			Debug.LogError("Component UISprite Not Found");
		}
	}
	public 	UISprite 	sprite	{
		get {return _sprite;}
	}
	public 	string 		spriteName	{
		get {if(_sprite != null) return _sprite.spriteName; else return string.Empty;}
		set {if(_sprite != null) _sprite.spriteName = value; else Debug.LogError("set prite name faild. sprite == null");}
	}

	void OnClick ()
	{
		// A disabled button still receives clicks. It plays "negative" and raises no event.
		if(enabled){
			SoundController.SoundPlay ("menu_button", false, false);
			if (event_buttonClick != null)
			{
				event_buttonClick(this);
			}
		}else{
			SoundController.SoundPlay("negative", false, false);
		}
	}
	void OnPress(bool isPressed)
	{
		// Press and unpress raise events only while enabled and play no sound.
		if(enabled){
			if(isPressed)
			{
				if (event_buttonPress != null)
				{
					event_buttonPress(this);
				}
			}
			else
			{
				if (event_buttonUnpress != null)
				{
					event_buttonUnpress(this);
				}
			}
		}
	}
}
