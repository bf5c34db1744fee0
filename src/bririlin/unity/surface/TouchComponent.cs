using bririlin.unity.ui;

namespace bririlin.unity.surface {
	/// <summary>
	/// A touch area of a surface, found again by its key: its kind, rectangle on the screen (none:
	/// the whole screen), value, option, the sprite it shows, and the layer (form) it belongs to.
	/// </summary>
	public class TouchComponent {
		private long key_;

		public int kind_, value_;
		/// <summary>The rectangle on the screen, or null for the whole screen.</summary>
		public float[] rect_;
		/// <summary>The screen position of the coordinates the area was given in (the Graphics origin then).</summary>
		public int originX_, originY_;
		public TouchOption option_;
		public Seb seb_;
		public int frame_ = -1;
		/// <summary>The form that registered it, by drawing order; later layers lie above.</summary>
		public int layer_;

		public TouchComponent(long key) {
			key_ = key;
		}

		public TouchComponent(int kind, float[] rect, int value, TouchOption option, int layer) : this((long)kind << 32 | (uint)value) {
			kind_ = kind;
			rect_ = rect;
			value_ = value;
			option_ = option;
			layer_ = layer;
		}

		public long GetKey() { return key_; }

		/// <summary>The screen point (x, y) lies in the area, widened by its margin.</summary>
		public bool Contains(int x, int y) {
			if (rect_ == null) return true;
			int[] m = option_ != null && option_.margin_ != null ? option_.margin_ : new int[4];
			return x >= rect_[0] - m[0] && x < rect_[0] + rect_[2] + m[1]
				&& y >= rect_[1] - m[2] && y < rect_[1] + rect_[3] + m[3];
		}
	}
}
