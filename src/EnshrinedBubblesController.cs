/*
 * Measures how far each grid bubble is, in neighbour steps, from a support: top-row bubbles and
 * Stone or StonePrison bubbles have distance 0. A bubble still at -1 after the spread has no route
 * to a support and counts as unattached. calculateEnshrined spreads over the whole grid.
 * recalculateEnshrined resets only the bubbles farther than a given distance and spreads into them
 * from their neighbours.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EnshrinedBubblesController
{
	private BubblesGridController _gridController;
	private List<List<Bubble>> _bubbles;
	
	public EnshrinedBubblesController (List<List<Bubble>> bubbles, BubblesGridController gridController)
	{
		_bubbles = bubbles;
		_gridController = gridController;
	}
	
	/// <summary>
	/// Only entries still at -1 are filled by the spread, so stale distances left on bubbles are
	/// kept rather than recomputed.
	/// </summary>
	public List<Bubble> calculateEnshrined ()
	{
		//смотрим есть ли пузыри вообще
		if (_bubbles.Count == 0)
		{
			return new List<Bubble>();
		}
		
		//для раживка по каплям от верха решётки
		List<Bubble> needChecking = new List<Bubble>();
		//ищем верхнюю строку
		for (int i = 0; i < _bubbles[0].Count; ++i)
		{
			if (_bubbles[0][i] != null)
			{
				_bubbles[0][i].enshrinedDistance = 0;
				needChecking.Add(_bubbles[0][i]);
			}
		}
		// Stones anywhere count as anchors, so a cluster held only by a stone is not unattached.
		for (int i = 0; i < _bubbles.Count; ++i)
		{
            for (int j = 0; j < GameScreenConsts.CountBubblesInString; ++j)
            {
				if (_bubbles[i][j] != null)
				{
					if (_bubbles[i][j].getType() == BubbleTypes.Stone || _bubbles[i][j].getType() == BubbleTypes.StonePrison)
					{
						_bubbles[i][j].enshrinedDistance = 0;
						needChecking.Add(_bubbles[i][j]);
					}
				}
			}
		}
		
		//запус рекурсивной функции
		calculateEnshrinedNeighbors(needChecking, 1);
		//отделение и составления списка "висящих" пузыри
		List<Bubble> unattached = new List<Bubble>();
		for (int i = 0; i < _bubbles.Count; ++i)
		{
			for (int j = 0; j < GameScreenConsts.CountBubblesInString; ++j)
			{
				if (_bubbles[i][j] != null && _bubbles[i][j].enshrinedDistance == -1)
				{
					unattached.Add(_bubbles[i][j]);
				}
			}
		}
		return unattached;
	}
	
	/// <summary>
	/// Spreads breadth-first by rings: each call labels the unlabelled neighbours of the current
	/// ring with distance, then recurses with them. For example, neighbours of the top row get 1
	/// and their new neighbours get 2. Recursion depth equals the largest distance.
	/// </summary>
	private void calculateEnshrinedNeighbors (List<Bubble> needCheck, int distance)
	{
		//расчитать себя нельзя (первый ряд)
		//для каждого
		//получить соседей
		//если соседа ещё не было, то добавить

		//выбрать для расчёта
		List<Bubble> target = new List<Bubble>();
		for (int i = 0; i < needCheck.Count; ++i)
		{
			List<Bubble> neigh = _gridController.getNeighbors(needCheck[i]);
			foreach (Bubble bub in neigh)
			{
				int enshVal = bub.enshrinedDistance;
				//сосед не упорядоченный
				if (enshVal == -1)
				{
					target.Add(bub);
					bub.enshrinedDistance = distance;
				}
			}
		}
		
		//для рекурсии не нужно часто вызывать лишнего
		if (target.Count != 0)
		{
			//идти дальше
			calculateEnshrinedNeighbors(target, distance + 1);
		}
	}
	
	/// <summary>
	/// Returns -1 for an empty list, and otherwise the smallest distance; for example, distances 4,
	/// 2 and 5 give 2.
	/// </summary>
	public int getMinEnshrined (List<Bubble> bubbles)
	{
		int minEnshrined = -1;
		foreach (Bubble bubble in bubbles)
		{
			int enshrined = bubble.enshrinedDistance;
			if (enshrined == -1)
			{
				//ошибочка вышла
				Debug.LogError("Enshrined -1 in list bubble");
			}
			if (minEnshrined == -1 || minEnshrined > enshrined)
			{
				minEnshrined = enshrined;
			}
		}
		return minEnshrined;
	}
	
	/// <summary>
	/// Only bubbles strictly farther than minEnshrined are reset to -1 and searched again, while
	/// closer ones keep their values. ReferenceEquals tests for a truly empty slot, bypassing
	/// Unity's overloaded == on components.
	/// </summary>
	public List<Bubble> recalculateEnshrined (int minEnshrined)
	{
		List<Bubble> needRecalculate = new List<Bubble>();
		for (int i = 0; i < _bubbles.Count; ++i)
		{
			for (int j = 0; j < GameScreenConsts.CountBubblesInString; ++j)
			{
				
				if (!System.Object.ReferenceEquals(_bubbles[i][j], null) && _bubbles[i][j].enshrinedDistance > minEnshrined)
				{
					_bubbles[i][j].enshrinedDistance = -1;
					needRecalculate.Add(_bubbles[i][j]);
				}
			}
		}
		
		// Seeds the spread with the neighbours of the reset set, and distances only flow into
		// bubbles in that set.
		List<Bubble> neigh = _gridController.getNeighbors(needRecalculate);
		calculateEnshrinedNeighbors(neigh, needRecalculate);
		
		List<Bubble> unattached = new List<Bubble>();
		foreach (Bubble bub in needRecalculate)
		{
			if (bub.enshrinedDistance == -1)
			{
				unattached.Add(bub);
			}
		}
		
		return unattached;
	}
	
	/// <summary>
	/// Relaxes distances: a listed neighbour takes bubble + 1 when it is unset or when that is
	/// shorter; for example, a neighbour at 7 next to a bubble at 3 drops to 4. Each round narrows
	/// notHaveDistance to the bubbles still at -1, so a bubble given a distance is not updated
	/// again.
	/// </summary>
	private void calculateEnshrinedNeighbors (List<Bubble> needCheck, List<Bubble> notHaveDistance)
	{
		//выбрать для расчёта
		List<Bubble> target = new List<Bubble>();
		List<Bubble> setDistance = new List<Bubble>();
		foreach (Bubble bubble in needCheck)
		{
			List<Bubble> neigh = _gridController.getNeighbors(bubble);
			foreach (Bubble bub in neigh)
			{
				//если сосед на рассчитывал, то пропустить
				if (!notHaveDistance.Contains(bub, new BubbleComparer()))
				{
					continue;
				}

				int enshVal = bub.enshrinedDistance;
				//сосед не упорядоченный
				if (enshVal == -1 || bubble.enshrinedDistance + 1 < enshVal)
				{
					if (!target.Contains(bub, new BubbleComparer()))
					{
						target.Add(bub);
					}
					bub.enshrinedDistance = bubble.enshrinedDistance + 1;
				}
			}
		}
		
		foreach (Bubble bub in notHaveDistance)
		{
			if (bub.enshrinedDistance == -1)
			{
				setDistance.Add(bub);
			}
		}
		
		//для рекурсии не нужно часто вызывать лишнего
		if (target.Count != 0)
		{
			//идти дальше
			calculateEnshrinedNeighbors(target, setDistance);
		}
	}
}
