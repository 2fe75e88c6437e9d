// Stand-in for the CN Controls joystick asset's CnInputManager (the on-screen stick the player moves with); the host sets the axes.
using System.Collections.Generic;

namespace CnControls
{
	public static class CnInputManager
	{
		static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();

		public static void SetAxis(string axisName, float value) { _axes[axisName] = value; }
		public static float GetAxis(string axisName) { float v; return axisName != null && _axes.TryGetValue(axisName, out v) ? v : 0f; }
	}
}
