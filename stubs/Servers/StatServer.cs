// Stand-in for the game's stat server (http://stats.example/stat.php), which keeps the players' level scores and
// goals. A JSON POST {"type":"put","values":{"id":ID,"data":[n, ...]}} stores that player's data and answers "ok";
// {"type":"get","values":[ID, ...]} answers [{"id":ID,"data":[n, ...]}, ...] for the asked players it holds, the
// layout JSONParsers.ParsingPlayerInfo reads. Anything else is refused. As a server would, it keeps what is posted in
// one JSON file in `folder` (the player's setting `statServerFolder`), read when it is first asked and written on
// each put; with no folder it keeps it in memory only.
using System;
using System.Collections.Generic;
using System.IO;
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

        /// <summary>The folder of the server's file, or null.</summary>
        public static string folder;
        static bool loaded;

        static string file { get { return Path.Combine(folder, "players.json"); } }

        internal static byte[] answer(WWW request)
        {
            if (new Uri(request.url).AbsolutePath != "/stat.php") return null;
            if (folder != null && !loaded && File.Exists(file))
                foreach (var p in JsonSerializer.Deserialize<Dictionary<string, int[]>>(File.ReadAllText(file))) players[p.Key] = p.Value;
            loaded = true;
            if (request.postData == null) throw new InvalidOperationException("400 Bad Request");
            using (JsonDocument doc = JsonDocument.Parse(request.postData))
            {
                JsonElement values = doc.RootElement.GetProperty("values");
                switch (doc.RootElement.GetProperty("type").GetString())
                {
                    case "put":
                        players[values.GetProperty("id").GetString()] = values.GetProperty("data").EnumerateArray().Select(e => e.GetInt32()).ToArray();
                        if (folder != null)
                        {
                            Directory.CreateDirectory(folder);
                            File.WriteAllText(file, JsonSerializer.Serialize(players));
                        }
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
