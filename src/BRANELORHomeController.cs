/*
 * Drives the home screen. Start shows the loading indicator, then either reveals the contents
 * panel and has KakaoLBManager build its panels, or loads the splash scene when there is no guest
 * login, no authenticated Facebook session and the editor isn't running. While enabled, it listens
 * to the Facebook manager's local-user, login, logout and unregister events. Logout and unregister
 * flag the saved progress for reset and go back to splash, while their failures raise an alert.
 * Other coroutines open the community page in the external browser, or the support and event pages
 * in a webview panel loaded from Resources.
 */
using UnityEngine;
using System.Collections;


public class BRANELORHomeController : UIMCSBaseWin {
	public UIPanel pnlContents;
	public UIPanel pnlLoading;
	public UIPanel pnlLoadingWaitPurchasing;
	public EULAPanelControllerSCR eulabox;
	/// <summary>
	/// Found by GameObject name in Start and used only by beginLoadContents; the other handlers go
	/// through KakaoLBManager.instance instead.
	/// </summary>
	private KakaoLBManager kakaoLBManager;
	
	/// <summary>
	/// Set in Awake; NoticePanelController checks it to decide whether to toggle the home loading
	/// indicator.
	/// </summary>
	public static BRANELORHomeController instance;
	public bool internetOK;
	
