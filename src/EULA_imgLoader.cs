using System.Collections;
using UnityEngine;

namespace KKSceneManager
{
	/// <summary>
	/// Loads one EULA page image into the UITexture beside it, from the address that the server's
	/// eula data gives its page ("terms", "privacy").
	/// </summary>
	public class EULA_imgLoader : MonoBehaviour
	{
		public string page;

		public IEnumerator loadImg()
		{
			string url = EULAstatManager.eula == null ? null : EULAstatManager.eula.getString(page);
			if (string.IsNullOrEmpty(url)) yield break;
			WWW www = new WWW(url);
			yield return www;
			if (www.error == null) GetComponent<UITexture>().mainTexture = www.texture;
		}
	}
}
