/*
 * Schedules and cancels local notifications by calling SendNotification and CancelNotification on
 * the current Android activity, reached through the UnityPlayer Java class. Three fixed reminders
 * pair a delay and text with IDs 11223310 to 11223312, while the single-notification methods take
 * any delay, text and ID.
 */
using UnityEngine;

public class NotifficationsManager : MonoBehaviour
{
    /// <summary>
    /// 86400 is 24 × 60 × 60, so the three delays are one, two and three days when counted in
    /// seconds.
    /// </summary>
    static int time1 = 86400;
    static int time2 = 172800;
    static int time3 = 259200;
    static string notificationText1 = "Something fun happened to you today? Write it in your diary!";
    static string notificationText2 = "Come and write down your dreams, they may come true!";
    static string notificationText3 = "Let your friends fill in the Q&A diary and get to know them!";


    /// <summary>
    /// Clears the three fixed reminders whenever this component wakes.
    /// </summary>
    void Awake()
    {
        CancelNotiffications();
    }

    public static void SetNottifications()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // The delay goes over as a string, and each reminder gets its own ID, which
                // CancelNotiffications must repeat to remove it.
                jo.Call("SendNotification", time1.ToString(), notificationText1, 11223310);
                jo.Call("SendNotification", time2.ToString(), notificationText2, 11223311);
                jo.Call("SendNotification", time3.ToString(), notificationText3, 11223312); 
            }
        } 
    }

    public static void CancelNotiffications()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("CancelNotification", 11223310);
                jo.Call("CancelNotification", 11223311);
                jo.Call("CancelNotification", 11223312);
            }
        } 
    }

    public static void SetNottification(int time, string message, int ID)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("SendNotification", time.ToString(), message, ID);
            }
        } 
    }

    public static void CancelNotiffication(int ID)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Only an ID that was passed to SendNotification names a notification to cancel.
                jo.Call("CancelNotification", ID);
            }
        } 
    }
}
