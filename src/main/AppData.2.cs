using bririlin.unity.ui;

namespace main
{
	public partial class AppData
	{
		private static AppData instance_;

		/// <summary>Sprites shared by every screen.</summary>
		public ResourceManager resCom_;

		public form.TitleForm frmTitle_;

		public AppData()
		{
			instance_ = this;
			resCom_ = new ResourceManager(160, 16);
			frmTitle_ = new form.TitleForm();
		}

		public static AppData GetInstance()
		{
			return instance_;
		}

		/// <summary>Draws a sprite's source rectangle (sx, sy, sw, sh) scaled to w by h.</summary>
		public void DrawSebScale(Graphics g, int x, int y, int w, int h, Seb seb, int sprite, int sx, int sy, int sw, int sh)
		{
			g.DrawScaledImage(seb.img_[seb.GetSprite(sprite, 0)[1]], x, y, w, h, sx, sy, sw, sh);
		}
	}
}
