using bririlin.unity.form;
using bririlin.unity.ui;
using bririlin.unity.util;
using data;
using form;
using game;
using java.util;

namespace main
{
	/// <summary>The main screen's share of AppData: drawing helpers, popups, shop statistics, soft keys and the event scripts.</summary>
	public partial class AppData
	{
		public const int COLOR_TEXT_BLACK = 0x000000, COLOR_TEXT_WHITE = 0xFFFFFF, COLOR_TEXT_GRAY = 0x808080;
		public const int COLOR_TEXT_BLUE = 0x0040C0, COLOR_TEXT_RED = 0xE00000, COLOR_TEXT_ORANGE = 0xFF8000;
		public const int COLOR_SELECT_FILL = 0xFFE696;
		private const int COLOR_POPUP_FILL = 0x202040;

		public const string SITE_URL = "https://example.com/";

		/// <summary>By weather (0 fine .. 3 rain, 4 snow); the economy shares the colours.</summary>
		public static readonly string[] WEATHER_TEXT = { "快晴", "晴れ", "くもり", "雨", "雪" };
		public static readonly int[] WEATHER_TEXT_COLOR = { 0xE04000, 0xFF8000, 0x606060, 0x2040C0, 0x40A0E0 };
		/// <summary>By economy: 0 bad, 1 normal, 2 good.</summary>
		public static readonly string[] ECONOMY_TEXT = { "不景気", "ふつう", "好景気" };

		/// <summary>Soft key labels; a form shows them by index and IsPushSoftLabel(index) tells a press.</summary>
		public static readonly string[] softLabels_ = { "", "決定", "閉じる", "戻る", "はい", "いいえ", "次へ", "セーブ", "メニュー", "終了", "設定", "サイト", "撤去", "切替", "次の階", "詳細", "選択", "設備", "商品" };

		/// <summary>save_.ints index of the medals, the shop's rating.</summary>
		public const int SAVE_MEDAL = 150;
		public const int TOPIC_MAX = 100;
		/// <summary>Steps a popup shows, and those it takes to fade in or out.</summary>
		public const int POPUP_FRAME = 80, POPUP_FADE = 6;
		private const int POPUP_HEIGHT = 22;

		public partial class Popup
		{
			/// <summary>The frame of icon_ (a resCom_ sheet) to show, int.MaxValue none.</summary>
			public int iconFrame_ = int.MaxValue;
		}

		private static readonly string[] POPUP_FIX_TEXT = { "設置する場所を選んでください", null, null, null, null, null, null, null, "増築工事を始めました", null, "棚に並べる商品がありません", null, null, null, "入れ替える場所を選んでください", "アイテムを使う設備を選んでください" };

		/// <summary>Popups with fixed texts: guides of the cursor modes and notices.</summary>
		public Popup[] popupFix_ = System.Array.ConvertAll(POPUP_FIX_TEXT, t => new Popup { text_ = t, chara_ = -1, frameEnd_ = POPUP_FRAME });
		/// <summary>What lies under the build cursor; value_ int.MaxValue: nothing.</summary>
		public Popup popupBuildInfo_ = new Popup { chara_ = -1, value_ = int.MaxValue };

		/// <summary>Digits (frames 0-9, 10 a comma, 11 minus) and number signs.</summary>
		public ResourceManager resNum_ = new ResourceManager(48, 4);

		public GameForm frmGame_;

		public MapChip selChip_, changeChip_;
		public Item selItem_;

		/// <summary>Customers in the shop by floor, and in all.</summary>
		public int[] customerCounts_ = new int[FLOOR_NUM];
		public int customerCount_;

		/// <summary>Shop statistics GameForm works out each step.</summary>
		public int casualAverage_, gradeAverage_, dandyAverage_, sexyAverage_, casualMax_, gradeMax_, dandyMax_, sexyMax_;
		public int chipPopularity_, chipPopularityCnt_, clothCount_;
		public int repairMax_, senseMax_, speedMax_, charismaMax_;
		public int[] shopCompatibility_ = new int[Character.CLIENTELE_TEXT.Length];
		public int[][] floorCompatibility_ = System.Array.ConvertAll(new int[FLOOR_NUM], f => new int[Character.CLIENTELE_TEXT.Length]);
		public bool[] clerkSearch_ = new bool[FLOOR_NUM];

