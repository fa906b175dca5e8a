using UnityEngine;

namespace KKWidget
{
	/// <summary>
	/// Pages a grid by drag.
	/// </summary>
	public class UIDraggablePageAddtion : MonoBehaviour
	{
	}
}
