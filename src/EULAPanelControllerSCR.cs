/*
 * Shows a two-checkbox agreement dialog as a coroutine. The images in both scroll panels are
 * loaded the first time only. Each panel is then switched off and on a frame apart, and both
 * scroll positions are reset. The coroutine then polls every frame until both boxes are ticked,
 * records the agreement and sets a positive dialog result. The host scene's loading indicator
 * stays on from the start of show until just before polling begins.
 */
using UnityEngine;
using System.Collections;
using KKSceneManager;

public class EULAPanelControllerSCR : UIMCSMessageBox {
	public UIToggle chkAgreed1;
	public UIToggle chkAgreed2;
	public UIScrollView scrollPanel1;
	public UIScrollView scrollPanel2;
	/// <summary>
	/// Set after the first successful image load so that later show calls skip reloading; Start
	/// sets it back to false.
	/// </summary>
	public bool contentsLoaded = false;

	#region MonoBehaviour
	public void OnEnable() {
	}
	public void OnDisable() {
		base.OnDisable();
	}

	// Use this for initialization
	void Start () {
		base.Start ();
		contentsLoaded = false;
	}
	#endregion
	/// <summary>
	/// Ticks the first box and disables its button so the user cannot untick it, and leaves the
	/// second box unticked for the user.
	/// </summary>
	public void setInfoShareReAgreement(){
		this.chkAgreed1.Set (true, false);
		this.chkAgreed1.GetComponent<UIButton>().isEnabled = false;
		this.chkAgreed2.Set (false, false);
	}

	/// <summary>
	/// Images load one at a time, first panel then second, each waiting for the previous load to
	/// finish.
	/// </summary>
	IEnumerator coLoadContents() {
		foreach(EULA_imgLoader loader in scrollPanel1.GetComponentsInChildren<EULA_imgLoader>())
			yield return StartCoroutine(loader.loadImg());
		foreach(EULA_imgLoader loader in scrollPanel2.GetComponentsInChildren<EULA_imgLoader>())
			yield return StartCoroutine(loader.loadImg());	
	}

	public IEnumerator show(){
		fireWinOpen ();
		doShowEffect ();

		hostSceneControllerGameObject.BroadcastMessage("setLoading", true, SendMessageOptions.DontRequireReceiver);
		btnPressed = false;

		if (!contentsLoaded) {
			yield return StartCoroutine (coLoadContents ());
			this.contentsLoaded = true;		
		}
		scrollPanel1.gameObject.SetActive (false);
		yield return null;
		scrollPanel1.gameObject.SetActive (true);
		yield return null;

		scrollPanel2.gameObject.SetActive (false);
		yield return null;
		scrollPanel2.gameObject.SetActive (true);
		yield return null;

		scrollPanel1.ResetPosition ();
		scrollPanel2.ResetPosition ();

		hostSceneControllerGameObject.BroadcastMessage("setLoading", false, SendMessageOptions.DontRequireReceiver);

		bool canProceed = false;
		// The loop also ends if btnPressed is set by other code, and in that case no agreement is
		// recorded here.
		while (!btnPressed) {
			if(this.chkAgreed1.isChecked && this.chkAgreed2.isChecked) {
				canProceed = true;
				EULAstatManager.setEulaAgreed(true);
				btnPressed = true;
				dialogResult = UIMCS_MESSAGEBOX_RESULT.positive;
			}
			yield return null;
		}	
	}
}
