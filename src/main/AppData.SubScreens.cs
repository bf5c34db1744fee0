using bririlin.unity.form;
using bririlin.unity.ui;
using data;
using form;
using game;

namespace main
{
	/// <summary>The sub screens' share of AppData: windows and boxes, ranks and gauges, shop counts, money, sounds and the form stack.</summary>
	public partial class AppData
	{
		public const int COLOR_TALK_DIALOG_TEXT = 0x1E1E1E, COLOR_TALK_DIALOG_NAME = 0x0040C0, COLOR_TEXT_LIGHT_ORANGE = 0xFFC880;
		private const int COLOR_WINDOW_FRAME = 0x6E5A46, COLOR_WINDOW_FILL = 0xF3EBDE, COLOR_BOX_FRAME = 0xCEC7BF, COLOR_BOX_FILL = 0xFFFFFF;
		/// <summary>Windows are centred on (120, WINDOW_CENTER_Y), in the view under the top bar.</summary>
		private const int WINDOW_CENTER_Y = 127;

		/// <summary>Talk events of a dismissed clerk (a0 the clerk); one is picked at random.</summary>
		public static readonly int[] EVENT_TALK_DISMISSALE = { 87, 88, 89 };

		/// <summary>Grades of the rank badges (resCom_ sheet 109, frame 0 the lowest), and the values that reach the top grade.</summary>
		private const int RANK_GRADE_NUM = 6, RANK_GRADE_PRICE_MAX = 15000, RANK_GRADE_PRIMECOST_MAX = 4000;
		/// <summary>By prime cost rank, cheapest first.</summary>
		public static readonly string[] RANK_GRADE_PRIMECOST_TEXT = { "激安", "安い", "やや安い", "やや高い", "高い", "激高" };
		/// <summary>Width in pixels of a full gauge of a clerk's stat.</summary>
		private const int CLERK_GAUGE_WIDTH = 48;

		/// <summary>resCom_ sheets of the item icons (frame: item id) and of the balloons (frame: balloon id).</summary>
		private const int SEB_ITEM_ICON = 106, SEB_FUKIDASHI = 128;

		/// <summary>The how-to-play pages (res/manual.tsv); the last is the credits scene.</summary>
		public string[] manualTexts_ = Load("manual", r => r[1].Replace("\\n", "\n"));

		private UnityEngine.AudioSource se_ = new UnityEngine.AudioSource();

		/// <summary>A random number from 0 to n - 1.</summary>
		public static int Random(int n)
		{
			return RandomInt(n);
		}

		public static long ClampMax(long v, long max)
		{
			return v > max ? max : v;
		}

		/// <summary>The number with a comma between thousands, e.g. "12,345".</summary>
		public static string CommaSeparate(long v)
		{
			return v.ToString("#,0");
		}

		/// <summary>A window w by h, centred, with a title band titleH high.</summary>
		public void DrawWindow(Graphics g, int w, int h, int titleH, string title)
		{
			DrawWindow(g, w, h, titleH, title, 120, Font.DEFAULT_SIZE);
		}

		/// <summary>As DrawWindow, with the title centred at titleX in font size titleSize.</summary>
		public void DrawWindow(Graphics g, int w, int h, int titleH, string title, int titleX, int titleSize)
		{
			int x = 120 - w / 2, y = WINDOW_CENTER_Y - h / 2;
			g.SetColor(COLOR_WINDOW_FRAME);
			g.FillRect(x, y, w, h);
			g.SetColor(COLOR_WINDOW_FILL);
			g.FillRect(x + 2, y + titleH, w - 4, h - titleH - 2);
			Font old = g.GetFont(null), font = g.GetFont(null);
			font.SetSize(titleSize, true);
			g.SetFont(font);
			g.SetColor(COLOR_TEXT_WHITE);
			g.DrawString(title, titleX, y + (titleH - titleSize) / 2, 2);
			g.SetFont(old);
		}

		/// <summary>A framed white box from (x1, y1) to (x2, y2).</summary>
		public void DrawBox(Graphics g, int x1, int y1, int x2, int y2)
		{
			g.SetColor(COLOR_BOX_FRAME);
			g.FillRect(x1, y1, x2 - x1, y2 - y1);
			g.SetColor(COLOR_BOX_FILL);
			g.FillRect(x1 + 1, y1 + 1, x2 - x1 - 2, y2 - y1 - 2);
		}

		/// <summary>A speech balloon (x, y, w, h) whose tail leaves side dir: 0 top, 1 right, 2 bottom, 3 left.</summary>
		public void DrawFukidashiBase(Graphics g, int x, int y, int w, int h, int dir)
		{
			DrawBox(g, x, y, x + w, y + h);
			// The tail narrows in three 2-pixel steps from the middle of the side, the first over the frame.
			for (int i = 0; i < 3; i++)
			{
				int s = 6 - i * 2;
				if (dir == 0) g.FillRect(x + w / 2 - s / 2, y - 1 - i * 2, s, 2);
				else if (dir == 1) g.FillRect(x + w - 1 + i * 2, y + h / 2 - s / 2, 2, s);
				else if (dir == 2) g.FillRect(x + w / 2 - s / 2, y + h - 1 + i * 2, s, 2);
				else g.FillRect(x - 1 - i * 2, y + h / 2 - s / 2, 2, s);
			}
		}