	/// <summary>
	/// Touches the progress manager first so its singleton exists before any handler here uses it.
	/// The screen is kept from dimming while the home screen is up.
	/// </summary>
	void Awake() {
		GameProgressManager.GetInstance();
		instance = this;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	/// <summary>
	/// Each += here has a matching -= in OnDisable, so the static events stop calling this
	/// controller once it is disabled or destroyed.
	/// </summary>
	void OnEnable() {
		BRANELORFacebookManager.OnLoadLocalUser += this.onLoadLocalUser;
		BRANELORFacebookManager.OnLoadLocalUserFailed += this.onLoadLocalUserFailed;
		BRANELORFacebookManager.OnLogin += this.onLogin;
		BRANELORFacebookManager.OnLoginFailed += this.onLoginFailed;
		BRANELORFacebookManager.OnLogout += this.onLogout;
		BRANELORFacebookManager.OnLogoutFailed += this.onLogoutFailed;
		BRANELORFacebookManager.OnUnregister += onUnregister;
		BRANELORFacebookManager.OnUnregisterFailed += onUnregisterFailed;
		
		
		base.OnEnable();
	}
	
	void OnDisable() {
		BRANELORFacebookManager.OnLoadLocalUser -= this.onLoadLocalUser;
		BRANELORFacebookManager.OnLoadLocalUserFailed -= this.onLoadLocalUserFailed;
		BRANELORFacebookManager.OnLogin -= this.onLogin;
		BRANELORFacebookManager.OnLoginFailed -= this.onLoginFailed;
		BRANELORFacebookManager.OnLogout -= this.onLogout;
		BRANELORFacebookManager.OnLogoutFailed -= this.onLogoutFailed;
		BRANELORFacebookManager.OnUnregister -= onUnregister;
		BRANELORFacebookManager.OnUnregisterFailed -= onUnregisterFailed;
		base.OnDisable();
	}

	protected override void HandleOnBackButtonPressed() {
		StartCoroutine( doConfirmExitDefault() );
	}


	/// <summary>
	/// The log line dereferences BRANELORFacebookManager.instance, and the Find throws if no object
	/// named KakaoLBManager exists. The loading indicator is turned on before the check, and
	/// onLogin clears it on the success path.
	/// </summary>
	void Start() {
		BRANELORSysUtil.p( "BRANELORFacebookManager:" + BRANELORFacebookManager.instance + " isLogin:"+BRANELORFacebookManager.instance.isAuthenticated() );
		kakaoLBManager = GameObject.Find("KakaoLBManager").GetComponent<KakaoLBManager>();
		KKHomeTools.setLoading(true);		
		StartCoroutine(checkInternetAndStart());
		
	}
	

	void onInternetCheck(bool isOk) {
	}

	
	
	/// <summary>
	/// No network request is made here. It evaluates the same guest, Facebook or editor condition
	/// as checkEulaAndProceed, which re-checks it and either calls onLogin or loads splash. Home
	/// music is then started, and the coroutine ends after one yield.
	/// </summary>
	IEnumerator checkInternetAndStart() {		
		if( OS_LoginManager.instance.isGuestLogin || BRANELORFacebookManager.instance.isAuthenticated() || BRANELORSysUtil.isEditor() ) {
			checkEulaAndProceed();
		}
		else {
			LoadSceneManager.LoadLevel("splash");
		}

		// Music starts only when neither track is playing, so the result track carries over from a
		// finished game and bgm_home isn't restarted on re-entry.
		if( !AudioController.IsPlaying( "bgm_game_result" ) && !AudioController.IsPlaying( "bgm_home" ) )
			AudioController.PlayMusic( "bgm_home" );

		yield return null;
	}
	
	private void showLogin() {
		pnlContents.gameObject.SetActive(false);		
	}
	
	private void beginLoadContents() {
		kakaoLBManager.initContentsPanels();
	}

	/// <summary>
	/// bShowIssuePopup is fixed at true, so the inner branch always runs. No EULA state is read
	/// here; onLogin is called directly, not through the OnLogin event.
	/// </summary>
	private void checkEulaAndProceed() {
		bool bShowIssuePopup = true;

		if( bShowIssuePopup ) {
			bool bFb = false;
			
			// guest session exists
			// into game
			//
			bFb = BRANELORFacebookManager.instance.isAuthenticated();
			
			if( OS_LoginManager.instance.isGuestLogin || bFb || BRANELORSysUtil.isEditor() ) {
				onLogin();
			}
			else {
				LoadSceneManager.LoadLevel("splash");
			}
			
		}
	}
	
	private void KakaoMessage() {
	}
	
	//
	public void kakaoLogout() {		
		KKHomeTools.setLoading(true);
    	EULAstatManager.setEulaAgreed(false);
		BRANELORFacebookManager.instance.logout();
		KakaoLBManager.instance.onLogout();
	}
	
	/// <summary>
	/// KakaoLBManager is notified only when its instance exists; the scene change itself waits for
	/// the OnUnregister event.
	/// </summary>
	public void KakaoUnregister() {

		BRANELORFacebookManager.instance.unregister();

		if( KakaoLBManager.instance ) {
			KakaoLBManager.instance.onUnregister();
		}
	}
	
	private void KakaoClearRegistration() {
		BRANELORFacebookManager.instance.clearRegistration();
	}
	
	
	private void onLoadLocalUser() {
		BRANELORSysUtil.p ("BRANELORHome: onLoadLocalUser");
		
	}
	
	/// <summary>
	/// Even when the local user fails to load, loading is hidden and the contents panels are still
	/// built.
	/// </summary>
	private void onLoadLocalUserFailed() {
		KKHomeTools.setLoading(false);
		beginLoadContents();
		
	}
	
	/// <summary>
	/// Called both from the OnLogin event and directly from checkEulaAndProceed. The panel is
	/// activated before the broadcast because Unity doesn't deliver messages to inactive objects.
	/// </summary>
	private void onLogin() {
		KKHomeTools.setLoading(false);
		if (!pnlContents.gameObject.activeInHierarchy) {
			pnlContents.gameObject.SetActive(true);
		}
		// PanelAnimationController.shown receives this. With true, it broadcasts updateState to
		// its children and activates its object.
		pnlContents.gameObject.BroadcastMessage("shown", true, SendMessageOptions.DontRequireReceiver);		
		beginLoadContents();
	}
	
	private void onLoginFailed() {
		
	}
	
	/// <summary>
	/// NeedResetGame is set before the splash scene loads, so the next session starts from a reset
	/// state.
	/// </summary>
	private void onLogout() {
		print("onLogOUt");
		KKHomeTools.setLoading(false);
		GameProgressManager.GetInstance().NeedResetGame = true;
		LoadSceneManager.LoadLevel("splash");
	}
	
	private void onLogoutFailed() {
		KakaoLBManager.instance.alert(TextManager.GetText("KAKAO_ERROR_TITLE"), TextManager.GetText("KAKAO_LOGOUT_FAILED"));
	}
	
	/// <summary>
	/// Unlike onLogout, the EULA agreement is cleared here, because KakaoUnregister doesn't clear
	/// it before the request.
	/// </summary>
	private void onUnregister() {
		EULAstatManager.setEulaAgreed(false);
		GameProgressManager.GetInstance().NeedResetGame = true;
		LoadSceneManager.LoadLevel("splash");
	}
	
	private void onUnregisterFailed() {
		KakaoLBManager.instance.alert(TextManager.GetText("KAKAO_ERROR_TITLE"), TextManager.GetText("KAKAO_UNREGISTER_FAILED"));
	}

	/// <summary>
	/// Opens the community URL in the external browser. The single yield lets callers run it with
	/// StartCoroutine.
	/// </summary>
	public IEnumerator onCommunity()
	{
		string community_url = BRANELORServerUtil.instance.get_community_web_url();
		print(community_url);
		Application.OpenURL(community_url);
		yield return null;
	}

	/// <summary>
	/// Waits for the webview panel's show coroutine to finish, then closes it.
	/// </summary>
	public IEnumerator onCS()
	{
		string app_url = BRANELORServerUtil.instance.get_cs_web_url();
		print(app_url);

		// Resources.Load returns null when the prefab path doesn't exist, and Instantiate then
		// throws.
		GameObject o = (GameObject)GameObject.Instantiate(Resources.Load("UI/panel webview"));
		CyronexPlatformViewPanelController box = o.GetComponent<CyronexPlatformViewPanelController>();
		
		yield return StartCoroutine(box.show(app_url, string.Empty) ); 
		
		box.close();
	}

	/// <summary>
	/// The answer is copied from dialogResult before close() is called and is compared against the
	/// positive result.
	/// </summary>
	public IEnumerator onClickContactCSByEmail()
	{
		UIMCSMessageBox box = KKHomeTools.createMsgBox(TextManager.GetText("CONFIRM_CONTACT_CS_TITLE"),TextManager.GetText("CONFIRM_CONTACT_CS_BODY"), TextManager.GetText("YES"),TextManager.GetText("NO"), "panel message box");
		yield return StartCoroutine(box.show());
		
		UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT result = box.dialogResult;
		box.close();
		
		if( result == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.positive ) {
			if( OS_LoginManager.instance.isGuestLogin ) {
				
			}
		}
	}


	/// <summary>
	/// Same webview pattern as onCS, but opening the event board URL.
	/// </summary>
	public IEnumerator onEventBBS()
	{
		string openUrl = BRANELORServerUtil.instance.get_event_bbs_web_url();

		GameObject o = (GameObject)GameObject.Instantiate(Resources.Load("UI/panel webview"));
		CyronexPlatformViewPanelController box = o.GetComponent<CyronexPlatformViewPanelController>();
		
		yield return StartCoroutine(box.show(openUrl, string.Empty) ); 
		
		box.close();
	}
}
