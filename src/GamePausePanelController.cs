/*
 * Pause panel that copies the BGM, SFX and auto-record settings into its toggles each time it is
 * enabled. Depending on whether a tutorial controller exists, it shows either the single-mode or
 * the tutorial-mode buttons. Quit, restart-tutorial and quit-tutorial each open a yes/no message
 * box, wait for it to finish, close it, and act only on a positive answer. A confirmed game quit
 * cancels the pause dialog and raises OnGamePauseGameQuit. The tutorial paths destroy tutorial
 * objects, reset time scale and load a scene. Continue simply cancels the pause dialog through its
 * message box component.
 */
using UnityEngine;
using System.Collections;
using KKSceneManager;

public class GamePausePanelController : MonoBehaviour {
	public UIPanel pnlContents;
	public UIToggle chkBGM;
	public UIToggle chkSFX;
	public UIToggle chkAutoRecord;
	public GameObject pnlSingleMode, pnlTutorialMode;

	/// <summary>
	/// Raised only after the pause dialog has been cancelled on a confirmed quit; having no
	/// subscribers is allowed because of the null check.
	/// </summary>
	public static event System.Action OnGamePauseGameQuit;
	public static event System.Action OnGamePauseGameRestart;
	
	#region MonoBehaviour
	public void OnEnable() {
		// Runs every time the panel is shown, so the toggles pick up values changed elsewhere.
		updateToggles ();
	}
	public void OnDisable() {
	}

	void Update() {
	}

	// Use this for initialization
	void Start () {
		if(pnlSingleMode != null) {
			// The single-mode and tutorial-mode panels are mutually exclusive and are decided
			// once, at Start.
			pnlSingleMode.SetActive(OS_TutorialController.instance == null);
		}
		if(pnlTutorialMode != null) {
			pnlTutorialMode.SetActive(OS_TutorialController.instance != null);
		}
	}
	#endregion

	public void onLogout() {
	}
	public void onBack() {
	}

	/// <summary>
	/// The record toggle's change: rounds started from now on are recorded while it is on.
	/// </summary>
	public void onToggleAutoRecord() {
		OS_PlayerSetup.instance.AutoRecord = UIToggle.current.value;
	}

	void updateToggles() {
		chkBGM.Set (UserPrefsManager.getOptionBGM (), false);
		chkSFX.Set (UserPrefsManager.getOptionSFX (), false);
		chkAutoRecord.Set (OS_PlayerSetup.instance.AutoRecord, false);
	}

	void onClickQuit() {
		StartCoroutine (coClickQuit ());
	}

	void onClickContinue() {
		GetComponent<UIMCSMessageBox> ().cancelDialog ();
	}

	IEnumerator coClickQuit() {
		UIMCSMessageBox box = KKHomeTools.createMsgBox (TextManager.GetText ("CONFIRM_QUIT_GAME_TITLE"), TextManager.GetText ("CONFIRM_QUIT_GAME_BODY"), TextManager.GetText ("YES"), TextManager.GetText ("NO"), "panel message box");
		yield return StartCoroutine (box.show ());
		// The result is read before close is called, so the value is captured first.
		UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT result = box.dialogResult;
		box.close ();
		
		switch (result) {
			case UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.positive:
				GetComponent<UIMCSMessageBox> ().cancelDialog ();
			if(OnGamePauseGameQuit != null) OnGamePauseGameQuit();
			break;
		}
	}

	IEnumerator coOnRestartTutorial() {
		UIMCSMessageBox box = KKHomeTools.createMsgBox (TextManager.GetText ("CONFIRM_RESTART_TUTORIAL_TITLE"), TextManager.GetText ("CONFIRM_RESTART_TUTORIAL_BODY"), TextManager.GetText ("YES"), TextManager.GetText ("NO"), "panel message box");
		yield return StartCoroutine (box.show ());
		UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT result = box.dialogResult;
		box.close ();
		
		switch (result) {
		// Any non-positive answer leaves the game paused and does nothing.
		case UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.positive:
			// start tutorial from the title
			Destroy(FindObjectOfType<OS_TutorialController>().gameObject);
			// Time scale is restored to 1 before the new level is loaded.
			Time.timeScale = 1;
			
			// Both the tutorial controller and the game data objects are destroyed before the
			// tutorial level loads.
			Destroy(FindObjectOfType<OS_GameData>().gameObject);
			LoadSceneManager.LoadLevel("level_game_tutorial");
			break;
		}		
	}
	
	IEnumerator coQuitTutorial() {
		UIMCSMessageBox box = KKHomeTools.createMsgBox (TextManager.GetText ("CONFIRM_QUIT_TUTORIAL_TITLE"), TextManager.GetText ("CONFIRM_QUIT_TUTORIAL_BODY"), TextManager.GetText ("YES"), TextManager.GetText ("NO"), "panel message box");
		yield return StartCoroutine (box.show ());
		UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT result = box.dialogResult;
		box.close ();
		
		switch (result) {
			case UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.positive:
			// The tutorial controller is notified before its object is destroyed.
			OS_TutorialController.instance.onQuitTutorial();
			Destroy(OS_TutorialController.instance.gameObject);
			Time.timeScale = 1;			
			LoadSceneManager.LoadLevel(OS_TutorialController.instance.titleScene);
			break;
		}
	}
}
