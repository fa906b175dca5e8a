/*
 * Runs a modal popup as a coroutine: doPopup shows the object, slides the box and optional
 * character in, sets titles and then yields each frame until onPositive or onNegative sets ret. It
 * waits one more frame, then deactivates itself; callers read retVal after the coroutine ends to
 * learn which button was chosen.
 */
using UnityEngine;
using System.Collections;

public class UIMCSpopup : MonoBehaviour {

	public UILabel lblTitle;

	protected bool ret;
	public POPUP_RESULT retVal;
    public GameObject box;
    public GameObject chracter;
    public UIImageButton uiBtnNegative;
    public UIImageButton uiBtnPositive;
    /// <summary>
    /// The positive button's x from the scene layout, cached in Awake so the two-button variant can
    /// restore it after the one-button variant centres it at 0.
    /// </summary>
    float positiveBtnX;

	void Awake () {
		positiveBtnX = uiBtnPositive.gameObject.transform.localPosition.x;
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public IEnumerator doPopup(string title, string positiveBtnTitle)
    {
        AudioController.Play("fx_game_wind");

        // ret is reset first, so a result from an earlier popup does not end this one.
        ret = false;
        gameObject.SetActive(true);
        lblTitle.text = title;
        // MoveFrom animates from y -0.5 back to the current position, ignoring time scale so the
        // popup moves even while the game is paused.
        iTween.MoveFrom(box, iTween.Hash("y", -0.5f, "time", 0.4f, "easetype", "spring", "ignoretimescale", true));
        if (chracter != null)
        {
            iTween.MoveFrom(chracter, iTween.Hash("x", -0.5f, "time", 0.4f, "easetype", "easeInQuad", "ignoretimescale", true));
        }
        if (uiBtnNegative != null)
        {
            uiBtnNegative.gameObject.SetActive(false);
        }

        uiBtnPositive.gameObject.transform.localPosition = new Vector3(
            0,
            uiBtnPositive.gameObject.transform.localPosition.y,
            uiBtnPositive.gameObject.transform.localPosition.z);

        uiBtnPositive.setTitle(positiveBtnTitle);

        while (!ret)
        {
            yield return null;
        }
        // One extra frame passes before the popup hides after a button sets ret.
        yield return null;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Two-button variant; the positive button goes back to its own place beside the negative one.
    /// </summary>
    public IEnumerator doPopup(string title, string positiveBtnTitle, string negativeBtnTitle)
    {
        AudioController.Play("fx_game_wind");

        ret = false;
        gameObject.SetActive(true);
        lblTitle.text = title;
        iTween.MoveFrom(box, iTween.Hash("y", -0.5f, "time", 0.4f, "easetype", "spring", "ignoretimescale", true));
        if (chracter != null)
        {
            iTween.MoveFrom(chracter, iTween.Hash("x", -0.5f, "time", 0.4f, "easetype", "easeInQuad", "ignoretimescale", true));
        }
        if (uiBtnNegative != null)
        {
            uiBtnNegative.gameObject.SetActive(true);
            uiBtnNegative.setTitle(negativeBtnTitle);
        }
        uiBtnPositive.gameObject.transform.localPosition = new Vector3(
            positiveBtnX,
            uiBtnPositive.gameObject.transform.localPosition.y,
            uiBtnPositive.gameObject.transform.localPosition.z);
        uiBtnPositive.setTitle(positiveBtnTitle);
        while (!ret)
        {
            yield return null;
        }
        yield return null;
        gameObject.SetActive(false);
    }


    void onPositive()
    {
        retVal = POPUP_RESULT.positive;
        ret = true;
    }
    void onNegative()
    {
        retVal = POPUP_RESULT.negative;
        ret = true;
    }
    public enum POPUP_RESULT
    {
        positive,
        negative
    }
}
