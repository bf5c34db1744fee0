using bririlin.unity.buffer;
using bririlin.unity.ui;
using game;
using java.io;
using java.util;
using main;

namespace form
{
	public partial class GameForm : MyFormBase
	{
		/// <summary>Height of the top bar, where the shop view begins.</summary>
		public const int VIEW_Y = 25;
		/// <summary>How far (percent) a pinch may zoom past the largest scale.</summary>
		public const int PINCH_SACLE_PADDING = 40;
		/// <summary>The bottom panel in the 240 high layout.</summary>
		public const int BOTTOM_PANEL_HEIGHT = 50;
		public const int BOTTOM_PANEL_Y = 190;
		/// <summary>The horizontal bits of dragDir_ (4 right, 8 left).</summary>
		public const int MASK_DRAG_HORIZONTAL = 12;
		public const int State_MainUp = 0, State_Building = 1, State_StockList = 2, State_Fix = 3, State_Remove = 4, State_CustomerList = 5;
		/// <summary>Where the Shoppers ad starts, fully shown.</summary>
		public const int SHOPPERS_OFFSET_Y = 185;
		/// <summary>dialogId_ of the talk that ends the trial edition.</summary>
		public const int DLGID_TESTLIMIT = 100;
		/// <summary>dialogId_ of the choice (SubForm 9) after the clear tally.</summary>
		public const int DLGID_CLEAR = 101;

		/// <summary>The area a draw block works in; each block sets and restores them.</summary>
		public static int VIEW_W = 240, VIEW_H = 240 - VIEW_Y;

		/// <summary>Game time (seconds of the day) of opening, closing, the day's start and end; days of a month.</summary>
		private const int OPEN_TIME = 10 * 3600, CLOSE_TIME = 20 * 3600, DAY_START = 30600, DAY_END = 24 * 3600, MONTH_DAYS = 30;
		/// <summary>Chance (percent a step) of a customer coming, by the hour from 10:00.</summary>
		private static readonly int[] VISIT_RATE = { 4, 6, 10, 10, 6, 6, 8, 10, 8, 4 };
		/// <summary>Soft labels (left, right; softLabels_ indices) by state.</summary>
		private static readonly int[][] STATE_SOFT_LABEL = { new int[] { 8, 7 }, new int[] { 14, 3 }, new int[] { 17, 3 }, new int[] { 14, 3 }, new int[] { 14, 3 }, new int[] { 0, 3 } };
		/// <summary>Names of the panels, by DrawModeMenu's mode.</summary>
		private static readonly string[] MODE_NAME = { "資材", "店内", "お客様" };
		/// <summary>Cursor directions (xi, yi): up, right, down, left.</summary>
		private static readonly int[][] CURSOR_STEP = { new int[] { 0, -1 }, new int[] { 1, 0 }, new int[] { 0, 1 }, new int[] { -1, 0 } };
		private static readonly JRandom random_ = new JRandom();

		public int state_;
		/// <summary>The rack list (MapChip): selection and first row shown.</summary>
		public Vector rackList_ = new Vector();
		public int select_, scrollValue_;
		/// <summary>The customer list (Human): selection and first row shown.</summary>
		public Vector customerList_ = new Vector();
		public int select2_, scrollValue2_;
		public SubForm dialog_, menu_;
		/// <summary>The values the top bar shows.</summary>
		public int offYear_, offMonth_, offHour_, offMinute_;
		public long offMoney_;
		/// <summary>Zoom of the shop view, in percent.</summary>
		public int scale_;
		/// <summary>Floor change effect: -1 none, 0 up, 1 down; and its steps.</summary>
		public int effStairChange_, effStairFrame_;
		/// <summary>Panel drag: offsets, steps of the slide, state (4 sliding), direction bits, neighbour states (-1 none).</summary>
		public int subWndX_, subWndY_, subWndDragFrame_, flgDrag_, dragDir_, leftState_, rightState_;
		/// <summary>Cursor keys pressed since the cursor mode began; steps a cursor key is held (-1 none).</summary>
		public int keyCount_, cursorPressCnt_;
		/// <summary>Steps the floor strip shows, -1 none.</summary>
		public int selectionFrame_;
		public bool draw_info_;
		/// <summary>The Shoppers ad: steps it holds, and its y.</summary>
		public int shoppersCount_, shoppersY_;
		/// <summary>Steps the window buttons are shown touched.</summary>
		public int frameWndBtn_;
		/// <summary>Steps since the state changed, int.MaxValue after 100.</summary>
		public int changeState_Frame_;
		public int frameMonthryReport_;
		/// <summary>Run one logic step only this frame (the view was touched).</summary>
		public bool touchSkip_;
		/// <summary>Frames since the view was last touched.</summary>
		public int samePosCount_;
		/// <summary>Save the auto slot after this frame's steps.</summary>
		public bool autoSave_;

