using bririlin.unity.ui;

namespace form {
	/// <summary>The title: the game's name and its two choices, new game and continue.</summary>
	public class TitleForm : MyFormBase {
		public const string TITLE = "お店経営シミュレーション";
		public static readonly string[] CHOICES = { "はじめから", "つづきから" };
		private const int CHOICE_Y = 200, CHOICE_H = 30;

		public int select_;

		public override bool Init() {
			base.Init();
			select_ = 0;
			return true;
		}

		public override bool Update() {
			if (canvas_.CheckKeyRepeat(1 << Canvas.KEY_UP | 1 << Canvas.KEY_DOWN)) {
				select_ = 1 - select_;
			}
			if (canvas_.touch_ && canvas_.touchY_ >= CHOICE_Y && canvas_.touchY_ < CHOICE_Y + CHOICES.Length * CHOICE_H) {
				select_ = (canvas_.touchY_ - CHOICE_Y) / CHOICE_H;
			}
			return true;
		}

		public override void Draw(Graphics g) {
			g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
			g.DrawString(TITLE, 120, 100, 2);
			for (int i = 0; i < CHOICES.Length; i++) {
				g.DrawString((i == select_ ? "▶ " : "") + CHOICES[i], 120, CHOICE_Y + i * CHOICE_H, 2);
			}
		}
	}
}
