using bririlin.unity.ui;

namespace data
{
	/// <summary>
	/// The panel about a followed customer's coordinate wish: it slides in (state 0), stays
	/// (1), slides out (8) and is gone (9).
	/// </summary>
	public class CoordinateInfo
	{
		public const int STATE_OPEN = 0, STATE_SHOW = 1, STATE_CLOSE = 8, STATE_NONE = 9;
		/// <summary>Frames of a slide: 12 frames of 2 px make the 24 px panel.</summary>
		public const int SLIDE_FRAME = 12;

		public int state_ = STATE_NONE, frame_;
		private Character chara_;

		public CoordinateInfo(Character chara)
		{
			chara_ = chara;
		}

		public void Open()
		{
			state_ = STATE_OPEN;
			frame_ = 0;
		}

		public void Close()
		{
			state_ = STATE_CLOSE;
			frame_ = 0;
		}

		public void Update()
		{
			if (state_ == STATE_NONE || state_ == STATE_SHOW) return;
			if (++frame_ < SLIDE_FRAME) return;
			state_ = state_ == STATE_OPEN ? STATE_SHOW : STATE_NONE;
			frame_ = 0;
		}

		/// <summary>The customer's face and name, and the coordinate they wish for.</summary>
		public void Draw(Graphics g, int x, int y, int frame)
		{
			chara_.DrawHead(g, x + 12, y + 4, 2, false);
			g.SetColor(main.AppData.COLOR_TEXT_BLACK);
			Coordinate c = chara_.request_ != null ? chara_.request_.coordinate_ : null;
			g.DrawString(chara_.GetFullName() + (c != null ? " " + c.name_ : ""), x + 28, y + 6, 1);
		}
	}
}
