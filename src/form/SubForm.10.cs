using bririlin.unity.ui;
using data;
using game;
using main;

namespace form
{
	public partial class SubForm : MyFormBase
	{
		/// <summary>Screens that hide the main screen's info panels.</summary>
		public const int TypeRule = 100, TypeLegend = 101, TypeFixedContract = 102, TypeFixedContract2 = 103, TypeBankruptcy = 104, TypeTutorial = 105, TypeOfflineReward = 106;

		/// <summary>The kind of screen: 0 talk window, 1 message or choice dialog, others by number.</summary>
		public int type_;
		/// <summary>A tag the opener gives a dialog to know its answer by.</summary>
		public int dialogId_;
		/// <summary>The answer: the button chosen, -1 cancelled.</summary>
		public int result_ = -1;
		public Character chara_;
		public Item item_;
		public MapChip chip_;
		/// <summary>The text of a dialog or talk window, its buttons and the one selected, and the speaker.</summary>
		public string text_;
		public string[] selectButtons_;
		public int select_;
		public int humanCharaIndex_ = -1;

		public SubForm(int type)
		{
			type_ = type;
		}

		/// <summary>A message with an OK button.</summary>
		public static SubForm MakeDialog(string msg)
		{
			return MakeDialog(msg, "OK");
		}

		/// <summary>A message with the tab-separated buttons; result_ is the index of the one chosen.</summary>
		public static SubForm MakeDialog(string msg, string buttons)
		{
			SubForm form = new SubForm(1);
			form.text_ = msg;
			form.selectButtons_ = buttons.Split('\t');
			return form;
		}

		/// <summary>A talk window: character charaId says text.</summary>
		public static SubForm MakeTalkForm(int charaId, string text)
		{
			SubForm form = new SubForm(0);
			form.humanCharaIndex_ = charaId;
			form.text_ = text;
			return form;
		}

		/// <summary>LEFT and RIGHT choose a button; SELECT answers it, a soft key cancels, and the form closes.</summary>
		public override bool Update()
		{
			if (selectButtons_ != null)
			{
				int n = selectButtons_.Length;
				if (canvas_.CheckKeyRepeat(1 << Canvas.KEY_RIGHT)) select_ = (select_ + 1) % n;
				if (canvas_.CheckKeyRepeat(1 << Canvas.KEY_LEFT)) select_ = (select_ + n - 1) % n;
			}
			if (canvas_.CheckKeyPulse(1 << Canvas.KEY_SELECT))
			{
				result_ = select_;
				return Pop();
			}
			if (canvas_.CheckKeyPulse(1 << Canvas.KEY_SOFT1 | 1 << Canvas.KEY_SOFT2))
			{
				result_ = -1;
				return Pop();
			}
			return true;
		}

		/// <summary>The text line by line, then the speaker's name or the buttons; a tap anywhere answers.</summary>
		public override void Draw(Graphics g)
		{
			if (text_ == null)
			{
				return;
			}
			g.SetColor(AppData.COLOR_TEXT_BLACK);
			string[] lines = text_.Split('\n');
			for (int i = 0; i < lines.Length; i++)
			{
				g.DrawString(lines[i], 120, 110 + i * 16, 2);
			}
			if (selectButtons_ != null)
			{
				for (int i = 0; i < selectButtons_.Length; i++)
				{
					g.DrawString(((i == select_) ? "▶" : "") + selectButtons_[i], 120 + (2 * i - (selectButtons_.Length - 1)) * 32, 167, 2);
				}
			}
			else if (humanCharaIndex_ >= 0)
			{
				g.DrawString(apdat_.characters_[humanCharaIndex_].GetFullName(), 120, 178, 2);
			}
			surface.GameView.AddTouch(2);
		}
	}
}
