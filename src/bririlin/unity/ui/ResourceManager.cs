namespace bririlin.unity.ui {
	/// <summary>
	/// A set of sprite sheets and the images they cut from. The game's resources are missing and
	/// nothing decodes them: every sheet and image is a blank placeholder.
	/// </summary>
	public class ResourceManager {
		public Seb[] seb;
		public Image[] img;

		public ResourceManager(int sebCount, int imgCount) {
			img = new Image[imgCount];
			for (int i = 0; i < imgCount; i++) img[i] = new Image(Image.PLACEHOLDER_SIZE, Image.PLACEHOLDER_SIZE);
			seb = new Seb[sebCount];
			for (int i = 0; i < sebCount; i++) seb[i] = new Seb(img);
		}
	}
}
