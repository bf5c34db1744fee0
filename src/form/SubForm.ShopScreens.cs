using bririlin.unity.form;
using bririlin.unity.surface;
using bririlin.unity.ui;
using data;
using game;
using java.util;
using main;
using surface;

namespace form
{
	/// <summary>
	/// The shop screens no other part draws or sets up: the racks' goods and orders (19, 20, 21),
	/// the fixture menu (22) and a model's detail, the build confirm and its result, and the
	/// clerks' level up, salary rise, new talent and change of job.
	/// </summary>
	public partial class SubForm : MyFormBase
	{
		/// <summary>A tap value that selects row i without confirming (see TouchIndex); its extend value presses a key.</summary>
		private const int TOUCH_SELECT_ROW = 1376256;

		/// <summary>Sets up the level-up list (27), the level up (28) and the salary rise (47); false for other types.</summary>
		public bool InitShopScreens()
		{
			if (type_ == 27)
			{
				humans_ = new Vector();
				for (int i = 0; i < apdat_.clerks_.Length; i++)
				{
					for (int j = 0; j < apdat_.clerks_[i].Length; j++)
					{
						if (!apdat_.clerks_[i][j].dismissal_)
						{
							humans_.AddElement(apdat_.clerks_[i][j]);
						}
					}
				}
				if (selHuman_ == null)
				{
					selHuman_ = (Human)humans_.FirstElement();
				}
			}
			else if (type_ == 28)
			{
				// One level, a point of love up to 10, and a salary rise.
				addLv_ = 1;
				addLove_ = (chara_.love_ < 10) ? 1 : 0;
				addSalary_ = GetSalaryRise(chara_);
			}
			else if (type_ == TYPE_SALARY_UP)
			{
				Character chara = selHuman_.chara_;
				value_ = chara.salary_;
				value1_ = value_ + GetSalaryRise(chara);
				chara.salary_ = value1_;
			}
			else
			{
				return false;
			}
			return true;
		}

		/// <summary>The rise of a clerk's monthly salary a level up brings: 5%, in hundreds of yen.</summary>
		private static int GetSalaryRise(Character chara)
		{
			return chara.salary_ / 20 / 100 * 100;
		}

		/// <summary>Draws the goods change (19), order settings (20), order now (21), fixture menu (22) and model detail; false for other types.</summary>
		public bool DrawShopScreens(Graphics g)
		{
			if (type_ == 19)
			{
				DrawChangeClothConfirm(g);
			}
			else if (type_ == 20)
			{
				DrawOrderSetting(g);
			}
			else if (type_ == 21)
			{
				DrawOrderNow(g);
			}
			else if (type_ == 22)
			{
				DrawFixtureMenu(g);
			}
			else if (type_ == TYPE_BUILD_DETAIL)
			{
				DrawBuildDetail(g);
			}
			else
			{
				return false;
			}
			return true;
		}

		/// <summary>The salary rise (47) and the new talent (70) close on the back key or SELECT once shown; false for other types.</summary>
		public bool UpdateShopScreens(out bool result)
		{
			result = true;
			if (type_ != TYPE_SALARY_UP && type_ != TYPE_LEARN_TALENT)
			{
				return false;
			}
			frame_ = (frame_ + 1) % int.MaxValue;
			if (frame_ >= 40)
			{
				SetSoftLabel(AppData.softLabels_[0], AppData.softLabels_[3], null, null);
				if (apdat_.IsPushSoftLabel(3, 1048576))
				{
					result = Pop();
				}
			}
			return true;
		}

		/// <summary>
		/// Puts cloth on the rack chip: priced, stocked like the first racks of a new game, its
		/// parameters and the customers' liking updated; a new rack (pay) is paid for and counts
		/// a make of the cloth. Then the result screen shows it.
		/// </summary>
		public void BuildRack(MapChip chip, Cloth cloth, bool pay)
		{
			chip.cloth_ = cloth;
			cloth.UpRefCount();
			chip.SetPrice(cloth.price_);
			chip.UpdateParameters();
			chip.itemCount_ = System.Math.Min(20, chip.capacity_) / 2;
			chip.warehouse_ = 30;
			if (pay)
			{
				apdat_.SubMoney(6, chip.model_.buildCost_);
				cloth.UpMakeCount();
				chip.map_.UpdateClothCombination(true);
			}
			apdat_.UpdateVistorList(false);
			for (int i = 0; i < apdat_.characters_.Length; i++)
			{
				apdat_.characters_[i].UpdateCompatibilityChip(chip);
			}
			PushBuildRack(chip);
		}

