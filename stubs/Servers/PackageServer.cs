// Stand-in for the game's package-name server (http://packages.example/gplay and /amazon), which names the store
// package of the game's newer edition for each store; by default it answers the game's own bundle id, so there
// is no new game to point to.
using System;
using System.Text;
using UnityEngine;

namespace Servers
{
    public static class PackageServer
    {
        public const string Host = "packages.example";

        /// <summary>The package name answered for /gplay (Google Play).</summary>
        public static string gplay = "com.jalrario.as";
        /// <summary>The package name answered for /amazon (Amazon Appstore).</summary>
        public static string amazon = "com.dorsafen.madagaskar";

        internal static byte[] answer(WWW request)
        {
            string path = new Uri(request.url).AbsolutePath.Trim('/');
            string name = path == "gplay" ? gplay : path == "amazon" ? amazon : null;
            return name == null ? null : Encoding.UTF8.GetBytes(name);
        }
    }
}
