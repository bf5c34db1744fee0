using bririlin.unity.surface;
using bririlin.unity.ui;
using bririlin.unity.util;
using data;
using game;
using java.util;
using main;
using surface;

namespace form
{
	/// <summary>
	/// The sub screens over GameForm: menus, dialogs, talk windows, settings and every list and
	/// detail screen, each by its type_. This part holds the fields, the tables, the menus and
	/// dialogs, and the entry points that dispatch to the other parts.
	/// </summary>
	public partial class SubForm : MyFormBase
	{
		/// <summary>Screens that hide the main screen's info panels.</summary>
		public const int TypeRule = 100, TypeLegend = 101, TypeFixedContract = 102, TypeFixedContract2 = 103, TypeBankruptcy = 104, TypeTutorial = 105, TypeOfflineReward = 106;

		/// <summary>Screen types (literal types 0-28 have no name); some also serve as save_.ints flags or event ids.</summary>
		public const int TYPE_ITEM_USE = 29, TYPE_BUILD_RACK = 30, TYPE_ENLARGE_SHOP = 31, TYPE_ANNOUNCE = 32, TYPE_NEW_CLOTH = 33,
			TYPE_REQUEST_DETAIL = 34, TYPE_SHOP_INFO = 35, TYPE_MAKER_LIST = 36, TYPE_MAKER_DETAIL = 37, TYPE_MAKER_BONUS = 38,
			TYPE_MAKER_FRIENDSHIP = 39, TYPE_BUILD_CONFIRM = 40, TYPE_FORECAST = 41, TYPE_COORDINATE = 42, TYPE_COORDINATE_CLOTH = 43,
			TYPE_MAKER_RANKING = 44, TYPE_SALES_INFO = 45, TYPE_TROPHY_LIST = 46, TYPE_SALARY_UP = 47, TYPE_CLERK_LIST_ITEM = 48,
			TYPE_CLOTH_ITEM = 49, TYPE_TALENT_LITT_ITEM = 50, TYPE_NEW_MAPCHIP = 51, TYPE_NEW_ITEM = 52, TYPE_SHOP_SETTING = 53,
			TYPE_CLERK_CHANGE = 54, TYPE_CUSTOMER_LIST = 55, TYPE_BUILD_DETAIL = 56, TYPE_CHANGE_JOB = 57, TYPE_CLERK_MENU = 58,
			TYPE_SHOP_MENU = 59, TYPE_CONTRACT_CLOTH = 60, TYPE_REINFORCEMENT_RACK = 61, TYPE_NEW_CONTRACT = 62, TYPE_JOB_LIST = 63,
			TYPE_CLOTH_INFO = 64, TYPE_CLOTH_LIST = 65, TYPE_CLOTH_MENU = 66, TYPE_RANKING_LIST = 67, TYPE_RANKING_RESULT = 68,
			TYPE_REQUEST_CONFIRM = 69, TYPE_LEARN_TALENT = 70, TYPE_RANKING_CONFIRM = 71, TYPE_COORDINATE_CONFIRM = 72,
			TYPE_ITEM_MAKE = 73, TYPE_COMBINATION = 74, TYPE_CHANGE_CLOTH = 75;

		public const string BUTTONSTR_HAI_IIE = "はい\tいいえ";

		/// <summary>DrawWindow: the flag that draws the box, and the indices of the box in what it returns.</summary>
		public const int WNDFLAG_BOX = 1, WNDRET_BOX_LEFT = 0, WNDRET_BOX_TOP = 1, WNDRET_BOX_RIGHT = 2, WNDRET_BOX_BOTTOM = 3;

