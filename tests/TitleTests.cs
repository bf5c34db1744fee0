using System.Linq;
using bririlin.unity.form;
using bririlin.unity.ui;
using UnityEngine;
using Xunit;

namespace tests
{
	public class TitleTests
	{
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
	}
}
