/*
 * Looks up, at most once per calendar day, a package name published for this game's store and
 * reports whether it differs from the running bundle. init must run first so that both names start
 * equal. tryCheck records today's date and starts a download coroutine, which replaces the new
 * name only when the download succeeds. canShow then compares the two names unless deactivation
 * has been called.
 */
using UnityEngine;
using System;
using System.Collections;

public class CheckerGameLink : Singleton<CheckerGameLink>
{
    private bool _isDeactivated;
    private string _currentGamePackageName;
    private string _newGamePackageName;

    public void init()
    {
        _currentGamePackageName = GlobalConstants.BundleName;
        _newGamePackageName = GlobalConstants.BundleName;
    }


    public void deactivation()
    {
        _isDeactivated = true;
    }

    public bool canShow()
    {
        // False once deactivation has run, and also false while no successful download has changed
        // the new name away from the bundle name.
        return !_isDeactivated && _currentGamePackageName != _newGamePackageName;
    }

    public string getNewPackageName()
    {
        return _newGamePackageName;
    }

    public void tryCheck()
    {
        string dateKey = "CheckGameLink:Date";
        string currentDate = System.DateTime.Now.ToShortDateString();


        if (PlayerPrefs.HasKey(dateKey))
        {
            string savedDate = PlayerPrefs.GetString(dateKey);

            System.DateTime dateTime;
            bool isParsing = System.DateTime.TryParse(savedDate, out dateTime);

            if (isParsing && savedDate == currentDate)
            {
                return;
            }

        }

        // The date is stored before the download starts, so a failed or interrupted download is
        // not retried until the next day.
        PlayerPrefs.SetString(dateKey, currentDate);
        PlayerPrefs.Save();


        StartCoroutine(checkPackageName());


    }

    IEnumerator checkPackageName()
    {
        string link = "http://packages.example/";

        string postfix = String.Empty;
        // The store suffix chosen by AmazonChecker is appended to the base address, so each store
        // has its own published name.
        if (AmazonChecker.isAmazon())
        {
            postfix = "amazon";
        }
        else
        {
            postfix = "gplay";
        }

        var downloader = new WWW(link + postfix);
        yield return downloader;
        // On a download error the previous new name stays, so the result of canShow does not
        // change.
        if (!string.IsNullOrEmpty(downloader.error))
        {
            downloader.Dispose();
            yield break;
        }

        _newGamePackageName = downloader.text;
        downloader.Dispose();
    }
}
