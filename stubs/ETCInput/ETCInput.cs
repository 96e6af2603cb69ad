// Stand-in for Easy Touch Controls (ETCInput): the touch joysticks' axes, set by the host.
using System.Collections.Generic;

public static class ETCInput
{
	static Dictionary<string, float> axes = new Dictionary<string, float>();

	public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }

	/// <summary>Host side: the joystick's axis holds this value until set again.</summary>
	public static void SetAxis(string name, float value) { axes[name] = value; }
}
