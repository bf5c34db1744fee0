// Stand-in for the Unity engine's input: the keys held and the screen tap of this frame.
// The host sets them (SetKey, SetTouch) where Unity would read the device.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		LeftArrow, UpArrow, RightArrow, DownArrow, Return, F1, F2,
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held_ = new HashSet<KeyCode>();
		static bool touch_;
		static Vector3 touchPos_;

		public static bool GetKey(KeyCode key) { return held_.Contains(key); }

		/// <summary>Button 0 is down this frame (the tap).</summary>
		public static bool GetMouseButton(int button) { return button == 0 && touch_; }

		/// <summary>Where the tap is, in screen pixels with y up from the bottom, as in Unity.</summary>
		public static Vector3 mousePosition { get { return touchPos_; } }

		public static void SetKey(KeyCode key, bool down)
		{
			if (down) held_.Add(key); else held_.Remove(key);
		}

		public static void SetTouch(bool down, float x, float y)
		{
			touch_ = down;
			touchPos_ = new Vector3(x, y, 0);
		}
	}
}
