/*
 * Keeps the raw event rows and answers by key. find returns the first row whose key matches, and
 * time parses a row's field as UTC for comparison with the time manager's UTC clock.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Time-limited bonus events from the level data ("spot_events": key, value, title, start and end
/// in UTC "yyyy-MM-dd HH:mm:ss"); an event counts only between its start and end.
/// </summary>
public class OS_SpotEventManager
{
	static OS_SpotEventManager _instance;
	public static OS_SpotEventManager instance { get { return _instance ?? (_instance = new OS_SpotEventManager()); } }
	public static event Action OnSpotEventUpdated;

	List<object> events = new List<object>();

	public void syncData(object level)
	{
		// Missing or non-list data leaves no events, so every lookup then finds nothing.
		events = level.getObject("spot_events") as List<object> ?? new List<object>();
		if (OnSpotEventUpdated != null) OnSpotEventUpdated();
	}

	object find(string key)
	{
		foreach (object e in events)
			if (e.getString("key").Equals(key)) return e;
		return null;
	}

	static DateTime time(object e, string field)
	{
		return DateTime.ParseExact(e.getString(field), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
	}

	public bool isEventValid(string key)
	{
		object e = find(key);
		if (e == null) return false;
		DateTime now = OSTimeManager.instance.UTCNow;
		// Start is inclusive and end exclusive: an event ending at 12:00:00 no longer counts at
		// that second.
		return time(e, "start") <= now && now < time(e, "end");
	}

	public float getSpotEventValue(string key)
	{
		// Unlike the effective value, this ignores the event's time window and expects the key to
		// exist.
		return find(key).getFloat("value");
	}

	public float getSpotEventValueEffective(string key)
	{
		return isEventValid(key) ? getSpotEventValue(key) : 0f;
	}

	public string getSpotEventTitle(string key)
	{
		return find(key).getString("title");
	}

	public DateTime getEndHour(string key)
	{
		object e = find(key);
		// An unknown key gives DateTime.MinValue.
		return e == null ? DateTime.MinValue : time(e, "end");
	}
}
