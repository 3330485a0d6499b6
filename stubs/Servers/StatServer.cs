// Stand-in for the game's stat server (http://stats.example/stat.php), which keeps the players' level scores and
// goals. A JSON POST {"type":"put","values":{"id":ID,"data":[n, ...]}} stores that player's data and answers "ok";
// {"type":"get","values":[ID, ...]} answers [{"id":ID,"data":[n, ...]}, ...] for the asked players it holds, the
// layout JSONParsers.ParsingPlayerInfo reads. Anything else is refused.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json;
using UnityEngine;

namespace Servers
{
    public static class StatServer
    {
        public const string Host = "stats.example";

        /// <summary>The data each player posted, by player id; tests may read and fill it.</summary>
        public static readonly Dictionary<string, int[]> players = new Dictionary<string, int[]>();

        internal static byte[] answer(WWW request)
        {
            if (new Uri(request.url).AbsolutePath != "/stat.php") return null;
            if (request.postData == null) throw new InvalidOperationException("400 Bad Request");
            using (JsonDocument doc = JsonDocument.Parse(request.postData))
            {
                JsonElement values = doc.RootElement.GetProperty("values");
                switch (doc.RootElement.GetProperty("type").GetString())
                {
                    case "put":
                        players[values.GetProperty("id").GetString()] = values.GetProperty("data").EnumerateArray().Select(e => e.GetInt32()).ToArray();
                        return Encoding.UTF8.GetBytes("ok");
                    case "get":
                        var held = values.EnumerateArray().Select(e => e.GetString()).Where(players.ContainsKey).Distinct();
                        return JsonSerializer.SerializeToUtf8Bytes(held.Select(id => new { id, data = players[id] }));
                    default:
                        throw new InvalidOperationException("400 Bad Request");
                }
            }
        }
    }
}
