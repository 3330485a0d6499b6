/*
 * Sets up a level button on the map. Its number comes from the object name. Past the level to
 * play, it is disabled and its label and star are hidden. Otherwise it shows a "stars" sprite for
 * its gained stars.
 */
using UnityEngine;

/// <summary>
/// Класс - кнопка на карте для выбора уровня
/// </summary>
public class btnLevel : MonoBehaviour
{
	[SerializeField]
	public BaseButton btn;

	[SerializeField] 
	private UILabel lable;
	[SerializeField]
	private UISprite star;

	public FriendsAvatarInLevelPack friendsAvatars;
	
	[HideInInspector]
	public int lvlNum = -1;
	
	public void CheckLevelStatus()
	{
		// Drops the first seven characters of the name and parses the rest as the level number.
		lvlNum = int.Parse(gameObject.name.Remove(0, 7));
		
		if (lvlNum > GlobalDataKeeper.runtime.levelToPlay.num)
		{
			btn.enabled = false;
			lable.gameObject.SetActive(false);
			star.gameObject.SetActive(false);
		}
		else
		{
			star.spriteName = "stars" + GlobalDataKeeper.runtime.levels[lvlNum - 1].gainedStars;
		}
	}

	public void SetLable(string str)
	{
		// Strips one leading zero, e.g. "07" becomes "7".
		if (str[0] == '0') str = str.Remove(0, 1);
		lable.text = str;
	}
}
