/*
 * Shows the result window after a level is won or lost. The static setUp must run before the
 * window's Start, which reads the win flag, score and star count it stores. Start plays a sound,
 * awards bananas and energy, records stars, unlocks the next level and saves and uploads a new
 * high score. Update counts score and bananas up over animTime seconds, and the buttons reload the
 * current scene or load "interface".
 */
using UnityEngine;

public class WinWin : BaseWindow {
	const float animTime = 1.5F; 
	/// <summary>
	/// Kept static so setUp can fill it before the window exists.
	/// </summary>
	private static int _gainedStar = 1;

  	public UILabel lbl_score;
	public UILabel lbl_bananas;
	public UILabel lbl_highscore;
	public UILabel lbl_energy;

	public UISprite sprite_header;
	public UISprite sprite_lemur;
	public UISprite sprite_star1;
	public UISprite sprite_star2;
	public UISprite sprite_star3;

	public GameObject highscore;
	public GameObject newHighscore;
	public GameObject btnNext;

	private float timeSinceActivated;
	private int gainedBananas;

	private LevelInfo curLvl;

	private static bool _isLoose;
	private static int _score;

	public static void setUp(bool isWin, int score) {
		_isLoose = !isWin;
		_score = score;
		LevelInfo curLvl = GlobalDataKeeper.runtime.selectedLevel;
		_gainedStar = Common.getGainedStars(curLvl, score);
	}

	protected override void Start() {
		curLvl = GlobalDataKeeper.runtime.selectedLevel;
		if(!_isLoose) {
			// Compared with the stored high score before addPlayerHighscore below updates it, so
			// this and the new-high-score branch both see the old value.
			if(curLvl.playerHighScore < _score)
				SoundController.SoundPlay("new_high_score");
			else
				SoundController.SoundPlay("win");
		}
		else
			SoundController.SoundPlay("lose");

		base.Start();

		gainedBananas = 0;
		if(!_isLoose) {
			// stars is indexed from zero: two stars read stars[1].gainedBananas, so a win needs at
			// least one star. Max keeps the best star count reached.
			gainedBananas = curLvl.staticInfo.stars[_gainedStar - 1].gainedBananas;
			curLvl.gainedStars = Mathf.Max(curLvl.gainedStars, _gainedStar);
			GlobalDataKeeper.runtime.bananas += gainedBananas;
		}
		lbl_bananas.text = gainedBananas.ToString();
	
		// Shows the high score from before this result, since it is set before addPlayerHighscore
		// runs.
		lbl_highscore.text = curLvl.playerHighScore.ToString();

		// update level to play
		int nextLev = curLvl.num + 1;
		// Clamped so winning the last level still names an existing level: with ten levels,
		// nextLev 11 becomes 10, read as levels[9].
		nextLev = Mathf.Min(nextLev, OverallConsts.CountLevels);
		// The next level is unlocked only on a win that sets levelToPlay or moves it forward; a
		// loss also takes the else branch, so it logs "replay" as well as "lose".
		if((GlobalDataKeeper.runtime.levelToPlay == null || GlobalDataKeeper.runtime.levelToPlay.num < nextLev) && !_isLoose) {
			com.daltarix.madagascar.flurry.FlurryHandler.Instance.EventPlayedLevel("win");						
			GlobalDataKeeper.runtime.levelToPlay = GlobalDataKeeper.runtime.levels[nextLev - 1];
			GlobalDataKeeper.newLevelOpened = true;
		} else {
			com.daltarix.madagascar.flurry.FlurryHandler.Instance.EventPlayedLevel("replay");
		}

		if(_isLoose) {
			com.daltarix.madagascar.flurry.FlurryHandler.Instance.EventPlayedLevel("lose");
			sprite_star1.spriteName = "empty-star";
			sprite_star2.spriteName = "empty-star";
			sprite_star3.spriteName = "empty-star";
			// Removing the tweens keeps the empty stars from animating.
			Destroy(sprite_star1.GetComponent<TweenScale>());
			Destroy(sprite_star2.GetComponent<TweenScale>());
			Destroy(sprite_star3.GetComponent<TweenScale>());
			sprite_star1.MakePixelPerfect();
			sprite_star2.MakePixelPerfect();
			sprite_star3.MakePixelPerfect();

			sprite_header.spriteName = "header_lose";
			sprite_lemur.spriteName = "lose-lemur-head";

			newHighscore.SetActive(false);
			btnNext.SetActive(false);

		} else { 
			sprite_star1.spriteName = _gainedStar > 0 ? "star" : "empty-star";
			sprite_star2.spriteName = _gainedStar > 1 ? "star" : "empty-star";
			sprite_star3.spriteName = _gainedStar > 2 ? "star" : "empty-star";

			TweenScale t = sprite_star1.GetComponent<TweenScale>();
			t.method = _gainedStar > 0 ? UITweener.Method.BounceIn : UITweener.Method.EaseOut;
			t = sprite_star2.GetComponent<TweenScale>();
			t.method = _gainedStar > 1 ? UITweener.Method.BounceIn : UITweener.Method.EaseOut;
			t = sprite_star3.GetComponent<TweenScale>();
			t.method = _gainedStar > 2 ? UITweener.Method.BounceIn : UITweener.Method.EaseOut;

			sprite_header.spriteName = "header_won";
			sprite_lemur.spriteName = "win-lemur-head";

			if(curLvl.playerHighScore < _score) {
				highscore.SetActive(false);
				newHighscore.SetActive(true);
				SoundController.SoundPlay("new_high_score", false, true);
				GlobalDataKeeper.runtime.addPlayerHighscore(curLvl, _score);
				LeaderboardHandler.Instance.uploadMeScore();
			} else {
				highscore.SetActive(true);
				newHighscore.SetActive(false);
			}
			EnergyRewarder rewarder = new EnergyRewarder(curLvl.num);
			int energy = rewarder.getRewardEnergy(_gainedStar);
			GlobalDataKeeper.runtime.energy += energy;
			// Zero energy is shown as "-1".
			lbl_energy.text = (energy == 0) ? "-1" : energy.ToString();
			if (curLvl.num >= OverallConsts.CountLevels) {
				btnNext.SetActive(false);
			}
		}	
		timeSinceActivated = 0;
	}

