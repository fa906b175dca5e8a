/*
 * Static helpers for a Unity game. They scale layout coordinates from a 960x640 design to the
 * current screen, turn non-ASCII characters into hex escapes and back, build salted MD5
 * signatures, keep run-once flags in PlayerPrefs, cache downloads to disk, load UI prefabs by
 * screen orientation, and copy parsed server data into objects by reflection. Most methods stand
 * alone: genHash feeds Md5Sum, createUI asks getUIsuffix for an orientation-specific prefab first,
 * and getISOSysLang defers to getLocale. The extension classes at the end give Hashtable and
 * dictionary objects typed getters that log and return null or zero when a key is missing.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

public class BRANELORSysUtil : MonoBehaviour {
	private float ratio_w;
	private float ratio_h;

	/// <summary>
	/// Design resolution that layout values are written in; the screen's width is divided by 960
	/// and its height by 640 to get scale ratios.
	/// </summary>
	private static float original_designed_width = 960;
	private static float original_designed_height = 640;


	/// <summary>
	/// Defaults until getCurrentResultion overwrites both with the display's current resolution.
	/// </summary>
	public static int nativeResoutionWidth = 480;
	public static int nativeResoltionHeight = 800;
	

	public static bool isIdiomIpad(){
		return false;
	}
	
	/// <summary>
	/// Parses the value's string form, so a non-numeric value throws FormatException and null
	/// throws on ToString.
	/// </summary>
	public static int toInt(object n){
		return int.Parse(n.ToString());
	}
	
	/**
	 * convert origin designed rect to current screen width
	 */
	public static Rect fScreenRect(Rect r){
		return fScreenRect(r.x, r.y, r.width, r.height);
	}
	
	/// <summary>
	/// All four values use the width ratio only, so shapes keep their proportions even when the
	/// screen height differs from the design. Example: on a 1920-wide screen r is 2, so (10, 20,
	/// 100, 50) becomes (20, 40, 200, 100).
	/// </summary>
	public static Rect fScreenRect(float tx, float ty, float tw, float th){
		float r = Screen.width / original_designed_width;
		
		float x = tx * r;
		float y = ty * r;
		float w = tw * r;
		float h = th * r;
		
		return new Rect(x, y, w, h);
	}
	
	public static float f_x(float x){
		float r = Screen.width / original_designed_width;
		
		return r * x;
	}
	/// <summary>
	/// Unlike f_x this uses the height ratio; on a 1280-high screen r is 2, so 100 becomes 200.
	/// </summary>
	public static float f_y(float y){
		float r = Screen.height / original_designed_height;
		
		return r * y;
	}

	
	public static string getOS() {
		return "android";
	}

	public static string getCyronexOSCode(){
		return "20";
	}
	
	/// <summary>
	/// The string must match a PRICE_TYPE member name exactly, or Enum.Parse throws
	/// ArgumentException.
	/// </summary>
	public static GameProgressManager.PRICE_TYPE ToPriceType(string prty){
		return (GameProgressManager.PRICE_TYPE) Enum.Parse(typeof(GameProgressManager.PRICE_TYPE), prty);
	}

	/// <summary>
	/// Goes from world to screen pixels through one camera and back to world through the other; the
	/// screen z (distance from fromCamera) is reused as the distance from toCamera.
	/// </summary>
	public static Vector3 f_position(Vector3 pos, Camera fromCamera, Camera toCamera){
		Vector3 originScreenPos = fromCamera.WorldToScreenPoint(pos);
		return toCamera.ScreenToWorldPoint(originScreenPos);
	}
		
	/// <summary>
	/// Splitting on the escape prefix leaves the hex digits of one escape at the start of each
	/// fragment after the first, while the first fragment is plain text. Example: "A&amp;#x41;B"
	/// splits into "A" and "41;B", the second becomes "AB", and the join gives "AAB".
	/// </summary>
	public static string DecodeHtmlChars(string source)
    {
        string[] temp = source.Split(new [] { "&#x" }, StringSplitOptions.None);

        for(int i = 1; i < temp.Length; i++)
        {
            int index = temp[i].IndexOf(';');
            // A fragment that is no escape gets back the prefix that the split took.
            if(index < 0) { temp[i] = "&#x" + temp[i]; continue; }
            string replace = temp[i].Substring(0, index);
            try{
                // Non-hex digits or an out-of-range value throw here, and the catch puts the
                // fragment back unchanged.
                int charCode = Convert.ToInt32(replace, 16);

                temp[i] = (char)charCode + temp[i].Substring(index + 1);
            }catch{ temp[i] = "&#x" + temp[i]; }
        }

        return string.Join(string.Empty, temp);
    }	

	/// <summary>
	/// Each UTF-16 char above 127 becomes "&amp;#x", at least four lowercase hex digits and ";",
	/// the form DecodeHtmlChars reads back; 'é' (0xE9) becomes "&amp;#x00e9;". A character outside
	/// the basic plane comes out as two escapes, one per surrogate.
	/// </summary>
	public static string encodeUnicodeString(string source)
	{
	  // chars to encode is 127 and anything 128 and above
	  char[] chars = source.ToCharArray();
	  StringBuilder builder = new StringBuilder();
	 
	  foreach(char c in chars)
	  {
	    int n = Convert.ToInt32(c);
	     
	    if (n <= 127 && n >= 0)
	    {
	      builder.Append(c);
	    }
	    else
	    {
	      // Trim drops the space that the format adds, so the escape sits directly against the
	      // next character.
	      builder.Append(string.Format("&#x{0:x4}; ", n).Trim());
	    }
	  }
	 
	  return builder.ToString();
	}

	/// <summary>
	/// Same filter as encodeUnicodeString, but the output is "\U" plus four hex digits with no
	/// terminator, so 'é' becomes "\U00e9"; DecodeHtmlChars does not read this form.
	/// </summary>
	public static string encodeUnicodeStringU(string source)
	{
	  // chars to encode is 127 and anything 128 and above
	  char[] chars = source.ToCharArray();
	  StringBuilder builder = new StringBuilder();
	 
	  foreach(char c in chars)
	  {
	    int n = Convert.ToInt32(c);
	     
	    if (n <= 127 && n >= 0)
	    {
	      builder.Append(c);
	    }
	    else
	    {
	      builder.Append(string.Format("\\U{0:x4}", n).Trim());
	    }
	  }
	 
	  return builder.ToString();
	}

    /// <summary>
    /// BitConverter yields dash-separated uppercase pairs, so removing dashes and lowering case
    /// gives the 32-character lowercase hex digest of the UTF-8 bytes.
    /// </summary>
    public static string Md5Sum(string strToEncrypt)
    {
        System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);
 
		try{
        // encrypt bytes
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);
 
        // Convert the encrypted bytes back to a string (base 16)
 
        string hashString = BitConverter.ToString(hashBytes).Replace("-", "");
        return hashString.ToLower();
		}catch{
			throw;
		}
    }

	public static string genHash(string phrase ){
		return genHash( phrase , false ) ;
	}
	/// <summary>
	/// The hashed text is key + "|" + phrase, where the key is the configured sig_key by default or
	/// the auth manager's key when useServerAuthKey is true; the same string is passed to p first.
	/// </summary>
	public static string genHash(string phrase , bool useServerAuthKey ){
		if(useServerAuthKey==false){
			p( DorroRixSettings.config.sig_key + "|" + phrase);
		}else{
			p( Lanlara.Util.BRANELORAuthManager.authKey() + "|" + phrase);
		}
		return Md5Sum((useServerAuthKey?Lanlara.Util.BRANELORAuthManager.authKey():DorroRixSettings.config.sig_key) + "|" + phrase);
	}

	public static void scheduleLocalNotification(int reqCode, string body, DateTime when){
		scheduleLocalNotification(reqCode, body, when, string.Empty);
	}
	
	public static void scheduleLocalNotification(int reqCode, string body, DateTime when, string noti_type){
	}
	
	public static void clearNotification(){
    }
	
	/// <summary>
	/// The first two calls return true and store 1 and then 2; from the third call on it returns
	/// false without writing, so the stored count stays at 2.
	/// </summary>
	public static bool needAssistantForBeginner(){
		int cnt = PlayerPrefs.GetInt("DF_NEED_ASSISTANT_RUN_COUNT", 0);
		cnt ++;
		if(cnt > 2){
			return false;
		}else {
			PlayerPrefs.SetInt("DF_NEED_ASSISTANT_RUN_COUNT", cnt);
			PlayerPrefs.Save();
			return true;
		}
	}
	
	/// <summary>
	/// True only when the stored flag is still 0; it then saves 1, so every later run returns
	/// false.
	/// </summary>
	public static bool needOpenCoachMark(){
		int opended = PlayerPrefs.GetInt("DF_COACH_MARK_OPEND", 0);
		
		if(opended == 0){
			PlayerPrefs.SetInt("DF_COACH_MARK_OPEND", 1);
			PlayerPrefs.Save();
			return true;
		}
		return false;
	}
	
	//sprite util
	public static GameObject makeChild(GameObject child, GameObject parent){
		// Assigning transform.parent directly keeps the child's world position, rotation and
		// scale.
		child.transform.parent = parent.transform;
		return child;
	}
	
	/// <summary>
	/// Each axis is clamped on its own, which moves a point outside the box to the nearest point
	/// inside it.
	/// </summary>
	public static Vector3 vec3Clamp(Vector3 val, Vector3 min, Vector3 max){
		return new Vector3(Mathf.Clamp(val.x, min.x, max.x), Mathf.Clamp(val.y, min.y, max.y), Mathf.Clamp(val.z, min.z, max.z));
	}

	
	/// <summary>
	/// Only 1, 2 and 3 have their own text keys; zero, negatives and 4 or more all use the OTHER
	/// key.
	/// </summary>
	public static string getTHtail(int n){
		if(n==1) return TextManager.GetText("RANK_IN_POSITION_1ST");
		if(n==2) return TextManager.GetText("RANK_IN_POSITION_2ND");
		if(n==3) return TextManager.GetText("RANK_IN_POSITION_3RD");
		return TextManager.GetText("RANK_IN_POSITION_OTHER");
	}
	
	/// <summary>
	/// The epoch is built with Unspecified kind, which ToLocalTime treats as UTC, so 86400 gives
	/// one day after the epoch converted to local time.
	/// </summary>
	public static DateTime UnixTimeStampToDateTime(double unixTimeStamp){
		// Unix timestamp is seconds past epoch
		System.DateTime dtDateTime = new DateTime(1970,1,1,0,0,0,0);
		dtDateTime = dtDateTime.AddSeconds( unixTimeStamp ).ToLocalTime();
		return dtDateTime;
	}
	public static bool isEditor(){
		return false;
	}

	public static void p(object message){
	}


	public static IEnumerator coLoadImgFromWWWAndSaveToCache(string url, string cachefilenm, bool isBinary = false){
		string cacheFileNm = "file://" + cachefilenm;
		WWW www = new WWW(cacheFileNm);
		//image from cache
		yield return www;
		if(www.error != null){ //액세스 실패시
		  	www = new WWW(url);
			yield return www;
			// Unity's WWW gives an 8x8 placeholder texture when the data is not a decodable image,
			// and the width test keeps that placeholder out of the cache.
			if(www.error == null && (isBinary || www.texture.width > 8)){ //액세스 성공시
				print("save to cache:" + cachefilenm);
				if(isBinary){
					File.WriteAllBytes(cachefilenm, www.bytes);
				}else{
			    	File.WriteAllBytes(cachefilenm, www.texture.EncodeToPNG());
				}
			}
		}

	}

	/// <summary>
	/// Waiting for the end of the frame lets ReadPixels copy the fully rendered frame, and each
	/// call overwrites the same PNG file in persistentDataPath.
	/// </summary>
	public static IEnumerator saveScreenshotToDoccuments(){
		// Create a texture the size of the screen, 
		Texture2D tex = new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, false); 
		// Wait for graphics to render 
		yield return new WaitForEndOfFrame ();
		// Read screen contents into the texture 
		tex.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0, false); 
		tex.Apply (); 
		// Encode texture into PNG 
		byte[] bytes = tex.EncodeToPNG (); 
		// The texture is no longer needed once the PNG bytes exist.
		Destroy (tex); 
		// Write the returned byte array to a file in the project folder 
		string path = System.IO.Path.Combine (Application.persistentDataPath, "app_screenshot.png");
		File.WriteAllBytes (path, bytes);
	}	

	public static void showInlineWebView(string url, int x, int y, int width , int height, Vector2 bounds){
	}
	public static void hideInlineWebView(){
	}
	public static void closeInlineWebView(){
	}


	public static string getISOSysLang(){
		return getLocale();
	}

	public static bool canOpenCyronexApp(){
		// Reads the "android" entry of CyronexApp and then its "open_url"; a missing entry makes
		// the cast null and the lookup throw. The result is true only when the URL exists and
		// isLivedVersion is true.
		string url = (GameProgressManager.GetInstance().CyronexApp[BRANELORSysUtil.getOS()] as Hashtable)["open_url"] as string;
		if(url != null && GameProgressManager.GetInstance().isLivedVersion()){
			return true;
		}
		return false;
	}
	
	public static string getOSVer(){
		// Takes the first run of three or more digits and dots in the OS description, so "abc
		// 1.2.3 def" gives "1.2.3"; a two-character run such as "27" does not match, and "0" is
		// returned when nothing matches.
		Match m = Regex.Match(SystemInfo.operatingSystem, @"([0-9\.]{3,})", RegexOptions.IgnoreCase);
		if(m.Success){
			return m.Groups[1].Value;
		}
		return "0";
	}

	public static string getOSMajorVer(){
		// Keeps the leading digits of getOSVer, so "1.2.3" gives "1" and the "0" fallback stays
		// "0".
		Match m = Regex.Match(BRANELORSysUtil.getOSVer(), @"([0-9]{1,})", RegexOptions.IgnoreCase);
		if(m.Success){
			return m.Groups[1].Value;
		}
		return "0";
	}
	
	//Hardware id
	public static string GetMacAddress(){
		// The id is deviceUniqueIdentifier without dashes, cut to 12 characters, or left whole
		// when it is shorter.
		string mac = SystemInfo.deviceUniqueIdentifier.Replace("-", string.Empty);
        if (mac.Length >= 12)
            return mac.Substring(0, 12);
        return mac;
	}
	public static float getScreenDensity(){
		return DisplayMetricsAndroid.Density;
	}
	

	/******************************************* sound utils*/	
	public static void playSafe(string audioID){
		// FindObjectOfType searches the scene on every call so that Play runs only when an
		// AudioController exists; tryPlay instead only skips null or empty IDs.
		if (FindObjectOfType(typeof(AudioController))){
			AudioController.Play(audioID);
		}
	}
	
	public static void tryPlay(string audioID){
		if(audioID != null && !audioID.Equals(string.Empty)){
			AudioController.Play(audioID);
		}
	}
	
	/*********************************************** UI Utility */
	
	
	public static void getCurrentResultion(){
		// Writes the display's current resolution into the shared static fields.
		nativeResoutionWidth = Screen.currentResolution.width;
		nativeResoltionHeight = Screen.currentResolution.height;
		print("screen resolution " + nativeResoutionWidth + "," + nativeResoltionHeight);
	}
	
	/// <summary>
	/// Loads "UI/&lt;name&gt; por" or "UI/&lt;name&gt; lan" from Resources first, then
	/// "UI/&lt;name&gt;"; for "Shop" in portrait that is "UI/Shop por". The result is null if
	/// neither prefab exists or the instance has no T component.
	/// </summary>
	public static T createUI<T>(string ui_name) where T : Component{
		GameObject prefab = Resources.Load("UI/"+ ui_name +" "+ getUIsuffix() ) as GameObject;
		if(prefab != null){
			return MonoBehaviour.Instantiate(prefab).GetComponent(typeof(T)) as T;
		}
		
		prefab = Resources.Load("UI/"+ ui_name ) as GameObject;
		if(prefab != null){
			return MonoBehaviour.Instantiate(prefab).GetComponent(typeof(T)) as T;
		}
			
		Debug.LogWarning("UI:"+ ui_name + "  not found");
		return null;
	}
	
	public static void deleteChildren<T>(Transform parent) where T : Component{
		// The array also holds the parent's own T component if it has one, so the parent can be
		// destroyed too; inactive children are not found.
		T[] array = parent.GetComponentsInChildren<T>();
		for (int i = array.Length-1; i >= 0; i--){
		   MonoBehaviour.Destroy(array[i].gameObject);
		}
	}
	
	/// <summary>
	/// Position and rotation are reset to the parent's origin after parenting, but scale is not
	/// reset, unlike in instantiateUIPrefab.
	/// </summary>
	public static T createCenteredChild<T>(Transform parent , GameObject childrenPrefab) where T : Component{
		GameObject c = (GameObject)MonoBehaviour.Instantiate(childrenPrefab);
		c.transform.parent = parent;
		c.transform.localPosition = Vector3.zero;
		c.transform.localRotation = Quaternion.identity;
		return c.GetComponent(typeof(T)) as T;
	}
	
	/// <summary>
	/// Local scale is reset to one, but pos is applied in world space, not relative to the parent.
	/// </summary>
	public static T instantiateUIPrefab<T>(Transform parent , GameObject prefab, Vector3 pos) where T: Component{
		GameObject c = (GameObject)MonoBehaviour.Instantiate(prefab);
		c.transform.parent = parent;
		c.transform.localScale = Vector3.one;
		c.transform.position = pos;
		return c.GetComponent(typeof(T)) as T;
	}
	
	
	/// <summary>
	/// The parent's layer is copied onto c and all its descendants, so layer-based culling and
	/// raycasts treat them like the parent.
	/// </summary>
	public static void makeCenteredChild(GameObject c, Transform parent){
		c.transform.parent = parent;
		c.transform.localScale = Vector3.one;
		c.transform.localPosition = Vector3.zero;
		KGFUtility.SetLayerRecursively(c, parent.gameObject.layer);
	}
	
	/********************************/
	
	// get current locale
	public static string getLocale(){
		// Only an exact "ko-KR" passes through; any other value, including other Korean tags, maps
		// to "en-US", and null throws.
		string s = Cyronex_Android.getLanguageLocale();
		if( s.Equals("ko-KR")){
			return "ko-KR";
		}else{
			return "en-US";
		}
	}
	
	//yyyy-MM-dd
	public static string todayStr(){
		// The date is taken from UTC time, so near midnight it can differ from the local calendar
		// day.
		return string.Format("{0:yyyy-MM-dd}", OSTimeManager.instance.UTCNow);
	}

	public static string GetStreamingAssetsPath() {
		// Forms a jar URL that points at the assets folder inside the package at dataPath.
		return "jar:file://" + Application.dataPath + "!/assets";
	}

	/// <summary>
	/// Draws a random remaining element from the copy on each pass, so every element appears
	/// exactly once in the result and empty input gives an empty list.
	/// </summary>
	public static List<T> Randomize<T>(List<T> list) {
		List<T> result = new List<T>();
		list = new List<T>(list); // the caller's list stays as it is
		System.Random r = new System.Random();
		while(list.Count > 0) {
			int rInd = r.Next(0,list.Count); //pick a random item
			result.Add(list[rInd]); //add it to the new, random list
			list.RemoveAt(rInd); //remove to avoid duplicates
		}
		return result; //return the new random list
	}

	public static string getUIsuffix(){
		// Every orientation other than the two portrait values, including unknown ones, counts as
		// landscape.
		if(Screen.orientation == ScreenOrientation.Portrait || Screen.orientation == ScreenOrientation.PortraitUpsideDown){
			return "por";
		}else{
			return "lan";
		}
	}

	public static string boolTo10(bool a){
		return a ? "1" : "0";
	}

	/// <summary>
	/// For each public field of T, the value is taken from data, or else from data["attr"] when
	/// data has no such key; the missing-field warning is logged only when attr is absent. Values
	/// must be strings, because numbers are parsed from the string cast, and fields of other types
	/// are left as they are. A key holding null is skipped, not copied.
	/// </summary>
	public static T loadField<T>(T obj, Hashtable data) where T : class, new(){
		ResultLogger.logObject(data);

		foreach(System.Reflection.FieldInfo f in typeof(T).GetFields().Where(f => f.IsPublic)){
			if(data.ContainsKey(f.Name)){
				if(data[f.Name] == null){
					Debug.LogWarning(f.Name + " is null");
					continue;
				}
				if(f.FieldType == typeof(string)) f.SetValue(obj, data[f.Name] as string);
				else if(f.FieldType == typeof(int)) f.SetValue(obj, int.Parse(data[f.Name] as string));
				else if(f.FieldType == typeof(long)) f.SetValue(obj, long.Parse(data[f.Name] as string));
				else if(f.FieldType == typeof(double)) f.SetValue(obj, double.Parse(data[f.Name] as string));
				else if(f.FieldType == typeof(float)) f.SetValue(obj, float.Parse(data[f.Name] as string));
			}else if(data.Contains("attr")){
				// A field found in neither data nor attr is skipped without a warning.
				Hashtable attr = data["attr"] as Hashtable;
				if(attr.ContainsKey(f.Name)){
					if(f.FieldType == typeof(string)) f.SetValue(obj, attr[f.Name] as string);
					else if(f.FieldType == typeof(int)) f.SetValue(obj, int.Parse(attr[f.Name] as string));
					else if(f.FieldType == typeof(long)) f.SetValue(obj, long.Parse(attr[f.Name] as string));
					else if(f.FieldType == typeof(double)) f.SetValue(obj, double.Parse(attr[f.Name] as string));
					else if(f.FieldType == typeof(float)) f.SetValue(obj, float.Parse(attr[f.Name] as string));
				}
			}else{
				Debug.LogWarning(f.Name + " is missing in server response"); continue;
			}
		}
		return obj;
	}

	/// <summary>
	/// Same mapping from a string dictionary without the attr fallback; strings are trimmed here,
	/// which the Hashtable version does not do.
	/// </summary>
	public static T loadField<T>(T obj, Dictionary<string,string> data) where T : class, new(){
		ResultLogger.logObject(data);
		foreach(System.Reflection.FieldInfo f in typeof(T).GetFields().Where(f => f.IsPublic)){
			if(data.ContainsKey(f.Name)){
				if(data[f.Name] == null){
					Debug.LogWarning(f.Name + " is null");
					continue;
				}
				if(f.FieldType == typeof(string)) f.SetValue(obj, data[f.Name].Trim());
				else if(f.FieldType == typeof(int)) f.SetValue(obj, int.Parse(data[f.Name]));
				else if(f.FieldType == typeof(long)) f.SetValue(obj, long.Parse(data[f.Name]));
				else if(f.FieldType == typeof(double)) f.SetValue(obj, double.Parse(data[f.Name]));
				else if(f.FieldType == typeof(float)) f.SetValue(obj, float.Parse(data[f.Name]));
			}else{
				Debug.LogWarning(f.Name + " is missing in server response"); continue;
			}
		}
		return obj;
	}

}

