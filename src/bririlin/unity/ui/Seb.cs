namespace bririlin.unity.ui {
	/// <summary>
	/// A sprite sheet: frames of sprites cut from the images of its ResourceManager, and the
	/// frame of its animation. The art is missing, so each frame is one blank sprite covering all
	/// of image 0.
	/// </summary>
	public class Seb {
		internal Image[] img_;
		private int anim_;
		/// <summary>By frame: the draw offset (x, y) of its sprite; null, all at (0, 0).</summary>
		internal int[][] offsets_;

		public Seb(Image[] img) {
			img_ = img;
		}

		/// <summary>
		/// A sprite of a frame: [1] image index, [2..5] source x, y, w, h, [6..7] draw offset x, y.
		/// </summary>
		public int[] GetSprite(int frame, int part) {
			int[] o = offsets_ != null ? offsets_[frame] : new int[2];
			return new int[] { 1, 0, 0, 0, Image.PLACEHOLDER_SIZE, Image.PLACEHOLDER_SIZE, o[0], o[1] };
		}

		/// <summary>The rectangle a frame covers from its draw point: x, y, w, h.</summary>
		public short[] GetBoundingRect(int frame) {
			int[] s = GetSprite(frame, 0);
			return new short[] { (short)s[6], (short)s[7], (short)s[4], (short)s[5] };
		}

		/// <summary>
		/// Draws a frame with its draw point at (x, y), from img. flag -1 draws it plainly; other
		/// values pick a variant (direction, decoration) that the placeholder art does not have.
		/// </summary>
		public void DrawFrame(Graphics g, float x, float y, Image[] img, int frame, int flag) {
			int[] s = GetSprite(frame, 0);
			g.AddSprite(this, frame, img[s[1]], x + s[6], y + s[7], s[4], s[5]);
		}

		/// <summary>Draws the frame the animation is at.</summary>
		public void Draw(Graphics g, float x, float y, Image[] img, int flag) {
			DrawFrame(g, x, y, img, anim_, flag);
		}

		/// <summary>Advances the animation one frame.</summary>
		public void Frame() {
			anim_++;
		}

		/// <summary>Sheets draw through the Graphics clip and keep none of their own, so nothing is left to clear.</summary>
		public static void ClearClip() {
		}
	}
}
