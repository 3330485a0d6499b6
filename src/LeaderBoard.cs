/*
 * Builds a horizontal row of leaderboard slots for the selected level when the object wakes. Awake
 * chooses between friends' scores from LeaderboardStorage and the level's built-in score board.
 * Both paths create each slot through addAvatar, which appends it to _avatars so the caller fills
 * the last entry. The player's slot gets a yellow score and, when WinMap has a player avatar, that
 * avatar object placed over the slot's hidden picture.
 */
using System.Collections.Generic;
using UnityEngine;

public class LeaderBoard : MonoBehaviour
{						
	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
	{						
		// Storage is keyed by level num - 1. Friends are shown when storage holds two or more
		// users, or exactly one user and the player has a nonzero high score; otherwise the
		// built-in board is used.
		if ((LeaderboardStorage.Instance.getFirstUserOnLevel(GlobalDataKeeper.runtime.selectedLevel.num - 1).Count == 1 
			&& GlobalDataKeeper.runtime.selectedLevel.playerHighScore != 0) 
			|| LeaderboardStorage.Instance.getFirstUserOnLevel(GlobalDataKeeper.runtime.selectedLevel.num - 1).Count > 1)	
		{
			showFriends();	
		}
		else
		{
			showNPC();	
		}
	}
	
	/// <summary>
	/// Shows the NPC.
	/// </summary>
	private void showNPC()
	{
		// Always five slots, so the level's scoreBoard must hold at least five entries; the entry
		// whose name equals the player's is highlighted.
		for (int i = 0; i < 5; i++)
		{
			addAvatar();
			LeaderBoard_Avatar avatar = _avatars[_avatars.Count - 1];
			avatar.score.text = GlobalDataKeeper.runtime.selectedLevel.scoreBoard[i].score.ToString();
			if (GlobalDataKeeper.runtime.selectedLevel.scoreBoard[i].playerName == GlobalDataKeeper.runtime.playerName)
			{
				avatar.score.color = Color.yellow;
				if (WinMap.runtime.playerAvatar != null)
				{
					avatar.picture.spriteName = "icon-user";
					avatar.picture.MakePixelPerfect();
					GameObject go = WinMap.runtime.createPlayerAvatarGO(avatar.transform, WinMap.runtime.playerAvatar);
					go.transform.FindChild("bg").gameObject.SetActive(true);
					go.transform.localPosition = avatar.picture.transform.localPosition;
					go.transform.localScale = Vector3.one;
					go.transform.FindChild("bg").transform.localScale = avatar.picture.transform.localScale;
					go.transform.FindChild("avatar").transform.localScale = avatar.picture.transform.localScale * 0.9F;
					avatar.picture.gameObject.SetActive(false);
				}
				else
				{
					avatar.picture.spriteName = "icon5"; 
					avatar.picture.MakePixelPerfect();
				}
			}
			else
			{
				// Other entries get an icon and a name rotated by level number: for level 3, slot
				// 0 uses icon4 and _npcNames[3], and slot 1 uses icon1 and _npcNames[4].
				avatar.picture.spriteName = "icon" + (1 + (i + GlobalDataKeeper.runtime.selectedLevel.num) % 4);
				avatar.nameLabel.text = _npcNames[(i + GlobalDataKeeper.runtime.selectedLevel.num) % _npcNames.Length];
				avatar.nameLabel.color = Color.white;
				avatar.picture.MakePixelPerfect();
			}
		}
	}
	
