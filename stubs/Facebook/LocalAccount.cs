// Stand-in for the Facebook account the game signs in to: one local player, a few friends and the scores the Graph
// API keeps for the app. FB answers from here, and so does the profile-picture server in stubs/Servers; tests read
// and change it.
using System.Collections.Generic;

namespace Facebook
{
    public static class LocalAccount
    {
        public static string id = "100001";
        public static string name = "Local Player";

        /// <summary>The player's friends who also play, as id and name.</summary>
        public static readonly List<KeyValuePair<string, string>> friends = new List<KeyValuePair<string, string>>
        {
            new KeyValuePair<string, string>("100002", "Ann Friend"),
            new KeyValuePair<string, string>("100003", "Bob Friend"),
            new KeyValuePair<string, string>("100004", "Cid Friend"),
        };

        /// <summary>Graph API scores by user id (FB.API "{id}/scores").</summary>
        public static readonly Dictionary<string, int> scores = new Dictionary<string, int>();

        /// <summary>Links of the feed posts the game made (FB.Feed).</summary>
        public static readonly List<string> feed = new List<string>();

        /// <summary>The name of a user of the table, or null.</summary>
        public static string nameOf(string userId)
        {
            if (userId == id) return name;
            foreach (var f in friends) if (f.Key == userId) return f.Value;
            return null;
        }
    }
}