		/// <summary>Performers on the stages.</summary>
		public Human[][] eventer_ = new Human[0][];

		/// <summary>Talk windows of the events run, shown one at a time in order.</summary>
		private Vector eventForms_ = new Vector();
		private bool eventFormShown_;

		private UnityEngine.AudioSource bgm_ = new UnityEngine.AudioSource();
		private int bgmNo_ = -1;

		public static int Clamp(int v, int min, int max)
		{
			return v < min ? min : v > max ? max : v;
		}

		/// <summary>Seconds of the day.</summary>
		public int GetTime()
		{
			return save_.ints[7];
		}

		/// <summary>This month's weather: 0 fine .. 3 rain, 4 snow.</summary>
		public int GetWeather()
		{
			return weathers_[save_.ints[5]];
		}

		/// <summary>
		/// Draws value in the digits of sheet seb, after the prefix frame and before the suffix frame
		/// (int.MaxValue: none), space pixels apart; align 1 left, 2 centre, 4 right of x. zero 1
		/// shows at least two digits; comma puts a comma between thousands.
		/// </summary>
		public static void DrawNumImage(Graphics g, ResourceManager res, int seb, int prefix, long value, int suffix, int x, int y, int space, int align, int zero = 0, bool comma = false)
		{
			string s = comma ? System.Math.Abs(value).ToString("#,0") : System.Math.Abs(value).ToString();
			if (zero == 1 && s.Length < 2) s = "0" + s;
			if (value < 0) s = "-" + s;
			Vector frames = new Vector();
			if (prefix != int.MaxValue) frames.AddElement(prefix);
			foreach (char c in s) frames.AddElement(c == ',' ? 10 : c == '-' ? 11 : c - '0');
			if (suffix != int.MaxValue) frames.AddElement(suffix);
			Seb sheet = res.seb[seb];
			int w = 0;
			for (int i = 0; i < frames.Size(); i++) w += sheet.GetBoundingRect((int)frames.ElementAt(i))[2] + space;
			if (align == 2) x -= w / 2;
			else if (align == 4) x -= w;
			g.DrawNumber(s, x, y);
			for (int i = 0; i < frames.Size(); i++)
			{
				int f = (int)frames.ElementAt(i);
				sheet.DrawFrame(g, x, y, res.img, f, -1);
				x += sheet.GetBoundingRect(f)[2] + space;
			}
		}

		/// <summary>DrawNumImage of the value frame / frameMax of the way from from to to.</summary>
		public void DrawNumCommaAnimation(Graphics g, ResourceManager res, int seb, int prefix, long from, long to, int suffix, int x, int y, int space, int align, int frame, int frameMax, bool comma = false)
		{
			long v = frameMax <= 0 || frame >= frameMax ? to : from + (to - from) * frame / frameMax;
			DrawNumImage(g, res, seb, prefix, v, suffix, x, y, space, align, 0, comma);
		}

		/// <summary>Draws a frame scaled by scaleX and scaleY per mille.</summary>
		public void DrawSeb(Graphics g, int x, int y, Seb seb, Image[] img, int frame, int scaleX, int scaleY)
		{
			int[] s = seb.GetSprite(frame, 0);
			g.DrawScaledImage(img[s[1]], x + s[6] * scaleX / 1000, y + s[7] * scaleY / 1000, s[4] * scaleX / 1000, s[5] * scaleY / 1000, s[2], s[3], s[4], s[5]);
		}

		public void SetFontSizeToSmall(Graphics g)
		{
			Font font = g.GetFont(null);
			font.SetSize(10, false);
			g.SetFont(font);
		}

		/// <summary>Money in Japanese units, e.g. "1億2345万6789円".</summary>
		public static string GetJPMoney(long money)
		{
			string s = money < 0 ? "-" : "";
			long v = System.Math.Abs(money);
			if (v >= 100000000) s += v / 100000000 + "億";
			if (v % 100000000 >= 10000) s += v % 100000000 / 10000 + "万";
			if (v % 10000 > 0 || v == 0) s += v % 10000;
			return s + "円";
		}

