/*
 * Runs the title scene's startup and login flow as a chain of Unity coroutines. Start runs a
 * server health check, fetches remote EULA and notice data, starts audio, waits for
 * OS_LoginManager to become ready, and then either logs in automatically or shows login buttons.
 * Each step sets the shared canProceed flag, and Start checks it before going on, so a failed step
 * ends the chain. Login results come back through RemoteLevelLoadManager events subscribed in
 * OnEnable. OnLoadRemoteLevel then either asks for EULA agreement or runs the ad placement and
 * loads nextLevel, while the native and guest button handlers feed the same coIXVOVAN_login call
 * with different guest flags and migration modes.
 */
using System.Collections.Generic;
using System;

using UnityEngine;
using System.Collections;

using DorroRix;

/**
 * Controller for title scene
 * 
 * */
public class TitleSceneController : IXVOVANLoggable
{
    /// <summary>
    /// The login and guest panels are switched as a pair by hideLoginBtns and the prepare* methods.
    /// After each of those calls, at most one of the two is visible.
    /// </summary>
    public UIPanel pnlBtnsLogin;
    public UIPanel pnlBtnsGuestLogin;
    /// <summary>
    /// setLoading and the first step of Start skip this overlay when it is unassigned. Several
    /// other methods call loading.gameObject directly, so it has to be set in the scene.
    /// </summary>
    public UIPanel loading;
    public UILabel lblLadingInfo;
    bool skipRemoteLevelValidation;

    /// <summary>
    /// Gate shared by the startup coroutines. Each step clears it first and sets it back to true
    /// only on success, and Start and OnLoadRemoteLevel read it to decide whether to continue.
    /// </summary>
    bool canProceed;

    public UIPanel pnlProgressbar;
    public UISlider uiProgressbar;
    public UILabel lblProgress;
    /// <summary>
    /// Picked once in Awake by the integer overload of Random.Range, which excludes the upper
    /// bound, so the value is 0 to 3. It is exposed read-only through BGThemeIndex.
    /// </summary>
    int bgThemeIndex;
    int playMAX = 20;
    public int BGThemeIndex
    {
        get
        {
            return this.bgThemeIndex;
        }
    }

    /// <summary>
    /// Subscribes to three static events. OnDisable removes exactly the same handlers, so a
    /// disabled or destroyed controller stops getting callbacks; keep the two lists matched when
    /// adding events.
    /// </summary>
    void OnEnable()
    {
        base.OnEnable();
        RemoteLevelLoadManager.OnLoadRemoteLevel += OnLoadRemoteLevel;
        RemoteLevelLoadManager.OnLoadRemoteLevelFailed += OnLoadRemoteLevelFailed;
        RemoteLevelLoadManager.OnMigrationFailed += HandleOnMigrationFailed;
    }

    /// <summary>
    /// A false readiness is ignored and the current UI stays as it is. Only a ready user brings up
    /// the login buttons.
    /// </summary>
    void OS_LoginManager_OnNativeGameSerivceUserStateChanged(bool isReady)
    {
        print("OS_LoginManager_OnNativeGameSerivceUserStateChanged");
        if (!isReady)
        {
            return;
        }
        prepareNativeGameServiceLogin();
    }

    void OnDisable()
    {
        base.OnDisable();
        RemoteLevelLoadManager.OnLoadRemoteLevel -= OnLoadRemoteLevel;
        RemoteLevelLoadManager.OnLoadRemoteLevelFailed -= OnLoadRemoteLevelFailed;
        RemoteLevelLoadManager.OnMigrationFailed -= HandleOnMigrationFailed;
    }

    /// <summary>
    /// The exit confirmation waits for user input, so it runs as a coroutine instead of blocking
    /// the back-button callback.
    /// </summary>
    protected override void HandleOnBackButtonPressed()
    {
        StartCoroutine(doConfirmExitDefault());
    }

    /// <summary>
    /// These load callbacks only hide the loading overlay and leave the buttons and scene
    /// unchanged.
    /// </summary>
    void onLoadLocalUserFailed()
    {
        setLoading(false);
    }

    void onLoadAppFriends()
    {
        setLoading(false);
    }

    void onLoadFriends()
    {
        setLoading(false);
    }

    void onLoginFailed()
    {
        print("onLoginFailed");
        setLoading(false);
    }

    /// <summary>
    /// After logout the overlay is hidden and the app returns to the "splash" scene, which restarts
    /// the startup flow from there.
    /// </summary>
    void onLogout()
    {
        print("onLogOUt");
        setLoading(false);
        LoadSceneManager.LoadLevel("splash");
    }

    void onLogoutFailed()
    {
    }

