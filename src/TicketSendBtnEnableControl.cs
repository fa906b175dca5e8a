/*
 * Hides the ticket-send checkbox at start when the per-OS ticket present flag is off or
 * isLivedVersion returns false.
 */
using UnityEngine;

public class TicketSendBtnEnableControl : MonoBehaviour {
    public UICheckbox cb;
    public GameObject planeChar;
	// Use this for initialization
	void Start () {
        // The per-OS entry is compared as text, so only a value whose string form is exactly "0"
        // counts as off.
        if (GameProgressManager.GetInstance().enable_ticket_present[BRANELORSysUtil.getOS()].ToString().Equals("0") || !GameProgressManager.GetInstance().isLivedVersion()  )
        {
            cb.gameObject.SetActive(false);
            // planeChar shifts 53 local units right once the checkbox is hidden.
            planeChar.transform.localPosition += Vector3.right * 53;

        }
        
	}

}
