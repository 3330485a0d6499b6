/*
 * Sorts this object's direct children by name and hides the ones ranked before the area number
 * returned for the level after the current one; the rest stay active.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CloundsController : MonoBehaviour
{
	private List<GameObject> _clouds;
	
	public void init(int indexCurrentLevel)
	{
		this._clouds = new List<GameObject>();
		for (int i = 0; i < base.transform.childCount; i++)
		{
			this._clouds.Add(base.transform.GetChild(i).gameObject);
		}
		this._clouds = this._clouds.OrderBy((GameObject x) => x.name).ToList<GameObject>();
		int areaOpen = WinMapAreaController.getArea(indexCurrentLevel + 1);
		for (int j = 0; j < this._clouds.Count; j++)
		{
			// Example: an area of 2 hides sorted children 0 and 1 and shows every child from index
			// 2 on.
			this._clouds[j].SetActive(j >= areaOpen);
		}
	}
}