		/// <summary>Opens the result screen (30) of the rack chip, built or upgraded.</summary>
		public static void PushBuildRack(MapChip chip)
		{
			Human[][] clerks = AppData.GetInstance().clerks_;
			SubForm form = new SubForm(TYPE_BUILD_RACK);
			form.chip_ = chip;
			form.cloth_ = chip.cloth_;
			// The clerk nearest the rack speaks the events after it; else the first on a floor.
			form.selHuman_ = chip.GetNearClerk(false);
			for (int i = 0; form.selHuman_ == null && i < clerks.Length; i++)
			{
				if (clerks[i].Length > 0)
				{
					form.selHuman_ = clerks[i][0];
				}
			}
			FormManager.GetInstance().Push(form);
		}

		/// <summary>Text in 12 points; AppData.SetFontSizeToSmall goes back.</summary>
		private static void SetFontSize12(Graphics g)
		{
			Font font = g.GetFont(null);
			font.SetSize(12, true);
			g.SetFont(font);
		}

		/// <summary>Money as the settings show it.</summary>
		private string GetMoneyText(long money)
		{
			return (Jp() && apdat_.sysSave_.ints[17] == 0) ? AppData.GetJPMoney(money) : YEN("円", money);
		}

		/// <summary>A line of the box: the label in blue at its left, the value at its right, red when warn.</summary>
		private void DrawShopLine(Graphics g, int y, string label, string value, bool warn)
		{
			g.SetColor(AppData.COLOR_TEXT_BLUE);
			g.DrawString(LT(label), 26, y, 1);
			g.SetColor(warn ? AppData.COLOR_TEXT_RED : AppData.COLOR_TEXT_BLACK);
			g.DrawString(value, 214, y, 4);
		}

		/// <summary>A button (x, y, w, 16), highlighted when it is row select_ (-1: always); a tap gives value.</summary>
		private void DrawShopButton(Graphics g, int x, int y, int w, string label, int row, int value)
		{
			if (row == select_ || row == -1)
			{
				g.SetColor(AppData.COLOR_SELECT_FILL);
				g.FillRect(x, y, w, 16);
			}
			g.SetColor(AppData.COLOR_TEXT_BLACK);
			g.DrawString(LT(label), x + w / 2, y + 3, 2);
			GameView.AddTouch(g, 3, x, y, w, 16, value);
		}

		/// <summary>
		/// A row whose value LEFT and RIGHT change, highlighted when selected and grey when off;
		/// a tap on a side selects the row and presses its key (on counts LEFT adds: "＋").
		/// </summary>
		private void DrawShopValueRow(Graphics g, int y, string label, string value, int row, bool on, bool count)
		{
			if (row == select_)
			{
				g.SetColor(AppData.COLOR_SELECT_FILL);
				g.FillRect(20, y - 3, 200, 18);
			}
			g.SetColor(on ? AppData.COLOR_TEXT_BLUE : AppData.COLOR_TEXT_GRAY);
			g.DrawString(LT(label), 26, y, 1);
			g.SetColor(on ? AppData.COLOR_TEXT_BLACK : AppData.COLOR_TEXT_GRAY);
			g.DrawString(count ? "＋" : "◀", 128, y, 2);
			g.DrawString(value, 170, y, 2);
			g.DrawString(count ? "−" : "▶", 212, y, 2);
			if (on)
			{
				GameView.AddTouch(g, 3, 116, y - 3, 24, 18, TOUCH_SELECT_ROW | row, TouchOption.Create().ExtendValues(Canvas.KEY_LEFT));
				GameView.AddTouch(g, 3, 200, y - 3, 24, 18, TOUCH_SELECT_ROW | row, TouchOption.Create().ExtendValues(Canvas.KEY_RIGHT));
			}
		}

