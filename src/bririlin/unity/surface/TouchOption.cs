namespace bririlin.unity.surface {
	/// <summary>
	/// How a touch area behaves beyond its rectangle and value: flags, a margin that widens it,
	/// values delivered after its own, a scroll bar's rows, a drag (slider) range, an argument.
	/// The setters return the option, so they chain.
	/// </summary>
	public class TouchOption {
		/// <summary>Flags of the area, as the forms give them (Create(int), Flag(int)).</summary>
		public int flag_;
		/// <summary>Widening of the area: left, right, top, bottom; null for none.</summary>
		public int[] margin_;
		/// <summary>Values delivered after the area's own, in order.</summary>
		public int[] extend_ = new int[0];
		/// <summary>An argument of the area (a rectangle x, y, w, h), or null.</summary>
		public int[] arg_;
		/// <summary>A scroll bar: its rows (0: not a scroll bar), the rows seen at once, and the value of row 0 (-1: the area's value).</summary>
		public int scrollCount_, scrollVisible_, scrollBase_ = -1;
		/// <summary>A drag area, and the directions it drags in (1: yes).</summary>
		public bool drag_;
		public int dragDirX_, dragDirY_;
		/// <summary>A slider's range (x, y, w, h, in the area's coordinates) and its steps across and down (0: none).</summary>
		public int dragX_, dragY_, dragW_, dragH_, dragDivX_, dragDivY_;

		public static TouchOption Create() {
			return new TouchOption();
		}

		public static TouchOption Create(int flag) {
			return new TouchOption { flag_ = flag };
		}

		/// <summary>A scroll bar: { rows, rows seen at once[, value of row 0] }.</summary>
		public static TouchOption Create(int[] scroll) {
			TouchOption o = new TouchOption { scrollCount_ = scroll[0], scrollVisible_ = scroll[1] };
			if (scroll.Length > 2) o.scrollBase_ = scroll[2];
			return o;
		}

		/// <summary>A scroll bar of count rows, visible seen at once, row 0 giving value baseValue.</summary>
		public static TouchOption Create(int count, int visible, int baseValue) {
			return new TouchOption { scrollCount_ = count, scrollVisible_ = visible, scrollBase_ = baseValue };
		}

		/// <summary>An area dragged across (dirX 1) and/or down (dirY 1).</summary>
		public static TouchOption Drag(int dirX, int dirY) {
			return new TouchOption { drag_ = true, dragDirX_ = dirX, dragDirY_ = dirY };
		}

		/// <summary>A slider over (x, y, w, h) with divX steps across and divY down (0: none).</summary>
		public static TouchOption Drag(int x, int y, int w, int h, int divX, int divY) {
			return new TouchOption {
				drag_ = true, dragDirX_ = divX > 0 ? 1 : 0, dragDirY_ = divY > 0 ? 1 : 0,
				dragX_ = x, dragY_ = y, dragW_ = w, dragH_ = h, dragDivX_ = divX, dragDivY_ = divY,
			};
		}

		public TouchOption Flag(int flag) {
			flag_ |= flag;
			return this;
		}

		public TouchOption Margin(int left, int right, int top, int bottom) {
			margin_ = new int[] { left, right, top, bottom };
			return this;
		}

		public TouchOption ExtendValues(int value) {
			int[] e = new int[extend_.Length + 1];
			extend_.CopyTo(e, 0);
			e[extend_.Length] = value;
			extend_ = e;
			return this;
		}

		public TouchOption Arg(int[] arg) {
			arg_ = arg;
			return this;
		}
	}
}
