/*
 * Drives the game through simulated key presses and frame updates, then checks the form stack, the
 * menus, dialogs, talks, save and settings screens, the shop events and the edition's ending. Each
 * test starts from Begin and steers with the Play helpers Press, Keys and Frames. It then inspects
 * the top form through Top and TopType, the records the canvas graphics drew, or console output
 * captured by Output. Several tests write straight into Data's save arrays to reach a state
 * quickly instead of playing up to it.
 */
using System.IO;
using System.Linq;
using bririlin.unity.form;
using bririlin.unity.ui;
using form;
using game;
using main;
using UnityEngine;
using Xunit;
using static tests.Play;

namespace tests
{
	public class SubFormTests
	{
		/// <summary>
		/// Read anew on every access, so after each press it gives whatever form is then on top of
		/// the FormManager stack.
		/// </summary>
		static FormBase Top => FormManager.GetInstance().GetTopForm();

		/// <summary>The main menu's last row, the system menu, opened.</summary>
		static void OpenSystemMenu(GameMain game)
		{
			// Five DownArrow presses from the first row land on the last one; the assertion makes
			// a shifted menu fail here rather than deep inside a later test.
			Keys(game, KeyCode.F1, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Return);
			Assert.Equal(4, TopType);
		}

		static void UpdateUntilSubForm(GameMain game)
		{
			// Each update advances one frame; the loop stops as soon as a SubForm is on top, and
			// after 5000 frames it gives up silently, leaving the caller's next assertion to fail.
			for (int i = 0; i < 5000 && !(Top is SubForm); i++) game.Update();
		}

		static string Output(System.Action act)
		{
			// The previous writer is restored in finally so a throwing action does not leave later
			// output going into this StringWriter; the returned text holds only what was written
			// while act ran.
			var old = System.Console.Out;
			var w = new StringWriter();
			System.Console.SetOut(w);
			try { act(); } finally { System.Console.SetOut(old); }
			return w.ToString();
		}

		[Fact]
		public void TheMainMenuOpensASubmenuAndACancelClosesTheWholeChain()
		{
			var game = Begin();
			Press(game, KeyCode.F1);
			Assert.Equal(3, TopType);
			// Return on the first row opens the cloth submenu; F2 then has to pop both it and the
			// main menu, so the game form is back on top.
			Press(game, KeyCode.Return);
			Assert.Equal(SubForm.TYPE_CLOTH_MENU, TopType);
			Press(game, KeyCode.F2);
			Assert.Same(Main, Top);
		}

		[Fact]
		public void TheMenusMarkWhatIsNew()
		{
			var game = Begin();
			// Marking item 0 visible, new and owned should flag the shop row of the main menu and
			// the shop submenu, and the menu draws seb[120] for the mark.
			Data.items_[0].visible_ = Data.items_[0].new_ = true;
			Data.items_[0].count_ = 1;
			Press(game, KeyCode.F1);
			Assert.True(Main.menu_.menuNewShop_);
			Assert.Contains(Canvas.GetInstance().GetGraphics().drawn_, d => d.seb_ == Data.resCom_.seb[120]);
			Keys(game, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Return);
			Assert.Equal(SubForm.TYPE_SHOP_MENU, TopType);
			Assert.True(((SubForm)Top).menuNewShopItem_);
		}

		[Fact]
		public void TheSiteSoftKeyOfTheMenuOpensTheSite()
		{
			var game = Begin();
			Press(game, KeyCode.F1);
			// The second F1 is the menu's site soft key: it leaves the menu open, and its only
			// trace is the OpenURL line in console output.
			Assert.Contains("OpenURL", Output(() => Press(game, KeyCode.F1)));
			Assert.Equal(3, TopType);
		}

		[Fact]
		public void TheTalkWindowTypesThenPagesItsTexts()
		{
			var game = Begin();
			// The four br-separated lines are split into pages of at most three lines, giving
			// "1\n2\n3" and "4".
			SubForm talk = SubForm.MakeTalkForm(0, "1<br>2<br>3<br>4");
			FormManager.GetInstance().Push(talk);
			Assert.Equal(new[] { "1\n2\n3", "4" }, talk.textAry_);
			// The first Return leaves textIdx_ at 0, the second moves to page 1, and the third
			// closes the talk.
			Press(game, KeyCode.Return);
			Assert.Equal(0, talk.textIdx_);
			Press(game, KeyCode.Return);
			Assert.Equal(1, talk.textIdx_);
			// A one-letter page is typed out within a frame.
			Press(game, KeyCode.Return);
			Assert.Same(Main, Top);
		}

