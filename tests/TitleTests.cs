/*
 * Checks the title screen by driving a GameMain and reading back the strings the canvas drew. One
 * test moves the choice with DownArrow; the other refuses a banned name, creates the save from a
 * second name, saves, restarts and continues from the listed slot.
 */
using System.Linq;
using bririlin.unity.form;
using bririlin.unity.ui;
using UnityEngine;
using Xunit;

namespace tests
{
	public class TitleTests
	{
		/// <summary>
		/// Only records of kind string are kept, so the checks match whole drawn lines.
		/// </summary>
		static string[] Strings() =>
			Canvas.GetInstance().GetGraphics().drawn_.Where(d => d.kind_ == "string").Select(d => d.text_).ToArray();

		[Fact]
		public void StartShowsTheTitleAndDownMovesTheChoice()
		{
			var game = new main.GameMain();
			game.Start();
			game.Update();
			Assert.Contains(form.TitleForm.TITLE, Strings());
			Assert.Contains("▶ はじめから", Strings());
			Input.SetKey(KeyCode.DownArrow, true);
			game.Update();
			Input.SetKey(KeyCode.DownArrow, false);
			Assert.Contains("▶ つづきから", Strings());
			Assert.IsType<form.TitleForm>(FormManager.GetInstance().GetTopForm());
		}

		/// <summary>
		/// The key is held for one update and released for the next, so two frames pass per press.
		/// </summary>
		static void Press(main.GameMain game, KeyCode key)
		{
			Input.SetKey(key, true);
			game.Update();
			Input.SetKey(key, false);
			game.Update();
		}

		[Fact]
		public void NewGameRefusesABannedNameAndContinueListsTheSavedSlot()
		{
			// A fresh temp directory keeps the save written here apart from other runs.
			string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "title-" + System.Guid.NewGuid());
			UnityEngine.Application.persistentDataPath = dir;
			var game = new main.GameMain();
			game.Start();
			game.Update();
			Press(game, KeyCode.Return);
			// The typed name is read on the next update; the banned one leaves save_ null, so no
			// game has begun.
			TouchScreenKeyboard.Type("shit");
			game.Update();
			Assert.Contains(form.TitleForm.BANNED, Strings());
			Assert.Null(main.AppData.GetInstance().save_);
			Press(game, KeyCode.Return);
			TouchScreenKeyboard.Type("Blue");
			game.Update();
			Assert.Equal("Blue", main.AppData.GetInstance().save_.strs[0]);
			Assert.IsType<form.GameForm>(FormManager.GetInstance().GetTopForm());
			main.AppData.GetInstance().SaveGame();

			// A new GameMain reads the slot back from the same directory, and its row lists the
			// name with the starting date and money.
			game = new main.GameMain();
			game.Start();
			game.Update();
			Press(game, KeyCode.DownArrow);
			Press(game, KeyCode.Return);
			Assert.Contains("▶ Blue 1年目 1月1日 1,000,000円", Strings());
			Press(game, KeyCode.Return);
			Assert.Equal("Blue", main.AppData.GetInstance().save_.strs[0]);
			Assert.IsType<form.GameForm>(FormManager.GetInstance().GetTopForm());
		}
	}
}
