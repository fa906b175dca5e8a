/*
 * A popup variant whose parameterless doPopup keeps the title and button labels already set in the
 * scene and always shows the negative button.
 */
using UnityEngine;
using System.Collections;

public class UIMCSpopupNextPlane : UIMCSpopup {
	// Use this for initialization
	void Start () {
	
	}

    public new System.Collections.IEnumerator doPopup()
    {
        AudioController.Play("fx_game_wind");
		
        ret = false;
        gameObject.SetActive(true);
        iTween.MoveFrom(box, iTween.Hash("y", -0.5f, "time", 0.4f, "easetype", "spring", "ignoretimescale", true));
        if (chracter != null)
        {
            iTween.MoveFrom(chracter, iTween.Hash("x", -0.5f, "time", 0.4f, "easetype", "easeInQuad", "ignoretimescale", true));
        }

        if (uiBtnNegative != null)
        {
            uiBtnNegative.gameObject.SetActive(true);
        }

        while (!ret)
        {
            yield return null;
        }
        yield return null;
        gameObject.SetActive(false);
    }

    void onPositive()
    {
        // Plays an engine sound, then sets the inherited ret and retVal exactly as the base
        // handler does.
        AudioController.Play("second_player_engine_start");
        retVal = UIMCSpopup.POPUP_RESULT.positive;
        ret = true;
    }
    void onNegative()
    {
        retVal = UIMCSpopup.POPUP_RESULT.negative;
        ret = true;
    }
}
