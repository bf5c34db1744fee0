using System.Collections.Generic;

namespace bririlin.unity.ui {
	/// <summary>
	/// Drawing state (colour, font, origin, clip stack, render mode) and a record of each draw of
	/// the frame. No pixels are rendered: a reader of the record sees what the frame drew.
	/// Positions in the record are on the screen (the origin added). A draw that lies wholly
	/// outside the clip is not recorded, as it would not be seen.
	/// </summary>
	public class Graphics {
		public class Drawn {
			public string kind_;
			public string text_;
			public float x_, y_, w_, h_;
			public int color_;
			public Image image_;
			/// <summary>The sprite sheet and frame of an image drawn from a sheet, else null and -1.</summary>
			public Seb seb_;
			public int frame_ = -1;
		}

		public readonly List<Drawn> drawn_ = new List<Drawn>();

		private int color_;
		private int renderMode_, srcAlpha_ = 255, dstAlpha_;
		private int originX_, originY_;
		private Font font_ = new Font();
		/// <summary>The clip on the screen (x, y, w, h), or null for none; the stack holds the clips ClipRect replaced.</summary>
		private float[] clip_;
		private readonly Stack<float[]> clipStack_ = new Stack<float[]>();

		public void Clear() {
			drawn_.Clear();
		}

		/// <summary>Records the text of a number drawn as digit sprites, so a reader sees it.</summary>
		public void DrawNumber(string text, float x, float y) {
			Add("number", text, x, y, 0, 0, null);
		}

		private void Add(string kind, string text, float x, float y, float w, float h, Image image) {
			Add(kind, text, x, y, w, h, image, color_);
		}

		private void Add(string kind, string text, float x, float y, float w, float h, Image image, int color) {
			x += originX_;
			y += originY_;
			if (clip_ != null && (x + w < clip_[0] || y + h < clip_[1] || x >= clip_[0] + clip_[2] || y >= clip_[1] + clip_[3])) return;
			drawn_.Add(new Drawn { kind_ = kind, text_ = text, x_ = x, y_ = y, w_ = w, h_ = h, color_ = color, image_ = image });
		}

		/// <summary>Records a sprite of a sheet's frame, drawn from img at (x, y) (origin-relative).</summary>
		internal void AddSprite(Seb seb, int frame, Image img, float x, float y, float w, float h) {
			int count = drawn_.Count;
			Add("image", null, x, y, w, h, img);
			if (drawn_.Count > count) {
				drawn_[count].seb_ = seb;
				drawn_[count].frame_ = frame;
			}
		}

		public static int GetColorOfRGB(int r, int g, int b) {
			return (r & 0xFF) << 16 | (g & 0xFF) << 8 | (b & 0xFF);
		}

		public void SetColor(int color) {
			color_ = color;
		}

		internal int GetColor() {
			return color_;
		}

		public void SetColor(int r, int g, int b) {
			color_ = GetColorOfRGB(r, g, b);
		}

		/// <summary>Mode 0 draws plainly (255, 0); mode 1 blends with source and destination weights.</summary>
		public void SetRenderMode(int mode, int src, int dst) {
			renderMode_ = mode;
			srcAlpha_ = src;
			dstAlpha_ = dst;
		}

		public int GetOriginX() { return originX_; }

		public int GetOriginY() { return originY_; }

		/// <summary>Where (0, 0) of the following draws is on the screen.</summary>
		public void SetOrigin(int x, int y) {
			originX_ = x;
			originY_ = y;
		}

		/// <summary>A copy of the current font, into font if given; it takes effect through SetFont.</summary>
		public Font GetFont(Font font) {
			if (font == null) font = new Font();
			font.CopyFrom(font_);
			return font;
		}

		public void SetFont(Font font) {
			font_.CopyFrom(font);
		}

		public void FillRect(float x, float y, float w, float h) {
			Add("rect", null, x, y, w, h, null);
		}

		/// <summary>The outline of a rectangle.</summary>
		public void DrawRect(float x, float y, float w, float h) {
			Add("rect", null, x, y, w, h, null);
		}

		/// <summary>Anchor 1 left, 2 centre, 4 right (16 top, 32 middle, which the record leaves alone).</summary>
		public void DrawString(string text, float x, float y, int anchor) {
			Add("string", text, x, y, 0, 0, null);
		}

		/// <summary>Left-aligned.</summary>
		public void DrawString(string text, float x, float y) {
			DrawString(text, x, y, 1);
		}

