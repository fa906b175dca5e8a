/*
 * Keeps a clock based on the server's base_time, a Unix timestamp in seconds, advanced by real
 * time since the last sync. syncTime stores the server time and the local real-time mark. Update
 * runs about once a second and recomputes currentTime from those two values, then refreshes the
 * DateTime and the formatted string.
 */
using UnityEngine;
using System.Collections;
using DorroRix;
using System;

public class OSTimeManager : MonoSingletonBase<OSTimeManager>
{
    public double unixTime;
    public float lastSyncTime;
    public string dateTimeFomatted;
    public double currentTime;
    DateTime _time;
    float elapsed;

    public void syncTime(Hashtable world)
    {
        if (world.ContainsKey("base_time"))
        {
            unixTime = double.Parse(world["base_time"].ToString());
            currentTime = unixTime;
            lastSyncTime = Time.realtimeSinceStartup;
            _time = BRANELORSysUtil.UnixTimeStampToDateTime(currentTime);

            BRANELORSysUtil.p(" ==========     Time sync:" + UTCNow.ToString("yyyy-MM-dd HH:mm:ss"));
        }
    }

    public void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed > 1f)
        {
            elapsed = 0f;
            dateTimeFomatted = UTCNow.ToString("yyyy-MM-dd HH:mm:ss");

            // For example, base_time 1000 synced at realtime 50 gives 1030 at realtime 80.
            currentTime = unixTime + (Time.realtimeSinceStartup - lastSyncTime);
            _time = BRANELORSysUtil.UnixTimeStampToDateTime(currentTime);
        }
    }

    public DateTime UTCNow
    {
        get
        {
            return _time;
        }
    }

    public string CurrentTime
    {
        get
        {
            return currentTime.ToString("0");
        }
    }

}
