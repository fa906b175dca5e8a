/*
 * Slides this object left while Ball is in phase 3, until its local x reaches Limit.
 */
using UnityEngine;

public class GameOverMovement : MonoBehaviour
{
  public float Limit;
  void Start()
  {

  }
  void Update()
  {
    if (transform.localPosition.x > Limit && Ball.instance.Phase == 3)
    {
      transform.localPosition -= new Vector3(40 * Time.deltaTime, 0, 0);
    }



    if (transform.localPosition.x < Limit && Ball.instance.Phase == 3)
    {

      // Snaps to Limit, since a step of 40 units per second can overshoot it.
      transform.localPosition = new Vector3(Limit, transform.localPosition.y, transform.localPosition.z);
    }

  }
}
