/*
 * Plays the game through GameMain with arrow, Return, F1 and F2 presses and frame runs from the
 * Play helpers, then checks the static game data that the screens change: money in
 * Data.save_.lngs[0], floor 1's map chips and their racks, and the clerk lists in Data.clerks_.
 * Each test starts from Begin(). Select, ClerkMenu, Hire and OrderNow chain key presses into the
 * paths most tests share. Talks sits between steps so that talk windows opened on the way do not
 * take the next key.
 */
using System.Linq;
using bririlin.unity.form;
using data;
using form;
using game;
using main;
using UnityEngine;
using Xunit;
using static tests.Play;

namespace tests
{
	/// <summary>Building and racks, and the clerks, played through their screens.</summary>
	public class BuildAndStaffTests
	{
		/// <summary>
		/// Key aliases for the press sequences; F1 and F2 are spelled out where used.
		/// </summary>
		const KeyCode L = KeyCode.LeftArrow, U = KeyCode.UpArrow, R = KeyCode.RightArrow, D = KeyCode.DownArrow, OK = KeyCode.Return;
		/// <summary>
		/// Null whenever the top form is not a SubForm, such as the game form itself, so reading
		/// Top.text_ then throws.
		/// </summary>
		static SubForm Top => FormManager.GetInstance().GetTopForm() as SubForm;
		static long Money => Data.save_.lngs[0];
		/// <summary>The small hanger with the T-shirt, and the register, of a new game.</summary>
		static MapChip Rack => Data.map_[1].chips_[0][1];
		/// <summary>
		/// Floor 1's chip at row 4, column 7; the register test checks that it holds model 37.
		/// </summary>
		static MapChip Register => Data.map_[1].chips_[4][7];

		/// <summary>Runs frames, closing the talk windows that open on the way.</summary>
		static void Talks(GameMain g)
		{
			// quiet counts frames in a row with no talk window on top (TopType 0); closing one
			// resets it. From a window: press, then three quiet frames end the loop; with none,
			// four frames. It never ends if windows keep opening.
			for (int quiet = 0; quiet < 4; quiet++)
			{
				if (TopType == 0)
				{
					Press(g, OK);
					quiet = 0;
				}
				else g.Update();
			}
		}

		static MapChip Empty()
		{
			// The first free 1×1 chip in row order, skipping covered chips and layout 2; First
			// throws if floor 1 has none.
			return Data.map_[1].chips_.SelectMany(r => r).First(c => c.model_ == null && c.parent_ == null && c.layout_ != 2 && c.cellWidth_ == 1 && c.cellHeight_ == 1);
		}

		/// <summary>Build mode, SELECT on chip: the build list on an empty chip, the fixture menu on a fixture.</summary>
		static void Select(GameMain g, MapChip chip)
		{
			// The chip is chosen before build mode starts, so the OK press acts on it.
			Data.SetSelectChip(chip);
			Data.frmGame_.ChangeState(1);
			Press(g, OK);
			Talks(g);
		}

		/// <summary>A row of the clerk submenu: 0 level up, 1 hire, 2 clerk list.</summary>
		static void ClerkMenu(GameMain g, int row)
		{
			Press(g, KeyCode.F1);
			// Moves down at most six rows until the submenu's selection is row 1; after six misses
			// OK is still pressed on whatever row is selected.
			for (int i = 0; i < 6 && Top.select_ != 1; i++) Press(g, D);
			Press(g, OK);
			for (int i = 0; i < row; i++) Press(g, D);
			Press(g, OK);
			Talks(g);
		}

		static void Hire(GameMain g)
		{
			// The OK confirms the candidate the hire screen shows first.
			ClerkMenu(g, 1);
			Press(g, OK);
			Talks(g);
		}

