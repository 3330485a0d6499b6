/*
 * Hides the cloud of every island before the one holding the level to play. With that level on
 * island 2, clouds 0 and 1 are hidden and the rest are left as they are.
 */
using UnityEngine;

public class WinMapCloudController
{
	private GameObject [] _clouds;
	
	public WinMapCloudController(GameObject[] clouds)
	{
		_clouds = clouds;
	}
	
	public void init()
	{
		int numLevel = GlobalDataKeeper.runtime.levelToPlay.num;
		int islandIndex = WinMapAreaController.getArea(numLevel);
		
		for (int i = 0; i < _clouds.Length; i++)
		{
			if (i < islandIndex)
			{
				_clouds[i].SetActive(false);
			}
		}
	}
}
