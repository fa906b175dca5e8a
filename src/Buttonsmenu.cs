/*
 * Slides the menu buttons up while Ball is in phase 1, and down from phase 2 on.
 */
using UnityEngine;
public class Buttonsmenu : MonoBehaviour
{
  void Start()
  {

    
  }
  void Update()
  {
    if (Ball.instance.Phase == 1)
    {
      if (transform.position.y < 2.6f)
      {
        transform.position += new Vector3(0, 20 * Time.deltaTime, 0);
      }
    }
    // This branch has no lower bound, so the buttons keep falling.
    if (Ball.instance.Phase >= 2)
    {
      transform.position -= new Vector3(0, 40 * Time.deltaTime, 0);

    }
  }
}
