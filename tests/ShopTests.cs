/*
 * End-to-end tests of the running shop. Each test starts its own game with Play.Start, advances it
 * with Frames or Until, and reads AppData's save arrays, maps and lists. AppData is a single
 * shared instance, so these tests rely on the assembly-wide setting that runs tests one at a time.
 * They cover a day's sales at the register, the first trophy, day, month and year rollover with
 * the sales report, a clerk's promotion, a cafe on another floor, floor and list navigation, a
 * customer with no way home, a loaded game, and a dismissal.
 */
using System.Linq;
using bririlin.unity.io;
using game;
using main;
using UnityEngine;
using Xunit;
using static tests.Play;

namespace tests
{
	public class ShopTests
	{
		[Fact]
		public void ADayOfBusinessRaisesMoneyThroughSalesAtTheRegister()
		{
			var game = Start();
			Assert.Equal(30600, Data.save_.ints[7]);
			// Runs frames until the clock reaches 20 × 3600 = 72000 seconds, with a cap of 20000
			// frames.
			Until(game, 20 * 3600);
			Assert.True(Data.save_.lngs[0] > AppData.START_MONEY);
			Assert.True(Data.map_[1].chips_[4][7].salesCountCounter_ > 0);
		}

		[Fact]
		public void TheTotalSalesAreTheMoneyTakenAtTheRegister()
		{
			var game = Start();
			Until(game, 20 * 3600);
			long taken = Data.map_[1].chips_[4][7].salesMoneyCounter_;
			Assert.True(taken > 0);
			// The register at [4][7] is the only place money is taken here, so its counter equals
			// save long 5, the total sales.
			Assert.Equal(taken, Data.save_.lngs[5]);
		}

		[Fact]
		public void TheFirstSaleEarnsItsTrophyMarkedNewOnTheMenu()
		{
			var game = Start();
			// Waits for the first sale; one more frame lets the trophy be awarded.
			for (int i = 0; i < 20000 && Data.save_.lngs[5] == 0; i++) Frames(game, 1);
			Frames(game, 1);
			data.Trophy trophy = Data.trophies_[0];
			Assert.True(trophy.visible_ && trophy.new_);
			Assert.Equal(0, trophy.finishYear_);
			Assert.Equal(1, Data.GetVisibleTrophyCount());
			// Closes windows until the main screen is on top, then F1 opens the menu that shows
			// the trophy's new mark.
			for (int i = 0; i < 20 && TopType != -1; i++) Frames(game, 1);
			Press(game, KeyCode.F1);
			Assert.True(Main.menu_.menuNewInfoTrophy_);
		}

		[Fact]
		public void ACustomerAtAnEmptyRackBuysNothing()
		{
			var game = Start();
			foreach (MapChip chip in new[] { Data.map_[1].chips_[0][1], Data.map_[1].chips_[0][2] })
			{
				// Both racks lose their stock and warehouse, so no sale can happen and the money
				// stays at the start amount.
				chip.itemCount_ = 0;
				chip.warehouse_ = 0;
			}
			Until(game, 20 * 3600);
			Assert.True(Data.save_.ints[7] >= 20 * 3600);
			Assert.Equal(AppData.START_MONEY, Data.save_.lngs[0]);
		}

		[Fact]
		public void TheMonthEndFillsTheSalesAndOpensTheReport()
		{
			var game = Start();
			Frames(game, 30);
			Data.save_.ints[6] = 30;
			Data.save_.ints[7] = 24 * 3600 - 30;
			Data.save_.lngs[8] = 50000;
			// One frame from 30 seconds before midnight on day 30 moves to month 1, day 1.
			Frames(game, 1);
			Assert.Equal(1, Data.save_.ints[5]);
			Assert.Equal(1, Data.save_.ints[6]);
			// The month's result is the 50000 taken, less the clerk's salary and the running
			// costs.
			Assert.Equal(50000 - Data.clerks_[1][0].chara_.salary_, Data.monthlySales_[11] + RunningCosts());
			Assert.Equal(0, Data.GetMonthlySalesPage());
			// The month's notices open over the report; they are closed first.
			for (int i = 0; i < 20 && bririlin.unity.form.FormManager.GetInstance().GetTopForm() is form.SubForm; i++) Press(game, i % 2 == 0 ? KeyCode.Return : KeyCode.F2);
			Assert.Equal(0, Data.GetMonthlySalesPage());
			// Each Return shows the next report page, 1 to 3, and one more closes the report,
			// leaving -1.
			for (int page = 1; page <= 3; page++)
			{
				Press(game, KeyCode.Return);
				Assert.Equal(page, Data.GetMonthlySalesPage());
			}
			Press(game, KeyCode.Return);
			Assert.Equal(-1, Data.GetMonthlySalesPage());
		}

