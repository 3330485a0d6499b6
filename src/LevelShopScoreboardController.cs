/*
 * Rebuilds the level shop's horizontal row of leaderboard avatars each time init runs. Old
 * children are cleared and the scroll is reset, then a border goes in on the left, then the rows,
 * then a border on the right, each row placed by its index. Rows come either from friend scores,
 * with the player merged in by score, or from five fixed scoreboard entries with made-up names.
 * The swipe collider is enabled only when there are more than five rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelShopScoreboardController : MonoBehaviour
{
	public GameObject ojParentAvatars;
	public GameObject prefabAvatar;
	public GameObject prefabBorder;
	private BoxCollider _swipeCollider;
	/// <summary>
	/// Row components in left-to-right order; the count sets the x of the next row and of the right
	/// border.
	/// </summary>
	private List<LeaderBoard_Avatar> _avatars = new List<LeaderBoard_Avatar>();
	private Texture _avatar;
	private int _indexLevel;
	private int _myHightScore;
	/// <summary>
	/// Names for non-player scoreboard rows, picked by row index plus level.
	/// </summary>
	private string[] _npcNames = new string[]
	{
		"Paul",
		"Marie",
		"John",
		"Andrew",
		"Emily",
		"Anna",
		"Tyler"
	};
	
	public void init(int indexLevel)
	{
		// Takes the first BoxCollider among the children, inactive ones included, as the swipe
		// area.
		this._swipeCollider = base.gameObject.GetComponentsInChildren<BoxCollider>(true)[0];
		this._indexLevel = indexLevel;
		// Clears before adding, because addAvatar places each row from the current count of
		// _avatars.
		this.clearAvatars();
		this.scrollAvatarsToStart();
		this.addLeftBorder();
		this.addAvatars();
		// The right border uses the final row count, so it has to come after addAvatars.
		this.addRightBorder();
	}
	
	private void addAvatars()
	{
		this._myHightScore = GlobalDataKeeper.runtime.levels[this._indexLevel].playerHighScore;
		// Compares with null through Unity's operator, so a destroyed entry also counts as no
		// avatar.
		this._avatar = ((!(AvatarsStorage.Instance.me == null)) ? AvatarsStorage.Instance.me.avatar : null);
		int count = LeaderboardStorage.Instance.getFirstUserOnLevel(this._indexLevel).Count;
		// Friends are shown when there are at least two entries, or exactly one entry and the
		// player has a non-zero high score; otherwise the scoreboard is filled with made-up names.
		if ((count == 1 && this._myHightScore != 0) || count > 1)
		{
			this.showFriends();
		}
		else
		{
			this.showNPC();
		}
		// The made-up name view always adds five rows, so there only friend lists of six or more
		// rows can be swiped.
		this._swipeCollider.enabled = this._avatars.Count > 5;
	}
	
	private void showNPC()
	{
		// Reads scoreBoard[0] to [4], so the level's scoreboard needs at least five entries.
		for (int i = 0; i < 5; i++)
		{
			this.addAvatar();
			LeaderBoard_Avatar leaderBoard_Avatar = this._avatars[this._avatars.Count - 1];
			HighscoreEntry highscoreEntry = GlobalDataKeeper.runtime.levels[this._indexLevel].scoreBoard[i];
			int score = highscoreEntry.score;
			leaderBoard_Avatar.score.text = score.ToString();
			// The player's row keeps the prefab's name text and marks the score in yellow.
			if (highscoreEntry.playerName == GlobalDataKeeper.runtime.playerName)
			{
				leaderBoard_Avatar.score.color = Color.yellow;
				if (this._avatar != null)
				{
					leaderBoard_Avatar.picture.spriteName = "icon-user";
					leaderBoard_Avatar.picture.MakePixelPerfect();
					GameObject gameObject = this.createPlayerAvatarGO(leaderBoard_Avatar.transform, this._avatar);
					gameObject.transform.FindChild("bg").gameObject.SetActive(true);
					gameObject.transform.localPosition = leaderBoard_Avatar.picture.transform.localPosition;
					gameObject.transform.localScale = Vector3.one;
					gameObject.transform.FindChild("bg").transform.localScale = leaderBoard_Avatar.picture.transform.localScale;
					gameObject.transform.FindChild("avatar").transform.localScale = leaderBoard_Avatar.picture.transform.localScale * 0.9f;
					leaderBoard_Avatar.picture.gameObject.SetActive(false);
				}
				else
				{
					leaderBoard_Avatar.picture.spriteName = "icon5";
					leaderBoard_Avatar.picture.MakePixelPerfect();
				}
			}
			else
			{
				// Example: level index 2, row 0 gives (0+2+1)%4 = 3, so sprite "icon4", and name
				// index 3 % 7 = 3.
				leaderBoard_Avatar.picture.spriteName = "icon" + (1 + (i + this._indexLevel + 1) % 4);
				leaderBoard_Avatar.nameLabel.text = this._npcNames[(i + this._indexLevel + 1) % this._npcNames.Length];
				leaderBoard_Avatar.nameLabel.color = Color.white;
				leaderBoard_Avatar.picture.MakePixelPerfect();
			}
		}
	}
	
	private void showFriends()
	{
		// Works on a copy of the entries, so the removals below do not touch the storage's
		// dictionary.
		Dictionary<UserInformation, int> dictionary = new Dictionary<UserInformation, int>(LeaderboardStorage.Instance.getFirstUserOnLevel(this._indexLevel));
		int myScore = GlobalDataKeeper.runtime.levels[this._indexLevel].playerHighScore;
		int i;
		// Produces at most 10 rows, each with the highest remaining friend score or the player's
		// score.
		for (i = 0; i < 10; i++)
		{
			if (dictionary.Count <= 0)
			{
				break;
			}
			this.addAvatar();
			LeaderBoard_Avatar leaderBoard_Avatar = this._avatars[this._avatars.Count - 1];
			int bestScore = 0;
			UserInformation userInformation = new UserInformation();
			// Picks the highest value strictly above zero; on a tie, the entry met first in
			// enumeration wins.
			foreach (KeyValuePair<UserInformation, int> current in dictionary)
			{
				if (bestScore < current.Value)
				{
					bestScore = current.Value;
					userInformation = current.Key;
				}
			}
			// The player's row goes in ahead of the first friend whose score is lower. No friend
			// is removed in that pass, so that friend is placed in the next pass. Example: friends
			// 500 and 300, player 400 gives rows 500, player, 300.
			if (myScore > bestScore)
			{
				leaderBoard_Avatar.score.color = Color.yellow;
				leaderBoard_Avatar.score.text = myScore.ToString();
				if (this._avatar != null)
				{
					leaderBoard_Avatar.picture.spriteName = "icon-user";
					leaderBoard_Avatar.picture.MakePixelPerfect();
					GameObject gameObject = this.createPlayerAvatarGO(leaderBoard_Avatar.transform, this._avatar);
					gameObject.transform.FindChild("bg").gameObject.SetActive(true);
					gameObject.transform.localPosition = leaderBoard_Avatar.picture.transform.localPosition;
					gameObject.transform.localScale = Vector3.one;
					gameObject.transform.FindChild("bg").transform.localScale = leaderBoard_Avatar.picture.transform.localScale;
					gameObject.transform.FindChild("avatar").transform.localScale = leaderBoard_Avatar.picture.transform.localScale * 0.9f;
					leaderBoard_Avatar.picture.gameObject.SetActive(false);
				}
				// Setting the score to -1 stops the player from being placed a second time and
				// blocks the append after the loop.
				myScore = -1;
			}
			else
			{
				int spaceIndex = userInformation.name.IndexOf(' ');
				// Keeps only the text before the first space, so a name of "A B" shows as "A".
				leaderBoard_Avatar.nameLabel.text = (spaceIndex >= 0) ? userInformation.name.Remove(spaceIndex) : userInformation.name;
				leaderBoard_Avatar.nameLabel.color = Color.white;
				leaderBoard_Avatar.score.text = bestScore.ToString();
				leaderBoard_Avatar.picture.color = Color.white;
				leaderBoard_Avatar.picture.spriteName = "icon-user";
				leaderBoard_Avatar.picture.MakePixelPerfect();
				GameObject friendAvatarObject = this.createPlayerAvatarGO(leaderBoard_Avatar.transform, userInformation.avatar);
				friendAvatarObject.transform.FindChild("bg").gameObject.SetActive(true);
				friendAvatarObject.transform.localPosition = leaderBoard_Avatar.picture.transform.localPosition;
				friendAvatarObject.transform.localScale = Vector3.one;
				friendAvatarObject.transform.FindChild("bg").transform.localScale = leaderBoard_Avatar.picture.transform.localScale;
				friendAvatarObject.transform.FindChild("avatar").transform.localScale = leaderBoard_Avatar.picture.transform.localScale * 0.9f;
				leaderBoard_Avatar.picture.gameObject.SetActive(false);
				dictionary.Remove(userInformation);
			}
		}
		// Appends the player at the end only if they were not placed yet and the loop ended
		// because the friends ran out, not at the 10-row limit.
		if (myScore > 0 && i != 10)
		{
			this.addAvatar();
			LeaderBoard_Avatar leaderBoard_Avatar = this._avatars[this._avatars.Count - 1];
			leaderBoard_Avatar.score.color = Color.yellow;
			leaderBoard_Avatar.score.text = myScore.ToString();
			if (this._avatar != null)
			{
				leaderBoard_Avatar.picture.spriteName = "icon-user";
				leaderBoard_Avatar.picture.MakePixelPerfect();
				GameObject gameObject = this.createPlayerAvatarGO(leaderBoard_Avatar.transform, this._avatar);
				gameObject.transform.FindChild("bg").gameObject.SetActive(true);
				gameObject.transform.localPosition = leaderBoard_Avatar.picture.transform.localPosition;
				gameObject.transform.localScale = Vector3.one;
				gameObject.transform.FindChild("bg").transform.localScale = leaderBoard_Avatar.picture.transform.localScale;
				gameObject.transform.FindChild("avatar").transform.localScale = leaderBoard_Avatar.picture.transform.localScale * 0.9f;
				leaderBoard_Avatar.picture.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Creates the avatar prefab from Resources under the given parent and puts the texture on its
	/// "avatar" child. The "bg" child starts hidden, and each caller turns it on and matches the
	/// picture's position and scale.
	/// </summary>
	private GameObject createPlayerAvatarGO(Transform parent, Texture playerAvatar)
	{
		GameObject playerAvatarObject = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Interface/PlayerAvatar")) as GameObject;
		playerAvatarObject.name = "PlayerAvatar";
		playerAvatarObject.transform.parent = parent;
		playerAvatarObject.transform.localScale = Vector3.one;
		playerAvatarObject.transform.localPosition = Vector3.zero;
		playerAvatarObject.transform.FindChild("bg").gameObject.SetActive(false);
		UITexture avatarTexture = playerAvatarObject.transform.FindChild("avatar").GetComponent<UITexture>();
		avatarTexture.mainTexture = playerAvatar;
		avatarTexture.MakePixelPerfect();
		return playerAvatarObject;
	}
	
	private void addAvatar()
	{
		// Each row is scaled and spaced by LevelShopConsts. At ratio 1.7778 five rows land at x
		// -230, -115, 0, 115 and 230.
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(this.prefabAvatar, this.prefabAvatar.transform.localPosition, this.prefabAvatar.transform.localRotation);
		Vector3 localScale = new Vector3(LevelShopConsts.ScaleAvatar, LevelShopConsts.ScaleAvatar, 1f);
		gameObject.transform.parent = this.ojParentAvatars.transform;
		gameObject.transform.localScale = localScale;
		float x = LevelShopConsts.StartXPositionAvatar + LevelShopConsts.DistanceBetweenAvatar * this._avatars.Count;
		gameObject.transform.localPosition = new Vector3(x, 0f, 0f);
		this._avatars.Add(gameObject.GetComponent<LeaderBoard_Avatar>());
	}
	
	/// <summary>
	/// Destroy only takes effect at the end of the frame, so children are deactivated first to stop
	/// the old rows, borders included, from showing in the meantime.
	/// </summary>
	private void clearAvatars()
	{
		for (int i = 0; i < this.ojParentAvatars.transform.childCount; i++)
		{
			Transform child = this.ojParentAvatars.transform.GetChild(i);
			child.gameObject.SetActive(false);
			UnityEngine.Object.Destroy(child.gameObject);
		}
		this._avatars.Clear();
	}
	
	private void scrollAvatarsToStart()
	{
		// Puts the clip offset and the parent's x back to zero so the rebuilt row starts
		// unscrolled.
		this.ojParentAvatars.GetComponent<UIPanel>().clipRange = new Vector4(0f, this.ojParentAvatars.GetComponent<UIPanel>().clipRange.y, this.ojParentAvatars.GetComponent<UIPanel>().clipRange.z, this.ojParentAvatars.GetComponent<UIPanel>().clipRange.w);
		this.ojParentAvatars.transform.localPosition = new Vector3(0f, this.ojParentAvatars.transform.localPosition.y, this.ojParentAvatars.transform.localPosition.z);
	}
	
	private void addLeftBorder()
	{
		GameObject border = UnityEngine.Object.Instantiate(this.prefabBorder) as GameObject;
		border.transform.parent = this.ojParentAvatars.transform;
		border.transform.localScale = Vector3.zero;
		// Sits DistanceBorder (84) to the left of the first row's x.
		float x = -LevelShopConsts.DistanceBorder + LevelShopConsts.StartXPositionAvatar;
		border.transform.localPosition = new Vector3(x, 0f, 0f);
	}
	
	private void addRightBorder()
	{
		GameObject border = UnityEngine.Object.Instantiate(this.prefabBorder) as GameObject;
		border.transform.parent = this.ojParentAvatars.transform;
		border.transform.localScale = Vector3.zero;
		// Sits 84 to the right of the last row's x. With five rows at ratio 1.7778 that is 230 +
		// 84 = 314.
		float x = LevelShopConsts.DistanceBorder + LevelShopConsts.StartXPositionAvatar + LevelShopConsts.DistanceBetweenAvatar * (this._avatars.Count - 1);
		border.transform.localPosition = new Vector3(x, 0f, 0f);
	}
}