		/// <summary>Balloon id over a person's head at (x, y), mirrored when flip.</summary>
		public void DrawFukidashi(Graphics g, int x, int y, int id, bool flip)
		{
			resCom_.seb[SEB_FUKIDASHI].DrawFrame(g, x, y, resCom_.img, id, flip ? 1 : -1);
		}

		/// <summary>Part index of parts equal parts of from..to with gap pixels between them: {start, end}.</summary>
		public int[] GetEvenlyDivisionArea(int from, int to, int parts, int index, int gap)
		{
			int w = (to - from - gap * (parts - 1)) / parts;
			int start = from + index * (w + gap);
			return new int[] { start, start + w };
		}

		/// <summary>A talent's effect on a stat: n &gt; 0 n plus signs in blue, n &lt; 0 -n minus signs in red, 0 nothing.</summary>
		public void DrawExplainSymbol(Graphics g, int x, int y, int n)
		{
			if (n == 0) return;
			g.SetColor(n > 0 ? COLOR_TEXT_BLUE : COLOR_TEXT_RED);
			g.DrawString(new string(n > 0 ? '+' : '-', System.Math.Abs(n)), x, y, 1);
		}

		public void DrawItemIcon(Graphics g, int x, int y, Item item)
		{
			resCom_.seb[SEB_ITEM_ICON].DrawFrame(g, x, y, resCom_.img, item.id_, -1);
		}

		/// <summary>DrawNumImage in resNum_, with no prefix or suffix, at least digits digits (1 or 2).</summary>
		public void DrawNumImage(Graphics g, long value, int seb, int digits, int x, int y, int space, int align)
		{
			DrawNumImage(g, resNum_, seb, int.MaxValue, value, int.MaxValue, x, y, space, align, digits - 1);
		}

		public void DrawNumCommaImage(Graphics g, ResourceManager res, int seb, int prefix, long value, int suffix, int x, int y, int space, int align, bool comma)
		{
			DrawNumImage(g, res, seb, prefix, value, suffix, x, y, space, align, 0, comma);
		}

		/// <summary>
		/// Draws a frame stretched to w by h (-1: its own size), then scaled by scaleX and scaleY
		/// per mille.
		/// </summary>
		public void DrawSeb(Graphics g, int x, int y, Seb seb, Image[] img, int frame, int scaleX, int scaleY, int w, int h)
		{
			int[] s = seb.GetSprite(frame, 0);
			int dw = w == -1 ? s[4] : w, dh = h == -1 ? s[5] : h;
			g.DrawScaledImage(img[s[1]], x + s[6] * scaleX / 1000, y + s[7] * scaleY / 1000, dw * scaleX / 1000, dh * scaleY / 1000, s[2], s[3], s[4], s[5]);
		}

		/// <summary>A rank 0 to RANK_GRADE_NUM - 1 of value, max reaching the top.</summary>
		private static int GetRank(long value, long max)
		{
			return Clamp((int)(value * RANK_GRADE_NUM / max), 0, RANK_GRADE_NUM - 1);
		}

		/// <summary>The rank badge of a customer's assets (Character.GetAssets, from 1).</summary>
		public int GetAssetRank(int assets)
		{
			return Clamp(assets - 1, 0, RANK_GRADE_NUM - 1);
		}

		public int GetClothPriceRank(int price)
		{
			return GetRank(price, RANK_GRADE_PRICE_MAX);
		}

		/// <summary>The prime cost rank, cheapest 0; see RANK_GRADE_PRIMECOST_TEXT.</summary>
		public int GetClothPrimeCostRank(int cost)
		{
			return GetRank(cost, RANK_GRADE_PRIMECOST_MAX);
		}

		/// <summary>The rank of a popularity or appeal.</summary>
		public int GetClothRank(int value)
		{
			return GetRank(value, RANK_GRADE_PARAMETER_MAX);
		}

		/// <summary>The length of a gauge width long for value of max.</summary>
		public int GetRankGaugeWidth(int value, int max, int width)
		{
			return Clamp((int)((long)value * width / max), 0, width);
		}

		/// <summary>A gauge the longer the lower value is.</summary>
		public int GetRankGaugeWidthRev(int value, int max, int width)
		{
			return GetRankGaugeWidth(max - value, max, width);
		}

		public int GetRankGaugeClerkWidth(int value, int max)
		{
			return GetRankGaugeWidth(value, max, CLERK_GAUGE_WIDTH);
		}

		/// <summary>Pays money, booked as this year's expense of an account (save_.lngs[11 + account], 1 running costs to 6; 5 the salaries).</summary>
		public void SubMoney(int account, long amount)
		{
			save_.lngs[0] -= amount;
			save_.lngs[11 + account] += amount;
		}

		public void SubMedal(int n)
		{
			save_.ints[SAVE_MEDAL] -= n;
		}