		/// <summary>A popup bar at (x, y): its icon and its text, which may hold colour markup.</summary>
		public void DrawPopup(Graphics g, int x, int y, Popup popup)
		{
			g.SetColor(COLOR_POPUP_FILL);
			g.FillRect(x, y, surface.GameView.GetInstance().GetGameWidth(), POPUP_HEIGHT);
			int tx = x + 4;
			if (popup.iconFrame_ != int.MaxValue)
			{
				resCom_.seb[popup.icon_].DrawFrame(g, tx, y + 3, resCom_.img, popup.iconFrame_, -1);
				tx += 20;
			}
			g.SetColor(COLOR_TEXT_WHITE);
			g.DrawString2(popup.text_, tx, y + 5, 1);
		}

		/// <summary>The waiting popups, the newest lowest, above y h, fading in and out.</summary>
		public void DrawPopupBuffer(Graphics g, int x, int h)
		{
			int n = popupBuffer_.Size();
			for (int i = 0; i < n; i++)
			{
				Popup popup = (Popup)popupBuffer_.ElementAt(i);
				int a = Clamp(System.Math.Min(popup.frame_, popup.frameEnd_ - popup.frame_), 0, POPUP_FADE) * 255 / POPUP_FADE;
				g.SetRenderMode(1, a, 255 - a);
				DrawPopup(g, x, h - POPUP_HEIGHT * (n - i), popup);
			}
			g.SetRenderMode(0, 255, 0);
		}

		public bool ExistPopup(Popup popup)
		{
			return popupBuffer_.IndexOf(popup) >= 0;
		}

		/// <summary>Shows a popup from its first step.</summary>
		public void AddPopup(Popup popup)
		{
			popup.frame_ = 0;
			popupBuffer_.AddElement(popup);
		}

		/// <summary>One step of the popups: each goes at its frameEnd_.</summary>
		public void UpdatePopupBuffer()
		{
			for (int i = popupBuffer_.Size() - 1; i >= 0; i--)
			{
				Popup popup = (Popup)popupBuffer_.ElementAt(i);
				if (++popup.frame_ >= popup.frameEnd_) popupBuffer_.RemoveElementAt(i);
			}
		}

		/// <summary>Tells of the fixture under the build cursor (none: nothing shown).</summary>
		public void UpdateBuildInfoPopup(MapChip chip)
		{
			popupBuildInfo_.value_ = int.MaxValue;
			MapChip top = chip != null && chip.parent_ != null ? chip.parent_ : chip;
			if (top == null || top.model_ == null) return;
			popupBuildInfo_.value_ = top.model_.id_;
			popupBuildInfo_.text_ = top.cloth_ == null ? top.model_.name_ : top.model_.name_ + "  " + top.cloth_.name_ + " 在庫" + top.itemCount_;
		}

		/// <summary>Tells of an empty place under the build cursor: its size.</summary>
		public void UpdatePlaceInfoPopup(MapChip chip)
		{
			MapChip top = chip != null && chip.parent_ != null ? chip.parent_ : chip;
			if (top == null || top.model_ != null) return;
			popupBuildInfo_.value_ = -1;
			popupBuildInfo_.text_ = "空きスペース " + top.cellWidth_ + "x" + top.cellHeight_;
		}

		/// <summary>The registers (models 36, 37) of each floor.</summary>
		public Vector[] counters_
		{
			get
			{
				Vector[] counters = new Vector[FLOOR_NUM];
				for (int i = 0; i < FLOOR_NUM; i++) counters[i] = new Vector();
				for (int i = 0; i < allEquipments_.Size(); i++)
				{
					MapChip chip = (MapChip)allEquipments_.ElementAt(i);
					if (chip.model_.id_ == 36 || chip.model_.id_ == 37) counters[chip.map_.floor_].AddElement(chip);
				}
				return counters;
			}
		}

		/// <summary>The registers in the shop.</summary>
		public int GetCounterCount()
		{
			int n = 0;
			foreach (Vector v in counters_) n += v.Size();
			return n;
		}

		public void SetSelectChip(MapChip chip)
		{
			selChip_ = chip;
		}

		public int GetMedal()
		{
			return save_.ints[SAVE_MEDAL];
		}

		/// <summary>Page of the month-end report, -1 closed.</summary>
		public int GetMonthlySalesPage()
		{
			return save_.ints[19];
		}

		public void UpdateMonthlySalesPage(int page)
		{
			save_.ints[19] = page;
		}