		[Fact]
		public void ARackBuiltWithAChosenClothIsPaidStockedAndSells()
		{
			var g = Begin();
			MapChip chip = Empty();
			Select(g, chip);
			// Two downs then OK pick the third entry. TopType 12 is the cloth choice. Its OK leads
			// to the build confirm, whose OK builds models_[2] with clothes_[1] and 10 items for
			// 15000.
			Keys(g, D, D, OK);
			Talks(g);
			Assert.Equal(12, TopType);
			Keys(g, OK);
			Assert.Equal(SubForm.TYPE_BUILD_CONFIRM, TopType);
			Keys(g, OK);
			Assert.Equal(Data.models_[2], chip.model_);
			Assert.Equal(Data.clothes_[1], chip.cloth_);
			Assert.Equal(10, chip.itemCount_);
			Assert.Equal(AppData.START_MONEY - 15000, Money);
			// With the first racks empty, what sells is the new rack's.
			foreach (MapChip c in new[] { Rack, Data.map_[1].chips_[0][2] }) c.itemCount_ = c.warehouse_ = 0;
			Until(g, 20 * 3600);
			Assert.True(Money > AppData.START_MONEY - 15000);
			Assert.True(chip.itemCount_ + chip.warehouse_ < 40);
		}

		[Fact]
		public void EquipmentIsPaidAndBuiltAtOnce()
		{
			var g = Begin();
			MapChip chip = Empty();
			Select(g, chip);
			// R then OK builds the equipment entry at once for 8000, with no return to the build
			// list (11).
			Keys(g, R, OK);
			Assert.Equal(Data.models_[10], chip.model_);
			Assert.Equal(AppData.START_MONEY - 8000, Money);
			Assert.NotEqual(11, TopType);
		}

		[Fact]
		public void TheBuildListChecksTheMoneyThenTheSize()
		{
			var g = Begin();
			MapChip chip = Empty();
			Select(g, chip);
			// 20000 is short for the first entry. 100000 passes the money check but fails on size,
			// and nothing is charged.
			Data.save_.lngs[0] = 20000;
			Keys(g, OK);
			Assert.Equal("お金が足りません。", Top.text_);
			Data.save_.lngs[0] = 100000;
			Keys(g, OK, OK);
			Assert.Equal("設置ｻｲｽﾞがあいません。", Top.text_);
			Keys(g, OK);
			Assert.Null(chip.model_);
			Assert.Equal(100000, Money);
		}

		[Fact]
		public void TheBuildListsDetailOpensOnlyOnAnEntry()
		{
			var g = Begin();
			Select(g, Empty());
			// No tenant is offered yet.
			Keys(g, L, KeyCode.F1);
			Assert.Equal(11, TopType);
			Keys(g, R, KeyCode.F1);
			Assert.Equal(SubForm.TYPE_BUILD_DETAIL, TopType);
		}

		[Fact]
		public void CancellingTheClothChoiceLeavesTheChipEmpty()
		{
			var g = Begin();
			MapChip chip = Empty();
			Select(g, chip);
			Keys(g, D, D, OK);
			Talks(g);
			// F2 in the cloth choice returns to the list without building or charging; a second F2
			// returns to the game form in build mode (state 1).
			Keys(g, KeyCode.F2);
			Assert.Null(chip.model_);
			Assert.Equal(11, TopType);
			Assert.Equal(AppData.START_MONEY, Money);
			// The list's own cancel goes back to build mode.
			Keys(g, KeyCode.F2);
			Assert.Same(Data.frmGame_, FormManager.GetInstance().GetTopForm());
			Assert.Equal(1, Data.frmGame_.state_);
		}

		/// <summary>The stock list's order settings of the T-shirt rack, left by order now (21).</summary>
		static GameMain OrderNow(int second = 0)
		{
			var g = Begin();
			// With second > 0, floor 1's chip at row 0, column 2 gets clothes_[second], which ties
			// it to the T-shirt rack in the every-rack order.
			if (second > 0) Data.map_[1].chips_[0][2].cloth_ = Data.clothes_[second];
			Data.SetSelectChip(Rack);
			Keys(g, R, R, OK);
			Talks(g);
			Assert.Equal(20, TopType);
			// Set the automatic order count to 5 and the condition to 3 (checked below), then open
			// order now (21).
			Keys(g, U, L, L, L, L, L, U, L, L, L, D, D, OK);
			Talks(g);
			Assert.Equal(21, TopType);
			Keys(g, D, L, L, L, L, L, L, D);
			return g;
		}