		static long RunningCosts()
		{
			long cost = 0;
			// Adds the price_ of every equipment chip's model; the month-end check counts this as
			// running cost.
			for (int i = 0; i < Data.allEquipments_.Size(); i++) cost += ((MapChip)Data.allEquipments_.ElementAt(i)).model_.price_;
			return cost;
		}

		[Fact]
		public void TheClockRollsOverAtMidnightAndAtTheYearEnd()
		{
			var game = Start();
			Frames(game, 30);
			Data.save_.ints[6] = 5;
			Data.save_.ints[7] = 24 * 3600 - 30;
			Frames(game, 1);
			Assert.Equal(6, Data.save_.ints[6]);
			// The date change resets the clock to its morning value and writes the auto-save
			// record 3.
			Assert.Equal(30600, Data.save_.ints[7]);
			Assert.NotNull(RecordStore.ReadRecord(0, 3));

			Data.save_.ints[5] = 11;
			Data.save_.ints[6] = 30;
			Data.save_.ints[7] = 24 * 3600 - 30;
			Frames(game, 1);
			// Day 30 of month 11 rolls over to year 1, month 0.
			Assert.Equal(1, Data.save_.ints[4]);
			Assert.Equal(0, Data.save_.ints[5]);
		}

		[Fact]
		public void AClerkWhoseLevelReachesAJobIsPromotedAtTheDateUpdate()
		{
			var game = Start();
			Frames(game, 30);
			Human clerk = Data.clerks_[1][0];
			((Talent)clerk.chara_.talents_.ElementAt(0)).lv_ = 4;
			Data.save_.ints[7] = 24 * 3600 - 30;
			game.Update();
			// Two updates take the clock past midnight and run the date update.
			game.Update();
			// The first holder of a job hears its talks first.
			var top = (form.SubForm)bririlin.unity.form.FormManager.GetInstance().GetTopForm();
			for (int i = 0; i < 10 && top.type_ != form.SubForm.TYPE_CHANGE_JOB; i++)
			{
				Press(game, KeyCode.Return);
				top = (form.SubForm)bririlin.unity.form.FormManager.GetInstance().GetTopForm();
			}
			Assert.Equal(form.SubForm.TYPE_CHANGE_JOB, top.type_);
			Assert.Same(clerk.chara_, top.chara_);
			Assert.Equal("スタイリスト", clerk.chara_.job_.name_);
			Assert.True(Data.jobs_[1].visible_);
			// The promotion also changes the clerk's upper-body look to 8.
			Assert.Equal(8, clerk.bodyUpper_);
		}

		[Fact]
		public void ACustomerSitsAtACafeOnAFloorThePassageLeadsToAndPaysItsChargeToTheTenants()
		{
			var game = Start();
			// Opens floor 2 as floor type 2 and marks request 7 done.
			Data.map_[2].ChangeFloorType(2);
			Data.map_[2].enable_ = true;
			Data.requestData_[7].state_ = 3;
			MapChip cafe = Data.map_[2].chips_.SelectMany(r => r).First(c => c.parent_ == null && c.cellWidth_ == 2 && c.cellHeight_ == 2);
			// Builds model 20, the cafe, on the first free 2×2 chip on floor 2.
			cafe.SetEquipment(Data.models_[20]);
			cafe.BuildEnd(false);
			bool sat = false;
			for (int i = 0; i < 20000 && Data.save_.lngs[9] == 0; i++)
			{
				Frames(game, 1);
				for (int k = 0; k < Data.customers_.Size(); k++)
				{
					var h = (Human)Data.customers_.ElementAt(k);
					// State 33 with the cafe as destination counts as a customer sitting at the
					// cafe.
					sat |= h.state_ == 33 && h.dstChip_ == cafe;
				}
			}
			Assert.True(sat);
			// Customers who sit side by side may pay in the same step.
			Assert.Equal(0, Data.save_.lngs[9] % (Data.models_[20].charge_ * (100 + AppData.SHOP_SETTING_PRICE[Data.save_.ints[40]]) / 100));
			Assert.True(cafe.salesMoneyCounter_ > 0);
		}

		[Fact]
		public void UpAndDownChangeFloorOnlyWhereAnotherIsOpen()
		{
			var game = Start();
			Frames(game, 30);
			// With only floor 1 open, Up stays on floor 1; once floor 2 is enabled, Up and Down
			// move between them.
			Press(game, KeyCode.UpArrow);
			Assert.Equal(1, Data.floor_);
			Data.map_[2].ChangeFloorType(0);
			Data.map_[2].enable_ = true;
			Press(game, KeyCode.UpArrow);
			Assert.Equal(2, Data.floor_);
			Press(game, KeyCode.DownArrow);
			Assert.Equal(1, Data.floor_);
		}

