/*
 * Shows one dialog line for one speaker and keeps the caller's coroutine waiting until the button
 * is pressed. show fills the label and hides the episode's button; onFinishText pauses the
 * thumbnail animation and shows the button again; onBtnClicked clears running, which ends show's
 * loop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BRANELORDialogActor : MonoBehaviour
{
		public UISprite thumb;
		public UILabel lblText;

		private BRANELORDialogEpisode episode;
		private bool running;

		public void OnEnable ()
		{
		}

		public void OnDisable ()
		{

		}

		void Awake ()
		{

				// Needs a BRANELORDialogEpisode on this object or a parent, because show and
				// onFinishText use it.
				episode = GetComponentInParent<BRANELORDialogEpisode> ();
		}


		public void hide ()
		{
				gameObject.SetActive (false);
				running = false;
		}



		public IEnumerator show (string txt)
		{
				running = true;
				gameObject.SetActive (true);
				lblText.text = string.Empty;
				yield return null;
				
				lblText.text = TextManager.GetText (txt);
				episode.toggleBtn (false);
				thumb.GetComponent<UISpriteAnimation> ().Play ();
				lblText.GetComponent<TypewriterEffect> ().ResetToBeginning ();
				while (running) {
						yield return null;
				}
		}

		public void onFinishText ()
		{
				print ("onFinishText");
				thumb.GetComponent<UISpriteAnimation> ().Pause ();
				episode.toggleBtn (true);
		}

		public void onBtnClicked ()
		{
				if (running) {
						running = false;
				}
		}


}