		/// <summary>Years of business, from 1.</summary>
		public int GetYearCount()
		{
			return save_.ints[4] + 1;
		}

		/// <summary>The best final score (clear points), kept in the system save.</summary>
		public long GetHighScore()
		{
			return sysSave_.lngs[1];
		}

		public void SetHighScore(long score)
		{
			sysSave_.lngs[1] = score;
		}

		/// <summary>The cheapest floor that costs money to make.</summary>
		public int GetMinimumFloorPrice()
		{
			long min = long.MaxValue;
			foreach (FloorData f in floorData_)
			{
				if (f.price_ > 0 && f.price_ < min) min = f.price_;
			}
			return (int)min;
		}

		/// <summary>The monthly running cost of the fixtures, as CloseMonth pays it.</summary>
		public long GetRunningCostMapChip()
		{
			long cost = 0;
			for (int i = 0; i < allEquipments_.Size(); i++) cost += ((MapChip)allEquipments_.ElementAt(i)).model_.price_;
			return cost;
		}

		/// <summary>The monthly salaries of the clerks still employed.</summary>
		public long GetRunningCostHuman()
		{
			long cost = 0;
			foreach (Human[] floor in clerks_)
			{
				foreach (Human h in floor)
				{
					if (!h.dismissal_) cost += h.chara_.salary_;
				}
			}
			return cost;
		}

		/// <summary>The racks for clothes placed in the shop.</summary>
		public int GetRackCount()
		{
			int n = 0;
			for (int i = 0; i < allEquipments_.Size(); i++)
			{
				if (((MapChip)allEquipments_.ElementAt(i)).model_.buildCategory_ == 0) n++;
			}
			return n;
		}

		/// <summary>The clerks still employed.</summary>
		public int GetClerkCount()
		{
			int n = 0;
			foreach (Human[] floor in clerks_)
			{
				foreach (Human h in floor)
				{
					if (!h.dismissal_) n++;
				}
			}
			return n;
		}

		/// <summary>The average cleanliness of the floors in use.</summary>
		public int GetCleanlinessAverage()
		{
			int sum = 0, n = 0;
			for (int i = 0; i < map_.Length; i++)
			{
				if (!map_[i].enable_) continue;
				sum += cleanliness_[i];
				n++;
			}
			return n > 0 ? sum / n : 0;
		}

		/// <summary>The customers (type 0 characters) met so far.</summary>
		public int GetCustomerCount()
		{
			int n = 0;
			foreach (Character c in characters_)
			{
				if (c.type_ == 0 && c.visible_) n++;
			}
			return n;
		}

		public int GetVisibleJobCount()
		{
			int n = 0;
			foreach (Job j in jobs_)
			{
				if (j.visible_) n++;
			}
			return n;
		}

		public int GetVisibleClothCount()
		{
			int n = 0;
			foreach (Cloth c in clothes_)
			{
				if (c.visible_) n++;
			}
			return n;
		}

		/// <summary>The trophies won.</summary>
		public int GetVisibleTrophyCount()
		{
			int n = 0;
			foreach (Trophy t in trophies_)
			{
				if (t.visible_) n++;
			}
			return n;
		}

		/// <summary>The best profit of the months kept (monthlySales_).</summary>
		public long GetBestMonthlySales()
		{
			long best = 0;
			foreach (long v in monthlySales_)
			{
				if (v > best) best = v;
			}
			return best;
		}

		/// <summary>The clothes of a maker sold this year, the count its yearly bonus is paid on.</summary>
		public int GetMakerYearlySalesCount(Maker maker)
		{
			return maker.yearSalesCount_;
		}

		/// <summary>Shows a popup with text for frames steps.</summary>
		public void AddPopup(string text, int frames)
		{
			AddPopup(new Popup { text_ = text, chara_ = -1, frameEnd_ = frames });
		}

		public void PlaySe(int no)
		{
			PlayOnce("se" + no);
		}

		/// <summary>A short tune played once, over the music.</summary>
		public void PlayJingle(int no)
		{
			PlayOnce("jingle" + no);
		}

		private void PlayOnce(string clip)
		{
			se_.volume = sysSave_.ints[19] / 5f;
			se_.clip = clip;
			se_.loop = false;
			se_.Play();
		}

		/// <summary>Whether form is the one taking the input.</summary>
		public bool IsTopForm(SubForm form)
		{
			return FormManager.GetInstance().GetTopForm() == form;
		}

		/// <summary>Queues a notice to show after the talk windows of the events run before it.</summary>
		public void AddEventForm(SubForm form)
		{
			eventForms_.AddElement(form);
		}

		/// <summary>Closes every menu of the stack; the screen a menu opened stays. Returns true.</summary>
		public bool RemoveAllMenuForms()
		{
			FormManager formMan = FormManager.GetInstance();
			for (int i = formMan.GetFormsNum() - 1; i >= 0; i--)
			{
				SubForm form = formMan.GetForm(i) as SubForm;
				if (form != null && form.IsMenu()) formMan.RemoveForm(form);
			}
			return true;
		}
	}
}
