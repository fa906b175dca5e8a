using System.Collections;
using UnityEngine;

/// <summary>
/// A panel that shows a web page (support, event board) in an inline web view until closed.
/// </summary>
public class CyronexPlatformViewPanelController : UIMCSMessageBox
{
	public string url;

	public IEnumerator show(string openUrl, string title)
	{
		url = openUrl;
		if (lblTitle != null) lblTitle.text = title;
		if (lblBody != null) lblBody.text = openUrl;
		BRANELORSysUtil.showInlineWebView(openUrl, 0, 0, Screen.width, Screen.height, new Vector2(0, Screen.width));
		yield return StartCoroutine(show());
		BRANELORSysUtil.closeInlineWebView();
	}
}
