/*
 * Logs the player in to the remote server and then loads the level configuration the rest of the
 * game reads. loadLevel starts coIXVOVAN_login, which sends the request, settles any pending guest
 * migration and pushes items, alarms, mailbox and review version into shared managers. It then
 * starts coIXVOVAN_getRemoteLevel with the server's data version, which tries the local cache, the
 * server, the last known good cache and the built-in resource in that order. The first text that
 * passes isValidLevel goes through processLevel into setupLevel, and the outcome is reported
 * through the static events.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using Prime31;
using DorroRix;
using Lanlara.Util;

public class RemoteLevelLoadManager : MonoBehaviour
{

/// <summary>
/// Set in Awake to the latest instance; other code reaches the manager through it.
/// </summary>
public static RemoteLevelLoadManager instance; 

    static public event System.Action<string> onUidLoginFinish;
    static public event System.Action OnLoadRemoteLevel;
    /// <summary>
    /// Raised when there is no local user, when the login request fails, or when no level source
    /// passes validation.
    /// </summary>
    static public event System.Action OnLoadRemoteLevelFailed;
    /// <summary>
    /// Receives the server's migration_info table when a migration in progress is not confirmed;
    /// the login then stops before any sync or level load.
    /// </summary>
    static public event System.Action<System.Collections.Hashtable> OnMigrationFailed;

    /// <summary>
    /// Set from the level data in setupLevel, using the entry for the running OS.
    /// </summary>
    public string InvitationRewardCategory
    {
        get;
        private set;
    }

    public bool Invitation_reward_enabled
    {
        get;
        private set;
    }

    public int Invitation_reward_cnt
    {
        get;
        private set;
    }


    public bool levelLoaded = false;

    /// <summary>
    /// Copied from AppConfig in Awake; when true, isValidLevel accepts any level that parses,
    /// whatever its validation_key.
    /// </summary>
    bool skipRemoteLevelValidation;

    /// <summary>
    /// While this is non-null coIXVOVAN_login returns at once, so clearLogin must run before
    /// logging in again. It is stored before the migration check, so a migration that fails also
    /// blocks later calls until cleared.
    /// </summary>
    System.Collections.Hashtable ixvovanLoginResult = null;
    string ixvovan_api_server = null;
    System.Collections.Hashtable money = null;
    System.Collections.Hashtable tickets = null;
    System.Collections.Hashtable items = null;
    System.Collections.ArrayList mailbox;
    string review_version;

    /// <summary>
    /// Sent to the server as its name through ToString in the login URL.
    /// </summary>
    public enum MIGRATION_MODE { none, normal, discard_guest, preserve_guest };

    /// <summary>
    /// DontDestroyOnLoad keeps this GameObject, with its login and level state, across scene
    /// changes.
    /// </summary>
    void Awake()
    {
        instance = this;
        levelLoaded = false;
        mailbox = new System.Collections.ArrayList();
        skipRemoteLevelValidation = AppConfig.skipRemoteValidation;

        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// Lets the next coIXVOVAN_login call send a new request instead of returning immediately.
    /// </summary>
    public  void clearLogin(){
   
        ixvovanLoginResult = null;
    }
    //*remote load
    public void loadLevel()
    {
		// Without a local user there is no uid to log in with, so the failure event fires and
		// nothing else runs.
		if(BRANELORFacebookManager.instance.localuser == null)
		{
			if(OnLoadRemoteLevelFailed != null) OnLoadRemoteLevelFailed();
			return;
		}
        string uid = BRANELORFacebookManager.instance.localuser["user_id"].ToString();

                // Runs as a non-guest login in normal migration mode.
                StartCoroutine(coIXVOVAN_login(uid,false, MIGRATION_MODE.normal));
    }

    public string IxvovanApiServer { get { return ixvovan_api_server; } }

    public System.Collections.Hashtable Tickets { get { return tickets; } }
    public System.Collections.Hashtable Items { get { return items; } }
    public System.Collections.ArrayList Mailbox { get { return mailbox; } set { mailbox = value; } }
    public string ReviewVersion { get { return review_version; } set { review_version = value; } }
    /// <summary>
    /// The uid is stored on BRANELORServerUtil.instance before the URL is built, and callers run
    /// this through StartCoroutine.
    /// </summary>
    public IEnumerator coIXVOVAN_login(string uid,bool isGuestLogin, MIGRATION_MODE migration_mode)
    {
        // A login already stored ends the coroutine with no request and no events.
        if (ixvovanLoginResult != null) yield break;

        print("coIXVOVAN_login");
        BRANELORServerUtil.instance.uid = uid;

        MCSWWW www;
        // Guest logins take name and picture from the active OS_LoginManager session; other logins
        // take them from localuser, or empty strings when it is null, and pass the guest id only
        // while a migration is in progress.
        if (isGuestLogin)
        {
            print("try Guest login/" + uid + "/" + OS_LoginManager.instance.activeSession.name +"/"+ OS_LoginManager.instance.activeSession.profileUrl);
            BRANELORServerUtil.instance.nickname = OS_LoginManager.instance.activeSession.name;
            BRANELORServerUtil.instance.profile_img_url = OS_LoginManager.instance.activeSession.profileUrl;
            www = new MCSWWW(BRANELORServerUtil.instance.getURL_login(true,null, migration_mode.ToString()));
        }
        else
        {
            BRANELORFacebookManager.instance.deleteProfileImag(uid);
			BRANELORServerUtil.instance.nickname = BRANELORFacebookManager.instance.localuser != null ? BRANELORFacebookManager.instance.localuser["nickname"].ToString() : string.Empty;
			BRANELORServerUtil.instance.profile_img_url = BRANELORFacebookManager.instance.localuser != null ? BRANELORFacebookManager.instance.localuser["profile_image_url"].ToString() : string.Empty;
            if (OS_LoginManager.instance.IsMigrationInProgress)
            {
                www = new MCSWWW(BRANELORServerUtil.instance.getURL_login(false, OS_LoginManager.instance.migrationInfo.guest_id, migration_mode.ToString()));
            }
            else
            {
                www = new MCSWWW(BRANELORServerUtil.instance.getURL_login(false,null, migration_mode.ToString()));
            }
        }

        // Waits for the request to finish before wwwStatus is read.
        yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));
         if (www.wwwStatus == MCSWWW.WWW_STATUS.ok)
        {
            // The cast expects the body to be a JSON object; the server field is what
            // IxvovanApiServer later returns.
            ixvovanLoginResult = (System.Collections.Hashtable)MiniJSON.jsonDecode(www.www.text);
            ixvovan_api_server = ixvovanLoginResult["server"].ToString();

            //----------------------------- for migration -------------------------
            if (OS_LoginManager.instance.IsMigrationInProgress && migration_mode == MIGRATION_MODE.normal)
            {
                // The normal, discard_guest and preserve_guest modes are handled alike: migrated
                // equal to "1" ends the migration in OS_LoginManager, anything else raises
                // OnMigrationFailed and stops here, so no sync and no level load happen. With mode
                // none, or with no migration in progress, this check is skipped.
                System.Collections.Hashtable migration_info = ixvovanLoginResult["migration_info"] as Hashtable;
                if (migration_info["migrated"].Equals("1"))
                {
                    print("clear guest info setMigrationEnd");
                    OS_LoginManager.instance.setMigrationEnd();
                }
                else
                {
                    //migration error something 
                    if (OnMigrationFailed != null) OnMigrationFailed(migration_info);
                    yield break;
                }
            }else if(OS_LoginManager.instance.IsMigrationInProgress && migration_mode == MIGRATION_MODE.discard_guest){
                System.Collections.Hashtable migration_info = ixvovanLoginResult["migration_info"] as Hashtable;
                if (migration_info["migrated"].Equals("1"))
                {
                    print("clear guest info setMigrationEnd");
                    OS_LoginManager.instance.setMigrationEnd();
                }
                else
                {
                    //migration error something 
                    if (OnMigrationFailed != null) OnMigrationFailed(migration_info);
                    yield break;
                }

            }else if(OS_LoginManager.instance.IsMigrationInProgress && migration_mode == MIGRATION_MODE.preserve_guest){
                System.Collections.Hashtable migration_info = ixvovanLoginResult["migration_info"] as Hashtable;
                if (migration_info["migrated"].Equals("1"))
                {
                    print("clear guest info setMigrationEnd");
                    OS_LoginManager.instance.setMigrationEnd();
                }
                else
                {
                    //migration error something 
                    if (OnMigrationFailed != null) OnMigrationFailed(migration_info);
                    yield break;
                }

            }
            //-----------------------------------------------------------------------

            GameProgressManager.GetInstance().syncResult(ixvovanLoginResult);
            // syncItems ignores a missing or non-table items value, so the earlier items stay in
            // place.
            syncItems(ixvovanLoginResult["items"] as Hashtable);
            GameProgressManager.GetInstance().Alarm = ixvovanLoginResult["alarms"] as System.Collections.ArrayList;
            // Replaces the list created in Awake; each as-cast leaves null where the server sends
            // no value of that type.
            mailbox = ixvovanLoginResult["mailbox"] as System.Collections.ArrayList;
            review_version = ixvovanLoginResult["reviewed_version"] as string;



            // The world table's data_ver picks which level to load; the level load runs as its own
            // coroutine, so this login ends without waiting for it.
            string load_data_ver = ((ixvovanLoginResult["world"] as Hashtable)["data_ver"]).ToString();

            StartCoroutine(coIXVOVAN_getRemoteLevel(load_data_ver));
            BRANELORAdsPlacementManager.instance.setUserId(uid);


         }else{
            if(OnLoadRemoteLevelFailed != null) OnLoadRemoteLevelFailed();
        }
    }


    public bool shouldShowIXVOVAN2CyronexEula(){
        return false;
		
    }



    /// <summary>
    /// Null leaves both GameProgressManager and OS_Products unchanged.
    /// </summary>
    public void syncItems(System.Collections.Hashtable gitems){
        if (gitems == null) return;
        GameProgressManager.GetInstance().Items = gitems;
        OS_Products.instance.syncData(gitems);
    }

    /// <summary>
    /// A level is cached under this prefix plus its data version, e.g. version 12 is stored under
    /// K_DF_REMOTE_LEVEL_CACHE_12; the second key holds only the version processLevel last saved.
    /// </summary>
    static string  kRemoteLevelCache = "K_DF_REMOTE_LEVEL_CACHE_";
    static string  kRemoteLevelCacheVer = "DF_REMOTE_LEVEL_CACHE_VER";

    /// <summary>
    /// A missing key reads back as string.Empty and so counts as no cache.
    /// </summary>
    bool hasRemoteLevelCache(string data_ver)
    {
        return getRemoteLevelCache(data_ver).Equals(string.Empty) ? false:true;
    }


    /// <summary>
    /// Version of the level in use; left unchanged when the built-in level loads, because
    /// processLevel then receives null.
    /// </summary>
    public string dataVer;
    public bool isLevelVerified = false;
    public bool isRemoteLevelLoaded = false;
    public bool isLevelSetup = false;
    public object WebURL;

    /// <summary>
    /// A level is valid when the text decodes to a table holding a level table and genValidationKey
    /// over that table equals validation_key, or when validation is skipped.
    /// </summary>
    bool isValidLevel(string rawLevel)
    {
        Hashtable hashtable = (Hashtable)MiniJSON.jsonDecode(rawLevel);

        if (hashtable == null || !(hashtable is Hashtable)) return false;

        Hashtable wholeLevel = hashtable["level"] as Hashtable;

        if (wholeLevel == null || !(wholeLevel is Hashtable)) return false;

        string generated = HashtableToHashString.genValidationKey(wholeLevel);

        string validation_key = hashtable["validation_key"] as string;

        if(skipRemoteLevelValidation || generated.Equals(validation_key)){
            return true;
        }
        return false;

    }

    /// <summary>
    /// Decodes the text again with Prime31.Json and hands the level object to setupLevel, which
    /// reads it through getObject, getString and getFloat. The cache and last known good version
    /// are written only when data_ver is non-null, so the built-in level never enters the cache.
    /// </summary>
    void processLevel(string rawLevel,string data_ver)
    {
        object level_obj = Prime31.Json.jsonDecode(rawLevel);
        object level = level_obj.getObject("level");

        isLevelVerified = true;

        setupLevel( level);

        isRemoteLevelLoaded =true;

        if (data_ver != null)
        {
            dataVer = data_ver;
            saveRemoteLevelCache(data_ver, rawLevel);
            saveLastKnownGoodLevelVer(data_ver);

        }
    }


    /// <summary>
    /// Each step sets needNextAction to false on success, and the following yield break ends the
    /// coroutine, so one source is used and one of OnLoadRemoteLevel or OnLoadRemoteLevelFailed is
    /// raised.
    /// </summary>
    public IEnumerator coIXVOVAN_getRemoteLevel(string data_ver)
    {
        BRANELORSysUtil.p("coIXVOVAN_getRemoteLevel requesting:" + data_ver);
        bool needNextAction = true;


        // forceUseBuiltinLevel skips the cache, the server and the last known good level and goes
        // straight to the built-in one.
        if(!AppConfig.forceUseBuiltinLevel){

            //1. check cache
            if (!AppConfig.ignoreLevelCache)
            {
                // ignoreLevelCache skips only this step; the last known good step below still
                // reads the cache.
                if (hasRemoteLevelCache(data_ver) && isValidLevel(getRemoteLevelCache(data_ver)))
                {
                    if(AppConfig.isSandBox) print("LEVEL taken from cache");
                    processLevel(getRemoteLevelCache(data_ver), data_ver);
                    if (OnLoadRemoteLevel != null) OnLoadRemoteLevel();
                    needNextAction = false;
                }
            }

            if (!needNextAction) yield break;

            //2. check remote level
            MCSWWW www = new MCSWWW(BRANELORServerUtil.instance.getURL_remote_level(data_ver));
            yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));

            // A server reply that fails validation is handled like a failed request.
            if (www.wwwStatus == MCSWWW.WWW_STATUS.ok && isValidLevel(www.www.text))
            {
                print("LEVEL taken from server");
                processLevel(www.www.text, data_ver);
                if (OnLoadRemoteLevel != null) OnLoadRemoteLevel();
                needNextAction = false;
            }

            if (!needNextAction) yield break;

            //3. check last known good level
            string lastKnownGoodLevelVer = getLastKnownGoodLevelVer();

            string lastKnownGoodLevel = getRemoteLevelCache(lastKnownGoodLevelVer);

            if (isValidLevel(lastKnownGoodLevel))
            {
                print("LEVEL taken from LKG level:" + lastKnownGoodLevelVer);
                // Kept under its own version, so the next start asks the server for data_ver again.
                processLevel(lastKnownGoodLevel, lastKnownGoodLevelVer);
                if (OnLoadRemoteLevel != null) OnLoadRemoteLevel();
                needNextAction = false;
            }

            if (!needNextAction) yield break;
        }
        //4. if no valid level is found, load built-in level default
        string defaultBuiltInLevel = getDefaultBuiltInLevel();

        // processLevel gets null here, so dataVer, the cache and the last known good version stay
        // as they were.
        if (isValidLevel(defaultBuiltInLevel))
        {
            print("LEVEL taken from Built-In level");
            processLevel(defaultBuiltInLevel, null);
            if (OnLoadRemoteLevel != null) OnLoadRemoteLevel();
            needNextAction = false;
        }
        if (!needNextAction) yield break;


        if (OnLoadRemoteLevelFailed!=null)
            OnLoadRemoteLevelFailed();

    }
  
    /// <summary>
    /// Reads the TextAsset at Resources/DefaultLevel/level; a missing asset gives string.Empty.
    /// </summary>
    string getDefaultBuiltInLevel()
    {
        string builtInLevelRsrcPath = "DefaultLevel/level";

        TextAsset level = (TextAsset)Resources.Load(builtInLevelRsrcPath, typeof(TextAsset));

        if (level == null)
        {
            Debug.Log(builtInLevelRsrcPath + "builin level file not found.");
            return string.Empty;
        }
        // Read our file
        var sr = new StringReader(level.text);

        return sr.ReadToEnd();
    }


    /// <summary>
    /// Loads the built-in level without validation and without raising events, then returns true.
    /// </summary>
    public bool loadGuestLevel(){
        string builtinLevel = getDefaultBuiltInLevel();
        print("LEVEL taken from Built-In level");
        processLevel(builtinLevel, null);
        return true;

    }


    /// <summary>
    /// Saves at once after each write, as saveLastKnownGoodLevelVer also does.
    /// </summary>
    void saveRemoteLevelCache(string data_ver,string rawLevel){
        SecuredPlayerPrefs.SetString(kRemoteLevelCache+data_ver,rawLevel);
        SecuredPlayerPrefs.Save();
        
    }

    string getRemoteLevelCache(string data_ver){
        return SecuredPlayerPrefs.GetString(kRemoteLevelCache + data_ver, string.Empty);

    }

    void saveLastKnownGoodLevelVer(string data_ver){
        SecuredPlayerPrefs.SetString(kRemoteLevelCacheVer, data_ver);
        SecuredPlayerPrefs.Save();        
    }

    string getLastKnownGoodLevelVer(){
        return SecuredPlayerPrefs.GetString(kRemoteLevelCacheVer, string.Empty);
    }

    /// <summary>
    /// Copies level config into the managers; the per-OS keys are indexed by BRANELORSysUtil.getOS(), so
    /// each of these tables needs an entry for the running platform.
    /// </summary>
    void setupLevel(object level){

        GameProgressManager.GetInstance().levelVer = level.getString("ver");
        // kNotice is optional: when it is absent, the notice fields keep their previous values.
        object notice_obj = level.getObject("kNotice");
        if(notice_obj!=null){
            GameProgressManager.GetInstance().noticeVer = notice_obj.getString("kVer");
            GameProgressManager.GetInstance().noticeBtnLinkUrl = notice_obj.getString("kNoticeBtnLinkUrl");
            GameProgressManager.GetInstance().noticeLinkBtnTitle = notice_obj.getString("kNoticeBtnLinkTitle");
        }
        // Holds the raw kWebUrl object, whatever its type.
        WebURL = level.getObject("kWebUrl");


        InvitationRewardCategory = level.getObject("invitation_reward_category").getString(BRANELORSysUtil.getOS());
        // The feature counts as enabled only when the OS entry is the string "1".
        Invitation_reward_enabled = level.getObject("invitation_reward_enabled").getString( BRANELORSysUtil.getOS()).Equals("1");

		BRANELOR_ConfirmReviewManager.instance.setReviewInfo (level.getObject ("kReviewInfo").getObject (BRANELORSysUtil.getOS()));

        // Each manager below reads its own part of the same level object; isLevelSetup becomes
        // true only after all of them return.
        CrossShockManager.instance.syncData(level);
        OS_SpotEventManager.instance.syncData(level);
        BRANELOR_LoadingNotice.instance.syncData(level);
        GameProgressManager.GetInstance().dailyRewardsPopup = level.getObject("daily_rewards_popup") as System.Collections.Generic.List<object>;


        GameProgressManager.GetInstance().mailboxPollInterval = level.getFloat("kMailboxPollInterval");
			
        OS_PlayerLevelDB.instance.syncData(level);
        OS_CommanderDB.instance.syncData(level);
        OS_UnitAbilityManager.instance.syncData(level);
        OS_LevelResourceManager.instance.syncData(level);
        BRANELORServerGameSettingConfigManager.instance.syncData(level);
        BRANELORAdsServerConfig.instance.syncData(level);
        isLevelSetup = true;
    }


}
