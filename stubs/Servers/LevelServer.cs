// Stand-in for the game's level server, release and development hosts alike: /api/v1/levelsversion answers
// {"version": N} and /v1/levels/levels.zip a zip of the files in the level folder of its settings. With no folder
// set (the default) it has nothing to serve: both answer 404.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Servers
{
    public static class LevelServer
    {
        public static readonly string[] Hosts = { "bs.levelserver.example", "devbs.levelserver.example" };

        /// <summary>The folder whose files the zip holds; null serves nothing.</summary>
        public static string folder;
        public static int version = 1;

        internal static byte[] answer(WWW request)
        {
            if (folder == null || !Directory.Exists(folder)) return null;
            string path = new Uri(request.url).AbsolutePath;
            if (path == "/api/v1/levelsversion") return JsonSerializer.SerializeToUtf8Bytes(new { version });
            if (path != "/v1/levels/levels.zip") return null;
            using (var stream = new MemoryStream())
            {
                using (var zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
                    foreach (string file in Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal))
                        zip.CreateEntryFromFile(file, Path.GetFileName(file));
                return stream.ToArray();
            }
        }
    }
}
