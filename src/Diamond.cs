/*
 * Collects a diamond when the object named "Ball" touches it. It plays an effect, adds 2 to the
 * score in two places and shows "+2".
 */
using UnityEngine;
using DorroRix;

public class Diamond : MonoBehaviour
{
  public string fx_Particule;
  private void Start()
  {
  }
  void OnTriggerEnter(Collider other)
  {
    if (other.gameObject.name == "Ball")
    {

      OS_EffectManager.instance.genFx(fx_Particule, transform.position, transform.rotation);
      Ball.Score += 2;
      HUDTextPanel.instance.addText("+2", transform);
      GameController.instance.toy.addScore(2);

      // The diamond is deactivated, not destroyed, so Blocks can set it active again.
      this.gameObject.SetActive(false);
    }

  }
}