		[Fact]
		public void TheStockListSetsARacksOrdersAndOrdersNow()
		{
			var g = OrderNow();
			Assert.Equal(5, Rack.orderAutoCount_);
			Assert.Equal(3, Rack.orderAutoCondition_);
			Keys(g, OK);
			Assert.Equal(6, Rack.orderCount_);
			// Six pieces at 900 each: 5400 comes off the money.
			Assert.Equal(AppData.START_MONEY - 6 * 900, Money);
		}

		[Fact]
		public void TheOrderSettingsGoToEveryRackOnlyOnYes()
		{
			var g = Begin();
			MapChip other = Data.map_[1].chips_[0][2];
			int count = other.orderAutoCount_;
			Data.SetSelectChip(Rack);
			Keys(g, R, R, OK);
			Talks(g);
			// The sequence ends back on the stock list (20) without changing the other rack; the
			// OK, OK below applies the settings to it and closes the list (-1).
			Keys(g, U, L, L, L, L, L, U, L, L, L, D, D, L, OK, R, OK);
			Assert.Equal(20, TopType);
			Assert.Equal(count, other.orderAutoCount_);
			Keys(g, OK, OK);
			Assert.Equal(-1, TopType);
			Assert.Equal(5, other.orderAutoCount_);
			Assert.Equal(3, other.orderAutoCondition_);
		}

		[Fact]
		public void OrderNowForEveryRackOfTheMakerShowsTheMoneyItTakes()
		{
			var g = OrderNow(1);
			Keys(g, U, U, L, D, D);
			// Texts drawn in the last frame; the total is the text drawn right after the 合計
			// caption, compared with the money spent, formatted by GetJPMoney.
			var texts = bririlin.unity.ui.Canvas.GetInstance().GetGraphics().drawn_.Select(d => d.text_).ToList();
			string total = texts[texts.IndexOf("合計") + 1];
			Keys(g, OK);
			Assert.Equal(AppData.GetJPMoney(AppData.START_MONEY - Money), total);
		}

		[Fact]
		public void OrderNowWithTooLittleMoneyChangesNothing()
		{
			var g = OrderNow();
			Data.save_.lngs[0] = 5000;
			Keys(g, OK);
			Assert.Equal("お金が足りません。", Top.text_);
			Assert.Equal(0, Rack.orderCount_);
			Assert.Equal(5000, Money);
			// For every rack of the maker: enough for this rack's order alone.
			g = OrderNow(1);
			Keys(g, U, U, L, D, D);
			// Exactly one rack's order (6 × 900 = 5400) is too little for both racks of the maker,
			// so neither rack is ordered.
			Data.save_.lngs[0] = 6 * 900;
			Keys(g, OK);
			Assert.Equal("お金が足りません。", Top.text_);
			Assert.Equal(0, Rack.orderCount_ + Data.map_[1].chips_[0][2].orderCount_);
			Assert.Equal(6 * 900, Money);
		}

		[Fact]
		public void AFixtureMovesOntoAChipOfTheSameSize()
		{
			var g = Begin();
			MapChip from = Rack, to = Empty();
			Cloth cloth = from.cloth_;
			Select(g, from);
			// L then OK starts a move (state 3); OK on the target moves the fixture and cloth and
			// returns to state 0.
			Keys(g, L, OK);
			Assert.Equal(3, Data.frmGame_.state_);
			Data.SetSelectChip(to);
			Press(g, OK);
			Assert.Null(from.model_);
			Assert.Equal(cloth, to.cloth_);
			Assert.Equal(0, Data.frmGame_.state_);
		}

		[Fact]
		public void TheLastRegisterCanNeitherMoveNorGo()
		{
			var g = Begin();
			const string Refused = "レジを壊せません。\nお店に１つは必要です。";
			Select(g, Register);
			// The refusal comes both from OK on the fixture menu and from F1; the last F2 leaves
			// the menu.
			Keys(g, OK);
			Assert.Equal(Refused, Top.text_);
			Keys(g, OK, KeyCode.F1);
			Assert.Equal(Refused, Top.text_);
			Keys(g, OK, KeyCode.F2);
			// Nor can a rack take its place.
			Select(g, Rack);
			Keys(g, L, OK);
			Data.SetSelectChip(Register);
			// A rack moved onto the register is refused, and the register keeps model 37 in its
			// normal state.
			Press(g, OK);
			Assert.Equal("レジを移動できません。", Top.text_);
			Assert.Equal(37, Register.model_.id_);
			Assert.Equal(MapChip.STATE_NORMAL, Register.state_);
		}

