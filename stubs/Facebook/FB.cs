// Stand-in for the Facebook Unity SDK: FB and FBResult (global namespace) and the delegates and HttpMethod of
// namespace Facebook. Sign-in goes to the local stand-in account (Facebook.LocalAccount) and is remembered across
// runs in a session file under Application.persistentDataPath, as the SDK keeps its saved session, so IsLoggedIn
// is true after Init on a later start; Logout forgets it. The Graph API query "me/friends" (GET) is answered from
// that table. As in the SDK, Init, Login, Feed and
// API answer on a later frame (Login, as a real sign-in dialog, after about a second of game time), from a hidden
// object kept across scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Facebook;
using UnityEngine;

namespace Facebook
{
    public delegate void InitDelegate();
    public delegate void FacebookDelegate(FBResult result);
    public delegate void HideUnityDelegate(bool isUnityShown);
    public enum HttpMethod { GET, POST, DELETE }
}

public class FBResult : IDisposable
{
    public FBResult(string text, string error = null) { Text = text; Error = error; }
    public string Text { get; private set; }
    public string Error { get; private set; }
    public void Dispose() { }
}

public static class FB
{
    /// <summary>The SDK's hidden object: it holds the signed-in user and answers on later frames.</summary>
    class Session : MonoBehaviour
    {
        public string userId;
        public void later(Action a, float seconds = 0) { StartCoroutine(next(a, seconds)); }
        static IEnumerator next(Action a, float seconds) { yield return seconds > 0 ? new WaitForSeconds(seconds) : null; a(); }
    }

    static Session session;

    static Session current
    {
        get
        {
            if (session != null) return session;
            var go = new GameObject("FacebookSDK");
            UnityEngine.Object.DontDestroyOnLoad(go);
            return session = go.AddComponent<Session>();
        }
    }

    static string sessionFile { get { return Path.Combine(Application.persistentDataPath, "FacebookSession"); } }

    public static bool IsLoggedIn { get { return session != null && session.userId != null; } }
    public static string UserId { get { return IsLoggedIn ? session.userId : ""; } }

    public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
    {
        Session s = current;
        s.later(() =>
        {
            if (File.Exists(sessionFile)) s.userId = File.ReadAllText(sessionFile).Trim();
            if (onInitComplete != null) onInitComplete();
        });
    }

    public static void Login(string scope = "", FacebookDelegate callback = null)
    {
        Session s = current;
        s.later(() =>
        {
            s.userId = LocalAccount.id;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(sessionFile, s.userId);
            answer(callback, JsonSerializer.Serialize(new { is_logged_in = true, user_id = s.userId, access_token = "local" }), null);
        }, 1);
    }

    public static void Logout()
    {
        if (session != null) session.userId = null;
        if (File.Exists(sessionFile)) File.Delete(sessionFile);
    }

    public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "",
        string linkDescription = "", string picture = "", string mediaSource = "", string actionName = "",
        string actionLink = "", string reference = "", Dictionary<string, string[]> properties = null,
        FacebookDelegate callback = null)
    {
        Session s = current;
        s.later(() =>
        {
            if (s.userId == null) { answer(callback, "", "Not signed in"); return; }
            LocalAccount.feed.Add(link);
            answer(callback, JsonSerializer.Serialize(new { id = s.userId + "_" + LocalAccount.feed.Count }), null);
        });
    }

    public static void API(string query, HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null)
    {
        Session s = current;
        s.later(() =>
        {
            if (s.userId == null) { answer(callback, "", "An active access token must be used to query information about the current user."); return; }
            string text = graph(query, method);
            answer(callback, text ?? "", text == null ? "Unsupported " + method + " request: " + query : null);
        });
    }

    /// <summary>The Graph API's answer from the local table, or null for a query it does not serve.</summary>
    static string graph(string query, HttpMethod method)
    {
        if (method != HttpMethod.GET || query != "me/friends") return null;
        return JsonSerializer.Serialize(new { data = LocalAccount.friends.Select(f => new { id = f.Key, name = f.Value }) });
    }

    static void answer(FacebookDelegate callback, string text, string error)
    {
        if (callback != null) callback(new FBResult(text, error));
    }
}
