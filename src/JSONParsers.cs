using System.Collections.Generic;
using UnityEngine;
using Facebook.MiniJSON;
using System;


public class JSONParsers
{
    public JSONParsers()
    {
    }

    public static void ParsingPlayerInfo(string jsonString, out Dictionary<string, int[]> scores, out Dictionary<string, int[]> goals)
    {
        scores = new Dictionary<string, int[]>();
        goals = new Dictionary<string, int[]>();
        // Text before the first bracket is dropped; with no bracket the whole string is removed,
        // and both dictionaries stay empty.
        jsonString = FindJson(jsonString);
        var deserializedDic = Json.Deserialize(jsonString) as List<object>;
        if (deserializedDic == null)
            return;
        for (int i = 0; i < deserializedDic.Count; i++)
        {
            int[] scoreArray = new int[OverallConsts.CountLevels];
            int[] goalsArray;

            var dict = deserializedDic[i] as Dictionary<string, object>;
            var data = dict["data"] as List<object>;
            var id = dict["id"].ToString();

            prepareJSON(data, scoreArray, out goalsArray);
            // A duplicate id throws here.
            scores.Add(id, scoreArray);
            goals.Add(id, goalsArray);
        }
    }
    private static void prepareJSON(List<object> data, int[] scores, out int[] goals)
    {
        // Only the first block of scores is read directly, bounded so short data or a small array
        // never overflows.
        int min = Mathf.Min(new int[]{ data.Count, scores.Length, FBConsts.firstPartScoresLength});
        for (int i = 0; i < min; i++ )
        {
            scores[i] = Convert.ToInt32(data[i].ToString());
        }
        int g = FBConsts.firstPartScoresLength;
        int s = FBConsts.firstPartScoresLength;
        int countGoals = 0;
        goals = new int[0];
        // After that block the data is pairs of a kind code and a count, followed by that many
        // values; 11 fills goals, 12 continues scores. Values past the array ends are dropped but
        // still skipped.
        while (g + 1 < data.Count)
        {
            int switcher = Convert.ToInt32(data[g].ToString());
            int count = Convert.ToInt32(data[g + 1].ToString());
            g += 2;
            if (switcher == 11)//goals
            {
                if (goals.Length == 0)
                {
                    goals = new int[OverallConsts.CountIsland * OverallConsts.CountChainsInIsland];
                }
                for (int j = 0; j < count && countGoals + j < goals.Length; j++)
                {
                    goals[countGoals + j] = Convert.ToInt32(data[g + j].ToString());
                }
                countGoals += count;
                g += count;
            }
            else if (switcher == 12)//point
            {
                for (int j = 0; j < count && s + j < scores.Length; j++)
                {
                    scores[s + j] = Convert.ToInt32(data[g + j].ToString());
                }
                s += count;
                g += count;
            }
            else
            {
               // An unknown code stops parsing, keeping whatever was read so far.
               Debug.LogError("Not valide swither");
               break;
            }
        }
    }


    private static string FindJson(string StrWithJSON)
    {
        int i = 0;
        for (; i < StrWithJSON.Length; i++)
        {
            if (StrWithJSON[i] == '[') break;
        }
        return StrWithJSON.Remove(0, i);
    }
}
