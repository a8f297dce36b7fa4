// Stand-in for the native local-notifications plugin: the schedule is kept by id and logged.
using System.Collections.Generic;
using UnityEngine;

public static class NativeNotification
{
    private static readonly Dictionary<int, (string title, string text, long delaySeconds)> scheduled = new Dictionary<int, (string title, string text, long delaySeconds)>();

    public static IReadOnlyDictionary<int, (string title, string text, long delaySeconds)> Scheduled { get { return scheduled; } }

    public static void CreateNotification(int id, string ticker, string picture, string title, string text,
        Dictionary<string, string> extras, bool wakeUp, Color ledColor, bool defaultSound, string sound,
        bool localPicture, long delaySeconds)
    {
        // Only the title, text and delay are kept; no notification is ever shown.
        scheduled[id] = (title, text, delaySeconds);
        Debug.Log("Notification " + id + " in " + delaySeconds + " s: " + title + " - " + text);
    }

    public static void CancelAllScheduledNotifications()
    {
        scheduled.Clear();
        Debug.Log("Notifications cancelled");
    }
}
