/*
 * Collects the direct children sorted by name, shows those up to and including the given pack
 * index, and hands back their transforms in that same sorted order.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DotsController : MonoBehaviour
{
	private List<GameObject> _dots;
	
	public void init(int indexCurrentLevelPack)
	{
		this._dots = new List<GameObject>();
		for (int i = 0; i < base.transform.childCount; i++)
		{
			this._dots.Add(base.transform.GetChild(i).gameObject);
		}
		this._dots = this._dots.OrderBy((GameObject x) => x.name).ToList<GameObject>();
		for (int j = 0; j < this._dots.Count; j++)
		{
			this._dots[j].SetActive(j <= indexCurrentLevelPack);
		}
	}
	
	/// <summary>
	/// Reads _dots, so init must run first; the array holds one entry per child, hidden ones
	/// included.
	/// </summary>
	public Transform[] getTransforms()
	{
		Transform[] transforms = new Transform[this._dots.Count];
		for (int i = 0; i < this._dots.Count; i++)
		{
			transforms[i] = this._dots[i].transform;
		}
		return transforms;
	}
}