		private OffScreen gameScreen_;
		/// <summary>World x at the left edge of the shop view.</summary>
		private int viewX_;

		/// <summary>The shop view, drawn afresh (after the last tap on it is handled) each time it is taken.</summary>
		public OffScreen offGameScreen_
		{
			get
			{
				TouchView();
				DrawGameScreen();
				return gameScreen_;
			}
		}

		public GameForm()
		{
			view_ = new surface.GameView();
			gameScreen_ = new OffScreen(view_.GetGameWidth(), view_.GetGameHeight());
			menu_ = new SubForm(3);
		}

		/// <summary>
		/// Starts the main screen of the game in play, nothing selected. The shop counts as closed,
		/// so that the clerks of a loaded game (off the floor) walk in at the next step within
		/// opening hours.
		/// </summary>
		public override bool Init()
		{
			base.Init();
			apdat_.frmGame_ = this;
			apdat_.openShop_ = false;
			apdat_.SetSelectChip(null);
			ChangeState(State_MainUp);
			changeState_Frame_ = int.MaxValue;
			ResetDrag();
			effStairChange_ = -1;
			selectionFrame_ = -1;
			scale_ = GetScaleMax();
			shoppersCount_ = PINCH_SACLE_PADDING;
			shoppersY_ = SHOPPERS_OFFSET_Y;
			dialog_ = null;
			viewX_ = Map.ORIGIN_X - GetGameWidth() / 2;
			return true;
		}

		/// <summary>Goes to a state (see State_*), with its soft labels.</summary>
		public void ChangeState(int state)
		{
			state_ = state;
			changeState_Frame_ = 0;
			keyCount_ = 0;
			cursorPressCnt_ = -1;
			SetSoftLabel(AppData.softLabels_[STATE_SOFT_LABEL[state][0]], AppData.softLabels_[STATE_SOFT_LABEL[state][1]], null, null);
		}

		public void ResetDrag()
		{
			subWndX_ = 0;
			subWndY_ = 0;
			subWndDragFrame_ = 0;
			flgDrag_ = 0;
			dragDir_ = 0;
			leftState_ = -1;
			rightState_ = -1;
		}

		/// <summary>The next enabled floor from floor in direction dir (1 up, -1 down), or -1.</summary>
		private int NextFloor(int floor, int dir)
		{
			for (int f = floor + dir; f >= 0 && f < apdat_.map_.Length; f += dir)
			{
				if (apdat_.map_[f].enable_)
				{
					return f;
				}
			}
			return -1;
		}

		public bool IsTopFloor(int floor)
		{
			return NextFloor(floor, 1) == -1;
		}

		public bool IsBottomFloor(int floor)
		{
			return NextFloor(floor, -1) == -1;
		}

		public void UpStair()
		{
			ChangeFloor(NextFloor(apdat_.floor_, 1), 0);
		}

		public void DownStair()
		{
			ChangeFloor(NextFloor(apdat_.floor_, -1), 1);
		}

		/// <summary>Shows floor (none for -1) with the shutter effect and the floor strip.</summary>
		private void ChangeFloor(int floor, int effect)
		{
			if (floor == -1)
			{
				return;
			}
			apdat_.floor_ = floor;
			effStairChange_ = effect;
			effStairFrame_ = 0;
			selectionFrame_ = 100;
		}