		/// <summary>This month's profit so far; while the month-end report is open, the month it reports.</summary>
		public long GetMonthSales()
		{
			// While the month-end report is open, the month it reports has closed.
			if (GetMonthlySalesPage() != -1) return monthlySales_[monthlySales_.Length - 1];
			return GetOpenMonthProfit();
		}

		/// <summary>The profit of the month not yet closed: the year's income (save_.lngs 6-11) less its expenses (12-17), less the year's months closed before.</summary>
		public long GetOpenMonthProfit()
		{
			long v = 0;
			for (int i = 6; i < 12; i++) v += save_.lngs[i] - save_.lngs[i + 6];
			for (int i = 1; i <= save_.ints[5]; i++) v -= monthlySales_[monthlySales_.Length - i];
			return v;
		}

		/// <summary>How many of the kept months (monthlySales_) beat every month before them.</summary>
		public int GetBestMonthlySalesCount()
		{
			int n = 0;
			long best = 0;
			foreach (long v in monthlySales_)
			{
				if (v > best)
				{
					best = v;
					n++;
				}
			}
			return n;
		}

		/// <summary>The place of last month's profit among the rival shops' sales, int.MaxValue with no profit.</summary>
		public int GetSalesRanking()
		{
			long sales = monthlySales_[monthlySales_.Length - 1];
			if (sales <= 0) return int.MaxValue;
			int rank = 1;
			foreach (RankingData r in rankingData_)
			{
				if (r.sales_ > sales) rank++;
			}
			return rank;
		}

		/// <summary>The shop's topic (word of mouth), 0 to TOPIC_MAX.</summary>
		public void AddTopic(int v)
		{
			save_.ints[SAVE_TOPIC] = Clamp(save_.ints[SAVE_TOPIC] + v, 0, TOPIC_MAX);
		}

		public void SubTopic(int v)
		{
			AddTopic(-v);
		}

		/// <summary>The music for the moment: 1 while the shop is open, else 0.</summary>
		public int GetBGM()
		{
			return openShop_ ? 1 : 0;
		}

		/// <summary>Plays music no, unless it is already playing, at the music volume setting.</summary>
		public void PlayBgm(int no)
		{
			bgm_.volume = sysSave_.ints[18] / 5f;
			if (no == bgmNo_) return;
			bgmNo_ = no;
			bgm_.clip = "bgm" + no;
			bgm_.loop = true;
			bgm_.Play();
		}

		/// <summary>Whether a soft key showing softLabels_[label] on the top form was pressed.</summary>
		public bool IsPushSoftLabel(int label)
		{
			FormBase top = FormManager.GetInstance().GetTopForm();
			Canvas canvas = Canvas.GetInstance();
			return top != null && (canvas.CheckKeyPulse(1 << Canvas.KEY_SOFT1) && top.softLabel_[0] == softLabels_[label] || canvas.CheckKeyPulse(1 << Canvas.KEY_SOFT2) && top.softLabel_[1] == softLabels_[label]);
		}

		/// <summary>IsPushSoftLabel(label), or a key of keyMask pressed.</summary>
		public bool IsPushSoftLabel(int label, int keyMask)
		{
			return IsPushSoftLabel(label) || Canvas.GetInstance().CheckKeyPulse(keyMask);
		}

		private static int IndexOfEvent(int id, EventData[] src)
		{
			for (int i = 0; i < src.Length; i++)
			{
				if (src[i].id_ == id) return i;
			}
			return -1;
		}

		/// <summary>Whether event id has run, in either table.</summary>
		public bool CheckAlreadyEvent(int id)
		{
			int i = IndexOfEvent(id, eventData_);
			if (i >= 0 && eventNum_[i] > 0) return true;
			i = IndexOfEvent(id, eventDataSystem_);
			return i >= 0 && eventNumSystem_[i] > 0;
		}

		/// <summary>Runs event id of eventDataSystem_; see ExecEvent(int, EventData[], string, int[]).</summary>
		public SubForm ExecEvent(int id)
		{
			return ExecEvent(id, eventDataSystem_, null, null);
		}

		public SubForm ExecEvent(int id, string text)
		{
			return ExecEvent(id, eventDataSystem_, text, null);
		}

		public SubForm ExecEvent(int id, string text, int[] args)
		{
			return ExecEvent(id, eventDataSystem_, text, args);
		}

