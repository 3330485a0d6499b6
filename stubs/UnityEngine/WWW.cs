// Stand-in for the Unity engine's WWW: a request to a host for which stubs/Servers has a stand-in is answered
// in-process by it on the next frame; any other host fails as with no network.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        /// <summary>The stand-in servers by host name: each answers the request's URL and posted body.</summary>
        public static readonly Dictionary<string, Func<WWW, byte[]>> hosts = new Dictionary<string, Func<WWW, byte[]>>();

        static WWW() { Servers.Hosts.register(hosts); }

        readonly int sentAt;
        byte[] answer;
        string failure;

        public string url { get; private set; }
        public byte[] postData { get; private set; }
        public Hashtable headers { get; private set; }

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }

        public WWW(string url, byte[] postData, Hashtable headers)
        {
            this.url = url;
            this.postData = postData;
            this.headers = headers ?? new Hashtable();
            sentAt = Engine.frameCount;
            Func<WWW, byte[]> server;
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || !hosts.TryGetValue(uri.Host, out server))
            {
                failure = "Could not resolve host: " + (uri != null ? uri.Host : url);
                return;
            }
            try { answer = server(this); }
            catch (Exception e) { failure = e.Message; }
            if (answer == null && failure == null) failure = "404 Not Found";
        }

        public bool isDone { get { return Engine.frameCount > sentAt; } }
        public string error { get { return isDone ? failure : null; } }
        public byte[] bytes { get { return isDone && answer != null ? answer : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }

        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(2, 2);
                t.LoadImage(bytes);
                return t;
            }
        }

        public void Dispose() { }
    }
}
