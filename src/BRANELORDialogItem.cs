/*
 * One dialog line: the actor that shows it and its text key.
 */
using UnityEngine;


[System.Serializable]
public class BRANELORDialogItem  {

		public BRANELORDialogActor actor;
		public string text;
		public string sfx;

}
