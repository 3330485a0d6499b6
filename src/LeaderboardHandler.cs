/*
 * Exchanges scores with the server as JSON strings posted through a new JSONControll per request,
 * and does nothing while the player is not signed in. A download sends friends' ids, stores the
 * answer's per-level scores in LeaderboardStorage and reports success or failure to the handler in
 * _handler. An upload sends the player's level high scores and goal progress and ignores the
 * result. Because _handler is one field, a second download replaces it and callbacks still pending
 * from the first call invoke the newer handler.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LeaderboardHandler : global::Singleton<LeaderboardHandler> 
{
    private string ServerURL = "http://bs.daltarix.example/stat.php";
    private bool IsSuscessLoading = false;
	
    private static List <UserInformation> _friends;

    private Action<bool> _handler = null;

    public void init() {
    }
	
	/// <summary>
	/// Downloads the friends score.
	/// </summary>
	/// <param name='curFriends'>
	/// Cur friends.
	/// </param>
	public void downloadFriendsScore(Action<bool> handlerFriendsScore, List<UserInformation> curFriends = null) {	
        // When not signed in the handler is never called.
        if(!GlobalDataKeeper.runtime.isSignedIn) return;
        if (null == curFriends)
            curFriends = AvatarsStorage.Instance.friends;
        
        _handler = handlerFriendsScore;
        // With no friends no request is made and the handler gets success at once; this also keeps
        // getFriendsId from seeing an empty list.
        if (curFriends.Count < 1)
        {
            if (_handler != null)
                _handler(true);
            return;
        }		
        // For friends with ids a and b the body is {"type":"get","values":["a","b"]}.
        string request = "{\"type\":\"get\",\"values\":[" + getFriendsId(curFriends) + "]}";
        JSONControll controller = JSONControll.creatJsonController();
        controller.POST(request, downloadFriendsSuccess, downloadFriendsFailed);
	}
    private void downloadFriendsSuccess(string answer) {
        // Sign-in is checked again because the player may have signed out while the request was
        // pending; the parsed goals are discarded.
        if(!GlobalDataKeeper.runtime.isSignedIn) return;
        Dictionary<string, int[]> scoreLevels;     
        Dictionary<string, int[]> goalsTmp;
        JSONParsers.ParsingPlayerInfo(answer, out scoreLevels, out goalsTmp);
        LeaderboardStorage.Instance.updateScore(scoreLevels);
		if (_handler != null)
            _handler(true);
    }
    private void downloadFriendsFailed() {
		if (_handler != null)
        	_handler(false);
    }
			
	/// <summary>
	/// Uploads the score and goals in the server.
	/// </summary>
	public void uploadMeScore() {
        if(!GlobalDataKeeper.runtime.isSignedIn) return;
        string request = getRequest();
		JSONControll controller = JSONControll.creatJsonController();
        controller.POST(request, uploadMeSuccess, uploadMeFailed);
    }
    private void uploadMeSuccess(string answer)
    {}
    private void uploadMeFailed()
    {}
	
	private string getRequest() {
		
        // High scores are split at FBConsts.firstPartScoresLength levels; the second array stays
        // empty unless there are more levels than that.
        int countLevels = GlobalDataKeeper.runtime.levels.Count;
        int countLevelsFirstPart = FBConsts.firstPartScoresLength;
        int countLevelsSecondPart = countLevels - FBConsts.firstPartScoresLength;
        int[] scoreLevelsFirstPart = new int[countLevelsFirstPart];
        int[] scoreLevelsSecondPart = new int[0];
        if (countLevelsSecondPart > 0)
        {
            scoreLevelsSecondPart = new int[countLevelsSecondPart];
        }
        for (int i = 0; i < countLevelsFirstPart; i++)
        {
            scoreLevelsFirstPart[i] = GlobalDataKeeper.runtime.levels[i].playerHighScore;
        }
        for (int i = 0; i < countLevelsSecondPart; i++)
        {
            scoreLevelsSecondPart[i] = GlobalDataKeeper.runtime.levels[countLevelsFirstPart + i].playerHighScore;
        }
        string string_score_fistPart =  getScoresFirstPart(scoreLevelsFirstPart);
        string string_score_secondPart = getScoresSecondPart(scoreLevelsSecondPart);
        string string_goals = getGoals(); 

        // The data array joins the parts in order: with first part length 2 and three levels
        // scoring 100, 200 and 300, it begins [100,200,12,1,300,11,...].
        return "{\"type\":\"put\",\"values\":{" +  "\"id\":\"" + FB.UserId + "\",\"data\":["
        + string_score_fistPart + (string_score_secondPart == string.Empty ? string.Empty : ("," + string_score_secondPart)) + (string_goals == string.Empty ? string.Empty : ("," + string_goals)) + "]}}";
	}
	 
	
    /// <summary>
    /// Joins the quoted ids with commas; the last id is written after the loop so no trailing comma
    /// appears, which needs at least one friend.
    /// </summary>
    private string getFriendsId(List<UserInformation> friends) {
        string value = string.Empty;
        for (int i = 0; i < friends.Count - 1; i++)
        {
            value = value + "\"" + friends[i].id + "\",";
        }
        value = value + "\"" + friends[friends.Count - 1].id + "\"";
        return value;
    }

    /// <summary>
    /// Gets the scores first part.
    /// </summary>
    /// <returns>
    /// The scores.
    /// </returns>
    /// <param name='array'>
    /// Array.
    /// </param>
    private string getScoresFirstPart(int[] array)
    {
        string value = string.Empty;
        for (int i = 0; i < array.Length; i++)
        {
            value = value + array[i].ToString() + ',';
        }
        // Every value is followed by a comma and the last one is cut off, so 5 and 7 give "5,7".
        return value.Substring(0, value.Length - 1);
    }

    /// <summary>
    /// Gets the scores second part.
    /// </summary>
    /// <returns>
    /// The scores.
    /// </returns>
    /// <param name='array'>
    /// Array.
    /// </param>
    private string getScoresSecondPart(int[] array)
    {
        string value = string.Empty;
        // An empty array yields an empty string, which getRequest leaves out of the data array.
        if (array.Length == 0)  
            return value;
        // A non-empty part is prefixed by the value 12 and its length: scores 300 and 400 give
        // "12,2,300,400".
        value = value + 12.ToString() + ",";
        value = value + array.Length.ToString() + ",";
        for (int i = 0; i < array.Length; i++)
        {
            value = value + array[i].ToString() + ",";
        }
        return value.Substring(0, value.Length - 1);
    }    /// <summary>
	/// Gets the goals.
	/// </summary>
	/// <returns>
	/// The goals.
	/// </returns>
    private string getGoals()
    {
        string value = string.Empty; 
        // Starts with the value 11 and the number of goal entries, then one value per chain of
        // each island, islands outer and chains inner.
        value = value + 11.ToString() + ",";
        int count = OverallConsts.CountIsland * OverallConsts.CountChainsInIsland;
        value = value + count.ToString() + ",";
        for(int i = 0; i < OverallConsts.CountIsland; i++)
        {
            for(int j = 0; j < OverallConsts.CountChainsInIsland; j++)
            {
                string goalName = String.Format("GoalsProgress_Pack{0}_Chain{1}", i, j);
                // PlayerPrefs.GetInt returns 0 for a key never saved, so chains without progress
                // send 0.
                int goalValue = PlayerPrefs.GetInt(goalName);
                value = value + goalValue.ToString() + ",";
            }
        }
        return value.Substring(0, value.Length - 1);
    }
}
