/*
 * Reveals a set of characters one after another and hides them again after a set time. All
 * characters start hidden. With autoPlay, the reveal starts once delay seconds have passed, and
 * play() starts it on demand. Each character is switched on and slides in from an iTween offset,
 * 0.1 s after the previous one. Once firedTime passes destroy, every character is hidden on each
 * frame.
 */
using UnityEngine;
using System.Collections;

public class BRANELOR_CharactersAnimationPanel : MonoBehaviour {

	public Transform[] characters;
	public float delay;
	public float destroy;
	public string direction;
	public float amount;
	public bool autoPlay;

	// Use this for initialization
	void Start () {
		fired = false;
		elapsed = 0;
		foreach (Transform c in characters) {
			c.gameObject.SetActive(false);
		}
	}

	float elapsed = 0;
	bool fired;
	float firedTime;
	// Update is called once per frame
	void Update () {
		elapsed += Time.deltaTime;

		if (autoPlay) {
			if (!fired && elapsed > delay ) {
				fired = true;
				firedTime = 0;

				StartCoroutine(doAnimation());
			}
		}	

		if (fired) {
			firedTime += Time.deltaTime;
		}
		// firedTime only grows after a reveal has started. Once it passes destroy it stays past
		// it, so characters keep being hidden every frame until play() sets it back to 0.
		if (firedTime - destroy > 0) {
			foreach (Transform c in characters) {
				c.gameObject.SetActive(false);
			}
		}

	}

	IEnumerator doAnimation()
	{
		fired = true;
		foreach (Transform c in characters) {
			c.gameObject.SetActive(true);
			// direction is used as the iTween hash key and amount as its value. The character
			// moves from that offset back to its placed position over 0.3 s with spring easing.
			iTween.MoveFrom(c.gameObject,iTween.Hash(direction,amount,"time",0.3f,"easetype","spring"));
			yield return new WaitForSeconds(0.1f);
		}
	}

	public void play()
	{
		firedTime = 0; // a replay shows the characters for the destroy period again
		StartCoroutine(doAnimation());
	}
}