		/// <summary>The page (of two) in the title band; a tap there turns it (DOWN).</summary>
		private void DrawShopPage(Graphics g)
		{
			g.SetColor(AppData.COLOR_TEXT_WHITE);
			g.DrawString((page_ + 1) + "/2", 222, 44, 4);
			GameView.AddTouch(g, 3, 190, 37, 40, 25, Canvas.KEY_DOWN);
		}

		/// <summary>The garment icon and name at y, with its level.</summary>
		private void DrawShopCloth(Graphics g, int y, Cloth cloth)
		{
			apdat_.resCom_.seb[23].DrawFrame(g, 24, y, apdat_.resCom_.img, cloth.icon_, -1);
			SetFontSize12(g);
			g.SetColor(AppData.COLOR_TEXT_BLACK);
			g.DrawString(cloth.name_, 52, y + 4, 1);
			apdat_.SetFontSizeToSmall(g);
			g.DrawString("Lv" + cloth.lv_, 214, y + 6, 4);
		}

		/// <summary>A clerk's figure under the title with the last name and level.</summary>
		private void DrawShopClerk(Graphics g, Human human)
		{
			g.ClipRect(0, 25, GameForm.VIEW_W, 52, true);
			human.DrawWait(g, 33, 88, human.bodyLower_, human.bodyUpper_, human.head_, -1, 1, 1, 0);
			g.PopClip();
			SetFontSize12(g);
			g.SetColor(AppData.COLOR_TEXT_BLACK);
			g.DrawString(Replace(LT("<0>さん"), human.chara_.lastName_), 45, 64, 1);
			apdat_.SetFontSizeToSmall(g);
			apdat_.resCom_.seb[46].DrawFrame(g, 164, 65, apdat_.resCom_.img, 0, -1);
			AppData.DrawNumImage(g, apdat_.resNum_, 1, int.MaxValue, human.chara_.GetLevel(), int.MaxValue, 198, 65, 0, 4);
		}

		/// <summary>Change of a rack's goods (19): the new cloth, and yes (row 0) or no.</summary>
		private void DrawChangeClothConfirm(Graphics g)
		{
			apdat_.DrawWindow(g, 220, 180, 25, LT("商品の変更"));
			apdat_.DrawBox(g, 18, 78, 220, 199);
			g.SetColor(AppData.COLOR_TEXT_BLACK);
			g.DrawString(chip_.model_.name_, 120, 64, 2);
			DrawShopCloth(g, 84, cloth_);
			DrawShopLine(g, 116, "今の商品", (chip_.cloth_ == null) ? "-" : chip_.cloth_.name_, false);
			DrawShopLine(g, 134, "単価", GetMoneyText(cloth_.price_), false);
			DrawShopLine(g, 152, "仕入値", GetMoneyText(cloth_.GetPrimeCost()), false);
			SetFontSize12(g);
			g.SetColor(AppData.COLOR_TEXT_BLACK);
			g.DrawString(LT("この商品に変更しますか？"), 120, 176, 2);
			DrawShopButton(g, 64, 202, 51, "はい", 0, 131072);
			DrawShopButton(g, 124, 202, 51, "いいえ", 1, 131073);
			apdat_.SetFontSizeToSmall(g);
		}

		/// <summary>
		/// A rack's order settings (20): its goods (0), auto or stop (1), the stock that starts an
		/// auto order (2) and its count (3), order now (4) and the settings for every rack (5).
		/// </summary>
		private void DrawOrderSetting(Graphics g)
		{
			MapChip chip = apdat_.selChip_;
			bool auto = select2_ == 0;
			apdat_.DrawWindow(g, 220, 180, 25, LT("仕入れ設定"));
			apdat_.DrawBox(g, 18, 66, 222, 198);
			DrawShopCloth(g, 68, chip.cloth_);
			DrawShopButton(g, 60, 94, 120, "商品を変更する", 0, 131072);
			DrawShopValueRow(g, 116, "仕入れ方法", LT(auto ? "自動" : "停止"), 1, true, false);
			DrawShopValueRow(g, 134, "在庫がこれ以下で", Replace(LT("<0>着"), "" + value_), 2, auto, true);
			DrawShopValueRow(g, 152, "仕入れる数", Replace(LT("<0>着"), "" + value1_), 3, auto, true);
			DrawShopLine(g, 168, "陳列", chip.itemCount_ + "/" + chip.capacity_ + "  " + Replace(LT("倉庫<0>着"), "" + chip.warehouse_), false);
			if (!chip.cloth_.IsManufacturing())
			{
				DrawShopLine(g, 183, "", LT("生産が終了しました"), true);
			}
			SetFontSize12(g);
			DrawShopButton(g, 26, 200, 90, "今すぐ仕入れ", 4, 131076);
			DrawShopButton(g, 124, 200, 90, "全商品に適用", 5, 131077);
			apdat_.SetFontSizeToSmall(g);
		}

