using UnityEngine;

/// <summary>
/// The prize wheel: a spin draws the prize (one of prizeCount, one-based), hands it to every reel
/// and stops the first reel after spinTime; the reels stop in their chain and the last one reports.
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
		prize = Random.Range(1, prizeCount + 1);
		btnSpin.SetActive(false);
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
