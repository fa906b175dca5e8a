using UnityEngine;


/// <summary>
/// Attaching this script to a parent will result in its child widgets
/// getting pulled in to center while maintaining the same relative distance from each other.
/// Can be used, for example, to align a row or column of buttons.
/// </summary>

[ExecuteInEditMode]
public class UI_CenterChildren : MonoBehaviour
{
		public enum Direction
		{
				None,
				Horizontal,
				Vertical,
				Both
		}

		public bool repositionNow = false;

		public Direction direction = Direction.Both;

		public bool everyFrame = true;


		void Start ()
		{
				Recenter ();
		}

		void Update ()
		{
				if (everyFrame) {
						Recenter ();
				}


				// One-shot trigger: cleared here so it recenters once each time it is set,
				// including in edit mode.
				if (repositionNow) {
						repositionNow = false;
						Recenter ();
				}
		}


		void Recenter ()
		{
				if (direction != Direction.None) {
						// The pivot's offset from the centre of all child widget bounds is added
						// to every child. Pivot x 0 and bounds centre x 0.3 move each child by
						// -0.3.
						Bounds b = NGUIMath.CalculateAbsoluteWidgetBounds (transform);
						Vector3 center = b.center;

						// Calculate the offset and move the target
						if (direction == Direction.Horizontal || direction == Direction.Both) {

								float offsetX = transform.position.x - center.x;
								foreach (Transform t in transform)	t.Translate (offsetX, 0f, 0f);

						}

						if (direction == Direction.Vertical || direction == Direction.Both) {

								float offsetY = transform.position.y - center.y;
								foreach (Transform t in transform)	t.Translate (0f, offsetY, 0f);

						}
				}
		}
}
