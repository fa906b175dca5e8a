/*
 * Plays dialog items in order through each actor's show coroutine and owns the continue button
 * panel. run waits for each line to finish before starting the next; onBtnClicked passes a press
 * to every child actor, and only a running one reacts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BRANELORDialogEpisode : MonoBehaviour
{

		public UIPanel pnlBtn;
		public List<BRANELORDialogItem> items;
		private BRANELORDialogActor[] actors;

		void Awake ()
		{
				actors = GetComponentsInChildren<BRANELORDialogActor> ();
		}

		void Start ()
		{

				foreach (BRANELORDialogActor actor in actors) {
						actor.hide ();
				}

				toggleBtn (false);

		}

		public IEnumerator run ()
		{
				foreach (BRANELORDialogItem item in items) {
						yield return StartCoroutine (item.actor.show (item.text));
				}
		}

		public void toggleBtn (bool on)
		{
				pnlBtn.gameObject.SetActive (on);
		}

		public void onBtnClicked ()
		{
				foreach (BRANELORDialogActor actor in actors) {
						actor.onBtnClicked ();
				}
		}
}
