/*
 * Static helpers shared across screens: store links, Game Center ID conversion, medal and score
 * display, stat-upgrade text and values, daily-stamp and ticket timers, directory copying, GUI
 * raycasts, and pooled object creation and removal. Stat helpers read the per-fighter upgrade
 * array from GameProgressManager and index it by the upgrade key's integer value. statData is
 * shared static state that onNeedResetLevel clears. The ticket and daily-stamp helpers keep their
 * values in PlayerPrefs between sessions.
 */
using System;
using System.Collections;

using UnityEngine;


public class GameUtil : MonoBehaviour
{
	/// <summary>
	/// Prefix for per-user PlayerPrefs keys; the user ID is appended to form the full key that the
	/// ticket timer methods read and write.
	/// </summary>
	public static string kDF_TICKET_SENT = "DF_TICKET_SENT_";

	public static string appstoreURL ()
	{
		string strUrl = "market://details?id="
			+ DorroRix.BRANELORServerGameSettingConfigManager.instance.config.androidPackageName;

		print ("storeURL: " + strUrl);
		return strUrl;
	}

	public static string playStoreReviewURL() {
		// The same market link with a reviewId query appended.
		return "market://details?id="
			+ DorroRix.BRANELORServerGameSettingConfigManager.instance.config.androidPackageName
				+ "&reviewId=0";
	}

