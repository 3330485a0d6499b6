/*
 * Holds Facebook helper calls that need a live MonoBehaviour for coroutines or SDK callbacks. A
 * lazily created, scene-persistent instance is used: it posts a one-time store link to the user's
 * feed, downloads a profile picture over HTTP, and posts or reads scores through the Graph API.
 * Every method reports through an optional callback and passes failures back as null or false
 * instead of throwing.
 */
using System;
using System.Collections;
using Facebook;
using UnityEngine;

public class FacebookUtilities : MonoBehaviour
{
    private static FacebookUtilities _instance = null;
    /// <summary>
    /// Created on first access, on a new GameObject that survives scene loads, so coroutines
    /// started here keep running across scene changes.
    /// </summary>
    public static FacebookUtilities instance
    {
        get
        {
            if (FacebookUtilities._instance == null)
            {
                GameObject gameObject = new GameObject();
                gameObject.name = "FacebookUtilities";
                UnityEngine.Object.DontDestroyOnLoad(gameObject);
                FacebookUtilities._instance = gameObject.AddComponent<FacebookUtilities>();
            }
            return FacebookUtilities._instance;
        }
    }

    public void postMessageToFeed()
    {
        if (PlayerPrefs.GetInt("PostedMessage", 0) == 1)
            return;
        // The flag is set before posting, so a failed post is not retried.
        PlayerPrefs.SetInt("PostedMessage", 1);
        string linkName = "Paradise Bubble Quest";
        string picture = "http://media.example/ico/icon144";
        string link;
        // The store link depends on whether the build targets Amazon or Google Play.
        if (!AmazonChecker.isAmazon())
            link = "play.google.com/store/apps/details?id=" + GlobalConstants.BundleName;
        else
            link = "amazon.com/gp/mas/dl/android/" + GlobalConstants.BundleName;
        FB.Feed(string.Empty, link, linkName, string.Empty, string.Empty, picture, string.Empty, string.Empty, string.Empty, string.Empty, null, null);
    }

    /// <summary>
    /// The completion handler gets the texture, or null if the request failed.
    /// </summary>
    public void fetchProfileImageForUserId(string userId, Action<Texture2D> completionHandler)
    {
        string url = "http://graph.facebook.com/" + userId + "/picture?type=large";
        this.StartCoroutine(this.fetchImageAtUrl(url, completionHandler));
    }

    private IEnumerator fetchImageAtUrl(string url, Action<Texture2D> completionHandler)
    {
        WWW request = new WWW(url);
        yield return request;
        // On error the handler receives null, which FBHandlerMe treats as a failed load.
        if (!string.IsNullOrEmpty(request.error))
        {
            UnityEngine.Debug.Log("Error attempting to load profile image: " + request.error);
            if (completionHandler != null)
                completionHandler(null);
        }
        else if (completionHandler != null)
            completionHandler(request.texture);
    }

    /// <summary>
    /// Reports true only when the Graph response text is "true" ignoring case; any error or other
    /// text gives false.
    /// </summary>
    public void postScore(int score, Action<bool> completionHandler)
    {
        System.Collections.Generic.Dictionary<string, string> formData = new System.Collections.Generic.Dictionary<string, string>();
        formData.Add("score", score.ToString());
        string query = FB.UserId + "/scores";
        FB.API(query, HttpMethod.POST, result =>
        {
            if (completionHandler == null)
                return;
            if (!string.IsNullOrEmpty(result.Error))
                completionHandler(false);
            else
                completionHandler(result.Text.ToLower() == "true");
        }, formData);
    }

    /// <summary>
    /// Exactly one of the two callback arguments is non-null: the error text on failure, the raw
    /// response body on success.
    /// </summary>
    public void getScores(string userId, Action<string, string> onComplete)
    {
        string query = userId + "/scores";
        FB.API(query, HttpMethod.GET, result =>
        {
            if (onComplete == null)
                return;
            if (!string.IsNullOrEmpty(result.Error))
                onComplete(result.Error, null);
            else
                onComplete(null, result.Text);
        }, null);
    }
}
