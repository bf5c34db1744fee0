using bririlin.unity.form;
using bririlin.unity.surface;
using bririlin.unity.ui;
using bririlin.unity.util;
using data;
using java.util;
using main;
using surface;

namespace form
{
	/// <summary>
	/// The goods screens: clothes, makers, items, coordinates, plans, the shop's information,
	/// rankings and settings; their set-up, the draws Draw4 names, the input no other part takes,
	/// and the month end of plans, rankings and makers.
	/// </summary>
	public partial class SubForm : MyFormBase
	{
		/// <summary>The kinds of plan, by RequestData.type_.</summary>
		private static readonly string[] PLAN_TYPE_TEXT = { "お客様の要望", "イベント", "コーディネート", "通路", "増築", "エレベーター", "改築" };
		/// <summary>The four stats of clothes and coordinates: casual, grade, dandy, sexy.</summary>
		private static readonly string[] COORDINATE_TEXT = { "ｶｼﾞｭｱﾙ", "高級", "渋さ", "ｾｸｼｰ" };
		/// <summary>Visits after which a customer's job comes to light.</summary>
		private const int JOB_FOUND_VISITS = 3;
		/// <summary>The screens whose input this part takes.</summary>
		private static readonly int[] GOODS_UPDATE_TYPES = { TYPE_COORDINATE, TYPE_CUSTOMER_LIST, TYPE_TROPHY_LIST, TYPE_JOB_LIST, TYPE_RANKING_LIST, TYPE_COMBINATION,
			TYPE_SHOP_SETTING, TYPE_CONTRACT_CLOTH, TYPE_RANKING_RESULT, TYPE_RANKING_CONFIRM, TYPE_COORDINATE_CONFIRM, TYPE_ITEM_MAKE };

		/// <summary>
		/// The month end of the goods, GameForm.CloseMonth's last step: an extension or renovation
		/// whose months are over opens its floor, and the running plans finish (a stage event leaves
		/// its floor's stage, and its visitors the visitor list; an elevator is installed); a regular
		/// customer's job may come to light; the month's ranking is announced; each contracted maker
		/// grows friendlier, and at a year end pays its bonus.
		/// Their screens are pushed, the one to show first last.
		/// </summary>
		public static void CloseMonth()
		{
			AppData ap = AppData.GetInstance();
			FormManager fm = FormManager.GetInstance();
			bool yearEnd = ap.save_.ints[5] == 0;
			if (yearEnd)
			{
				ap.UpdateMakerRanking(ap.save_.ints[4]);
			}
			foreach (Maker m in ap.makers_)
			{
				if (!m.contract_)
				{
					continue;
				}
				m.friendship_++;
				foreach (Cloth c in ap.clothes_)
				{
					if (c.maker_ == m && !c.visible_ && c.contractVisible_ && c.contractFriendship_ == m.friendship_)
					{
						fm.Push(new SubForm(TYPE_MAKER_FRIENDSHIP) { maker_ = m });
						break;
					}
				}
				if (yearEnd)
				{
					fm.Push(new SubForm(TYPE_MAKER_BONUS) { maker_ = m });
				}
			}
			fm.Push(new SubForm(TYPE_RANKING_CONFIRM));
			foreach (Character c in ap.characters_)
			{
				if (c.type_ == 0 && c.visible_ && c.job_ != null && !c.job_.visible_ && c.visitCount_ >= JOB_FOUND_VISITS)
				{
					c.job_.new_ = true;
					fm.Push(new SubForm(TYPE_ANNOUNCE) { chara_ = c, announceType_ = 2 });
					break;
				}
			}
			int floor = -1;
			if (ap.enlargeFloor_ != int.MaxValue && ap.eventWaitMonth_-- <= 0)
			{
				floor = ap.enlargeFloor_;
				ap.map_[floor].ChangeFloorType(ap.enlargeFloorType_);
				ap.map_[floor].enable_ = true;
				ap.enlargeFloor_ = int.MaxValue;
			}
			foreach (RequestData r in ap.requestData_)
			{
				bool enlarge = r.type_ == 4 || r.type_ == 6;
				if (r.visible_ && r.state_ == 2 && (!enlarge || floor != -1))
				{
					if (r.type_ == 1)
					{
						ap.map_[r.GetFloor()].stage_ = int.MaxValue;
						ap.map_[r.GetFloor()].stageState_ = 0;
						ap.UpdateVistorList(true);
					}
					else if (r.type_ == 5)
					{
						// The elevator runs through every floor; visitors ride it to the open ones.
						int[] floors = new int[AppData.FLOOR_NUM];
						for (int f = 0; f < floors.Length; f++)
						{
							floors[f] = f;
						}
						ap.elevator_ = new game.Elevator(floors);
					}
					r.Finish(true);
					fm.Push(new SubForm(TYPE_REQUEST_CONFIRM) { request_ = r, floor_ = enlarge ? floor : -1 });
				}
			}
		}

