/*
 * Sets up island buttons on the map. Islands up to curIsland are enabled, show their dot and get a
 * "gained\total" star label summed over the pack's levels. Later islands are disabled, get the
 * locked sprite and hide the star label's parent.
 */
using UnityEngine;

public class WinMapChapterBtnController
{
	private GameObject[] _dots;
	private BaseButton[] _btns;
	private int _curIsland;
	
	public WinMapChapterBtnController(BaseButton[] btns, GameObject[] dots, int curIsland)
	{
		_dots = dots;
		_btns = btns;
		_curIsland = curIsland;
	}
	
	public void setUp()
	{
		for (int i = 0; i < _btns.Length; i++)
		{
			UILabel countStar = _btns[i].GetComponent<BtnIsland>().lbl_starsCount;
			
			if (i <= _curIsland)
			{
				_btns[i].enabled = true;
				
				if (i < _dots.Length)
				{
					_dots[i].SetActive(true);
				}
				
				int totalStarGained = 0;
				
				for (int j = 0; j < OverallConsts.CountLevelsInPack; j++)
				{
					// Island i covers level indices i*CountLevelsInPack up to the next pack. E.g.
					// with packs of 15, island 1 sums levels 15 to 29 against a total of 45.
					int levelIndex = i * OverallConsts.CountLevelsInPack + j;
					totalStarGained += GlobalDataKeeper.runtime.levels[levelIndex].gainedStars;
				}
				
				countStar.text = string.Format("{0}\\{1}", totalStarGained, 3 * OverallConsts.CountLevelsInPack);
			}
			else
			{
				_btns[i].enabled = false;
				
				if (i < _dots.Length)
				{
					_dots[i].SetActive(false);
				}
				
				_btns[i].enabledSpriteName = "lvl_locked";
				_btns[i].ApplySprite();
				
				countStar.transform.parent.gameObject.SetActive(false);
			}
		}
	}
}
