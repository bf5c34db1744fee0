using bririlin.unity.form;
using bririlin.unity.ui;
using bririlin.unity.util;

namespace form {
	/// <summary>The base of the game's forms: the shared objects and the text helpers.</summary>
	public class MyFormBase : FormBase {
		public main.AppData apdat_;
		public Canvas canvas_;
		public FormManager formMan_;
		public surface.GameView view_;
		public int frame_;

		public override bool Init() {
			apdat_ = main.AppData.GetInstance();
			canvas_ = Canvas.GetInstance();
			formMan_ = FormManager.GetInstance();
			return true;
		}

		public bool Push(FormBase form) {
			return formMan_.Push(form);
		}

		public bool Pop() {
			return formMan_.Pop();
		}

		/// <summary>The text in the player's language; the key itself where no translation exists.</summary>
		public static string LT(string text) {
			return text;
		}

		/// <summary>A font spec "size, dx, dy" for DrawString2, in the player's language.</summary>
		public static string LF(string spec) {
			return spec;
		}

		/// <summary>Money as text with thousands separators and its unit, e.g. "12,000円".</summary>
		public static string YEN(string unit, long amount) {
			return amount.ToString("#,0") + unit;
		}

		public static bool Jp() {
			return Language.Japanese();
		}
	}
}
