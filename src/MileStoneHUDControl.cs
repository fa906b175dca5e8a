/*
 * Fades a milestone HUD panel in and out by changing panelAlpha.alpha. Start hides panel1st and
 * makes the panel fully transparent. The fade-in waits 0.5 s and then adds twice the frame time
 * each frame until alpha reaches 1, which takes about half a second. hideMileStoneHUD runs the
 * reverse fade down to 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MileStoneHUDControl : MonoBehaviour { 
     
	public UIPanel panelAlpha;
	public UILabel name;
	public UISlider progress;
	public KKProfileImgLoader imgLoader;
	public UISprite thumbDefault;
	public float checkInterval;
	private float elapsed = 0;
	public int startScore;
	public int targetScore; 
	bool needUpdateProgress; 
	public UIPanel panelInfo;
	public UIPanel panel1st;
	
	// Use this for initialization
	void Start () { 
		needUpdateProgress = false;
		NGUITools.SetActive(panel1st.gameObject, false); 
		panelAlpha.alpha = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
		elapsed += Time.deltaTime; 
		
		if (needUpdateProgress && elapsed > checkInterval) { 
			elapsed = 0; 
		}
	}
	
	public void setNextTarget(int currentRank){ 
	
	}
	
	IEnumerator coFadeInAnimation(){ 
		yield return new WaitForSeconds(0.5f);
		 
		while (panelAlpha.alpha <1) { 
			panelAlpha.alpha += (Time.deltaTime * 2);
			yield return null;
		}
		
	}
	
	public void hideMileStoneHUD(){ 
		
		// Both fades are stopped first so that a fade started by name does not keep pushing alpha
		// the other way; stopping by string affects only coroutines started with the string
		// overload.
		StopCoroutine("coHideMilestoneHUD");
		StopCoroutine("coFadeInAnimation");
		
		StartCoroutine("coHideMilestoneHUD");
	}
	
	IEnumerator coHideMilestoneHUD(){
		while (panelAlpha.alpha > 0) { 
			panelAlpha.alpha -= Time.deltaTime * 2;
			yield return null;
		}
	}
	
}