		/// <summary>A number as text.</summary>
		public void DrawString(int value, float x, float y, int anchor) {
			DrawString(value.ToString(), x, y, anchor);
		}

		/// <summary>Text with a font spec "size, dx, dy" (see DrawString2).</summary>
		public void DrawString(string spec, string text, float x, float y, int anchor) {
			DrawString2(spec, text, x, y, anchor);
		}

		/// <summary>
		/// Text with a font spec "size, dx, dy" (each may be empty): drawn at that size, moved by
		/// (dx, dy); the font is then as before.
		/// </summary>
		public void DrawString2(string spec, string text, float x, float y, int anchor) {
			int size = font_.GetSize();
			int dx = 0, dy = 0;
			if (spec != null) {
				string[] parts = spec.Split(',');
				if (parts.Length > 0 && parts[0].Trim().Length > 0) size = int.Parse(parts[0].Trim());
				if (parts.Length > 1 && parts[1].Trim().Length > 0) dx = int.Parse(parts[1].Trim());
				if (parts.Length > 2 && parts[2].Trim().Length > 0) dy = int.Parse(parts[2].Trim());
			}
			int old = font_.GetSize();
			font_.SetSize(size, font_.GetFlag());
			DrawString(text, x + dx, y + dy, anchor);
			font_.SetSize(old, font_.GetFlag());
		}

		/// <summary>
		/// Text with colour markup "&lt;co=RRGGBB&gt;..&lt;/co&gt;": recorded as its plain text, in the
		/// colour it starts with (the current colour where it starts unmarked).
		/// </summary>
		public void DrawString2(string markup, float x, float y, int anchor) {
			int color = color_;
			string text = StripMarkup(markup, ref color);
			Add("string", text, x, y, 0, 0, null, color);
		}

		/// <summary>The text without its colour markup; color becomes the colour of its first character.</summary>
		internal static string StripMarkup(string markup, ref int color) {
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			int i = 0;
			while (i < markup.Length) {
				if (string.CompareOrdinal(markup, i, "<co=", 0, 4) == 0) {
					int end = markup.IndexOf('>', i);
					if (sb.Length == 0) color = System.Convert.ToInt32(markup.Substring(i + 4, end - i - 4), 16);
					i = end + 1;
				} else if (string.CompareOrdinal(markup, i, "</co>", 0, 5) == 0) {
					i += 5;
				} else {
					sb.Append(markup[i]);
					i++;
				}
			}
			return sb.ToString();
		}

		/// <summary>Part (sx, sy, w, h) of img at (dx, dy).</summary>
		public void DrawImage(Image img, int dx, int dy, int sx, int sy, int w, int h) {
			Add("image", null, dx, dy, w, h, img);
		}

		/// <summary>Part (sx, sy, sw, sh) of img stretched over (x, y, w, h).</summary>
		public void DrawScaledImage(Image img, float x, float y, float w, float h, int sx, int sy, int sw, int sh) {
			Add("image", null, x, y, w, h, img);
		}

		/// <summary>Saves the clip on the stack and clips to the rectangle, within the old clip when intersect.</summary>
		public void ClipRect(float x, float y, float w, float h, bool intersect) {
			clipStack_.Push(clip_);
			float[] r = { x + originX_, y + originY_, w, h };
			if (intersect && clip_ != null) {
				float l = System.Math.Max(r[0], clip_[0]), t = System.Math.Max(r[1], clip_[1]);
				float rt = System.Math.Min(r[0] + r[2], clip_[0] + clip_[2]), b = System.Math.Min(r[1] + r[3], clip_[1] + clip_[3]);
				r = new float[] { l, t, System.Math.Max(0, rt - l), System.Math.Max(0, b - t) };
			}
			clip_ = r;
		}

		/// <summary>Restores the clip ClipRect saved (none when the stack is empty).</summary>
		public void PopClip() {
			clip_ = clipStack_.Count > 0 ? clipStack_.Pop() : null;
		}

		/// <summary>Clips to the rectangle, leaving the stack alone.</summary>
		public void SetClip(float x, float y, float w, float h) {
			clip_ = new float[] { x + originX_, y + originY_, w, h };
		}

		/// <summary>No clip, and an empty clip stack.</summary>
		public void ClearClip() {
			clip_ = null;
			clipStack_.Clear();
		}
	}
}
