/*
 * Shows one active star sprite for each star gained on the level and inactive sprites for the
 * rest, by array index; three gained stars on five sprites activates indices 0 to 2.
 */
using UnityEngine;

public class LevelShopStarsController : MonoBehaviour
{
	public UISprite[] _spritesStars;
	
	public void init(int indexLevel)
	{
		int gainedStars = GlobalDataKeeper.runtime.levels[indexLevel].gainedStars;
		for (int i = 0; i < this._spritesStars.Length; i++)
		{
			if (i < gainedStars)
			{
				this._spritesStars[i].spriteName = "Level-stars-active";
			}
			else
			{
				this._spritesStars[i].spriteName = "Level-stars-notactive";
			}
		}
	}
}
