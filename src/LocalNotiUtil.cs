/*
 * Schedules and cancels local notifications through AndroidNotificationManager, keyed by an
 * integer request code that a later cancel must reuse.
 */
using System;
using UnityEngine;

public class LocalNotiUtil : MonoBehaviour
{
    public static void scheduleLocalNotification(int reqCode, string title, string body, DateTime when)
    {
        print("scheduleLocalNotification:" + when + "/" + reqCode + "/" + body + "/" + when);
        setAlarm(reqCode, when, title, body);
    }

	public static void cancelLocalNotification(int reqCode)
	{
		cancelAlarm(reqCode);
    }

    private static void cancelAlarm(int reqCode)
    {
        AndroidNotificationManager.instance.CancelLocalNotification(reqCode, true);
    }

    private static void setAlarm(int reqCode, DateTime when, string title, string message)
    {
        // The target time becomes a delay in whole seconds from OSTimeManager's UTC clock,
        // truncated toward zero: 90.7 seconds ahead gives 90, and a past time gives a negative
        // delay.
        AndroidNotificationManager.instance.ScheduleLocalNotification(reqCode, title, message, (int)((when - OSTimeManager.instance.UTCNow).TotalSeconds));
    }

	private void onAlarmDidAdd(string param)
	{
		Debug.Log("message from onAlarmDidAdd: " + param);
	}

}