		[Fact]
		public void AYesNoDialogReturnsItsChoiceAndQuitYesClosesEveryForm()
		{
			var game = Begin();
			OpenSystemMenu(game);
			// Four more downs from the system menu's first row choose the quit row, which opens a
			// type 1 dialog; Return on its default answer stores result_ 1 and goes back to the
			// system menu.
			Keys(game, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Return);
			var dialog = (SubForm)Top;
			Assert.Equal(1, dialog.type_);
			Press(game, KeyCode.Return);
			Assert.Equal(1, dialog.result_);
			Assert.Equal(4, TopType);
			// Opening the dialog again and moving left before Return picks the other answer, which
			// empties the form stack.
			Keys(game, KeyCode.Return, KeyCode.LeftArrow, KeyCode.Return);
			Assert.Equal(0, FormManager.GetInstance().GetFormsNum());
		}

		[Fact]
		public void TheHighScoreOfTheLiteEditionIsATalk()
		{
			var game = Begin();
			OpenSystemMenu(game);
			Keys(game, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Return);
			Assert.Equal(0, TopType);
			// The talk text is checked for a fixed marker rather than compared whole.
			Assert.Contains("正式版", ((SubForm)Top).textAry_[0]);
		}

		[Fact]
		public void TheSaveScreenSavesTheGameThatContinueLoadsBack()
		{
			var game = Begin();
			// A known value is planted in lngs[0] so the reload below can prove the save wrote the
			// live data.
			Data.save_.lngs[0] = 4321;
			Press(game, KeyCode.F2);
			var save = (SubForm)Top;
			Assert.Equal(7, save.type_);
			Press(game, KeyCode.Return);
			Assert.Equal("ゲームセーブ完了", save.text_);
			Press(game, KeyCode.Return);
			Assert.Same(Main, Top);
			// A separate AppData reads slot 0 back from storage, so the checks do not see the
			// in-memory save_.
			var back = new AppData();
			back.LoadGame(0, false);
			Assert.Equal("Blue", back.save_.strs[0]);
			Assert.Equal(4321, back.save_.lngs[0]);
		}

		[Fact]
		public void ASettingSurvivesARestartAndTheCurrencyShowsDollars()
		{
			var game = Begin();
			OpenSystemMenu(game);
			Keys(game, KeyCode.DownArrow, KeyCode.Return);
			Assert.Equal(5, TopType);
			// After these moves sysSave_.ints[17] is 1, and YEN shows the amount 1,000,000 as
			// $10,000, a factor of 100.
			Keys(game, KeyCode.DownArrow, KeyCode.RightArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.RightArrow);
			Assert.Equal(1, Data.sysSave_.ints[17]);
			Assert.Equal("$10,000", MyFormBase.YEN("円", 1000000));
			Press(game, KeyCode.F2);
			Assert.Same(Main, Top);
			// A fresh GameMain reloads the system save, so ints[17] still being 1 shows the
			// setting was stored; PlaySe's console line must carry volume 0.8.
			new GameMain().Start();
			Assert.Equal(1, Data.sysSave_.ints[17]);
			Assert.Contains("volume 0.8", Output(() => Data.PlaySe(0)));
			surface.GameView.SetValue(17, 0);
			surface.GameView.SetValue(19, 3);
		}

		[Fact]
		public void TheSpeedRowIsLockedUntilTheClearThenRunsTwoStepsAFrame()
		{
			var game = Begin();
			OpenSystemMenu(game);
			// Left on the speed row before a clear only draws the lock message and leaves
			// save_.ints[2] at 0.
			Keys(game, KeyCode.DownArrow, KeyCode.Return, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.LeftArrow);
			Assert.Contains(Canvas.GetInstance().GetGraphics().drawn_, d => d.text_ == "ｹﾞｰﾑをｸﾘｱすると変更できます");
			Assert.Equal(0, Data.save_.ints[2]);
			// Setting sysSave_.ints[12] unlocks the row; after one Left and F2 back to the game, a
			// single Update advances save_.ints[7] by 60.
			Data.sysSave_.ints[12] = 1;
			Keys(game, KeyCode.LeftArrow, KeyCode.F2);
			int time = Data.save_.ints[7];
			game.Update();
			Assert.Equal(60, Data.save_.ints[7] - time);
			surface.GameView.SetValue(16, 0);
		}

