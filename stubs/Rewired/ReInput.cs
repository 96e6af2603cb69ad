// Stand-in for the Rewired input plugin: players whose named actions the host sets.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
	public static class ReInput
	{
		public static PlayerHelper players = new PlayerHelper();
	}

	public class PlayerHelper
	{
		Dictionary<int, Player> all = new Dictionary<int, Player>();

		public Player GetPlayer(int id)
		{
			Player p;
			if (!all.TryGetValue(id, out p)) all[id] = p = new Player();
			return p;
		}
	}

	public class Player
	{
		Dictionary<string, float> axes = new Dictionary<string, float>();
		Dictionary<string, int> pressedFrame = new Dictionary<string, int>();

		public float GetAxis(string action) { float v; return axes.TryGetValue(action, out v) ? v : 0; }

		public bool GetButtonDown(string action) { int f; return pressedFrame.TryGetValue(action, out f) && f == Time.frameCount; }

		/// <summary>Host side: the axis holds this value until set again.</summary>
		public void SetAxis(string action, float value) { axes[action] = value; }

		/// <summary>Host side: the button goes down in the coming frame.</summary>
		public void PressButton(string action) { pressedFrame[action] = Time.frameCount + 1; }
	}
}
