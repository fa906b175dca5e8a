/*
 * Makes the tap text pulse by fading its alpha by fadeSpeed each frame, down to zero and back up
 * to one.
 */
using UnityEngine;
public class Delay : MonoBehaviour
{
  public TextMesh tap;
  public float fadeSpeed = 0.01f;
  bool flag = true;
  void Start()
  {
    flag = true;
    
  }
  void Update()
  {
    if (tap.color.a > 0 && flag == true)
    {
      tap.color -= new Color(0, 0, 0, fadeSpeed);
      if (tap.color.a <= 0)
      {
        // When flag is false, the second block below raises the alpha again.
        flag = false;
      }
    }
    if (tap.color.a >= 0)
    {
      if (tap.color.a <= 1 && flag == false)
      {
        tap.color += new Color(0, 0, 0, fadeSpeed);
        // At 1, flag flips back so fading resumes on the next frame.
        if (tap.color.a >= 1)
        {
          flag = true;
        }
      }


    }
  }
}
