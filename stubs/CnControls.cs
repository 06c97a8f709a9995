// Stand-in for the CnControls on-screen joystick package: only the axes the scripts read. The
// example or a test, as the player's thumb, sets them; an axis nobody set is 0.
using System.Collections.Generic;

namespace CnControls
{
	public static class CnInputManager
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;
		public static void SetAxis(string axisName, float value) => axes[axisName] = value;
	}
}
