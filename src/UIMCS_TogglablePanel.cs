/*
 * Hides and restores every child UIWidget by alpha: Awake records each widget's alpha once,
 * SetToggle(false) sets all to 0 and SetToggle(true) puts the recorded values back.
 */
using UnityEngine;

public class UIMCS_TogglablePanel : MonoBehaviour {

	public UIWidget[] widgets;
	public float[] originalAlphass;

	// Use this for initialization
	void Awake () {
		widgets = GetComponentsInChildren<UIWidget>();
		originalAlphass = new float[widgets.Length];
		for(int i=0; i<widgets.Length ; i++)
		{
			originalAlphass[i] = widgets[i].alpha;
		}
	}
	void Start () {
	}

	public void SetToggle(bool on)
	{
		if(on)
		{
			for(int i=0; i<widgets.Length ; i++)
			{
				widgets[i].alpha = originalAlphass[i];
			}
		}
		else
		{
			for(int i=0; i<widgets.Length ; i++)
			{
				widgets[i].alpha = 0;
			}
		}

	}
}
