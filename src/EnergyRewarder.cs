/*
 * Grants one energy when a level ends with at least two stars and beats the best star count kept
 * in PlayerPrefs under a per-level key.
 */
using UnityEngine;

public class EnergyRewarder {
	
	private const string _prefix = "BestGainesStar_Level";

	private int _levelNumber;


	public EnergyRewarder(int levelNumber)
	{
		_levelNumber = levelNumber;
	}
	
	/// <summary>
	/// E.g. with a saved best of 2, gaining 3 saves 3 and returns 1, and gaining 3 again then
	/// returns 0.
	/// </summary>
	public int getRewardEnergy(int gainedStars) 
	{
		if (gainedStars < 2)
			return 0;
		
		int bestGainedStars = PlayerPrefs.GetInt(_prefix + _levelNumber.ToString(), 0);
		
		if (gainedStars > bestGainedStars) {
			PlayerPrefs.SetInt(_prefix + _levelNumber.ToString(), gainedStars);
			return 1;
		}
		
		return 0;
	}

}
