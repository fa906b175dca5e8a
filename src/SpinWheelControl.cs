/*
 * Animates one reel of a prize wheel with iTween: each step slides the object down a fraction of
 * cellHeight, then snaps it back to its starting height and copies the incoming sprite onto the
 * resting one, so icons appear to scroll. After stop(), steps lengthen until stopTime, a spring
 * step lands on goalIndex, and the reel then stops nextWheel or, without one, notifies spinBox.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class SpinWheelControl : MonoBehaviour {

	public float cellHeight;
	public float iconWidth;
	float centerY;
	public UISprite cellTop;
	public UISprite cellBottom;
	
	/// <summary>
	/// Icon sprite names by prize index; setSprite looks entries up here, so every index it
	/// receives has to stay within 0..7.
	/// </summary>
	private string[] spinicon_nm = { "BK_GUI_coin_02", "BK_GUI_coin_03", "BK_GUI_coin_04", "BK_GUI_coin_05", "BK_GUI_item_04", "BK_GUI_item_05", "BK_GUI_item_06", "BK_GUI_item_07" };

	int topSpriteNmIndexRnd;
	bool needStop;
	float spinStepTime;

	public bool hasSound;
	public SpinWheelControl nextWheel;

	int iconCount;
	public UIMCSSpinBox spinBox;

	bool isLastStep;
	public float stopTime;

	public int goalIndex;
	public UILabel itemNm;
	void Start () {
		centerY = transform.localPosition.y;

		iconCount = spinBox.prizeCount;
		this.setSprite(cellBottom, UnityEngine.Random.Range(0, iconCount));
		itemNm.text = string.Empty;
	}

	public void setPrizeIndex(int n){
		goalIndex = n;
	}

	void doSpin(){
		needStop = false;
		isLastStep = false;
		itemNm.text = string.Empty;

		spinStepTime = 0.1f;
		this.setSprite(cellBottom, UnityEngine.Random.Range(0, iconCount));

		this.spin(spinStepTime);
	}

	void spin(float time){
		if( !isLastStep){
			topSpriteNmIndexRnd = UnityEngine.Random.Range(0, iconCount);
		}else{
			// goalIndex is taken as one-based here: goalIndex 3 shows spinicon_nm[2].
			topSpriteNmIndexRnd = this.goalIndex-1;
		}
		this.setSprite(cellTop, topSpriteNmIndexRnd);


		if( ! isLastStep){
			iTween.MoveBy(gameObject, iTween.Hash("y", -cellHeight*0.0025f, "islocal", true,
			                                      "time", time, "easetype", "linear",
			                                      "oncompletetarget", gameObject, "oncomplete", "onSpinStep"));

		}else{
			iTween.MoveBy(gameObject, iTween.Hash("y", -cellHeight*0.0025f, "islocal", true,
			                                      "time", time*1.6f, "easetype", "spring",
			                                      "oncompletetarget", gameObject, "oncomplete", "onSpinStep"));
		}
		if( this.hasSound){
			if( !isLastStep)
				AudioController.Play("slot_wheel");
			else
				AudioController.Play("slot_btn",0.7f,0f,0f);
		}
	}


	void onSpinStep(){
		this.setSprite(cellBottom, topSpriteNmIndexRnd);
		
		gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, centerY, gameObject.transform.localPosition.z);

		if(needStop){
			// Example with stopTime 0.45: after stop(), steps take 0.2, 0.3 and 0.4 s; at 0.5 the
			// spring step runs for 0.8 s, and the following callback reaches onWheelStop.
			spinStepTime+=0.1f;
		}

		if( spinStepTime < stopTime){
			this.spin(spinStepTime);
		}else if (! isLastStep) {
			isLastStep = true;
			spin(spinStepTime);
			StartCoroutine(coStopSound());
		}else{
			this.onWheelStop();
		}

	}

	void setSprite(UISprite sprite, int n){
		sprite.spriteName = spinicon_nm[n];
		sprite.transform.localScale = new Vector3(iconWidth, iconWidth, 1);

	}

	public void stop(){
		needStop = true;
	}

	IEnumerator coStopSound(){
		yield return new WaitForSeconds(0.3f);
		AudioController.Play("slot_stop");
		AudioController.Play("slot_btn");
	}

	void onWheelStop(){

		// goalIndex 3 gives the key SPIN_PRIZE_NM_03.
		itemNm.text = TextManager.GetText("SPIN_PRIZE_NM_"+goalIndex.ToString("00"));
		if(nextWheel != null){
			// Only the last reel in the chain reports completion, so reels stop one after another.
			nextWheel.stop();
		}else{
			spinBox.onCompleteSpin();
		}
	}
}
