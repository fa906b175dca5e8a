/*
 * A message box with empty Awake and Start. Cancelling it toggles the sibling
 * BRANELOREveryPlayControl panel, passing along the back-button flag.
 */
using UnityEngine;

public class EveryPlayWindowControl : UIMCSMessageBox {

	// Use this for initialization
	protected override void Awake () {
	}
	
	public override void  Start () {
	}
	
	public override void cancelDialog(bool backbutton)
	{
		print("EveryPlayWindowControl cancelDialog");
		GetComponent<BRANELOREveryPlayControl>().toggleControlPanel(backbutton);
	}
}
