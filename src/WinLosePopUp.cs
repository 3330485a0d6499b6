/*
 * End-of-level result screen. setUpData stores the score and result. initContains plays a sound,
 * awards stars, bananas and energy on a win, unlocks the next level, logs an analytics event,
 * updates the high score, and sets sprites and count-up labels. close, repeat and next each leave
 * through a scene load.
 */
using UnityEngine;
using com.daltarix.madagascar.flurry;

public class WinLosePopUp : AbstractPopUp {
	public PopUpBaseButton btnNext;
	public PopUpBaseButton btnRepeat;
	public GameObject newHighscore;
	public WinLoseLabelAnimation animationScore;
	public WinLoseLabelAnimation animationBananas;
	public UISprite[] sprite_stars;
	public UILabel lbl_highscore;
	public UILabel lbl_energy;
	public UISprite sprite_header;
	public UISprite sprite_lemur;
	int _score;
	bool _isLoose;

	#region init
	public override void init()
	{
		init("WinLose", new AbstractPopUpButtonManager[] { 
			new WinLosePopUpButtonManager()
		});
	}
	#endregion

	#region process pop up data
	protected override void setUpData(PopUpShowEventArgs eventArgs) {
		PopUpWinLoseShowEventArgs args = eventArgs as PopUpWinLoseShowEventArgs;
		_score = args.score;
		_isLoose = !args.isWin;
		initContains ();
	}

	#endregion

	public void close() {
		GlobalDataKeeper.runtime.loadLevel(OverallConsts.SceneMap);
	}
	public void repeat() {
		// Levels up to 5 reload the current scene; later levels go back to the map with flags set
		// to the selected level.
		if(GlobalDataKeeper.runtime.levelToPlay.num <= 5) {
			GlobalDataKeeper.runtime.loadLevel(Application.loadedLevelName);
		}
		else {
			GlobalDataKeeper.haveToPlayLevel = true;
			GlobalDataKeeper.numToPlayLevel = GlobalDataKeeper.runtime.selectedLevel.num;
			GlobalDataKeeper.runtime.loadLevel(OverallConsts.SceneMap);
		}
	}

	public void next() {
		int num = GlobalDataKeeper.runtime.levelToPlay.num;
		// Below 5, the selected level becomes levels[num - 1] and the current scene reloads; from
		// 5 on, the map is loaded with the level after the selected one.
		if (num < 5) {
			GlobalDataKeeper.runtime.selectedLevel = GlobalDataKeeper.runtime.levels [num - 1];
			GlobalDataKeeper.runtime.loadLevel(Application.loadedLevelName);
		}
		else {
			GlobalDataKeeper.haveToPlayLevel = true;
			GlobalDataKeeper.numToPlayLevel = GlobalDataKeeper.runtime.selectedLevel.num + 1;
			GlobalDataKeeper.runtime.loadLevel(OverallConsts.SceneMap);
		}
	}

	void initContains() {
		LevelInfo level = GlobalDataKeeper.runtime.selectedLevel;

		if (_isLoose) {
			SoundController.SoundPlay("lose", false, false);
		} else {
			// Compared before addPlayerHighscore runs below, so a score above the old best picks
			// the high score sound.
			if(level.playerHighScore < _score)
				SoundController.SoundPlay("new_high_score", false, false);
			else
				SoundController.SoundPlay("win", false, false);
		}

		int count_stars = 0;
		int gainedBananas = 0;
		if (!_isLoose) {
			count_stars = Common.getGainedStars (level, _score);
			// A win must give at least one star, since the star count minus 1 indexes the reward
			// table.
			gainedBananas = level.staticInfo.stars [count_stars - 1].gainedBananas;
			// Stored stars only ever rise: 3 then 2 keeps 3.
			level.gainedStars = Mathf.Max (level.gainedStars, count_stars);
			GlobalDataKeeper.runtime.bananas += gainedBananas;
		}

		// FLURRY
		if (_isLoose) {
			FlurryHandler.Instance.EventPlayedLevel("lose");
		}
		else {
			int nextLevelNum = level.num + 1;
			nextLevelNum = Mathf.Min(nextLevelNum, OverallConsts.CountLevels);
			// Winning level 7 with levelToPlay at 7 moves it to level 8 and logs win. Winning
			// level 3 with levelToPlay at 8 logs replay. The cap keeps the last level from
			// pointing past the list.
			if(GlobalDataKeeper.runtime.levelToPlay == null || GlobalDataKeeper.runtime.levelToPlay.num < nextLevelNum) {
				FlurryHandler.Instance.EventPlayedLevel("win");
				GlobalDataKeeper.runtime.levelToPlay = GlobalDataKeeper.runtime.levels [nextLevelNum - 1];
			}
			else {
				FlurryHandler.Instance.EventPlayedLevel("replay");
			}
		}
		// END

		for (int i = 0; i < sprite_stars.Length; i++) {
			bool haveStar = i < count_stars;
			sprite_stars[i].spriteName = haveStar ? "WinLose-StarWin" : "WinLose-StarLose";
			sprite_stars[i].MakePixelPerfect();
			TweenScale tween = sprite_stars[i].GetComponent<TweenScale>();
			tween.method = haveStar ? UITweener.Method.EaseOut : UITweener.Method.BounceIn;
			// Star tweens play only on a win; on a loss every star shows the lose sprite.
			tween.enabled = !_isLoose;
			if(tween.enabled) {
				tween.Reset();
				tween.Play(true);
			}
		}

		if (_isLoose) {
			sprite_header.spriteName = "WinLose-LoseHeader";
			sprite_lemur.spriteName = "WinLose-LemurLose";
			newHighscore.SetActive(false);
			deactivationNextButton();
		} 
		else {
			sprite_header.spriteName = "WinLose-WinHeader";
			sprite_lemur.spriteName = "WinLose-LemurWin";
			// Uses the same pre-update comparison as the sound choice, so the sound and the badge
			// agree.
			if(level.playerHighScore < _score) {
				newHighscore.SetActive(true);
				GlobalDataKeeper.runtime.addPlayerHighscore(level, _score);
				LeaderboardHandler.Instance.uploadMeScore();
			}
			else {
				newHighscore.SetActive(false);
			}
			// The last level has no next level, so the next button is removed.
			if(level.num >= OverallConsts.CountLevels) {
				deactivationNextButton();
			}
			EnergyRewarder energyRewarder = new EnergyRewarder(level.num);
			int rewardEnergy = energyRewarder.getRewardEnergy(count_stars);
			GlobalDataKeeper.runtime.energy += rewardEnergy;
			lbl_energy.text = rewardEnergy == 0 ? "--" : rewardEnergy.ToString();
		}
		// On a loss both count-ups still run, with bananas counting to 0.
		animationBananas.start (gainedBananas, 2);
		animationScore.start (_score, 2);
		lbl_highscore.text = level.playerHighScore.ToString ();
	}

	private void deactivationNextButton() {
		// Hides next and centres repeat at x 0, keeping its y and z.
		btnNext.gameObject.SetActive(false);
		Vector3 pos = btnRepeat.transform.localPosition;
		btnRepeat.transform.localPosition = new Vector3(0, pos.y, pos.z);
	}
}
