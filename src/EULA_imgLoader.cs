using System.Collections;
using UnityEngine;

namespace KKSceneManager
{
	/// <summary>
	/// Loads one EULA page image from its url into the UITexture beside it.
	/// </summary>
	public class EULA_imgLoader : MonoBehaviour
	{
		public string url;

		public IEnumerator loadImg()
		{
			if (string.IsNullOrEmpty(url)) yield break;
			WWW www = new WWW(url);
			yield return www;
			if (www.error == null) GetComponent<UITexture>().mainTexture = www.texture;
		}
	}
}