		/// <summary>Rows of the settings: the box holds five; quality is not among them.</summary>
		public const int CONFIG_BGM = 0, CONFIG_SE = 1, CONFIG_SPEED = 2, CONFIG_CURRENCY = 3, CONFIG_ORIENTATION = 4, CONFIG_QUALITY = 5;
		public static readonly string[] CONFIG_NAMES = { "BGM", "SE", "速度", "通貨", "画面の向き" };
		/// <summary>By row: the sysSave_.ints index of the setting (ints[18], ints[19]: volumes; ints[16]: speed, 1 fast; ints[17]: 0 yen, 1 dollar; orientation -1 automatic).</summary>
		public static readonly int[] CONFIG_VALUES = { 18, 19, 16, 17, 20 };
		public static readonly string[][] CONFIG_VALUE_NAMES = { null, null, new string[] { "高速", "通常" }, new string[] { "円", "ドル" }, new string[] { "自動", "固定" } };
		/// <summary>By row: the first choice stores 1 (speed: fast, locked until the clear).</summary>
		public static readonly bool[] CONFIG_VALUE_REVERSE = { false, false, true, false, false };
		/// <summary>By row: the number of values (volumes 0-5).</summary>
		public readonly int[] CONFIG_VALUE_MAX = { 6, 6, 2, 2, 2 };

