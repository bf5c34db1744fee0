namespace bririlin.unity.surface {
	/// <summary>A drawing surface on the screen: its position and zoom.</summary>
	public class SurfaceBase {
		protected int x_, y_;
		/// <summary>Zoom in percent (100 is plain size).</summary>
		protected int scaleRatio_ = 100;

		public int GetX() { return x_; }

		public int GetY() { return y_; }

		public int GetScaleRatio() { return scaleRatio_; }
	}
}
