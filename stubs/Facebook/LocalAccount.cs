// Stand-in for the Facebook accounts the game signs in to: a small local table of users, one of whom signs in
// (the player's setting `facebookAccount`); his friends who play are the table's other users. FB answers from
// here, and so does the profile-picture server in stubs/Servers; tests read and change it.
using System.Collections.Generic;
using System.Linq;

namespace Facebook
{
    public static class LocalAccount
    {
        /// <summary>Every user of the table, as id and name.</summary>
        static readonly List<KeyValuePair<string, string>> users = new List<KeyValuePair<string, string>>
        {
            new KeyValuePair<string, string>("100001", "Local Player"),
            new KeyValuePair<string, string>("100002", "Ann Friend"),
            new KeyValuePair<string, string>("100003", "Bob Friend"),
            new KeyValuePair<string, string>("100004", "Cid Friend"),
        };

        /// <summary>The user who signs in.</summary>
        public static string id = "100001";

        /// <summary>The signed-in user's friends who also play, as id and name.</summary>
        public static IEnumerable<KeyValuePair<string, string>> friends { get { return users.Where(u => u.Key != id); } }

        /// <summary>Links of the feed posts the game made (FB.Feed).</summary>
        public static readonly List<string> feed = new List<string>();

        /// <summary>The name of a user of the table, or null.</summary>
        public static string nameOf(string userId)
        {
            foreach (var u in users) if (u.Key == userId) return u.Value;
            return null;
        }
    }
}