	/// <summary>
	/// 録画中の場合、録画を停止します。
	/// </summary>
	public static bool stopRecordingIfNeeded()
	{
		// Returns true only when a recorder was found and was recording at the call; otherwise it
		// returns false, including when none exists.
		BRANELOREveryPlayControl cntrl = GameObject.FindObjectOfType<BRANELOREveryPlayControl>();
		
		if ( cntrl != null )
		{
			if (cntrl.isRecording)
			{
				GameObject.FindObjectOfType<BRANELOREveryPlayControl>().StopRecording();
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// ゲームセンターの文字を置き換えます
	/// </summary>
	/// <returns>The game center identifier to user.</returns>
	/// <param name="gcid">Gcid.</param>
	public static string getGameCenterIdToUID ( string gcid ) {
		// Replace removes every "G:" in the string, not just one at the start.
		gcid = gcid.Replace(@"G:", string.Empty);

		string dic = "5426801397";

		// Each digit character i maps to the character at position i of dic; characters with no
		// mapping, such as letters, pass through unchanged, so the output is as long as the
		// stripped input.
		Hashtable htDic = new Hashtable ();
		for ( int i = 0 ;i< dic.Length; ++i  ) {
			htDic.Add(i.ToString()[0], dic[i]);
		}

		System.Text.StringBuilder sbUid = new System.Text.StringBuilder ();
		for ( int i = 0 ;i< gcid.Length; ++i  ) {
			sbUid.Append ( htDic.ContainsKey(gcid[i]) ? htDic[gcid[i]] : gcid[i]);
		}

		//AGC という文字を置いていますが
		//とくにAGC はごみ箱的な文字です。
		//Twitter の文字列を入れた際にString の長さで
		//条件分岐をしている場所があるので、14文字で後半数字の文字列用に用意しました。
		return @"AGC" +  sbUid.ToString();
	}

	/// <summary>
	/// GKのプロフィールURLからIDを取得します
	/// </summary>
	/// <returns>The URL to gamecenter d.</returns>
	/// <param name="profileURL">Profile UR.</param>
	public static string profileURLToGameCenterID (string profileURL ) {
		// Reverses GameCenterProfileUrl by removing every "__GC__" marker.
		return profileURL.Replace(@"__GC__", string.Empty);
	}

	/// <summary>
	/// ゲームセンターのプロフィールURLを取得します
	/// </summary>
	/// <returns>The profile URL.</returns>
	/// <param name="uid">Gcid.</param>
	public static string GameCenterProfileUrl(string uid) {
		return  "__GC__" + uid; 
	}

	public static bool isGameCenterProfileUrl(string url) {
		return url.StartsWith(@"__GC__");
	}


	/// <summary>
	/// メダルをセットする
	/// </summary>
	public static void setMedal (UISprite sprite_medal, int position)
	{
		// Any position below 4, including 0 and negatives, shows a two-digit sprite name, so
		// position 2 gives BK_GUI_medal_02; 4 and above hide the medal.
		if (position < 4) {
			sprite_medal.gameObject.SetActive(true);
			sprite_medal.spriteName = @"BK_GUI_medal_" + position.ToString (@"00");
		} else {
			sprite_medal.gameObject.SetActive(false);
		}
	}
	
	
	public static bool isInvitationEvent (Hashtable notice)
	{
		// A missing key, or a value of the wrong type, makes the as-cast yield null, so the method
		// returns false rather than throwing.
		Hashtable link = notice [@"link"] as Hashtable;
		if (link == null) {
			return false;
		}
		
		string url = link [@"url"] as string;
		if (url == null) {
			return false;
		}
		
		return url.StartsWith (@"gs://invite");
	}

	/// <summary>
	/// スコアのフォーマットを行う
	/// </summary>
	/// <returns>The ranking board score.</returns>
	/// <param name="score">Score.</param>
	public static string getRankingBoardScore (int score)
	{
		// Zero and negative scores show the localized NO_SCORE text instead of a number.
		if (score > 0) {
			return score.ToString (AppConfig.kScoreFormat);
		} else {
			return TextManager.GetText (@"NO_SCORE");
		}
	}

	/// <summary>
	/// Shared per-fighter base stats indexed by fighter; cleared by onNeedResetLevel and read by
	/// getStatBase_speed.
	/// </summary>
	public static ArrayList statData;
	private static ArrayList weaponStat;


	public static string getStatUpgradeValTitle (int skill, int skillLevel, int planeIndex, bool equippedSkill)
	{
		// Builds three lines in color tags: the skill name in yellow, the level, and the bonus
		// text in green. At level 0 the third line is a single space, so the line count stays
		// fixed.
		if ( !equippedSkill )
		{
			if (skillLevel > 0) {
				return	"[FFFF00]" + TextManager.GetText ("SKILL_NAME_" + skill.ToString()) + "[-]\n"
						+ "LV." + skillLevel.ToString () + "\n"
						+ "[00FF00]" + getStatUpTitleBySkill (skill, skillLevel) + "[-]";
			} else {
				return	"[FFFF00]" + TextManager.GetText ("SKILL_NAME_" + skill.ToString()) + "[-]\n"
						+ "LV." + skillLevel.ToString () + "\n"
						+ " ";
			}
		}

		string income = skillLevel.ToString();
		bool isMax = false;
		// Only the equipped path shows MAX, in green and in place of the number, for level 9 and
		// above.
		isMax = skillLevel >= 9;
		if (isMax) {
			income = "[00FF00]MAX[-]";
		}

		if (skillLevel > 0) {
			return	"[FFFF00]" + TextManager.GetText ("SKILL_NAME_" + skill.ToString()) + "[-]\n"
				+ "LV." + income + "\n"
					+ "[00FF00]" + getStatUpTitleBySkill (skill, skillLevel) + "[-]";
		} else {
			return	"[FFFF00]" + TextManager.GetText ("SKILL_NAME_" + skill.ToString()) + "[-]\n"
				+ "LV." + income + "\n"
					+ " ";
		}
	}
	
	public static string getStatUpTitleBySkill (int skill, int skillLevel)
	{
		// The skill index selects the unit and step. Level 3 gives "+15" for skill 0, "+ 180"
		// meters for 1, "+ 6%" for 2 and "+ 1.5" seconds for 3; any other index gives an empty
		// string.
		if ( skill == 0 ) {
			return "+" + (5 * skillLevel).ToString(); 
		} else if ( skill == 1 ) {
			return "+ " + ((skillLevel ) * 60).ToString ("0") + TextManager.GetText ("T__METERS");
		} else if ( skill == 2 ) {
			return "+ " + ((skillLevel ) * 2).ToString() + "%";
		} else if ( skill == 3 ) {
			return "+ " + (skillLevel * 0.5f).ToString ("0.0") + TextManager.GetText ("T__SECONDS");
		}

		return string.Empty;
	}
	
	public static int getStatUpgradeDisplayParamValBySkill (UIMCSStatUpgradeMessageBox.STAT_UPGRADE_KEY skill, int skillLevel)
	{
		// A separate scale from the title text: keys 0 and 1 give 5 per level, key 2 gives the
		// level itself, key 3 gives 3 per level, and others give 0.
		if ( ( int)skill == 0 ) {
			return skillLevel * 5;
		} else if ( ( int)skill == 1 ) {
			return skillLevel * 5;
		} else if ( ( int)skill == 2 ) {
			return skillLevel;
		} else if ( ( int)skill == 3 ) {
			return skillLevel * 3;
		}
		return 0;
	}
	
	/// <summary>
	/// スキルによるゲーム内モディファイアの取得
	/// </summary>
	/// <returns>The game param value modifier by skill level.</returns>
	/// <param name="playerIndex">Player index.</param>
	/// <param name="skill">Skill.</param>
	public static float getGameParamValModifierBySkillLevel (int playerIndex, UIMCSStatUpgradeMessageBox.STAT_UPGRADE_KEY skill)
	{
		
		// The level comes from the fighter's stored upgrades, so it is 0 when the fighter has
		// none.
		int skillLevel = getStatSkillLevel(playerIndex, skill);
		
		int iKey = (int)skill;
		float ret = 0;
		if (iKey == (int)UIMCSStatUpgradeMessageBox.STAT_UPGRADE_KEY.defence) {
			// Each key has its own factor per level: defence at level 4 gives 0.6 and coin_bonus
			// at level 4 gives 8, while keys not listed give 0.
			ret = 0.15f * skillLevel;
		} else if (iKey == (int)UIMCSStatUpgradeMessageBox.STAT_UPGRADE_KEY.attack) {

			ret = 0.06f * skillLevel;
		} else if (iKey == (int)UIMCSStatUpgradeMessageBox.STAT_UPGRADE_KEY.coin_bonus) {
			ret = ( 2f ) * skillLevel;

		} else if (iKey == (int)UIMCSStatUpgradeMessageBox.STAT_UPGRADE_KEY.barrier) {
			ret = (0.5f ) * skillLevel;
		}
		
		return ret;
	}
	
	public static GameObject loadPet (int petIndex)
	{
		print (@"Load:"+ @"Pet/AuxPlane_" + (petIndex + 1).ToString (@"00"));
		// petIndex is zero-based while prefab names start at 01, so index 0 loads Pet/AuxPlane_01.
		return Instantiate (Resources.Load (@"Pet/AuxPlane_" + (petIndex + 1).ToString (@"00"))) as GameObject;
	}

	
	public static UIMCSMessageBox createMessageBox (string title, string body, string btnPositiveTitle, string btnNegativeTitle, float z)
	{
		GameObject box = Resources.Load (@"UI/" + @"panel messagebox") as GameObject;
		// Loads the message box prefab from Resources/UI, spawns a copy and fills in its title,
		// body and two button labels.
		UIMCSMessageBox obj = (GameObject.Instantiate (box) as GameObject).GetComponent<UIMCSMessageBox>();
		obj.setText (title, body, btnPositiveTitle, btnNegativeTitle);
		return obj;
	}
	
	public static void onNeedResetLevel ()
	{
		statData = null;
	}
	
	public static int getStatSkillLevel (int fighterIndex, UIMCSStatUpgradeMessageBox.STAT_UPGRADE_KEY skill)
	{
		ArrayList statArray = GameProgressManager.GetInstance ().getStatUpgradesForFighter (fighterIndex);
		// The entry at the key's integer value is parsed from its string form; a fighter with no
		// upgrade array reads as level 0.
		if (statArray != null)
			return int.Parse (statArray [(int)skill].ToString ());
		else
			return 0;
	}
	
	public static int getStatBase_speed (int fighterIndex)
	{
		// Requires statData to hold an ArrayList per fighter, and element 0 is taken as speed;
		// once onNeedResetLevel sets statData to null, a call fails until it is filled again.
		return int.Parse ((statData [fighterIndex] as ArrayList) [0].ToString ());
	}

	public static string getStatValueTextColor (int fighterIndex, UIMCSStatUpgradeMessageBox.STAT_UPGRADE_KEY skill)
	{
		ArrayList statArray = GameProgressManager.GetInstance ().getStatUpgradesForFighter (fighterIndex);
		if (statArray != null) {
			// Returns green hex when the upgrade gives a positive display value, and white
			// otherwise or when the fighter has no upgrade array.
			int val = getStatUpgradeDisplayParamValBySkill (skill, int.Parse (statArray [(int)skill].ToString ()));
			if (val > 0) {
				return "00FF00";
			}
		}
		return "FFFFFF";
	}
	
	public static int getStat_skill_power (int fighterIndex)
	{
		ArrayList statArray = GameProgressManager.GetInstance ().getStatUpgradesForFighter (fighterIndex);
		
		int val = 0;	
		// Reads the first entry and scales it with the attack rule of
		// getStatUpgradeDisplayParamValBySkill.
		if (statArray != null)
			val = getStatUpgradeDisplayParamValBySkill (UIMCSStatUpgradeMessageBox.STAT_UPGRADE_KEY.attack, int.Parse (statArray [0].ToString ()));
		
		return val;
	}

	
	public static string getStatWeapon (int fighterIndex, int weaponIndex)
	{
		return string.Empty;
	}
	
	public static bool isMailFromGM (InboxInfo mail)
	{
		// Mail counts as from the game master only when the sender ID is exactly "0".
		return mail.from_uid.Equals ("0");
	}
	

	public static void setRandomText (UILabel lbl, string[] txt)
	{
		// With ints, Random.Range excludes the upper bound, so every entry can be chosen; <br>
		// markers become newlines.
		lbl.text = txt [UnityEngine.Random.Range (0, txt.Length)].Replace ("<br>", "\n");
	}
	private static string getTodayStamp ()
	{
		// Returns the culture-formatted date of the synced UTC time; the daily stamp compares
		// these strings, so the check flips when the UTC day changes.
		return OSTimeManager.instance.UTCNow.ToShortDateString ();
	}
	
	public static bool needOpenDailyStamp ()
	{
		// Returns false only when the stored stamp matches today's, so it becomes true again on
		// the next UTC date.
		string lastOpenDateStamp = PlayerPrefs.GetString ("DF_DAILY_STAMP_LAST_OPEN", string.Empty);
		print ("lastOpenDateStamp:" + lastOpenDateStamp); 
		if (lastOpenDateStamp.Equals (getTodayStamp ())) {
			return false;
		} else {
			return true;
		} 
	}
	
	public static bool isDailyStampUpdate ()
	{
		// Both counters come from the user record as strings; any difference between them reports
		// an update.
		int last = int.Parse(GameProgressManager.GetInstance().User["login_contined_last"].ToString());
		int count = int.Parse(GameProgressManager.GetInstance().User["login_continued"].ToString());
		if ( last != count ) {
			return true;
		}

		return false;
	}
	
	public static void setDailyStampOpend ()
	{
		// Marks today as opened, so needOpenDailyStamp returns false for the rest of the UTC day.
		PlayerPrefs.SetString ("DF_DAILY_STAMP_LAST_OPEN", getTodayStamp ());
	}

	public static GameObject loadUI (string ui_prefab)
	{
		// Spawns the named prefab from Resources/UI and returns it without waiting.
		return GameObject.Instantiate ((GameObject)Resources.Load ("UI/" + ui_prefab)) as GameObject;
	}

	public static IEnumerator loadUI (MonoBehaviour host, string ui_prefab) 
	{
		GameObject n = GameObject.Instantiate ((GameObject)Resources.Load ("UI/" + ui_prefab)) as GameObject;
		// Unity's null comparison becomes true once the object is destroyed, so this coroutine
		// ends only when the spawned UI is gone.
		while (n != null) {
			yield return null;
		}
	}


	public static DateTime setTicketTimeCounter (string uid,  int n)
	{
		// The deadline is now plus n seconds, stored as the text of its DateTime.ToBinary value
		// and saved at once so it survives a restart.
		DateTime ret = OSTimeManager.instance.UTCNow.AddSeconds (n);
	
		PlayerPrefs.SetString (kDF_TICKET_SENT + uid, ret.ToBinary ().ToString ());
		PlayerPrefs.Save ();
		return ret;
	}

	public static DateTime restoreTicketTimeCounter (string uid)
	{
		DateTime ret;
		// With no stored entry the result is DateTime.MinValue; otherwise the stored binary value
		// is parsed back into the saved deadline.
		if (!PlayerPrefs.GetString (kDF_TICKET_SENT + uid, string.Empty).Equals (string.Empty)) {
			ret = DateTime.FromBinary (Convert.ToInt64 (PlayerPrefs.GetString (kDF_TICKET_SENT + uid, string.Empty)));
		} else {
			ret = DateTime.MinValue; 
		}
		return ret;
	}
	
	public static long UnixTimeNow ()
	{
		var timeSpan = (DateTime.UtcNow - new DateTime (1970, 1, 1, 0, 0, 0));
		// Whole seconds since the Unix epoch, with the fraction dropped.
		return (long)timeSpan.TotalSeconds;
	}
	
	public static void DirectoryCopy (string sourceDirName, string destDirName, bool copySubDirs, bool overwrite = true)
	{
		// Get the subdirectories for the specified directory.
		System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo (sourceDirName);
		System.IO.DirectoryInfo[] dirs = dir.GetDirectories ();
		
		// Throws when the source is missing; the destination is created when it is absent.
		if (!dir.Exists) {
			throw new System.IO.DirectoryNotFoundException (
				"Source directory does not exist or could not be found: "
				+ sourceDirName);
		}
		
		// If the destination directory doesn't exist, create it. 
		if (!System.IO.Directory.Exists (destDirName)) {
			System.IO.Directory.CreateDirectory (destDirName);
		}
		
		// Get the files in the directory and copy them to the new location.
		System.IO.FileInfo[] files = dir.GetFiles ();
		foreach (System.IO.FileInfo file in files) {
			string temppath = System.IO.Path.Combine (destDirName, file.Name);
			// Existing files in the destination are replaced only when overwrite is true;
			// otherwise CopyTo throws for them.
			file.CopyTo (temppath, overwrite);
		}
		
		// If copying subdirectories, copy them and their contents to new location. 
		if (copySubDirs) {
			// Recursion passes copySubDirs and overwrite down, so the whole tree is copied under
			// the same rules.
			foreach (System.IO.DirectoryInfo subdir in dirs) {
				string temppath = System.IO.Path.Combine (destDirName, subdir.Name);
				DirectoryCopy (subdir.FullName, temppath, copySubDirs, overwrite);
			}
		}
	}

	/// <summary>
	/// タップ促し用のURL
	/// </summary>
	/// <returns>The install page.</returns>
	public static string getInstallPage ()
	{
		return DorroRix.BRANELORServerGameSettingConfigManager.instance.config.installPage;
	}

	/// <summary>
	/// AppStore を開きます
	/// </summary>
	public static void openAppStore ()
	{
		Application.OpenURL (appstoreURL ());
	}


	/// <summary>
	/// GUI を当てているかどうかを判定する場合に使います
	/// </summary>
	/// <returns><c>true</c>, if GUI hit was ised, <c>false</c> otherwise.</returns>
	/// <param name="pos">Position.</param>
	/// <param name="cam">Cam.</param>
	public static bool isGUIHit (Vector2 pos, Camera cam) {
		Ray ray = cam.ScreenPointToRay (pos);

		// Only colliders on the GUI layer within 20 units of the camera along the ray count as a
		// hit.
		int mask = 1 << LayerMask.NameToLayer ("GUI");

		if ( Physics.Raycast ( ray, 20.0f, mask ) ) {
			return true;
		}

		return false;
	}

	public static T createPoolable<T>(PoolableObject prefab) where T : Component {
		return createPoolable<T>(prefab, null, Vector3.zero, Vector3.one);
	}

	public static T createPoolable<T>(PoolableObject prefab, Transform parent) where T : Component {
		return createPoolable<T>(prefab, parent, Vector3.zero, Vector3.one);
	}
	
	public static T createPoolable<T>(PoolableObject prefab, Transform parent, Vector3 localPos, Vector3 localScale) where T : Component {
		// The instance comes from ObjectPoolController; without a parent, localPos and localScale
		// are not applied and the pooled transform is left as it is.
		T ret =  ObjectPoolController.Instantiate(prefab.gameObject).GetComponent<T>();

		if ( parent != null ) {
			ret.transform.parent = parent;
			ret.transform.localPosition = localPos;
			ret.transform.localScale = localScale;
		}

		return ret;
	}

	public static void clearChildren(Transform t) {
		// Walks from the last child down, so removing one does not shift the indices still to
		// visit.
		for (int i = t.childCount - 1 ; i >= 0 ; --i  ) {
			safeRemove(t.GetChild(i));
		}
	}

	public static void safeRemove(Transform t) {
		// Pooled objects go back through the pool controller; all others are destroyed normally.
		if (t.GetComponent<PoolableObject>() != null ) {
			ObjectPoolController.Destroy(t.gameObject);
		} else {
			GameObject.Destroy(t.gameObject);
		}
	}

	public static string getNativeGameServiceName() {
		// Returns the localized text for one fixed key.
		return TextManager.GetText("NATIVE_GAME_SERVICE_NAME_GOOGLEPLUS");
	}
}