		[Fact]
		public void AnUpgradeRaisesTheRacksLevelAndCapacity()
		{
			var g = Begin();
			Select(g, Rack);
			Keys(g, OK);
			Assert.Equal(SubForm.TYPE_REINFORCEMENT_RACK, TopType);
			// The upgrade costs 9000. It finishes only after state 0 and frames run, checked one
			// frame at a time for up to 500 frames.
			Keys(g, OK);
			Assert.Equal(AppData.START_MONEY - 9000, Money);
			Data.frmGame_.ChangeState(0);
			for (int i = 0; i < 500 && !Rack.IsBuildFinish(); i++) Frames(g, 1);
			Assert.Equal(2, Rack.cloth_.lv_);
			Assert.Equal(19, Rack.capacity_);
			Assert.Equal(16, Rack.preParameter_[0]);
		}

		[Fact]
		public void AnUpgradeIsRefusedAtLevelFiveAndWhenMoneyIsShort()
		{
			var g = Begin();
			// Level 5 is refused at once. At level 1, 1000 fails on money, and the rack is left
			// finished, not building.
			Rack.cloth_.lv_ = 5;
			Select(g, Rack);
			Keys(g, OK);
			Assert.Equal("レベルが最大です。", Top.text_);
			Rack.cloth_.lv_ = 1;
			Data.save_.lngs[0] = 1000;
			Keys(g, OK, OK, OK, OK);
			Assert.Equal("お金が足りません。", Top.text_);
			Assert.Equal(1000, Money);
			Assert.True(Rack.IsBuildFinish());
		}

		[Fact]
		public void ChangingARacksGoodsStocksTheNewCloth()
		{
			var g = Begin();
			Cloth old = Rack.cloth_;
			Select(g, Rack);
			Keys(g, U, OK);
			Talks(g);
			Assert.Equal(SubForm.TYPE_CHANGE_CLOTH, TopType);
			// OK, OK pick clothes_[1] for free, and the old cloth's reference count drops to 0.
			Keys(g, OK, OK);
			Assert.Equal(Data.clothes_[1], Rack.cloth_);
			Assert.Equal(0, old.refCount_);
			Assert.Equal(AppData.START_MONEY, Money);
		}

		[Fact]
		public void ADemolishedRackComesDownAndFreesItsCloth()
		{
			var g = Begin();
			Cloth cloth = Rack.cloth_;
			Select(g, Rack);
			// F1 starts the demolition (STATE_DESTROY); after 40 frames the chip is empty and its
			// cloth is freed.
			Keys(g, KeyCode.F1);
			Assert.Equal(MapChip.STATE_DESTROY, Rack.state_);
			Frames(g, 40);
			Assert.Null(Rack.model_);
			Assert.Equal(0, cloth.refCount_);
		}

		[Fact]
		public void AHiredClerkTakesASeatAndWalksInWhenTheShopOpens()
		{
			var g = Begin();
			ClerkMenu(g, 1);
			Assert.Equal(15, TopType);
			Human h = (Human)Top.humans_.ElementAt(0);
			// Each value stands right of its caption.
			var drawn = bririlin.unity.ui.Canvas.GetInstance().GetGraphics().drawn_;
			// The text drawn on the caption's row nearest to its right; First throws if the
			// caption was not drawn.
			string Value(string caption)
			{
				var c = drawn.First(d => d.text_ == caption);
				return drawn.Where(d => d.y_ == c.y_ && d.x_ > c.x_).OrderBy(d => d.x_).First().text_;
			}
			Assert.Equal(new[] { h.chara_.GetCharisma(), h.chara_.GetSense(), h.chara_.GetRepair(), h.chara_.GetSpeed() },
				new[] { "ｶﾘｽﾏ", "ｾﾝｽ", "補充", "速さ" }.Select(c => int.Parse(Value(c))));
			Press(g, OK);
			Talks(g);
			// The candidate joins floor 1 after the first clerk; hiring takes no money at once,
			// and after 11 * 3600 he is in the shop.
			Assert.Equal(new[] { Data.clerks_[1][0], h }, Data.clerks_[1]);
			Assert.Equal(AppData.START_MONEY, Money);
			Until(g, 11 * 3600);
			Assert.True(h.inShop_);
		}

