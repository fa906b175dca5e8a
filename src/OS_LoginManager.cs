/*
 * Tracks the login state: the active session, a copy saved to SecuredPlayerPrefs for auto login, a
 * pending guest migration, and the Google Play player. Awake restores the saved session and the
 * migration. Start then reconnects to Google Play if the last login was googleplus; otherwise it
 * marks the manager ready. The connection result fills nativeGameServiceUser, raises
 * OnNativeGameSerivceUserStateChanged, sets isReady and reports success to the loginGoogle
 * callback. Losing a signed-in player clears it, flags a game reset and loads the splash scene.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DorroRix;

public class OS_LoginManager : MonoSingletonBase<OS_LoginManager>
{
    public OSLoginSession activeSession;
    public OSLoginSession savedLoginSession;
    public OSMigrationInfo migrationInfo;
    public OSLoginSession testFacebookUser;
    public OSNativeGameServiceUser nativeGameServiceUser;

    public static event Action<bool> OnNativeGameSerivceUserStateChanged;

    /// <summary>
    /// True while a guest id is stored, from setMigrationBegin until setMigrationEnd, and also
    /// across restarts because Awake restores it from preferences.
    /// </summary>
    public bool IsMigrationInProgress { get { return !migrationInfo.guest_id.Equals(string.Empty); } }
    public bool isReady;//Ready to use

    /// <summary>
    /// Saved as its int value, so the order of the members fixes what stored values mean. undefined
    /// is 0, the value read back when nothing was saved.
    /// </summary>
    public enum LOGIN_TYPE
    {
        undefined,
        guest,
        gamecenter,
        googleplus,
        facebook
    };

    /// <summary>
    /// This callback is set by the latest loginGoogle call and is never cleared, so later
    /// connection results also reach it.
    /// </summary>
    Action<bool> googleLoginCallBack;

    void OnEnable()
    {
        GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
        GooglePlayConnection.ActionPlayerDisconnected += OnPlayerDisconnected;
        GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
        GooglePlayManager.ActionAchievementUpdated += OnAchievementUpdated;
        GooglePlayManager.ActionScoreSubmited += OnScoreSubmited;
        GooglePlayManager.ActionScoresListLoaded += OnScoreUpdated;
        GooglePlayManager.ActionSendGiftResultReceived += OnGiftResult;
        GooglePlayManager.ActionPendingGameRequestsDetected += OnPendingGiftsDetected;
        GooglePlayManager.ActionGameRequestsAccepted += OnGameRequestAccepted;
        GooglePlayManager.ActionOAuthTokenLoaded += ActionOAuthTokenLoaded;
        GooglePlayManager.ActionAvailableDeviceAccountsLoaded += ActionAvailableDeviceAccountsLoaded;
        GooglePlayManager.ActionAchievementsLoaded += OnAchievmnetsLoadedInfoListner;
    }

    /// <summary>
    /// Each service is unsubscribed only when it does not report itself as destroyed.
    /// </summary>
    void OnDisable()
    {
        if (!GooglePlayConnection.IsDestroyed)
        {
            GooglePlayConnection.ActionPlayerConnected -= OnPlayerConnected;
            GooglePlayConnection.ActionPlayerDisconnected -= OnPlayerDisconnected;
            GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
        }
        if (!GooglePlayManager.IsDestroyed)
        {
            GooglePlayManager.ActionAchievementUpdated -= OnAchievementUpdated;
            GooglePlayManager.ActionScoreSubmited -= OnScoreSubmited;
            GooglePlayManager.ActionScoresListLoaded -= OnScoreUpdated;
            GooglePlayManager.ActionSendGiftResultReceived -= OnGiftResult;
            GooglePlayManager.ActionPendingGameRequestsDetected -= OnPendingGiftsDetected;
            GooglePlayManager.ActionGameRequestsAccepted -= OnGameRequestAccepted;
            GooglePlayManager.ActionAvailableDeviceAccountsLoaded -= ActionAvailableDeviceAccountsLoaded;
            GooglePlayManager.ActionOAuthTokenLoaded -= ActionOAuthTokenLoaded;
            GooglePlayManager.ActionAchievementsLoaded -= OnAchievmnetsLoadedInfoListner;
        }
    }

    /// <summary>
    /// Acts only when a player had been signed in: it clears the player, flags GameProgressManager
    /// to reset the game and returns to the splash scene.
    /// </summary>
    void OnPlayerDisconnected()
    {
        if (nativeGameServiceUser.isSignedIn)
        {
            nativeGameServiceUser.clear();
            GameProgressManager.GetInstance().NeedResetGame = true;
            LoadSceneManager.LoadLevel("splash");
        }
    }

    /// <summary>
    /// This handler and the ones below are subscribed in OnEnable but have empty bodies, so these
    /// events are ignored.
    /// </summary>
    void OnAchievementUpdated(GP_AchievementResult result)
    {
    }

    void OnScoreSubmited(GP_LeaderboardResult result)
    {
    }


    void OnScoreUpdated(GooglePlayResult res)
    {
    }
    void OnGiftResult(GooglePlayGiftRequestResult result)
    {
    }
    void OnPendingGiftsDetected(List<GPGameRequest> gifts)
    {
    }

    void OnGameRequestAccepted(List<GPGameRequest> gifts)
    {
    }

    void ActionOAuthTokenLoaded(string token)
    {
    }

    void ActionAvailableDeviceAccountsLoaded(List<string> accounts)
    {
    }

    void OnAchievmnetsLoadedInfoListner(GooglePlayResult res)
    {
    }

    void OnPlayerConnected()
    {
        MonoBehaviour.print("OnPlayerConnected: Player Connected");
        MonoBehaviour.print(GooglePlayManager.Instance.player.name + "(" + GooglePlayManager.Instance.currentAccount + ")");
    }

    /// <summary>
    /// On success, copies the Google Play player into nativeGameServiceUser as googleplus and
    /// raises the state event with the current isReady. For the auto login started in Start, that
    /// value is still false, because isReady is set only afterwards. On failure, the user is only
    /// cleared. In both cases the manager becomes ready and the callback receives the success flag.
    /// </summary>
    void ActionConnectionResultReceived(GooglePlayConnectionResult result)
    {
        MonoBehaviour.print("ActionConnectionResultReceived: ");

        if (result.IsSuccess)
        {
            MonoBehaviour.print("Connected!");
            MonoBehaviour.print("GooglePlayManager.Instance.player.playerId:" + GooglePlayManager.Instance.player.playerId);
            MonoBehaviour.print("GooglePlayManager.Instance.currentAccount:" + GooglePlayManager.Instance.currentAccount);

            nativeGameServiceUser.uid = GooglePlayManager.Instance.player.playerId;
            nativeGameServiceUser.name = GooglePlayManager.Instance.player.name;
            nativeGameServiceUser.profile_url = GooglePlayManager.Instance.player.iconImageUrl;
            nativeGameServiceUser.loginType = OS_LoginManager.LOGIN_TYPE.googleplus;
            if (OnNativeGameSerivceUserStateChanged != null)
                OnNativeGameSerivceUserStateChanged(isReady);
        }
        else
        {
            MonoBehaviour.print("Cnnection failed with code: " + result.code);
            nativeGameServiceUser.clear();
        }
        isReady = true;
        if (googleLoginCallBack != null)
            googleLoginCallBack(result.IsSuccess);
    }

    //callback for login or fail
    public void loginGoogle(Action<bool> callback)
    {
        // The result arrives later through ActionConnectionResultReceived.
        googleLoginCallBack = callback;
        GooglePlayConnection.Instance.Connect();
    }

    public void logoutGoogle()
    {
        // Clearing the native user also clears RemoteLevelLoadManager's login when that instance
        // exists.
        GooglePlayConnection.Instance.Disconnect();
        nativeGameServiceUser.clear();
    }

    public bool isMe(string uid)
    {
        // Returns false whenever there is no active session, even if the uid would match.
        return HasActiveSession && activeSession.uid.Equals(uid);
    }

    //자동로그인
    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.1f);
        // Auto login only reconnects Google Play; any other saved login type just marks the
        // manager ready.
        if (HasLastLoginSession && savedLoginSession.loginType == LOGIN_TYPE.googleplus)
        {
            loginGoogle(null);
        }
        else
        {
            isReady = true;
        }
    }

    public void signInNativeInNeeded()
    {
        MonoBehaviour.print("signInNativeInNeeded");
    }

    void Awake()
    {
        // base.Awake registers the singleton. The saved session and the migration are read before
        // Start checks them.
        base.Awake();
        isReady = false;
        savedLoginSession.restoreSession();
        migrationInfo.restore();
    }

    public bool HasLastLoginSession
    {
        // A saved uid means there was a previous login. clearSession writes empty strings, which
        // read back here as no login.
        get { return !savedLoginSession.uid.Equals(string.Empty); }
    }

    public bool IsGuestLogin
    {
        // Covers only a guest session. isGuestLogin below is true for every defined type except
        // facebook.
        get { return HasActiveSession && (activeSession.loginType == LOGIN_TYPE.guest); }
    }

    /// <summary>
    /// Signed in through this manager: a guest or a native game service player (Facebook has its
    /// own check).
    /// </summary>
    public bool isGuestLogin
    {
        get { return HasActiveSession && activeSession.loginType != LOGIN_TYPE.facebook; }
    }

    public bool HasActiveSession
    {
        // Needs both a non-empty uid and a type other than undefined.
        get { return !activeSession.uid.Equals(string.Empty) && !(activeSession.loginType == LOGIN_TYPE.undefined); }
    }

    public bool canMigrateToGameCenter()
    {
        // Migrating to Game Center needs an active guest session plus a signed-in Game Center
        // native user.
        return (IsGuestLogin && nativeGameServiceUser.isSignedIn && nativeGameServiceUser.loginType == LOGIN_TYPE.gamecenter);
    }

    public bool ShouldAutoLogin(LOGIN_TYPE loginType)
    {
        return HasLastLoginSession && savedLoginSession.loginType == loginType;
    }

    public void setActiveGuestLogin(string uid)
    {
        // Range(0, 900000) gives 0 to 899999, padded to six digits, so 42 becomes Guest000042.
        setActiveSession(LOGIN_TYPE.guest, uid, "Guest" + UnityEngine.Random.Range(0, 900000).ToString("000000"), string.Empty);
    }

    /// <summary>
    /// The active session is set in memory only, and the saved copy is persisted, so the next
    /// launch restores it as the last login.
    /// </summary>
    public void setActiveSession(LOGIN_TYPE loginType, string uid, string name, string profileUrl)
    {
        print("setActiveSession:" + uid);
        activeSession.setSession(uid, name, profileUrl, loginType);
        savedLoginSession.setSession(uid, name, profileUrl, loginType, true);

    }

    /// <summary>
    /// Clears the remote login and records the active uid as the guest being migrated.
    /// setMigrationTo also clears the local Facebook user and saves the state.
    /// </summary>
    public void setMigrationBegin(LOGIN_TYPE migrationTo)
    {
        RemoteLevelLoadManager.instance.clearLogin();

        migrationInfo.setMigrationTo(migrationTo, activeSession.uid);
    }

    public void setMigrationEnd()
    {
        migrationInfo.clearMigration();
    }

    public void cancelSetMigration()
    {
        setMigrationEnd();
    }

    public void restoreActiveSessionFromLastSavedSession()
    {
        // Copies the saved session into the active one; setActiveSession also re-saves the same
        // values.
        setActiveSession(savedLoginSession.loginType, savedLoginSession.uid, savedLoginSession.name, savedLoginSession.profileUrl);
    }
}


/// <summary>
/// Player from the platform game service, counted as signed in while its type is not undefined.
/// clear resets the fields and, whenever a RemoteLevelLoadManager instance exists, clears its login
/// too, including when called from the constructor.
/// </summary>
[System.Serializable]
public class OSNativeGameServiceUser
{

    public string uid;
    public string name;
    public string profile_url;
    public OS_LoginManager.LOGIN_TYPE loginType;

    public OSNativeGameServiceUser()
    {
        clear();
    }

    public bool isSignedIn
    {
        get
        {
            return loginType != OS_LoginManager.LOGIN_TYPE.undefined;
        }
    }

    public void clear()
    {
        uid = string.Empty;
        name = string.Empty;
        profile_url = string.Empty;
        loginType = OS_LoginManager.LOGIN_TYPE.undefined;

        if (RemoteLevelLoadManager.instance != null)
        {
            RemoteLevelLoadManager.instance.clearLogin();
        }
    }


    public string UID
    {
        get
        {
            // Game Center ids are mapped through GameUtil.getGameCenterIdToUID; other types return
            // the stored uid.
            if (loginType == OS_LoginManager.LOGIN_TYPE.gamecenter)
            {
                BRANELORSysUtil.p("uid:" + uid + " >> " + GameUtil.getGameCenterIdToUID(uid));
                return GameUtil.getGameCenterIdToUID(uid);
            }
            else
            {
                return uid;
            }
        }
    }
}



/// <summary>
/// Login identity that can be persisted under fixed SecuredPlayerPrefs keys. The keys named for
/// guests hold every login type.
/// </summary>
[System.Serializable]
public class OSLoginSession
{
    public OS_LoginManager.LOGIN_TYPE loginType;
    public string uid;
    public string name;
    public string profileUrl;

    static string K_LOGIN_SESSION_LOGIN_TYPE = "OS_LOGIN_SESSION_LOGIN_TYPE";
    static string K_GUEST_UID_KEY = "OS_GUEST_UID";
    static string K_GUEST_UID_NAME = "OS_GUEST_NAME";
    static string K_GUEST_UID_PROFILE_URL = "OS_GUEST_PROFILE_URL";

    public void setSession(string uid, string name, string profileUrl, OS_LoginManager.LOGIN_TYPE loginType, bool save = false)
    {
        this.uid = uid;
        this.name = name;
        this.profileUrl = profileUrl;
        this.loginType = loginType;

        // Preferences are written only when save is true. This is why setActiveSession keeps the
        // active session in memory and persists only the saved one.
        if (save)
        {
            SecuredPlayerPrefs.SetString(K_GUEST_UID_KEY, this.uid);
            SecuredPlayerPrefs.SetString(K_GUEST_UID_NAME, this.name);
            SecuredPlayerPrefs.SetString(K_GUEST_UID_PROFILE_URL, this.profileUrl);
            SecuredPlayerPrefs.SetInt(K_LOGIN_SESSION_LOGIN_TYPE, (int)this.loginType);
            SecuredPlayerPrefs.Save();
        }
    }

    public void restoreSession()
    {
        uid = SecuredPlayerPrefs.GetString(K_GUEST_UID_KEY, string.Empty);
        name = SecuredPlayerPrefs.GetString(K_GUEST_UID_NAME, string.Empty);
        profileUrl = SecuredPlayerPrefs.GetString(K_GUEST_UID_PROFILE_URL, string.Empty);
        // A missing type reads as 0, which is undefined.
        loginType = (OS_LoginManager.LOGIN_TYPE)SecuredPlayerPrefs.GetInt(K_LOGIN_SESSION_LOGIN_TYPE, 0);
    }

    public void clearSession()
    {
        // Persists empty values, which HasLastLoginSession reads as no saved login.
        setSession(string.Empty, string.Empty, string.Empty, OS_LoginManager.LOGIN_TYPE.undefined, true);
    }
}


/// <summary>
/// Target login type and guest id of a pending migration, persisted so they survive a restart.
/// </summary>
[System.Serializable]
public class OSMigrationInfo
{
    public OS_LoginManager.LOGIN_TYPE migrationTo;
    public string guest_id;

    static string K_GUEST_IN_MIGRATION = "OS_GUEST_PROFILE_IN_MIGRATION";
    static string K_GUEST_UID_MIGRATION = "OS_GUEST_UID_PROFILE_IN_MIGRATION";

    public void setMigrationTo(OS_LoginManager.LOGIN_TYPE migrationTo, string guest_id)
    {
        this.migrationTo = migrationTo;
        this.guest_id = guest_id;
        BRANELORFacebookManager.instance.clearLocaluser();

        SecuredPlayerPrefs.SetInt(K_GUEST_IN_MIGRATION, (int)this.migrationTo);
        SecuredPlayerPrefs.SetString(K_GUEST_UID_MIGRATION, this.guest_id);
        SecuredPlayerPrefs.Save();
    }

    public void clearMigration()
    {
        migrationTo = OS_LoginManager.LOGIN_TYPE.undefined;
        guest_id = string.Empty;
        SecuredPlayerPrefs.SetInt(K_GUEST_IN_MIGRATION, (int)migrationTo);
        SecuredPlayerPrefs.SetString(K_GUEST_UID_MIGRATION, string.Empty);
        SecuredPlayerPrefs.Save();
    }

    public void restore()
    {
        migrationTo = (OS_LoginManager.LOGIN_TYPE)SecuredPlayerPrefs.GetInt(K_GUEST_IN_MIGRATION, 0);
        guest_id = SecuredPlayerPrefs.GetString(K_GUEST_UID_MIGRATION, string.Empty);
    }
}
