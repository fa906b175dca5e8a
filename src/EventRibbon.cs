using UnityEngine;

/// <summary>
/// The event ribbon on a shop tab.
/// </summary>
public class EventRibbon : MonoBehaviour
{
}
