using bririlin.unity.ui;

namespace bririlin.unity.buffer {
	/// <summary>An offscreen image to draw on and then draw to the screen whole.</summary>
	public class OffScreen {
		private readonly Graphics graphics_ = new Graphics();

		public Image Image { get; private set; }

		public OffScreen(int width, int height) {
			Image = new Image(width, height);
		}

		/// <summary>The Graphics that draws on the image.</summary>
		public Graphics GetGraphics() {
			return graphics_;
		}
	}
}
