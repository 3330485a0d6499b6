/*
 * Tracks how many bubbles are in the grid: an overall total, a count per BubbleTypes value, and a
 * count per GroupTypes group. MapperGroupTypes decides which groups each bubble type belongs to.
 * addedBubbles and removedBubbles must be called for the same bubbles, since nothing stops a count
 * from going below zero.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CounterTypes
{
	private int _overallCount;
	/// <summary>
	/// The constructor sets every enum value to zero, so looking up any defined value never misses.
	/// </summary>
	private Dictionary<GroupTypes, int> _groupCounters = new Dictionary<GroupTypes, int>();
	private Dictionary<BubbleTypes, int> _individualCounters = new Dictionary<BubbleTypes, int>();
	private MapperGroupTypes _mapper;
	
	public CounterTypes ()
	{
		_mapper = new MapperGroupTypes();
		
		GroupTypes[] groupTypesValues = (GroupTypes[])System.Enum.GetValues(typeof(GroupTypes));
		foreach (GroupTypes type in groupTypesValues)
		{
			_groupCounters[type] = 0;
		}
		BubbleTypes[] bubbleTypesValues = (BubbleTypes[])System.Enum.GetValues(typeof(BubbleTypes));
		foreach (BubbleTypes type in bubbleTypesValues)
		{
			_individualCounters[type] = 0;
		}
	}
	
	public List<GroupTypes> getGroupTypes (BubbleTypes bubbleType)
	{
		return _mapper.getCounterTypes(bubbleType);
	}
	
	/// <summary>
	/// Sums the counters of all groups the type maps to. For example, a type in groups with counts
	/// 3 and 2 gives 5, so a bubble counted in both groups adds twice.
	/// </summary>
	public int getCountGroup (BubbleTypes bubbleType)
	{
		List<GroupTypes> groupTypes = _mapper.getCounterTypes(bubbleType);
		int count = 0;
		foreach (GroupTypes type in groupTypes)
		{
			count += _groupCounters[type];
		}
		return count;
	}
	
	public int getCountIndividual (BubbleTypes bubbleType)
	{
		return _individualCounters[bubbleType];
	}
	
	public void addedBubbles (Bubble bubble)
	{
		//добавили пузырей
		_overallCount++;
		
		//count group
		List<GroupTypes> groupTypes = _mapper.getCounterTypes(bubble.getType());
		
		foreach (GroupTypes type in groupTypes)
		{
			_groupCounters[type]++;
		}
		_individualCounters[bubble.getType()]++;
	}
	
	public void addedBubbles (List<Bubble> bubbles)
	{
		foreach (Bubble bub in bubbles)
		{
			addedBubbles(bub);
		}
	}
	
	public void removedBubbles (Bubble bubble)
	{
		// Uses the bubble's current type. If that type changed after the bubble was added, a
		// different counter drops than the one that rose.
		_overallCount--;
		
		//count group
		List<GroupTypes> groupTypes = _mapper.getCounterTypes(bubble.getType());
		
		foreach (GroupTypes type in groupTypes)
		{
			_groupCounters[type]--;
		}
		_individualCounters[bubble.getType()]--;
	}
	
	public void removedBubbles (List<Bubble> bubbles)
	{
		foreach (Bubble bub in bubbles)
		{
			removedBubbles(bub);
		}
	}
	
	public void showCounterState ()
	{
		GroupTypes[] groupTypesValues = (GroupTypes[])System.Enum.GetValues(typeof(GroupTypes));
		foreach (GroupTypes type in groupTypesValues)
		{
			Debug.Log(type.ToString() + " = " + _groupCounters[type].ToString());
		}
		BubbleTypes[] bubbleTypesValues = (BubbleTypes[])System.Enum.GetValues(typeof(BubbleTypes));
		foreach (BubbleTypes type in bubbleTypesValues)
		{
			Debug.Log(type.ToString() + " = " + _individualCounters[type].ToString());
		}
	}
	
	//special for goals
	
	public int getCount (GroupTypes curType)
	{
		return _groupCounters[curType];
	}
	
	public int getCountBubblesInGrid ()
	{
		return _overallCount;
	}
}
