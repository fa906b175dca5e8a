/*
 * Polls the mailbox count about once a second and shows the count label and the new-message panel
 * only while there is mail. setNewMail separately starts or stops a tween, and isPlaying keeps
 * repeated calls from restarting or stopping it twice.
 */
using UnityEngine;

public class MessageCountControl : MonoBehaviour {
	
	/// <summary>
	/// Starting at infinity makes the first Update refresh the count at once instead of after a
	/// second.
	/// </summary>
	float elapsed = float.PositiveInfinity;
	float checkInterval = 1.0f;

	public UILabel		lblCount;
	public UIPanel 		panelShowNewMessageOnly;
	public iTweenEvent		tween;

	public bool isPlaying;

	public static MessageCountControl instance;
	void Awake(){
		instance = this;
	}
	void Start () {
		isPlaying = false;
	}
	
	// Update is called once per frame
	void Update () {

		elapsed += Time.deltaTime;
		// After each refresh elapsed goes back to 0, so the check runs on the first frame past
		// checkInterval.
		if (elapsed>checkInterval) {
			int count = RemoteLevelLoadManager.instance.Mailbox.Count;
			if (count > 0) {
				lblCount.text = count.ToString();
				lblCount.gameObject.SetActive(true);
				panelShowNewMessageOnly.gameObject.SetActive(true);
			} else {
				lblCount.text = count.ToString();
				lblCount.gameObject.SetActive(false);
				panelShowNewMessageOnly.gameObject.SetActive(false);
			}
			elapsed = 0;
		}
	}
	
	public void setNewMail(bool newMail) {
		if (newMail) {
			// The tween is started only while its object is active in the hierarchy. A call made
			// while it is inactive is ignored and leaves isPlaying false.
			if (!isPlaying && tween != null && tween.gameObject.activeInHierarchy) {
				isPlaying = true;
				tween.Play();
			}
		}
		else {
			if (isPlaying && tween != null && tween.gameObject.activeInHierarchy) {
				isPlaying = false;
				tween.Stop();
				// Stopping also moves the tweened object back to its local origin.
				tween.gameObject.transform.localPosition = Vector3.zero;
			}
		}
	}
}
