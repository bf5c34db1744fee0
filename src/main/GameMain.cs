using bririlin.unity.form;
using bririlin.unity.ui;
using UnityEngine;

namespace main
{
	/// <summary>
	/// The program's start, the class Unity attaches to its scene: Start() builds the game's
	/// objects and shows the title, each Update() runs one frame.
	/// </summary>
	public class GameMain : MonoBehaviour, IApplication
	{
		public const string PACKAGE_NAME = "game.clothshopL";

		private AppData apdat_;
		private Canvas canvas_;
		private FormManager formMan_;
		/// <summary>The orientation setting last applied to the screen (sysSave_.ints[20]; none yet).</summary>
		private int orientation_ = -2;

		public void Start()
		{
			IApplication.current_ = this;
			canvas_ = new Canvas();
			formMan_ = new FormManager();
			apdat_ = new AppData();
			formMan_.Push(apdat_.frmTitle_);
		}

		/// <summary>One frame: input, the top form's Update, the orientation setting, drawing every form, then the tap on the areas they drew.</summary>
		public void Update()
		{
			canvas_.DecideKeyState();
			apdat_.UpdateEventForm();
			FormBase top = formMan_.GetTopForm();
			if (top != null) top.Update();
			if (apdat_.sysSave_.ints[20] != orientation_) Screen.orientation = (orientation_ = apdat_.sysSave_.ints[20]) == -1 ? ScreenOrientation.AutoRotation : ScreenOrientation.Portrait;
			Graphics g = canvas_.GetGraphics();
			g.Clear();
			formMan_.DrawAllForms(g);
			surface.GameView.EndFrame(g);
		}

		public string GetPackageName()
		{
			return PACKAGE_NAME;
		}

		/// <summary>The device's orientation: 0, portrait, the only one here (the screen is set to Portrait for it).</summary>
		public int GetOrientation()
		{
			return 0;
		}
	}
}
