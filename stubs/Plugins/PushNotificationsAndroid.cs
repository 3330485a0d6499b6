// Stand-in for the Android local-notification plugin component (PushNotificationsAndroid): nothing is shown; the
// scheduled notifications are recorded (message and delay in seconds) until cleared, and each call is logged.
using System.Collections.Generic;
using UnityEngine;

public class PushNotificationsAndroid : MonoBehaviour
{
    /// <summary>The notifications now scheduled: message and delay in seconds.</summary>
    public static readonly List<KeyValuePair<string, int>> scheduled = new List<KeyValuePair<string, int>>();

    public void init() { }

    public void scheduleLocalNotification(string message, int delaySeconds)
    {
        scheduled.Add(new KeyValuePair<string, int>(message, delaySeconds));
        Debug.Log("PushNotificationsAndroid.scheduleLocalNotification \"" + message + "\" in " + delaySeconds + " s");
    }

    public void clearLocalNotifications()
    {
        scheduled.Clear();
        Debug.Log("PushNotificationsAndroid.clearLocalNotifications");
    }
}
