/*
 * Grants a fixed chest reward as soon as the window wakes. It adds 1000 bananas, 10 gems and 5
 * energy to the global store, shows the banana and gem amounts in labels, and reports the
 * completed chest. Close and Escape pop the window off the menu stack and destroy it.
 */
using System;
using com.daltarix.madagascar.flurry;
using UnityEngine;

public class WinGoalsReward : BaseWindow
{
    public static WinGoalsReward runtime = null;

	public UILabel reward_lbl_bananaCount;
	public UILabel reward_lbl_pearlCount;
	public GameObject btn_close_ok;

	private int _gemsReward = 10;
	private int _energyReward = 5;
	private int _bananasReward = 1000;

	private void Awake()
	{
		runtime = this;

		Singleton<FlurryHandler>.Instance.GetChestCompleted();

		reward_lbl_bananaCount.text = _bananasReward.ToString();
		reward_lbl_pearlCount.text = _gemsReward.ToString();

		GlobalDataKeeper.runtime.bananas += _bananasReward;
		GlobalDataKeeper.runtime.gems += _gemsReward;
		// Energy is granted but has no label in this window.
		GlobalDataKeeper.runtime.energy += _energyReward;

		btn_close_ok.SetActive(true);
		SoundController.SoundPlay("goal_completed", false, false);
	}

	protected override void Start()
	{
		base.Start();
		this.setUpScale();
	}

	private void btnCloseClick(BaseButton btn)
	{
		MenuController.runtime.openedWindows.Pop();
		UnityEngine.Object.Destroy(this.gameObject);
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && (MenuController.runtime.openedWindows.Peek() == base.transform))
		{
			this.btnCloseClick(null);
		}
	}

	private void OnDestroy()
	{
		runtime = null;
	}
}
