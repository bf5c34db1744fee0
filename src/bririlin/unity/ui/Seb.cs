namespace bririlin.unity.ui {
	/// <summary>
	/// A sprite sheet: frames of sprites cut from the images of its ResourceManager. The art is
	/// missing, so each frame is one blank sprite covering all of image 0.
	/// </summary>
	public class Seb {
		internal Image[] img_;

		public Seb(Image[] img) {
			img_ = img;
		}

		/// <summary>
		/// A sprite of a frame: [1] image index, [2..5] source x, y, w, h, [6..7] draw offset x, y.
		/// </summary>
		public int[] GetSprite(int frame, int part) {
			return new int[] { 1, 0, 0, 0, Image.PLACEHOLDER_SIZE, Image.PLACEHOLDER_SIZE, 0, 0 };
		}
	}
}
