using UnityEngine;

public class OneSignalNotificationScript : MonoBehaviour {

    static OneSignal.NotificationOpened fi;




    private void Start()
    {
        // Registers the opened-notification handler inside the builder chain, before EndInit
        // finishes initialization.
        OneSignal.StartInit("00000000-0000-0000-0000-000000000000")
        .HandleNotificationOpened(HandleNotificationOpened)
         .EndInit();

        // Shows notifications that arrive while the app is in focus as regular system
        // notifications.
        OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.Notification;
    }
    static void HandleNotificationOpened(OSNotificationOpenedResult result)
    {
    }
}
