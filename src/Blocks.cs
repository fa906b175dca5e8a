/*
 * Turns a platform into one that falls once something enters its trigger: after dropDelay seconds
 * it slides down until its height is 0.2 or less, and it is destroyed once 1.4 seconds have passed
 * since the trigger. Each live block also raises the shared Ball.Tranzistor every frame.
 */
using UnityEngine;
public class Blocks : MonoBehaviour
{
  bool down;
  public float dropDelay;
  float dropTimer;
  float TimpAuxDistrugere;
  public GameObject Diamond;
  void Start()
  {
    down = false;
    if (Diamond != null)
    {
      // Integer Random.Range excludes its upper bound, so this picks from 0 to 4 and shows the
      // diamond on about one start in five.
      if (Random.Range(0, 5) == 3)
      {
        Diamond.SetActive(true);
      }
      else
      {
        Diamond.SetActive(false);
      }
    }
    dropTimer = dropDelay;


  }
  void Update()
  {


    // Every block runs this, so with 10 blocks Tranzistor climbs 0.03 per second until it reaches
    // 1.
    if (Ball.Tranzistor < 1)
    {
      Ball.Tranzistor += (0.003f)*Time.deltaTime;
    }
    if (down == true)
    {
      dropTimer -= Time.deltaTime;
      if(dropTimer<0)
      {
        if (transform.position.y > 0.2)
          transform.position -= new Vector3(0, 0.06f, 0);
        // Timed from the trigger, not from the start of the drop, so with dropDelay 0.5 the block
        // falls for about 0.9 seconds.
        if (Time.time - TimpAuxDistrugere > 1.4)
          Destroy(this.gameObject);
      }
    }
  }
  void OnTriggerEnter(Collider other)
  {


    down = true;
    // Runs on every trigger entry, so a second collider decrements the counter again and restarts
    // the destroy time.
    spawner.Counter--;
    TimpAuxDistrugere = Time.time;
  }
}
