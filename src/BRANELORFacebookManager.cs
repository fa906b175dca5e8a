/*
 * Manages the signed-in player's social identity and friend lists as one persistent Unity
 * singleton. Login results arrive from SPFacebook through OnAuth, and a set of lowercase on...
 * methods store data and then raise the matching static event, so other objects can react without
 * holding a reference. The player's details live in the localuser Hashtable and are copied into
 * OS_Player and, on some paths, into the OS_LoginManager session. Friends are kept in several
 * dictionaries that the lookup helpers search in a fixed order. Graph paging, push sends and the
 * server friend list run in coroutines, so their results and events arrive frames after the public
 * call returns.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using ANMiniJSON;
using DorroRix;
using UnityEngine.UI;

public class BRANELORFacebookManager : MonoSingletonBase<BRANELORFacebookManager> {
	public string client_id;
	public string display_name;
	/// <summary>
	/// Each static event is raised only from its matching on... method, and only when it has
	/// subscribers. Because the events are static, handlers stay attached across scenes and across
	/// instances.
	/// </summary>
	public static event Action OnLogin;
	public static event Action OnLoginFailed;
	public static event Action OnLoadLocalUser;
	public static event Action OnLoadLocalUserFailed;
	public static event Action OnRefreshLocalUser;
	public static event Action OnRefreshLocalUserFailed;
	public static event Action OnLoadAppFrends;
	public static event Action OnLoadFriends;
	public static event Action OnLoadFriendsFailed;
	public static event Action OnLogout;
	public static event Action OnLogoutFailed;
	public static event Action OnUnregister;
	public static event Action OnUnregisterFailed;
	public static event Action OnSentTicket;
	public static event Action<string,string> OnSentTicketFailed;
	public static event Action<string> OnSentInvitation;
	public static event Action<string,string> OnSentInvitationFailed;
	public static event Action OnSentMessage;
	public static event Action<string,string> OnSentMessageFailed;
	public static event Action OnPostStoryComplete;
	public static event Action<string> OnPostStoryFailed;
	public static event Action OnCaulySquareClosed;
	public static event Action OnRetrieveAppFriendsInfo;


	/// <summary>
	/// Holds the current player under user_id, nickname, message_blocked and profile_image_url. It
	/// is null after logout, unregister or clearLocaluser, and the lookups below read it whenever
	/// an id matches the session uid.
	/// </summary>
	public Hashtable localuser;
	/// <summary>
	/// Friends keyed by user_id and filled only by onReceiveFriend; all_firends_uids keeps the same
	/// ids in arrival order for index access.
	/// </summary>
	public Dictionary<string, Hashtable> all_friends;
	public List<string> all_firends_uids;
	/// <summary>
	/// Players who also use the app, keyed by user_id. Every onReceiveAppFriend overload stores the
	/// same four keys, so the lookups work whatever the source was.
	/// </summary>
	public Dictionary<string, Hashtable> app_friends;
	/// <summary>
	/// A subset of the all_friends keys whose supported_device was true. onWillSendInvitation
	/// removes an id once it has been invited, so the random pick does not offer that id again.
	/// </summary>
	public List<string> random_invitation_candidates;

	/// <summary>
	/// Filled from the game server by coRetrieveAppFriends and first created there, so it is null
	/// until that coroutine has run.
	/// </summary>
	public Dictionary<string, BRANELORSocialUser> app_friends_users;
	public List<string> app_friends_uids ;
	/// <summary>
	/// Set while coPostStory runs, so a second start returns at once.
	/// </summary>
	private bool capturing;
	private static string kRefTokenKey = "DEF_FB_REFRESH_TOKEN";
	private static string kAccTokenKey = "DEF_FB_ACCESS_TOKEN";



	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable means re-enabling the object does not add a
	/// second OnAuth handler.
	/// </summary>
	private void OnEnable() {

		SPFacebook.OnAuthCompleteAction += OnAuth;
	}
	private void OnDisable() {

		SPFacebook.OnAuthCompleteAction -= OnAuth;
	}
	/// <summary>
	/// Both getters return string.Empty until onReceiveAccessToken or onReceiveRefreshToken has
	/// stored a value under the same key.
	/// </summary>
	private string getAccessToken(){
		return SecuredPlayerPrefs.GetString(kAccTokenKey, string.Empty);
	}

	private string getRefreshToken(){
		return SecuredPlayerPrefs.GetString(kRefTokenKey, string.Empty);
	}
	void Awake () {
		// Awake creates these collections, and the friend methods clear and fill them.
		// app_friends_users and app_friends_uids are made later, in coRetrieveAppFriends.
		// DontDestroyOnLoad keeps the manager and its caches alive across scene loads.
		app_friends = new Dictionary<string, Hashtable>();
		all_friends = new Dictionary<string, Hashtable>();
		all_firends_uids = new List<string>();
		random_invitation_candidates = new List<string>();

		DontDestroyOnLoad (this);
		base.Awake ();

	}

	// Use this for initialization
	void Start () {

	}

	void init(){

	}

	private void OnInitComplete(){
		UnityEngine.Debug.Log("FB.Init completed: Is user logged in? " + SPFacebook.Instance.FB.IsLoggedIn);
	}

	void OnHideUnity(bool isGameShown) {
		UnityEngine.Debug.Log("Is game showing? " + isGameShown);
	}


	public bool isAuthenticated() {
		BRANELORSysUtil.p("isAuthenticated");
		return FB.IsLoggedIn;
	}
	public void login() {
		BRANELORSysUtil.p("login");
		SPFacebook.instance.Login(new string[] {"email,user_friends,public_profile"});
	}
	/// <summary>
	/// The decision uses SPFacebook.instance.IsLoggedIn, not the result object. On success,
	/// sessionOpenedEvent leads to onLogin and OnLogin. On failure the code only logs and raises no
	/// OnLoginFailed.
	/// </summary>
	private void OnAuth(FB_Result result){
		if(SPFacebook.instance.IsLoggedIn)
		{
			sessionOpenedEvent();	
			BRANELORSysUtil.p("Login was successful!");
		}
		else {
			UnityEngine.Debug.Log( "Failed to log in" );
		}
	}
	public void loginGuest() {
		BRANELORSysUtil.p("Guest login");
	}
	/// <summary>
	/// Concatenates the id into a fixed Graph picture address. Nothing is fetched or checked, so
	/// any string, even an empty one, yields an address.
	/// </summary>
	public static string getProfileUrl(string fid){
		return "http://graph.facebook.com/"+fid+"/picture?type=large";

	}
	public void localUser() {
		UnityEngine.MonoBehaviour.print("localUser");

		// In the editor the user comes from OS_LoginManager.testFacebookUser, and OnLoadLocalUser
		// fires before localUser returns. On devices it fires later, from the Graph callback.
		if (BRANELORSysUtil.isEditor() ) {
			localuser = new Hashtable();
			localuser.Add ("user_id", OS_LoginManager.instance.testFacebookUser.uid);
			localuser.Add ("nickname", OS_LoginManager.instance.testFacebookUser.name);
			localuser.Add ("message_blocked", false);
			localuser.Add ("profile_image_url", getProfileUrl(OS_LoginManager.instance.testFacebookUser.uid));
			// localuser is filled first because the session values are read back from it.
			OS_LoginManager.instance.setActiveSession(OS_LoginManager.LOGIN_TYPE.facebook, localuser.getString("user_id"),
				localuser.getString("nickname"),localuser.getString("profile_image_url") );

			OS_Player.instance.uid = localuser["user_id"].ToString();
			OS_Player.instance.name = localuser["nickname"].ToString();
			OS_Player.instance.profile_url = localuser ["profile_image_url"].ToString ();

			if(OnLoadLocalUser != null){
				OnLoadLocalUser();
			}
		}else {
			// Only a non-empty text response raises OnLoadLocalUser. Errors and empty responses raise
			// OnLoadLocalUserFailed; a texture response raises no event.
			FB.API("me", Facebook.HttpMethod.GET, delegate(FBResult result)  {
				if (!String.IsNullOrEmpty(result.Error)) {
					BRANELORSysUtil.p("Error Response:\n" + result.Error);
					if(OnLoadLocalUserFailed != null){
						OnLoadLocalUserFailed();
					}
				} else if (!String.IsNullOrEmpty(result.Text)) {
					BRANELORSysUtil.p("Success Response:\n" + result.Text);
					// The me response is mapped to the same four keys used for friends. OS_Player
					// is updated before setActiveSession, because the session is set from the
					// OS_Player values.
					FacebookMeResult fb_friend = Prime31.Json.decodeObject<FacebookMeResult>( Prime31.Json.jsonDecode((result.Text)) );
					localuser = new Hashtable();
					localuser.Add ("user_id", fb_friend.id);
					localuser.Add ("nickname", fb_friend.name);
					localuser.Add ("message_blocked", false);
					localuser.Add ("profile_image_url", getProfileUrl(fb_friend.id));

					OS_Player.instance.uid = localuser["user_id"].ToString();
					OS_Player.instance.name = localuser["nickname"].ToString();
					OS_Player.instance.profile_url = localuser ["profile_image_url"].ToString ();
					OS_LoginManager.instance.setActiveSession(OS_LoginManager.LOGIN_TYPE.facebook, OS_Player.instance.uid,
						OS_Player.instance.name, OS_Player.instance.profile_url);
					UnityEngine.Debug.Log("me Graph Request finished: ");
					UnityEngine.Debug.Log(result);
					if(OnLoadLocalUser != null){
						OnLoadLocalUser();
					}
				} else if (result.Texture!=null) {
					BRANELORSysUtil.p("Success Response: texture\n");
				} else {
					BRANELORSysUtil.p("Empty Response\n");
					if(OnLoadLocalUserFailed != null){
						OnLoadLocalUserFailed();
					}
				}
			}, null);		
		}

	}
	/// <summary>
	/// Rebuilds localuser from the active session, not from the network. The profile URL is used as
	/// stored rather than rebuilt from the id, and no event is raised.
	/// </summary>
	public void setLocalUser(){
		localuser = new Hashtable();
		localuser.Add ("user_id", OS_LoginManager.instance.activeSession.uid);
		localuser.Add ("nickname", OS_LoginManager.instance.activeSession.name);
		localuser.Add ("message_blocked", false);
		localuser.Add ("profile_image_url", OS_LoginManager.instance.activeSession.profileUrl);

		OS_Player.instance.uid = localuser["user_id"].ToString();
		OS_Player.instance.name = localuser["nickname"].ToString();
		OS_Player.instance.profile_url = localuser ["profile_image_url"].ToString ();

	}
	/// <summary>
	/// Empties the OS_Player fields but leaves the OS_LoginManager session alone, so uid() and
	/// isLocalUser still see the old id.
	/// </summary>
	public void clearLocaluser(){
		localuser = null;

		OS_Player.instance.uid = string.Empty;
		OS_Player.instance.name = string.Empty;
		OS_Player.instance.profile_url = string.Empty;

	}
	public void refreshLocalUser() {
		BRANELORSysUtil.p("refreshLocalUser");
	}


	/// <summary>
	/// Only all_friends, its uid list and the invitation candidates are reset here. Pages are merged
	/// into app_friends, where an id that is already present is skipped, not replaced.
	/// </summary>
	public void getFriends(Action callbck) {
		all_friends.Clear();
		all_firends_uids.Clear();
		random_invitation_candidates.Clear();

		BRANELORSysUtil.p("getFriends");
		// The editor branch decodes a fixed sample response and adds its data at once. Its paging
		// link is never followed, and callbck runs before getFriends returns.
		if(BRANELORSysUtil.isEditor() ){
			UnityEngine.MonoBehaviour.print("performing fb me/friends result");

			string result= "{\"data\":[{\"name\":\"Test Friend\",\"id\":\"100000000000001\"}],\"paging\":{\"next\":\"https://graph.facebook.com/v2.1/100000000000001/friends?access_token=ACCESS_TOKEN_PLACEHOLDER&limit=5000&offset=5000&__after_id=CURSOR_PLACEHOLDER\"},\"summary\":{\"total_count\":2}}";
			FacebookFriendsResult friends = Prime31.Json.decodeObject<FacebookFriendsResult>(Prime31.Json.decode(result));
			foreach (FacebookFriend fb_friend in friends.data) {
				onReceiveAppFriend(fb_friend);
			}
			callbck();

		} else {
			// Every outcome calls callbck exactly once: directly on an error or an empty body, or
			// at the end of coProcessingPaging.
			SPFacebook.Instance.FB.API ("me/friends",FB_HttpMethod.GET,delegate(FB_Result result) {
				if (!String.IsNullOrEmpty(result.Error)) {
					BRANELORSysUtil.p("Error Response:\n" + result.Error);
					callbck();
				} else if (!String.IsNullOrEmpty(result.RawData)) {
					BRANELORSysUtil.p("Success Response:\n" + result.RawData);
					FacebookFriendsResult friends = Prime31.Json.decodeObject<FacebookFriendsResult>(Prime31.Json.decode(result.RawData));
					StartCoroutine (coProcessingPaging (friends, callbck));

				} else {
					BRANELORSysUtil.p("Empty Response\n");
					callbck();
				}
			});
		}
	}

	/// <summary>
	/// Merges one page into app_friends, then fetches paging.next with a plain WWW request and
	/// recurses on the decoded page. Across the whole chain the callback runs exactly once: when a
	/// page has no next link, or when a follow-up request fails. For example, three pages give
	/// three nested coroutines and one callback, from the innermost.
	/// </summary>
	IEnumerator coProcessingPaging(FacebookFriendsResult friends, Action callback ){
		foreach(FacebookFriend fb_friend in friends.data){
			onReceiveAppFriend(fb_friend);
		}
		if(friends.paging != null && friends.paging.has("next")){

			UnityEngine.MonoBehaviour.print("dddd:"+friends.paging["next"].ToString());
			// The using block spans the recursive wait, so each page's WWW is disposed only after
			// all later pages have been handled.
			using(WWW www = new WWW(friends.paging["next"].ToString())){

				// Wait for request to complete.
				yield return www;
				BRANELORSysUtil.p ("rt:" + www.text);
				FacebookFriendsResult rt = www.error == null ? Prime31.Json.decodeObject<FacebookFriendsResult>( Prime31.Json.jsonDecode(www.text) ) : null;
				// A page that fails or is no friends list ends the paging with what has arrived.
				if (rt == null || rt.data == null) {
					callback();
					yield break;
				}
				UnityEngine.MonoBehaviour.print("rt:"+rt.data.Count);

				yield return StartCoroutine(coProcessingPaging( rt, callback));
			}
		}else{
			callback();

		}
	}
	/// <summary>
	/// A recipient found in app_friends or all_friends gets the message through
	/// Kakao_Android.sendMsg. Anyone else gets a server push, and only when both the title and the
	/// text are non-empty. The push path passes show_feedback false, so it raises no sent or failed
	/// event.
	/// </summary>
	public void sendMsg(string id, string titleForPush, string msg,KKHomeManager.KK_MESSAGE_TYPE type, string templateId, string excuteURL, string image, string senderNick, string score) {
		BRANELORSysUtil.p("sendMsg");
		if (canSendKakaoMessage (id)) {
			UnityEngine.MonoBehaviour.print("send using kk: template:"+templateId);
			Kakao_Android.sendMsg(id, msg, (int)type, templateId, excuteURL, image, senderNick, score);

		}else{
			UnityEngine.MonoBehaviour.print("send push:"+id);
			if(!titleForPush.Equals(string.Empty) && !msg.Equals(string.Empty)){
				StartCoroutine(sendPush( type, id, titleForPush, msg, false, false));
			}
		}
	}
	/// <summary>
	/// The push status is reported neither to the caller nor through any event.
	/// </summary>
	public void sendPushMsg(string to, string title, string msg, bool show_only_offline){
		StartCoroutine (coSendPush (to, title, msg, show_only_offline));
	}

	private IEnumerator coSendPush(string to, string title, string msg, bool show_only_offline){
		MCSWWW www = new MCSWWW(BRANELORServerUtil.instance.getURL_send_push(to, title, msg, show_only_offline));
		yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));
		if(www.wwwStatus == MCSWWW.WWW_STATUS.ok){
		}
	}

	/// <summary>
	/// The sent and failed callbacks run only when show_feedback is true, and only for the
	/// invitation and message types. Other types finish without any callback.
	/// </summary>
	private IEnumerator sendPush( KKHomeManager.KK_MESSAGE_TYPE mType, string to, string title, string msg, bool show_only_offline, bool show_feedback){
		MCSWWW www = new MCSWWW(BRANELORServerUtil.instance.getURL_send_push(to, title, msg, show_only_offline));
		yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));
		if(www.wwwStatus == MCSWWW.WWW_STATUS.ok){
			if(show_feedback) {
				if(mType == KKHomeManager.KK_MESSAGE_TYPE.invitation){
					onSentTicket(string.Empty);
				}else if(mType == KKHomeManager.KK_MESSAGE_TYPE.message){
					onSentMessage(string.Empty);
				}
			}
		}else{
			if(show_feedback) {
				if(mType == KKHomeManager.KK_MESSAGE_TYPE.invitation){
					onSentTicketFailed(string.Empty);
				}else if(mType == KKHomeManager.KK_MESSAGE_TYPE.message){
					onSentMessageFailed(string.Empty);
				}
			}
		}
	}
	/// <summary>
	/// localuser and OS_Player are cleared before the SDK logout. onLogout then clears the friend
	/// caches and the leaderboard and raises OnLogout without waiting for any reply from the SDK.
	/// </summary>
	public void logout() {
		BRANELORSysUtil.p("logout");
		clearLocaluser();
		SPFacebook.Instance.FB.Logout();
		onLogout(null);
	}
	public void unregister() {
		UnityEngine.MonoBehaviour.print("unregister");
	}
	public void clearRegistration() {
		BRANELORSysUtil.p("clearRegistration");
	}

	public void sendPaymentInfo(string price) {
		BRANELORSysUtil.p(" ********      sendPaymentInfo" + price);
	}
	public void postStory() {
		BRANELORSysUtil.p(" ********      postStory");
	}
	/// <summary>
	/// Saves a screenshot and waits two frames. It then passes the saved file, app_screenshot.png
	/// under persistentDataPath, to Kakao_Android.postStory together with the localized default
	/// body text.
	/// </summary>
	IEnumerator coPostStory(){
		if(capturing){
			yield break;
		}
		capturing = true;
		yield return StartCoroutine(BRANELORSysUtil.saveScreenshotToDoccuments());
		yield return null;
		string imagePath = System.IO.Path.Combine(Application.persistentDataPath, "app_screenshot.png");
		yield return null;
		Kakao_Android.postStory(imagePath, TextManager.GetText("POST_KAKAOSTORY_DEFAULT_BODY"));
		capturing = false;
	}

	//--callbacks----------------
	public void onPostStoryComplete(string dummy){
		if(OnPostStoryComplete != null){
			OnPostStoryComplete();
		}
	}
	public void onPostStoryFailed(string err){
		if(OnPostStoryFailed != null){
			OnPostStoryFailed(err);
		}
	}
	public void onSendPaymentInfoComplete(string dummy) {
		BRANELORSysUtil.p("onSendPaymentInfoComplete:" + dummy);
	}
	public void onSendPaymentInfoFailed(string err) {
		BRANELORSysUtil.p("onSendPaymentInfoFailed:" + err);
	}
	/// <summary>
	/// The error text is split on '|' and the first two pieces go to the event, so the text needs
	/// at least one '|'. For example, "a|b|c" passes ("a", "b").
	/// </summary>
	public void onSentMessageFailed(string error) {
		string[] parts = error.Split('|');
		BRANELORSysUtil.p("onSentMessageFailed:" + error);
		if(OnSentMessageFailed != null){
			OnSentMessageFailed(parts[0], parts[1]);
		}
	}
	public void onSentMessage(string dummy) {
		BRANELORSysUtil.p("onSentMessage");
		if(OnSentMessage != null){
			OnSentMessage();
		}
	}
	public void onSentTicketFailed(string error) {
		string[] parts = error.Split('|');
		BRANELORSysUtil.p("onSentMessageFailed:" + error);
		if(OnSentTicketFailed != null){
			OnSentTicketFailed(parts[0], parts[1]);
		}
	}
	public void onSentTicket(string dummy) {
		BRANELORSysUtil.p("onSentMessage");
		if(OnSentTicket != null){
			OnSentTicket();
		}
	}


	/// <summary>
	/// Raises the event first and then always shows an alert. The title gets the second piece in
	/// parentheses. The body gets the text from getKakaoErrorMessage on a new line, but only when
	/// that text is non-empty.
	/// </summary>
	public void onSentInvitationFailed(string error) {
		string[] parts = error.Split('|');
		BRANELORSysUtil.p("onSentMessageFailed:" + error);
		if(OnSentInvitationFailed != null){
			OnSentInvitationFailed(parts[0], parts[1]);
		}

		string errStr = KKHomeManager.instance.getKakaoErrorMessage (parts [1]);
		string addendum = errStr.Equals (string.Empty) ? string.Empty : "\n" + errStr;
		KKHomeManager.instance.alert (TextManager.GetText ("INVITATION_SENT_FAIL_TITLE") + "(" + parts [1] + ")" , TextManager.GetText ("INVITATION_SENT_FAIL_BODY") + addendum);
	}

	public void onSentInvitation(string id) {
		BRANELORSysUtil.p("onSentInvitation:" + id);
		if(OnSentInvitation != null){
			OnSentInvitation(id);		
		}
	}
	/// <summary>
	/// Each token is stored under its own key and saved right away. The private getters near the
	/// top read the same keys.
	/// </summary>
	public void onReceiveRefreshToken(string token) {
		BRANELORSysUtil.p("onReceiveRefreshToken");
		SecuredPlayerPrefs.SetString(kRefTokenKey, token);
		SecuredPlayerPrefs.Save();
	}
	public void onReceiveAccessToken(string token) {
		BRANELORSysUtil.p("onReceiveAccessToken");
		SecuredPlayerPrefs.SetString(kAccTokenKey, token);
		SecuredPlayerPrefs.Save();
	}
	/// <summary>
	/// The JSON must decode to an object holding user_id, nickname and profile_image_url. ToString
	/// is used, so a numeric user_id also works. Unlike localUser, this path leaves the
	/// OS_LoginManager session unchanged.
	/// </summary>
	public void onLoadLocalUser(string data) {
		BRANELORSysUtil.p(" **** onLoadLocalUser:" + data);
		localuser = (Hashtable)DorroRix.MiniJSON.jsonDecode(data);
		OS_Player.instance.uid = localuser["user_id"].ToString();
		OS_Player.instance.name = localuser["nickname"].ToString();
		OS_Player.instance.profile_url = localuser ["profile_image_url"].ToString ();

		ResultLogger.logObject(localuser);
		if(OnLoadLocalUser != null){
			OnLoadLocalUser();
		}
	}
	public void onLocalUserFailed(string dummy) {
		BRANELORSysUtil.p("onLocalUserFailed");
		if(OnLoadLocalUserFailed != null){
			OnLoadLocalUserFailed();
		}
	}
	/// <summary>
	/// Replaces localuser but, unlike onLoadLocalUser, copies nothing into OS_Player.
	/// </summary>
	public void onRefreshLocalUser(string data) {
		BRANELORSysUtil.p(" **** onLoadLocalUser:" + data);
		localuser = (Hashtable)DorroRix.MiniJSON.jsonDecode(data);
		if(OnRefreshLocalUser != null){
			OnRefreshLocalUser();
		}
	}
	public void onRefreshLocalUserFailed(string dummy) {
		if(OnRefreshLocalUserFailed != null){
			OnRefreshLocalUserFailed();
		}
	}

	public void onGetFriendsFailed(string dummy) {
		BRANELORSysUtil.p("onGetFriendsFailed");
		if(OnLoadFriendsFailed != null){
			OnLoadFriendsFailed();
		}
	}
	public void onLoadFriends(string dummy) {
		BRANELORSysUtil.p("onLoadFriends:");
		if(OnLoadFriends != null){
			OnLoadFriends();
		}
	}
	public void onLoadAppFriends(string dummy) {
		BRANELORSysUtil.p("onLoadAppFriends:");
		if(OnLoadAppFrends != null){
			OnLoadAppFrends();
		}
	}
	/// <summary>
	/// Empties every friend collection built from the social callbacks. The server-side
	/// app_friends_users is left as it is.
	/// </summary>
	private void clearFriendsCache(){
		all_friends.Clear();
		all_firends_uids.Clear();
		random_invitation_candidates.Clear();
		app_friends.Clear();
	}
	/// <summary>
	/// A missing file is skipped, and any exception while deleting is swallowed so that
	/// unregistering can continue.
	/// </summary>
	public void deleteProfileImag(string uid){
		string path = KakaoLBManager.getFBCacheDir() + KakaoLBManager.fbImgFileNm(uid);
		BRANELORSysUtil.p(" ****  deleteProfileImag:" + uid + " ;" + path );
		if(File.Exists(path)){
			try{
				
				BRANELORSysUtil.p(" Delete;" + path );
				File.Delete(path);
			}catch(Exception){
				
			}
		}
	}
	/// <summary>
	/// The profile image is deleted first because its file name is built from localuser's user_id,
	/// and localuser is set to null right after.
	/// </summary>
	public void onUnregister(string dummy) {
		BRANELORSysUtil.p("onUnregister");
		deleteProfileImag(localuser["user_id"].ToString());
		clearFriendsCache();
		localuser = null;


		BRANELORLeaderboard.instance.clear();
		if(OnUnregister != null){
			OnUnregister();
		}

	}
	public void onUnregisterFailed(string dummy) {
		BRANELORSysUtil.p("onUnregisterFailed");
		if(OnUnregisterFailed != null){
			OnUnregisterFailed();
		}
	}
	/// <summary>
	/// Called by logout, and also directly. It clears the friend caches and the leaderboard before
	/// subscribers hear OnLogout, so they see empty data.
	/// </summary>
	public void onLogout(string dummy) {
		BRANELORSysUtil.p("onLogout");
		clearFriendsCache();

		localuser = null;

		BRANELORLeaderboard.instance.clear();
		if(OnLogout != null){
			OnLogout();
		}
	}
	public void onLogoutFailed(string dummy) {
		BRANELORSysUtil.p("onLogoutFailed");
		if(OnLogoutFailed != null){
			OnLogoutFailed();
		}
	}
	private void sessionOpenedEvent(){
		onLogin(null);
	}
	public void onLogin(string dummy) {
		BRANELORSysUtil.p("onLogin");
		if(OnLogin != null){
			OnLogin();
		}
	}
	public void onLoginFailed(string dummy) {
		BRANELORSysUtil.p("onLoginFailed");
		if(OnLoginFailed != null){
			OnLoginFailed();
		}
	}

	/// <summary>
	/// Decodes a JSON friend and keeps the first entry for each user_id. A later entry with the
	/// same id is dropped, not merged.
	/// </summary>
	public void onReceiveAppFriend(string friend) {
		BRANELORSysUtil.p(" **** onReceiveAppFriend:" + friend);
		Hashtable fnd = (Hashtable)DorroRix.MiniJSON.jsonDecode(friend);
		if(!app_friends.ContainsKey(fnd["user_id"].ToString())){
			app_friends.Add(fnd["user_id"].ToString(), fnd);
		}
	}
	/// <summary>
	/// Graph friends get a built picture URL and message_blocked set to false, which matches the
	/// keys the lookup helpers read.
	/// </summary>
	public void onReceiveAppFriend(FacebookFriend friend) {
		BRANELORSysUtil.p(" **** onReceive Facebook AppFriend:" + friend);
		Hashtable fnd = new Hashtable() ;
		fnd.Add ("user_id", friend.id);
		fnd.Add ("nickname", friend.name);
		fnd.Add ("profile_image_url", getProfileUrl(friend.id));
		fnd.Add ("message_blocked", false);

		if(!app_friends.ContainsKey(fnd["user_id"].ToString())){
			app_friends.Add(fnd["user_id"].ToString(), fnd);
		}
	}

	/// <summary>
	/// Game-service players keep their own icon URL. Their playerId becomes user_id, so they share
	/// app_friends with the other sources.
	/// </summary>
	public void onReceiveAppFriend(GooglePlayerTemplate friend) {
		
		Hashtable fnd = new Hashtable() ;

		BRANELORSysUtil.p("adding app friend:"+friend.playerId);
		fnd.Add ("user_id", friend.playerId);
		fnd.Add ("nickname", friend.name);
		fnd.Add ("profile_image_url", friend.iconImageUrl);
		fnd.Add ("message_blocked", false);

		if(!app_friends.ContainsKey(fnd["user_id"].ToString())){
			app_friends.Add(fnd["user_id"].ToString(), fnd);
		}
	}

	/// <summary>
	/// Adds to all_friends without a presence check, so a repeated user_id makes Dictionary.Add
	/// throw before the uid list is touched. supported_device must be present and parse as a
	/// boolean; only true adds the id to the candidates.
	/// </summary>
	public void onReceiveFriend(string friend) {
		BRANELORSysUtil.p("***onReceiveFriend: " + friend);
		Hashtable fnd = (Hashtable)DorroRix.MiniJSON.jsonDecode(friend);
		all_friends.Add(fnd["user_id"].ToString(), fnd);
		all_firends_uids.Add(fnd["user_id"].ToString());
		if(bool.Parse(fnd["supported_device"].ToString())){
			random_invitation_candidates.Add(fnd["user_id"].ToString());
		}
	}

	/// <summary>
	/// Returns null for any n at or past the end. For example, with 2 uids, n = 2 gives null. n
	/// must not be negative.
	/// </summary>
	public string getAllFirendsUidByIndex(int n){
		if(all_firends_uids.Count > n){
			return all_firends_uids[n];
		}
		return null;
	}
	public void onClearRegistration(string dummy) {
		BRANELORSysUtil.p("onClearRegistration");
	}

	public void onClearRegistrationFailed(string dummy) {
		BRANELORSysUtil.p("onClearRegistrationFailed");
	}

	public void onCloseCaulySquareOfferwall(string dummy){
		
		if(OnCaulySquareClosed != null){
			OnCaulySquareClosed();
		}
	}

	public void onWillSendInvitation(string id){
		random_invitation_candidates.Remove(id);
	}
	/// <summary>
	/// Integer Random.Range excludes the maximum, so with 3 candidates the index is 0, 1 or 2.
	/// Candidates are always added together with their all_friends entry, so the lookup finds them.
	/// null means no candidates are left.
	/// </summary>
	public Hashtable KKUserInvitationCanditate(){
		if(random_invitation_candidates.Count > 0){
			int rdx = UnityEngine.Random.Range(0, random_invitation_candidates.Count);
			string uid = random_invitation_candidates[rdx];
			return all_friends[uid];
		}
		return null;
	}

	/// <summary>
	/// Compares against the OS_LoginManager session uid, not localuser, so it still matches after
	/// clearLocaluser.
	/// </summary>
	public bool isLocalUser(string id){
		return uid().Equals(id);
	}
	public string uid(){
		return OS_LoginManager.instance.activeSession.uid;
	}
	/// <summary>
	/// The three lookups share one order: the local user, then all_friends, then app_friends, and
	/// the first match wins. When nothing matches, each has its own fallback: null here, the
	/// NO_NAME text for names, and false for message blocking.
	/// </summary>
	public string getProfileThumbUrl(string id){
		if(isLocalUser(id)){
			return localuser["profile_image_url"].ToString();
		}else  if(all_friends.ContainsKey(id)){
			return all_friends[id]["profile_image_url"].ToString();
		}else  if(app_friends.ContainsKey(id)){
			return app_friends[id]["profile_image_url"].ToString();
		}
		return null;
	}
	public string getKKNameById(string id){
		if(isLocalUser(id)){
			return localuser["nickname"].ToString();
		}else  if(all_friends.ContainsKey(id)){
			return all_friends[id]["nickname"].ToString();
		}else if(app_friends.ContainsKey(id)){
			return app_friends[id]["nickname"].ToString();
		}
		return TextManager.GetText("NO_NAME");
	}
	public bool getMessageBlocked(string id){
		if(isLocalUser(id)){
			return bool.Parse(localuser["message_blocked"].ToString());
		}else  if(all_friends.ContainsKey(id)){
			return bool.Parse(all_friends[id]["message_blocked"].ToString());
		}else  if(app_friends.ContainsKey(id)){
			return bool.Parse(app_friends[id]["message_blocked"].ToString());
		}
		return false;
	}
	/// <summary>
	/// Unknown ids, and entries without supported_device, count as supported; this includes every
	/// app friend.
	/// </summary>
	public bool getSupportedDevice(string id){
		if(all_friends.ContainsKey(id) && all_friends[id].ContainsKey("supported_device")){
			return bool.Parse(all_friends[id]["supported_device"].ToString());
		}
		return true;
	}


	/// <summary>
	/// Walks the keys up to the randomly chosen position. Dictionary order is not defined, so the
	/// randomness comes only from rdx. With no entries, Range(0, 0) returns 0, the loop does not
	/// run, and null is returned.
	/// </summary>
	public string pickRandomAppFriends(){
		int rdx = UnityEngine.Random.Range(0, app_friends_users.Count);
		int i=0;
		foreach(string k in app_friends_users.Keys){
			if(i==rdx){
				return k;
			}
			i++;
		}
		return null;
	}
	/// <summary>
	/// sendMsg uses this to choose between Kakao_Android and a server push.
	/// </summary>
	public bool canSendKakaoMessage(string to){
		return (app_friends.ContainsKey(to) || all_friends .ContainsKey(to));
	}

	public void retrieveAppFriends(){
		StartCoroutine(coRetrieveAppFriends());
	}

	/// <summary>
	/// The server friend collections are cleared or created before the request. If the request
	/// fails they stay empty, and OnRetrieveAppFriendsInfo is not raised.
	/// </summary>
	private IEnumerator coRetrieveAppFriends(){
		if(app_friends_users != null){
			app_friends_users.Clear();
			app_friends_uids.Clear();
		}else{
			app_friends_users =  new  Dictionary<string, BRANELORSocialUser>();;
			app_friends_uids = new List<string>();
		}
		MCSWWW www = new MCSWWW(BRANELORServerUtil.instance.getURL_app_friends() );
		yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));
		if(www.wwwStatus == MCSWWW.WWW_STATUS.ok){
			Hashtable rt = (Hashtable)DorroRix.MiniJSON.jsonDecode(www.www.text);
			// The leaderboard is cleared only after a successful response, so a failed request
			// keeps the old ranking.
			BRANELORLeaderboard.instance.clear();
			ArrayList users = rt["app_friends"] as ArrayList;
			for(int i=0;i<users.Count; i++){
				// Ranks follow the response order starting at 1, so the first entry gets rank 1
				// and the fifth gets rank 5.
				BRANELORSocialUser ku = BRANELORLeaderboard.instance.getSocialUser(users[i] as Hashtable, i+1);
				BRANELORLeaderboard.instance.AddEntry(ku);
				// The player has a row in the ranking but is no friend of their own.
				if((users[i] as Hashtable)["uid"] as string == BRANELORServerUtil.instance.uid) continue;
				app_friends_users.Add((users[i] as Hashtable)["uid"] as string, ku);
				app_friends_uids.Add((users[i] as Hashtable)["uid"] as string);
			}
			UnityEngine.MonoBehaviour.print("got friends:"+app_friends_users.Count);
			if(OnRetrieveAppFriendsInfo != null){
				OnRetrieveAppFriendsInfo();
			}
		}
	}
	public void sendInviteMsg(string to) {
		// Random.Range(0,3) picks 0, 1 or 2, formatted as two digits, so the text key is
		// __SEND_INVITE_00, _01 or _02. ##SENDER## and ##RECEIVER## are then replaced with the
		// local name and the recipient's name.
		string msg = TextManager.GetText("__SEND_INVITE_"+UnityEngine.Random.Range(0,3).ToString("00"));

		sendMsg(to, string.Empty, 
			msg.Replace("##SENDER##",localuser["nickname"].ToString())
			.Replace("##RECEIVER##",getKKNameById(to)),
			KKHomeManager.KK_MESSAGE_TYPE.invitation, GameProgressManager.GetInstance().KakaoMsgTemplates["invite"].ToString(), string.Empty, GameProgressManager.GetInstance().KakaoMsgTemplates["kInviteMsgImgUrl"].ToString(), 
			localuser["nickname"].ToString(),string.Empty);
		// The candidate is removed even when nothing was sent. Because the push title is empty, a
		// recipient outside both friend maps gets no message.
		onWillSendInvitation (to);
	}

	/// <summary>
	/// Returns a one-element list holding the filter name; none gives null.
	/// </summary>
	public static List<object> getFriendsFilter(FRIENDS_FILTER filter ) {
		if(filter == FRIENDS_FILTER.app_non_users){
			return Json.Deserialize("[\"app_non_users\"]") as List<object>;
		}else if(filter == FRIENDS_FILTER.app_users){
			return Json.Deserialize("[\"app_users\"]") as List<object>;
		}
		return null;
	}

	public enum FRIENDS_FILTER{
		none,
		app_users,
		app_non_users,
	}

	/// <summary>
	/// Feeds fixed JSON through the same callbacks that devices use, giving the editor a local
	/// user, two all_friends entries and one app friend. OS_Player.instance.uid is placed unquoted
	/// as user_id, so it must already be numeric for the JSON to decode. Only the friend whose
	/// supported_device is true becomes an invitation candidate.
	/// </summary>
	public void editorTestData() {
		UnityEngine.MonoBehaviour.print("editorTestData");
		onLoadLocalUser("{\"status\":0,\"nickname\":\"TestPlayer\",\"profile_image_url\":\"http://graph.facebook.com/"+OS_Player.instance.uid+"/picture?type=large\",\"user_id\":"+OS_Player.instance.uid
			+",\"hashed_talk_user_id\":\"HASHED_ID_01\",\"message_blocked\":true}");
		int ci = 0;
		for(int i=0;i<1;i++){
			onReceiveFriend("{\"user_id\":-10000000000000001,\"message_blocked\":false,\"profile_image_url\":\"http://images.example/profile_01.jpg\",\"friend_nickname\":\"\",\"hashed_talk_user_id\":\"HASHED_ID_02\",\"supported_device\":false,\"nickname\":\"TESTER\"}");
			onReceiveFriend("{\"user_id\":10000000000000002,\"message_blocked\":false,\"profile_image_url\":\"https://images.example/profile_02.jpg\",\"friend_nickname\":\"\",\"hashed_talk_user_id\":\"HASHED_ID_03\",\"supported_device\":true,\"nickname\":\""+ci.ToString() + "_name_"+i.ToString()+"\"}");
			ci++;
		}
		onReceiveAppFriend(" {\"nickname\":\"KK123\",\"profile_image_url\":\"https://images.example/profile_02.jpg\",\"user_id\":10000000000000003,\"message_blocked\":true,\"friend_nickname\":\"\",\"hashed_talk_user_id\":\"HASHED_ID_04\"}");
	}

}
