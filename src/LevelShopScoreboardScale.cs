/*
 * Once, on init, widens the scoreboard panel's clip range to the scene width and sets its parent's
 * height to the aspect-dependent avatar height from LevelShopConsts.
 */
using UnityEngine;

public class LevelShopScoreboardScale : MonoBehaviour
{
	private UIPanel _panel;
	
	public void init()
	{
		this._panel = base.GetComponent<UIPanel>();
		this._panel.clipRange = new Vector4(this._panel.clipRange.x, this._panel.clipRange.y, PopUpConsts.WidthScene, this._panel.clipRange.w);
		this._panel.transform.parent.localPosition = new Vector3(this._panel.transform.parent.localPosition.x, LevelShopConsts.HeightYAvatar, this._panel.transform.parent.localPosition.z);
	}
}
