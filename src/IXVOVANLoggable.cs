/*
 * Connects social-login events to the game's loading flow. Enabling the window subscribes three
 * handlers to static manager events, and disabling removes them, so those handlers only run while
 * the window is enabled. Loading a local user turns on the loading state and asks the facebook
 * manager for the user. On success, a facebook session fetches friends and then loads the remote
 * level. On failure, the error goes through onServerError. Google Plus friends are requested
 * separately: each resolved player is handed to the facebook manager, then the stored callback
 * runs.
 */
using UnityEngine;

public class IXVOVANLoggable : UIMCSBaseWin {
  public UIPanel pnlLoading;
  public GameObject singletonLoaderPerfab;

	private System.Action GooglePlusLoadFriendsDoneCallBack;
	private static System.Action dmw;
	
  
  public void OnEnable()
  {
    BRANELORFacebookManager.OnLoadLocalUser += onLoadLocalUser;
    BRANELORFacebookManager.OnLoadLocalUserFailed += onLoadLocalUserFailed;
    GooglePlayManager.ActionFriendsListLoaded	+= OnFriendListLoaded;
    base.OnEnable();
  }

  public void Awake()
  {
	// Awake runs before OnEnable on this object, so the loader instance exists before any event is
	// subscribed.
	Instantiate(singletonLoaderPerfab);	
  }
  
  public void OnDisable()
  {
    BRANELORFacebookManager.OnLoadLocalUser -= onLoadLocalUser;
    BRANELORFacebookManager.OnLoadLocalUserFailed -= onLoadLocalUserFailed;
    GooglePlayManager.ActionFriendsListLoaded	-= OnFriendListLoaded;
    base.OnDisable();
  }
  

  
  public void loadKakaoLocalUser()
  {
    setLoading(true);
    BRANELORFacebookManager.instance.localUser();
    // In the editor, test data is supplied right after the real request is issued.
    if(BRANELORSysUtil.isEditor())
      BRANELORFacebookManager.instance.editorTestData();

  }
  
  
  public void loadFacebookLocalUser()
  {
    setLoading(true);

    BRANELORFacebookManager.instance.localUser();
  }
  
  /// <summary>
  /// Only a facebook session acts here; a gamecenter session, or any other login type, does
  /// nothing.
  /// </summary>
  public void onLoadLocalUser()
  {
    //If Login from Gmae Center
	if(OS_LoginManager.instance.activeSession.loginType == OS_LoginManager.LOGIN_TYPE.gamecenter)
	{

	}
	else if(OS_LoginManager.instance.activeSession.loginType == OS_LoginManager.LOGIN_TYPE.facebook)
	{

    // The level load is the completion callback, so it runs only after the friends request
    // finishes.
    BRANELORFacebookManager.instance.getFriends(()=>{
      RemoteLevelLoadManager.instance.loadLevel();
    });
	}
  }
	
	
		public void LoadGooglePlusFriends(System.Action callback) {		
			print("* LoadGooglePlusFriends");
			// Only one callback is held, so a second call before the list arrives replaces the
			// first.
			GooglePlusLoadFriendsDoneCallBack = callback;	
			GooglePlayManager.Instance.LoadFriends();
		}
		
		private void OnFriendListLoaded(GooglePlayResult result) {
			// A null result skips the friend import but still runs the callback, so the caller
			// resumes either way.
			if(result != null) {
				Debug.Log("Load Google Plus Friends Result:  " + result.response.ToString());

				foreach(string id in GooglePlayManager.instance.friendsList) {

					BRANELORSysUtil.p("friend: " + id);
					GooglePlayerTemplate playerTemp = GooglePlayManager.instance.GetPlayerById(id);
					// Ids with no matching player template are skipped.
					if(playerTemp != null) {
						BRANELORFacebookManager.instance.onReceiveAppFriend(playerTemp);
					}
				}
			}
			
			// The callback is not cleared after it runs, so a later friends-loaded event calls it
			// again.
			if(GooglePlusLoadFriendsDoneCallBack != null) {
				GooglePlusLoadFriendsDoneCallBack();
			}
		}
  
  void  onLoadLocalUserFailed()
  {
    print("onLoadLocalUserFailed");

    // Every local-user failure is reported with the facebook auth error code, whatever the login
    // type.
    onServerError(AppConfig.ERR_REMOTE_FB_AUTH_FAIL);
  }
 
  
  
  public void onServerError(string err_cd)
  {
    print("onServerError");
    GameProgressManager.GetInstance().hasServerError = true;
    StartCoroutine(BRANELORServerUtil.instance.onServerError(err_cd));
  }
  
  
  /// <summary>
  /// Does nothing here; subclasses may override it to react to loading state changes.
  /// </summary>
  public virtual void setLoading(bool loading) { }
  
  
}
