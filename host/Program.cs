// The host plays the engine's part: it creates the start class, calls Start() once and Update()
// once a frame, feeds input through the engine stand-in and prints what the last frame drew.
// Commands, one a line on standard input: frames N · key NAME · hold NAME N · touch X Y ·
// type TEXT · screen · quit. Option: --save DIR (the save folder, default ./save).
using System;
using System.Linq;
using bririlin.unity.form;
using bririlin.unity.ui;
using UnityEngine;

static class Program
{
	static main.GameMain game_;

	static void Frame()
	{
		game_.Update();
	}

	static bool ParseKey(string name, out KeyCode key)
	{
		key = KeyCode.Return;
		switch (name.ToUpperInvariant())
		{
			case "LEFT": key = KeyCode.LeftArrow; return true;
			case "UP": key = KeyCode.UpArrow; return true;
			case "RIGHT": key = KeyCode.RightArrow; return true;
			case "DOWN": key = KeyCode.DownArrow; return true;
			case "SELECT": key = KeyCode.Return; return true;
			case "SOFT1": key = KeyCode.F1; return true;
			case "SOFT2": key = KeyCode.F2; return true;
		}
		if (name.Length == 1 && char.IsDigit(name[0])) { key = KeyCode.Alpha0 + (name[0] - '0'); return true; }
		return false;
	}

	static void Hold(KeyCode key, int frames)
	{
		Input.SetKey(key, true);
		for (int i = 0; i < frames; i++) Frame();
		Input.SetKey(key, false);
		Frame();
	}

	static void Screen()
	{
		Graphics g = Canvas.GetInstance().GetGraphics();
		foreach (var d in g.drawn_.Where(d => d.kind_ == "string" || d.kind_ == "number").OrderBy(d => d.y_).ThenBy(d => d.x_))
			Console.WriteLine($"{(int)d.x_,4} {(int)d.y_,4}  {d.text_}");
		FormBase top = FormManager.GetInstance().GetTopForm();
		if (top != null) Console.WriteLine($"[SOFT1] {top.softLabel_[0]}  [SOFT2] {top.softLabel_[1]}");
	}

	static int Main(string[] args)
	{
		for (int i = 0; i + 1 < args.Length; i++)
			if (args[i] == "--save") UnityEngine.Application.persistentDataPath = args[i + 1];
		game_ = new main.GameMain();
		game_.Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] w = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			string rest = w.Length > 1 ? w[1] : "";
			string[] a = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			KeyCode key;
			switch (w[0])
			{
				case "frames":
					for (int n = int.Parse(a[0]); n > 0; n--) Frame();
					break;
				case "key":
					if (ParseKey(a[0], out key)) Hold(key, 1); else Console.WriteLine("unknown key " + a[0]);
					break;
				case "hold":
					if (ParseKey(a[0], out key)) Hold(key, int.Parse(a[1])); else Console.WriteLine("unknown key " + a[0]);
					break;
				case "touch":
					Input.SetTouch(true, float.Parse(a[0]), UnityEngine.Screen.height - float.Parse(a[1]));
					Frame();
					Input.SetTouch(false, 0, 0);
					Frame();
					break;
				case "type":
					if (!TouchScreenKeyboard.Type(rest)) Console.WriteLine("no keyboard open");
					Frame();
					break;
				case "screen":
					Screen();
					break;
				case "quit":
					return 0;
				default:
					Console.WriteLine("unknown command " + w[0]);
					break;
			}
		}
		return 0;
	}
}
