/*
 * Keeps a cache of score arrays keyed by friend id, where each array holds one score per level
 * number. downloadScoresOnFiles fills the cache from a binary file, and updateScore rewrites that
 * file and replaces the cache. If the save version in PlayerPrefs is older than the current one,
 * the file is deleted before loading. getFirstUserOnLevel joins the cache with the friends held by
 * AvatarsStorage.
 */
using UnityEngine;
using System.IO;
using System;
using System.Linq;
using ICSharpCode.SharpZipLib.BZip2;
using System.Collections.Generic;

public class LeaderboardStorage {
	static LeaderboardStorage _instance;
	private string _prefixPath = Application.persistentDataPath + "/FacebookInfo/";
    private Dictionary<string, int[]> _scores = new Dictionary<string, int[]>();

	public LeaderboardStorage () {
	}

	public static LeaderboardStorage Instance {
		get {
			if (_instance == null) {
				_instance = new LeaderboardStorage ();
			}
			return _instance;
		}
	}

	public void downloadScoresOnFiles() {
		string path = _prefixPath + "system.dat";
		if(!Directory.Exists( Application.persistentDataPath + "/FacebookInfo")) {
			Directory.CreateDirectory (Application.persistentDataPath + "/FacebookInfo");
		}
		#region Check file exists
		int saveVersion = PlayerPrefs.GetInt(SaveConsts.StringSaveVersion, 0);

		// The old file is deleted and the new version stored, so this cleanup runs only once per
		// version bump.
		if (saveVersion < SaveConsts.CurrentLevelVersion) {
			if (File.Exists (path)) {
				File.Delete(path);
			}
			PlayerPrefs.SetInt(SaveConsts.StringSaveVersion, SaveConsts.CurrentLevelVersion);
			PlayerPrefs.Save();
		}
		#endregion
		if (File.Exists (path)) {
			try {
				using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read)) {
					_scores =  Deserialize (stream);
				}
			} catch  {
				Debug.LogWarning (FBConsts.TAG_ERROR + "ScoreInfo file not Deserialize");
			}
		}
	}

    /// <summary>
    /// Returns the cached array itself, or null when the id is unknown.
    /// </summary>
    public int[] getScoresForIdFriend(string id) {
		if (_scores.ContainsKey (id)) {
			return _scores [id];
		}
		return null;
	}

	public void updateScore (Dictionary<string, int[]> newscore) {
        // When the user is not signed in, neither the file nor the cache changes.
        if (!GlobalDataKeeper.runtime.isSignedIn) {
            return;
        }
		string path = _prefixPath + "system.dat";
		if (File.Exists (path))
			File.Delete (path);
		try {
			using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write)) {
				Serialize (newscore, stream);
			}
		} catch {
			Debug.LogWarning (FBConsts.TAG_ERROR + "ScoreInfo file not Serialize");
		}
        // The cache is replaced even when the file write failed.
        _scores = new Dictionary<string, int[]>(newscore);
	}

	public void clearScore () {
		_scores.Clear ();
	}

	public Dictionary<UserInformation, int> getFirstUserOnLevel(int numLevel) {
		Dictionary<UserInformation, int> first = new Dictionary<UserInformation, int> ();

		foreach (KeyValuePair<string, int[]> pair in _scores) {
            int score;
            // A level past the end of the array counts as zero. For example, with {5, 0}, levels 1
            // and 3 both give 0 and are skipped.
            if (numLevel < pair.Value.Length)
                score = pair.Value[numLevel];
            else
                score = 0;
            if (score != 0)
            {
                UserInformation userInfo = AvatarsStorage.Instance.friends.Find((UserInformation ui) => ui.id == pair.Key);
                // A cached id that is not among the loaded friends is left out.
                if (userInfo != null)
                    first.Add(userInfo, score);
            }
		}
		return first;
	}

    /// <summary>
    /// Layout: an entry count, then for each entry its array length, the key string and the ints.
    /// The length comes before the key, and Deserialize reads them in that same order.
    /// </summary>
    public void Serialize(Dictionary<string, int[]> dictionary, FileStream stream)
    {
        using (BinaryWriter writer = new BinaryWriter(stream))
        {
            writer.Write(dictionary.Count);
            foreach (var pair in dictionary)
            {
                writer.Write(pair.Value.Length);
                writer.Write(pair.Key);
                for (int i = 0; i < pair.Value.Length; i++)
                {
                    writer.Write(pair.Value[i]);
                }
            }
            writer.Flush();
        }
    }

    public Dictionary<string, int[]> Deserialize(FileStream stream)
    {
        Dictionary<string, int[]> dictionary = new Dictionary<string, int[]>();
        using (BinaryReader reader = new BinaryReader(stream))
        {

            int count = reader.ReadInt32();
            for (int i = 0; i < count; ++i)
            {
                int countOfLevelOfOnePair = reader.ReadInt32();
                string id = reader.ReadString();
                int[] scores = new int[countOfLevelOfOnePair];
                for (int j = 0; j < countOfLevelOfOnePair; j++)
                {
                    scores[j] = reader.ReadInt32();
                }
                // A repeated id throws here, which the caller's catch turns into a warning.
                dictionary.Add(id, scores);
            }
        }
        return dictionary;
    }
}
