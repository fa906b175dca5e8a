// Stand-in for CnControls (touch joystick input): reads the engine's input axes.
namespace CnControls
{
	public static class CnInputManager
	{
		public static float GetAxis(string axisName) { return UnityEngine.Input.GetAxis(axisName); }
	}
}
