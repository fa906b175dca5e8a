/*
 * Shows and hides its GameObject in response to messages. BRANELORHomeController broadcasts shown,
 * and showa asks for the animated path. Showing first broadcasts updateState to the children. Only
 * the non-animated path changes activation, toggling the optional modal block panel together with
 * the object. onNavBackPanel also notifies KakaoLBManager.
 */
using UnityEngine;

public class PanelAnimationController : MonoBehaviour {
	public GameObject modalBlockPanel;

	void Start () {
	
	}

	public void showa(bool bshow) {
		show(bshow, true);
	}

	public void shown(bool bshow) {
		show(bshow, false);
	}

	private void show(bool show, bool animation) {
		if( show ) {
			gameObject.BroadcastMessage("updateState", SendMessageOptions.DontRequireReceiver);
		}


		if( animation ) {
		} else {
			if( modalBlockPanel ) {
				modalBlockPanel.SetActive (show);
			}

			gameObject.SetActive(show);
		}
	}
	
	public void onClosePanel() {
		showa(false);
	}

	public void onNavBackPanel() {
		showa(false);
		KakaoLBManager.instance.onNavBackPanel();
	}

	private void onModalOut() {
		if( modalBlockPanel ) {
			modalBlockPanel.SetActive (false);
		}
	}
}
