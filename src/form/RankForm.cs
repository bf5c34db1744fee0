using bririlin.unity.ui;
using main;

namespace form {
	/// <summary>The high scores of the full edition, from the system save: the best final score and the most money held.</summary>
	public class RankForm : MyFormBase {
		private static readonly string[] ROWS = { "総合点", "最高所持金" };

		public override bool Init() {
			base.Init();
			SetSoftLabel(null, AppData.softLabels_[3], null, null);
			return true;
		}

		/// <summary>SELECT or 戻る closes it.</summary>
		public override bool Update() {
			if (apdat_.IsPushSoftLabel(3, 1 << Canvas.KEY_SELECT)) {
				return Pop();
			}
			return true;
		}

		public override void Draw(Graphics g) {
			apdat_.DrawWindow(g, 200, 100, 25, "ハイスコア");
			for (int i = 0; i < ROWS.Length; i++) {
				int y = 112 + i * 26;
				apdat_.DrawBox(g, 30, y - 4, 210, y + 18);
				g.SetColor(AppData.COLOR_TEXT_BLACK);
				g.DrawString(ROWS[i], 36, y, 1);
				g.DrawString(i == 0 ? AppData.CommaSeparate(apdat_.GetHighScore()) + "点" : YEN("円", apdat_.GetMoneyHighScore()), 204, y, 4);
			}
			surface.GameView.AddTouch(2);
		}
	}
}
