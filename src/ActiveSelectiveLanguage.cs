using UnityEngine;

/// <summary>
/// 지정된 언어코드일때만 activation하는 기능
/// </summary>
public class ActiveSelectiveLanguage : MonoBehaviour {

	/// <summary>
	/// Enum names use "_" where the system language code uses "-", so for example a value "en_US"
	/// is compared as "en-US".
	/// </summary>
	public TextManager.LANG activeLang;
	// Use this for initialization
	void Start () {
		// The object stays active only when the system language matches activeLang exactly; any
		// other language deactivates it once at Start.
		if (!TextManager.instance.systemLang.Equals(activeLang.ToString().Replace("_","-")))
		{
			gameObject.SetActive(false);
			return;
		}
	}
}