		/// <summary>
		/// Advances the game clock (save_.ints[7]) by one step, framesPerHour steps making a game
		/// hour. The shop opens at 10:00, sending the clerks in, and closes at 20:00, sending the
		/// customers and the clerks home. At 24:00 the next day starts at 8:30 and the game
		/// is saved to the auto slot; after the last day of a month the month closes.
		/// </summary>
		public void ProgressTime(int framesPerHour, int frameCount)
		{
			int[] ints = apdat_.save_.ints;
			ints[7] += 3600 / framesPerHour;
			bool open = ints[7] >= OPEN_TIME && ints[7] < CLOSE_TIME;
			if (open != apdat_.openShop_)
			{
				apdat_.openShop_ = open;
				for (int i = 0; i < apdat_.customers_.Size() && !open; i++)
				{
					((Human)apdat_.customers_.ElementAt(i)).AddCommandShopOutCustomer();
				}
				foreach (Human[] clerks in apdat_.clerks_)
				{
					foreach (Human clerk in clerks)
					{
						if (clerk.dismissal_)
						{
							continue;
						}
						if (open)
						{
							clerk.AddCommandShopInClerk(0, true);
						}
						else
						{
							clerk.AddCommandShopOutClerk();
						}
					}
				}
			}
			// The makers' yearly bonus is paid on the year's sales, counted from its first opening.
			if (ints[7] == OPEN_TIME && ints[5] == 0 && ints[6] == 1)
			{
				foreach (data.Maker maker in apdat_.makers_)
				{
					maker.yearSalesCount_ = 0;
				}
			}
			if (ints[7] < DAY_END)
			{
				return;
			}
			ints[7] = DAY_START;
			autoSave_ = true;
			PromoteClerks();
			if (++ints[6] > MONTH_DAYS)
			{
				ints[6] = 1;
				CloseMonth();
			}
		}

		/// <summary>
		/// The date update: a clerk whose level reaches a higher job takes it (script 33), with its
		/// notices (script 32), and the change of job is shown.
		/// </summary>
		private void PromoteClerks()
		{
			foreach (Human[] clerks in apdat_.clerks_)
			{
				foreach (Human clerk in clerks)
				{
					data.Job next = null;
					int level = clerk.chara_.job_ != null ? clerk.chara_.job_.level_ : -1;
					foreach (data.Job job in apdat_.jobs_)
					{
						if (job.level_ > level && job.level_ <= clerk.chara_.GetLevel() && (next == null || job.level_ > next.level_))
						{
							next = job;
						}
					}
					if (clerk.dismissal_ || next == null)
					{
						continue;
					}
					clerk.InsertScript(32, clerk.head_, clerk.bodyLower_, clerk.bodyUpper_);
					clerk.InsertScript(33, next.id_);
					clerk.Script();
					SubForm form = new SubForm(SubForm.TYPE_CHANGE_JOB);
					form.chara_ = clerk.chara_;
					apdat_.AddEventForm(form);
				}
			}
		}

		/// <summary>
		/// Pays the clerks' salaries (expense 16) and the fixtures' running costs (expense 12),
		/// keeps the month's profit as the last of monthlySales_ (the year's income, save_.lngs 6-11,
		/// less its expenses, 12-17, less the year's months closed before), and turns to the next
		/// month with its economy, weather and report; at the year's end the accounts are cleared.
		/// </summary>
		private void CloseMonth()
		{
			long[] lngs = apdat_.save_.lngs;
			long salary = 0;
			foreach (Human[] clerks in apdat_.clerks_)
			{
				foreach (Human clerk in clerks)
				{
					if (!clerk.dismissal_)
					{
						salary += clerk.chara_.salary_;
					}
				}
			}
			long cost = 0;
			for (int i = 0; i < apdat_.allEquipments_.Size(); i++)
			{
				cost += ((MapChip)apdat_.allEquipments_.ElementAt(i)).model_.price_;
			}
			lngs[0] -= salary + cost;
			lngs[16] += salary;
			lngs[12] += cost;
			long[] sales = apdat_.monthlySales_;
			int[] ints = apdat_.save_.ints;
			long profit = apdat_.GetOpenMonthProfit();
			System.Array.Copy(sales, 1, sales, 0, sales.Length - 1);
			sales[sales.Length - 1] = profit;
			if (++ints[5] >= AppData.MONTH_NUM)
			{
				ints[5] = 0;
				ints[4]++;
				System.Array.Clear(lngs, 6, 12);
			}
			apdat_.UpdateEconomy(ints[5]);
			apdat_.UpdateWeather(ints[5]);
			frameMonthryReport_ = 0;
			apdat_.UpdateMonthlySalesPage(0);
			SubForm.CloseMonth();
		}

