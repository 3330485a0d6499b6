// Stand-in for the Facebook Graph picture server (http://graph.facebook.com/{id}/picture?type=large): for a user of
// the local stand-in account (Facebook.LocalAccount) it answers a small square PNG of one colour made from the id;
// other ids are not found.
using System;
using System.Linq;
using Facebook;
using UnityEngine;

namespace Servers
{
    public static class PictureServer
    {
        public const string Host = "graph.facebook.com";

        /// <summary>Side of the pictures in pixels.</summary>
        public static int size = 64;

        internal static byte[] answer(WWW request)
        {
            string[] parts = new Uri(request.url).AbsolutePath.Trim('/').Split('/');
            if (parts.Length != 2 || parts[1] != "picture" || LocalAccount.nameOf(parts[0]) == null) return null;
            uint h = 2166136261;
            foreach (char c in parts[0]) h = (h ^ c) * 16777619;
            var colour = new Color((h & 255) / 255f, (h >> 8 & 255) / 255f, (h >> 16 & 255) / 255f, 1f);
            var picture = new Texture2D(size, size);
            picture.SetPixels(Enumerable.Repeat(colour, size * size).ToArray());
            return picture.EncodeToPNG();
        }
    }
}
