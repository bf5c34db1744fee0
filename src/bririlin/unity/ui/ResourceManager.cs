namespace bririlin.unity.ui {
	/// <summary>
	/// A set of sprite sheets and the images they cut from. The game's resources are missing and
	/// nothing decodes them: every sheet and image is a blank placeholder.
	/// </summary>
	public class ResourceManager {
		public Seb[] seb;
		public Image[] img;

		public ResourceManager(int sebCount, int imgCount) {
			Make(sebCount, imgCount);
		}

		/// <summary>
		/// An empty set that Load fills. The parts name packed sheet and image data and their
		/// tables, which nothing here decodes; the game passes none.
		/// </summary>
		public ResourceManager(byte[] sebData, byte[] imgData, byte[] sebTable, byte[] imgTable, byte[] palette, byte[] anim, byte[] extra) {
			Make(0, 0);
		}

		private void Make(int sebCount, int imgCount) {
			img = new Image[imgCount];
			for (int i = 0; i < imgCount; i++) img[i] = new Image(Image.PLACEHOLDER_SIZE, Image.PLACEHOLDER_SIZE);
			seb = new Seb[sebCount];
			for (int i = 0; i < sebCount; i++) seb[i] = new Seb(img);
			// The common set's sheet 132, the main screen's arrows (up, right, down, left), which
			// GameForm anchors at the top, right, bottom and left edges of the 400-high screen under
			// the view's top (y 25): the right one is drawn left of its edge, the down one above.
			if (sebCount > 132) seb[132].offsets_ = new int[][] { new int[2], new int[] { -Image.PLACEHOLDER_SIZE, 0 }, new int[] { 0, -Image.PLACEHOLDER_SIZE - 25 }, new int[2] };
		}

		/// <summary>Loads count sheets and their images from packed data: each is a blank placeholder.</summary>
		public void Load(byte[] data, int count) {
			Make(count, count);
		}

		/// <summary>Draws frame of sheet sebIndex at (x, y) from this set's images.</summary>
		public void DrawSeb(Graphics g, float x, float y, int sebIndex, int frame) {
			seb[sebIndex].DrawFrame(g, x, y, img, frame, -1);
		}
	}
}