		[Fact]
		public void HiringEachCandidateToTheLastLogsNothing()
		{
			var g = Begin();
			// Floor 2 is opened as type 0 for more room. Console.Error is captured so that the
			// last hire, and the menu that follows it, must log nothing; it is restored even if an
			// assert throws.
			Data.map_[2].ChangeFloorType(0);
			Data.map_[2].enable_ = true;
			var err = new System.IO.StringWriter();
			var old = System.Console.Error;
			System.Console.SetError(err);
			try
			{
				// Hires until ClerkMenu no longer reaches the hire screen (15).
				for (ClerkMenu(g, 1); TopType == 15; ClerkMenu(g, 1))
				{
					Press(g, OK);
					Talks(g);
					Assert.Equal(-1, TopType);
				}
			}
			finally { System.Console.SetError(old); }
			Assert.Equal("雇用できる店員がいません。", Top.text_);
			Assert.Equal("", err.ToString());
		}

		[Fact]
		public void TheProfilePagesThroughTheClerksAndTheirTalents()
		{
			var g = Begin();
			Hire(g);
			ClerkMenu(g, 2);
			Keys(g, OK);
			Assert.Equal(14, TopType);
			Assert.Equal(Data.clerks_[1][0], Top.selHuman_);
			Keys(g, R);
			Assert.Equal(Data.clerks_[1][1], Top.selHuman_);
			Keys(g, D, D, D);
			Assert.Equal(1, Top.page_);
		}

		[Fact]
		public void ALevelUpSpendsMedalsAndRaisesTheTalentAndTheSalary()
		{
			var g = Begin();
			// Three medals; the level-up leaves 1, so it costs 2.
			Data.save_.ints[AppData.SAVE_MEDAL] = 3;
			Character c = Data.clerks_[1][0].chara_;
			Talent t = (Talent)c.talents_.ElementAt(0);
			int sense = c.GetSense(), salary = c.salary_;
			ClerkMenu(g, 0);
			Keys(g, OK);
			Assert.Equal(28, TopType);
			Assert.Equal(1, Data.GetMedal());
			for (int i = 0; i < 130; i++) g.Update();
			Keys(g, OK);
			Assert.Equal(2, t.lv_);
			Assert.Equal(sense + t.talentData_.bonusSense_, c.GetSense());
			// The raise is 5% of the salary, cut to whole hundreds by integer division: 150000 /
			// 20 = 7500, / 100 = 75, × 100 = 7500; 1900 gives 95, then 0, so no raise.
			Assert.Equal(salary + salary / 20 / 100 * 100, c.salary_);
		}

		[Fact]
		public void ATalentLearnedAtALevelUpAddsItsBonusAtOnce()
		{
			var g = Begin();
			Character c = Data.clerks_[1][0].chara_;
			Talent t = (Talent)c.talents_.ElementAt(0);
			// One level short of the learn level, with the parameters recomputed so that sense
			// starts from that level.
			t.lv_ = t.talentData_.learnLevel_ - 1;
			c.UpdateParameter();
			int sense = c.GetSense();
			Data.save_.ints[AppData.SAVE_MEDAL] = 99;
			ClerkMenu(g, 0);
			Keys(g, OK);
			for (int i = 0; i < 130; i++) g.Update();
			Keys(g, OK);
			// 70 is the screen shown when the talent is learned; after its OK, sense holds both
			// the talent's bonus and the learned talent's.
			Assert.Equal(70, TopType);
			for (int i = 0; i < 40; i++) g.Update();
			Keys(g, OK);
			Assert.Equal(sense + t.talentData_.bonusSense_ + Data.talents_[t.talentData_.learnTalent_].bonusSense_, c.GetSense());
		}

