namespace bririlin.unity.ui {
	/// <summary>
	/// An image. The game's art is missing, so every image is a blank placeholder of a fixed size.
	/// </summary>
	public class Image {
		public const int PLACEHOLDER_SIZE = 16;

		private int width_, height_;

		public Image(int width, int height) {
			width_ = width;
			height_ = height;
		}

		public int GetWidth() { return width_; }

		public int GetHeight() { return height_; }
	}
}
