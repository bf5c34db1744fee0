using bririlin.unity.form;
using bririlin.unity.ui;
using bririlin.unity.util;

namespace form {
	/// <summary>The base of the game's forms: the shared objects and the text helpers.</summary>
	public class MyFormBase : FormBase {
		public main.AppData apdat_;
		public Canvas canvas_;
		public FormManager formMan_;
		public surface.GameView view_ = surface.GameView.GetInstance();
		public int frame_;

		/// <summary>Progress markers (function, step) of the drawing and updating, for the crash log.</summary>
		public static int errFunc_, errLine_;

		public override bool Init() {
			apdat_ = main.AppData.GetInstance();
			canvas_ = Canvas.GetInstance();
			formMan_ = FormManager.GetInstance();
			// A page view for each screen that opens: its class, a SubForm's with its type.
			analytics.AnalyticsTracker.TrackPageView(false, this is SubForm s ? new string[] { "SubForm", "" + s.type_ } : new string[] { GetType().Name });
			return true;
		}

		public bool Push(FormBase form) {
			return formMan_.Push(form);
		}

		/// <summary>Closes this form, wherever it stands in the stack.</summary>
		public bool Pop() {
			formMan_.RemoveForm(this);
			return true;
		}

		public int GetGameWidth() {
			return view_.GetGameWidth();
		}

		public int GetGameHeight() {
			return view_.GetGameHeight();
		}

		/// <summary>The touch value bound to key (a setting a slider or Tv area sets), or def.</summary>
		public int GetTouchValue(int key, int def) {
			return surface.GameView.GetValue(key, def);
		}

		public void SetTouchValue(int key, int value) {
			surface.GameView.SetValue(key, value);
		}

		/// <summary>A touch area value that sets the touch value bound to key to value.</summary>
		public static int Tv(int key, int value) {
			return surface.GameView.Tv(key, value);
		}

		/// <summary>The template with &lt;0&gt;, &lt;1&gt; ... filled from the tab-separated args.</summary>
		public static string Replace(string template, string args) {
			return StringUtil.Replace(template, args);
		}

		/// <summary>The text in the player's language; the key itself where no translation exists.</summary>
		public static string LT(string text) {
			return text;
		}

		/// <summary>A font spec "size, dx, dy" for DrawString2, in the player's language.</summary>
		public static string LF(string spec) {
			return spec;
		}

		/// <summary>Money as text with thousands separators and its unit, e.g. "12,000円"; in dollars ("$120", 100 to 1) by the currency setting.</summary>
		public static string YEN(string unit, long amount) {
			if (main.AppData.GetInstance().sysSave_.ints[17] == 1) return (amount / 100).ToString("$#,0;-$#,0");
			return amount.ToString("#,0") + unit;
		}

		public static bool Jp() {
			return Language.Japanese();
		}
	}
}
