using System.Collections.Generic;
using bririlin.unity.form;
using bririlin.unity.surface;
using bririlin.unity.ui;

namespace surface {
	/// <summary>
	/// The game's surface: the whole screen, in game coordinates 240 wide. It keeps the touch
	/// areas the forms register while drawing a frame, and after the frame finds the one the tap
	/// hit and does what its value names.
	///
	/// Touch values:
	/// - 0: no value of its own: the tap confirms (key SELECT).
	/// - 1..0xFFFF, and 0x10000 | k: key code k (16 LEFT, 17 UP, 18 RIGHT, 19 DOWN, 20 SELECT,
	///   22 SOFT2, ...): the key is pressed for the next frame.
	/// - (kind &lt;&lt; 16) | index with kind 2..0x3FFF (131072 | i a row or button, 262144 a scroll
	///   position, 327680 | i a tab, 851968 | (i &lt;&lt; 8 | k) a cell, ...): an index value, which the
	///   forms read the next frame through GetTouchedValue / GetTouchedIndex.
	/// - Tv(key, v): sets the touch value bound to key (GetValue) to v.
	/// A drag area's own value is the key of its bound touch value: a slider sets it to the step
	/// tapped; a plain drag area only reports the tap (kind and position). A scroll bar's value is
	/// its row 0 value (or the area's value) plus the row at the height tapped. The option's extend
	/// values follow the area's own, by the same rule; an area gives at most one index value (its
	/// first).
	/// Hit test: of the forms with an area under the tap, the one drawn last; within it the last
	/// registered area, whole-screen areas (registered without a rectangle) only where no other is.
	/// </summary>
	public class GameView : SurfaceBase {
		/// <summary>The bit that marks a Tv value; key in bits 16-29, value in bits 0-15.</summary>
		public const int TV_FLAG = 0x40000000;

		private static GameView instance_;

		private static readonly List<TouchComponent> touches_ = new List<TouchComponent>();
		private static readonly Dictionary<int, int> values_ = new Dictionary<int, int>();
		private static readonly List<TouchEffect> effects_ = new List<TouchEffect>();

		private static TouchComponent touched_;
		private static int touchedValue_ = -1, touchedX_, touchedY_;

		public static GameView GetInstance() {
			if (instance_ == null) instance_ = new GameView();
			return instance_;
		}

		public int GetGameWidth() { return UnityEngine.Screen.width; }

		public int GetGameHeight() { return UnityEngine.Screen.height; }

		private static int Layer() {
			FormManager fm = FormManager.GetInstance();
			return fm == null ? 0 : fm.GetDrawingIndex();
		}

		/// <summary>The whole screen, with no value of its own (a tap confirms).</summary>
		public static void AddTouch(int kind) {
			AddTouch(kind, 0, null);
		}

		public static void AddTouch(int kind, TouchOption option) {
			AddTouch(kind, 0, option);
		}

		/// <summary>The whole screen, giving value.</summary>
		public static void AddTouch(int kind, int value, TouchOption option) {
			touches_.Add(new TouchComponent(kind, null, value, option, Layer()));
		}

		public static void AddTouch(Graphics g, int kind, int x, int y, int w, int h, int value) {
			AddTouch(g, kind, x, y, w, h, value, null);
		}

		/// <summary>The rectangle (x, y, w, h), the Graphics origin applied, giving value.</summary>
		public static void AddTouch(Graphics g, int kind, int x, int y, int w, int h, int value, TouchOption option) {
			TouchComponent t = new TouchComponent(kind, new float[] { x + g.GetOriginX(), y + g.GetOriginY(), w, h }, value, option, Layer());
			t.originX_ = g.GetOriginX();
			t.originY_ = g.GetOriginY();
			touches_.Add(t);
		}

		public static void AddTouch(Graphics g, int kind, int x, int y, Seb seb, int frame, int value) {
			AddTouch(g, kind, x, y, seb, frame, value, null);
		}

		/// <summary>Draws frame of seb at (x, y) and makes the rectangle it covers an area giving value.</summary>
		public static void AddTouch(Graphics g, int kind, int x, int y, Seb seb, int frame, int value, TouchOption option) {
			seb.DrawFrame(g, x, y, seb.img_, frame, -1);
			short[] r = seb.GetBoundingRect(frame);
			AddTouch(g, kind, x + r[0], y + r[1], r[2], r[3], value, option);
			TouchComponent t = touches_[touches_.Count - 1];
			t.seb_ = seb;
			t.frame_ = frame;
		}

		/// <summary>A value that sets the touch value bound to key to value when tapped.</summary>
		public static int Tv(int key, int value) {
			return TV_FLAG | (key & 0x3FFF) << 16 | (value & 0xFFFF);
		}

		/// <summary>The touch value bound to key (a setting a slider or Tv area sets), or def.</summary>
		public static int GetValue(int key, int def) {
			int v;
			return values_.TryGetValue(key, out v) ? v : def;
		}

		public static void SetValue(int key, int value) {
			values_[key] = value;
		}

		/// <summary>The index value tapped in the last frame, or -1.</summary>
		public static int GetTouchedValue() { return touchedValue_; }

		/// <summary>The index of the index value tapped (its low 16 bits), or -1.</summary>
		public static int GetTouchedIndex() { return touchedValue_ == -1 ? -1 : touchedValue_ & 0xFFFF; }

