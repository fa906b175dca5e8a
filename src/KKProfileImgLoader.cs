using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Shows a player's profile picture on its UITexture: from the local cache when there, else
/// downloaded and cached.
/// </summary>
public class KKProfileImgLoader : MonoBehaviour
{
	public UITexture texture;

	public void load(string uid, string profileUrl)
	{
		if (string.IsNullOrEmpty(profileUrl) || !gameObject.activeInHierarchy) return;
		StartCoroutine(coLoad(uid, profileUrl));
	}

	IEnumerator coLoad(string uid, string profileUrl)
	{
		Directory.CreateDirectory(KakaoLBManager.getFBCacheDir());
		string cacheFile = KakaoLBManager.getFBCacheDir() + KakaoLBManager.fbImgFileNm(uid);
		yield return StartCoroutine(BRANELORSysUtil.coLoadImgFromWWWAndSaveToCache(profileUrl, cacheFile));
		WWW www = new WWW("file://" + cacheFile);
		yield return www;
		if (www.error == null && texture != null) texture.mainTexture = www.texture;
	}
}