		/// <summary>
		/// Order now (21): which racks (2, the top row: this one or every rack of the maker), how
		/// many pieces (0) and the order (1), with what it costs against the money.
		/// </summary>
		private void DrawOrderNow(Graphics g)
		{
			int racks = 1;
			long cost = (long)value_ * cloth_.GetPrimeCost();
			if (select2_ == 1)
			{
				racks = 0;
				cost = 0;
				for (int i = 0; i < chips_.Size(); i++)
				{
					Cloth cloth = ((MapChip)chips_.ElementAt(i)).cloth_;
					if (cloth != null)
					{
						racks++;
						cost += (long)value_ * cloth.GetPrimeCost();
					}
				}
			}
			apdat_.DrawWindow(g, 220, 180, 25, LT("今すぐ仕入れ"));
			apdat_.DrawBox(g, 18, 66, 222, 196);
			DrawShopCloth(g, 70, cloth_);
			DrawShopValueRow(g, 102, "対象", (select2_ == 0) ? LT("この棚") : Replace(LT("同メーカー<0>台"), "" + racks), 2, true, false);
			DrawShopValueRow(g, 121, "仕入れる数", Replace(LT("<0>着"), "" + value_), 0, true, true);
			DrawShopLine(g, 142, "仕入値", GetMoneyText(cloth_.GetPrimeCost()), false);
			DrawShopLine(g, 160, "合計", GetMoneyText(cost), apdat_.save_.lngs[0] < cost);
			DrawShopLine(g, 178, "所持金", GetMoneyText(apdat_.save_.lngs[0]), false);
			SetFontSize12(g);
			DrawShopButton(g, 70, 200, 100, "仕入れる", 1, 131073);
			apdat_.SetFontSizeToSmall(g);
		}

		/// <summary>
		/// The fixture menu (22) of apdat_.selChip_. Page 0: for a rack its goods, stock and
		/// upgrade cost, with change of goods (2) over move (0) and upgrade (1); otherwise move
		/// (0). Page 1: its parameters. A fixture being built or taken down has no buttons.
		/// </summary>
		private void DrawFixtureMenu(Graphics g)
		{
			MapChip chip = apdat_.selChip_;
			bool rack = chip.model_.buildCategory_ == 0;
			apdat_.DrawWindow(g, 220, 180, 25, chip.model_.name_);
			apdat_.DrawBox(g, 18, 66, 222, 178);
			if (chip.model_.id_ != TYPE_CONTRACT_CLOTH)
			{
				DrawShopPage(g);
			}
			if (page_ == 1)
			{
				DrawShopLine(g, 72, "人気", "" + chip.GetPopularity(true), false);
				DrawShopLine(g, 90, "魅力", "" + chip.GetAppeal(true), false);
				DrawShopLine(g, 108, "維持費", Replace(LT("<0>/月"), GetMoneyText(chip.model_.price_)), false);
				if (rack)
				{
					DrawShopLine(g, 126, "売値", GetMoneyText(chip.GetPrice(true)), false);
					DrawShopLine(g, 144, "ｶｼﾞｭｱﾙ/高級", chip.GetCasual() + "/" + chip.GetGrade(), false);
					DrawShopLine(g, 162, "渋さ/ｾｸｼｰ", chip.GetDandy() + "/" + chip.GetSexy(), false);
				}
				return;
			}
			if (rack && chip.cloth_ != null)
			{
				DrawShopCloth(g, 70, chip.cloth_);
				DrawShopLine(g, 102, "陳列", chip.itemCount_ + "/" + chip.capacity_, false);
				DrawShopLine(g, 120, "倉庫", Replace(LT("<0>着"), "" + chip.warehouse_), false);
				int lv = chip.cloth_.lv_;
				DrawShopLine(g, 138, "強化費", (lv >= 5) ? LT("最大") : GetMoneyText(chip.cloth_.lvCondition_[lv - 1]), lv < 5 && apdat_.save_.lngs[0] < chip.cloth_.lvCondition_[lv - 1]);
			}
			else
			{
				g.SetClip(20, 68, 200, 70);
				chip.model_.Draw(g, 120, 120);
				g.ClearClip();
				TextLayout.Draw(g, chip.model_.explain_, 24, 142, 192, 32, AppData.COLOR_TEXT_GRAY, 2, 33);
			}
			SetFontSize12(g);
			if (chip.state_ == 7 || chip.state_ == 11 || chip.state_ == 12)
			{
				g.SetColor(AppData.COLOR_TEXT_RED);
				g.DrawString(LT("工事中です"), 120, 190, 2);
			}
			else if (rack)
			{
				DrawShopButton(g, 60, 160, 120, "商品変更", 2, 131074);
				DrawShopButton(g, 26, 190, 90, "移動", 0, 131072);
				DrawShopButton(g, 124, 190, 90, "強化", 1, 131073);
			}
			else
			{
				DrawShopButton(g, 75, 190, 90, "移動", 0, 131072);
			}
			apdat_.SetFontSizeToSmall(g);
		}

