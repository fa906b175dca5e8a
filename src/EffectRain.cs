using UnityEngine;

/// <summary>
/// Start and Update are empty, so this component adds no rain behavior.
/// </summary>
public class EffectRain : MonoBehaviour
{
  // Use this for initialization
  private void Start()
  {
  }

  // Update is called once per frame
  private void Update()
  {
  }
}