    /// <summary>
    /// Continues only when the manager reports authentication or the app runs in the editor. If no
    /// local user is cached it loads one first; otherwise it goes straight to onLoadLocalUser. An
    /// unauthenticated login shows the login buttons again.
    /// </summary>
    void onLogin()
    {
        print("TitleSceneController: onLogin");

        if (BRANELORFacebookManager.instance.isAuthenticated() || BRANELORSysUtil.isEditor())
        {
            if (AppConfig.isSandBox)
            {
				print (" >>>>>>>>>>>>  onLogin");
            }

            hideLoginBtns();
            setLoading(true);

            if (BRANELORFacebookManager.instance.localuser == null)
            {
                print("loadFacebookLocaluser");
                loadFacebookLocalUser();
            }
            else
            {
                print("onloadlocaluser");
                onLoadLocalUser();
            }
        }
        else
        {
            print("on Login , but still not isAuthenticated");

            prepareNativeGameServiceLogin();
        }
    }

    void hideLoginBtns()
    {
        pnlBtnsLogin.gameObject.SetActive(false);
        pnlBtnsGuestLogin.gameObject.SetActive(false);
    }

    /// <summary>
    /// Gives the same panel state as prepareNativeGameServiceLogin: login buttons shown, guest
    /// buttons hidden.
    /// </summary>
    public void prepareMigrationLogin()
    {
        pnlBtnsLogin.gameObject.SetActive(true);
        pnlBtnsGuestLogin.gameObject.SetActive(false);
    }

    public void prepareNativeGameServiceLogin()
    {
        pnlBtnsLogin.gameObject.SetActive(true);
        pnlBtnsGuestLogin.gameObject.SetActive(false);
    }

    /// <summary>
    /// The opposite state: used after a failed native sign-in, so only the guest option stays on
    /// screen.
    /// </summary>
    public void prepareGuestLogin()
    {
        pnlBtnsLogin.gameObject.SetActive(false);
        pnlBtnsGuestLogin.gameObject.SetActive(true);
    }

    /// <summary>
    /// Awake runs before Start, so canProceed starts false and the theme index is fixed before any
    /// UI reads BGThemeIndex. NeverSleep keeps the screen on during the long network steps.
    /// </summary>
    void Awake()
    {
        
        base.Awake();
        skipRemoteLevelValidation = AppConfig.isSandBox;
        canProceed = false;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        bgThemeIndex = UnityEngine.Random.Range(0, 4);
     

        lblLadingInfo.text = "Loading...";
    }

    /// <summary>
    /// Unity runs an IEnumerator Start as a coroutine, which lets each startup step wait on network
    /// requests. The order is: guest counter reset, server error check, health check, EULA and
    /// notice fetch, audio, then login.
    /// </summary>
    IEnumerator Start()
    {
        // Runs before any guest login path, so the daily guest counter is already reset when guest
        // play is offered.
        resetGuestPlayCountIfNeeded();
        if (loading != null)
        {
            loading.gameObject.SetActive(false);
        }
        hideLoginBtns();

        pnlProgressbar.gameObject.SetActive(false);

        GameProgressManager.GetInstance();
        canProceed = true;

        // On a server error Start waits one frame, hands control to onNeedTerminate and ends
        // without attempting any login.
        if (GameProgressManager.GetInstance().hasServerError)
        {
            canProceed = false;
            yield return null;
            StartCoroutine(BRANELORServerUtil.instance.onNeedTerminate());
            yield break;
        }

        if (canProceed)
        {
            loading.gameObject.SetActive(true);
        }

            // Lets one frame render the loading panel before the health check request starts.
            yield return null;
        if (canProceed)
        {
            // coLoadHealthCheck and coLoadRemoteEULAandNotice each reset canProceed and set it
            // only on success, so a failure makes the following if blocks skip every remaining
            // step.
            yield return StartCoroutine(coLoadHealthCheck());
        }
        //Load remote EULA here and check
        if (canProceed)
        {
            yield return StartCoroutine(coLoadRemoteEULAandNotice());
        }


        if (canProceed)
        {
			print ("*lvver:" + GameProgressManager.GetInstance ().isLivedVersion ());

            // isAudioDidSetup is static and survives scene reloads. On a later return to the title
            // scene the remote asset step is skipped and only StartAudio runs.
            if (!isAudioDidSetup)
            {
                yield return StartCoroutine(coLoadRemoteAsset());
            }
            StartAudio();


            print("OS_LoginManager.instance.isReady:" + OS_LoginManager.instance.isReady);

            // Polls once per frame with no timeout, so login handling never starts before the
            // login manager reports ready.
            while (!OS_LoginManager.instance.isReady)
            {
                yield return null;
            }
            yield return StartCoroutine(handleFBLogin());
        }
    }

