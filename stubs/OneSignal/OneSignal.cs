/*
 * Stand-in for the push notification plug-in (OneSignal): start-up only. EndInit logs that push
 * is started; no notification ever arrives, so the opened handler is never called.
 */
using UnityEngine;

public static class OneSignal
{
    public enum OSInFocusDisplayOption
    {
        None,
        InAppAlert,
        Notification
    }

    public delegate void NotificationOpened(OSNotificationOpenedResult result);

    public static OSInFocusDisplayOption inFocusDisplayType = OSInFocusDisplayOption.InAppAlert;

    public static Builder StartInit(string appId, string googleProjectNumber)
    {
        return new Builder(appId);
    }

    public class Builder
    {
        private readonly string appId;

        internal Builder(string appId)
        {
            this.appId = appId;
        }

        public Builder HandleNotificationOpened(NotificationOpened handler)
        {
            return this;
        }

        public void EndInit()
        {
            Debug.Log("Push: notifications started for app " + appId);
        }
    }
}

public class OSNotificationOpenedResult
{
}