		/// <summary>A model's detail (model_): page 0 its size, costs and explanation; page 1 its parameters.</summary>
		private void DrawBuildDetail(Graphics g)
		{
			ChipModel m = model_;
			apdat_.DrawWindow(g, 220, 180, 25, LT("置物の詳細"));
			apdat_.DrawBox(g, 18, 66, 222, 214);
			if ((m.price_ > 0 || m.buildCategory_ != 0) && m.id_ != TYPE_CONTRACT_CLOTH)
			{
				DrawShopPage(g);
			}
			g.SetClip(20, 68, 76, 60);
			m.Draw(g, 40, 110);
			g.ClearClip();
			SetFontSize12(g);
			g.SetColor(AppData.COLOR_TEXT_BLACK);
			g.DrawString(m.name_, 100, 74, 1);
			apdat_.SetFontSizeToSmall(g);
			if (page_ == 1)
			{
				DrawShopLine(g, 132, "人気/魅力", m.popularity_ + "/" + m.appeal_, false);
				DrawShopLine(g, 150, "ｶｼﾞｭｱﾙ/高級", m.casual_ + "/" + m.grade_, false);
				DrawShopLine(g, 168, "渋さ/ｾｸｼｰ", m.dandy_ + "/" + m.sexy_, false);
				return;
			}
			g.SetColor(AppData.COLOR_TEXT_BLACK);
			g.DrawString(Replace(LT("大きさ <0>×<1>"), m.cellWidth_ + "\t" + m.cellHeight_), 100, 94, 1);
			DrawShopLine(g, 132, "設置費", GetMoneyText(m.buildCost_), apdat_.save_.lngs[0] < m.buildCost_);
			DrawShopLine(g, 150, "維持費", Replace(LT("<0>/月"), GetMoneyText(m.price_)), false);
			if (m.buildCategory_ == 0)
			{
				DrawShopLine(g, 168, "陳列数", Replace(LT("<0>着"), "" + m.capacity_), false);
			}
			TextLayout.Draw(g, m.explain_, 24, 186, 192, 26, AppData.COLOR_TEXT_GRAY, 2, 33);
		}

