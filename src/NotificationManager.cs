/*
 * Schedules local Android notifications through a Java plugin class. On Start, NotificationManager
 * numbers each configured Notification from 1 in list order, cancels any pending notification with
 * that id, then sends it again. The plugin class is created on the first cancel or send and is
 * shared by all notifications through a static field. Cancel and send do nothing until Id has been
 * set.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
internal class Notification
{
    const string FULL_CLASS_NAME = "net.agasper.unitynotification.UnityNotificationManager";
    static AndroidJavaClass pluginClass;

    [SerializeField]
    string name = "Test Name";
    [SerializeField]
    string title = "Test Title";
    [SerializeField]
    string message = "Test Message";
    [SerializeField]
    int triggerAtSecs = 5;
    [SerializeField]
    string iconSmall = string.Empty;
    [SerializeField]
    string iconBig = string.Empty;
    [SerializeField]
    bool hasLight = true;
    [SerializeField]
    bool hasSound = true;
    [SerializeField]
    bool hasVibration = true;
    [SerializeField]
    Color32 backgroundColor = new Color32(0xff, 0x44, 0x44, 0xff);
    int id;
    bool isIdSet;
    string unityClass = "com.unity3d.player.UnityPlayerNativeActivity";

    public int Id
    {
        set
        {
            isIdSet = true;
            id = value;
        }
    }

    void AndroidCancel()
    {
        if (!isIdSet)
            return;

        if (pluginClass == null)
        {
            AndroidInitClass();
        }
        Debug.Log("[NOTIFICATIONS] AndroidCancel");
        pluginClass.CallStatic("CancelNotification", id);
    }

    void AndroidInitClass()
    {
        pluginClass = new AndroidJavaClass(FULL_CLASS_NAME);
    }

    void AndroidSend()
    {
        if (!isIdSet)
            return;

        if (pluginClass == null)
        {
            AndroidInitClass();
        }

        Debug.Log("[NOTIFICATIONS] AndroidSend");
        // The delay is passed in milliseconds as a long, so 5 s becomes 5000. Title and message go
        // through Language.Get, and the message is passed twice. The colour is packed as
        // red·0x10000 + green·0x100 + blue, dropping alpha.
        pluginClass.CallStatic("SetNotification", id, unityClass, triggerAtSecs * 1000L, Language.Get(title), Language.Get(message), Language.Get(message), hasSound ? 1 : 0, hasVibration ? 1 : 0, hasLight ? 1 : 0, iconBig, iconSmall, backgroundColor.r * 0x10000 + backgroundColor.g * 0x100 + backgroundColor.b);
    }

    public void Cancel()
    {
        Debug.Log("[NOTIFICATIONS] Cancel");
        AndroidCancel();
    }

    public void Send()
    {
        Debug.Log("[NOTIFICATIONS] Send");
        if (!isIdSet)
            return;

        AndroidSend();
    }
}

public class NotificationManager : MonoBehaviour
{
    #region Variables

    [SerializeField]
    List<Notification> notifications;

    #endregion

    #region Methods
    void Start()
    {
        Debug.Log("[NOTIFICATIONS] Start");
        int index = 0;
        foreach (Notification item in notifications)
        {
            // Pre-increment gives ids starting at 1, so the same list order yields the same ids on
            // every launch.
            item.Id = ++index;

            item.Cancel();
            item.Send();
        }
    }
    #endregion
}
