using UnityEngine;

/// <summary>
/// Marks the screen area of an inline web view with four widgets of the view: left-top,
/// right-bottom and the outermost left and right edges, in screen pixels.
/// </summary>
public class BRANELORWebViewBounds : MonoBehaviour
{
	public Transform leftTop;
	public Transform rightBottom;
	public Transform mostLeft;
	public Transform mostRight;

	Vector2 screen(Transform t)
	{
		Camera cam = NGUITools.FindCameraForLayer(t.gameObject.layer);
		Vector3 p = cam != null ? cam.WorldToScreenPoint(t.position) : t.position;
		return new Vector2(p.x, Screen.height - p.y);
	}

	public Vector2 getLTPosition() { return screen(leftTop); }
	public Vector2 getRBPosition() { return screen(rightBottom); }
	public Vector2 getMostLeftPosition() { return screen(mostLeft); }
	public Vector2 getMostRightPosition() { return screen(mostRight); }
}
