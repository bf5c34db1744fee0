/*
 * End-to-end tests of the shop's menus, contracts, items, plans and reports. They drive a real
 * game through Play's key helpers. xUnit builds a new class instance for each test, so every test
 * gets its own GameMain from the field initializer, plus ten frames in the constructor to clear
 * the opening talks. Menu, Keys, Confirm and CloseAll turn a path such as "main row 3, submenu 0,
 * OK" into key presses. Results are read from the SubForm on top of the FormManager stack and from
 * AppData's save arrays. MonthEnd puts the clock a few seconds before a month's last midnight, so
 * the next updates roll the month over.
 */
using System.Collections.Generic;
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
	public class GoodsAndPlanTests
	{
		/// <summary>
		/// Return confirms, F1 opens the main menu and F2 backs out of a window.
		/// </summary>
		const KeyCode OK = KeyCode.Return, DOWN = KeyCode.DownArrow, LEFT = KeyCode.LeftArrow, RIGHT = KeyCode.RightArrow;

		/// <summary>
		/// Null when the top form is not a SubForm, for example the main game screen.
		/// </summary>
		static SubForm Top => FormManager.GetInstance().GetTopForm() as SubForm;
		static long Money => Data.save_.lngs[0];

		/// <summary>
		/// Field initializers run before the constructor, so the game exists when the constructor
		/// runs its frames.
		/// </summary>
		readonly GameMain game = Start();

		public GoodsAndPlanTests()
		{
			Frames(game, 10);
		}

		void Press(KeyCode key) => Play.Press(game, key);

		/// <summary>Presses the keys, lets the screens below answer, then closes the talk windows opened.</summary>
		void Keys(params KeyCode[] keys)
		{
			// The extra Update after the keys lets the screens underneath react. After that, up to
			// 20 OK presses close talk windows (type 0); the cap keeps a talk that never closes
			// from hanging the test.
			foreach (KeyCode k in keys) Press(k);
			game.Update();
			for (int i = 0; i < 20 && TopType == 0; i++) Press(OK);
		}

		/// <summary>Main menu row (the menu keeps its cursor), then submenu row (-1 none).</summary>
		void Menu(int row, int sub)
		{
			Press(KeyCode.F1);
			// Counts the DOWN presses needed on a six-row menu that wraps. For example, with the
			// cursor on row 4 and target row 1: (1 - 4 + 6) % 6 = 3 presses, moving 4→5→0→1.
			for (int i = (row - Main.menu_.select_ + 6) % 6; i > 0; i--) Press(DOWN);
			Keys(OK);
			for (int i = 0; i < sub; i++) Press(DOWN);
			// A sub of -1 stops at the main row without confirming a submenu.
			if (sub >= 0) Keys(OK);
		}

		/// <summary>Runs to the next month end.</summary>
		void MonthEnd()
		{
			// Day 30, 30 seconds before midnight. Each frame adds 30 seconds, so the clock wraps
			// back to its morning value. The loop ends once the time drops below 40000, or after
			// ten updates.
			Data.save_.ints[6] = 30;
			Data.save_.ints[7] = 24 * 3600 - 30;
			for (int i = 0; i < 10 && Data.save_.ints[7] > 40000; i++) game.Update();
		}

		/// <summary>Confirms a window that takes its OK only after its reveal.</summary>
		void Confirm()
		{
			// Before the reveal has run its 80 updates, an OK is ignored.
			for (int i = 0; i < 80; i++) game.Update();
			Press(OK);
		}

		/// <summary>Closes the open windows; returns their types.</summary>
		List<int> CloseAll(int until = -2)
		{
			var seen = new List<int>();
			// The default until of -2 matches no window type, so every window is closed. Talks
			// (type 0) take OK and other windows take F2, with a cap of 30 presses.
			for (int i = 0; i < 30 && Top != null && TopType != until; i++)
			{
				seen.Add(TopType);
				Press(TopType == 0 ? OK : KeyCode.F2);
			}
			return seen;
		}

		void Offer(int request)
		{
			// Appear offers the request, and the next Update opens its notice; the notice is
			// closed with F2 so the plan list can be reached.
			Data.requestData_[request].Appear();
			game.Update();
			Assert.Equal(-1, Top.value_);
			Keys(KeyCode.F2);
		}

		[Fact]
		public void TheClothListOpensAClothsDetail()
		{
			Menu(0, 2);
			Assert.Equal(SubForm.TYPE_CLOTH_LIST, TopType);
			// In the cloth list, F1 opens the detail of the cloth under the cursor; here that is
			// the first cloth.
			Press(KeyCode.F1);
			Assert.Equal(SubForm.TYPE_CLOTH_INFO, TopType);
			Assert.Same(Data.clothes_[0], Top.cloth_);
		}

		[Fact]
		public void AContractTakesItsPriceAndItsClothGoesIntoTheCatalogue()
		{
			Menu(0, 1);
			// RIGHT moves from maker 0 to maker 1, then two OKs open and confirm its contract.
			Keys(RIGHT, OK, OK);
			Maker maker = Data.makers_[1];
			Assert.True(maker.contract_);
			Assert.Equal(AppData.START_MONEY - maker.contractPrice_, Money);
			Assert.Equal(SubForm.TYPE_CONTRACT_CLOTH, TopType);
			Keys(OK);
			// Confirming the contract window makes cloth 4 visible and opens the new-cloth notice.
			Assert.True(Data.clothes_[4].visible_);
			Assert.Equal(SubForm.TYPE_NEW_CLOTH, TopType);
		}

		[Fact]
		public void AContractIsRefusedWhenMoneyIsShort()
		{
			// 1000 is less than maker 0's contract price, so the contract is refused and nothing
			// is charged.
			Data.save_.lngs[0] = 1000;
			Menu(0, 1);
			Keys(OK);
			Assert.Equal("お金が足りません。", Top.text_);
			Assert.False(Data.makers_[0].contract_);
			Assert.Equal(1000, Money);
		}

		[Fact]
		public void TheForecastSwapsWithTheMakerRankingWhichASaleMoves()
		{
			Data.save_.ints[52] = 1; // what event 12 sets
			// Records three sales of cloth 6 at 3980 each; afterwards maker 1 is first in the
			// ranking.
			Data.characters_[0].UpdatePurchaseHistory(Data.clothes_[6], 3, 3980);
			Menu(3, 1);
			Assert.Equal(SubForm.TYPE_FORECAST, TopType);
			Keys(RIGHT);
			Assert.Equal(SubForm.TYPE_MAKER_RANKING, TopType);
			Assert.Equal(1, Data.makerRanking_[0]);
		}

		[Fact]
		public void AnItemIsUsedOneAtATimeAndRefusedWhenNoneIsLeft()
		{
			Item poster = Data.items_[4];
			poster.visible_ = true;
			poster.count_ = 1;
			int topic = Data.save_.ints[AppData.SAVE_TOPIC];
			Menu(3, 0);
			Keys(OK);
			Assert.Equal(SubForm.TYPE_ITEM_USE, TopType);
			// The item count drops when the use window opens, before Confirm. The topic value only
			// rises by value_ after the reveal is confirmed.
			Assert.Equal(0, poster.count_);
			Confirm();
			Assert.Equal(topic + poster.value_, Data.save_.ints[AppData.SAVE_TOPIC]);
			Assert.Equal(26, TopType);
			Keys(OK);
			// With the count at zero, choosing the item again gives the no-item message.
			Assert.Equal("アイテムがありません。", Top.text_);
		}

		[Fact]
		public void AFixtureItemWorksOnARackAndIsRefusedAtTheRegister()
		{
			Item kit = Data.items_[2];
			kit.visible_ = true;
			kit.count_ = 2;
			Menu(3, 0);
			Keys(OK);
			// A fixture item switches the main form to state 4, where SetSelectChip picks the
			// target chip.
			Assert.Equal(4, Main.state_);
			// The chip at row 4, column 7 is the register. The item is refused there, and neither
			// its count nor the register's bonus changes.
			MapChip register = Data.map_[1].chips_[4][7];
			Data.SetSelectChip(register);
			Keys(OK);
			Assert.Equal("アイテムを利用できない設備です", Top.text_);
			Assert.Equal(2, kit.count_);
			Assert.Equal(0, register.model_.itemBonusAppeal_);
			Keys(OK);
			// Chip [0][1] is a rack. Choosing it uses one kit, and after the reveal the rack's
			// model gains value_ as appeal bonus.
			Data.SetSelectChip(Data.map_[1].chips_[0][1]);
			Keys(OK);
			Assert.Equal(1, kit.count_);
			Confirm();
			Assert.Equal(kit.value_, Data.selChip_.model_.itemBonusAppeal_);
		}

		[Fact]
		public void ClerkAndClothItemsWorkOnWhatIsChosen()
		{
			Item novelty = Data.items_[3], tag = Data.items_[0];
			novelty.visible_ = tag.visible_ = true;
			novelty.count_ = tag.count_ = 1;
			Character clerk = Data.clerks_[1][0].chara_;
			Menu(3, 0);
			// Only items 0 and 3 are visible, so RIGHT moves from the tag to the novelty; the
			// later LEFT moves back to the tag.
			Keys(RIGHT, OK);
			Assert.Equal(SubForm.TYPE_CLERK_LIST_ITEM, TopType);
			Keys(OK);
			Confirm();
			Assert.Equal(novelty.value_, clerk.itemBonusCharisma_);
			Keys(LEFT, OK);
			Assert.Equal(SubForm.TYPE_CLOTH_ITEM, TopType);
			Keys(OK);
			Confirm();
			Assert.Equal(tag.value_, Data.clothes_[0].itemBonusPopularity_);
		}

		[Fact]
		public void TheYearlyBonusFollowsTheSalesCountBands()
		{
			Maker maker = Data.makers_[1];
			// Each tuple is (year sales count, multiplier). For example, with bonus_ b, 500 sales
			// pay 500 × b × 5.
			foreach (var (sold, mul) in new[] { (150, 1), (500, 5), (1500, 10), (2500, 20), (3500, 30) })
			{
				maker.yearSalesCount_ = sold;
				long before = Money;
				// The bonus window is pushed directly rather than waiting for a year end.
				FormManager.GetInstance().Push(new SubForm(SubForm.TYPE_MAKER_BONUS) { maker_ = maker });
				Confirm();
				Assert.Equal(before + sold * maker.bonus_ * mul, Money);
			}
		}

		[Fact]
		public void TheCombinationCatalogueScrollsOverThePairs()
		{
			// Scrolling down onto combination 1 clears its new_ mark.
			Data.combinations_[1].visible_ = Data.combinations_[1].new_ = true;
			Menu(4, 2);
			Assert.Equal(SubForm.TYPE_COMBINATION, TopType);
			Keys(DOWN);
			Assert.Equal(1, Top.select_);
			Assert.False(Data.combinations_[1].new_);
		}

		[Fact]
		public void ACoordinateRequestIsAnsweredWithTwoClothesOnTheRacks()
		{
			MapChip shelf = Data.map_[1].chips_[0][2];
			// Swaps the shelf's cloth and keeps the reference counts balanced: the old cloth is
			// released and the new one taken.
			shelf.cloth_.DownRefCount();
			shelf.cloth_ = Data.clothes_[2];
			shelf.cloth_.UpRefCount();
			Offer(1);
			Menu(2, -1);
			Keys(OK, OK);
			// Picks two clothes from the racks for the coordinate, then reaches its confirm
			// window.
			Keys(OK, OK, DOWN, OK, RIGHT, OK, DOWN, OK);
			Assert.Equal(SubForm.TYPE_COORDINATE_CONFIRM, TopType);
			Confirm();
			game.Update();
			Assert.Equal(2, Data.requestData_[1].state_);
			Assert.Equal(1, Data.requestData_[1].coordinate_.state_);
		}

		[Fact]
		public void ACustomersVisitsBringTheirCoordinateRequestWithItsNotice()
		{
			Data.characters_[2].visitCount_ = 8;
			var customer = new Human(Data.characters_[2]);
			// Running script 34 directly sets request 1 to state 1; the following Update opens
			// that request's detail.
			customer.AddScript(34);
			customer.Script();
			Assert.Equal(1, Data.requestData_[1].state_);
			game.Update();
			Assert.Equal(SubForm.TYPE_REQUEST_DETAIL, TopType);
			Assert.Same(Data.requestData_[1], Top.request_);
		}

		[Fact]
		public void EventsOpenTheDiscoveriesTheAnnouncementAndTheNewPlanNotice()
		{
			// Talk windows (type 0) are not recorded. The request detail is closed with F2 and
			// every other window is confirmed after its reveal.
			Data.ExecEvent(13, Data.eventData_);
			game.Update();
			var seen = new List<int>();
			for (int i = 0; i < 10 && Top != null; i++)
			{
				if (TopType != 0) seen.Add(TopType);
				if (TopType == SubForm.TYPE_REQUEST_DETAIL) Press(KeyCode.F2); else Confirm();
			}
			Assert.Equal(new[] { SubForm.TYPE_ANNOUNCE, SubForm.TYPE_REQUEST_DETAIL, SubForm.TYPE_NEW_CONTRACT }, seen);
			Assert.True(Data.makers_[2].visible_);
			Assert.Equal(1, Data.requestData_[3].state_);
		}

		[Fact]
		public void ACustomersWishIsAcceptedForItsPrice()
		{
			// Accepting the wish sets it to state 3, takes its price, raises the character's love
			// to 1 and counts 1 in save int 63.
			Offer(0);
			Menu(2, -1);
			Keys(OK, OK, OK);
			RequestData wish = Data.requestData_[0];
			Assert.Equal(3, wish.state_);
			Assert.Equal(AppData.START_MONEY - wish.price_, Money);
			Assert.Equal(1, Data.characters_[wish.chara_].love_);
			Assert.Equal(1, Data.save_.ints[63]);
		}

		[Fact]
		public void APlanIsRefusedWhileAnotherRunsAndWhenMoneyIsShort()
		{
			Offer(0);
			Offer(6);
			Menu(2, -1);
			// DOWN selects request 6, the stage plan, and accepting it sets floor 1's stage_ to 0.
			Keys(DOWN, OK, OK, OK);
			Assert.Equal(0, Data.map_[1].stage_);
			Menu(2, -1);
			Keys(OK, OK);
			Assert.Equal("他の計画を実行中です", Top.text_);
			// Once request 6 is marked state 3 it no longer blocks, so the refusal now comes from
			// the 100-yen balance. Request 0 stays offered.
			Data.requestData_[6].state_ = 3;
			Data.save_.lngs[0] = 100;
			Keys(OK, OK);
			Assert.Equal("お金が足りません。", Top.text_);
			Assert.Equal(1, Data.requestData_[0].state_);
		}

		[Fact]
		public void AStageEventDrawsItsVisitorsTillTheMonthEnd()
		{
			Character fan = Data.characters_[16];
			// Character 16 is not a visitor before the stage plan and is one while it runs.
			Assert.True(Data.visitorList_.IndexOf(fan) < 0);
			Offer(6);
			Menu(2, -1);
			Keys(OK, OK, OK);
			Assert.Equal(0, Data.map_[1].stage_);
			Assert.True(Data.visitorList_.IndexOf(fan) >= 0);
			MonthEnd();
			Assert.Contains(SubForm.TYPE_REQUEST_CONFIRM, CloseAll());
			// After the month end the stage is cleared to int.MaxValue, save int 64 counts 1 and
			// the fan leaves the visitor list.
			Assert.Equal(int.MaxValue, Data.map_[1].stage_);
			Assert.Equal(1, Data.save_.ints[64]);
			Assert.True(Data.visitorList_.IndexOf(fan) < 0);
		}

		[Fact]
		public void AStageVisitorsCardShowsItsJobAndPages()
		{
			Offer(6);
			Menu(2, -1);
			Keys(OK, OK, OK);
			Human fan = null;
			// Runs up to 20000 frames until a customer whose character type_ is 2 is inside the
			// shop.
			for (int i = 0; i < 20000 && fan == null; i++)
			{
				Frames(game, 1);
				for (int k = 0; k < Data.customers_.Size(); k++)
				{
					var h = (Human)Data.customers_.ElementAt(k);
					if (h.inShop_ && h.chara_.type_ == 2) fan = h;
				}
			}
			Assert.NotNull(fan);
			// RIGHT switches the main screen to the customer list.
			Press(RIGHT);
			game.Update();
			var err = new System.IO.StringWriter();
			var old = System.Console.Error;
			// Error output is captured so the final check can require that nothing was written to
			// it during the navigation.
			System.Console.SetError(err);
			try
			{
				// The list is rebuilt each frame, so a row may shift under the cursor: a card opened on another is closed.
				for (int i = 0; i < 200 && !(TopType == 24 && Top.chara_ == fan.chara_); i++)
					Press(TopType == 24 ? KeyCode.F2 : TopType == -1 && Main.customerList_.ElementAt(Main.select2_) != fan ? DOWN : OK);
				Assert.Equal(24, TopType);
				Assert.Same(fan.chara_, Top.chara_);
				int at = Top.characters_.IndexOf(fan.chara_);
				Assert.True(at >= 0);
				Press(RIGHT);
				// RIGHT pages to the next character and wraps with the modulo: from the last index
				// it goes to 0.
				Assert.Same(Top.characters_.ElementAt((at + 1) % Top.characters_.Size()), Top.chara_);
			}
			finally { System.Console.SetError(old); }
			Assert.Equal("", err.ToString());
		}

		[Fact]
		public void AnExtensionTakesItsPriceAndOpensItsFloorWhenDone()
		{
			Offer(3);
			Menu(2, -1);
			Keys(OK, OK);
			Assert.Equal(SubForm.TYPE_ENLARGE_SHOP, TopType);
			Assert.Equal(2, Top.floor_);
			Keys(OK, OK);
			// The extension takes floorData_[0]'s price at once. Floor 2 is still closed after one
			// month end and opens after the second.
			Assert.Equal(AppData.START_MONEY - Data.floorData_[0].price_, Money);
			MonthEnd();
			CloseAll();
			Assert.False(Data.map_[2].enable_);
			MonthEnd();
			// Closing stops at the request-confirm window, which shows floor 2.
			CloseAll(SubForm.TYPE_REQUEST_CONFIRM);
			Assert.Equal(2, Top.floor_);
			Assert.True(Data.map_[2].enable_);
			Assert.Equal(3, Data.requestData_[3].state_);
		}

		[Fact]
		public void ARenovationTakesItsPriceAndChangesItsFloorAfterItsMonths()
		{
			RequestData plan = Data.requestData_[9];
			Offer(9);
			Menu(2, -1);
			Keys(OK, OK, OK);
			Assert.Equal(AppData.START_MONEY - plan.price_, Money);
			MonthEnd();
			CloseAll();
			// After one month floor 2 keeps type 1; after the second month it takes the plan's
			// floor data id.
			Assert.Equal(1, Data.map_[2].floorType_);
			MonthEnd();
			CloseAll();
			Assert.Equal(plan.GetFloorDataID(), Data.map_[2].floorType_);
			Assert.Equal(3, plan.state_);
		}

		[Fact]
		public void TheShopInfoPagesToItsMonthlyChartAndOpensItsLists()
		{
			Menu(4, 0);
			Assert.Equal(SubForm.TYPE_SHOP_INFO, TopType);
			// The cursor stays where it was after F2, so the DOWN counts add up: row 0 opens
			// sales, row 2 the job list and row 4 the trophy list.
			foreach (var (down, type) in new[] { (0, SubForm.TYPE_SALES_INFO), (2, SubForm.TYPE_JOB_LIST), (2, SubForm.TYPE_TROPHY_LIST) })
			{
				for (int i = 0; i < down; i++) Press(DOWN);
				Keys(OK);
				Assert.Equal(type, TopType);
				Keys(KeyCode.F2);
			}
			Keys(DOWN);
			Assert.Equal(1, Top.scrollValue_);
			// LEFT pages to the monthly chart with select_ on the second-to-last month.
			Keys(LEFT);
			Assert.Equal(Data.monthlySales_.Length - 2, Top.select_);
		}

		[Fact]
		public void TheShopInfoShowsTheYearsProfitAndEachMonthItsOwn()
		{
			// Save long 8 collects the month's takings, and monthlySales_[11] holds the latest
			// month's result after costs.
			Data.save_.lngs[8] = 300000;
			MonthEnd();
			CloseAll();
			long january = Data.monthlySales_[11];
			Data.save_.lngs[8] += 200000;
			MonthEnd();
			CloseAll();
			// The second month's result is 100000 below January's, so the takings restarted from 0
			// at the month end: 200000 against 300000, with the same costs.
			Assert.Equal(january - 100000, Data.monthlySales_[11]);
			Frames(game, 20);
			Menu(4, 0);
			// drawn_ records each text drawn, so the shop info must show the year's total: january
			// + (january - 100000).
			Assert.Contains(bririlin.unity.ui.Canvas.GetInstance().GetGraphics().drawn_, d => d.text_ == MyFormBase.YEN("円", january * 2 - 100000));
		}

		[Fact]
		public void TheCustomersArePagedByClienteleAndOneIsOpened()
		{
			Character chara = Data.characters_[1];
			chara.visible_ = true;
			Menu(4, 4);
			Assert.Equal(SubForm.TYPE_CUSTOMER_LIST, TopType);
			// Pages right, at most 8 times, until the page matches the character's clientele, then
			// opens the character's card.
			for (int i = 0; i < 8 && Top.page_ != chara.clientele_; i++) Keys(RIGHT);
			Keys(OK);
			Assert.Equal(24, TopType);
			Assert.Same(chara, Top.chara_);
			Keys(DOWN);
			Assert.Equal(1, Top.page_);
		}

		[Fact]
		public void ThePriceSettingChangesASalesAmount()
		{
			Menu(3, 1);
			Assert.Equal(SubForm.TYPE_SHOP_SETTING, TopType);
			// Two RIGHT presses set the price index to the 20 percent entry.
			Keys(RIGHT, RIGHT);
			Assert.Equal(20, AppData.SHOP_SETTING_PRICE[Data.save_.ints[40]]);
			var clerk = new Human(Data.characters_[0]) { dstChip_ = Data.map_[1].chips_[0][1] };
			clerk.AddScript(23, 1000);
			clerk.Script();
			// Script 23 for a sale of 1000 adds 1000 × (100 + 20) / 100 = 1200 to the money.
			Assert.Equal(AppData.START_MONEY + 1200, Money);
		}

		[Fact]
		public void TheMonthsRankingIsAnnouncedThenShown()
		{
			MonthEnd();
			// Closes everything up to the ranking announcement; two OKs then show the result and
			// the list.
			CloseAll(SubForm.TYPE_RANKING_CONFIRM);
			Keys(OK);
			Assert.Equal(SubForm.TYPE_RANKING_RESULT, TopType);
			Keys(OK);
			Assert.Equal(SubForm.TYPE_RANKING_LIST, TopType);
		}

		[Fact]
		public void TheClearTallySumsItsRowsAndWritesTheCarryOverANewGameReads()
		{
			Data.save_.lngs[0] = 2000000;
			Data.save_.ints[63] = 3;
			Data.save_.ints[64] = 2;
			Data.makers_[1].friendship_ = 7;
			var tally = new SubForm(10);
			FormManager.GetInstance().Push(tally);
			long[] p = tally.edPoints_;
			// 2,000,000 yen gives 2000 points. Save ints 63 and 64, set to 3 and 2, give 300 and
			// 200.
			Assert.Equal(new long[] { 2000, 300, 200 }, new[] { p[0], p[5], p[6] });
			// p[4] is the subtotal of p[0] to p[3], and p[13] is the total of p[4] to p[12].
			Assert.Equal(p[0] + p[1] + p[2] + p[3], p[4]);
			Assert.Equal(p[4] + p[5] + p[6] + p[7] + p[8] + p[9] + p[10] + p[11] + p[12], p[13]);
			// Presses OK while the tally or a talk is on top, with a cap of 60 presses.
			for (int i = 0; i < 60 && (Top == tally || TopType == 0); i++) Press(OK);
			Assert.Equal(p[13], Data.GetHighScore());
			Assert.True(Data.NewGame(0, "Next"));
			// A new game keeps maker 1's friendship of 7 from the carry-over.
			Assert.Equal(7, Data.makers_[1].friendship_);
		}

		[Fact]
		public void TheClearTallyCarriesSaveInts38And39IntoANewGame()
		{
			Data.save_.ints[38] = 5;
			Data.save_.ints[39] = 6;
			var tally = new SubForm(10);
			FormManager.GetInstance().Push(tally);
			for (int i = 0; i < 60 && (Top == tally || TopType == 0); i++) Press(OK);
			Assert.True(Data.NewGame(0, "Next"));
			// Save ints 38 and 39 come through the tally and into the next new game unchanged.
			Assert.Equal(new[] { 5, 6 }, new[] { Data.save_.ints[38], Data.save_.ints[39] });
		}

		[Fact]
		public void AnIdleClerkMakesAnItemAtTheIdeaDesk()
		{
			// No customers come, so nothing but the clerk's idea can open a window.
			Data.visitorList_ = new java.util.Vector();
			// Picks the first free single-cell chip on floor 1 that has no parent and a layout
			// other than 2, and builds the idea desk there at once.
			MapChip desk = System.Linq.Enumerable.First(System.Linq.Enumerable.SelectMany(Data.map_[1].chips_, r => r), c => c.model_ == null && c.parent_ == null && c.layout_ != 2 && c.cellWidth_ == 1 && c.cellHeight_ == 1);
			desk.SetEquipment(Data.models_[ChipModel.MODEL_IDEA_DESK]);
			desk.BuildEnd(false);
			int[] before = System.Array.ConvertAll(Data.items_, it => it.count_);
			int chance = Human.ideaChance_;
			// ideaChance_ is static. It is set to 1 to make the idea come quickly, and restored in
			// finally so later tests keep the old value.
			Human.ideaChance_ = 1;
			try
			{
				for (int i = 0; i < 3000 && TopType != SubForm.TYPE_ITEM_MAKE; i++) Frames(game, 1);
			}
			finally
			{
				Human.ideaChance_ = chance;
			}
			Assert.Equal(SubForm.TYPE_ITEM_MAKE, TopType);
			Assert.Same(Data.clerks_[1][0].chara_, Top.chara_);
			Assert.Equal(1, Top.floor_);
			Assert.True(Top.item_.visible_);
			// The item made becomes visible and its count rises by one over the count taken before
			// the run.
			Assert.Equal(before[Top.item_.id_] + 1, Top.item_.count_);
		}
	}
}
