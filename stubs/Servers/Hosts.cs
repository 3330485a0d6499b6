// The stand-ins of the game's web servers by host name, put into WWW.hosts by WWW's static constructor, so that
// every WWW the game makes reaches them in-process.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Servers
{
    internal static class Hosts
    {
        internal static void register(Dictionary<string, Func<WWW, byte[]>> hosts)
        {
            hosts[StatServer.Host] = StatServer.answer;
            hosts[PackageServer.Host] = PackageServer.answer;
            foreach (string host in LevelServer.Hosts) hosts[host] = LevelServer.answer;
            hosts[PictureServer.Host] = PictureServer.answer;
        }
    }
}
