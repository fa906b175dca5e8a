/*
 * Shows one notice in an inline native webview inside a message-box frame. The caller first
 * supplies the notice through setContent or setWebViewPageURL, because setText,
 * onClickBtnPositive, coLoadContents and show all read it. A notice whose "link" entry is a
 * hashtable gets a link-labelled positive button and sets positiveLink. show() opens
 * notice["contents"] in a webview sized from BRANELORWebViewBounds, waits for a button press, and
 * then closes the webview.
 */
using System;
using UnityEngine;
using System.Collections;

public class NoticePanelController : UIMCSMessageBox {
	public UIGrid grid;
	public UIDraggablePanel scrollPanel;
	public bool contentsLoaded;

	Hashtable notice;

	public string positiveLink;
	
	public void OnEnable() {
	}
	
	public void OnDisable() {
		base.OnDisable();
	}
	// Use this for initialization
	void Start () {
		base.Start();
		contentsLoaded = false;
	}
	
	//실질적으로 메시지를 보여준다.
	public void setText(string title, string body, string positiveBtnTitle, string negativeBtnTitle) {
		if(lblTitle != null && title != null && !title.Equals(string.Empty))
			lblTitle.text = title;

        if (lblBody != null)
            lblBody.text = body;
		
		Hashtable link = notice["link"] as Hashtable;
		
		if (link == null) {

			if (btnPositive != null) 
				btnPositive.setTitle(positiveBtnTitle);
				
			if (btnPositive != null && (positiveBtnTitle == null || positiveBtnTitle.Equals(string.Empty))) {
				btnPositive.gameObject.SetActive(false);
				lblBody.transform.position = lblBody.transform.position + Vector3.down * 20;
			}
		} else {
			positiveLink = link["url"].ToString();
			positiveBtnTitle = link["btn_title"].ToString();
			
			if (btnPositive != null)
				btnPositive.setTitle(positiveBtnTitle);
			if (positiveBtnTitle.Equals(string.Empty) || positiveBtnTitle == null) {
				btnPositive.gameObject.SetActive(false);
				lblBody.transform.position = lblBody.transform.position + Vector3.down * 20;
			}
		}
	}

	/// <summary>
	/// A notice with a link hashtable reports link instead of positive, so the caller can tell the
	/// two presses apart.
	/// </summary>
	void onClickBtnPositive() {
		btnPressed = true;

		Hashtable link = notice["link"] as Hashtable;

		if (link == null) {
			dialogResult = UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.positive;
		} else {
			dialogResult = UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.link;
		}
	}
	
	private IEnumerator coLoadContents() {
		// Broadcasts the notice id to the scroll panel's hierarchy as loadImg. It requires an "id"
		// entry, because ToString on a missing value throws.
		scrollPanel.gameObject.BroadcastMessage("loadImg", notice["id"].ToString(), SendMessageOptions.DontRequireReceiver);
		yield return null;
	}

	public void setContent(Hashtable notice) {
		this.notice = notice;
	}

	/// <summary>
	/// The resulting notice has only "contents", so it has no link and no id, and the positive
	/// button reports positive.
	/// </summary>
	public void setWebViewPageURL(string url) {
		notice = new Hashtable();
		notice.Add("contents", url);
	}

	/// <summary>
	/// Each loading indicator is toggled only when its scene controller instance exists. Loading is
	/// turned off two frames after it is shown, and the bounds are read two frames after that.
	/// </summary>
	public IEnumerator show() {
		alertSnd();
		
		if (EulaSceneController.instance) {
			EulaSceneController.instance.setLoading(true);
		}
		if (BRANELORHomeController.instance) {
			KKHomeTools.setLoading(true);
		}
		
		yield return null;
		
		btnPressed = false;
		yield return null;

		if (EulaSceneController.instance) {
			EulaSceneController.instance.setLoading(false);
		}
		if (BRANELORHomeController.instance) {
			KKHomeTools.setLoading(false);
		}

		yield return null;
		yield return null;
		Vector2 lt = GetComponent<BRANELORWebViewBounds>().getLTPosition();
		Vector2 rb = GetComponent<BRANELORWebViewBounds>().getRBPosition();
		MonoBehaviour.print("lt:" + lt);
		MonoBehaviour.print("rb:" + rb);
		MonoBehaviour.print("open" + notice["contents"]);

		Vector2 bnd = new Vector2( GetComponent<BRANELORWebViewBounds>().getMostLeftPosition().x, 
								  GetComponent<BRANELORWebViewBounds>().getMostRightPosition().x );

		// Size is bottom-right minus top-left, truncated to int. For example, lt (40,100) and rb
		// (680,900) open a 640 by 800 view at (40,100). bnd holds the leftmost and rightmost x.
		BRANELORSysUtil.showInlineWebView(notice["contents"] as string, (int)lt.x, (int)lt.y, (int)(rb.x-lt.x), (int)(rb.y-lt.y), bnd);
		
		while (!btnPressed) {
			yield return null;
		}

		// The webview closes after any button press, whatever dialogResult holds.
		BRANELORSysUtil.closeInlineWebView();

		if (dialogResult == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.positive) {
			
		}
		
	}
}
