using System.Collections;
using UnityEngine;

/// <summary>
/// Base of the game's windows: the device back button (Escape) calls HandleOnBackButtonPressed,
/// which by default asks whether to leave the game.
/// </summary>
public class UIMCSBaseWin : MonoBehaviour
{
	public void OnEnable() { }
	public void OnDisable() { }

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape)) HandleOnBackButtonPressed();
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