		[Fact]
		public void TheManualsCreditsPageWalksShoppersBeforeAnyCustomerCame()
		{
			var game = Begin();
			OpenSystemMenu(game);
			// Left from the manual's first page wraps to the last one, index manualTexts_.Length -
			// 1.
			Keys(game, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Return, KeyCode.LeftArrow);
			var manual = (SubForm)Top;
			Assert.Equal(Data.manualTexts_.Length - 1, manual.page_);
			// Sixty frames let the page spawn its walkers, and each one needs a chara_ although no
			// customer has come yet.
			for (int i = 0; i < 60; i++) game.Update();
			for (int i = 0; i < manual.humans_.Size(); i++) Assert.NotNull(((Human)manual.humans_.ElementAt(i)).chara_);
			Assert.Contains(Canvas.GetInstance().GetGraphics().drawn_, d => d.text_ != null && d.text_.EndsWith(" Lite"));
		}

		[Fact]
		public void TheShopsEventsShowTheirPicturesAndTheNews()
		{
			var game = Begin();
			// Frame updates alone bring a type 17 form with event id 2, and twenty frames later it
			// has closed by itself.
			UpdateUntilSubForm(game);
			Assert.Equal(17, TopType);
			Assert.Equal(new[] { 2 }, ((SubForm)Top).eventIds_);
			Frames(game, 20);
			Assert.Same(Main, Top);
			// With save_.ints[6] at 2 the next wait brings a type 18 form instead, which needs two
			// Returns to close.
			Data.save_.ints[6] = 2;
			UpdateUntilSubForm(game);
			Assert.Equal(18, TopType);
			Keys(game, KeyCode.Return, KeyCode.Return);
			Assert.Same(Main, Top);
		}

		[Fact]
		public void TheNewsShowsAPageForEachOfItsItems()
		{
			var game = Begin();
			Data.save_.ints[6] = 2;
			UpdateUntilSubForm(game);
			// Shown runs 40 frames so the page can draw, then joins every drawn text; null texts
			// of non-string records join as empty strings.
			string Shown() { for (int i = 0; i < 40; i++) game.Update(); return string.Join("\n", Canvas.GetInstance().GetGraphics().drawn_.Select(d => d.text_)); }
			string first = Shown();
			Press(game, KeyCode.Return);
			string second = Shown();
			Assert.Contains("ニュース 1/2", first);
			Assert.Contains("オープン", first);
			Assert.Contains("ニュース 2/2", second);
			Assert.DoesNotContain("オープン", second);
		}

		[Fact]
		public void AnIntroEventFiredTwiceRunsOnce()
		{
			var game = Begin();
			// Information, then trophies: the first time with the talk that introduces them.
			Keys(game, KeyCode.F1, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Return, KeyCode.DownArrow, KeyCode.Return);
			Assert.Equal(0, TopType);
			Keys(game, KeyCode.Return, KeyCode.Return);
			Assert.Equal(SubForm.TYPE_TROPHY_LIST, TopType);
			// The main menu keeps its row.
			Keys(game, KeyCode.F2, KeyCode.F1, KeyCode.Return, KeyCode.DownArrow, KeyCode.Return);
			Assert.Equal(SubForm.TYPE_TROPHY_LIST, TopType);
		}

		[Fact]
		public void TheLiteEditionEndsWithFourTalksThenTheStorePageAndNoForm()
		{
			var game = Begin();
			// These save values put ints[7] at 82,740, 60 below 23 * 3600, so waiting brings five
			// forms at once; twelve frames run them out, call OpenURL and leave no form.
			Data.save_.ints[4] = 1;
			Data.save_.ints[5] = 2;
			Data.save_.ints[7] = 23 * 3600 - 60;
			UpdateUntilSubForm(game);
			Assert.Equal(5, FormManager.GetInstance().GetFormsNum());
			string output = Output(() => Frames(game, 12));
			Assert.Contains("OpenURL", output);
			Assert.Equal(0, FormManager.GetInstance().GetFormsNum());
		}
	}
}