    /// <summary>
    /// Three outcomes are possible. An authenticated user overrides a stored guest session and then
    /// loads or reuses the local user. A guest session logs in as a guest, except during migration
    /// or in the editor. Otherwise the overlay is hidden.
    /// </summary>
    IEnumerator handleKakaoLogin()
    {
        if (BRANELORFacebookManager.instance.isAuthenticated())
        {
            if (OS_LoginManager.instance.IsGuestLogin)
            {
                print("Kakao is Logged In, ignore guest login");
                // Setting the login type to undefined stops the stored guest session from
                // competing with the authenticated login.
                OS_LoginManager.instance.activeSession.loginType = OS_LoginManager.LOGIN_TYPE.undefined;
            }
            if (BRANELORFacebookManager.instance.localuser == null)
            {
                lblLadingInfo.text = TextManager.GetText("LOADING_INFO_CONNECTING");
                // The one-frame yield lets the new label text draw before the overlay and the load
                // start.
                yield return null;
                loading.gameObject.SetActive(true);
                loadKakaoLocalUser();
            }
            else
            {
                lblLadingInfo.text = TextManager.GetText("LOADING_INFO_LOADING_GAME_DATA");
                yield return null;
                onLoadLocalUser();
            }
        }
        else if (OS_LoginManager.instance.IsGuestLogin && !OS_LoginManager.instance.IsMigrationInProgress && !BRANELORSysUtil.isEditor())
        {
            setLoading(true);
            yield return StartCoroutine(RemoteLevelLoadManager.instance.coIXVOVAN_login(OS_LoginManager.instance.activeSession.uid, true, RemoteLevelLoadManager.MIGRATION_MODE.none));
        }
        else
        {
            print("kakao not isAuthenticated");
            loading.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Chooses the first matching branch in order: a gamecenter auto-login with a matching UID (no
    /// action here), a googleplus auto-login with a matching UID, a guest auto-login without
    /// migration, a migration in progress, or else the plain login screen.
    /// </summary>
    IEnumerator handleFBLogin()
    {
        print("handleFBLogin");
        print("facebook session:" + FB.IsLoggedIn);

        // The auto-login branches require the signed-in native user's UID to equal the saved
        // session's uid. A different account on the device falls through to the later branches.
        if (OS_LoginManager.instance.nativeGameServiceUser.isSignedIn
            && OS_LoginManager.instance.ShouldAutoLogin(OS_LoginManager.LOGIN_TYPE.gamecenter) 
            && OS_LoginManager.instance.nativeGameServiceUser.UID.Equals(OS_LoginManager.instance.savedLoginSession.uid))
        {
        }

        else if (OS_LoginManager.instance.nativeGameServiceUser.isSignedIn && OS_LoginManager.instance.ShouldAutoLogin(OS_LoginManager.LOGIN_TYPE.googleplus) && OS_LoginManager.instance.nativeGameServiceUser.UID.Equals(OS_LoginManager.instance.savedLoginSession.uid))
        {
            print("handleFBLogin condition2");
            setLoading(true);
            // Builds the active session from the native user before loading friends. The login
            // call inside the callback then reads activeSession.uid and sends false for the guest
            // flag.
            OS_LoginManager.instance.setActiveSession(OS_LoginManager.LOGIN_TYPE.googleplus, OS_LoginManager.instance.nativeGameServiceUser.UID, OS_LoginManager.instance.nativeGameServiceUser.name, OS_LoginManager.instance.nativeGameServiceUser.profile_url);
            BRANELORFacebookManager.instance.setLocalUser();
             LoadGooglePlusFriends(() =>
                {
                    StartCoroutine(RemoteLevelLoadManager.instance.coIXVOVAN_login(OS_LoginManager.instance.activeSession.uid, false, RemoteLevelLoadManager.MIGRATION_MODE.none));
                });

        }
        else if (!OS_LoginManager.instance.IsMigrationInProgress && OS_LoginManager.instance.ShouldAutoLogin(OS_LoginManager.LOGIN_TYPE.guest))
        {
            print("handleFBLogin condition3");

            setLoading(true);
            // Guest auto-login reuses the last saved session and sends true for the guest flag
            // with MIGRATION_MODE.none.
            OS_LoginManager.instance.restoreActiveSessionFromLastSavedSession();
            BRANELORFacebookManager.instance.setLocalUser();

            yield return StartCoroutine(RemoteLevelLoadManager.instance.coIXVOVAN_login(OS_LoginManager.instance.activeSession.uid, true, RemoteLevelLoadManager.MIGRATION_MODE.none));
        }
        else if (OS_LoginManager.instance.IsMigrationInProgress)
        {
            loading.gameObject.SetActive(false);
            prepareMigrationLogin();
            // BroadcastMessage reaches every component under the login panel that has
            // updateContents. DontRequireReceiver keeps Unity from logging an error when none of
            // them does.
            pnlBtnsLogin.BroadcastMessage("updateContents", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            //show login screen
            loading.gameObject.SetActive(false);
            prepareNativeGameServiceLogin();
            pnlBtnsLogin.BroadcastMessage("updateContents", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Clears canProceed first and sets it back only when no EULA is due, or when one was shown and
    /// isEulaAgreed reports agreement. The dialog is loaded from Resources and linked to this
    /// scene's GameObject, and closing waits until the show coroutine returns.
    /// </summary>
    IEnumerator checkEulaAndProceed()
    {
        canProceed = false;

        if (EULAstatManager.shouldShowEULA())
        {
            EULAPanelControllerSCR eulabox = ((GameObject)(Instantiate(Resources.Load("UI/panel eula box")))).GetComponent<EULAPanelControllerSCR>();
            eulabox.hostSceneControllerGameObject = gameObject;
            eulabox.gameObject.SetActive(true);

            yield return StartCoroutine(eulabox.show());
            eulabox.close();

            if (EULAstatManager.isEulaAgreed())
            {
                canProceed = true;
            }
        }
        else
        {
            canProceed = true;
        }
    }

    /// <summary>
    /// nextLevel is loaded only on agreement. Otherwise the scene stays where it is, with the
    /// overlay already hidden by OnLoadRemoteLevel.
    /// </summary>
    IEnumerator coNewEulaAgree()
    {
        canProceed = false;
        yield return StartCoroutine(checkEulaAndProceed());
        if (canProceed)
        {
            LoadSceneManager.LoadLevel(nextLevel);
        }
    }

    /// <summary>
    /// Writes the stored option values back into the BGM and SFX preferences before the home music
    /// starts, so playback uses the saved settings.
    /// </summary>
    void StartAudio()
    {
        UserPrefsManager.setPrefBGM(UserPrefsManager.getOptionBGM());
        UserPrefsManager.setPrefSFX(UserPrefsManager.getOptionSFX());
        BRANELORAudioManager.instance.playHome(true);

    }




    /// <summary>
    /// Success event from RemoteLevelLoadManager. A due EULA is checked only for non-guest logins;
    /// otherwise the ad and scene step runs only while canProceed is still true.
    /// </summary>
    public void OnLoadRemoteLevel()
    {
        setLoading(false);
        lblLadingInfo.text = "Loading...";
        if (hasNewEula() && !OS_LoginManager.instance.IsGuestLogin)
        {
            print("hasNewEula():" + hasNewEula());
            print("hasNotice():" + hasNotice());
            
            StartCoroutine(coNewEulaAgree());
        }
        else if (canProceed)
        {
            KKHomeManager.instance.retrieveInvitationsInfo();
            StartCoroutine(coHandleAppLaunchPlacmentAndLoadNextScene());
        }
    }

    /// <summary>
    /// Does nothing further without a last login session, which leaves the loading panel shown. For
    /// a live version an ad is shown before loading nextLevel; otherwise the placement manager runs
    /// and nextLevel loads at once.
    /// </summary>
    IEnumerator coHandleAppLaunchPlacmentAndLoadNextScene()
    {
        print("------------------------------coCheckTitlePlacmentAndLoadNextScene");
        loading.gameObject.SetActive(true);
        
        if (OS_LoginManager.instance.HasLastLoginSession)
        {
            print("------------------------------:1" + preStartupAdPlacementId);
            if (GameProgressManager.GetInstance().isLivedVersion())
            {
                // The pre-startup id takes priority when it is set. For example, an empty
                // preStartupAdPlacementId makes IsNullOrEmpty true, so startupAdPlacementId is
                // shown instead. Either way, the callback runs the placement manager and loads
                // nextLevel.
                if (!string.IsNullOrEmpty(preStartupAdPlacementId))
                {
                    yield return StartCoroutine(Lanlara.Util.BRANELORAdsPlacementManager.instance.WaitAndShow(preStartupAdPlacementId, delegate
                    {
                        print("------------------------------:2" + preStartupAdPlacementId);
                        Lanlara.Util.BRANELORAdsPlacementManager.instance.run();
                        LoadSceneManager.LoadLevel(nextLevel);
                    }));
                }
                else {

                    yield return StartCoroutine(Lanlara.Util.BRANELORAdsPlacementManager.instance.WaitAndShow(startupAdPlacementId, delegate
                    {
                        print ("-----loading next scene");
                        Lanlara.Util.BRANELORAdsPlacementManager.instance.run();
                        LoadSceneManager.LoadLevel(nextLevel);
                    }));
                }
            }
            else {
                print("-----loading next scene");
                Lanlara.Util.BRANELORAdsPlacementManager.instance.run();
                LoadSceneManager.LoadLevel(nextLevel);
            }
        }
    }

    /// <summary>
    /// Static, so it is shared across scene loads and instances; it is read by Start and set by
    /// coLoadRemoteAsset.
    /// </summary>
    public static bool isAudioDidSetup = false;
    /// <summary>
    /// Waits one frame and then marks audio setup as done. No asset is fetched here.
    /// </summary>
    IEnumerator coLoadRemoteAsset()
    {

        yield return null;
        isAudioDidSetup = true;
    }

    /// <summary>
    /// The key joins the url and version, so url "a" at version 3 becomes "KEF_ASSET_LOADED_a_3".
    /// Save writes PlayerPrefs to disk right away.
    /// </summary>
    void setAssetLoaded(string url, int ver)
    {
        PlayerPrefs.SetInt("KEF_ASSET_LOADED_" + url + "_" + ver, 1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// A missing key returns the default 0, so only a stored 1 counts as loaded.
    /// </summary>
    bool isAssetLoaded(string url, int ver)
    {
        int v = PlayerPrefs.GetInt("KEF_ASSET_LOADED_" + url + "_" + ver, 0);
        return v == 1;
    }

    /// <summary>
    /// Waits for the Unity cache, hides the overlay and downloads or reuses the bundle cached under
    /// the given version. It then updates the progress bar each frame and instantiates either the
    /// main asset or the named asset.
    /// </summary>
    IEnumerator loadAsset(string path, int version, bool instantiateImmediate, int total, int current, string assetName)
    {
        while (!Caching.ready)
        {
            yield return null;
        }

        if (AppConfig.isSandBox)
        {
            print("loading :" + path);
        }


        loading.gameObject.SetActive(false);



        // The using block disposes the WWW request when the coroutine leaves the block, including
        // after the bundle has been unloaded.
        using (WWW www = WWW.LoadFromCacheOrDownload(path, version))
        {
            // After one frame, a request already served from cache is usually done, so the
            // progress panel appears only for real downloads.
            yield return null;
            if (www.isDone == false)
            {
                pnlProgressbar.gameObject.SetActive(true);
                // Fills the placeholders; with current 2 and total 5, #CURRENT# becomes "2" and
                // #TOTAL# becomes "5".
                lblProgress.text = TextManager.GetText("RESOURCE_DOWNLOADING").Replace("#CURRENT#", current.ToString()).Replace("#TOTAL#", total.ToString());
            }

            while (!www.isDone)
            {
                uiProgressbar.sliderValue = www.progress;
                yield return null;
            }

            setAssetLoaded(path, version);
            // The bar stays up across a series of calls and is hidden only on the last asset; for
            // example, current 3 with total 3.
            if (total == current)
            {
                pnlProgressbar.gameObject.SetActive(false);
            }

            if (www.error != null)
            {
            }
            else
            {
                if (instantiateImmediate)
                {
                    AssetBundle bundle = www.assetBundle;
                    if (assetName == null)
                    {
                        Instantiate(bundle.mainAsset);
                    }
                    else
                    {
                        Instantiate(bundle.LoadAsset(assetName));
                    }

                    // Unload(false) releases the bundle's own data while keeping the loaded asset
                    // and its instantiated copy alive.
                    bundle.Unload(false);

                }
            }
        }
    }
    /// <summary>
    /// Any remote level load failure flags the game for a reset, stops the music and restarts from
    /// the splash scene.
    /// </summary>
    public void OnLoadRemoteLevelFailed()
    {
        // error loading
        GameProgressManager.GetInstance().NeedResetGame = true;
        AudioController.StopMusic();
        LoadSceneManager.LoadLevel("splash");
    }

    /// <summary>
    /// The event handler cannot wait for a dialog, so the work is passed on to a coroutine.
    /// </summary>
    void HandleOnMigrationFailed(System.Collections.Hashtable obj)
    {
        StartCoroutine(coHandleOnMigrationFailed(obj));
    }

    IEnumerator coHandleOnMigrationFailed(System.Collections.Hashtable obj)
    {
        print("old_name :" + obj.getString("old_name"));

        // The decrypted old name fills the title's __NAME__ placeholder and both buttons' ##NAME##
        // placeholders.
        string oldName = BRANELORCryptography.Decrypt(obj.getString("old_name"));
        oldName = BRANELORCryptography.Decrypt(obj.getString("old_name"));
        print("oldName: " + oldName);
        string title = TextManager.GetText("MIGRATION_FAILED_NAME").Replace("__NAME__", oldName);
        string body = TextManager.GetText("MIGRATION_FAILED_BODY");
        string yes_title = TextManager.GetText("MIGRATION_DISCARD_GUEST_TITLE").Replace("##NAME##", oldName);
        string no_title = TextManager.GetText("MIGRATION_PRESERVE_GUEST_TITLE").Replace("##NAME##", oldName);


        // The dialog comes from Resources. dialogResult is read after show finishes and before
        // close.
        UIMCSMessageBox box = ((GameObject)(Instantiate(Resources.Load("UI/panel message choose migration mode")))).GetComponent<UIMCSMessageBox>();
        box.setText(title, body, yes_title, no_title);
        yield return StartCoroutine(box.show());
        var r = box.dialogResult;
        box.close();
        // if yes --> discard guest, else preserve guest


        if (r == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.positive)
        {
            // Both choices clear the earlier login and retry with the active session as a
            // non-guest. Only a positive result sends discard_guest; any other result sends
            // preserve_guest.
            RemoteLevelLoadManager.instance.clearLogin();
            StartCoroutine(RemoteLevelLoadManager.instance.coIXVOVAN_login(OS_LoginManager.instance.activeSession.uid, false, RemoteLevelLoadManager.MIGRATION_MODE.discard_guest));
        }
        else
        {
            RemoteLevelLoadManager.instance.clearLogin();
            StartCoroutine(RemoteLevelLoadManager.instance.coIXVOVAN_login(OS_LoginManager.instance.activeSession.uid, false, RemoteLevelLoadManager.MIGRATION_MODE.preserve_guest));
        }
    }

    /// <summary>
    /// Forwards to EULAstatManager, so it reflects whatever EULA data coLoadRemoteEULAandNotice
    /// stored.
    /// </summary>
    bool hasNewEula()
    {
        return EULAstatManager.shouldShowEULA();
    }
    /// <summary>
    /// True whenever getNextNoticeId returns a non-null id.
    /// </summary>
    bool hasNotice()
    {
        var n = GameProgressManager.GetInstance().getNextNoticeId();
        return (n != null);
    }

    /// <summary>
    /// Stores the decoded notice response on GameProgressManager and copies its "eula" entry only
    /// when that entry is a Hashtable. Any response with an ok status sets canProceed, even one
    /// without EULA data; a failed request leaves it false and stops Start.
    /// </summary>
    IEnumerator coLoadRemoteEULAandNotice()
    {
        canProceed = false;
        print("coLoadRemoteEULAandNotice");
        MCSWWW www = new MCSWWW(BRANELORServerUtil.instance.getURL_check_notice());
        yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));
        if (www.wwwStatus == MCSWWW.WWW_STATUS.ok)
        {
            GameProgressManager.GetInstance().remoteNotice = (Hashtable)MiniJSON.jsonDecode(www.www.text);
            if (GameProgressManager.GetInstance().remoteNotice["eula"] is Hashtable)
            {
                EULAstatManager.eula = (Hashtable)GameProgressManager.GetInstance().remoteNotice["eula"];
            }

            canProceed = true;
        }

        yield return null;
    }

    /// <summary>
    /// When the native user is already signed in, play mode starts directly. Otherwise it hides the
    /// buttons and requests sign-in, and the callback either starts play mode or alerts and falls
    /// back to the guest buttons. This coroutine itself ends after one frame, before the callback
    /// arrives.
    /// </summary>
    IEnumerator onClickNativeLoginPlay()
    {

        if (OS_LoginManager.instance.nativeGameServiceUser.isSignedIn)
        {
            StartCoroutine(startNativeLoginPlayMode());
        }
        else
        {
            hideLoginBtns();
            setLoading(true);
            OS_LoginManager.instance.loginGoogle((success) =>
                {
                    if (success)
                    {
                        StartCoroutine(startNativeLoginPlayMode());
                    }
                    else
                    {
                       KKHomeManager.instance.alert("Oops!", "CANT SIGIN IN GOOGLE");

                        print("can't connect to native login");

                        setLoading(false);
                        prepareGuestLogin();
                    }
                });
        }
        yield return null;
    }
    /// <summary>
    /// Builds the active session from the native user, including that user's loginType. Only when a
    /// session results does it load friends and log in as a non-guest with MIGRATION_MODE.normal.
    /// </summary>
    IEnumerator startNativeLoginPlayMode()
    {
        if (OS_LoginManager.instance.nativeGameServiceUser.isSignedIn)
        {
            hideLoginBtns();
            OS_LoginManager.instance.setActiveSession(OS_LoginManager.instance.nativeGameServiceUser.loginType, OS_LoginManager.instance.nativeGameServiceUser.UID, OS_LoginManager.instance.nativeGameServiceUser.name, OS_LoginManager.instance.nativeGameServiceUser.profile_url);
            if (OS_LoginManager.instance.HasActiveSession)
            {
                setLoading(true);
                BRANELORFacebookManager.instance.setLocalUser();
                LoadGooglePlusFriends(() =>
                    {
                        StartCoroutine(RemoteLevelLoadManager.instance.coIXVOVAN_login(OS_LoginManager.instance.activeSession.uid, false, RemoteLevelLoadManager.MIGRATION_MODE.normal));
                    });
            }
        }
        else
        {
            print("native loginsystem is  not signed in");
        }
        yield return null;
    }

    /// <summary>
    /// Two dialogs run in sequence: a yes/no explanation whose body depends on whether migration is
    /// in progress, then a one-button migration info box. Only a positive first answer continues.
    /// </summary>
    IEnumerator onClickGuestPlay()
    {

        string btnTitle = TextManager.GetText("ABOUT_GUEST_PLAY_TITLE");
        // Both body texts replace ##NATIVE_GAME_SERVICE_NAME## with the name from
        // GameUtil.getNativeGameServiceName.
        string btnBody = !OS_LoginManager.instance.IsMigrationInProgress ? TextManager.GetText("ABOUT_GUEST_PLAY_BODY").Replace("##NATIVE_GAME_SERVICE_NAME##", GameUtil.getNativeGameServiceName()) : TextManager.GetText("ABOUT_CONTINUE_GUEST_PLAY_BODY").Replace("##NATIVE_GAME_SERVICE_NAME##", GameUtil.getNativeGameServiceName());
        string guestBody_migration_info = (TextManager.GetText("ABOUT_GUEST_PLAY_BODY_2").Replace("##NATIVE_GAME_SERVICE_NAME##", GameUtil.getNativeGameServiceName()));
        UIMCSMessageBox box = (KKHomeTools.createMsgBox(btnTitle, btnBody, TextManager.GetText("YES"), TextManager.GetText("NO")));
        yield return StartCoroutine(box.show());

        var r = box.dialogResult;
        box.close();
        if (r == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.positive)
        {
            //guest mode
            UIMCSMessageBox box2 = (KKHomeTools.createMsgBox(btnTitle, guestBody_migration_info, TextManager.GetText("YES"), string.Empty));
            yield return StartCoroutine(box2.show());
            box2.close();
            yield return null;


            // Choosing guest play cancels a pending migration, so later logins see no migration in
            // progress.
            if (OS_LoginManager.instance.IsMigrationInProgress)
            {
                OS_LoginManager.instance.cancelSetMigration();
            }


            pnlBtnsLogin.gameObject.SetActive(false);
            // Waits half a second after hiding the login panel. startGuestMode is started without
            // being waited on, so this coroutine ends right after.
            yield return new WaitForSeconds(0.5f);
            

            StartCoroutine(startGuestMode());
        }
    }

    /// <summary>
    /// Reuses an existing session when there is one. Otherwise it asks the server for a guest id
    /// and logs in with it, or shows an alert and restores the login buttons when no session could
    /// be made. The final setLoading(false) runs on every path.
    /// </summary>
    IEnumerator startGuestMode()
    {
        setLoading(true);
        if (OS_LoginManager.instance.HasActiveSession)
        {
            print("using old guest account");

            BRANELORFacebookManager.instance.setLocalUser();
            yield return StartCoroutine(RemoteLevelLoadManager.instance.coIXVOVAN_login(OS_LoginManager.instance.activeSession.uid, true, RemoteLevelLoadManager.MIGRATION_MODE.none));
        }
        else
        {
            if (canPlayGuestMode())
            {
                MCSWWW www = new MCSWWW(BRANELORServerUtil.instance.getURL_get_guest_id());
                yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));
                if (www.wwwStatus == MCSWWW.WWW_STATUS.ok)
                {
                    Hashtable r = (Hashtable)MiniJSON.jsonDecode(www.www.text);

                    // The as cast gives null for a missing or non-string guest_id. In that case no
                    // session is set and the alert branch below is taken.
                    string guest_id = r["guest_id"] as string;

                    if (guest_id != null)
                    {
                        OS_LoginManager.instance.setActiveGuestLogin(guest_id);
                    }
                }

            }


            if (OS_LoginManager.instance.HasActiveSession)
            {
                BRANELORFacebookManager.instance.setLocalUser();
                yield return StartCoroutine(RemoteLevelLoadManager.instance.coIXVOVAN_login(OS_LoginManager.instance.activeSession.uid, true, RemoteLevelLoadManager.MIGRATION_MODE.none));
            }
            else
            {

                StartCoroutine(BRANELORServerUtil.instance.alert(TextManager.GetText("CANT_START_GUEST_MODE_TITLE"), TextManager.GetText("CANT_START_GUEST_MODE_BODY")));
                pnlBtnsLogin.gameObject.SetActive(true);
                setLoading(false);
            }
        }
        setLoading(false);
    }

    //-------guest mode play count
    void resetGuestPlayCountIfNeeded()
    {
        string dateString = System.DateTime.Now.ToString("MM/dd/yyyy");
        string last_date = PlayerPrefs.GetString("KDF_GUEST_PLAY_CNT_DATE", string.Empty);

        if (!last_date.Equals(dateString))
        {
            PlayerPrefs.SetString("KDF_GUEST_PLAY_CNT_DATE", dateString);
            PlayerPrefs.SetInt("KDF_GUEST_PLAY_CNT", 0);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Returns true unconditionally, so startGuestMode always requests a guest id when no session
    /// exists.
    /// </summary>
    bool canPlayGuestMode()
    {
        return true;
    }
    /// <summary>
    /// Adds one to the stored count, for example 2 to 3. resetGuestPlayCountIfNeeded sets it back
    /// to 0 on a new day.
    /// </summary>
    void setGuestModePlayed()
    {
        int cnt = PlayerPrefs.GetInt("KDF_GUEST_PLAY_CNT", 0);
        PlayerPrefs.SetInt("KDF_GUEST_PLAY_CNT", cnt + 1);
        PlayerPrefs.Save();
    }


    /// <summary>
    /// Requests the health check URL and sorts the result into a connection failure, a server
    /// status failure or a pass. Failures show a dialog and leave the scene; a pass is the only
    /// path that sets canProceed to true.
    /// </summary>
    IEnumerator coLoadHealthCheck()
    {
        canProceed = false;
        bool isHelathCheckPassed = false;
        bool internetOK = false;
        bool canConnectToServer = false;

        string url = BRANELORServerUtil.instance.getURL_health_check();
        WWW www = new WWW(url);
        yield return www;
        if (www.error == null)
        {
            print(www.text);
            // A request error, or a response that decodes to null, leaves canConnectToServer false
            // and leads to the cannot-connect dialog below.
            Hashtable r = (Hashtable)MiniJSON.jsonDecode(www.text);
            if (r != null)
            {
                canConnectToServer = true;
                // Only a server_status whose string is exactly "ok" passes. A missing key or any
                // other value fails, and info_url, when present, becomes the page the offline
                // notice shows.
                if (r["server_status"] != null && r["server_status"].ToString().Equals("ok"))
                {
                    isHelathCheckPassed = true;
                }
                else
                {
                    isHelathCheckPassed = false;

                    if (r["info_url"] != null)
                    {
                        BRANELORServerUtil.instance.ServerOfflineInfoUrl = r["info_url"].ToString();
                    }

                }

                internetOK = true;

            }
            else
            {
                canConnectToServer = false;
            }
        }
        // The request is not in a using block, so it is disposed here, after its text has been
        // read.
        www.Dispose();

        print("is internet ok:" + internetOK);
        if (canConnectToServer == false)
        {
            canProceed = false;
            UIMCSMessageBox box = ((GameObject)(Instantiate(Resources.Load("UI/panel message box")))).GetComponent<UIMCSMessageBox>();
            box.setText(TextManager.GetText("CANT_CONNECT_TO_SERVER_TITLE"), TextManager.GetText("CANT_CONNECT_TO_SERVER_BODY"), TextManager.GetText("OK"), string.Empty);
            yield return StartCoroutine(box.show());
            box.close();
            // error loading
            LoadSceneManager.LoadLevel("splash");
            yield break;
        }
        else if (internetOK == false)
        {
            canProceed = false;
            UIMCSMessageBox box = ((GameObject)(Instantiate(Resources.Load("UI/panel message box")))).GetComponent<UIMCSMessageBox>();
            box.setText(TextManager.GetText("SERVER_ERROR_TITLE"), TextManager.GetText("NO_INTERNET_BODY"), TextManager.GetText("OK"), string.Empty);
            yield return StartCoroutine(box.show());
            box.close();
            // error loading
            LoadSceneManager.LoadLevel("splash");
            yield break;
        }
        else
        {
            // skipHealthCheck overrides only the server status result. Connection failures above
            // still end the startup.
            if (AppConfig.skipHealthCheck)
            {
                isHelathCheckPassed = true;
            }

            if (isHelathCheckPassed == false)
            {
                canProceed = false;
                // Shows the offline info URL in a web view with only a close label, then quits the
                // application.
                NoticePanelController box = ((GameObject)(Instantiate(Resources.Load("UI/panel webview notice")))).GetComponent<NoticePanelController>();

                box.setWebViewPageURL(BRANELORServerUtil.instance.ServerOfflineInfoUrl);

                box.setText(string.Empty, string.Empty, string.Empty, TextManager.GetText("CLOSE"));
                yield return StartCoroutine(box.show());
                box.close();

                Application.Quit();
                // error loading
                LoadSceneManager.LoadLevel("splash");
                yield break;
            }
            else
            {
                canProceed = true;
            }
        }
    }
    /// <summary>
    /// Checks for null first, so the loading callbacks can run even when no overlay is assigned.
    /// </summary>
    public override void setLoading(bool isLoading)
    {
        if (loading != null)
        {
            loading.gameObject.SetActive(isLoading);
        }
    }

    /// <summary>
    /// Scene name loaded after a successful login or a new EULA agreement.
    /// </summary>
    public string nextLevel;
    /// <summary>
    /// Loads the fixed "game_scene" and ignores nextLevel.
    /// </summary>
    public void onClickStart()
    {
        LoadSceneManager.LoadLevel("game_scene");
    }

    BRANELORFacebookManager kakaoMgr;
    /// <summary>
    /// coHandleAppLaunchPlacmentAndLoadNextScene uses preStartupAdPlacementId when it is non-empty
    /// and startupAdPlacementId otherwise.
    /// </summary>
    public string preStartupAdPlacementId;
    public string startupAdPlacementId;
    public bool testGuestLogin;
}
