/*
 * Window for the game scene. On start it switches on immersive mode and the game music. Pause,
 * character select, inbox and share each run as a coroutine that opens a message box, waits for
 * its show to finish and then closes it. Pause freezes Time.timeScale while its box is open. Retry
 * reloads the scene only if a ticket remains, and quitting from the pause menu goes home. The
 * inbox fetches mail from the server before it opens and can accept all mails at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DorroRix;
using Holoville.HOTween;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameSceneController : UIMCSBaseWin
{
	#region implemented abstract members of MonoBehaviour

	private IEnumerator Start ()
	{
		ImmersiveMode.Instance.EnableImmersiveMode();

		BRANELORAudioManager.instance.playGame(true);
		yield return null;

	}

	public void onPause(){
		Application.LoadLevel("game_scene");
	}

	/// <summary>
	/// The pause menu's quit leaves the round for home.
	/// </summary>
	public new void OnEnable(){
		base.OnEnable();
		// The event is static, so OnDisable removes the handler again before the base cleanup.
		GamePausePanelController.OnGamePauseGameQuit += onGamePauseGameQuit;
	}

	public new void OnDisable(){
		GamePausePanelController.OnGamePauseGameQuit -= onGamePauseGameQuit;
		base.OnDisable();
	}

	void onGamePauseGameQuit(){
		LoadSceneManager.LoadLevel("home");
	}

	public void onClickGamePauseMenu(){
		StartCoroutine(coGamePauseMenu());
	}


	IEnumerator coGamePauseMenu(){

		// The pause panel is loaded from Resources and instantiated each time the menu opens.
		UIMCSMessageBox gamePauseBox = ((GameObject)GameObject.Instantiate(Resources.Load("UI/panel game pause"))).GetComponent<UIMCSMessageBox>();
		gamePauseBox.gameObject.SetActive(true);
		
		// The previous scale is saved and restored, not forced back to 1, so a slowed game stays
		// slowed after the pause.
		float originalTimeScale = Time.timeScale;
		Time.timeScale = 0;
		
		yield return StartCoroutine(gamePauseBox.show());
		
		Time.timeScale = originalTimeScale;
		
		gamePauseBox.close();
	}

	#endregion

	public void onClickRetry(){

		// Needs at least one ticket; GameController.Start consumes it when the scene loads.
		if(canStartGame()){
			LoadSceneManager.LoadLevel("game_scene");
		}
		else {
			toast(TextManager.GetText("Insufficient Heart"), TextManager.GetText("Get more hearts by watching video ads!"));
		}
	}


	bool canStartGame(){
		return GameProgressManager.GetInstance().TicketCount > 0;
	}

	IEnumerator checkMails(){
		// On any status other than ok, nothing is synced.
		MCSWWW www =new MCSWWW(BRANELORServerUtil.instance.getURL_get_mailbox());
		yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));
		if(www.wwwStatus == MCSWWW.WWW_STATUS.ok){
			Hashtable hb = (Hashtable)MiniJSON.jsonDecode(www.www.text);
			
			syncMail(hb);
		}
	}

	public void syncMail(Hashtable serverData){
		// The notification fires only when the inbox has grown; for example, 3 mails before and 5
		// after notifies, and 5 before and 5 after does not.
		int oldMailCount = OS_InboxData.instance.lists.Count;
		OS_InboxData.instance.syncData(serverData);
		if(oldMailCount < OS_InboxData.instance.lists.Count){
			BRANELOREventNotifierBinding.branelorNofityEvent(TextManager.GetText("NEW_MAIL_ARRIVED_TITLE"), TextManager.GetText("NEW_MAIL_ARRIVED_BODY"), "en-notice.png", 1.4f);	
		}
		
	}


	IEnumerator onClickPlayerCharacter(){
		
		UIMCSMessageBox box = BRANELORSysUtil.createUI<UIMCSMessageBox>("panel player character select");
		
		yield return StartCoroutine(box.show());
		
		box.close();
	}

	IEnumerator onClickMessage(){

		KKHomeTools.setLoading(true);
		yield return StartCoroutine(checkMails());
		KKHomeTools.setLoading(false);

	

		MessagePanelController messageBox = BRANELORSysUtil.createUI<MessagePanelController>("panel inbox");
		yield return StartCoroutine(messageBox.show());
		// Accept-all runs only on a positive result; if the request fails, the box is simply
		// closed.
		if(messageBox.dialogResult == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.positive){
			MCSWWW www= new MCSWWW(BRANELORServerUtil.instance.getURL_accept_all_mails());
			KKHomeTools.setLoading(true);
			yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));
			KKHomeTools.setLoading(false);
			if(www.wwwStatus == MCSWWW.WWW_STATUS.ok){
				messageBox.gameObject.SetActive(false);
				Hashtable hb = (Hashtable)MiniJSON.jsonDecode(www.www.text);
				GameProgressManager.GetInstance().syncResult(hb);

				//apply mail accept locally

				for(int i = OS_InboxData.instance.lists.Count -1; i >= 0; i--){
					InboxInfo mail = OS_InboxData.instance.lists[i];
					if(!mail.show_always.Equals(1)){
						OS_InboxData.instance.lists.Remove(mail);
					}
					else {
						mail.accepted = 1;
					}
				}



				alert(TextManager.GetText("INBOX_ACCEPT_ALL_TITLE"), TextManager.GetText("INBOX_ACCEPT_ALL_COMPLETE"));
			}
		}
		// Reached on every path, including after the box was deactivated on success.
		messageBox.close();
	}
	
	public void alert(string title, string body){
		StartCoroutine(coAlert(title, body));
	}

	public void alert(string title, string body, float z){
		StartCoroutine(coAlert(title, body, z));
	}


	public void toast(string title, string body){
		StartCoroutine(coToast(title, body));
	}

	IEnumerator coAlert(string title, string body){

		// Shows only an OK button; the empty string leaves out the second button.
		UIMCSMessageBox box = KKHomeTools.createMsgBox(title, body, TextManager.GetText("DIALOG_OK"), string.Empty, "panel message box");
		
		yield return StartCoroutine(box.show());
		
		box.close();

	}

	IEnumerator coAlert(string title, string body, float z){
		
		UIMCSMessageBox box = KKHomeTools.createMsgBox(title, body, TextManager.GetText("DIALOG_OK"), string.Empty, z);
		
		yield return StartCoroutine(box.show());
		
		box.close();
		
	}

	IEnumerator coToast(string title, string body){
		
		// Has no button text; 1.8 is passed to show, and the box is closed when show ends.
		UIMCSMessageBox box = KKHomeTools.createMsgBox(title, body, string.Empty, string.Empty, "panel small message box");

		yield return StartCoroutine(box.show(1.8f));

		box.close();
		
	}


	IEnumerator onClickShareSnapshot(){
		// Reads gameResultInfo from GameController, which is set only once a round is over.
		FindObjectOfType<Lanlara.Util.BRANELORSnapshot>().doToggleSnapshot(TextManager.GetText("SHARE_TITLE"), string.Format(TextManager.GetText("SHARE_BODY"), GameController.instance.gameResultInfo.TotalScore, GameUtil.getInstallPage()));
		yield return null;
	}
}