		public SubForm ExecEvent(int id, EventData[] src)
		{
			return ExecEvent(id, src, null, null);
		}

		/// <summary>
		/// Counts event id of src as run and runs its script with the tab-separated text and the int
		/// args. Returns its first talk window (null for none, or no such event), which shows once
		/// the windows queued before it are closed.
		/// </summary>
		private SubForm ExecEvent(int id, EventData[] src, string text, int[] args)
		{
			int i = IndexOfEvent(id, src);
			if (i < 0) return null;
			(src == eventData_ ? eventNum_ : eventNumSystem_)[i]++;
			return ExecuteScript(src[i], true, text, args, 0);
		}

		/// <summary>The event whose script a DelayEvent resumes.</summary>
		public EventData GetDelayScript(int delayId)
		{
			int i = IndexOfEvent(delayId, eventDataSystem_);
			return i >= 0 ? eventDataSystem_[i] : eventData_[IndexOfEvent(delayId, eventData_)];
		}

		/// <summary>An int argument of a command: a number, or aN the N-th of argi.</summary>
		private static int Arg(string word, int[] argi)
		{
			return word[0] == 'a' ? argi[int.Parse(word.Substring(1))] : int.Parse(word);
		}

		/// <summary>
		/// Runs the script of ev from line on; its talk windows are queued when talk. The commands
		/// (one a line, words split by spaces): talk C TEXT, money ACCOUNT N, item I N, medal N,
		/// int I V (save int), show cloth|model|item|maker|request I (with its discovery window or
		/// notice), made I C F (the item-made window), announce TEXT, picture ID,ID.. (event pictures), news TEXT|TEXT.. (a page each),
		/// wait HOUR STEPS (the rest runs later, as a DelayEvent). Returns the first talk window queued.
		/// </summary>
		public SubForm ExecuteScript(EventData ev, bool talk, string args, int[] argi, int line)
		{
			SubForm first = null;
			for (int i = line; i < ev.script_.Length; i++)
			{
				string[] w = ev.script_[i].Split(' ', 3);
				switch (w[0])
				{
				case "talk":
					if (!talk) break;
					string text = w[2].Replace("\\n", "\n");
					SubForm f = SubForm.MakeTalkForm(Arg(w[1], argi), args == null ? text : StringUtil.Replace(text, args));
					eventForms_.AddElement(f);
					if (first == null) first = f;
					break;
				case "money":
					AddMoney(int.Parse(w[1]), long.Parse(w[2]));
					break;
				case "item":
					Item item = items_[Arg(w[1], argi)];
					if (talk && !item.visible_) eventForms_.AddElement(new SubForm(SubForm.TYPE_NEW_ITEM) { item_ = item });
					item.visible_ = true;
					item.CountUp(int.Parse(w[2]));
					break;
				case "medal":
					save_.ints[SAVE_MEDAL] += int.Parse(w[1]);
					break;
				case "int":
					save_.ints[int.Parse(w[1])] = int.Parse(w[2]);
					break;
				case "show":
					int id = Arg(w[2], argi);
					SubForm found = null;
					if (w[1] == "cloth") { clothes_[id].visible_ = true; found = new SubForm(SubForm.TYPE_NEW_CLOTH) { cloth_ = clothes_[id] }; }
					else if (w[1] == "model") { models_[id].build_ = true; found = new SubForm(SubForm.TYPE_NEW_MAPCHIP) { model_ = models_[id] }; }
					else if (w[1] == "maker") { makers_[id].visible_ = true; found = new SubForm(SubForm.TYPE_NEW_CONTRACT) { maker_ = makers_[id] }; }
					else if (w[1] == "item") { items_[id].visible_ = true; found = new SubForm(SubForm.TYPE_NEW_ITEM) { item_ = items_[id] }; }
					else requestData_[id].Appear();
					if (talk && found != null) eventForms_.AddElement(found);
					break;
				case "made":
					string[] m = ev.script_[i].Split(' ');
					if (talk) eventForms_.AddElement(new SubForm(SubForm.TYPE_ITEM_MAKE) { item_ = items_[Arg(m[1], argi)], chara_ = characters_[Arg(m[2], argi)], floor_ = Arg(m[3], argi) });
					break;
				case "announce":
					if (talk) eventForms_.AddElement(new SubForm(SubForm.TYPE_ANNOUNCE) { text_ = w[1].Replace("\\n", "\n") });
					break;
				case "picture":
				case "news":
					if (!talk) break;
					SubForm p = new SubForm(w[0] == "news" ? 18 : 17);
					if (p.type_ == 18)
					{
						p.textAry_ = w[1].Replace("\\n", "\n").Split('|');
						p.pagesNum_ = p.textAry_.Length;
						p.textLay_.SetText(p.textAry_[0]);
					}
					else p.eventIds_ = System.Array.ConvertAll(w[1].Split(','), int.Parse);
					eventForms_.AddElement(p);
					break;
				case "wait":
					delayEvents_.AddElement(new DelayEvent(int.Parse(w[1]), int.Parse(w[2]), save_.ints[16], ev.id_, args, argi, i + 1));
					return first;
				}
			}
			return first;
		}