		/// <summary>
		/// The build confirm (40: the cloth on the new rack, its build cost) and the rack upgrade
		/// (61: the level and its cost); SELECT agrees, the back key gives up.
		/// </summary>
		private void DrawBuildConfirm(Graphics g)
		{
			bool build = type_ == TYPE_BUILD_CONFIRM;
			long cost = build ? chip_.model_.buildCost_ : cloth_.lvCondition_[cloth_.lv_ - 1];
			apdat_.DrawWindow(g, 220, 180, 25, LT(build ? "設置の確認" : "棚の強化"));
			apdat_.DrawBox(g, 18, 78, 220, 199);
			g.SetColor(AppData.COLOR_TEXT_BLACK);
			g.DrawString(chip_.model_.name_, 120, 64, 2);
			DrawShopCloth(g, 84, cloth_);
			if (build)
			{
				DrawShopLine(g, 112, "単価", GetMoneyText(cloth_.price_), false);
				DrawShopLine(g, 128, "陳列数", Replace(LT("<0>着"), "" + chip_.capacity_), false);
			}
			else
			{
				DrawShopLine(g, 112, "レベル", "Lv" + cloth_.lv_ + " → Lv" + (cloth_.lv_ + 1), false);
			}
			DrawShopLine(g, 144, build ? "設置費" : "強化費", GetMoneyText(cost), apdat_.save_.lngs[0] < cost);
			DrawShopLine(g, 160, "所持金", GetMoneyText(apdat_.save_.lngs[0]), false);
			SetFontSize12(g);
			g.SetColor(AppData.COLOR_TEXT_BLACK);
			g.DrawString(LT(build ? "この商品を置きますか？" : "強化しますか？"), 120, 180, 2);
			DrawShopButton(g, 64, 202, 51, build ? "置く" : "強化", -1, 0);
			DrawShopButton(g, 124, 202, 51, "もどる", -2, Canvas.KEY_SOFT2);
			apdat_.SetFontSizeToSmall(g);
		}

		/// <summary>
		/// The rack done (30): page 0 the rack and its goods; page 1 its stock, popularity, appeal
		/// and price, with the values before an upgrade (preParameter_).
		/// </summary>
		private void DrawBuildRack(Graphics g)
		{
			bool upgrade = chip_.preParameter_ != null;
			apdat_.DrawWindow(g, 220, 180, 25, LT(upgrade ? "棚の強化" : "陳列完了"));
			apdat_.DrawBox(g, 18, 78, 220, 199);
			g.SetColor(AppData.COLOR_TEXT_BLACK);
			g.DrawString(chip_.model_.name_, 120, 64, 2);
			DrawShopCloth(g, 84, cloth_);
			if (page_ == 0)
			{
				g.SetClip(20, 112, 198, 60);
				chip_.model_.Draw(g, 120, 160);
				g.ClearClip();
				SetFontSize12(g);
				g.SetColor(AppData.COLOR_TEXT_RED);
				g.DrawString(LT(upgrade ? "棚を強化しました！" : "商品を陳列しました！"), 120, 178, 2);
				apdat_.SetFontSizeToSmall(g);
			}
			else
			{
				string[] labels = { "陳列数", "人気", "魅力", "売値" };
				int[] now = { chip_.capacity_, chip_.GetPopularity(false), chip_.GetAppeal(false), chip_.GetPrice(false) };
				for (int i = 0; i < labels.Length; i++)
				{
					string value = (i == 3) ? GetMoneyText(now[i]) : "" + now[i];
					if (upgrade)
					{
						value = ((i == 3) ? GetMoneyText(chip_.preParameter_[i]) : "" + chip_.preParameter_[i]) + " → " + value;
					}
					DrawShopLine(g, 116 + 20 * i, labels[i], value, upgrade && now[i] > chip_.preParameter_[i]);
				}
			}
			if (frame_ >= ((page_ == 0) ? 40 : 50))
			{
				apdat_.resCom_.seb[10].Draw(g, 212, 190, apdat_.resCom_.img, -1);
			}
			GameView.AddTouch(2);
		}