		/// <summary>The kind of the area tapped in the last frame, or -1.</summary>
		public static int GetTouchedKind() { return touched_ == null ? -1 : touched_.kind_; }

		/// <summary>The option of the area tapped in the last frame, or null.</summary>
		public static TouchOption GetTouchedOption() { return touched_ == null ? null : touched_.option_; }

		/// <summary>Where the last frame's tap was, in the coordinates its area was given in.</summary>
		public static int GetTouchedX() { return touchedX_; }

		public static int GetTouchedY() { return touchedY_; }

		/// <summary>
		/// After the forms have drawn a frame: the frame's tap hits the areas they registered and
		/// does what the value names (keys for the next frame, the touched value, bound values),
		/// with a TouchEffect; the effects are drawn; the areas are forgotten.
		/// </summary>
		public static void EndFrame(Graphics g) {
			Canvas canvas = Canvas.GetInstance();
			touched_ = null;
			touchedValue_ = -1;
			if (canvas.touch_) {
				TouchComponent t = Hit(canvas.touchX_, canvas.touchY_);
				if (t != null) Tap(canvas, t, canvas.touchX_, canvas.touchY_);
			}
			touches_.Clear();

			int ox = g.GetOriginX(), oy = g.GetOriginY();
			g.SetOrigin(0, 0);
			g.ClearClip();
			foreach (TouchEffect e in effects_.ToArray()) {
				if (e.Frame()) effects_.Remove(e);
				else e.Draw(g);
			}
			g.SetRenderMode(0, 255, 0);
			g.SetOrigin(ox, oy);
		}

		private static TouchComponent Hit(int x, int y) {
			TouchComponent best = null;
			for (int i = touches_.Count - 1; i >= 0; i--) {
				TouchComponent t = touches_[i];
				if (!t.Contains(x, y)) continue;
				if (best == null || t.layer_ > best.layer_ || (t.layer_ == best.layer_ && best.rect_ == null && t.rect_ != null)) best = t;
			}
			return best;
		}

		private static void Tap(Canvas canvas, TouchComponent t, int x, int y) {
			touched_ = t;
			touchedX_ = x - t.originX_;
			touchedY_ = y - t.originY_;
			TouchOption o = t.option_;
			if (o != null && o.drag_) {
				if (o.dragDivX_ > 0 && o.dragW_ > 0) SetValue(t.value_, Step(touchedX_ - o.dragX_, o.dragW_, o.dragDivX_));
				else if (o.dragDivY_ > 0 && o.dragH_ > 0) SetValue(t.value_, Step(touchedY_ - o.dragY_, o.dragH_, o.dragDivY_));
			} else if (o != null && o.scrollCount_ > 0) {
				int row = Step(y - (int)t.rect_[1], (int)t.rect_[3], o.scrollCount_);
				Deliver(canvas, (o.scrollBase_ != -1 ? o.scrollBase_ : t.value_) + row);
			} else {
				Deliver(canvas, t.value_);
			}
			if (o != null) {
				foreach (int v in o.extend_) Deliver(canvas, v);
			}
			AddEffect(t);
		}

		/// <summary>The step (0 .. div - 1) at pos along a length cut in div steps.</summary>
		private static int Step(int pos, int length, int div) {
			int s = pos * div / length;
			return s < 0 ? 0 : s >= div ? div - 1 : s;
		}

		private static void Deliver(Canvas canvas, int value) {
			if ((value & TV_FLAG) != 0) {
				SetValue((value >> 16) & 0x3FFF, (short)(value & 0xFFFF));
			} else if (value == 0) {
				canvas.PressKey(Canvas.KEY_SELECT);
			} else if ((value >> 16) <= 1) {
				canvas.PressKey(value & 0xFFFF);
			} else if (touchedValue_ == -1) {
				touchedValue_ = value;
			}
		}

		/// <summary>
		/// The glow of a tapped area: window buttons (kinds 30, 31) and build tabs (327680 | i)
		/// have their own; other areas with a rectangle glow over it; drag and whole-screen areas
		/// have none.
		/// </summary>
		private static void AddEffect(TouchComponent t) {
			if (t.rect_ == null || (t.option_ != null && t.option_.drag_)) return;
			float x = t.rect_[0], y = t.rect_[1], w = t.rect_[2], h = t.rect_[3];
			TouchEffect e;
			if ((t.kind_ == 30 || t.kind_ == 31) && t.seb_ != null) {
				short[] r = t.seb_.GetBoundingRect(t.frame_);
				e = new TouchEffect(GetInstance(), TouchEffect.ID_WNDBTN, x - r[0], y - r[1], t, new object[] { new java.lang.JInteger(t.frame_) });
			} else if ((t.value_ >> 16) == 5) {
				e = new TouchEffect(GetInstance(), TouchEffect.ID_BUILDTAB, x, y, t);
			} else if (t.seb_ != null) {
				int[] s = t.seb_.GetSprite(t.frame_, 0);
				e = new TouchEffect(GetInstance(), TouchEffect.ID_BUTTON, x, y, t,
					new object[] { t.seb_.img_[s[1]], new float[] { s[4], s[5], s[2], s[3], s[4], s[5] } });
			} else {
				e = new TouchEffect(GetInstance(), TouchEffect.ID_BUTTON, x, y, t,
					new object[] { new Image((int)w, (int)h), new float[] { w, h, 0, 0, w, h } });
			}
			effects_.Add(e);
		}
	}
}
