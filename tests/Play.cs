using bririlin.unity.form;
using form;
using main;
using UnityEngine;

namespace tests
{
	/// <summary>Drives the game as the host does: a new game on the main screen, frames and keys.</summary>
	static class Play
	{
		public static GameMain Start()
		{
			Application.persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "play-" + System.Guid.NewGuid());
			var game = new GameMain();
			game.Start();
			game.Update();
			AppData.GetInstance().NewGame(0, "Blue");
			FormManager.GetInstance().ChangeCurrentForm(new GameForm(), false);
			return game;
		}

		public static AppData Data => AppData.GetInstance();
		public static GameForm Main => AppData.GetInstance().frmGame_;

		/// <summary>A new game past its opening talks.</summary>
		public static GameMain Begin()
		{
			var game = Start();
			Frames(game, 10);
			return game;
		}

		/// <summary>The type of the SubForm on top, -1 when another form is.</summary>
		public static int TopType => (FormManager.GetInstance().GetTopForm() as SubForm)?.type_ ?? -1;

		public static void Keys(GameMain game, params KeyCode[] keys)
		{
			foreach (KeyCode k in keys) Press(game, k);
		}

		public static void Press(GameMain game, KeyCode key)
		{
			Input.SetKey(key, true);
			game.Update();
			Input.SetKey(key, false);
			game.Update();
		}

		/// <summary>Runs frames, closing any talk (SELECT), dialog or notice that opens on the way (back, else SELECT).</summary>
		public static void Frames(GameMain game, int n)
		{
			for (int i = 0; i < n; i++)
			{
				var top = FormManager.GetInstance().GetTopForm();
				if (top is SubForm)
				{
					KeyCode first = TopType == 0 ? KeyCode.Return : KeyCode.F2;
					Press(game, first);
					if (FormManager.GetInstance().GetTopForm() == top) Press(game, first == KeyCode.Return ? KeyCode.F2 : KeyCode.Return);
				}
				else game.Update();
			}
		}

		/// <summary>Runs until the clock reads the given second of the day.</summary>
		public static void Until(GameMain game, int time)
		{
			for (int i = 0; i < 20000 && Data.save_.ints[7] < time; i++) Frames(game, 1);
		}
	}
}
