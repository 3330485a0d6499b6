/*
 * Popup that shows a message from its show args. Its scale follows the aspect ratio, and closing
 * it hides it and opens the "WinLose" popup with the win flag and score it was given.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoseMessagePopUp : AbstractPopUp
{
	public UILabel labelMessage;
	private PopUpLoseMessageShowEventArgs _eventArgsLoseMessage;
	
	public override void init()
	{
		this.init("LoseMessage", new List<AbstractPopUpButtonManager>
		{
			new LoseMessagePopUpButtonManager()
		}.ToArray());
	}
	
	protected override void setUpData(PopUpShowEventArgs eventArgs)
	{
		// Keeps the args because close needs their win flag and score after setUpData has run.
		this._eventArgsLoseMessage = (eventArgs as PopUpLoseMessageShowEventArgs);
		this.labelMessage.text = this._eventArgsLoseMessage.message;
	}
	
	protected override void setUpScale()
	{
		// A ratio of 4/3 gives scale 1, and a ratio of 16/9 gives 0.75.
		float scale = 1.33333337f / CheckerAspectRatio.getAspectRation();
		this.scaleTransform.localScale = new Vector3(scale, scale, 1f);
	}
	
	/// <summary>
	/// Hides itself first, then opens "WinLose" with the stored result. setUpData must have run
	/// before this, or the stored args are null.
	/// </summary>
	public void close()
	{
		PopUpHideEventArgs popUpHideEventArgs = new PopUpHideEventArgs();
		popUpHideEventArgs.popUpAnimation = PopUpEventArgs.PopUpAnimation.None;
		popUpHideEventArgs.shadowAnimation = PopUpEventArgs.ShadowAnimation.Alpha;
		PopUpManager.Instance.Close(this.ID, popUpHideEventArgs);
		PopUpWinLoseShowEventArgs popUpWinLoseShowEventArgs = new PopUpWinLoseShowEventArgs();
		popUpWinLoseShowEventArgs.popUpAnimation = PopUpEventArgs.PopUpAnimation.IncScaleWithAlpha;
		popUpWinLoseShowEventArgs.shadowAnimation = PopUpEventArgs.ShadowAnimation.Alpha;
		popUpWinLoseShowEventArgs.colorShadow = new Color32(0, 0, 0, 180);
		popUpWinLoseShowEventArgs.isWin = this._eventArgsLoseMessage.isWin;
		popUpWinLoseShowEventArgs.score = this._eventArgsLoseMessage.score;
		PopUpManager.Instance.Open("WinLose", popUpWinLoseShowEventArgs);
	}
}