		/// <summary>Sets up the goods screens that need it; false for any other type.</summary>
		public bool InitGoodsScreens()
		{
			if (type_ == 24)
			{
				if (characters_ == null)
				{
					characters_ = new Vector();
					foreach (Character c in apdat_.characters_)
					{
						if (c == chara_ || c.type_ == 0 && c.visible_)
						{
							characters_.AddElement(c);
						}
					}
				}
			}
			else if (type_ == 25 || type_ == TYPE_REQUEST_DETAIL)
			{
				if (requests_ == null)
				{
					requests_ = new Vector();
					foreach (RequestData r in apdat_.requestData_)
					{
						if (r.visible_ && (r.state_ == 1 || r.state_ == 2))
						{
							requests_.AddElement(r);
						}
					}
				}
				scrollMaximum_ = requests_.Size();
				if (type_ == TYPE_REQUEST_DETAIL)
				{
					request_.new_ = false;
				}
				else if (scrollMaximum_ == 0)
				{
					Pop();
					Push(MakeDialog("計画はありません。"));
				}
			}
			else if (type_ == 26)
			{
				Vector all = new Vector();
				foreach (Item item in apdat_.items_)
				{
					if (item.visible_)
					{
						all.AddElement(item);
					}
				}
				if (all.Size() == 0)
				{
					Pop();
					Push(MakeDialog("アイテムがありません。"));
					return true;
				}
				// Five cells fit in a row of the window.
				items_ = new Vector[(all.Size() + 4) / 5];
				for (int i = 0; i < all.Size(); i++)
				{
					if (i % 5 == 0)
					{
						items_[i / 5] = new Vector();
					}
					items_[i / 5].AddElement(all.ElementAt(i));
				}
				scrollMaximum_ = items_.Length;
				select2_ = -1;
			}
			else if (type_ == TYPE_ENLARGE_SHOP)
			{
				floorData_ = new Vector();
				foreach (FloorData fd in apdat_.floorData_)
				{
					if (fd.visible_)
					{
						floorData_.AddElement(fd);
					}
				}
			}
			else if (type_ == TYPE_SHOP_INFO)
			{
				scrollMaximum_ = 3;
				foreach (game.Map map in apdat_.map_)
				{
					if (map.enable_)
					{
						scrollMaximum_++;
					}
				}
				shopCompatibility_ = apdat_.shopCompatibility_;
				floorCompatibility_ = apdat_.floorCompatibility_;
			}
			else if (type_ == TYPE_MAKER_LIST || type_ == TYPE_MAKER_DETAIL)
			{
				makers_ = new Vector();
				foreach (Maker m in apdat_.makers_)
				{
					if (m.visible_)
					{
						makers_.AddElement(m);
					}
				}
				if (maker_ == null)
				{
					maker_ = (Maker)makers_.FirstElement();
				}
				select_ = makers_.IndexOf(maker_);
				if (type_ == TYPE_MAKER_LIST)
				{
					scrollMaximum_ = makers_.Size();
					scrollValue_ = System.Math.Max(0, select_ - 3);
				}
				else
				{
					scrollMaximum_ = 1;
					clothList_ = ContractClothes();
				}
			}
			else if (type_ == TYPE_FORECAST)
			{
				// Twelve months ahead, six shown.
				scrollMaximum_ = 7;
			}
			else if (type_ == TYPE_COORDINATE)
			{
				coordinateClothes_ = new Cloth[2];
			}
			else if (type_ == TYPE_MAKER_RANKING)
			{
				apdat_.UpdateMakerRanking(apdat_.save_.ints[4]);
			}
			else if (type_ == TYPE_TALENT_LITT_ITEM)
			{
				talents_ = new Vector();
				foreach (TalentData td in apdat_.talents_)
				{
					if (selHuman_.chara_.ExistTalent(td) == -1)
					{
						talents_.AddElement(td);
					}
				}
			}
			else if (type_ == TYPE_SHOP_SETTING)
			{
				select_ = apdat_.save_.ints[40];
			}
			else if (type_ == TYPE_CONTRACT_CLOTH)
			{
				clothList_ = ContractClothes();
				for (int i = 0; i < clothList_.Size(); i++)
				{
					((Cloth)clothList_.ElementAt(i)).FlagOn(0);
				}
			}
			else if (type_ == TYPE_RANKING_LIST)
			{
				select_ = System.Array.IndexOf(RankOrder(), -1);
				scrollValue_ = System.Math.Max(0, select_ - 4);
			}
			else if (type_ == TYPE_COORDINATE_CONFIRM)
			{
				int[] v = CoordinateTotal();
				value_ = (v[0] >= coordinate_.casual_ && v[1] >= coordinate_.grade_ && v[2] >= coordinate_.dandy_ && v[3] >= coordinate_.sexy_) ? 1 : 0;
			}
			else if (type_ == TYPE_ITEM_MAKE)
			{
				resEvents_ = new ResourceManager[4];
				eventIds_ = new int[] { 0 };
				SetEvent(0);
			}
			else if (type_ == TYPE_COMBINATION)
			{
				combination_ = new Vector();
				values_ = new int[apdat_.combinations_.Length];
				for (int i = 0; i < values_.Length; i++)
				{
					combination_.AddElement(apdat_.combinations_[i]);
					values_[i] = -1;
				}
				for (int i = 0; i < apdat_.allEquipments_.Size(); i++)
				{
					game.MapChip chip = (game.MapChip)apdat_.allEquipments_.ElementAt(i);
					if (chip.combination_ >= 0)
					{
						values_[chip.combination_] = chip.map_.floor_;
					}
				}
			}
			else
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// The input of the goods screens no other part takes; false for any other type. The lists
		/// close on the back key only (a tap on a row selects it); the notices on it or SELECT.
		/// </summary>
		public bool UpdateGoodsScreens(out bool result)
		{
			result = true;
			if (System.Array.IndexOf(GOODS_UPDATE_TYPES, type_) < 0)
			{
				return false;
			}
			frame_ = (frame_ + 1) % int.MaxValue;
			if (type_ == TYPE_COORDINATE)
			{
				if (dialog_ != null)
				{
					SubForm d = dialog_;
					dialog_ = null;
					if (d.type_ == TYPE_COORDINATE_CONFIRM && d.result_ == 0)
					{
						result_ = 0;
						result = Pop();
						return true;
					}
					if (d.type_ == TYPE_COORDINATE_CLOTH && d.result_ >= 0 && d.result_ != int.MaxValue)
					{
						coordinateClothes_[select_] = apdat_.clothes_[d.result_];
					}
				}
				if (canvas_.CheckKeyRepeat(131072))
				{
					select_ = (select_ + 2) % 3;
				}
				if (canvas_.CheckKeyRepeat(524288))
				{
					select_ = (select_ + 1) % 3;
				}
				if (canvas_.CheckKeyPulse(1048576))
				{
					if (select_ == 2 && (coordinateClothes_[0] == null || coordinateClothes_[1] == null))
					{
						result = Push(MakeDialog("服を2着選んでください。"));
						return true;
					}
					dialog_ = new SubForm((select_ < 2) ? TYPE_COORDINATE_CLOTH : TYPE_COORDINATE_CONFIRM);
					dialog_.coordinate_ = coordinate_;
					dialog_.chara_ = chara_;
					dialog_.coordinateClothes_ = coordinateClothes_;
					if (select_ < 2)
					{
						// The grid adds the other slot's cloth (cloth_) to the one it points at.
						dialog_.select2_ = select_;
						dialog_.cloth_ = coordinateClothes_[1 - select_];
					}
					result = Push(dialog_);
					return true;
				}
			}
			else if (type_ == TYPE_CUSTOMER_LIST)
			{
				Vector list = customers_[page_];
				int n = list.Size();
				if (canvas_.CheckKeyRepeat(65536) || canvas_.CheckKeyRepeat(262144))
				{
					// LEFT and RIGHT step the column, past its end to the next group.
					bool left = canvas_.CheckKeyRepeat(65536);
					if (left ? select_ > 0 : select_ == 0 && select2_ * 2 + 1 < n)
					{
						select_ += left ? -1 : 1;
					}
					else
					{
						page_ = (page_ + (left ? 7 : 1)) % 8;
						select_ = left ? 1 : 0;
						select2_ = scrollValue_ = 0;
						n = customers_[page_].Size();
						if (select_ >= n)
						{
							select_ = 0;
						}
					}
				}
				int rows = (n + 1) / 2;
				if (rows > 0 && canvas_.CheckKeyRepeat(131072 | 524288))
				{
					select2_ = (select2_ + (canvas_.CheckKeyRepeat(131072) ? rows - 1 : 1)) % rows;
					if (select2_ * 2 + select_ >= n)
					{
						select_ = 0;
					}
				}
				scrollValue_ = System.Math.Min(select2_, System.Math.Max(scrollValue_, select2_ - 3));
				if (canvas_.CheckKeyPulse(1048576) && select2_ * 2 + select_ < n)
				{
					Character chara = (Character)customers_[page_].ElementAt(select2_ * 2 + select_);
					if (chara.visible_)
					{
						SubForm detail = new SubForm(24);
						detail.chara_ = chara;
						detail.characters_ = new Vector();
						for (int i = 0; i < customers_[page_].Size(); i++)
						{
							if (((Character)customers_[page_].ElementAt(i)).visible_)
							{
								detail.characters_.AddElement(customers_[page_].ElementAt(i));
							}
						}
						result = Push(detail);
						return true;
					}
				}
			}
			else if (type_ == TYPE_TROPHY_LIST || type_ == TYPE_JOB_LIST || type_ == TYPE_RANKING_LIST || type_ == TYPE_COMBINATION)
			{
				if (type_ == TYPE_TROPHY_LIST)
				{
					ScrollList(apdat_.trophies_.Length, 5);
					apdat_.trophies_[select_].new_ = false;
				}
				else if (type_ == TYPE_JOB_LIST)
				{
					ScrollList(apdat_.jobs_.Length, 5);
					apdat_.jobs_[select_].new_ = false;
				}
				else if (type_ == TYPE_RANKING_LIST)
				{
					ScrollList(apdat_.rankingData_.Length + 1, 5);
				}
				else
				{
					ScrollList(combination_.Size(), 5);
					((ClothCombination)combination_.ElementAt(select_)).new_ = false;
				}
			}
			else if (type_ == TYPE_SHOP_SETTING)
			{
				int n = AppData.SHOP_SETTING_PRICE.Length;
				if (canvas_.CheckKeyRepeat(65536))
				{
					select_ = (select_ + n - 1) % n;
				}
				if (canvas_.CheckKeyRepeat(262144))
				{
					select_ = (select_ + 1) % n;
				}
				apdat_.save_.ints[40] = select_;
			}
			else if (type_ == TYPE_CONTRACT_CLOTH)
			{
				ScrollList(clothList_.Size(), 5);
				if (canvas_.CheckKeyPulse(1048576))
				{
					if (clothList_.Size() == 0)
					{
						result = Pop();
						return true;
					}
					Cloth cloth = (Cloth)clothList_.ElementAt(select_);
					if (maker_.friendship_ < cloth.contractFriendship_)
					{
						result = Push(MakeDialog("友好度が足りません。"));
						return true;
					}
					cloth.visible_ = true;
					clothList_.RemoveElement(cloth);
					select_ = System.Math.Max(0, System.Math.Min(select_, clothList_.Size() - 1));
					if (clothList_.Size() == 0)
					{
						Pop();
					}
					result = Push(new SubForm(TYPE_NEW_CLOTH) { cloth_ = cloth });
					return true;
				}
			}
			else if (type_ == TYPE_RANKING_RESULT || type_ == TYPE_RANKING_CONFIRM)
			{
				if (type_ == TYPE_RANKING_CONFIRM && canvas_.CheckKeyRepeat(65536 | 262144))
				{
					select_ = 1 - select_;
				}
				if (canvas_.CheckKeyPulse(1048576))
				{
					Pop();
					if (type_ == TYPE_RANKING_RESULT || select_ == 0)
					{
						Push(new SubForm((type_ == TYPE_RANKING_RESULT) ? TYPE_RANKING_LIST : TYPE_RANKING_RESULT));
					}
					return true;
				}
			}
			else if (type_ == TYPE_COORDINATE_CONFIRM || type_ == TYPE_ITEM_MAKE)
			{
				// The verdict and the item show in full after their reveal.
				if (frame_ >= ((type_ == TYPE_ITEM_MAKE) ? 42 : 30) && apdat_.IsPushSoftLabel(3, 1048576))
				{
					if (type_ == TYPE_COORDINATE_CONFIRM && value_ == 1)
					{
						coordinate_.state_ = 1;
						result_ = 0;
					}
					result = Pop();
				}
				return true;
			}
			if (apdat_.IsPushSoftLabel(3))
			{
				result_ = -1;
				result = Pop();
			}
			return true;
		}

		/// <summary>UP and DOWN move select_ over count rows, wrapping, and scroll rows at a time to keep it in sight.</summary>
		private void ScrollList(int count, int rows)
		{
			if (count == 0)
			{
				return;
			}
			if (canvas_.CheckKeyRepeat(131072))
			{
				select_ = (select_ + count - 1) % count;
			}
			if (canvas_.CheckKeyRepeat(524288))
			{
				select_ = (select_ + 1) % count;
			}
			scrollValue_ = System.Math.Min(select_, System.Math.Max(scrollValue_, select_ - rows + 1));
		}

		/// <summary>The clothes of maker_ it can offer for a contract: not in the catalogue yet, and offered.</summary>
		private Vector ContractClothes()
		{
			Vector list = new Vector();
			foreach (Cloth c in apdat_.clothes_)
			{
				if (c.maker_ == maker_ && !c.visible_ && c.contractVisible_)
				{
					list.AddElement(c);
				}
			}
			return list;
		}

		/// <summary>
		/// The coordinate's four stats (casual, grade, dandy, sexy) from the two clothes chosen, as the
		/// cloth grid counts them: a cloth for the other sex, or a second of the same kind, counts
		/// against them; none below 0.
		/// </summary>
		private int[] CoordinateTotal()
		{
			int[] v = new int[4];
			for (int i = 0; i < 2; i++)
			{
				Cloth c = coordinateClothes_[i];
				if (c == null)
				{
					continue;
				}
				Cloth other = coordinateClothes_[0];
				int sign = ((c.gender_ != 2 && c.gender_ != chara_.gender_) || (i == 1 && other != null && other.coordinateType_ == c.coordinateType_)) ? -1 : 1;
				v[0] += sign * c.GetCasual(true);
				v[1] += sign * c.GetGrade(true);
				v[2] += sign * c.GetDandy(true);
				v[3] += sign * c.GetSexy(true);
			}
			for (int i = 0; i < 4; i++)
			{
				v[i] = System.Math.Max(0, v[i]);
			}
			return v;
		}

		/// <summary>Sales of a ranking entry: a rival shop, or this shop's last month (-1).</summary>
		private long RankSales(int i)
		{
			return (i < 0) ? apdat_.monthlySales_[apdat_.monthlySales_.Length - 1] : apdat_.rankingData_[i].sales_;
		}

		/// <summary>The rival shops (their index) and this shop (-1), best sales first, this shop first on a tie.</summary>
		private int[] RankOrder()
		{
			int[] order = new int[apdat_.rankingData_.Length + 1];
			for (int i = 0; i < order.Length; i++)
			{
				order[i] = i - 1;
			}
			System.Array.Sort(order, (a, b) => (RankSales(a) != RankSales(b)) ? RankSales(b).CompareTo(RankSales(a)) : a.CompareTo(b));
			return order;
		}

		/// <summary>The bonus the year's sales count of maker_ earns, as the bonus screen pays it.</summary>
		private long MakerBonus()
		{
			int n = apdat_.GetMakerYearlySalesCount(maker_);
			long b = maker_.bonus_;
			if (n >= 3000) b *= 30;
			else if (n >= 2000) b *= 20;
			else if (n >= 1000) b *= 10;
			else if (n >= 200) b *= n / 100;
			return n * b;
		}

		/// <summary>The month just closed, 1-12.</summary>
		private int LastMonth()
		{
			return (apdat_.save_.ints[5] + 11) % 12 + 1;
		}

		/// <summary>The goods screens' window: title, the box 14-222 by 78-202, and the text colour.</summary>
		private void DrawGoodsWindow(Graphics g, string title)
		{
			apdat_.DrawWindow(g, 222, 180, 25, title);
			apdat_.DrawBox(g, 14, 78, 222, 202);
			g.SetColor(AppData.COLOR_TEXT_BLACK);
		}

		/// <summary>The window's arrows (keys LEFT and RIGHT) beside the title.</summary>
		private void DrawArrows(Graphics g)
		{
			GameView.AddTouch(g, 1, 44 - frame_ % 20 / 5, 49, apdat_.resCom_.seb[4], 3, 16);
			GameView.AddTouch(g, 1, 193 + frame_ % 20 / 5, 49, apdat_.resCom_.seb[4], 1, 18);
		}

		/// <summary>Row i of a five-row list: the highlight and pointer when it holds select_, its touch; returns its y.</summary>
		private int DrawListRow(Graphics g, int i, int count)
		{
			int y = 82 + 24 * i;
			if (i == 0)
			{
				GameView.AddTouch(g, 12, 224, 78, 3, 124, 262144, TouchOption.Create(count, 5, 131072));
			}
			if (scrollValue_ + i == select_)
			{
				g.SetColor(AppData.COLOR_SELECT_FILL);
				g.FillRect(18, y, 200, 23);
				apdat_.resCom_.seb[6].Draw(g, 214, y + 12, apdat_.resCom_.img, -1);
			}
			GameView.AddTouch(g, 11, 18, y, 200, 23, 131072 | (scrollValue_ + i));
			g.SetColor(AppData.COLOR_TEXT_BLACK);
			return y;
		}

		/// <summary>A button labelled text centred at (x, y), marked when selected, giving touch value.</summary>
		private void DrawButton(Graphics g, string text, int x, int y, bool selected, int value)
		{
			g.SetColor(selected ? AppData.COLOR_SELECT_FILL : Graphics.GetColorOfRGB(240, 230, 223));
			g.FillRect(x - 20, y - 3, 40, 18);
			g.SetColor(AppData.COLOR_TEXT_BLACK);
			g.DrawString(LT(text), x, y, 2);
			GameView.AddTouch(g, 2, x - 20, y - 3, 40, 18, value);
		}

		/// <summary>The "了解" button and a tap anywhere confirming, once frame_ reaches from.</summary>
		private void DrawOk(Graphics g, int from)
		{
			if (frame_ >= from)
			{
				DrawButton(g, "了解", 120, 206, true, 0);
				GameView.AddTouch(2);
			}
		}

		/// <summary>A cloth's icon in its cell at (x, y).</summary>
		private void DrawClothIcon(Graphics g, int x, int y, Cloth cloth)
		{
			apdat_.resCom_.seb[TYPE_FORECAST].DrawFrame(g, x, y, apdat_.resCom_.img, 1, -1);
			apdat_.resCom_.seb[23].DrawFrame(g, x + 4, y + 6, apdat_.resCom_.img, cloth.icon_, -1);
		}

		/// <summary>The compatibility with each clientele from (x, y), two columns of four: name, value and a bar against the highest.</summary>
		private void DrawCompatibility(Graphics g, int[] compat, int x, int y)
		{
			int max = 1;
			foreach (int v in compat)
			{
				max = System.Math.Max(max, v);
			}
			for (int i = 0; i < compat.Length; i++)
			{
				int cx = x + i / 4 * 98, cy = y + i % 4 * 24;
				g.SetColor(AppData.COLOR_TEXT_BLACK);
				g.DrawString(LT(Character.CLIENTELE_TEXT[i]), cx + 2, cy, 1);
				g.DrawString(compat[i], cx + 94, cy, 4);
				g.SetColor(Graphics.GetColorOfRGB(104, 255, 57));
				g.FillRect(cx + 2, cy + 14, 92 * System.Math.Max(0, compat[i]) / max, 6);
			}
		}

		/// <summary>The table of the four coordinate stats from (x, y), two by two: a label cell and a 30 pixel bar cell each.</summary>
		private void DrawParametersBack(Graphics g, int x, int y)
		{
			for (int i = 0; i < 4; i++)
			{
				int cx = x + i % 2 * 96, cy = y + i / 2 * 19;
				g.SetColor(Graphics.GetColorOfRGB(255, 241, 216));
				g.FillRect(cx - 1, cy + 1, 57, 17);
				g.SetColor(Graphics.GetColorOfRGB(217, 224, 255));
				g.FillRect(cx + 56, cy + 1, 36, 17);
				g.SetColor(AppData.COLOR_TEXT_BLUE);
				g.DrawString(COORDINATE_TEXT[i], cx + 2, cy + 4, 1);
			}
		}

		/// <summary>The coordinate's stats v against its target: bars of 20 (frame 2 short of it), the target's mark and the numbers.</summary>
		private void DrawCoordinateBars(Graphics g, int[] v)
		{
			DrawParametersBack(g, 24, 179);
			int[] target = { coordinate_.casual_, coordinate_.grade_, coordinate_.dandy_, coordinate_.sexy_ };
			for (int i = 0; i < 4; i++)
			{
				int x = 82 + i % 2 * 96, y = 181 + i / 2 * 19;
				apdat_.resCom_.DrawSeb(g, x, y, 122, 0);
				apdat_.DrawSeb(g, x, y, apdat_.resCom_.seb[122], apdat_.resCom_.img, (v[i] < target[i]) ? 2 : 1, System.Math.Min(v[i], 20) * 1000 / 20, 1000);
				g.SetColor(Graphics.GetColorOfRGB(71, 189, 0));
				g.FillRect(x + 2 + TYPE_BUILD_RACK * AppData.Clamp(target[i] * 1000 / 20, 0, 1000) / 1000, y + 2, 1, 10);
				g.SetColor((v[i] < target[i]) ? AppData.COLOR_TEXT_RED : AppData.COLOR_TEXT_BLACK);
				g.DrawString(v[i] + "/" + target[i], x - 4, y + 2, 4);
			}
		}

		/// <summary>The head and name of the character asking, at (x, y).</summary>
		private void DrawAsker(Graphics g, Character chara, string template, int x, int y)
		{
			chara.DrawHead(g, x, y + 4, 2, false);
			g.SetColor(AppData.COLOR_TEXT_BLACK);
			g.DrawString(Replace(LT(template), chara.GetFullName()), x + 14, y, 1);
		}

		/// <summary>A cloth's details (64): maker, kind, level, price, its four stats, draw, sales and racks.</summary>
		private void DrawClothInfo(Graphics g)
		{
			DrawGoodsWindow(g, "洋服の詳細");
			Cloth c = cloth_;
			DrawClothIcon(g, 18, 52, c);
			SetFontSize12(g);
			g.DrawString(c.name_, 48, 62, 1);
			apdat_.SetFontSizeToSmall(g);
			apdat_.resCom_.seb[104].DrawFrame(g, 20, 82, apdat_.resCom_.img, c.maker_.icon_, -1);
			g.DrawString(c.maker_.name_, 38, 84, 1);
			g.DrawString((c.gender_ == 0) ? "男性専用" : (c.gender_ == 1) ? "女性専用" : "男女共用", 214, 84, 4);
			g.DrawString("Lv" + c.lv_, 22, 102, 1);
			g.DrawString(LT("定価") + " " + GetMoneyText(c.price_), 214, 102, 4);
			int[] stats = { c.GetCasual(true), c.GetGrade(true), c.GetDandy(true), c.GetSexy(true), c.GetPopularityMin(), c.GetAppealMin(), c.salesCount_, c.refCount_ };
			string[] names = { COORDINATE_TEXT[0], COORDINATE_TEXT[1], COORDINATE_TEXT[2], COORDINATE_TEXT[3], "集客", "売行", "販売数", "陳列中の棚" };
			for (int i = 0; i < stats.Length; i++)
			{
				int x = 22 + i % 2 * 100, y = 122 + i / 2 * 19;
				g.SetColor(AppData.COLOR_TEXT_BLUE);
				g.DrawString(LT(names[i]), x, y, 1);
				g.SetColor(AppData.COLOR_TEXT_BLACK);
				g.DrawString(stats[i], x + 90, y, 4);
			}
			if (!c.visible_)
			{
				g.SetColor(AppData.COLOR_TEXT_GRAY);
				g.DrawString("未入荷", 120, 206, 2);
			}
		}

		/// <summary>A discovery (33 cloth_, 51 model_, 52 item_, 62 maker_): what was found, and after frame 42 the OK.</summary>
		private void DrawFindObject(Graphics g)
		{
			apdat_.DrawWindow(g, 220, 180, 25, "新発見");
			apdat_.DrawBox(g, 18, 76, 220, 196);
			int t = (type_ == TYPE_NEW_CLOTH) ? 0 : (type_ == TYPE_NEW_MAPCHIP) ? 1 : (type_ == TYPE_NEW_ITEM) ? 2 : 3;
			string name;
			if (t == 0)
			{
				DrawClothIcon(g, 106, 96, cloth_);
				name = cloth_.name_;
			}
			else if (t == 1)
			{
				model_.Draw(g, 120, 124);
				name = model_.name_;
			}
			else if (t == 2)
			{
				apdat_.resCom_.seb[TYPE_CLOTH_LIST].DrawFrame(g, 104, 90, apdat_.resCom_.img, 0, -1);
				apdat_.DrawItemIcon(g, 104, 90, item_);
				name = item_.name_;
			}
			else
			{
				apdat_.resCom_.seb[104].DrawFrame(g, 112, 104, apdat_.resCom_.img, maker_.icon_, -1);
				name = maker_.name_;
			}
			g.SetColor(AppData.COLOR_TEXT_BLACK);
			SetFontSize12(g);
			g.DrawString(LT(new string[] { "新しい洋服", "新しい設備", "新しいアイテム", "新しい契約" }[t]), 120, 62, 2);
			g.SetColor(AppData.COLOR_TEXT_BLUE);
			g.DrawString(name, 120, 140, 2);
			apdat_.SetFontSizeToSmall(g);
			g.SetColor(AppData.COLOR_TEXT_BLACK);
			g.DrawString(LT(new string[] { "を入荷できるようになりました", "を設置できるようになりました", "を手に入れました", "と契約できるようになりました" }[t]), 120, 160, 2);
			DrawOk(g, 42);
		}

		/// <summary>An announcement (32): a customer's job come to light (announceType_ 2), else text_.</summary>
		private void DrawNewsAnnounce(Graphics g)
		{
			DrawGoodsWindow(g, "お知らせ");
			string text = text_;
			if (announceType_ == 2)
			{
				DrawAsker(g, chara_, "<0>さん", 24, 90);
				text = Replace(LT("<0>さんの職業は\n「<1>」でした"), chara_.lastName_ + "\t" + chara_.job_.name_);
			}
			string[] lines = text.Split('\n');
			for (int i = 0; i < lines.Length; i++)
			{
				g.DrawString(lines[i], 120, 126 + 18 * i, 2);
			}
			apdat_.resCom_.seb[10].Draw(g, 201, 190, apdat_.resCom_.img, -1);
			GameView.AddTouch(2);
		}

		/// <summary>The makers (36): four rows of icon, name, contract or its price, friendship and sales.</summary>
		private void DrawMakerList(Graphics g)
		{
			DrawGoodsWindow(g, "メーカー一覧");
			GameView.AddTouch(g, 12, 224, 78, 3, 124, 262144, TouchOption.Create(makers_.Size(), 4, 131072));
			for (int i = 0; i < 4 && scrollValue_ + i < makers_.Size(); i++)
			{
				int n = scrollValue_ + i, y = 82 + 30 * i;
				Maker m = (Maker)makers_.ElementAt(n);
				if (n == select_)
				{
					g.SetColor(AppData.COLOR_SELECT_FILL);
					g.FillRect(18, y, 200, 29);
					apdat_.resCom_.seb[6].Draw(g, 214, y + 14, apdat_.resCom_.img, -1);
				}
				GameView.AddTouch(g, 11, 18, y, 200, 29, 131072 | n);
				apdat_.resCom_.seb[104].DrawFrame(g, 22, y + 4, apdat_.resCom_.img, m.icon_, -1);
				if (!m.contract_ && !m.Check(0))
				{
					apdat_.resCom_.seb[120].DrawFrame(g, 16, y - 2, apdat_.resCom_.img, frame_ / 8 % 2, -1);
				}
				g.SetColor(AppData.COLOR_TEXT_BLACK);
				g.DrawString(m.name_, 42, y + 3, 1);
				g.DrawString(Replace(LT("友好度<0>  販売数<1>着"), m.friendship_ + "\t" + m.salesCount_), 42, y + 16, 1);
				g.SetColor(m.contract_ ? AppData.COLOR_TEXT_BLUE : (apdat_.save_.lngs[0] < m.contractPrice_) ? AppData.COLOR_TEXT_RED : AppData.COLOR_TEXT_BLACK);
				g.DrawString(m.contract_ ? LT("契約中") : GetMoneyText(m.contractPrice_), 206, y + 3, 4);
			}
		}

		/// <summary>A maker (37): contract or its price, friendship, sales, its clothes in the catalogue, and the clothes it offers.</summary>
		private void DrawMakerDetail(Graphics g)
		{
			DrawGoodsWindow(g, Replace(LT("メーカー <0>/<1>"), (select_ + 1) + "\t" + makers_.Size()));
			if (makers_.Size() > 1)
			{
				DrawArrows(g);
			}
			apdat_.resCom_.seb[104].DrawFrame(g, 21, 61, apdat_.resCom_.img, maker_.icon_, -1);
			SetFontSize12(g);
			g.DrawString(maker_.name_, 38, 62, 1);
			apdat_.SetFontSizeToSmall(g);
			g.DrawString(LT("契約"), 22, 84, 1);
			g.SetColor(maker_.contract_ ? AppData.COLOR_TEXT_BLUE : (apdat_.save_.lngs[0] < maker_.contractPrice_) ? AppData.COLOR_TEXT_RED : AppData.COLOR_TEXT_BLACK);
			g.DrawString(maker_.contract_ ? LT("契約中") : GetMoneyText(maker_.contractPrice_), 214, 84, 4);
			g.SetColor(AppData.COLOR_TEXT_BLACK);
			g.DrawString(Replace(LT("友好度<0>  販売数<1>着"), maker_.friendship_ + "\t" + maker_.salesCount_), 22, 100, 1);
			Vector own = new Vector();
			foreach (Cloth c in apdat_.clothes_)
			{
				if (c.maker_ == maker_ && c.visible_)
				{
					own.AddElement(c);
				}
			}
			g.DrawString(Replace(LT("取扱商品 <0>着"), "" + own.Size()), 22, 116, 1);
			// Rows of seven, two shown; UP and DOWN scroll them.
			int rows = (own.Size() + 6) / 7;
			scrollMaximum_ = System.Math.Max(1, rows - 1);
			for (int i = scrollValue_ * 7; i < own.Size() && i < scrollValue_ * 7 + 14; i++)
			{
				DrawClothIcon(g, 28 + i % 7 * 26, 132 + (i / 7 - scrollValue_) * 26, (Cloth)own.ElementAt(i));
			}
			g.SetColor(AppData.COLOR_TEXT_BLUE);
			g.DrawString(Replace(LT("契約できる服 <0>着"), "" + clothList_.Size()), 22, 188, 1);
			g.SetColor(AppData.COLOR_TEXT_BLACK);
			if (!maker_.contract_ || clothList_.Size() > 0)
			{
				g.DrawString(maker_.contract_ ? "決定キーで契約品を選びます" : "決定キーで契約します", 120, 206, 2);
				GameView.AddTouch(g, 2, 14, 202, 208, 16, Canvas.KEY_SELECT);
			}
		}

		/// <summary>The yearly bonus of maker_ (38): the year's sales count, then the bonus, then the OK at frame 75.</summary>
		private void DrawMakerBonus(Graphics g)
		{
			DrawGoodsWindow(g, "年間ボーナス");
			apdat_.resCom_.seb[104].DrawFrame(g, 21, 61, apdat_.resCom_.img, maker_.icon_, -1);
			g.DrawString(maker_.name_, 38, 64, 1);
			g.DrawString(Replace(LT("今年の販売数 <0>着"), "" + apdat_.GetMakerYearlySalesCount(maker_)), 120, 96, 2);
			if (frame_ >= 30)
			{
				g.DrawString(LT("ボーナスが支払われます"), 120, 124, 2);
				SetFontSize12(g);
				g.SetColor(AppData.COLOR_TEXT_BLUE);
				g.DrawString(GetMoneyText(MakerBonus()), 120, 146, 2);
				apdat_.SetFontSizeToSmall(g);
			}
			DrawOk(g, 75);
		}

		/// <summary>The friendship of maker_ grown (39), new clothes offered; the OK at frame 45.</summary>
		private void DrawMakerFriendship(Graphics g)
		{
			DrawGoodsWindow(g, "友好度アップ");
			apdat_.resCom_.seb[104].DrawFrame(g, 21, 61, apdat_.resCom_.img, maker_.icon_, -1);
			g.DrawString(maker_.name_, 38, 64, 1);
			SetFontSize12(g);
			g.SetColor(AppData.COLOR_TEXT_BLUE);
			g.DrawString(Replace(LT("友好度 <0>"), "" + maker_.friendship_), 120, 100, 2);
			apdat_.SetFontSizeToSmall(g);
			g.SetColor(AppData.COLOR_TEXT_BLACK);
			g.DrawString(Replace(LT("<0>との友好が深まり"), maker_.name_), 120, 130, 2);
			g.DrawString(LT("新しい服と契約できます"), 120, 148, 2);
			DrawOk(g, 45);
		}

		/// <summary>The makers by their sales (44); LEFT and RIGHT go to the forecast.</summary>
		private void DrawMakerRanking(Graphics g)
		{
			DrawGoodsWindow(g, "メーカーランキング");
			DrawArrows(g);
			g.DrawString("販売数の多いメーカー", 120, 64, 2);
			int place = 0;
			foreach (int i in apdat_.makerRanking_)
			{
				Maker m = apdat_.makers_[i];
				if (!m.visible_ || place >= 5)
				{
					continue;
				}
				int y = 84 + 24 * place++;
				g.SetColor(AppData.COLOR_TEXT_BLACK);
				g.DrawString(Replace(LT("<0>位"), "" + place), 22, y + 4, 1);
				apdat_.resCom_.seb[104].DrawFrame(g, 50, y + 2, apdat_.resCom_.img, m.icon_, -1);
				g.DrawString(m.name_, 70, y + 4, 1);
				g.DrawString(Replace(LT("<0>着"), "" + m.salesCount_), 214, y + 4, 4);
			}
		}

		/// <summary>The forecast (41) of the weather and economy, six months of the next twelve from scrollValue_.</summary>
		private void DrawForecast(Graphics g)
		{
			DrawGoodsWindow(g, "予報");
			DrawArrows(g);
			g.DrawString("これからの天気と景気", 120, 64, 2);
			GameView.AddTouch(g, 12, 224, 78, 3, 124, 262144, TouchOption.Create(12, 6, 262144));
			for (int i = 0; i < 6; i++)
			{
				int m = (apdat_.save_.ints[5] + 1 + scrollValue_ + i) % 12, y = 84 + 19 * i;
				g.SetColor(AppData.COLOR_TEXT_BLACK);
				g.DrawString(Replace(LT("<0>月"), "" + (m + 1)), 40, y, 4);
				g.SetColor(AppData.WEATHER_TEXT_COLOR[apdat_.forecastWeather_[m]]);
				g.DrawString(LT(AppData.WEATHER_TEXT[apdat_.forecastWeather_[m]]), 100, y, 2);
				g.SetColor(AppData.WEATHER_TEXT_COLOR[apdat_.forecastEconomy_[m]]);
				g.DrawString(LT(AppData.ECONOMY_TEXT[apdat_.forecastEconomy_[m]]), 170, y, 2);
			}
		}

		/// <summary>The clothes maker_ offers (60): each with its price, and the friendship it needs when not reached.</summary>
		private void DrawContractCloth(Graphics g)
		{
			DrawGoodsWindow(g, "契約品");
			apdat_.resCom_.seb[104].DrawFrame(g, 21, 61, apdat_.resCom_.img, maker_.icon_, -1);
			g.DrawString(maker_.name_, 38, 64, 1);
			if (clothList_.Size() == 0)
			{
				g.DrawString("契約できる服はありません", 120, 130, 2);
				return;
			}
			for (int i = 0; i < 5 && scrollValue_ + i < clothList_.Size(); i++)
			{
				int y = DrawListRow(g, i, clothList_.Size());
				Cloth c = (Cloth)clothList_.ElementAt(scrollValue_ + i);
				apdat_.resCom_.seb[23].DrawFrame(g, 22, y + 1, apdat_.resCom_.img, c.icon_, -1);
				g.DrawString(c.name_, 46, y + 1, 1);
				g.DrawString(LT("定価") + " " + GetMoneyText(c.price_), 46, y + 12, 1);
				bool locked = maker_.friendship_ < c.contractFriendship_;
				g.SetColor(locked ? AppData.COLOR_TEXT_GRAY : AppData.COLOR_TEXT_BLUE);
				g.DrawString(locked ? Replace(LT("友好度<0>で契約"), "" + c.contractFriendship_) : LT("契約できます"), 206, y + 6, 4);
			}
			g.SetColor(AppData.COLOR_TEXT_BLACK);
			g.DrawString("決定キーで取扱商品に加えます", 120, 206, 2);
		}

		/// <summary>The coordinate a customer asks for (42): the two clothes chosen, the button, and their stats against the target.</summary>
		private void DrawCoordinate(Graphics g)
		{
			apdat_.DrawWindow(g, 222, 180, 25, "コーディネート");
			apdat_.DrawBox(g, 14, 78, 222, 176);
			DrawAsker(g, chara_, "<0>さんの要望", 22, 62);
			g.SetColor(AppData.COLOR_TEXT_BLUE);
			g.DrawString(coordinate_.name_, 120, 82, 2);
			for (int i = 0; i < 2; i++)
			{
				int y = 98 + 24 * i;
				Cloth c = coordinateClothes_[i];
				if (select_ == i)
				{
					g.SetColor(AppData.COLOR_SELECT_FILL);
					g.FillRect(18, y - 2, 200, 24);
				}
				GameView.AddTouch(g, 11, 18, y - 2, 200, 24, 131072 | i);
				g.SetColor(AppData.COLOR_TEXT_BLACK);
				g.DrawString(Replace(LT("<0>着目"), "" + (i + 1)), 22, y + 5, 1);
				if (c == null)
				{
					g.SetColor(AppData.COLOR_TEXT_GRAY);
					g.DrawString("（未選択）", 90, y + 5, 1);
					continue;
				}
				DrawClothIcon(g, 60, y - 3, c);
				g.DrawString(c.name_, 90, y + 5, 1);
			}
			DrawButton(g, "決定", 120, 155, select_ == 2, 131072 | 2);
			DrawCoordinateBars(g, CoordinateTotal());
		}

		/// <summary>The verdict of a coordinate (72): its clothes and stats, success or not after frame 15, the OK at frame 30.</summary>
		private void DrawCoordinateConfirm(Graphics g)
		{
			apdat_.DrawWindow(g, 222, 180, 25, "コーデ判定");
			apdat_.DrawBox(g, 14, 78, 222, 176);
			DrawAsker(g, chara_, "<0>さんの要望", 22, 62);
			for (int i = 0; i < 2; i++)
			{
				DrawClothIcon(g, 24 + 100 * i, 82, coordinateClothes_[i]);
				g.SetColor(AppData.COLOR_TEXT_BLACK);
				g.DrawString(coordinateClothes_[i].name_, 52 + 100 * i, 90, 1);
			}
			if (frame_ >= 15)
			{
				SetFontSize12(g);
				g.SetColor((value_ == 1) ? AppData.COLOR_TEXT_BLUE : AppData.COLOR_TEXT_RED);
				g.DrawString(LT((value_ == 1) ? "コーディネート成功！" : "要望に届きません…"), 120, 130, 2);
				apdat_.SetFontSizeToSmall(g);
			}
			DrawCoordinateBars(g, CoordinateTotal());
			if (frame_ >= 30)
			{
				GameView.AddTouch(2);
			}
		}

		/// <summary>An item used (29): the item, then on whom or what, then the OK at frame 58.</summary>
		private void DrawItemUse(Graphics g)
		{
			apdat_.DrawWindow(g, 220, 180, 25, "アイテム使用");
			apdat_.DrawBox(g, 18, 76, 220, 196);
			apdat_.resCom_.seb[TYPE_CLOTH_LIST].DrawFrame(g, 104, 90, apdat_.resCom_.img, 0, -1);
			apdat_.DrawItemIcon(g, 104, 90, item_);
			g.SetColor(AppData.COLOR_TEXT_BLUE);
			SetFontSize12(g);
			g.DrawString(item_.name_, 120, 132, 2);
			apdat_.SetFontSizeToSmall(g);
			if (frame_ >= 20)
			{
				string target = (cloth_ != null) ? cloth_.name_ : (selHuman_ != null) ? Replace(LT("<0>さん"), selHuman_.chara_.lastName_) : (chip_ != null) ? chip_.model_.name_ : null;
				g.SetColor(AppData.COLOR_TEXT_BLACK);
				g.DrawString((target == null) ? LT("使いました") : Replace(LT("<0>に使いました"), target), 120, 156, 2);
			}
			DrawOk(g, 58);
		}

		/// <summary>A plan (34): who asks, its kind, cost and state, and what it works on; a new one says so.</summary>
		private void DrawRequestDetail(Graphics g)
		{
			string title = LT("要望詳細");
			if (requests_.Size() > 1)
			{
				title += " " + (requests_.IndexOf(request_) + 1) + "/" + requests_.Size();
			}
			DrawGoodsWindow(g, title);
			if (requests_.Size() > 1)
			{
				DrawArrows(g);
			}
			g.SetColor(AppData.COLOR_TEXT_BLUE);
			g.DrawString((value_ == -1) ? LT("新しい計画が届きました") : LT(PLAN_TYPE_TEXT[request_.type_]), 120, 64, 2);
			if (request_.chara_ >= 0)
			{
				DrawAsker(g, apdat_.characters_[request_.chara_], "<0>さんより", 22, 84);
			}
			SetFontSize12(g);
			g.SetColor(AppData.COLOR_TEXT_BLACK);
			g.DrawString(request_.GetName(), 120, 106, 2);
			apdat_.SetFontSizeToSmall(g);
			g.DrawString(LT("種類") + " " + LT(PLAN_TYPE_TEXT[request_.type_]), 22, 128, 1);
			bool floor = request_.type_ == 4 || request_.type_ == 6;
			long price = floor ? apdat_.GetMinimumFloorPrice() : request_.price_;
			g.DrawString(LT("費用"), 22, 146, 1);
			g.SetColor((apdat_.save_.lngs[0] < price) ? AppData.COLOR_TEXT_RED : AppData.COLOR_TEXT_BLUE);
			g.DrawString((price <= 0) ? LT("無料") : GetMoneyText(price) + (floor ? "〜" : ""), 214, 146, 4);
			g.SetColor(AppData.COLOR_TEXT_BLACK);
			if (request_.type_ == 1)
			{
				g.DrawString(game.Map.FLOOR_NAME[request_.GetFloor()] + " " + apdat_.stages_[request_.GetStageID()].name_, 22, 164, 1);
			}
			else if (request_.type_ == 2)
			{
				g.DrawString(request_.coordinate_.name_, 22, 164, 1);
			}
			if (request_.state_ == 2)
			{
				g.SetColor(AppData.COLOR_TEXT_RED);
				g.DrawString("現在実行中です", 120, 184, 2);
				return;
			}
			g.DrawString("決定キーで実行します", 120, 206, 2);
			GameView.AddTouch(g, 2, 14, 202, 208, 16, Canvas.KEY_SELECT);
		}

		/// <summary>A plan finished (69): the plan, and the floor it opened.</summary>
		private void DrawRequestConfirm(Graphics g, Font font)
		{
			DrawGoodsWindow(g, "計画完了");
			if (request_.chara_ >= 0)
			{
				DrawAsker(g, apdat_.characters_[request_.chara_], "<0>さんより", 22, 84);
			}
			font.SetSize(12, true);
			g.SetFont(font);
			g.SetColor(AppData.COLOR_TEXT_BLUE);
			g.DrawString(request_.GetName(), 120, 108, 2);
			apdat_.SetFontSizeToSmall(g);
			g.SetColor(AppData.COLOR_TEXT_BLACK);
			g.DrawString(LT("計画が完了しました！"), 120, 132, 2);
			if (floor_ >= 0)
			{
				g.DrawString(Replace(LT("<0>が使えるようになりました"), game.Map.FLOOR_NAME[floor_]), 120, 150, 2);
			}
			GameView.AddTouch(2);
		}

		/// <summary>The extension (31) of floor_: the floor type chosen with LEFT and RIGHT, its clerks and price.</summary>
		private void DrawEnlargeShop(Graphics g)
		{
			DrawGoodsWindow(g, "増築");
			g.DrawString(Replace(LT("<0>を増築します"), game.Map.FLOOR_NAME[floor_]), 120, 64, 2);
			FloorData fd = (FloorData)floorData_.ElementAt(select_);
			GameView.AddTouch(g, 1, 30 - frame_ % 20 / 5, 92, apdat_.resCom_.seb[4], 3, 16);
			GameView.AddTouch(g, 1, 200 + frame_ % 20 / 5, 92, apdat_.resCom_.seb[4], 1, 18);
			SetFontSize12(g);
			g.DrawString(fd.name_, 120, 94, 2);
			apdat_.SetFontSizeToSmall(g);
			g.DrawString(Replace(LT("店員 <0>人まで"), "" + fd.clerkLength_), 120, 122, 2);
			g.SetColor((apdat_.save_.lngs[0] < fd.price_) ? AppData.COLOR_TEXT_RED : AppData.COLOR_TEXT_BLUE);
			g.DrawString(LT("費用") + " " + GetMoneyText(fd.price_), 120, 142, 2);
			g.SetColor(AppData.COLOR_TEXT_BLACK);
			g.DrawString("決定キーで実行します", 120, 206, 2);
			GameView.AddTouch(g, 2, 14, 202, 208, 16, Canvas.KEY_SELECT);
		}

		/// <summary>The sales (45): this year's income, expenses and profit, and the profit of each of the last twelve months.</summary>
		private void DrawSalesInfo(Graphics g)
		{
			DrawGoodsWindow(g, "売上情報");
			long[] lngs = apdat_.save_.lngs;
			long income = 0, expense = 0;
			for (int i = 0; i < 6; i++)
			{
				income += lngs[6 + i];
				expense += lngs[12 + i];
			}
			long[] month = { income, expense, income - expense };
			string[] names = { "今年の収入", "今年の支出", "今年の利益" };
			for (int i = 0; i < 3; i++)
			{
				g.SetColor(AppData.COLOR_TEXT_BLUE);
				g.DrawString(LT(names[i]), 22, 82 + 13 * i, 1);
				g.SetColor((month[i] < 0) ? AppData.COLOR_TEXT_RED : AppData.COLOR_TEXT_BLACK);
				g.DrawString(GetMoneyText(month[i]), 214, 82 + 13 * i, 4);
			}
			long[] sales = apdat_.monthlySales_;
			for (int i = 0; i < sales.Length; i++)
			{
				// The last is the month just closed.
				int x = 22 + i / 6 * 100, y = 134 + i % 6 * 11;
				g.SetColor(AppData.COLOR_TEXT_BLACK);
				g.DrawString(Replace(LT("<0>月"), "" + (((apdat_.save_.ints[5] + i - sales.Length) % 12 + 12) % 12 + 1)), x, y, 1);
				g.SetColor((sales[i] < 0) ? AppData.COLOR_TEXT_RED : AppData.COLOR_TEXT_BLACK);
				g.DrawString(GetMoneyText(sales[i]), x + 92, y, 4);
			}
			g.SetColor(AppData.COLOR_TEXT_BLUE);
			g.DrawString("月別の利益", 22, 121, 1);
		}

		/// <summary>The trophies (46): the name and explanation of each earned, "？？？？？" for the others.</summary>
		private void DrawTrophyList(Graphics g)
		{
			Trophy[] list = apdat_.trophies_;
			DrawGoodsWindow(g, Replace(LT("トロフィー <0>/<1>"), apdat_.GetVisibleTrophyCount() + "\t" + list.Length));
			for (int i = 0; i < 5 && scrollValue_ + i < list.Length; i++)
			{
				int y = DrawListRow(g, i, list.Length);
				Trophy t = list[scrollValue_ + i];
				g.DrawString(t.visible_ ? t.name_ : "？？？？？", 24, y + 1, 1);
				if (t.visible_)
				{
					g.SetColor(AppData.COLOR_TEXT_GRAY);
					g.DrawString(t.explain_, 24, y + 12, 1);
				}
				if (t.new_)
				{
					apdat_.resCom_.seb[120].DrawFrame(g, 190, y, apdat_.resCom_.img, frame_ / 8 % 2, -1);
				}
			}
		}

		/// <summary>The jobs (63): each found with the people holding it, "？？？？" for the others.</summary>
		private void DrawJobList(Graphics g)
		{
			Job[] list = apdat_.jobs_;
			DrawGoodsWindow(g, Replace(LT("職業一覧 <0>/<1>"), apdat_.GetVisibleJobCount() + "\t" + list.Length));
			for (int i = 0; i < 5 && scrollValue_ + i < list.Length; i++)
			{
				int y = DrawListRow(g, i, list.Length);
				Job j = list[scrollValue_ + i];
				g.DrawString(j.visible_ ? j.name_ : "？？？？", 24, y + 6, 1);
				if (j.visible_)
				{
					g.DrawString(Replace(LT("<0>人"), "" + apdat_.jobHumanNum_[j.id_]), 200, y + 6, 4);
				}
				if (j.new_)
				{
					apdat_.resCom_.seb[120].DrawFrame(g, 190, y, apdat_.resCom_.img, frame_ / 8 % 2, -1);
				}
			}
		}

		/// <summary>The ranking (67): the rival shops and this shop by their sales; this shop out of it ("圏外") without a profit.</summary>
		private void DrawRankingList(Graphics g)
		{
			int[] order = RankOrder();
			DrawGoodsWindow(g, "売上ランキング");
			g.DrawString(Replace(LT("<0>月の売上"), "" + LastMonth()), 120, 64, 2);
			for (int i = 0; i < 5 && scrollValue_ + i < order.Length; i++)
			{
				int y = DrawListRow(g, i, order.Length), e = order[scrollValue_ + i];
				bool unranked = e < 0 && apdat_.GetSalesRanking() == int.MaxValue;
				g.SetColor((e < 0) ? AppData.COLOR_TEXT_BLUE : AppData.COLOR_TEXT_BLACK);
				g.DrawString(unranked ? LT("圏外") : Replace(LT("<0>位"), "" + (scrollValue_ + i + 1)), 24, y + 6, 1);
				g.DrawString((e < 0) ? apdat_.save_.strs[0] : apdat_.rankingData_[e].name_, 60, y + 6, 1);
				g.DrawString(GetMoneyText(RankSales(e)), 206, y + 6, 4);
			}
		}

		/// <summary>This shop's ranking result (68): its place, its profit, and the shop just above it.</summary>
		private void DrawRankingResult(Graphics g)
		{
			DrawGoodsWindow(g, Replace(LT("<0>月のランキング"), "" + LastMonth()));
			g.DrawString(apdat_.save_.strs[0], 120, 64, 2);
			int rank = apdat_.GetSalesRanking();
			SetFontSize12(g);
			g.SetColor(AppData.COLOR_TEXT_BLUE);
			g.DrawString((rank == int.MaxValue) ? LT("圏外") : Replace(LT("<0>位"), "" + rank), 120, 96, 2);
			apdat_.SetFontSizeToSmall(g);
			g.SetColor(AppData.COLOR_TEXT_BLACK);
			g.DrawString(LT("利益") + " " + GetMoneyText(RankSales(-1)), 120, 120, 2);
			int[] order = RankOrder();
			int above = System.Array.IndexOf(order, -1) - 1;
			g.DrawString((above < 0) ? LT("トップです！") : Replace(LT("<0>まで あと<1>"), apdat_.rankingData_[order[above]].name_ + "\t" + GetMoneyText(RankSales(order[above]) - RankSales(-1))), 120, 144, 2);
			g.DrawString("決定キーで一覧を見る", 120, 206, 2);
			GameView.AddTouch(g, 2, 14, 202, 208, 16, Canvas.KEY_SELECT);
		}

		/// <summary>The month's ranking announced (71): see it or not.</summary>
		private void DrawRankingConfirm(Graphics g)
		{
			DrawGoodsWindow(g, "ランキング発表");
			g.DrawString(Replace(LT("<0>月の売上ランキングが"), "" + LastMonth()), 120, 100, 2);
			g.DrawString(LT("発表されました。"), 120, 118, 2);
			DrawButton(g, "見る", 80, 160, select_ == 0, 131072);
			DrawButton(g, "閉じる", 160, 160, select_ == 1, 131072 | 1);
		}

		/// <summary>The shop's settings (53): the price setting (save_.ints[40]) the sales add to every price.</summary>
		private void DrawShopSetting(Graphics g)
		{
			DrawGoodsWindow(g, "お店の設定");
			g.SetColor(AppData.COLOR_TEXT_BLUE);
			g.DrawString("販売価格", 22, 88, 1);
			for (int i = 0; i < AppData.SHOP_SETTING_PRICE.Length; i++)
			{
				int p = AppData.SHOP_SETTING_PRICE[i];
				DrawButton(g, ((p > 0) ? "+" : (p == 0) ? "±" : "") + p + "%", 38 + 41 * i, 112, i == select_, 131072 | i);
			}
			g.DrawString(LT("価格を上げると利益が増えますが"), 120, 146, 2);
			g.DrawString(LT("お客様は買いにくくなります"), 120, 162, 2);
			g.DrawString("左右で変更します", 120, 206, 2);
		}
	}
}