		/// <summary>
		/// A talent's level up (28): the talent and its new level, then what it adds to the four
		/// parameters, the love of the shop and the salary, one after another.
		/// </summary>
		private void DrawLevelUp(Graphics g)
		{
			TalentData td = talent_.talentData_;
			apdat_.DrawWindow(g, 220, 180, 25, LT("レベルアップ"));
			apdat_.DrawBox(g, 18, 78, 220, 199);
			DrawShopClerk(g, selHuman_);
			apdat_.resCom_.seb[105].DrawFrame(g, 24, 84, apdat_.resCom_.img, td.icon_, -1);
			SetFontSize12(g);
			g.SetColor(AppData.COLOR_TEXT_BLACK);
			g.DrawString(td.name_, 44, 86, 1);
			if (frame_ >= 30)
			{
				g.SetColor(AppData.COLOR_TEXT_RED);
				g.DrawString("Lv" + talent_.lv_ + " → Lv" + (talent_.lv_ + addLv_), 214, 86, 4);
			}
			apdat_.SetFontSizeToSmall(g);
			if (frame_ >= 60)
			{
				string[] labels = { "ｾﾝｽ", "ｶﾘｽﾏ", "補充", "速さ" };
				int[] bonus = { td.bonusSense_, td.bonusCharisma_, td.bonusRepair_, td.bonusSpeed_ };
				for (int i = 0; i < labels.Length; i++)
				{
					DrawShopLine(g, 106 + 16 * i, labels[i], ((bonus[i] < 0) ? "" : "+") + bonus[i] * addLv_, false);
				}
			}
			if (frame_ >= 90)
			{
				DrawShopLine(g, 170, "店への愛情", "+" + addLove_, false);
				DrawShopLine(g, 184, "月給", (addSalary_ > 0) ? "+" + GetMoneyText(addSalary_) : "-", false);
			}
			if (frame_ >= 130)
			{
				apdat_.resCom_.seb[10].Draw(g, 212, 204, apdat_.resCom_.img, -1);
			}
			GameView.AddTouch(2);
		}

		/// <summary>The salary rise (47): the monthly salary before (value_) and after (value1_).</summary>
		private void DrawSalaryUp(Graphics g)
		{
			apdat_.DrawWindow(g, 220, 180, 25, LT("昇給"));
			apdat_.DrawBox(g, 18, 78, 220, 199);
			DrawShopClerk(g, selHuman_);
			SetFontSize12(g);
			g.SetColor(AppData.COLOR_TEXT_BLACK);
			g.DrawString(Replace(LT("<0>さんの月給が"), selHuman_.chara_.lastName_), 120, 96, 2);
			g.DrawString(LT("上がりました！"), 120, 114, 2);
			apdat_.SetFontSizeToSmall(g);
			DrawShopLine(g, 146, "月給", GetMoneyText(value_) + " → " + GetMoneyText(value1_), false);
			DrawShopLine(g, 164, "昇給額", "+" + GetMoneyText(value1_ - value_), true);
			GameView.AddTouch(2);
		}

		/// <summary>A new talent (70, talentData_) learned after a level up.</summary>
		private void DrawLearnTalent(Graphics g, Font font)
		{
			apdat_.DrawWindow(g, 220, 180, 25, LT("才能習得"));
			apdat_.DrawBox(g, 18, 78, 220, 199);
			DrawShopClerk(g, selHuman_);
			apdat_.resCom_.seb[105].DrawFrame(g, 24, 90, apdat_.resCom_.img, talentData_.icon_, -1);
			font.SetSize(12, true);
			g.SetFont(font);
			g.SetColor(AppData.COLOR_TEXT_RED);
			g.DrawString(talentData_.name_, 44, 92, 1);
			g.SetColor(AppData.COLOR_TEXT_BLACK);
			g.DrawString(Replace(LT("<0>さんが新しい才能を"), selHuman_.chara_.lastName_), 120, 116, 2);
			g.DrawString(LT("覚えました！"), 120, 132, 2);
			apdat_.SetFontSizeToSmall(g);
			TextLayout.Draw(g, talentData_.explain_, 26, 152, 188, 40, AppData.COLOR_TEXT_BLUE, 4, 33);
			GameView.AddTouch(2);
		}

		/// <summary>A change of job (57): chara_ changes into the clothes of the new job.</summary>
		private void DrawChangeJob(Graphics g)
		{
			apdat_.DrawWindow(g, 220, 180, 25, LT("転職"));
			apdat_.DrawBox(g, 18, 78, 220, 199);
			Character c = chara_;
			c.DrawChangeCloth(g, 120, 150, c.GetBodyLower(false), c.GetBodyUpper(false), c.GetHead(false), c.GetBodyLower(true), c.GetBodyUpper(true), c.GetHead(true), -1, 1, c.type_, frame_);
			SetFontSize12(g);
			g.SetColor(AppData.COLOR_TEXT_BLACK);
			g.DrawString(Replace(LT("<0>さんが"), c.GetFullName()), 120, 162, 2);
			g.DrawString(Replace(LT("<0>になりました！"), c.job_.name_), 120, 180, 2);
			apdat_.SetFontSizeToSmall(g);
			GameView.AddTouch(2);
		}
	}
}
