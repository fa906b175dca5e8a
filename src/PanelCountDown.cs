/*
 * Plays the countdown sound and starts the animator's "countdown" trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PanelCountDown : MonoBehaviour {
	public string sfx_countdown;
	void Start () {
		
	}

	public void countdown() {
		AudioController.Play(sfx_countdown);
		GetComponent<Animator>().SetTrigger("countdown");
	}

}
