using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the game's windows: the device back button (Escape) goes to the window shown last, whose
/// HandleOnBackButtonPressed by default asks whether to leave the game.
/// </summary>
public class UIMCSBaseWin : MonoBehaviour
{
	static readonly List<UIMCSBaseWin> shown = new List<UIMCSBaseWin>();

	public void OnEnable() { }
	public void OnDisable() { }

	void Update()
	{
		// A scene's window is open while it is active; a box only once it is opened (fireWinOpen).
		if (!(this is UIMCSMessageBox) && !shown.Contains(this)) shown.Add(this);
		shown.RemoveAll(w => w == null || !w.isActiveAndEnabled);
		if (Input.GetKeyDown(KeyCode.Escape) && shown.Count > 0 && shown[shown.Count - 1] == this) HandleOnBackButtonPressed();
	}

	/// <summary>Puts the window on top of the back button's list.</summary>
	protected void setOpened()
	{
		shown.Remove(this);
		shown.Add(this);
	}

	protected virtual void HandleOnBackButtonPressed()
	{
		StartCoroutine(doConfirmExitDefault());
	}

	protected virtual void onDidPopup() { }

	/// <summary>
	/// Asks the player to confirm leaving; a positive answer quits the application.
	/// </summary>
	public IEnumerator doConfirmExitDefault()
	{
		UIMCSMessageBox box = KKHomeTools.createMsgBox(TextManager.GetText("CONFIRM_EXIT_TITLE"), TextManager.GetText("CONFIRM_EXIT_BODY"), TextManager.GetText("YES"), TextManager.GetText("NO"));
		yield return StartCoroutine(box.show());
		UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT r = box.dialogResult;
		box.close();
		if (r == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.positive) Application.Quit();
	}
}