		/// <summary>
		/// The step's script: while the shop is open a customer may come, the more likely at busy
		/// hours, with more topic and a better economy, and half as likely in rain or snow.
		/// </summary>
		public void Script()
		{
			if (!apdat_.openShop_)
			{
				return;
			}
			int rate = VISIT_RATE[apdat_.GetTime() / 3600 - OPEN_TIME / 3600] + apdat_.save_.ints[AppData.SAVE_TOPIC] / 10 + apdat_.GetEconomy() * 2;
			if (apdat_.GetWeather() >= 3)
			{
				rate /= 2;
			}
			if ((uint)random_.NextInt() % 100 < rate)
			{
				apdat_.AddCustomer();
			}
		}

		/// <summary>Rows of the rack list.</summary>
		private int RackRows()
		{
			return (GetGameHeight() - 95) / 16;
		}

		/// <summary>
		/// Lists the racks of the enabled floors, selects the selected rack or else the first one,
		/// and scrolls it into sight.
		/// </summary>
		public void InitRackList()
		{
			rackList_.RemoveAllElements();
			foreach (Map map in apdat_.map_)
			{
				if (!map.enable_)
				{
					continue;
				}
				foreach (MapChip[] row in map.chips_)
				{
					foreach (MapChip chip in row)
					{
						if (chip.parent_ == null && chip.model_ != null && chip.model_.buildCategory_ == 0)
						{
							rackList_.AddElement(chip);
						}
					}
				}
			}
			select_ = GetRackListIndexOf(apdat_.selChip_);
			if (select_ < 0)
			{
				apdat_.SetSelectChip(GetRackListFirstMapChip());
				select_ = GetRackListIndexOf(apdat_.selChip_);
			}
			if (scrollValue_ > select_)
			{
				scrollValue_ = select_;
			}
			if (scrollValue_ < select_ - (RackRows() - 1))
			{
				scrollValue_ = select_ - (RackRows() - 1);
			}
			if (scrollValue_ < 0)
			{
				scrollValue_ = 0;
			}
		}

		public MapChip GetRackListFirstMapChip()
		{
			return (rackList_.Size() > 0) ? (MapChip)rackList_.FirstElement() : null;
		}

		public MapChip GetRackListLastMapChip()
		{
			return (rackList_.Size() > 0) ? (MapChip)rackList_.LastElement() : null;
		}

		/// <summary>The rack before chip in the list, null at the top or for a chip not listed.</summary>
		public MapChip GetRackListPreviousMapChip(MapChip chip)
		{
			int i = rackList_.IndexOf(chip);
			return (i > 0) ? (MapChip)rackList_.ElementAt(i - 1) : null;
		}

		/// <summary>The rack after chip in the list, null at the end or for a chip not listed.</summary>
		public MapChip GetRackListNextMapChip(MapChip chip)
		{
			int i = rackList_.IndexOf(chip);
			return (i >= 0 && i + 1 < rackList_.Size()) ? (MapChip)rackList_.ElementAt(i + 1) : null;
		}

		public int GetRackListIndexOf(MapChip chip)
		{
			return rackList_.IndexOf(chip);
		}

		/// <summary>Lists the customers in the shop.</summary>
		public void UpdateCusotmerList()
		{
			customerList_.RemoveAllElements();
			for (int i = 0; i < apdat_.customers_.Size(); i++)
			{
				Human human = (Human)apdat_.customers_.ElementAt(i);
				if (human.inShop_)
				{
					customerList_.AddElement(human);
				}
			}
		}

		/// <summary>The list's row y with its highlight when selected.</summary>
		private void DrawListRow(Graphics g, int y, int h, bool selected)
		{
			if (selected)
			{
				g.SetColor(AppData.COLOR_SELECT_FILL);
				g.FillRect(0, y, VIEW_W, h);
			}
			g.SetColor(AppData.COLOR_TEXT_BLACK);
		}

