using UnityEngine;

namespace bririlin.unity.ui {
	/// <summary>
	/// The game's screen: reads the engine's input once a frame into key bits (key code k is bit
	/// 1 &lt;&lt; k), with pulse (pressed this frame), repeat (pulse, then every few frames while
	/// held) and state (held); the tap of the frame; and the Graphics the forms draw on.
	/// </summary>
	public class Canvas {
		public const int KEY_LEFT = 16, KEY_UP = 17, KEY_RIGHT = 18, KEY_DOWN = 19, KEY_SELECT = 20, KEY_SOFT1 = 21, KEY_SOFT2 = 22;
		private const int REPEAT_DELAY = 10, REPEAT_INTERVAL = 3;

		private static readonly KeyCode[] KEYS = {
			KeyCode.Alpha0, KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Alpha3, KeyCode.Alpha4,
			KeyCode.Alpha5, KeyCode.Alpha6, KeyCode.Alpha7, KeyCode.Alpha8, KeyCode.Alpha9,
			KeyCode.LeftArrow, KeyCode.UpArrow, KeyCode.RightArrow, KeyCode.DownArrow,
			KeyCode.Return, KeyCode.F1, KeyCode.F2,
		};
		private static readonly int[] BITS = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, KEY_LEFT, KEY_UP, KEY_RIGHT, KEY_DOWN, KEY_SELECT, KEY_SOFT1, KEY_SOFT2 };

		private static Canvas instance_;

		private int keyState_, keyPulse_, keyRepeat_, holdFrames_;
		/// <summary>Key bits pressed by PressKey, which the next DecideKeyState adds as pressed.</summary>
		private int keyPressed_;
		private bool touchHeld_;

		/// <summary>A tap began this frame, at (touchX_, touchY_) in game coordinates.</summary>
		public bool touch_;
		public int touchX_, touchY_;

		private readonly Graphics graphics_ = new Graphics();

		public Canvas() {
			instance_ = this;
		}

		public static Canvas GetInstance() {
			return instance_;
		}

		public Graphics GetGraphics() {
			return graphics_;
		}

		/// <summary>Reads the engine's input for this frame.</summary>
		public void DecideKeyState() {
			int state = 0;
			for (int i = 0; i < KEYS.Length; i++) {
				if (Input.GetKey(KEYS[i])) state |= 1 << BITS[i];
			}
			keyPulse_ = state & ~keyState_;
			holdFrames_ = (state != 0 && state == keyState_) ? holdFrames_ + 1 : 0;
			keyRepeat_ = keyPulse_;
			if (holdFrames_ >= REPEAT_DELAY && (holdFrames_ - REPEAT_DELAY) % REPEAT_INTERVAL == 0) keyRepeat_ |= state;
			keyState_ = state;
			keyPulse_ |= keyPressed_;
			keyRepeat_ |= keyPressed_;
			keyPressed_ = 0;

			bool held = Input.GetMouseButton(0);
			touch_ = held && !touchHeld_;
			touchHeld_ = held;
			if (touch_) {
				touchX_ = (int)Input.mousePosition.x;
				touchY_ = Screen.height - (int)Input.mousePosition.y;
			}
		}

		public bool CheckKeyPulse(int mask) { return (keyPulse_ & mask) != 0; }

		public bool CheckKeyRepeat(int mask) { return (keyRepeat_ & mask) != 0; }

		public bool CheckKeyState(int mask) { return (keyState_ & mask) != 0; }

		/// <summary>Presses key code k (bit 1 &lt;&lt; k) for the next frame, as a pulse and a repeat (a tap on a key area).</summary>
		public void PressKey(int k) {
			keyPressed_ |= 1 << k;
		}

		/// <summary>Forgets this frame's presses, so the next form sees none of them.</summary>
		public void ClearKeyBuffer() {
			keyPulse_ = keyRepeat_ = 0;
			touch_ = false;
		}

		public static void OpenBrowser(string url) {
			Application.OpenURL(url);
		}
	}
}