		/// <summary>
		/// The clear points by row (14, two pages): [0] money, [1] total sales, [2] visits, [3] clothes
		/// sold, [4] page A's subtotal, [5] plans carried out, [6] events held, [7] trophies, [8]
		/// satisfaction, [9] clerk levels, [10] cloth levels, [11] jobs found, [12] customers, [13] total.
		/// </summary>
		public static readonly double[] POINT_MUL = { 0.001, 0.001, 1, 1, 0, 100, 100, 1, 10, 10, 10, 100, 10, 0 };
		/// <summary>The row after the last of each page.</summary>
		public static readonly int[] POINT_PAGE = { 5, 14 };
		/// <summary>By row: the label and the template of the value.</summary>
		public static readonly string[][] POINT_STR = {
			new string[] { "所持金", "<0>" }, new string[] { "総売上", "<0>" }, new string[] { "来店回数", "<0>回" },
			new string[] { "販売数", "<0>着" }, new string[] { "小計", "<0>点" }, new string[] { "達成した計画", "<0>件" },
			new string[] { "開催したイベント", "<0>回" }, new string[] { "トロフィー", "<0>点" }, new string[] { "常連客満足度", "<0>" },
			new string[] { "店員レベル", "Lv<0>" }, new string[] { "洋服レベル", "Lv<0>" }, new string[] { "職業発見", "<0>種" },
			new string[] { "接客人数", "<0>人" }, new string[] { "総合点", "<0>点" },
		};
		/// <summary>By row: the lines it takes (2: the value on a line of its own).</summary>
		public static readonly int[] POINT_LINES = { 2, 2, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
		/// <summary>By row: the points the count-up adds a frame.</summary>
		public static readonly long[] POINT_ADD = { 100, 100, 10, 10, 100, 10, 10, 10, 10, 10, 10, 10, 10, 100 };

		/// <summary>The labels of the menu entries by id (AddMenu).</summary>
		private static readonly string[] MENU_NAMES = {
			"続ける", "引き継ぎ", "最初から", "洋服", "店員", "お店の計画", "お店", "情報", "システム", "セーブ", "設定", "遊び方", "ハイスコア", "終了",
			"お客一覧", "店の情報", "予報", "トロフィー", "雇用", "レベルアップ", "店員一覧", "アイテム", "お店の設定", "棚・設備", "メーカー", "洋服一覧",
			"データ初期化", "職業一覧", "配置相性図鑑",
		};

		/// <summary>By type: the left and right soft labels (AppData.softLabels_ indices).</summary>
		private static readonly int[][] configData_ = MakeConfigData();

		/// <summary>The kind of screen: 0 talk window, 1 message or choice dialog, others by number.</summary>
		public int type_;
		/// <summary>A tag the opener gives a dialog to know its answer by.</summary>
		public int dialogId_;
		/// <summary>The answer: the button chosen, -1 cancelled.</summary>
		public int result_ = -1;
		public Character chara_;
		public Item item_;
		public MapChip chip_;
		/// <summary>The text of a dialog, its buttons and the one selected, and the talk window's speaker.</summary>
		public string text_;
		public string[] selectButtons_;
		public int select_;
		public int humanCharaIndex_ = -1;

		/// <summary>Progress markers of this screen's drawing and updating, for the crash log.</summary>
		public new int errFunc_, errLine_;
		/// <summary>A menu's place on the screen.</summary>
		public int x_, y_;
		public int frame2_, loopCounter_, select2_, select3_, selectXi_, selectYi_, page_, pagesNum_, scrollValue_, scrollMaximum_;
		public int value_, value1_, floor_, saveState_, addSalary_, addLv_, addLove_, announceType_;
		/// <summary>A jingle to play at the next frame, -1 none.</summary>
		public int jingle_ = -1;
		/// <summary>Frames to wait before drawing, and whether it stays hidden until its next update.</summary>
		public int wait_;
		public bool untilActiveHide_;
		/// <summary>The talk window's portrait when head_ is not -1.</summary>
		public int head_ = -1, bodyUpper_, bodyLower_;
		/// <summary>The menu entries, {id, n} each.</summary>
		public int[][] menus_;
		public bool menuNewCloth_, menuNewClothBuild_, menuNewClothNew_, menuNewClothList_, menuNewClerk_, menuNewClerkLevel_, menuNewClerkEmploy_,
			menuNewClerkList_, menuNewPlan_, menuNewShop_, menuNewShopItem_, menuNewInfo_, menuNewInfoTrophy_, menuNewInfoJob_, menuNewInfoCmb_;
		/// <summary>The talk window's pages and the one shown; the typing text.</summary>
		public string[] textAry_;
		public int textIdx_;
		public TextLayout textLay_;
		/// <summary>The pictures of the events by id, and the event of each page.</summary>
		public ResourceManager[] resEvents_;
		public int[] eventIds_;
		public ResourceManager resNews_;
		/// <summary>A form this one opened and waits the answer of.</summary>
		public SubForm dialog_;
		public IApplication app_ = IApplication.GetCurrentApp();
		public RequestData request_;
		public Coordinate coordinate_;
		public Cloth cloth_;
		public Maker maker_;
		public ChipModel model_;
		public Talent talent_;
		public TalentData talentData_;
		public Human selHuman_;
		public Vector humans_, chips_, characters_, requests_, talents_, makers_, clothList_, floorData_, combination_;
		public Vector[] clerks_, customers_, items_;
		public Cloth[][][] clothes_;
		public Cloth[] coordinateClothes_;
		public int[][][] buildList_;
		public bool[] buildCategoryNew_;
		public int buildCategory_;
		public string[] edItems_;
		public long[] edPoints_, edEffectPoints_;
		public int[] values_, shopCompatibility_;
		public int[][] floorCompatibility_;
		/// <summary>A rectangle (x, y, w, h) a touch area highlights.</summary>
		public int[] fillArea_ = new int[4];

		public SubForm(int type) : this(type, 8, 30)
		{
		}

		/// <summary>A screen of type; a menu shows at (x, y).</summary>
		public SubForm(int type, int x, int y)
		{
			type_ = type;
			x_ = x;
			y_ = y;
			if (type == 18)
			{
				textLay_ = new TextLayout(true, true);
				textLay_.SetSize(184, 60);
			}
		}

		private static int[][] MakeConfigData()
		{
			int[][] data = new int[TYPE_CHANGE_CLOTH + 1][];
			for (int i = 0; i < data.Length; i++)
			{
				data[i] = new int[] { 0, 3 };
			}
			foreach (int t in new int[] { 0, 8, 9, 10, 17, 28, TYPE_ITEM_USE, TYPE_BUILD_RACK, TYPE_NEW_CLOTH, TYPE_NEW_MAPCHIP, TYPE_NEW_ITEM, TYPE_NEW_CONTRACT, TYPE_CHANGE_JOB })
			{
				data[t] = new int[] { 0, 0 };
			}
			foreach (int t in new int[] { 11, 12, TYPE_COORDINATE_CLOTH, TYPE_CLOTH_ITEM, TYPE_CLOTH_LIST, TYPE_CHANGE_CLOTH })
			{
				data[t] = new int[] { 15, 3 };
			}
			data[3] = new int[] { 7, 3 };
			data[13] = data[TYPE_CLERK_LIST_ITEM] = data[TYPE_CLERK_CHANGE] = new int[] { 13, 3 };
			data[22] = new int[] { 12, 3 };
			data[TYPE_MAKER_DETAIL] = new int[] { 18, 3 };
			return data;
		}

		/// <summary>A SubForm says 4.</summary>
		public override int GetId()
		{
			return 4;
		}

		public bool IsMenu()
		{
			return type_ == 3 || type_ == 4 || type_ == 23 || type_ == TYPE_CLOTH_MENU || type_ == TYPE_CLERK_MENU || type_ == TYPE_SHOP_MENU;
		}

		/// <summary>One frame: the last frame's tap, the settings it changed, then the screen's input (_update0 on to _update4).</summary>
		public override bool Update()
		{
			untilActiveHide_ = false;
			TouchIndex();
			if (type_ == 5)
			{
				foreach (int key in CONFIG_VALUES)
				{
					apdat_.sysSave_.ints[key] = GetTouchValue(key, 0);
				}
				apdat_.save_.ints[2] = apdat_.sysSave_.ints[16];
			}
			return _update0();
		}

		/// <summary>
		/// Draws the screen: a menu on the whole screen (origin 0), any other in the view GameForm
		/// leaves the origin at. An exception ends its drawing this frame and is logged with the step reached.
		/// </summary>
		public override void Draw(Graphics g)
		{
			int ox = g.GetOriginX(), oy = g.GetOriginY();
			if (IsMenu())
			{
				g.SetOrigin(0, 0);
			}
			try
			{
				_draw(g);
			}
			catch (System.Exception e)
			{
				Log.Error(e);
				Log.Info("##errLine_" + errLine_, null);
			}
			g.SetOrigin(ox, oy);
		}

		/// <summary>
		/// The last frame's tap on an index area: a row or button (131072 | i) selects and confirms,
		/// on a scroll bar it selects and scrolls to it; an item cell (851968 | r &lt;&lt; 8 | c) or a
		/// customer card (917504 | i) selects and confirms; a scroll position (262144 | i), tab
		/// (327680 | i), page (786432 | i), item row (1114112 | i) or month (1376256 | i) is set.
		/// </summary>
		private void TouchIndex()
		{
			int v = GameView.GetTouchedValue(), i = v & 0xFFFF;
			TouchOption o = GameView.GetTouchedOption();
			switch (v >> 16)
			{
			case 2:
				select_ = i;
				break;
			case 4:
				scrollValue_ = i;
				return;
			case 5:
				buildCategory_ = i;
				select_ = scrollValue_ = 0;
				return;
			case 12:
				page_ = i;
				return;
			case 13:
				select2_ = i;
				break;
			case 14:
				select2_ = i / 2;
				select_ = i % 2;
				break;
			case 17:
				select2_ = i << 8;
				break;
			case 21:
				select_ = i;
				return;
			default:
				return;
			}
			if (o != null && o.scrollCount_ > 0)
			{
				scrollValue_ = System.Math.Min(i, System.Math.Max(scrollValue_, i - o.scrollVisible_ + 1));
				return;
			}
			canvas_.PressKey(Canvas.KEY_SELECT);
		}

		/// <summary>A setting (CONFIG_VALUES): the value a tap set, else sysSave_.ints[key].</summary>
		public new int GetTouchValue(int key, int def)
		{
			return base.GetTouchValue(key, apdat_.sysSave_.ints[key]);
		}

		public new void SetTouchValue(int key, int value)
		{
			base.SetTouchValue(key, value);
			apdat_.sysSave_.ints[key] = value;
		}

		/// <summary>Sets up the screens Init leaves: the talk window here, then the shop and goods screens.</summary>
		public void Init2()
		{
			if (type_ == 0)
			{
				textLay_ = new TextLayout(true, true);
				textLay_.SetFontSize(12);
				textLay_.SetSize(166, 68);
				textLay_.SetLineSpace(6);
				textLay_.SetText(textAry_[0]);
			}
			else if (!InitShopScreens())
			{
				InitGoodsScreens();
			}
		}

		/// <summary>Draws the event pictures (17) and the news (18), the shop screens, and the rest in Draw4.</summary>
		private void Draw3(Graphics g)
		{
			if (type_ == 17)
			{
				ResourceManager res = resEvents_[eventIds_[page_]];
				res.seb[0].DrawFrame(g, 0, 30, res.img, 0, -1);
				// Picture 2 shows value_ (Init: the customers against 15, in percent).
				if (eventIds_[page_] == 2)
				{
					g.SetColor(AppData.COLOR_TEXT_BLACK);
					g.DrawString(value_ + "%", 120, 150, 2);
				}
				frame_++;
				if (frame_ >= 17)
				{
					apdat_.resCom_.seb[10].Draw(g, 224, 300, apdat_.resCom_.img, -1);
					GameView.AddTouch(2);
				}
			}
			else if (type_ == 18)
			{
				apdat_.DrawWindow(g, 220, 180, 25, LT("ニュース") + " " + (page_ + 1) + "/" + pagesNum_);
				GameView.AddTouch(g, 1, 44 - frame_ % 20 / 5, 49, apdat_.resCom_.seb[4], 3, 16);
				GameView.AddTouch(g, 1, 193 + frame_ % 20 / 5, 49, apdat_.resCom_.seb[4], 1, 18);
				apdat_.DrawBox(g, 19, 67, 221, 214);
				resNews_.seb[page_].DrawFrame(g, 24, 72, resNews_.img, 0, -1);
				// A page shows its own text (textAry_[page_]), typed anew when the page changes.
				if (textIdx_ != page_) textLay_.SetText(textAry_[textIdx_ = page_]);
				g.SetColor(AppData.COLOR_TEXT_BLACK);
				textLay_.Draw(g, 28, 150);
				GameView.AddTouch(2);
			}
			else if (!DrawShopScreens(g))
			{
				Draw4(g);
			}
		}

		/// <summary>The input of the shop and goods screens; any other screen closes on the back key or SELECT.</summary>
		public bool _update4()
		{
			bool r;
			if (UpdateShopScreens(out r))
			{
				return r;
			}
			if (UpdateGoodsScreens(out r))
			{
				return r;
			}
			if (apdat_.IsPushSoftLabel(3, 1048576))
			{
				result_ = -1;
				return Pop();
			}
			return true;
		}

		/// <summary>Adds entry id (a MENU_NAMES index) to the menu.</summary>
		public void AddMenu(int id, int n)
		{
			menus_ = ArrayUtil.Add(menus_ ?? new int[0][], new int[] { id, n });
		}

		/// <summary>A menu's input: UP and DOWN move, SELECT returns the entry ({id, n}), the back key closes the menu.</summary>
		public int[] FrameMenu()
		{
			int n = menus_.Length;
			if (canvas_.CheckKeyRepeat(131072))
			{
				select_ = (select_ - 1 + n) % n;
			}
			if (canvas_.CheckKeyRepeat(524288))
			{
				select_ = (select_ + 1) % n;
			}
			if (canvas_.CheckKeyPulse(1048576))
			{
				return menus_[select_];
			}
			if (apdat_.IsPushSoftLabel(3))
			{
				// A menu's cancel closes the whole menu chain. The press is spent, or the form below
				// would take it for its own soft key.
				if (IsMenu()) apdat_.RemoveAllMenuForms(); else Pop();
				canvas_.ClearKeyBuffer();
			}
			// The main and system menus open the site themselves.
			else if (type_ != 3 && type_ != 4 && apdat_.IsPushSoftLabel(11))
			{
				Canvas.OpenBrowser(AppData.SITE_URL);
			}
			return null;
		}

		/// <summary>Whether entry id shows the new mark.</summary>
		private bool IsMenuNew(int id)
		{
			switch (id)
			{
			case 3: return menuNewCloth_;
			case 4: return menuNewClerk_;
			case 5: return menuNewPlan_;
			case 6: return menuNewShop_;
			case 7: return menuNewInfo_;
			case 17: return menuNewInfoTrophy_;
			case 18: return menuNewClerkEmploy_;
			case 19: return menuNewClerkLevel_;
			case 20: return menuNewClerkList_;
			case 21: return menuNewShopItem_;
			case 23: return menuNewClothBuild_;
			case 24: return menuNewClothNew_;
			case 25: return menuNewClothList_;
			case 27: return menuNewInfoJob_;
			case 28: return menuNewInfoCmb_;
			default: return false;
			}
		}

		/// <summary>Draws the entries from (x_, y_), 25 pixels apart, with the new marks and the cursor; style 0 the main menu, 1 a submenu.</summary>
		public void DrawMenu(Graphics g, int style)
		{
			for (int i = 0; i < menus_.Length; i++)
			{
				int id = menus_[i][0], y = y_ + 25 * i;
				g.SetColor(i == select_ ? AppData.COLOR_SELECT_FILL : (style == 0) ? Graphics.GetColorOfRGB(255, 230, 195) : AppData.COLOR_TEXT_WHITE);
				g.FillRect(x_, y, 80, 24);
				g.SetColor(Graphics.GetColorOfRGB(98, 87, 86));
				g.DrawRect(x_, y, 80, 24);
				g.SetColor(AppData.COLOR_TEXT_BLACK);
				g.DrawString(LT(MENU_NAMES[id]), x_ + 40, y + 6, 2);
				if (IsMenuNew(id))
				{
					apdat_.resCom_.seb[120].DrawFrame(g, x_ + 60, y - 4, apdat_.resCom_.img, frame2_ / 8 % 2, -1);
				}
				GameView.AddTouch(g, 11, x_, y, 80, 24, 131072 | i);
			}
			apdat_.resCom_.seb[7].Draw(g, x_ + 2, y_ + 25 * select_ + 12, apdat_.resCom_.img, -1);
		}

		/// <summary>The main menu's panel at (x, y): the shop's name, the year and month, and the money.</summary>
		public void DrawMainMenuBtm(Graphics g, int x, int y)
		{
			apdat_.DrawBox(g, x + 8, y, x + 232, y + 62);
			g.SetColor(AppData.COLOR_TEXT_BLACK);
			g.DrawString(apdat_.save_.strs[0], x + 16, y + 6, 1);
			g.DrawString(Replace(LT("<0>年目 <1>月"), (apdat_.save_.ints[4] + 1) + "\t" + (apdat_.save_.ints[5] + 1)), x + 224, y + 6, 4);
			g.DrawString(LT("所持金"), x + 16, y + 24, 1);
			long money = apdat_.save_.lngs[0];
			g.DrawString((Jp() && apdat_.sysSave_.ints[17] == 0) ? AppData.GetJPMoney(money) : YEN("円", money), x + 224, y + 24, 4);
		}

		/// <summary>The main menu's info line in its panel at (x, y): the plan being carried out.</summary>
		public void DrawMenuInfo(Graphics g, int x, int y)
		{
			g.SetColor(AppData.COLOR_TEXT_BLUE);
			g.DrawString((request_ == null) ? LT("実行中の計画はありません") : Replace(LT("実行中 <0>"), request_.GetName()), x + 16, y + 42, 1);
		}

		/// <summary>
		/// A window w by h centred like AppData's, its title centred over its left titleW pixels; with
		/// WNDFLAG_BOX a box marginX in from the sides, marginTop under the title band and marginBottom
		/// above the bottom. Returns the box (WNDRET_BOX_*).
		/// </summary>
		public int[] DrawWindow(Graphics g, int w, int h, string title, int marginX, int marginTop, int marginBottom, int titleW, int flags)
		{
			int x = 120 - w / 2, y = 127 - h / 2;
			apdat_.DrawWindow(g, w, h, 25, title, x + titleW / 2, Font.DEFAULT_SIZE);
			int[] box = { x + marginX, y + 25 + marginTop, x + w - marginX, y + h - marginBottom };
			if ((flags & WNDFLAG_BOX) != 0)
			{
				apdat_.DrawBox(g, box[0], box[1], box[2], box[3]);
			}
			return box;
		}

		/// <summary>The top of the text under a box whose bottom is at bottom.</summary>
		public int GetBoxFooterY(int bottom)
		{
			return bottom + 4;
		}

		/// <summary>Loads the pictures of event eventIds_[page] into resEvents_ at its id (record store 1, record the id).</summary>
		public void SetEvent(int page)
		{
			int id = eventIds_[page];
			resEvents_[id] = new ResourceManager(null, null, null, null, null, null, null);
			resEvents_[id].Load(bririlin.unity.io.RecordStore.ReadRecord(1, id), 6);
		}

		/// <summary>Sets the text and the tab-separated buttons ("" an OK button).</summary>
		public void InitDialog(string text, string buttons)
		{
			text_ = text;
			selectButtons_ = ((buttons.Length == 0) ? "OK" : buttons).Split('\t');
		}

		/// <summary>A message with an OK button.</summary>
		public static SubForm MakeDialog(string msg)
		{
			return MakeDialog(msg, "");
		}

		/// <summary>A message with the tab-separated buttons; result_ is the index of the one chosen.</summary>
		public static SubForm MakeDialog(string msg, string buttons)
		{
			SubForm form = new SubForm(1);
			form.InitDialog(msg, buttons);
			return form;
		}

		/// <summary>As the static MakeDialog, with button select first chosen.</summary>
		public SubForm MakeDialog(string msg, string buttons = "", int select = 0)
		{
			SubForm form = MakeDialog(msg, buttons);
			form.select_ = select;
			return form;
		}

		/// <summary>A talk window: character charaId says text (&lt;br&gt; a new line), three lines a page.</summary>
		public static SubForm MakeTalkForm(int charaId, string text)
		{
			SubForm form = new SubForm(0);
			form.humanCharaIndex_ = charaId;
			string[] lines = text.Replace("<br>", "\n").Split('\n');
			form.textAry_ = new string[(lines.Length + 2) / 3];
			for (int i = 0; i < form.textAry_.Length; i++)
			{
				form.textAry_[i] = string.Join("\n", lines, i * 3, System.Math.Min(3, lines.Length - i * 3));
			}
			return form;
		}

		/// <summary>As the static MakeTalkForm, text filled from the tab-separated args (null none).</summary>
		public SubForm MakeTalkForm(int charaId, string text, string args)
		{
			return MakeTalkForm(charaId, (args == null) ? text : Replace(text, args));
		}

		/// <summary>The row of clerk h in the clerk lists of its floor, which leave out dismissed clerks.</summary>
		private int ClerkIndex(Human h)
		{
			int row = 0;
			for (int i = 0; apdat_.clerks_[h.chargeFloor_][i] != h; i++)
			{
				if (!apdat_.clerks_[h.chargeFloor_][i].dismissal_) row++;
			}
			return row;
		}
	}
}