		/// <summary>The rack list: floor, goods, pieces on the rack and in the warehouse.</summary>
		public void DrawStockList(Graphics g)
		{
			g.SetColor(AppData.COLOR_TEXT_WHITE);
			g.FillRect(0, VIEW_Y, VIEW_W, VIEW_H);
			DrawModeMenu(g, 8, VIEW_Y + 2, 0, changeState_Frame_);
			int rows = RackRows();
			for (int i = 0; i < rows && scrollValue_ + i < rackList_.Size(); i++)
			{
				MapChip chip = (MapChip)rackList_.ElementAt(scrollValue_ + i);
				int y = VIEW_Y + 20 + i * 16;
				DrawListRow(g, y, 16, scrollValue_ + i == select_);
				g.DrawString(Map.FLOOR_NAME[chip.map_.floor_], 8, y + 2, 1);
				g.DrawString((chip.cloth_ != null) ? chip.cloth_.name_ : chip.model_.name_, 36, y + 2, 1);
				g.DrawString(chip.itemCount_ + "/" + chip.capacity_ + " 倉庫" + chip.warehouse_, VIEW_W - 8, y + 2, 4);
			}
			if (rackList_.Size() == 0)
			{
				g.SetColor(AppData.COLOR_TEXT_GRAY);
				g.DrawString("棚がありません", VIEW_W / 2, VIEW_Y + 22, 2);
			}
		}

		/// <summary>The customers in the shop: name and floor.</summary>
		public void DrawCustomerList(Graphics g)
		{
			g.SetColor(AppData.COLOR_TEXT_WHITE);
			g.FillRect(0, VIEW_Y, VIEW_W, VIEW_H - VIEW_Y);
			int rows = (VIEW_H - 70) / 18;
			for (int i = 0; i < rows && scrollValue2_ + i < customerList_.Size(); i++)
			{
				Human human = (Human)customerList_.ElementAt(scrollValue2_ + i);
				int y = 52 + i * 18;
				DrawListRow(g, y, 18, scrollValue2_ + i == select2_);
				g.DrawString(human.chara_.GetFullName(), 8, y + 3, 1);
				g.DrawString(Map.FLOOR_NAME[human.floor_], VIEW_W - 8, y + 3, 4);
			}
			if (customerList_.Size() == 0)
			{
				g.SetColor(AppData.COLOR_TEXT_GRAY);
				g.DrawString("お客様はいません", VIEW_W / 2, 56, 2);
			}
		}

		/// <summary>The bottom panel (y 190-240 of the 240 high layout): date, weather, economy and customers.</summary>
		public void DrawBottomPannel(Graphics g)
		{
			apdat_.resCom_.seb[28].DrawFrame(g, 0, BOTTOM_PANEL_Y, apdat_.resCom_.img, 0, -1);
			int y = BOTTOM_PANEL_Y + 8;
			g.SetColor(AppData.COLOR_TEXT_BLACK);
			g.DrawString(apdat_.save_.ints[6] + "日", 8, y, 1);
			g.SetColor(AppData.WEATHER_TEXT_COLOR[apdat_.GetWeather()]);
			g.DrawString(AppData.WEATHER_TEXT[apdat_.GetWeather()], 48, y, 1);
			g.SetColor(AppData.WEATHER_TEXT_COLOR[apdat_.GetEconomy()]);
			g.DrawString(AppData.ECONOMY_TEXT[apdat_.GetEconomy()], 96, y, 1);
			g.SetColor(AppData.COLOR_TEXT_BLACK);
			g.DrawString("お客様 " + apdat_.customerCount_ + "人", 232, y, 4);
		}

		/// <summary>The names of the panels, mode (0 racks, 1 shop, 2 customers) marked, for 100 steps after a change.</summary>
		public void DrawModeMenu(Graphics g, int x, int y, int mode, int frame)
		{
			if (frame > 100)
			{
				return;
			}
			for (int i = 0; i < MODE_NAME.Length; i++)
			{
				g.SetColor((i == mode) ? AppData.COLOR_TEXT_BLUE : AppData.COLOR_TEXT_GRAY);
				g.DrawString(MODE_NAME[i], x + i * 48, y, 1);
			}
		}

		/// <summary>The clock of the top bar, its hand at the hour; mode is the sprite's variant.</summary>
		public void DrawClock(Graphics g, int x, int y, int mode)
		{
			apdat_.resCom_.seb[14].DrawFrame(g, x + 80, y + 6, apdat_.resCom_.img, apdat_.GetTime() / 3600 % 12, mode);
		}

