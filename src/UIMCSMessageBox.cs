/*
 * Runs a dialog as a coroutine. fireWinOpen activates the box, puts it on top of the base window's
 * back-button list and clears dialogResult. show then polls btnPressed each frame until a button
 * handler or cancelDialog sets it, together with the result. The caller must read dialogResult
 * before calling close, because close destroys the object.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// A dialog: setText fills it, show waits until a button (or the back button) answers, and
/// dialogResult tells which; close removes it.
/// </summary>
public class UIMCSMessageBox : UIMCSBaseWin
{
	public enum UIMCS_MESSAGEBOX_RESULT { none, positive, negative, link, cancel }

	public UILabel lblTitle;
	public UILabel lblBody;
	public UIImageButton btnPositive;
	public UIImageButton btnNegative;
	public string sfx_alert;
	public GameObject hostSceneControllerGameObject;
	public UIMCS_MESSAGEBOX_RESULT dialogResult;
	public bool btnPressed;

	protected virtual void Awake() { }
	public virtual void Start() { }

	public void setText(string title, string body, string positiveBtnTitle, string negativeBtnTitle)
	{
		if (lblTitle != null) lblTitle.text = title;
		if (lblBody != null) lblBody.text = body;
		setButton(btnPositive, positiveBtnTitle);
		setButton(btnNegative, negativeBtnTitle);
	}

	static void setButton(UIImageButton btn, string title)
	{
		if (btn == null) return;
		// A null or empty title hides the button, so passing string.Empty as the positive title
		// leaves only the negative button.
		btn.gameObject.SetActive(!string.IsNullOrEmpty(title));
		btn.setTitle(title);
	}

	public IEnumerator show()
	{
		fireWinOpen();
		alertSnd();
		doShowEffect();
		// This is cleared after fireWinOpen so that a press left from an earlier show does not end
		// this wait at once.
		btnPressed = false;
		while (!btnPressed) yield return null;
	}

	/// <summary>
	/// A box without buttons that closes itself after the given seconds.
	/// </summary>
	public IEnumerator show(float duration)
	{
		fireWinOpen();
		doShowEffect();
		btnPressed = false;
		// With duration 2 and Time.time 10, the wait ends at 12 unless a button is pressed first.
		// On timeout, dialogResult stays none.
		float until = Time.time + duration;
		while (!btnPressed && Time.time < until) yield return null;
	}

	public void close()
	{
		Destroy(gameObject);
	}

	public void fireWinOpen()
	{
		gameObject.SetActive(true);
		setOpened();
		dialogResult = UIMCS_MESSAGEBOX_RESULT.none;
		onDidPopup();
	}

	protected void alertSnd()
	{
		BRANELORSysUtil.tryPlay(sfx_alert);
	}

	protected void doShowEffect()
	{
		NGUITools.BringForward(gameObject);
	}

	void onClickBtnPositive()
	{
		dialogResult = UIMCS_MESSAGEBOX_RESULT.positive;
		btnPressed = true;
	}

	void onClickBtnNegative()
	{
		dialogResult = UIMCS_MESSAGEBOX_RESULT.negative;
		btnPressed = true;
	}

	public virtual void cancelDialog(bool backbutton)
	{
		dialogResult = UIMCS_MESSAGEBOX_RESULT.cancel;
		btnPressed = true;
	}

	public void cancelDialog()
	{
		cancelDialog(false);
	}

	protected override void HandleOnBackButtonPressed()
	{
		// The base Update calls this only for the window on top of the list, so the back button
		// cancels the box instead of asking to exit.
		cancelDialog(true);
	}
}
