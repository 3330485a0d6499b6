/*
 * Level select screen for the selected island. It names and labels each level button and
 * highlights the level to play with a pulsing color; once after a new level opens, it spawns
 * particles on that button. Start moves friends' avatars from the map onto this screen's buttons,
 * and OnDestroy moves them back. A coroutine then shows pending popups one at a time, waiting for
 * each to leave first: game link, completed goals, the rate prompt, and then a replay of the last
 * level after a restart. Level clicks select the level and open the shop; Zoom or Escape returns
 * to the map.
 */
using System;
using System.Collections;
using com.daltarix.madagascar.charboost;
using com.daltarix.madagascar.flurry;
using UnityEngine;

public class WinLevelSelect : BaseWindow
{
    public static WinLevelSelect runtime = null;
    [SerializeField]
    private btnLevel[] btnLevels;
	public GameObject prefab_newLevelParticles;
	public GameObject newLevelParticles;
	public GameObject btn_Zoom;

	public btnLevel[] LevelsButtons { get { return this.btnLevels; } }

	private void Awake()
	{
		runtime = this;
	}
	
	protected override void Start()
	{
		for (int i = 0; i < this.btnLevels.Length; i++)
		{
			// Example: with 15 levels per pack, island 2 and i 0 give level 16, named btnLvl_16;
			// island 1 and i 4 give btnLvl_05.
			int levelNum = (i + 1) + ((GlobalDataKeeper.selectedIsland - 1) * OverallConsts.CountLevelsInPack);
			string name = levelNum.ToString("D2");
			btnLevels[i].gameObject.name = "btnLvl_" + name;
			btnLevels[i].SetLable(name);
			btnLevels[i].CheckLevelStatus();
			if (levelNum == GlobalDataKeeper.runtime.levelToPlay.num)
			{
				TweenColor color = btnLevels[i].gameObject.AddComponent<TweenColor>();
				color.from = new Color(150f / 255f, 150f / 255f, 150f / 255f, 1f);
				color.to = Color.white;
				color.duration = 1f;
				color.style = UITweener.Style.PingPong;
				// The flag is consumed here, so the particles appear only on the first showing
				// after a level opens.
				if (GlobalDataKeeper.newLevelOpened)
				{
					GlobalDataKeeper.newLevelOpened = false;
					newLevelParticles = UnityEngine.Object.Instantiate(prefab_newLevelParticles) as GameObject;
					newLevelParticles.transform.position = btnLevels[i].transform.position;
					newLevelParticles.SetActive(true);
				}
				else
				{
					newLevelParticles = null;
				}
			}
		}
		base.Start();

		btn_Zoom.GetComponent<UIAnchor>().widgetContainer = WinMap.runtime.rightBorder;

		if(WinMap.runtime != null)
		{
		    WinMap.runtime.locateFriendsAvatars(false);
		}
		locateFriendsAvatars(true);
		WinMap.runtime.touchBlock.SetActive(false);

        this.StartCoroutine(showPopUps());
	}

    private IEnumerator showPopUps()
    {
        if (Singleton<CheckerGameLink>.Instance.canShow())
        {
            MenuController.runtime.OpenWindow(MenuController.Window.WinNewGameLink, true, true);
            yield return new WaitForSeconds(0.1f);
        }

        // Polls until the game-link window is no longer on top before goals may open.
        while (MenuController.runtime.isPeek(WinNewGameLink.runtime))
        {
            yield return new WaitForSeconds(0.05f);
        }

        if (GlobalDataKeeper.runtime.globalGoalsController.haveComleted())
        {
            MenuController.runtime.OpenWindow(MenuController.Window.WinGoals);
            yield return new WaitForSeconds(0.1f);
        }

        // Waits while the goals window is open at all, not only while it is on top.
        while (MenuController.runtime.isOpen(WinGoals.runtime))
        {
            yield return new WaitForSeconds(0.05f);
        }
        WinRateIt.tryShow(GlobalDataKeeper.runtime.levelToPlay.num);
        yield return new WaitForSeconds(0.1f);
        while (MenuController.runtime.isPeek(WinRateIt.runtime))
        {
            yield return new WaitForSeconds(0.05f);
        }
        
        if (GlobalDataKeeper.fromRestart)
        {
        	// Maps the last played level to its button on this island; e.g. level 16 with 15 per
        	// pack gives index 0.
        	this.btnLvlClick(btnLevels[(GlobalDataKeeper.runtime.lastPlayedLevel.num - 1) % OverallConsts.CountLevelsInPack].btn);
            WinMap.runtime.touchBlock.SetActive(false);

            GlobalDataKeeper.fromRestart = false;
        }
    }

	public void btnLvlClick(BaseButton btn)
	{
		Singleton<InterstitialHandler>.Instance.tryShow();
		// Strips the 7-character btnLvl_ prefix set in Start, so btnLvl_16 parses to 16 and
		// selects levels[15].
		int levelNum = int.Parse(btn.name.Remove(0, 7));
		GlobalDataKeeper.runtime.selectedLevel = GlobalDataKeeper.runtime.levels[levelNum - 1];
		MenuController.runtime.OpenWindow(MenuController.Window.winShop);
	}
	
	private void btnGoalsClick(BaseButton btn)
	{
		Debug.Log("btnGoalsClick");
		if (WinFeaturedGoals.runtime == null)
		{
			MenuController.runtime.OpenWindow(MenuController.Window.WinFeaturedGoals);
		}
	}

	private void btnSettingsClick(BaseButton btn)
	{
		MenuController.runtime.OpenWindow(MenuController.Window.winSettings);
	}

	public void btnZoomClick(BaseButton btn)
	{
		GlobalDataKeeper.fromLevel = false;
		Destroy(gameObject);
		MenuController.runtime.openedWindows.Pop();
		Debug.Log("btnZoomClick");
		WinMap.runtime.onLevelSelectClose();
	}

	public void locateFriendsAvatars(bool isLocate)
	{
		// Avatars on every button are cleared first, so a false argument only clears them.
		for(int i = 0; i < OverallConsts.CountLevelsInPack; i ++) 
		{
			btnLevels[i].friendsAvatars.deleteAll();
		}
		if (isLocate) 
		{
			foreach(UserInformation friend in AvatarsStorage.Instance.friends) 
			{
				// E.g. with 15 levels per pack, currentLevel 19 gives nextLevel 20, island index 1,
				// button 5.
				int nextLevel = Mathf.Min(friend.currentLevel + 1, OverallConsts.CountLevels - 1);
				// The island index is clamped to the last island.
				int islandIndex = Mathf.Min(nextLevel/OverallConsts.CountLevelsInPack, OverallConsts.CountIsland - 1);
				if(GlobalDataKeeper.selectedIsland - 1 == islandIndex) 
				{
					btnLevels[nextLevel % (OverallConsts.CountLevelsInPack)].friendsAvatars.add(friend.avatar);

				}
			}
		}
	}

	private void Update() 
	{
		if (Input.GetKeyDown(KeyCode.Escape) && (MenuController.runtime.openedWindows.Peek() == base.transform))
		{
			this.btnZoomClick(null);
		}
	}

    private void OnDestroy() 
    {
        // Clears this screen's avatars and shows them on the map again, undoing the move made in
        // Start.
        locateFriendsAvatars(false);
        if(WinMap.runtime != null)
        {
            WinMap.runtime.locateFriendsAvatars(true);
        }
		runtime = null;
	}
}
