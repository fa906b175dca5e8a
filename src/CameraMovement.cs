/*
 * Moves the camera after the ball while Ball is in phase 2 or followTest is set. It also turns on
 * a light when the engine announces the game is about to end.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
  public GameObject BALL;
  Vector3 followPos;
  Vector3 initPos;
  public GameObject gameOverLight;
  public bool followTest=false;
  void OnEnable()
  {
    // The handler is added here and removed in OnDisable, so a disabled camera gets no game-over
    // event.
    Lanlara.ToyEngine.OnGameWillOver += ToyEngine_OnGameWillOver;
  }
  void ToyEngine_OnGameWillOver(Lanlara.ToyEngine obj)
  {
    if (gameOverLight != null)
      gameOverLight.SetActive(true);
  }
  void OnDisable()
  {
    Lanlara.ToyEngine.OnGameWillOver -= ToyEngine_OnGameWillOver;
  }
  void Start()
  {
    if (gameOverLight != null)
      gameOverLight.SetActive(false);
    initPos = transform.position;
    followPos = BALL.transform.position;
  }
  Vector3 diff;
  void Update()
  {
    if (followTest || Ball.instance.Phase == 2)
    {
      diff = (BALL.transform.position - followPos);
      // Projects the ball's travel onto the 45-degree diagonal in the x-z plane. A move of (1, 0,
      // 1) gives about 1.41.
      float followDist = diff.x * Mathf.Sin(45 * Mathf.Deg2Rad) + diff.z * Mathf.Cos(45 * Mathf.Deg2Rad);
      // Eases toward that point at rate 4.5 per second, and follows only upward moves: Mathf.Max
      // keeps a falling ball from pulling the camera below its start.
      transform.position = Vector3.Lerp(transform.position, initPos + new Vector3(followDist * Mathf.Cos(45 * Mathf.Deg2Rad), Mathf.Max(diff.y, 0), followDist * Mathf.Sin(45 * Mathf.Deg2Rad)), Time.deltaTime * 4.5f);
    }
  }

  
}
