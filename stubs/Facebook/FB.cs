// Stand-in for the Facebook SDK for Unity (FB, FBResult) and the Android Native plugin's Facebook
// wrapper (SPFacebook, FB_Result). Sign-in succeeds only for the local user that the host or a test
// names in `SPFacebook.localUser`; Graph calls answer from that user's data.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook
{
	public enum HttpMethod { GET, POST }
}

public class FBResult
{
	public string Error;
	public string Text;
	public Texture2D Texture;
}

/// <summary>The Graph API of the signed-in local user.</summary>
public static class FB
{
	public static bool IsLoggedIn { get { return SPFacebook.loggedIn; } }
	/// <summary>
	/// Method and formData are ignored here, and the callback runs before API returns, whereas the
	/// real SDK sends a Graph request and calls back once the reply arrives.
	/// </summary>
	public static void API(string query, Facebook.HttpMethod method, Action<FBResult> callback, Dictionary<string, string> formData = null)
	{
		FB_Result r = SPFacebook.graph(query);
		callback(new FBResult { Error = r.Error, Text = r.RawData });
	}
}

public enum FB_HttpMethod { GET, POST }

public class FB_Result
{
	public string Error;
	public string RawData;
}

public class FB_AppRequestResult
{
	public string Error;
	public List<string> Recipients = new List<string>();
	public bool IsSucceeded { get { return Error == null; } }
}

public class SPFacebook : SA_Singleton<SPFacebook>
{
	/// <summary>Host API: the local user that Login signs in (id, name, liked page ids, friend ids; null: sign-in fails).</summary>
	public static FacebookLocalUser localUser;
	public class FacebookLocalUser
	{
		public string id, name;
		public List<string> likes = new List<string>();
		public List<FacebookLocalUser> friends = new List<FacebookLocalUser>();
	}

	internal static bool loggedIn;
	public static Action OnInitCompleteAction = delegate { };
	public static Action<FB_Result> OnAuthCompleteAction = delegate { };
	public static Action<bool> OnFocusChangedAction = delegate { };
	public static Action<FB_AppRequestResult> OnAppRequestCompleteAction = delegate { };
	public static Action<FB_Result> OnLikesListLoadedAction = delegate { };

	public Api FB = new Api();
	public class Api
	{
		public bool IsLoggedIn { get { return loggedIn; } }
		public void API(string query, FB_HttpMethod method, Action<FB_Result> callback, Dictionary<string, string> formData = null) { callback(graph(query)); }
		public void Logout() { loggedIn = false; }
	}

	public bool IsLoggedIn { get { return loggedIn; } }
	public string UserId { get { return loggedIn ? localUser.id : ""; } }

	internal static FB_Result graph(string query)
	{
		if (!loggedIn) return new FB_Result { Error = "not signed in" };
		// Any fields or other parameters after the question mark are dropped here, unlike the
		// Graph API, so every me query gets only id and name.
		string path = query.Split('?')[0];
		if (path == "me") return new FB_Result { RawData = Prime31.Json.encode(new Dictionary<string, object> { { "id", localUser.id }, { "name", localUser.name } }) };
		if (path == "me/friends")
			return new FB_Result { RawData = Prime31.Json.encode(new Dictionary<string, object> { { "data", localUser.friends.Select(f => new Dictionary<string, string> { { "id", f.id }, { "name", f.name } }).ToList() } }) };
		return new FB_Result { Error = "unknown query " + query };
	}

	public void Init() { OnInitCompleteAction(); }
	public void Login(params string[] scopes)
	{
		loggedIn = localUser != null;
		OnAuthCompleteAction(new FB_Result { Error = loggedIn ? null : "login cancelled", RawData = loggedIn ? localUser.id : null });
	}
	public void AppRequest(string message, string actionType, List<object> filters, string[] excludeIds, string[] to, string data, string title)
	{
		var result = new FB_AppRequestResult();
		if (!loggedIn) result.Error = "not signed in";
		else result.Recipients = localUser.friends.Select(f => f.id).Where(id => excludeIds == null || !excludeIds.Contains(id)).ToList();
		OnAppRequestCompleteAction(result);
	}
	readonly HashSet<string> likesLoaded = new HashSet<string>();
	public bool IsUserLikesPage(string userId, string pageId) { return loggedIn && likesLoaded.Contains(pageId) && localUser.likes.Contains(pageId); }
	public void LoadLikes(string userId, string pageId)
	{
		if (loggedIn) likesLoaded.Add(pageId);
		OnLikesListLoadedAction(new FB_Result { Error = loggedIn ? null : "not signed in" });
	}
}
