using System.Collections.Generic;

namespace bririlin.unity.ui {
	/// <summary>
	/// Drawing state (colour, render mode) and a record of each draw of the frame. No pixels are
	/// rendered: a reader of the record sees what the frame drew.
	/// </summary>
	public class Graphics {
		public class Drawn {
			public string kind_;
			public string text_;
			public float x_, y_, w_, h_;
			public int color_;
			public Image image_;
		}

		public readonly List<Drawn> drawn_ = new List<Drawn>();

		private int color_;
		private int renderMode_, srcAlpha_ = 255, dstAlpha_;

		public void Clear() {
			drawn_.Clear();
		}

		private void Add(string kind, string text, float x, float y, float w, float h, Image image) {
			drawn_.Add(new Drawn { kind_ = kind, text_ = text, x_ = x, y_ = y, w_ = w, h_ = h, color_ = color_, image_ = image });
		}

		public static int GetColorOfRGB(int r, int g, int b) {
			return (r & 0xFF) << 16 | (g & 0xFF) << 8 | (b & 0xFF);
		}

		public void SetColor(int color) {
			color_ = color;
		}

		/// <summary>Mode 0 draws plainly (255, 0); mode 1 blends with source and destination weights.</summary>
		public void SetRenderMode(int mode, int src, int dst) {
			renderMode_ = mode;
			srcAlpha_ = src;
			dstAlpha_ = dst;
		}

		public void FillRect(float x, float y, float w, float h) {
			Add("rect", null, x, y, w, h, null);
		}

		/// <summary>Anchor 1 left, 2 centre, 4 right.</summary>
		public void DrawString(string text, float x, float y, int anchor) {
			Add("string", text, x, y, 0, 0, null);
		}

		public void DrawScaledImage(Image img, float x, float y, float w, float h, int sx, int sy, int sw, int sh) {
			Add("image", null, x, y, w, h, img);
		}
	}
}
