// Stand-in for the push notification package (OneSignal), written for this project from how src/ calls it.
// Keeps the set-up it is given; no notification ever arrives.
public static class OneSignal
{
    public delegate void NotificationOpened(OSNotificationOpenedResult result);
    public enum OSInFocusDisplayOption { None, Notification }

    public static OSInFocusDisplayOption inFocusDisplayType;
    // The builder whose EndInit ran last.
    public static Builder setUp;

    public static Builder StartInit(string appId) { return new Builder { appId = appId }; }

    public class Builder
    {
        public string appId;
        public NotificationOpened notificationOpened;
        public Builder HandleNotificationOpened(NotificationOpened handler) { notificationOpened = handler; return this; }
        public void EndInit() { setUp = this; }
    }
}

public class OSNotificationOpenedResult { }