		[Fact]
		public void TheRackListWrapsAtBothEnds()
		{
			var game = Start();
			Frames(game, 30);
			Press(game, KeyCode.LeftArrow);
			Assert.Equal(form.GameForm.State_StockList, Main.state_);
			MapChip first = Main.GetRackListFirstMapChip(), last = Main.GetRackListLastMapChip();
			Assert.NotSame(first, last);
			Data.SetSelectChip(first);
			// With the first rack selected at row 0, Up wraps to the last rack, and Down wraps
			// back to the first.
			Main.select_ = 0;
			Press(game, KeyCode.UpArrow);
			Assert.Same(last, Data.selChip_);
			Press(game, KeyCode.DownArrow);
			Assert.Same(first, Data.selChip_);
		}

		[Fact]
		public void TheCustomerListScrollsOnlyWhenTheCursorLeavesItsRows()
		{
			var game = Start();
			Until(game, 12 * 3600);
			// Each key is tried again where a talk opened or a customer came or went on the frame.
			for (int i = 0; i < 5 && Main.state_ != form.GameForm.State_CustomerList; i++)
			{
				Frames(game, 1);
				Press(game, KeyCode.RightArrow);
			}
			Assert.Equal(form.GameForm.State_CustomerList, Main.state_);
			// Waits for at least five customers so the list is longer than the visible rows.
			for (int i = 0; i < 3000 && Main.customerList_.Size() < 5; i++) Frames(game, 1);
			for (int i = 0; i < 5 && Main.select2_ != 2; i++)
			{
				Frames(game, 1);
				// From row 1 with scroll 1, Down moves to row 2, which is still in view, so the
				// scroll stays 1.
				Main.select2_ = Main.scrollValue2_ = 1;
				Press(game, KeyCode.DownArrow);
			}
			Assert.Equal(2, Main.select2_);
			Assert.Equal(1, Main.scrollValue2_);
			for (int i = 0; i < 5 && Main.select2_ != 0; i++)
			{
				Frames(game, 1);
				// From the last row, Down wraps to row 0 and resets the scroll to 0.
				Main.select2_ = Main.customerList_.Size() - 1;
				Main.scrollValue2_ = 1;
				Press(game, KeyCode.DownArrow);
			}
			Assert.Equal(0, Main.select2_);
			Assert.Equal(0, Main.scrollValue2_);
		}

		[Fact]
		public void ACustomerWithNoWayHomeTriesAgainOnTheNextFrame()
		{
			var game = Start();
			Until(game, 12 * 3600);
			Main.UpdateCusotmerList();
			Human h = (Human)Main.customerList_.ElementAt(0);
			h.ClearScript();
			// A route node of zeros leaves the customer with no way home.
			h.current_ = new RouteNode(0, 0, 0, 0, 0, 0);
			h.AddScript(7);
			// Runs the script on a task with a 5-second limit, so a loop that never ends fails the
			// test instead of blocking it. Script 7 is still first afterwards, to be tried again.
			var run = System.Threading.Tasks.Task.Run(h.Script);
			Assert.True(run.Wait(5000));
			Assert.Equal(7, h.script_[0][0]);
		}

		[Fact]
		public void ALoadedGameGoesOnFromItsClock()
		{
			var game = Start();
			Frames(game, 30);
			Data.save_.ints[7] = 50000;
			Data.SaveGame();
			Data.LoadGame(0, false);
			// A fresh GameForm is installed after loading, as Play.Start does for a new game.
			bririlin.unity.form.FormManager.GetInstance().ChangeCurrentForm(new form.GameForm(), false);
			Assert.Equal(50000, Data.save_.ints[7]);
			Frames(game, 1);
			// One frame moves the clock from the loaded 50000 by 30 seconds, to 50030.
			Assert.Equal(50030, Data.save_.ints[7]);
		}

		[Fact]
		public void ADismissedClerkIsRemovedOnlyOnceOutOfTheShop()
		{
			var game = Start();
			// At 11 × 3600 the clerk is in the shop, and the shop-out command starts the clerk's
			// walk out.
			Until(game, 11 * 3600);
			Human clerk = Data.clerks_[1][0];
			Assert.True(clerk.inShop_);
			clerk.dismissal_ = true;
			clerk.AddCommandShopOutClerk();
			for (int i = 0; i < 3000 && Data.clerks_[1].Length > 0; i++)
			{
				bool inside = clerk.inShop_;
				Frames(game, 1);
				// When the clerk leaves the floor's list, the clerk was not inside both before and
				// after that frame; until then the list still holds the same clerk.
				if (Data.clerks_[1].Length == 0) Assert.False(inside && clerk.inShop_);
				else Assert.Same(clerk, Data.clerks_[1][0]);
			}
			Assert.Empty(Data.clerks_[1]);
			Assert.False(clerk.inShop_);
		}
	}
}
