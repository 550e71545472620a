using UnityEngine;
using UnityEngine.UI;

public class OneSignalController : MonoBehaviour
{
    // Use this for initialization
    void Awake()
    {
        DontDestroyOnLoad(this);
    }

    // Use this for initialization
    void Start()
    {
        OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID", null).HandleNotificationOpened(HandleNotificationOpened).EndInit();
        OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.Notification;
    }
    static OneSignal.NotificationOpened notificationOpenedHandler;

    // Update is called once per frame
    void Update()
    {

    }

    private static void HandleNotificationOpened(OSNotificationOpenedResult result)
	{

	}
}
