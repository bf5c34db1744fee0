namespace bririlin.unity.ui {
	/// <summary>
	/// A font: its size in pixels and the flag set with it. No glyphs exist, so widths are
	/// measured as the screen would show them: a full-width character is size wide, a half-width
	/// one (ASCII, half-width kana) half that.
	/// </summary>
	public class Font {
		public const int DEFAULT_SIZE = 12;

		private int size_ = DEFAULT_SIZE;
		private bool flag_;

		public void SetSize(int size, bool flag) {
			size_ = size;
			flag_ = flag;
		}

		public int GetSize() { return size_; }

		public bool GetFlag() { return flag_; }

		internal void CopyFrom(Font font) {
			size_ = font.size_;
			flag_ = font.flag_;
		}

		public float StringWidthF(string text) {
			return StringWidth(text, size_);
		}

		/// <summary>The width of text at a size.</summary>
		internal static float StringWidth(string text, int size) {
			float w = 0;
			foreach (char c in text) w += IsHalfWidth(c) ? size / 2f : size;
			return w;
		}

		internal static bool IsHalfWidth(char c) {
			return c < 0x100 || (c >= 0xFF61 && c <= 0xFF9F);
		}
	}
}
