/*
 * Plain data classes for Facebook results. Each one prints itself as pretty JSON through Prime31's
 * Json.encode, or as an empty string when formatting returns null. The paging class reaches its
 * two links by name.
 */
using System;
using System.Collections.Generic;
using Prime31;

public class FacebookBaseDTO
{
	public override string ToString()
	{
		return JsonFormatter.prettyPrint( Json.encode( this ) ) ?? string.Empty;
	}
}

public class FacebookFriendsResult : FacebookBaseDTO
{
	public FacebookResultsPaging paging;
	/// <summary>
	/// Starts as an empty list, so it isn't null before any data is assigned.
	/// </summary>
	public List<FacebookFriend> data = new List<FacebookFriend>();
}

public class FacebookResultsPaging : FacebookBaseDTO
{
	public string next, previous;

	public bool has(string key)
	{
		return !string.IsNullOrEmpty(this[key]);
	}

	public string this[string key]
	{
		// Only "next" and "previous" map to fields; any other key gives null, so has() returns
		// false for it.
		get { return key == "next" ? next : key == "previous" ? previous : null; }
	}
}

public class FacebookFriend : FacebookBaseDTO
{
	public string name, id;
}

public class FacebookMeResult : FacebookBaseDTO
{
	public string id, name, first_name, last_name, link, username;
	public FacebookMeHometown hometown;
	public FacebookMeLocation location;
	public string gender, email;
	public int timezone;
	public string locale;
	public bool verified;
	public DateTime updated_time;

	public class FacebookMeHometown : FacebookBaseDTO
	{
		public string id, name;
	}


	public class FacebookMeLocation : FacebookBaseDTO
	{
		public string id, name;
	}
}