public static class StackExtension{
    /// <summary>
    /// Pops until the first element equal to element is found, then pushes the popped elements back
    /// as the recursion unwinds, so the others keep their order. Recursion depth equals the number
    /// of elements above the match.
    /// </summary>
    public static T Remove<T>(this Stack<T> stack, T element) {
    	if(stack.Count == 0) return default(T); // not in the stack: what was popped goes back
    	T popped = stack.Pop();
    	
    	if(popped.Equals(element)){
    		return popped;
    	}else{
    		T popped2 = Remove<T>(stack, element);
    		stack.Push(popped);
    	
    		return popped2;
    	}
    }
}

public static class HashtableExtension{
	/// <summary>
	/// A missing key logs an error and returns null or 0. A value of another type becomes null
	/// through the as cast, and the numeric getters parse only string values.
	/// </summary>
	public static ArrayList getArrayList(this Hashtable t, string key){
		if(t.ContainsKey(key)){
			return t[key] as ArrayList;
		}else{
			Debug.LogError("Hashtable has no key;" + t + " : " + key);
			return null;
		}
	}
	public static Hashtable getHashtable(this Hashtable t, string key){
		if(t.ContainsKey(key)){
			return t[key] as Hashtable;
	    }else{
			Debug.LogError("Hashtable has no key;" + t + " : " + key);
			return null;
		}
	}
	public static int getInt(this Hashtable t, string key){
		if(t.ContainsKey(key)){
            return int.Parse(t[key] as string);
		}else{
			Debug.LogError("Hashtable has no key;" + t + " : " + key);
			return 0;
		}
	}
	public static double getDouble(this Hashtable t, string key){
		if(t.ContainsKey(key)){
            return double.Parse(t[key] as string);
		}else{
			Debug.LogError("Hashtable has no key;" + t + " : " + key);
            return 0;
		}
	}
	public static string getString(this Hashtable t, string key){
		if(t.ContainsKey(key)){
			return t[key] as string;
		}else{
			Debug.LogError("Hashtable has no key;" + t + " : " + key);
            return null;
		}
	}
	public static float getFloat(this Hashtable t, string key){
		if(t.ContainsKey(key)){
			return float.Parse(t[key] as string);
			}else{
				Debug.LogError("Hashtable has no key;" + t + " : " + key);
				return 0;
			}
		}
}