		[Fact]
		public void ALevelUpWithTooFewMedalsChangesNothing()
		{
			var g = Begin();
			// One medal fails the check, and the medals and talent level stay as they were.
			Data.save_.ints[AppData.SAVE_MEDAL] = 1;
			ClerkMenu(g, 0);
			Keys(g, OK);
			Assert.Equal("メダルが足りません。", Top.text_);
			Assert.Equal(1, Data.GetMedal());
			Assert.Equal(1, ((Talent)Data.clerks_[1][0].chara_.talents_.ElementAt(0)).lv_);
		}

		[Fact]
		public void AClerkMovesToAnotherFloorOnly()
		{
			var g = Begin();
			// A finished extension opens the next floor.
			Data.map_[2].ChangeFloorType(0);
			Data.map_[2].enable_ = true;
			Human h = Data.clerks_[1][0];
			ClerkMenu(g, 2);
			// Second clerk-list row opens the change screen; OK on the same floor is refused, and
			// R then OK moves the clerk to floor 2.
			Keys(g, OK, D, OK);
			Talks(g);
			Assert.Equal(SubForm.TYPE_CLERK_CHANGE, TopType);
			Keys(g, OK);
			Assert.Equal("同じ階では入れ替えできません", Top.text_);
			Keys(g, OK, R, OK);
			Assert.Equal(2, h.chargeFloor_);
			Assert.Equal(new[] { h }, Data.clerks_[2]);
			Assert.Empty(Data.clerks_[1]);
		}

		[Fact]
		public void TheClerkListWorksOnEachFloorTypeTheExtensionOffers()
		{
			var g = Begin();
			// Each visible floor type in turn; F2 is pressed up to ten times until no form stands
			// above the game (-1).
			foreach (FloorData fd in Data.floorData_.Where(f => f.visible_))
			{
				Data.map_[2].ChangeFloorType(fd.id_);
				Data.map_[2].enable_ = true;
				ClerkMenu(g, 2);
				Keys(g, R, D, U, OK);
				Talks(g);
				Assert.Equal(15, TopType);
				Assert.Equal(2, Top.floor_);
				for (int i = 0; i < 10 && TopType != -1; i++) Press(g, KeyCode.F2);
			}
		}

		[Fact]
		public void ADismissedClerkIsPaidOffAndLeavesTheStaff()
		{
			var g = Begin();
			Hire(g);
			Human first = Data.clerks_[1][0], h = Data.clerks_[1][1];
			ClerkMenu(g, 2);
			// The second clerk's dismissal screen (16); L, OK agrees, and his salary is paid off
			// at once.
			Keys(g, D, OK, D, D, OK);
			Assert.Equal(16, TopType);
			Keys(g, L, OK);
			Assert.True(h.dismissal_);
			Assert.Equal(AppData.START_MONEY - h.chara_.salary_, Money);
			Talks(g);
			Keys(g, KeyCode.F2);
			// Up to 3000 Talks rounds until he has left the floor's clerk list.
			for (int i = 0; i < 3000 && Data.clerks_[1].Length > 1; i++) Talks(g);
			Assert.Equal(new[] { first }, Data.clerks_[1]);
		}

		[Fact]
		public void TheLastClerkCannotBeDismissed()
		{
			var g = Begin();
			ClerkMenu(g, 2);
			Keys(g, OK, D, D, OK, L, OK);
			Assert.Equal("店員の数を0人にすること\nはできません", Top.text_);
			Assert.False(Data.clerks_[1][0].dismissal_);
			Assert.Equal(AppData.START_MONEY, Money);
		}

		[Fact]
		public void HiringIsRefusedWhenNoSeatIsFree()
		{
			var g = Begin();
			// Two hires fill floor 1 to three clerks, so the next hire is refused.
			Hire(g);
			Hire(g);
			Assert.Equal(3, Data.clerks_[1].Length);
			ClerkMenu(g, 1);
			Assert.Equal("これ以上雇えません。", Top.text_);
		}
	}
}
