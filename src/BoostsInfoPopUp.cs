/*
 * Shows info panels for up to three boosts. init registers the pop-up under its ID with its button
 * manager and builds a fixed set of panels from a prefab, stacked downward. Each show reuses those
 * panels, filling one per boost passed in and hiding the rest, and close asks the pop-up manager
 * to hide it with a left swipe and a shadow fade.
 */
using System;
using System.Linq;
using UnityEngine;

public class BoostsInfoPopUp : AbstractPopUp
{
	private const int CountBoosts = 3;

	public GameObject pref_boostInfoPanel;
	public Transform parent_boostInfo;

	private readonly BoostInfoPanel[] _boosts = new BoostInfoPanel[CountBoosts];

	/// <summary>
	/// The first panel sits at y = 140 and each next one is 195 lower, so the three panels land at
	/// 140, -55 and -250.
	/// </summary>
	private float _betweenDistance = 195f;
	private float _curPosition = 140;

	public override void init()
	{
		this.init("BoostsInfo", new BoostsInfoPopUpButtonManager());

		for (var i = 0; i < this._boosts.Length; i++)
		{
			this._boosts[i] = this.addInfo();
		}
	}

	protected override void setUpData(PopUpShowEventArgs eventArgs)
	{
		PopUpBoostsInfoShowEventArgs args = eventArgs as PopUpBoostsInfoShowEventArgs;

		for (int i = 0; i < CountBoosts; i++)
		{
		    // Boosts past the third are not shown, and with fewer than three the spare panels are
		    // deactivated.
		    if (i < args.boosts.Count)
		    {
                this._boosts[i].gameObject.SetActive(true);
                this._boosts[i].init(args.boosts[i]);
                continue;
		    }

            this._boosts[i].gameObject.SetActive(false);
		}
	}

	public void close()
	{
		var eventArgs = new PopUpHideEventArgs();
		eventArgs.popUpAnimation = PopUpEventArgs.PopUpAnimation.LeftSwipe;
		eventArgs.shadowAnimation = PopUpEventArgs.ShadowAnimation.Alpha;
		PopUpManager.Instance.Close(this.ID, eventArgs);
	}

	private BoostInfoPanel addInfo()
	{
		GameObject clone = (GameObject)Instantiate(this.pref_boostInfoPanel);
		// Setting the parent keeps world scale and changes local scale, so the prefab's local
		// scale is saved here and restored after reparenting.
		Vector3 localScale = clone.transform.localScale;
		clone.transform.parent = this.parent_boostInfo;
		clone.transform.localPosition = new Vector3(0, this._curPosition, -1);
		clone.transform.localScale = localScale;
		this._curPosition -= this._betweenDistance;

		return clone.GetComponent<BoostInfoPanel>();
	}

	private void initBoost(BoostInfoPanel boostInfoPanel, Boost boost)
	{
		boostInfoPanel.init(boost);
	}
}