	/// <summary>
	/// Shows the friends.
	/// </summary>
	private void showFriends()
	{
		// Works on a copy of the stored dictionary, since friends are removed from it as they are
		// placed.
		Dictionary<UserInformation, int> scoreBeforeLvl = new Dictionary<UserInformation,int>(
			LeaderboardStorage.Instance.getFirstUserOnLevel(GlobalDataKeeper.runtime.selectedLevel.num - 1));
		int myScore = GlobalDataKeeper.runtime.selectedLevel.playerHighScore;
		int i = 0;
		// At most ten slots. Each pass shows either the remaining friend with the highest score
		// or, when the player's score beats it, the player; myScore then becomes -1 so the player
		// is placed once and that friend moves to the next slot.
		for (; i < 10 && scoreBeforeLvl.Count > 0; i++)
		{
			addAvatar();
			LeaderBoard_Avatar avatar = _avatars[_avatars.Count - 1];
			int score = 0;
			UserInformation user = new UserInformation();
			foreach (KeyValuePair<UserInformation, int> pair in scoreBeforeLvl)
			{
				// Only a strictly higher value replaces the running maximum, so on a tie the entry
				// enumerated first wins.
				if (score < pair.Value)
				{
					score = pair.Value;
					user = pair.Key;
				}
			}
			if (myScore > score)
			{
				avatar.score.color = Color.yellow;
				avatar.score.text = myScore.ToString();
				if (WinMap.runtime.playerAvatar != null)
				{
					avatar.picture.spriteName = "icon-user";
					avatar.picture.MakePixelPerfect();
					GameObject go = WinMap.runtime.createPlayerAvatarGO(avatar.transform, WinMap.runtime.playerAvatar);
					go.transform.FindChild("bg").gameObject.SetActive(true);
					go.transform.localPosition = avatar.picture.transform.localPosition;
					go.transform.localScale = Vector3.one;
					go.transform.FindChild("bg").transform.localScale = avatar.picture.transform.localScale;
					go.transform.FindChild("avatar").transform.localScale = avatar.picture.transform.localScale * 0.9F;
					avatar.picture.gameObject.SetActive(false);
				}
				myScore = -1;
			}
			else
			{
				int spaceIndex = user.name.IndexOf(' ');
				// Only the text before the first space is shown: "first last" becomes "first".
				avatar.nameLabel.text = spaceIndex >= 0 ? user.name.Remove(spaceIndex) : user.name;
				avatar.nameLabel.color = Color.white;
				avatar.score.text = score.ToString();
				avatar.picture.color = Color.white;
				avatar.picture.spriteName = "icon-user";
				avatar.picture.MakePixelPerfect();
				GameObject friendAvatarObject = WinMap.runtime.createPlayerAvatarGO(avatar.transform, user.avatar);
				friendAvatarObject.transform.FindChild("bg").gameObject.SetActive(true);
				friendAvatarObject.transform.localPosition = avatar.picture.transform.localPosition;
				friendAvatarObject.transform.localScale = Vector3.one;
				friendAvatarObject.transform.FindChild("bg").transform.localScale = avatar.picture.transform.localScale;
				friendAvatarObject.transform.FindChild("avatar").transform.localScale = avatar.picture.transform.localScale * 0.9F;
				avatar.picture.gameObject.SetActive(false);
				scoreBeforeLvl.Remove(user);
			}
		}
		// If friends ran out before ten slots and the player was never placed, the player's score
		// goes into one extra slot at the end; a zero high score is not shown.
		if (myScore > 0 && i != 10)
		{
			addAvatar();
			LeaderBoard_Avatar avatar = _avatars[_avatars.Count - 1];
			avatar.score.color = Color.yellow;
			avatar.score.text = myScore.ToString();
			if (WinMap.runtime.playerAvatar != null)
			{
				avatar.picture.spriteName = "icon-user";
				avatar.picture.MakePixelPerfect();
				GameObject go = WinMap.runtime.createPlayerAvatarGO(avatar.transform, WinMap.runtime.playerAvatar);
				go.transform.FindChild("bg").gameObject.SetActive(true);
				go.transform.localPosition = avatar.picture.transform.localPosition;
				go.transform.localScale = Vector3.one;
				go.transform.FindChild("bg").transform.localScale = avatar.picture.transform.localScale;
				go.transform.FindChild("avatar").transform.localScale = avatar.picture.transform.localScale * 0.9F;
				avatar.picture.gameObject.SetActive(false);
			}
		}		
	}
	
	private void addAvatar()
	{
		// Local position and scale are read back before reparenting and restored after it, because
		// assigning parent keeps the world transform and would change the local values.
		GameObject avatarObject = (GameObject)Instantiate(prefabAvatar, prefabAvatar.transform.localPosition, prefabAvatar.transform.localRotation);
		Vector3 position = new Vector3(avatarObject.transform.localPosition.x, avatarObject.transform.localPosition.y, avatarObject.transform.localPosition.z);
		Vector3 scale = new Vector3(avatarObject.transform.localScale.x, avatarObject.transform.localScale.y, avatarObject.transform.localScale.z);
		avatarObject.transform.parent = ojParentAvatars.transform;
		avatarObject.transform.localPosition = position;
		avatarObject.transform.localScale = scale;
		// Each slot is shifted right by 150 units per slot already created: the third slot (Count
		// 2) moves 300 units.
		avatarObject.transform.localPosition += new Vector3(_distanceBetween, 0f, 0f) * _avatars.Count;		
		_avatars.Add(avatarObject.GetComponent<LeaderBoard_Avatar>());
	}
	
	/// <summary>
	/// Slots in creation order; callers read the last element right after addAvatar.
	/// </summary>
	private List<LeaderBoard_Avatar> _avatars = new List<LeaderBoard_Avatar>();
	
	private string[] _npcNames = new string[7] {"Paul", "Marie", "John", "Andrew", "Emily", "Anna", "Tyler"};
		
	const float _distanceBetween = 150f;
	
	public GameObject ojParentAvatars;
	public GameObject prefabAvatar;
}
