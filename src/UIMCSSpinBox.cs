using System.Collections;
using UnityEngine;

/// <summary>
/// The prize wheel: a spin asks the server, which draws the prize (one of prizeCount, one-based) and
/// pays it; the prize goes to every reel and the first reel stops after spinTime; the reels stop in
/// their chain and the last one reports.
/// </summary>
public class UIMCSSpinBox : MonoBehaviour
{
	public int prizeCount = 8;
	public SpinWheelControl[] wheels;
	public float spinTime = 2f;
	public GameObject btnSpin;
	public int prize;

	void onClickSpin()
	{
		StartCoroutine(coSpin());
	}

	IEnumerator coSpin()
	{
		prize = 0;
		btnSpin.SetActive(false);
		yield return StartCoroutine(BRANELORServerUtil.instance.coRequestAndSync(BRANELORServerUtil.instance.getURL_spin(), r => prize = r.getInt("prize")));
		if (prize == 0)
		{
			btnSpin.SetActive(true);
			yield break;
		}
		foreach (SpinWheelControl wheel in wheels)
		{
			wheel.setPrizeIndex(prize);
			wheel.SendMessage("doSpin");
		}
		Invoke("stopWheels", spinTime);
	}

	void stopWheels()
	{
		wheels[0].stop();
	}

	public void onCompleteSpin()
	{
		btnSpin.SetActive(true);
	}
}