	private void btnCloseClick(BaseButton btn) {
		MenuController.runtime.OpenWindow(MenuController.Window.WinBubbling, true, true);

		// levelToPlay must already be set. While it is one of levels 1 to 4 the current scene
		// reloads, after a win with selectedLevel moved to it (num - 1 turns its one-based num
		// into an index); otherwise the interface scene loads.
		int num = GlobalDataKeeper.runtime.levelToPlay.num;
		if(num < 5) {
			if(!_isLoose) {
				GlobalDataKeeper.runtime.selectedLevel = GlobalDataKeeper.runtime.levels[num - 1];			
			}			
			GlobalDataKeeper.runtime.loadLevel(Application.loadedLevelName);
		} else {
			GlobalDataKeeper.runtime.loadLevel("interface");
			Destroy(gameObject);
		}
	}
	
	private void btnNextClick(BaseButton btn) {
		int num = GlobalDataKeeper.runtime.levelToPlay.num;
		if(num < 5) {
			btnCloseClick(btn);
		} else {
			MenuController.runtime.OpenWindow(MenuController.Window.WinBubbling, true, true);
			gameObject.SetActive(false);
			GlobalDataKeeper.fromRestart = true;
			// num is one-based, so levels[num] is the level after the last played one: last played
			// 7 gives level 8.
			num = GlobalDataKeeper.runtime.lastPlayedLevel.num;
			GlobalDataKeeper.runtime.lastPlayedLevel = GlobalDataKeeper.runtime.levels[num];			
			GlobalDataKeeper.runtime.selectedLevel = GlobalDataKeeper.runtime.levels[num];			
			GlobalDataKeeper.runtime.loadLevel("interface");
		}
	}
	
	private void btnRestartClick(BaseButton btn) {
		MenuController.runtime.OpenWindow(MenuController.Window.WinBubbling, true, true);
		int num = GlobalDataKeeper.runtime.levelToPlay.num;
		// Unlike the other buttons this threshold includes level 5, which also reloads the current
		// scene.
		if(num <= 5) {
			GlobalDataKeeper.runtime.loadLevel(Application.loadedLevelName, true);
		} else {
			gameObject.SetActive(false);
			GlobalDataKeeper.fromRestart = true;
			// On the first level of a pack, such as 1, 11 or 21 with packs of ten, that level
			// number is saved under the lemur head key.
			if (GlobalDataKeeper.runtime.levelToPlay.num % OverallConsts.CountLevelsInPack == 1 )
				PlayerPrefs.SetInt("lemur_head_animation_showed_onLevel", GlobalDataKeeper.runtime.levelToPlay.num);
			GlobalDataKeeper.runtime.loadLevel("interface");
		}
	}

	private void Update() {
		if(timeSinceActivated <= animTime) {
			// Linear count-up: a score of 1000 at 0.75 of 1.5 seconds shows 500.
			lbl_score.text = (_score * timeSinceActivated / animTime).ToString("F0");
			lbl_bananas.text = (gainedBananas * timeSinceActivated / animTime).ToString("F0");
			timeSinceActivated += Time.deltaTime;
		} else if(timeSinceActivated != float.MaxValue) {
			lbl_score.text = _score.ToString();
			lbl_bananas.text = gainedBananas.ToString();
			// float.MaxValue marks the count-up finished, so the exact values are written once and
			// neither branch runs again.
			timeSinceActivated = float.MaxValue;
		}
		
		if(Input.GetKeyDown(KeyCode.Escape)) {
			// Escape closes the window only when it is on top of the openedWindows stack.
			if(MenuController.runtime.openedWindows.Peek() == transform) {
				btnCloseClick(null);
			}
		}
	}
}
