/*
 * Drives the island map screen. On start it detaches and rescales the top panel, builds the
 * chapter buttons and clouds, then runs a coroutine that may walk the lemur-head marker from the
 * island saved in PlayerPrefs to a newly reached island before centering the scroll view. Clicking
 * an island runs toLevel, which walks the marker there, then plays a TweenScale zoom whose
 * per-frame callback shrinks the panel clip range and opens level select when done;
 * onLevelSelectClose plays the zoom back. The static runtime field lets other windows and download
 * callbacks reach the live instance. Update refreshes currency labels, toggles the top buttons by
 * which window is on top, and shows the energy recharge countdown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Diagnostics;

public class WinMap : BaseWindow {
	/// <summary>
	/// Set in Awake and cleared in OnDestroy; the static callbacks at the end check it for null
	/// before touching the map.
	/// </summary>
	public static WinMap runtime;

	[SerializeField]
	private GameObject[] cloud;

	[SerializeField]
	private BaseButton[] chapterBtn;
	public GameObject[] chapterDots;

	public UILabel lbl_score;
	public UILabel lbl_energy;
	public UILabel lbl_gems;

	public UIDraggablePanel dragPanel;

	public GameObject touchBlock;

	public GameObject LemurHead;
	public GameObject dot;

	private BaseButton selectedIslandButton;
	/// <summary>
	/// Saved when the zoom-in starts; OnTweenScaleUpdate divides its size by the current scale each
	/// frame, so it must be set before either tween runs.
	/// </summary>
	private Vector4 originalClipRange;

	// Component references
	public GameObject topPanel;
	public UIPanel draggablePanel;
	private Vector3 topPanelPosRatio;
	/// <summary>
	/// Replaced in Start by the UIPanel on the scene's UIRoot; Update refreshes it when any top
	/// button changes visibility.
	/// </summary>
	public UIPanel btnsPanel;
	public GameObject btnGoals;
	public GameObject btnSettings;
	public GameObject btnFaceBook;
	public GameObject btnOfferWall;
	public UISprite rightBorder;
	public UISprite leftBorder;
	/// <summary>
	/// Cleared by disableFacebookButton so that Update stops reactivating the Facebook button.
	/// </summary>
	private bool isShowFBButton = true;
	public UILabel lbl_energyTimer;
	public TweenScale tweenScale;

	public Texture playerAvatarBG;
	/// <summary>
	/// Null when no avatar is stored for the local player.
	/// </summary>
	public Texture playerAvatar { get { return (AvatarsStorage.Instance.me != null ? AvatarsStorage.Instance.me.avatar : null); } }

	// Instance variables
	protected int m_currentPlayerPoints;

	// Debug widgets
	private bool showGUI = false;

	void Awake() {
		// Assigned in Awake so the static field is set before Start runs.
		runtime = this;
	}

	protected override void Start() {
		base.Start();
		SoundController.MusicPlay("menu_music", true);
		btnsPanel = FindObjectOfType<UIRoot>().GetComponent<UIPanel>();

		// Reparenting moves the top panel out of this window's hierarchy. It is then scaled
		// uniformly by the smaller of the two original root scales so it fits both axes, with z
		// kept at 1, and moved 10 units forward in z. OnDestroy removes it separately because it
		// is no longer a child of this object.
		topPanel.transform.parent = transform.parent;
		Vector3 newScale = Vector3.one * Mathf.Min(UIRootScale.originalScaleX, UIRootScale.originalScaleY);
		newScale.z = 1;
		topPanel.transform.localScale = newScale;
		topPanel.transform.localPosition += new Vector3(0, 0, -10);

		int numberAllLevel = GlobalDataKeeper.runtime.levelToPlay.num;
		// Island numbers start at 1; subtracting one gives the button index that the chapter
		// button controller expects.
		int numberIslandIndex = Common.levelToIsland(numberAllLevel) - 1;
		WinMapChapterBtnController chapterBtnController = new WinMapChapterBtnController(chapterBtn, chapterDots, numberIslandIndex);
		chapterBtnController.setUp();

		WinMapCloudController cloudController = new WinMapCloudController(cloud);
		cloudController.init();

		// Blocks touches after a restart while the marker may still be walking; goAvatar turns it
		// off once the marker arrives.
		touchBlock.SetActive(GlobalDataKeeper.fromRestart);

		if (GlobalDataKeeper.runtime.levelToPlay != null) {
			if (GlobalDataKeeper.runtime.levelToPlay.num == 5) {
				GlobalDataKeeper.fromLevel = true;
			}

			runtime.StartCoroutine(handleLastIslandButton());
		}
		GlobalDataKeeper.runtime.Save();
		locateFriendsAvatars(true);

		// Score upload and the friend score reload run only for signed-in players, here and again
		// each time the app regains focus.
		if (GlobalDataKeeper.runtime.isSignedIn) {
			Singleton<LeaderboardHandler>.Instance.uploadMeScore();
			Singleton<FacebookHandler>.Instance.tryReloadedScoreFriends();
		}
		Singleton<CheckerGameLink>.Instance.tryCheck();
	}

	void OnApplicationFocus(bool focus) {
		if (focus && GlobalDataKeeper.runtime.isSignedIn) {
			Singleton<LeaderboardHandler>.Instance.uploadMeScore();
			Singleton<FacebookHandler>.Instance.tryReloadedScoreFriends();
		}
	}

	/// <summary>
	/// Moves the marker one island per frame, in either direction, from the island stored under
	/// lemur_head_Island_onLevel toward toIsland. A tap on the marker ends the walk early.
	/// Afterwards it stores the first level of toIsland as the new position and draws the player
	/// avatar on that island's button. When toIsland equals the current island the loop body never
	/// runs. Example: from island 2 to island 4 the body runs for i = 2 and i = 3 and yields twice.
	/// </summary>
	IEnumerator goAvatar(int toIsland) {
		int curLevel = PlayerPrefs.GetInt("lemur_head_Island_onLevel", 1);
		int curIsland = Common.levelToIsland(curLevel);
		deletePlayerAvatarOnIslandButton(curIsland);
		string prefixAnimation = string.Empty;
		bool forward = true;
		if (toIsland < curIsland) {
			forward = false;
			prefixAnimation = "back";
		}
		int step = forward ? 1 : -1;

		LemurHead.SetActive(true);
		runtime.draggablePanel.GetComponent<UIPanel>().Refresh();
		LemurHead.GetComponent<UIPanel>().Refresh();

		// A temporary UICenterOnChild on the marker keeps re-centering the draggable panel on it;
		// it is destroyed after the loop.
		UICenterOnChild centerOnChild = LemurHead.AddComponent<UICenterOnChild>();
		// The loop tests with != rather than <, so a step of -1 also stops exactly at toIsland.
		for (int i = curIsland; i != toIsland; i += step) {
			centerOnChild.oneShot = false;
			centerOnChild.springStrength = 5f;
			centerOnChild.inited = true;
			var go_headAnim = LemurHead.transform.GetChild(0).gameObject;

			// Called on every step, so an avatar that finishes downloading during the walk
			// replaces the texture on the marker.
			handlePlayerAvatarOnLemurHead();

			// Routes taps on the head animation object to clickingTouchDispatch on this window.
			go_headAnim.GetComponent<UIButtonMessage>().functionName = "clickingTouchDispatch";
			go_headAnim.GetComponent<UIButtonMessage>().target = gameObject;
			HeadAnimation moveAnimation = go_headAnim.GetComponent<HeadAnimation>();
			// A tap skips the rest of the walk; the position saved below is still toIsland.
			if (clicked) {
				i = toIsland - step;
				break;
			}
			centerOnChild.Recenter();
			yield return true;
		}
		Destroy(centerOnChild);

		touchBlock.SetActive(false);
		// Reset so that the next walk does not end on its first step.
		clicked = false;

		PlayerPrefs.SetInt("lemur_head_Island_onLevel", Common.islandToLevel(toIsland));
		handlePlayerAvatarOnIslandButton(toIsland);

		LemurHead.SetActive(false);
		runtime.draggablePanel.GetComponent<UIPanel>().Refresh();
	}

	/// <summary>
	/// Decides at map start whether to animate the marker. First case: the last opened level starts
	/// a pack on an island after the first, and the animation for that level is not yet recorded
	/// under lemur_head_animation_showed_onLevel. With packs of 10, for example, level 21 gives 21
	/// % 10 == 1. Second case: after a restart of a pack's first level on an island other than the
	/// marker's, the marker moves one island ahead. Otherwise the avatar is only drawn on the
	/// current island.
	/// </summary>
	IEnumerator handleLastIslandButton() {
		LemurHead.SetActive(false);

		// Получение позиции, на которой нас "оставили"

		int lastOpenedLevel = GlobalDataKeeper.runtime.levelToPlay.num;
		int lastOpenedChapter = Common.levelToIsland(lastOpenedLevel);

		int curLevel = PlayerPrefs.GetInt("lemur_head_Island_onLevel", 1);
		int curChapter = Common.levelToIsland(curLevel);

		// Hides the label on the island that holds the last opened level.
		chapterBtn[lastOpenedChapter - 1].label.gameObject.SetActive(false);

		if(lastOpenedChapter > 1 && lastOpenedLevel % OverallConsts.CountLevelsInPack == 1 && PlayerPrefs.GetInt("lemur_head_animation_showed_onLevel", 1) < lastOpenedLevel) {
			yield return StartCoroutine(goAvatar(lastOpenedChapter));
			PlayerPrefs.SetInt("lemur_head_animation_showed_onLevel", lastOpenedLevel);
		} else if(GlobalDataKeeper.fromRestart && GlobalDataKeeper.runtime.selectedLevel.num % OverallConsts.CountLevelsInPack == 1 && curChapter != Common.levelToIsland(GlobalDataKeeper.runtime.selectedLevel.num)) {
			yield return StartCoroutine(goAvatar(curChapter + 1));
		} else {
			handlePlayerAvatarOnIslandButton(curChapter);
		}

		// Read again because goAvatar may have changed the stored position.
		curLevel = PlayerPrefs.GetInt("lemur_head_Island_onLevel", 1);
		curChapter = Common.levelToIsland(curLevel);
		// With fromLevel set, the centering is slow and ends by opening that island as if it had
		// been clicked.
		centerOnIslandButton(chapterBtn[curChapter - 1].gameObject, GlobalDataKeeper.fromLevel);
	}

	/// <summary>
	/// Resets the island button (1-based number) to the plain "open" sprite and removes any
	/// PlayerAvatar child; goAvatar calls this when the marker leaves the island.
	/// </summary>
	private void deletePlayerAvatarOnIslandButton(int chapter) {
		chapter--; // It's island number, not index
		chapterBtn[chapter].GetComponentsInChildren<UISprite>(true)[0].spriteName = "open";
		chapterBtn[chapter].enabledSpriteName = "open";
		chapterBtn[chapter].pressedSpriteName = "open";
		chapterBtn[chapter].GetComponentsInChildren<UISprite>(true)[0].enabled = true;
		Transform t = chapterBtn[chapter].transform.FindChild("PlayerAvatar");
		if(t != null) {
			Destroy(t.gameObject);
		}
		chapterBtn[chapter].ApplySprite();
	}

	/// <summary>
	/// Marks the given 1-based island as the player's position. It shows the "current" sprite when
	/// there is no avatar or the player is not signed in. Otherwise it hides the "current_user"
	/// sprite and places a new PlayerAvatar child, with background and picture, over it. An
	/// existing PlayerAvatar child is destroyed before the new one is made.
	/// </summary>
	private void handlePlayerAvatarOnIslandButton(int chapter) {
		chapter--; // It's island number, not index
		if(AvatarsStorage.Instance.me == null || !GlobalDataKeeper.runtime.isSignedIn) {
			chapterBtn[chapter].GetComponentsInChildren<UISprite>(true)[0].spriteName = "current";
			chapterBtn[chapter].enabledSpriteName = "current";
			chapterBtn[chapter].pressedSpriteName = "current";
			chapterBtn[chapter].GetComponentsInChildren<UISprite>(true)[0].enabled = true;
			if(chapterBtn[chapter].transform.FindChild("PlayerAvatar") != null) {
				Destroy(chapterBtn[chapter].transform.FindChild("PlayerAvatar").gameObject);
			}
		} else {
			chapterBtn[chapter].GetComponentsInChildren<UISprite>(true)[0].spriteName = "current_user";
			chapterBtn[chapter].enabledSpriteName = "current_user";
			chapterBtn[chapter].pressedSpriteName = "current_user";
			chapterBtn[chapter].GetComponentsInChildren<UISprite>(true)[0].enabled = false;
			if(chapterBtn[chapter].transform.FindChild("PlayerAvatar") != null) {
				Destroy(chapterBtn[chapter].transform.FindChild("PlayerAvatar").gameObject);
			}
			GameObject avatarGO = createPlayerAvatarGO(chapterBtn[chapter].transform, playerAvatar);
			// One unit in front of the button sprite so the avatar draws on top of it.
			avatarGO.transform.localPosition = chapterBtn[chapter].GetComponentInChildren<UISprite>().transform.localPosition + new Vector3(0, 0, -1);
			avatarGO.transform.FindChild("bg").gameObject.SetActive(true);
			avatarGO.transform.FindChild("bg").GetComponent<UITexture>().mainTexture = playerAvatarBG;
			avatarGO.transform.FindChild("bg").GetComponent<UITexture>().transform.localScale = chapterBtn[chapter].GetComponentsInChildren<UISprite>()[0].transform.localScale;
			// The picture is 80% of the sprite's scale so the background shows as a frame around
			// it.
			avatarGO.transform.FindChild("avatar").localScale = chapterBtn[chapter].GetComponentsInChildren<UISprite>()[0].transform.localScale * 0.8f;
		}
		chapterBtn[chapter].ApplySprite();
	}

	/// <summary>
	/// Makes the same avatar-or-default choice for the marker's LemurHead child. The avatar object
	/// is built only when none exists; later calls only swap its texture.
	/// </summary>
	private void handlePlayerAvatarOnLemurHead() {
		GameObject lemurHead = runtime.LemurHead.transform.FindChild("LemurHead").gameObject;
		if(AvatarsStorage.Instance.me == null || !GlobalDataKeeper.runtime.isSignedIn) {
			lemurHead.GetComponent<UISprite>().enabled = true;
			lemurHead.transform.localScale = new Vector3(98, 98, 1);
			if(lemurHead.transform.FindChild("PlayerAvatar") != null) {
				Destroy(lemurHead.transform.FindChild("PlayerAvatar").gameObject);
			}
		} else {
			lemurHead.GetComponent<UISprite>().enabled = false;
			if(lemurHead.transform.FindChild("PlayerAvatar") == null) {
				GameObject avatarGO = runtime.createPlayerAvatarGO(lemurHead.transform, playerAvatar);
				// The head's scale is copied to the avatar's bg and picture and the head is reset
				// to unit scale, so the avatar is not scaled twice. The default path sets the
				// scale back to 98.
				Vector3 target_scale = lemurHead.transform.localScale;
				lemurHead.transform.localScale = Vector3.one;
				avatarGO.transform.localScale = Vector3.one;
				avatarGO.transform.localPosition = new Vector3(0, 0, -5);
				avatarGO.transform.FindChild("bg").gameObject.SetActive(true);
				avatarGO.transform.FindChild("bg").GetComponent<UITexture>().mainTexture = playerAvatarBG;
				avatarGO.transform.FindChild("bg").GetComponent<UITexture>().transform.localScale = target_scale;
				avatarGO.transform.FindChild("avatar").GetComponent<UITexture>().transform.localScale = target_scale * 0.8f;
				// The bg and picture take negative z offsets, with the picture further forward, so
				// they draw in front of the head in that order.
				avatarGO.transform.FindChild("bg").localPosition = new Vector3(0, 0, -2);
				avatarGO.transform.FindChild("avatar").localPosition = new Vector3(0, 0, -3);
			} else {
				Transform avatarTransform = lemurHead.transform.FindChild("PlayerAvatar");
				if(avatarTransform != null) {
					avatarTransform.FindChild("avatar").GetComponent<UITexture>().mainTexture = playerAvatar;
				}
			}
		}
	}

	/// <summary>
	/// Plays a level from outside the map. If that level's island is already zoomed in with level
	/// select open, it clicks the level's button there; the index is the level's position in its
	/// pack, so with packs of 10, level 23 gives (23 - 1) % 10 = 2. Otherwise it closes level
	/// select, flags a restart and forces toLevel on the island, which waits until the window and
	/// the zoom are done.
	/// </summary>
	public void startAnimationPlayLevel(int numberLevel) {
		int numberIsland = Common.levelToIsland(numberLevel);
		// Check if we need to switch islands or just play the current leve
		if(selectedIslandButton == chapterBtn[numberIsland - 1] && WinLevelSelect.runtime != null) {
			int indexLevel = (numberLevel - 1) % OverallConsts.CountLevelsInPack;
			BaseButton btn = WinLevelSelect.runtime.LevelsButtons[indexLevel].btn;
			WinLevelSelect.runtime.btnLvlClick(btn);
		} else {
			if(WinLevelSelect.runtime != null) {
				WinLevelSelect.runtime.btnZoomClick(null);
			}
			GlobalDataKeeper.fromRestart = true;
			// levels is indexed from zero, while level numbers start at 1.
			GlobalDataKeeper.runtime.lastPlayedLevel = GlobalDataKeeper.runtime.levels[numberLevel - 1];
			BaseButton btn = chapterBtn[numberIsland - 1];

			StartCoroutine(toLevel(btn, true));
		}
	}

	/// <summary>
	/// Instantiates the PlayerAvatar prefab under parent at unit scale and the origin, with bg
	/// hidden and the picture set to pixel-perfect size. Callers position the avatar and show bg
	/// themselves.
	/// </summary>
	public GameObject createPlayerAvatarGO(Transform parent, Texture playerAvatar) {
		GameObject ret = Instantiate(Resources.Load("Prefabs/Interface/PlayerAvatar")) as GameObject;
		ret.name = "PlayerAvatar";
		ret.transform.parent = parent;
		ret.transform.localScale = Vector3.one;
		ret.transform.localPosition = Vector3.zero;
		ret.transform.FindChild("bg").gameObject.SetActive(false);
		var avImg = ret.transform.FindChild("avatar").GetComponent<UITexture>();
		avImg.mainTexture = playerAvatar;
		avImg.MakePixelPerfect();
		return ret;
	}

	/// <summary>
	/// Adds a one-shot UICenterOnChild that scrolls the panel to the button. With simulateClick the
	/// spring of 8 gives a visible glide, and onFinished then opens that island. Otherwise the
	/// spring of 100 snaps almost at once, which is what the per-frame zoom callback needs.
	/// </summary>
	private void centerOnIslandButton(GameObject btn, bool simulateClick = false) {
		var centerOnChild = btn.AddComponent<UICenterOnChild>();
		centerOnChild.oneShot = true;
		if(simulateClick) {
			centerOnChild.springStrength = 8f;
		} else {
			centerOnChild.springStrength = 100f;
		}
		if(simulateClick) {
			centerOnChild.onFinished = onCenterOnIslandButtonFinished;
		}
		centerOnChild.inited = true;
	}

	/// <summary>
	/// Runs after the slow centering; force is false, so nothing happens if level select is open or
	/// the zoom is still running.
	/// </summary>
	void onCenterOnIslandButtonFinished() {
		int curLevel = PlayerPrefs.GetInt("lemur_head_Island_onLevel", 1);
		int curChapter = Common.levelToIsland(curLevel);

		StartCoroutine(toLevel(chapterBtn[curChapter - 1], false));
	}

	/// <summary>
	/// toLevel is started without force, so the click is ignored while level select is open or the
	/// zoom is running.
	/// </summary>
	void btnIslandClick(BaseButton btn) {
		StartCoroutine(toLevel(btn));
	}

	/// <summary>
	/// With force it polls every 0.1 seconds until level select is closed and the zoom tween has
	/// stopped; without force it returns at once. It then walks the marker to the island named by
	/// the button's last two characters, so a name ending in "03" gives island 3. Finally it
	/// records the button, saves the clip range and starts the zoom from 1 to 1.5 with both
	/// callbacks.
	/// </summary>
	IEnumerator toLevel(BaseButton btn, bool force = false) {
		while(WinLevelSelect.runtime != null || tweenScale.enabled) {
			if(force) {
				yield return new WaitForSeconds(0.1f);
			} else {
				yield break;
			}
		}

		yield return StartCoroutine(goAvatar(Int32.Parse(btn.name.Substring(btn.name.Length - 2, 2))));
		// Int32.Parse throws if the last two characters are not digits, so island button names
		// must keep that suffix.
		GlobalDataKeeper.selectedIsland = Int32.Parse(btn.name.Substring(btn.name.Length - 2, 2));
		selectedIslandButton = btn;
		originalClipRange = dragPanel.panel.clipRange;
		tweenScale.from = Vector3.one;
		tweenScale.to = Vector3.one * 1.5f;
		// Reset before enabling so the tween restarts from its from value.
		tweenScale.Reset();
		tweenScale.enabled = true;
		tweenScale.onUpdate = OnTweenScaleUpdate;
		tweenScale.onFinished = OnTweenScaleFinished;
	}

	/// <summary>
	/// Divides the saved clip size by the tween scale so the visible area shrinks as the content
	/// grows; at scale 1.5 a clip 900 wide becomes 600. The center comes from the live clip range
	/// so scrolling is kept, and the view is then re-centered on the selected island.
	/// </summary>
	private void OnTweenScaleUpdate(TweenScale tween) {
		Vector4 clipRange = originalClipRange;
		clipRange.z /= tween.scale.x;
		clipRange.w /= tween.scale.y;
		clipRange.x = dragPanel.panel.clipRange.x;
		clipRange.y = dragPanel.panel.clipRange.y;
		dragPanel.panel.clipRange = clipRange;
		centerOnIslandButton(selectedIslandButton.gameObject);
	}

	/// <summary>
	/// Clearing onFinished keeps the tween from reopening level select when it runs again.
	/// </summary>
	private void OnTweenScaleFinished(UITweener tween) {
		MenuController.runtime.OpenWindow(MenuController.Window.winLevelSelect, true, false);
		tween.onFinished = null;
	}

	/// <summary>
	/// Called when level select closes. It runs the zoom back from 1.5 to 1 with the same clip
	/// update and no finish callback, still based on the clip range that toLevel saved.
	/// </summary>
	public void onLevelSelectClose() {
		tweenScale.to = Vector3.one;
		tweenScale.from = Vector3.one * 1.5f;
		tweenScale.Reset();
		tweenScale.enabled = true;
		tweenScale.onUpdate = OnTweenScaleUpdate;
		tweenScale.onFinished = null;
	}

	/// <summary>
	/// Clears friend avatars on every island, then, if isLocate, places each friend by their
	/// current level and clamps the result to the last island. Example with packs of 10 and 50
	/// levels: level 19 gives (19 + 1) / 10 = 2, and level 49 gives 5, which is clamped to 4.
	/// </summary>
	public void locateFriendsAvatars(bool isLocate) {
		foreach(var item in chapterBtn) {
			BtnIsland current = item.GetComponent<BtnIsland>();
			current.friendsAvatars.deleteAll();
		}
		if(isLocate) {
			if(AvatarsStorage.Instance.friends.Count < 1) {
				return;
			}
			foreach(var item in AvatarsStorage.Instance.friends) {
				int islandIndex = (item.currentLevel + 1) / OverallConsts.CountLevelsInPack;
				int maxCountIslands = OverallConsts.CountLevels / OverallConsts.CountLevelsInPack;
				if(islandIndex >= maxCountIslands) {
					islandIndex = maxCountIslands - 1;
				}
				chapterBtn[islandIndex].GetComponent<BtnIsland>().friendsAvatars.add(item.avatar);
			}
		}
	}

	/// <summary>
	/// Does nothing while the bank window is open. The buttons are told apart by object name; the
	/// energy button opens the out-of-energy window only when energy is below 5.
	/// </summary>
	void btnAddClick(BaseButton btn) {
		if(WinVCBank.runtime != null) {
			return;
		}

		switch(btn.name) {
		case "btnAdd_banan":
			WinVCBank.bankType = WinVCBank.BankType.bananas;
			MenuController.runtime.OpenWindow(MenuController.Window.WinVCBank, true, false);
			break;

		case "btnAdd_energy":
			if(GlobalDataKeeper.runtime.energy < 5) {
				WinOutOf.outOfType = WinOutOf.OutOfType.energy;
				MenuController.runtime.OpenWindow(MenuController.Window.WinOutOf, true, false);
			}
			break;

		case "btnAdd_pearls":
			WinVCBank.bankType = WinVCBank.BankType.gems;
			MenuController.runtime.OpenWindow(MenuController.Window.WinVCBank, true, false);
			break;
		}
	}

	/// <summary>
	/// Callback for the exit dialog; the app quits only on a positive answer.
	/// </summary>
	void handlerQuit(bool res) {
		if(res) {
			Application.Quit();
		}
	}

	void Update() {
		// Handle pressing Android hard back button
		if(Input.GetKeyDown(KeyCode.Escape) &&
			MenuController.runtime.openedWindows.Peek() == transform) {
			// The dialog opens only while this window is on top of the opened-window stack.
			DialogManager.Instance.ShowSelectDialog("Are you sure you wont to exit?", handlerQuit);
		}

		// The currency labels are rewritten from the global data every frame.
		lbl_score.text = GlobalDataKeeper.runtime.bananas.ToString();
		lbl_energy.text = GlobalDataKeeper.runtime.energy.ToString();
		lbl_gems.text = GlobalDataKeeper.runtime.gems.ToString();

		// Update buttons depend on current top window
		bool checker = false; // Check if something changed to do btnsPanel.refresh()
		// Each button is toggled only when its state differs, and checker records any change so
		// the panel is refreshed once at the end. Goals also stays visible over level select,
		// Facebook also needs isShowFBButton, and the offer wall button may be absent.
		bool show_btns = MenuController.runtime.isPeek(this);
		if(btnSettings.activeSelf != show_btns) {
			btnSettings.SetActive(show_btns);
			checker = true;
		}
		show_btns = MenuController.runtime.isPeek(this) || MenuController.runtime.isPeek(WinLevelSelect.runtime);
		if(btnGoals.activeSelf != show_btns) {
			btnGoals.SetActive(show_btns);
			checker = true;
		}
		show_btns = MenuController.runtime.isPeek(this) && isShowFBButton;
		if(btnFaceBook.activeSelf != show_btns) {
			btnFaceBook.SetActive(show_btns);
			checker = true;
		}
		show_btns = MenuController.runtime.isPeek(this);
		if(btnOfferWall != null && btnOfferWall.activeSelf != show_btns) {
			btnOfferWall.SetActive(show_btns);
			checker = true;
		}

		// Below 5 energy the countdown is shown. If the last gain time is not set yet, the method
		// returns here and skips the Facebook check and the panel refresh for this frame.
		if(GlobalDataKeeper.runtime.energy < 5) {
			if(!GlobalDataKeeper.runtime.lastEnergyGainInit) {
				return;
			}
			if(!lbl_energyTimer.transform.parent.gameObject.activeSelf) {
				lbl_energyTimer.transform.parent.gameObject.SetActive(true);
			}
			// The time left is the recharge interval minus the time since the last gain; only its
			// hour, minute and second parts are used.
			int minLeft = GlobalDataKeeper.runtime.time_energyRecharge.Subtract(DateTime.Now.Subtract(GlobalDataKeeper.runtime.time_lastEnergyGain)).Minutes;
			int secLeft = GlobalDataKeeper.runtime.time_energyRecharge.Subtract(DateTime.Now.Subtract(GlobalDataKeeper.runtime.time_lastEnergyGain)).Seconds;
			int hoursLeft = GlobalDataKeeper.runtime.time_energyRecharge.Subtract(DateTime.Now.Subtract(GlobalDataKeeper.runtime.time_lastEnergyGain)).Hours;
			// An exact whole hour left, such as 1:00:00, shows as 60:00 instead of 00:00.
			if(minLeft == 0 && secLeft == 0 && hoursLeft != 0) {
				minLeft = 60;
			}
			// Adds one hour for each missing unit beyond the one now recharging. With 2 energy and
			// 10:30 left, 5 - 2 - 1 = 2, giving 630 + 2 * 3600 = 7830 seconds.
			LocalNotificationHandler.setSecondLastEnergyGain(minLeft * 60 + secLeft + (5 - GlobalDataKeeper.runtime.energy - 1) * 60 * 60);
			string timeLeft = minLeft.ToString("D2") + ":" + secLeft.ToString("D2") + " left";
			lbl_energyTimer.text = timeLeft;
		} else if(lbl_energyTimer.transform.parent.gameObject.activeSelf) { // Else if energy is full
			lbl_energyTimer.transform.parent.gameObject.SetActive(false);
		}

		// Hides the Facebook button once the stored bonus is 0 or the player is signed in; a
		// missing key reads as 40 and keeps the button shown.
		if(btnFaceBook.activeSelf) {
			int firstGemsFacebookBonus = PlayerPrefs.GetInt("firstGemsFacebookBonus", 40);
			if(firstGemsFacebookBonus == 0 || GlobalDataKeeper.runtime.isSignedIn) {
				disableFacebookButton();
			}
		}

		if(checker) {
			btnsPanel.Refresh();
		}
	}

	/// <summary>
	/// The top panel was reparented in Start, so it is destroyed here explicitly. Clearing runtime
	/// stops the static callbacks from reaching this object.
	/// </summary>
	void OnDestroy() {
		if(topPanel != null) {
			Destroy(topPanel);
		}
		runtime = null;
	}

	void btnGoalsClick(BaseButton btn) {
		UnityEngine.Debug.Log("btnGoalsClick");
		if(WinFeaturedGoals.runtime == null) {
			MenuController.runtime.OpenWindow(MenuController.Window.WinFeaturedGoals, true, false);
		}
	}

	void btnSettingsClick(BaseButton btn) {
		MenuController.runtime.OpenWindow(MenuController.Window.winSettings, true, false);
	}

	void btnOfferWallClick(BaseButton btn) {
		Singleton<com.daltarix.madagascar.tapjoy.TapjoyHandler>.Instance.showOfferWall();
	}

	/// <summary>
	/// Signs in or out depending on the current state.
	/// </summary>
	void btnFacebookClick(BaseButton btn) {
		if(GlobalDataKeeper.runtime.isSignedIn) {
			Singleton<FacebookHandler>.Instance.tryLogout();
		} else {
			Singleton<FacebookHandler>.Instance.tryLogin();
		}
	}

	void OnGUI() {
	}

	/// <summary>
	/// Calls to this method are compiled only when the DEVELOPMENT symbol is defined.
	/// </summary>
	[Conditional("DEVELOPMENT")]
	void showDebugButtons() {
		if(GUILayout.Button("toggle dbg gui", GUILayout.Height(Screen.height * 0.9f / 20))) {
			showGUI = !showGUI;
		}

		if(showGUI) {
			int ratio = 40;
			int lblFontSize = (int)(Screen.height * 0.9f / ratio);
			int btnHeight = lblFontSize * 2;

			// These hold the skin's font values from before the changes below.
			int tmpFontSize = GUI.skin.button.fontSize;
			FontStyle tmpFontStyle = GUI.skin.button.fontStyle;

			GUI.skin.button.fontSize = lblFontSize;
			GUI.skin.button.fontStyle = FontStyle.Bold;

			// The key's presence, not its value, selects the release server; each press toggles
			// it.
			string switchString = PlayerPrefs.HasKey("ReleaseLevelServer") ? "Release" : "Development";
			if(GUILayout.Button("Switch Level Server: " + switchString, GUILayout.Height(btnHeight))) {
				if(PlayerPrefs.HasKey("ReleaseLevelServer")) {
					PlayerPrefs.DeleteKey("ReleaseLevelServer");
				} else {
					PlayerPrefs.SetInt("ReleaseLevelServer", 1);
				}
				GlobalDataKeeper.runtime.Save();
			}

			string switchForceKey = PlayerPrefs.HasKey("ForceKey") ? "Enable Force key = 4" : "Disable Force Key";
			if(GUILayout.Button(switchForceKey, GUILayout.Height(btnHeight))) {
				if(PlayerPrefs.HasKey("ForceKey")) {
					PlayerPrefs.DeleteKey("ForceKey");
				} else {
					PlayerPrefs.SetInt("ForceKey", 1);
				}
				GlobalDataKeeper.runtime.Save();
			}

			// Sets the level to play to the last level, then reloads the scene.
			if(GUILayout.Button("Open all levels", GUILayout.Height(btnHeight))) {
				PlayerPrefs.SetInt("RateItShower", 0);
				GlobalDataKeeper.runtime.levelToPlay = GlobalDataKeeper.runtime.levels[OverallConsts.CountLevels - 1];
				GlobalDataKeeper.runtime.Save();
				GlobalDataKeeper.runtime.loadLevel(Application.loadedLevelName, true);
			}

			// Wipes the prefs, zeroes stars and resets progress to the first level, then reloads
			// the data and the scene.
			if(GUILayout.Button("Clear saves", GUILayout.Height(btnHeight))) {
				PlayerPrefs.DeleteAll();
				PlayerPrefs.Save();
				GlobalDataKeeper.runtime.levels.ForEach(a => a.gainedStars = 0);
				GlobalDataKeeper.runtime.levels.RemoveRange(1, GlobalDataKeeper.runtime.levels.Count - 2);
				GlobalDataKeeper.runtime.levelToPlay = GlobalDataKeeper.runtime.levels[0];
				GlobalDataKeeper.runtime.lastPlayedLevel = GlobalDataKeeper.runtime.levels[0];
				GlobalDataKeeper.runtime.availableKeys = 0;
				GlobalDataKeeper.runtime.Save();
				GlobalDataKeeper.runtime.gems = 0;
				GlobalDataKeeper.runtime.bananas = 0;
				WinFeaturedGoals.clearSave();
				PlayerPrefs.DeleteAll();
				PlayerPrefs.Save();
				// Reload data
				GlobalDataKeeper.runtime.Load();
				GlobalDataKeeper.runtime.loadLevel(Application.loadedLevelName, true);
			}

			if(GUILayout.Button("add bananas", GUILayout.Height(btnHeight))) {
				GlobalDataKeeper.runtime.bananas += 10000;
			}

			if(GUILayout.Button("add pearls", GUILayout.Height(btnHeight))) {
				GlobalDataKeeper.runtime.gems += 100;
			}
		}
	}

	/// <summary>
	/// Runs the same Facebook button check as Update each time the window is enabled.
	/// </summary>
	void OnEnable() {
		int firstGemsFacebookBonus = PlayerPrefs.GetInt("firstGemsFacebookBonus", 40);
		if(firstGemsFacebookBonus == 0 || GlobalDataKeeper.runtime.isSignedIn) {
			disableFacebookButton();
		}
	}

	public void disableFacebookButton() {
		isShowFBButton = false;
		btnFaceBook.SetActive(false);
	}

	/// <summary>
	/// Set by a tap on the marker during goAvatar and reset when the walk ends.
	/// </summary>
	bool clicked = false;
	public void clickingTouchDispatch() {
		clicked = true;
	}

	/// <summary>
	/// Called when the player's avatar download completes. It redraws the avatar on the marker's
	/// saved island only when the marker is hidden or absent; while the marker is walking, goAvatar
	/// refreshes it itself.
	/// </summary>
	public static void OnComplitedAvatarDownload() {
		if(runtime != null) {
			if(runtime.LemurHead != null && !runtime.LemurHead.activeSelf || runtime.LemurHead == null) {
				int curLevel = PlayerPrefs.GetInt("lemur_head_Island_onLevel", 1);
				int curChapter = Common.levelToIsland(curLevel);
				runtime.handlePlayerAvatarOnIslandButton(curChapter);
			}
		}
	}

	/// <summary>
	/// Friend avatars go to level select if it is open, otherwise to the map's islands.
	/// </summary>
	public static void OnComplitedFriendsDownload() {
		if(runtime != null) {
			if(WinLevelSelect.runtime == null) {
				runtime.locateFriendsAvatars(true);
			} else {
				WinLevelSelect.runtime.locateFriendsAvatars(true);
			}
		}
	}

	/// <summary>
	/// Redraws the marker's island, which falls back to the default sprite when signed out, and
	/// clears friend avatars from every island.
	/// </summary>
	public static void disableFacebookAvatars() {
		if(runtime != null) {
			int curLevel = PlayerPrefs.GetInt("lemur_head_Island_onLevel", 1);
			int curChapter = Common.levelToIsland(curLevel);
			runtime.handlePlayerAvatarOnIslandButton(curChapter);
			runtime.locateFriendsAvatars(false);
		}
	}
}
