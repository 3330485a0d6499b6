/*
 * Turns a response string into score and goal arrays for each player, keyed by the player's "id".
 * The text is cut to start at the first '[' and deserialized into a list of objects. Each object's
 * "data" list is split by prepareJSON into a fixed leading run of scores followed by tagged
 * blocks.
 */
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
        var players = Json.Deserialize(jsonString) as List<object>;
        if (players == null)
            return;
        for (int i = 0; i < players.Count; i++)
        {
            int[] scoreArray = new int[OverallConsts.CountLevels];
            int[] goalsArray;

            var dict = players[i] as Dictionary<string, object>;
            var data = dict["data"] as List<object>;
            var id = dict["id"].ToString();

            prepareJSON(data, scoreArray, out goalsArray);
            // A repeated id throws from Add, which stops parsing for the remaining players.
            scores.Add(id, scoreArray);
            goals.Add(id, goalsArray);
        }
    }
    private static void prepareJSON(List<object> data, int[] scores, out int[] goals)
    {
        // Only the first FBConsts.firstPartScoresLength entries are plain scores, further capped
        // by the data length and the array size.
        int min = Mathf.Min(new int[]{ data.Count, scores.Length, FBConsts.firstPartScoresLength});
        for (int i = 0; i < min; i++ )
        {
            scores[i] = Convert.ToInt32(data[i].ToString());
        }
        int position = FBConsts.firstPartScoresLength;
        int scoreIndex = FBConsts.firstPartScoresLength;
        int countGoals = 0;
        // A player with no goal block gets an empty array, not null.
        goals = new int[0];
        // Each block is a kind, a count, then count values. For example, [12, 2, 500, 600, 11, 1,
        // 3] writes 500 and 600 to the scores after the leading run, then allocates goals and sets
        // goals[0] = 3.
        while (position + 1 < data.Count)
        {
            int kind = Convert.ToInt32(data[position].ToString());
            int count = Convert.ToInt32(data[position + 1].ToString());
            position += 2;
            if (kind == 11)//goals
            {
                if (goals.Length == 0)
                {
                    goals = new int[OverallConsts.CountIsland * OverallConsts.CountChainsInIsland];
                }
                for (int j = 0; j < count && countGoals + j < goals.Length; j++)
                {
                    goals[countGoals + j] = Convert.ToInt32(data[position + j].ToString());
                }
                countGoals += count;
                // The position moves past all count values even when some did not fit in the
                // array, so the next block's header is still read at the right place.
                position += count;
            }
            else if (kind == 12)//point
            {
                for (int j = 0; j < count && scoreIndex + j < scores.Length; j++)
                {
                    scores[scoreIndex + j] = Convert.ToInt32(data[position + j].ToString());
                }
                scoreIndex += count;
                position += count;
            }
            else
            {
               Debug.LogError("Not valide swither");
               // On an unknown kind, parsing stops and the values read so far are kept.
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