		/// <summary>Zoom limits in percent: at 60 the floor fits the width.</summary>
		public int GetScaleMin()
		{
			return 60;
		}

		public int GetScaleMax()
		{
			return 100;
		}

		public void SetScale(int scale)
		{
			scale_ = scale;
		}

		/// <summary>The slot a chip belongs to.</summary>
		private static MapChip Owner(MapChip chip)
		{
			return (chip.parent_ != null) ? chip.parent_ : chip;
		}

		/// <summary>
		/// The nearest place (a slot, layout_ not 2) from cell (xi, yi) in direction dir (0 up, 1
		/// right, 2 down, 3 left: -yi, +xi, +yi, -xi), within 45 degrees of it and the straighter
		/// the better; null if none.
		/// </summary>
		public MapChip GetNextMapChip(Map map, int xi, int yi, int dir)
		{
			MapChip from = Owner(map.chips_[yi][xi]);
			int[] step = CURSOR_STEP[dir];
			MapChip next = null;
			int best = int.MaxValue;
			foreach (MapChip[] row in map.chips_)
			{
				foreach (MapChip chip in row)
				{
					int dx = chip.xi_ - xi;
					int dy = chip.yi_ - yi;
					int ahead = dx * step[0] + dy * step[1];
					int aside = System.Math.Abs(dx * step[1] - dy * step[0]);
					if (chip.parent_ != null || chip.layout_ == 2 || chip == from || aside > ahead || ahead + 2 * aside >= best)
					{
						continue;
					}
					best = ahead + 2 * aside;
					next = chip;
				}
			}
			return next;
		}

		/// <summary>
		/// Moves the fixture of from, with its goods, stock and settings, to to and the fixture of
		/// to (if any) to from; their places in the order list follow them.
		/// </summary>
		public void ChangeMapChip(MapChip from, MapChip to)
		{
			byte[] a = ChipBytes(from);
			byte[] b = ChipBytes(to);
			int i = apdat_.order_.IndexOf(from);
			int j = apdat_.order_.IndexOf(to);
			PutChip(from, b);
			PutChip(to, a);
			if (i >= 0)
			{
				apdat_.order_.RemoveElementAt(i);
				apdat_.order_.InsertElementAt(to, i);
			}
			if (j >= 0)
			{
				apdat_.order_.RemoveElementAt(j);
				apdat_.order_.InsertElementAt(from, j);
			}
			from.map_.UpdateClothCombination(false);
			to.map_.UpdateClothCombination(false);
		}

		private static byte[] ChipBytes(MapChip chip)
		{
			ByteArrayOutputStream bytes = new ByteArrayOutputStream();
			chip.Serialize(bytes);
			return bytes.ToByteArray();
		}

		/// <summary>Empties chip and gives it the fixture written in data.</summary>
		private static void PutChip(MapChip chip, byte[] data)
		{
			chip.cloth_ = null;
			chip.itemCount_ = chip.warehouse_ = chip.price_ = 0;
			chip.orderType_ = chip.orderAutoCondition_ = chip.orderAutoCount_ = chip.orderPeriod_ = chip.orderCount_ = chip.orderManualCount_ = 0;
			chip.SetEquipment(null);
			chip.Deserialize(new ByteArrayInputStream(data));
		}

		/// <summary>Origin y of the shop view: the floor's middle at the view's middle.</summary>
		private int ViewY()
		{
			return VIEW_Y + (GetGameHeight() - VIEW_Y) / 2 - (Map.ORIGIN_Y + Map.SIZE * Map.CHIP_HEIGHT / 2);
		}

