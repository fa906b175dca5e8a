/*
 * Wraps the SPFacebook plugin in a persistent singleton. Awake hooks its init, auth, focus and
 * app-request events and starts initialization. Each event is relayed to the callback stored by
 * the method that started it: login, inviteNonAppFriends or CheckLike. When init finishes with a
 * logged-in user, and after each game over, it checks whether the user likes the configured page.
 * If no reward has been recorded yet, it sends two reward clicks to the server and sets
 * isLikeRewarded. Only one pending callback of each kind is held, and a new call replaces the
 * earlier one.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Prime31;
using ANMiniJSON;
using Facebook;
using DorroRix;
using Lanlara;
public class BRANELORFacebookActionManager : MonoSingletonBase<BRANELORFacebookActionManager> {
	public enum FRIENDS_FILTER {
		none,
		app_users,
		app_non_users,
	};

	/// <summary>
	/// LikePage opens FacebookPageUrl. FacebookPageID is used by the like check and inside the
	/// reward click ids, e.g. "fb_coin_" followed by the ID.
	/// </summary>
	public string FacebookPageUrl="https://www.facebook.com/lanlara";
	public string FacebookPageID="YOUR_FACEBOOK_PAGE_ID";
	private Action<bool> _loginCallback;

	private void SPFacebook_instance_OnAuthCompleteAction (FB_Result obj)
	{
		// Only a login started here (login(callback)) has a callback; BRANELORFacebookManager's own is answered there.
		if (_loginCallback == null) return;
		if (obj.Error!=null) {
			_loginCallback (false);
			return;
		}
		if(SPFacebook.instance.FB.IsLoggedIn){
			_loginCallback (true);
		}else{
			_loginCallback (false);
		}
	}

	/// <summary>
	/// Set by localUser from the "me" Graph response. It stays null until that response decodes,
	/// which never happens in the editor.
	/// </summary>
	public FacebookMeResult me;

	private Action<FB_AppRequestResult> _appRequestResultcb;

	/// <summary>
	/// Persistent flag where 1 means the like reward was sent. Any other value lets
	/// checkLikeAndRewardIfNeeded try again.
	/// </summary>
	public BRANELORPersistentInt isLikeRewarded;

	void OnEnable(){
		Lanlara.ToyEngine.OnGameOver += ToyEngine_OnGameOver;
	}

	/// <summary>
	/// SPFacebook handlers are added once in Awake but removed here, while OnEnable re-adds only
	/// the game-over handler.
	/// </summary>
	void OnDisable(){
		if (SPFacebook.instance != null) {
			SPFacebook.OnAuthCompleteAction -= SPFacebook_instance_OnAuthCompleteAction;
			SPFacebook.OnInitCompleteAction -= OnInitComplete;
			SPFacebook.OnFocusChangedAction -= OnHideUnity;
			SPFacebook.OnAppRequestCompleteAction -= SPFacebook_instance_OnAppRequestCompleteAction;
		}
		Lanlara.ToyEngine.OnGameOver -= ToyEngine_OnGameOver;
	}

	/// <summary>
	/// Handlers are attached before Init so the completion event reaches OnInitComplete.
	/// DontDestroyOnLoad keeps this instance across scenes.
	/// </summary>
	void Awake(){
		base.Awake ();
		DontDestroyOnLoad (this);
		SPFacebook.OnInitCompleteAction += OnInitComplete;
		SPFacebook.OnAuthCompleteAction += SPFacebook_instance_OnAuthCompleteAction;
		SPFacebook.OnFocusChangedAction += OnHideUnity;
		SPFacebook.OnAppRequestCompleteAction += SPFacebook_instance_OnAppRequestCompleteAction;
		SPFacebook.instance.Init ();
	}
		
	private void OnInitComplete ()
	{
		Debug.Log("BRANELORFacebookActionManager FB.Init completed: Is user logged in? " + SPFacebook.instance.FB.IsLoggedIn);
		// A session already logged in at init triggers the like check without waiting for a game
		// over.
		if (isAuthenticated ()) {
			checkLikeAndRewardIfNeeded();
		}
	}
	
	private void OnHideUnity(bool isGameShown)
	{
		Debug.Log("Is game showing? " + isGameShown);
	}

	/// <summary>
	/// Reads the SDK login state directly and answers at once, with no callback.
	/// </summary>
	public bool isAuthenticated(){
		BRANELORSysUtil.p ("isAuthenticated");
		return FB.IsLoggedIn;
	}

	/// <summary>
	/// The callback runs when auth completes, through SPFacebook_instance_OnAuthCompleteAction.
	/// Calling login again before then replaces the earlier callback, which is never called.
	/// </summary>
	public void login(Action<bool> callback){
		BRANELORSysUtil.p ("login");
		_loginCallback = callback;
		SPFacebook.instance.Login(new string[]{"email,user_likes,user_friends,public_profile"});

	}

	/// <summary>
	/// Only builds the Graph picture URL for a user id; no request is made here.
	/// </summary>
	public static string getProfileUrl(string fid){
		return "http://graph.facebook.com/" + fid + "/picture?type=large";
	}


	/// <summary>
	/// Works asynchronously: me changes only when the response text decodes. Errors, textures and
	/// empty responses are just logged.
	/// </summary>
	public void localUser(){
		print ("localUser");
		if (BRANELORSysUtil.isEditor ())
			return;
		FB.API("me", HttpMethod.GET, (FBResult result) => {
			if (!string.IsNullOrEmpty(result.Error)) {
				BRANELORSysUtil.p("Error Response:\n" + result.Error);
			}
			else if (!string.IsNullOrEmpty(result.Text)) {
				BRANELORSysUtil.p("Success Response:\n" + result.Text);
				me = Prime31.Json.decodeObject<FacebookMeResult>(Prime31.Json.jsonDecode(result.Text));
			}
			else if (result.Texture != null) {
				BRANELORSysUtil.p("Success Response: texture\n");
			}
			else {
				BRANELORSysUtil.p("Empty Response\n");
			}
		});
	}

	/// <summary>
	/// Returns a one-element list, e.g. app_users gives ["app_users"], which is passed as the
	/// app-request filter. The none value gives null.
	/// </summary>
	public static List<object> getFriendsFilter(FRIENDS_FILTER filter){
		if (filter == FRIENDS_FILTER.app_non_users) {
			return ANMiniJSON.Json.Deserialize ("[\"app_non_users\"]") as List<object>;
		}
		if(filter==FRIENDS_FILTER.app_users){
			return ANMiniJSON.Json.Deserialize ("[\"app_users\"]") as List<object>;
		}
		return null;
	}
	/// <summary>
	/// Inviting the non app friends.
	/// </summary>
	/// <param name="excludeIds">Exclude identifiers.</param>
	public void inviteNonAppFriends(string[] excludeIds, Action<FB_AppRequestResult> cb){
		print ("open FB invite window");
		if (excludeIds != null) {
			for (int i=0; i<excludeIds.Length; i++) {
				print ("exclude:" + excludeIds [i]);
			}
		}
		_appRequestResultcb = cb;
		SPFacebook.instance.AppRequest (TextManager.GetText("FB_INVITE_MSG"), null, getFriendsFilter(FRIENDS_FILTER.app_non_users),excludeIds, null, string.Empty, TextManager.GetText("FB_INVITE_TITLE"));
	}

	void SPFacebook_instance_OnAppRequestCompleteAction (FB_AppRequestResult obj)
	{
		if (_appRequestResultcb != null) {
			_appRequestResultcb (obj);
		}
	}
	
	#region Like
	private bool hasNeverRewarded(){
		return isLikeRewarded.val != 1;
	}

	/// <summary>
	/// Example: flag 0, coin reward 0 and ticket reward 5 gives true. With flag 1 it gives false
	/// whatever the config says.
	/// </summary>
	public bool needEncourageLike(){
		return hasNeverRewarded () && (BRANELORServerGameSettingConfigManager.instance.config.fbLikeRewardCoin > 0 ||
			BRANELORServerGameSettingConfigManager.instance.config.fbLikeRewardTicket > 0);
	}

	/// <summary>
	/// Sends two separate clicks, one for coins and one for tickets, with values taken from server
	/// config. The flag is set right after sending without waiting for replies, so a failed click
	/// only prints "fail".
	/// </summary>
	private void rewardLike(){
		print ("BRANELORFacebookActionManager rewardLike");
		BRANELORServerUtil.instance.sendClick (() => {
		}, () => {
			print("fail")	;
		}, "click_code", "fb_like", "click_id", string.Format("fb_coin_{0}",FacebookPageID),
		             "reward_type", "coins", "reward_value", BRANELORServerGameSettingConfigManager.instance.config.fbLikeRewardCoin);
		BRANELORServerUtil.instance.sendClick (() => {
		}, () => {
			print("fail")	;
		}, "click_code", "fb_like", "click_id", string.Format("fb_ticket_{0}",FacebookPageID),
		             "reward_type", "tickets", "reward_value", BRANELORServerGameSettingConfigManager.instance.config.fbLikeRewardTicket);
		isLikeRewarded.val = 1;
	}
	/// <summary>
	/// Runs at init when logged in and on every game over. Once the flag is 1, it does nothing.
	/// </summary>
	private void checkLikeAndRewardIfNeeded(){
		print ("BRANELORFacebookActionManager checkLikeAndRewardIfNeeded");
		if (hasNeverRewarded ()) {
			CheckLike ((like)=>{
				print ("BRANELORFacebookActionManager check like result:"+like);
				if(like){
					this.rewardLike ();
				}
			});
		}
	}

	void ToyEngine_OnGameOver (ToyEngine obj)
	{
		print ("BRANELORFacebookActionManager ToyEngine_OnGameOver ToyEngine_OnGameOver");
		checkLikeAndRewardIfNeeded ();
	}

	/// <summary>
	/// Only opens the page. The reward waits for the next init or game-over check.
	/// </summary>
	public void LikePage ()
	{
		Application.OpenURL (FacebookPageUrl);
	}

	private Action<bool> _likeCallBack;

	/// <summary>
	/// If the plugin already knows about the like, this answers at once. Otherwise it subscribes
	/// OnLikesLoaded and loads likes, answering later.
	/// </summary>
	public void CheckLike (Action<bool> likeCallBack)
	{
		print("BRANELORFacebookActionManager check like");
		_likeCallBack = likeCallBack;
		if (SPFacebook.instance.IsUserLikesPage (SPFacebook.instance.UserId, FacebookPageID)) {
			_likeCallBack(true);
		}else{
			SPFacebook.OnLikesListLoadedAction += OnLikesLoaded;
			SPFacebook.instance.LoadLikes(SPFacebook.instance.UserId, FacebookPageID);
		}
	}
	
	/// <summary>
	/// Asks the plugin again after loading instead of reading result. It then unsubscribes itself
	/// so each load answers once.
	/// </summary>
	private void OnLikesLoaded (FB_Result result)
	{
		if (SPFacebook.instance.IsUserLikesPage(SPFacebook.instance.UserId, FacebookPageID))
		{
			_likeCallBack(true);
		}
		else
		{
			_likeCallBack(false);
		}
		SPFacebook.OnLikesListLoadedAction -= OnLikesLoaded;
	}
	#endregion

}