public static class objectExtension{
	/// <summary>
	/// These work only when t is a Dictionary&lt;string, object&gt;; a Hashtable or any other type
	/// logs an error and returns null or 0. A null stored value throws on ToString.
	/// </summary>
	public static string getString(this object t, string key){
		Dictionary<string, object> dict = t as Dictionary<string, object>;
		if(dict != null){
			if(dict.ContainsKey(key)){
				return dict[key].ToString();
			}else{
				Debug.LogError("Hashtable has no key; : " + key);
				return null;
			}
		}else{
			Debug.LogError("object is not dictionary  : " + key);
			return null;
		}
	}
	
	public static float getFloat(this object t, string key){
		Dictionary<string, object> dict = t as Dictionary<string, object>;
		if(dict != null){
			if(dict.ContainsKey(key)){
				return float.Parse(dict[key].ToString());
			}else{
				Debug.LogError("Hashtable has no key; : " + key);
				return 0f;
			}
		}else{
			Debug.LogError("object is not dictionary  : " + key);
			return 0f;
		}
	}
	
	public static int getInt(this object t, string key){
		Dictionary<string, object> dict = t as Dictionary<string, object>;
		if(dict != null){
			if(dict.ContainsKey(key)){
			return int.Parse(dict[key].ToString());
			}else{
				Debug.LogError("Hashtable has no key; : " + key);
			return 0;
			}
		}else{
			Debug.LogError("object is not dictionary  : " + key);
			return 0;
		}
	}

	
	/// <summary>
	/// Returns the stored value as it is, without conversion.
	/// </summary>
	public static object getObject(this object t, string key){
		Dictionary<string, object> dict = t as Dictionary<string, object>;
		if(dict != null){
			if(dict.ContainsKey(key)){
				return dict[key];
			}else{
				Debug.LogError("Hashtable has no key; : " + key);
				return null;
			}
		}else{
			Debug.LogError("object is not dictionary  : " + key);
			return null;
		}
	}
}