		/// <summary>
		/// The last frame's tap, while this form is on top. A window button (30, 31) shows touched
		/// for a while. On the shop view (17), in the floor view or a cursor mode, a tap on a place
		/// selects it; on the place already selected, or in the floor view, it also confirms.
		/// </summary>
		private void TouchView()
		{
			int kind = surface.GameView.GetTouchedKind();
			if (kind == -1 || formMan_.GetTopForm() != this)
			{
				return;
			}
			touchSkip_ = true;
			samePosCount_ = 0;
			if (kind == 30 || kind == 31)
			{
				frameWndBtn_ = 8;
				return;
			}
			if (kind != 17 || state_ == State_StockList || state_ == State_CustomerList)
			{
				return;
			}
			// The cell under the tap: the inverse of Map.GetCellX / GetCellY.
			float wx = (canvas_.touchX_ + viewX_ - Map.ORIGIN_X) / (float)Map.CHIP_WIDTH;
			float wy = (canvas_.touchY_ - ViewY() - Map.ORIGIN_Y) / (float)Map.CHIP_HEIGHT;
			int xi = (int)System.Math.Floor(wy + wx);
			int yi = (int)System.Math.Floor(wy - wx);
			if (xi < 0 || yi < 0 || xi >= Map.SIZE || yi >= Map.SIZE)
			{
				return;
			}
			MapChip chip = Owner(apdat_.map_[apdat_.floor_].chips_[yi][xi]);
			if (chip.layout_ == 2)
			{
				return;
			}
			bool confirm = state_ == State_MainUp || chip == apdat_.selChip_;
			apdat_.SetSelectChip(chip);
			if (confirm)
			{
				canvas_.PressKey(Canvas.KEY_SELECT);
				return;
			}
			apdat_.UpdateBuildInfoPopup(chip);
			apdat_.UpdatePlaceInfoPopup(chip);
			keyCount_++;
		}

		/// <summary>
		/// Draws the floor into the shop view: the floor, then its fixtures and people from back to
		/// front, and in a cursor mode the cursor, which the view follows across.
		/// </summary>
		private void DrawGameScreen()
		{
			Graphics g = gameScreen_.GetGraphics();
			g.Clear();
			Map map = apdat_.map_[apdat_.floor_];
			MapChip sel = apdat_.selChip_;
			bool cursor = state_ == State_Building || state_ == State_Fix || state_ == State_Remove;
			if (cursor && sel != null && sel.map_ == map)
			{
				viewX_ = AppData.Clamp(viewX_, sel.x_ + Map.CHIP_WIDTH - GetGameWidth(), sel.x_ - Map.CHIP_WIDTH);
			}
			g.SetOrigin(-viewX_, ViewY());
			apdat_.resChip_.seb[0].DrawFrame(g, Map.ORIGIN_X, Map.ORIGIN_Y, apdat_.resChip_.img, map.floorType_, -1);
			Vector drawn = new Vector();
			foreach (MapChip[] row in map.chips_)
			{
				foreach (MapChip chip in row)
				{
					if (chip.parent_ == null && chip.model_ != null)
					{
						drawn.AddElement(chip);
					}
				}
			}
			for (int i = 0; i < apdat_.allHumans_.Size(); i++)
			{
				if (((Human)apdat_.allHumans_.ElementAt(i)).floor_ == map.floor_)
				{
					drawn.AddElement(apdat_.allHumans_.ElementAt(i));
				}
			}
			object[] items = new object[drawn.Size()];
			float[] depth = new float[items.Length];
			for (int i = 0; i < items.Length; i++)
			{
				items[i] = drawn.ElementAt(i);
				// A person stands in front of a fixture on the same line.
				depth[i] = (items[i] is MapChip) ? ((MapChip)items[i]).y_ : ((Human)items[i]).y_ + 0.5f;
			}
			System.Array.Sort(depth, items);
			foreach (object item in items)
			{
				if (item is MapChip)
				{
					MapChip chip = (MapChip)item;
					apdat_.resChip_.seb[1].DrawFrame(g, chip.x_, chip.y_, apdat_.resChip_.img, chip.model_.id_, chip.layout_);
				}
				else
				{
					Human human = (Human)item;
					human.Draw(g, (int)human.x_, (int)human.y_, human.frame_);
				}
			}
			if (cursor && sel != null && sel.map_ == map)
			{
				apdat_.resCom_.seb[6].Draw(g, sel.x_, sel.y_, apdat_.resCom_.img, -1);
			}
			if (state_ == State_Fix && apdat_.changeChip_ != null && apdat_.changeChip_.map_ == map)
			{
				apdat_.resCom_.seb[7].Draw(g, apdat_.changeChip_.x_, apdat_.changeChip_.y_, apdat_.resCom_.img, -1);
			}
		}
	}
}