		/// <summary>Terms of the form NAME OP VALUE (see event.tsv); true when all hold.</summary>
		public bool CheckTermScript(string[] terms)
		{
			foreach (string term in terms)
			{
				int i = term.IndexOfAny(new char[] { '=', '!', '<', '>' });
				int j = i + (term[i + 1] == '=' ? 2 : 1);
				string name = term.Substring(0, i), op = term.Substring(i, j - i);
				long a = name == "year" ? save_.ints[4] : name == "month" ? save_.ints[5] : name == "day" ? save_.ints[6]
					: name == "hour" ? GetTime() / 3600 : name == "money" ? save_.lngs[0] : name == "customer" ? customerCount_
					: name == "open" ? (openShop_ ? 1 : 0) : name == "medal" ? GetMedal() : name == "sales" ? save_.lngs[5]
					: name == "monthsales" ? GetMonthSales() : name == "satisfaction" ? GetSatisfactionAverage()
					: name.StartsWith("int") ? save_.ints[int.Parse(name.Substring(3))] : (CheckAlreadyEvent(int.Parse(name.Substring(5))) ? 1 : 0);
				long b = long.Parse(term.Substring(j));
				if (!(op == "=" ? a == b : op == "!=" ? a != b : op == "<" ? a < b : op == ">" ? a > b : op == "<=" ? a <= b : a >= b)) return false;
			}
			return true;
		}

		/// <summary>Earns each trophy whose terms hold for the first time: marked new, with its year, and a notice.</summary>
		public void CheckTrophy()
		{
			foreach (Trophy t in trophies_)
			{
				if (t.finishYear_ == -1 && CheckTermScript(t.termsScript_))
				{
					t.visible_ = t.new_ = true;
					t.finishYear_ = save_.ints[4];
					AddPopup(StringUtil.Replace(MyFormBase.LT("トロフィー<co=0000FF>「<0>」</co>を獲得しました"), t.name_), 80);
				}
			}
		}

		/// <summary>The average satisfaction of the customers found, 0 while none is.</summary>
		public int GetSatisfactionAverage()
		{
			int n = 0, sum = 0;
			foreach (Character c in characters_)
			{
				if (c.type_ == 0 && c.visible_)
				{
					n++;
					sum += c.satisfaction_;
				}
			}
			return n > 0 ? sum / n : 0;
		}

		/// <summary>Runs, silently, the passive scripts whose terms hold.</summary>
		public void UpdatePassiveScript()
		{
			foreach (EventData ev in eventDataSystem_)
			{
				if (ev.timing_ == EventData.TIMING_PASSIVE && CheckTermScript(ev.termsScript_)) ExecuteScript(ev, false, null, null, 0);
			}
		}

		/// <summary>
		/// Once a frame, before the top form's Update: shows the next queued talk window when the
		/// one before it has closed. A window its caller pushed itself counts as shown.
		/// </summary>
		public void UpdateEventForm()
		{
			FormManager formMan = FormManager.GetInstance();
			while (eventForms_.Size() > 0)
			{
				SubForm form = (SubForm)eventForms_.FirstElement();
				for (int i = 0; i < formMan.GetFormsNum(); i++)
				{
					if (formMan.GetForm(i) == form)
					{
						eventFormShown_ = true;
						return;
					}
				}
				if (!eventFormShown_)
				{
					eventFormShown_ = true;
					formMan.Push(form);
					return;
				}
				eventForms_.RemoveElementAt(0);
				eventFormShown_ = false;
			}
		}
	}
}
