using UnityEngine;

/// <summary>
/// Shared UI helpers: message boxes from their views and the loading overlay.
/// </summary>
public static class KKHomeTools
{
	public static UIMCSMessageBox createMsgBox(string title, string body, string positiveBtnTitle, string negativeBtnTitle)
	{
		return createMsgBox(title, body, positiveBtnTitle, negativeBtnTitle, "panel message box");
	}

	public static UIMCSMessageBox createMsgBox(string title, string body, string positiveBtnTitle, string negativeBtnTitle, string uiName)
	{
		UIMCSMessageBox box = BRANELORSysUtil.createUI<UIMCSMessageBox>(uiName);
		box.setText(title, body, positiveBtnTitle, negativeBtnTitle);
		return box;
	}

	/// <summary>
	/// The plain box placed at the given depth.
	/// </summary>
	public static UIMCSMessageBox createMsgBox(string title, string body, string positiveBtnTitle, string negativeBtnTitle, float z)
	{
		UIMCSMessageBox box = createMsgBox(title, body, positiveBtnTitle, negativeBtnTitle);
		Vector3 p = box.transform.localPosition;
		box.transform.localPosition = new Vector3(p.x, p.y, z);
		return box;
	}

	static GameObject loading;

	/// <summary>
	/// Shows or hides the loading overlay (view "UI/panel loading"), made on first use and kept.
	/// </summary>
	public static void setLoading(bool isLoading)
	{
		if (loading == null)
		{
			if (!isLoading) return;
			loading = Object.Instantiate(Resources.Load("UI/panel loading") as GameObject);
			Object.DontDestroyOnLoad(loading);
		}
		loading.SetActive(isLoading);
	}
}
