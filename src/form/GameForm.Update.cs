/*
 * Advances the shop game by one update pass and handles that pass's input. _update first resolves
 * any finished dialog_ and advances the frame counters. Then it branches on state_. States 0, 2
 * and 5 run the full simulation: keys, events, delayed scripts, chips, clerks, customers and time.
 * States 1, 3 and 4 only move the cursor over map chips and apply build, swap or item actions, and
 * they update effects alone. Input and dialog results are handled only when frameCount is 0, so
 * callers that repeat the pass with a larger frameCount get simulation without re-reading keys.
 * The method shares its state with apdat_ and with the form's selection and scroll fields.
 */
using java.lang;
using bririlin.common.cfg;
using cfg;
using data;
using game;

namespace form
{
	public partial class GameForm : MyFormBase
	{
		/// <summary>
		/// Returns true when the pass finished or a form change took over, and false when an event
		/// fired or this form is not on top during a repeat pass. errFunc_ and errLine_ are
		/// overwritten as the method advances, so their last values mark the step that was reached.
		/// </summary>
		private bool _update(int frameCount)
		{
			errFunc_ = 210;
			errLine_ = 0;
			// The stair-change effect runs only in state 0: effStairFrame_ counts up, and on the
			// fifth frame (value 5 > 4) the effect ends with effStairChange_ back at -1 and drag
			// state reset.
			if (state_ == 0 && effStairChange_ != -1)
			{
				effStairFrame_++;
				if (effStairFrame_ > 4)
				{
					effStairChange_ = -1;
					ResetDrag();
				}
			}
			errLine_ = 10;
			// A dialog result is read only on the frameCount 0 pass; repeat passes return at once
			// so the result is not consumed twice.
			if (dialog_ != null)
			{
				if (frameCount > 0)
				{
					return true;
				}
				// The finally block clears dialog_ on every path, including the early returns, so
				// each result is acted on once and any other dialog id is simply discarded.
				try
				{
					int id = dialog_.dialogId_;
					if (dialog_.dialogId_ == DLGID_TESTLIMIT)
					{
						// After the test-limit talk the site is opened, the thread pauses 2000 ms,
						// and every form is removed.
						bririlin.unity.ui.Canvas.OpenBrowser(main.AppData.SITE_URL);
						java.lang.JThread.Sleep(2000);
						formMan_.RemoveAllForms();
						return true;
					}
					// After the clear: 1 a new game carrying the tally's carry-over, 2 the title.
					if (id == DLGID_CLEAR && dialog_.result_ > 0)
					{
						// If NewGame fails for result 1, control falls through to the same
						// reset-and-title path as result 2.
						if (dialog_.result_ == 1 && apdat_.NewGame(main.AppData.currentSaveSlot_, apdat_.save_.strs[0]))
						{
							return formMan_.ChangeCurrentForm(new GameForm(), false);
						}
						apdat_.InitializeAppData();
						return formMan_.ChangeCurrentForm(apdat_.frmTitle_, false);
					}
				}
				finally
				{
					dialog_ = null;
				}
			}
			apdat_.PlayBgm(apdat_.GetBGM());
			errLine_ = 20;
			// Taking the modulus wraps the counter to 0 instead of overflowing: at int.MaxValue -
			// 1, adding 1 gives int.MaxValue, and int.MaxValue % int.MaxValue is 0.
			frame_ = (frame_ + 1) % int.MaxValue;
			frameMonthryReport_ = (frameMonthryReport_ + 1) % int.MaxValue;
			// Page 2 of the monthly report turns to page 3 by itself once 20 frames have passed
			// since frameMonthryReport_ was last reset.
			if (apdat_.GetMonthlySalesPage() == 2 && frameMonthryReport_ >= 20)
			{
				apdat_.UpdateMonthlySalesPage(3);
			}
			// int.MaxValue marks the counter as idle. Any other value counts up until it passes
			// 100 and then parks at int.MaxValue again.
			if (changeState_Frame_ != int.MaxValue)
			{
				changeState_Frame_ = (changeState_Frame_ + 1) % int.MaxValue;
				if (changeState_Frame_ > 100)
				{
					changeState_Frame_ = int.MaxValue;
				}
			}
			errLine_ = 30;
			int time = apdat_.GetTime();
			// Time is held in seconds, so 37800 gives hour 10.
			int hour = time / 3600;
			bool weatherUpdate = false;
			// Weather 3 or 4 animates while the shop is closed, and while it is open only in hours
			// divisible by 3. Separately, any hour from 7 to 20 animates when save_.ints[30] is
			// positive.
			if (!apdat_.openShop_ || (apdat_.openShop_ && hour % 3 == 0))
			{
				int weather = apdat_.GetWeather();
				if (weather == 3 || weather == 4)
				{
					weatherUpdate = true;
				}
			}
			if (hour >= 7 && hour < 21 && apdat_.save_.ints[30] > 0)
			{
				weatherUpdate = true;
			}
			if (weatherUpdate)
			{
				apdat_.weatherFrame_ = (apdat_.weatherFrame_ + 1) % PINCH_SACLE_PADDING;
			}
			errLine_ = PINCH_SACLE_PADDING;
			apdat_.UpdatePassiveScript();
			errLine_ = BOTTOM_PANEL_HEIGHT;
			// World scripts above run on every pass, but a repeat pass stops here unless this form
			// is on top.
			if (frameCount > 0 && this != formMan_.GetTopForm())
			{
				return false;
			}
			// selectionFrame_ is set to 100 when the floor is switched and counts down to -1 here.
			if (selectionFrame_ > -1)
			{
				selectionFrame_--;
			}
			errLine_ = 60;
			if (state_ == 0 || state_ == 2 || state_ == 5)
			{
				if (frameCount == 0)
				{
					errLine_ = 70;
					if (state_ == 0)
					{
						errLine_ = 80;
						// Keys 262144 and 65536 cycle the three views in opposite directions:
						// 262144 goes 0 → 5 → 2 → 0 and 65536 goes 0 → 2 → 5 → 0. Entering 5
						// refreshes the customer list and entering 2 rebuilds the rack list.
						if (canvas_.CheckKeyPulse(131072))
						{
							errLine_ = 90;
							UpStair();
						}
						else if (canvas_.CheckKeyPulse(524288))
						{
							errLine_ = 110;
							DownStair();
						}
						else if (canvas_.CheckKeyPulse(262144))
						{
							errLine_ = 130;
							if (state_ == 0)
							{
								ChangeState(5);
								UpdateCusotmerList();
							}
							else if (state_ == 5)
							{
								ChangeState(2);
								InitRackList();
							}
							else if (state_ == 2)
							{
								ChangeState(0);
							}
							errLine_ = 140;
						}
						else if (canvas_.CheckKeyPulse(65536))
						{
							errLine_ = 150;
							if (state_ == 5)
							{
								ChangeState(0);
							}
							else if (state_ == 2)
							{
								ChangeState(5);
							}
							else
							{
								ChangeState(2);
								InitRackList();
							}
							errLine_ = 160;
						}
						else if (canvas_.CheckKeyPulse(1048576))
						{
							errLine_ = 170;
							// The monthly report is open whenever its page is not -1. Each press
							// advances one page, and page 3 → -1 closes it. Reaching page 2
							// restarts frameMonthryReport_ so the automatic turn to page 3 waits
							// 20 frames. When no report is open the key enters state 1 instead.
							int monthlySalesPage = apdat_.GetMonthlySalesPage();
							if (monthlySalesPage != -1)
							{
								monthlySalesPage++;
								if (monthlySalesPage > 3)
								{
									monthlySalesPage = -1;
									frameMonthryReport_ = 0;
								}
								if (monthlySalesPage == 2)
								{
									frameMonthryReport_ = 0;
								}
								apdat_.UpdateMonthlySalesPage(monthlySalesPage);
							}
							else
							{
								// Event 46 runs on each such press while save_.ints[8] is still 0.
								if (apdat_.save_.ints[8] == 0)
								{
									apdat_.ExecEvent(46);
								}
								ChangeState(1);
							}
							// Seeds a selection for state 1. Each row contributes only its first
							// chip whose layout_ is not 2, because the inner break fires whether
							// or not that chip qualifies. A chip qualifies if it has no model, or
							// a buildable model with no parent, cellWidth_ at most 2 and xi_ at
							// most 9. The scan stops at the first row that yields a selection.
							if (apdat_.selChip_ == null)
							{
								errLine_ = 800;
								Map map = apdat_.map_[apdat_.floor_];
								for (int i = 0; i < map.chips_.Length; i++)
								{
									for (int j = 0; j < map.chips_[i].Length; j++)
									{
										MapChip currentChip = map.chips_[i][j];
										if (currentChip.layout_ != 2)
										{
											if (!(currentChip.model_ != null && (!currentChip.model_.build_ || currentChip.parent_ != null || currentChip.cellWidth_ > 2 || currentChip.xi_ > 9)))
											{
												apdat_.SetSelectChip(currentChip);
											}
											break;
										}
									}
									if (apdat_.selChip_ != null)
									{
										break;
									}
								}
								errLine_ = 810;
							}
							errLine_ = 180;
						}
						errLine_ = BOTTOM_PANEL_Y;
						// These keys only toggle drawing and sound flags in MyConfig, and only
						// when Config.SHOW_DEBUG is set.
						if (Config.SHOW_DEBUG && canvas_.CheckKeyPulse(128))
						{
							MyConfig.enableDrawHumanInfo_ = !MyConfig.enableDrawHumanInfo_;
							MyConfig.enableDrawRoute_ = !MyConfig.enableDrawRoute_;
						}
						if (Config.SHOW_DEBUG && canvas_.CheckKeyPulse(256))
						{
							MyConfig.enableDrawFukidashi_ = !MyConfig.enableDrawFukidashi_;
						}
						if (Config.SHOW_DEBUG && canvas_.CheckKeyPulse(512))
						{
							MyConfig.enableDrawUpdateTime_ = !MyConfig.enableDrawUpdateTime_;
						}
						if (Config.SHOW_DEBUG && canvas_.CheckKeyPulse(2))
						{
							MyConfig.enableSE_ = !MyConfig.enableSE_;
						}
						if (Config.DEBUG && canvas_.CheckKeyPulse(8))
						{
							// This dialog gets no dialogId_, so its result reaches only the
							// generic clearing at the top of the next pass.
							dialog_ = SubForm.MakeDialog("客と店員を強制的に帰しますか？", "はい\tいいえ");
							return Push(dialog_);
						}
						if (apdat_.IsPushSoftLabel(8))
						{
							return Push(menu_);
						}
						if (apdat_.IsPushSoftLabel(7))
						{
							return Push(new SubForm(7));
						}
						errLine_ = 200;
					}
					else if (state_ == 2)
					{
						errLine_ = 210;
						// The visible rack row count is floor((height - 95) / 16). For a game
						// height of 320: 225 % 16 = 1, 224 / 16 = 14 rows.
						int rackRest = (view_.GetGameHeight() - 95) % 16;
						int rackHeight = view_.GetGameHeight() - 95 - rackRest;
						int rackRows = rackHeight / 16;
						// Moving up while not dragging steps to the previous rack chip. From the
						// first chip it wraps to the last one and scrolls to the final page; that
						// scroll can come out negative for a short list and is clamped to 0. The
						// window then scrolls up one row when select_ moves above it.
						if (canvas_.CheckKeyRepeat(131072) && flgDrag_ == 0)
						{
							errLine_ = 220;
							MapChip mapChip = GetRackListPreviousMapChip(apdat_.selChip_);
							if (mapChip != null)
							{
								apdat_.SetSelectChip(mapChip);
								select_--;
							}
							else
							{
								mapChip = GetRackListLastMapChip();
								apdat_.SetSelectChip(mapChip);
								select_ = GetRackListIndexOf(apdat_.selChip_);
								scrollValue_ = rackList_.Size() - rackRows;
							}
							if (select_ - scrollValue_ < 0)
							{
								scrollValue_--;
							}
							if (scrollValue_ < 0)
							{
								scrollValue_ = 0;
							}
							errLine_ = 230;
						}
						else if (canvas_.CheckKeyRepeat(524288) && flgDrag_ == 0)
						{
							errLine_ = 240;
							// Moving down from the last index wraps to the first chip and scroll
							// 0. Otherwise it takes the next chip, falling back to the first one
							// if none is returned. Scrolling keeps the selection on the bottom
							// row: with 14 rows and select_ 20, scrollValue_ becomes at least 7.
							if (select_ == rackList_.Size() - 1)
							{
								MapChip firstChip = GetRackListFirstMapChip();
								apdat_.SetSelectChip(firstChip);
								select_ = GetRackListIndexOf(apdat_.selChip_);
								scrollValue_ = 0;
							}
							else
							{
								MapChip nextChip = GetRackListNextMapChip(apdat_.selChip_);
								if (nextChip != null)
								{
									apdat_.SetSelectChip(nextChip);
									select_++;
								}
								else
								{
									nextChip = GetRackListFirstMapChip();
									apdat_.SetSelectChip(nextChip);
									select_ = GetRackListIndexOf(apdat_.selChip_);
								}
							}
							if (scrollValue_ < select_ - (rackRows - 1))
							{
								scrollValue_ = select_ - (rackRows - 1);
							}
							if (scrollValue_ < 0)
							{
								scrollValue_ = 0;
							}
							errLine_ = 250;
						}
						else if (canvas_.CheckKeyPulse(262144))
						{
							errLine_ = 260;
							ChangeState(0);
							// On return to state 0, a selection on a different floor from the one
							// shown is dropped.
							if (apdat_.selChip_ != null && apdat_.floor_ != apdat_.selChip_.map_.floor_)
							{
								apdat_.SetSelectChip(null);
							}
							errLine_ = 270;
						}
						else if (canvas_.CheckKeyPulse(65536))
						{
							errLine_ = 280;
							ChangeState(5);
							UpdateCusotmerList();
							select_ = 0;
							scrollValue_ = 0;
							errLine_ = 290;
						}
						else if (canvas_.CheckKeyPulse(1048576) && flgDrag_ == 0)
						{
							errLine_ = 300;
							int monthlySalesPage = apdat_.GetMonthlySalesPage();
							if (monthlySalesPage != -1)
							{
								monthlySalesPage++;
								if (monthlySalesPage > 3)
								{
									monthlySalesPage = -1;
									frameMonthryReport_ = 0;
								}
								if (monthlySalesPage == 2)
								{
									frameMonthryReport_ = 0;
								}
								apdat_.UpdateMonthlySalesPage(monthlySalesPage);
							}
							else if (apdat_.selChip_ != null && apdat_.selChip_.state_ != 16)
							{
								if (apdat_.save_.ints[70] == 0)
								{
									apdat_.ExecEvent(99);
									apdat_.save_.ints[70] = 1;
								}
								dialog_ = new SubForm(20);
								return Push(dialog_);
							}
							errLine_ = 310;
						}
						errLine_ = 320;
						// The scroll is clamped after every key so the window never runs past the
						// list end or below 0. With 5 racks and 14 rows, 5 - 14 = -9 becomes 0.
						if (scrollValue_ + rackRows > rackList_.Size())
						{
							scrollValue_ = rackList_.Size() - rackRows;
						}
						if (scrollValue_ < 0)
						{
							scrollValue_ = 0;
						}
						if (apdat_.IsPushSoftLabel(17) && flgDrag_ == 0 && apdat_.selChip_ != null && apdat_.selChip_.state_ != 16)
						{
							return Push(new SubForm(22));
						}
						errLine_ = 330;
						if (apdat_.IsPushSoftLabel(3))
						{
							ChangeState(0);
							if (apdat_.selChip_ != null && apdat_.floor_ != apdat_.selChip_.map_.floor_)
							{
								apdat_.SetSelectChip(null);
							}
						}
						errLine_ = 340;
					}
					else if (state_ == 5)
					{
						errLine_ = 350;
						// The visible customer row count is floor((height - 70) / 18). For 320:
						// 250 % 18 = 16, 234 / 18 = 13 rows.
						int customerRest = (view_.GetGameHeight() - 18 - 52) % 18;
						int customerRows = (view_.GetGameHeight() - 18 - 52 - customerRest) / 18;
						// The list is rebuilt every frame, so select2_ is re-clamped first. A
						// selection past the end moves to the last entry. An empty list leaves
						// select2_ at -1 with scroll 0.
						UpdateCusotmerList();
						if (select2_ >= customerList_.Size())
						{
							select2_ = customerList_.Size() - 1;
							if (scrollValue2_ > customerList_.Size() / customerRows)
							{
								scrollValue2_--;
							}
							if (select2_ < 0)
							{
								select2_ = customerList_.Size() - 1;
								scrollValue2_ = 0;
								if (customerList_.Size() > customerRows)
								{
									scrollValue2_ = customerList_.Size() - customerRows;
								}
							}
							else if (select2_ - scrollValue2_ < 0)
							{
								scrollValue2_--;
							}
						}
						else if (select2_ < 0 && customerList_.Size() > 0)
						{
							select2_ = 0;
						}
						errLine_ = 360;
						// Moving up past the top wraps to the last customer and scrolls so the
						// final page is shown, for example scroll 7 for 20 customers in 13 rows.
						if (canvas_.CheckKeyRepeat(131072) && flgDrag_ == 0)
						{
							errLine_ = 370;
							select2_--;
							if (select2_ < 0)
							{
								select2_ = customerList_.Size() - 1;
								scrollValue2_ = 0;
								if (customerList_.Size() > customerRows)
								{
									scrollValue2_ = customerList_.Size() - customerRows;
								}
							}
							else
							{
								if (select2_ - scrollValue2_ < 0)
								{
									scrollValue2_--;
								}
								if (scrollValue2_ < 0)
								{
									scrollValue2_ = 0;
								}
							}
							errLine_ = 380;
						}
						else if (canvas_.CheckKeyRepeat(524288) && flgDrag_ == 0)
						{
							errLine_ = 390;
							if (customerList_.Size() == 0)
							{
								scrollValue2_ = 0;
								select2_ = -1;
							}
							else
							{
								// Adding the size before the modulus keeps the result non-negative
								// when select2_ is -1. With 5 customers, 4 wraps to (4 + 1 + 5) %
								// 5 = 0, and -1 becomes 0.
								select2_ = (select2_ + 1 + customerList_.Size()) % customerList_.Size();
								if (select2_ - scrollValue2_ >= customerRows)
								{
									scrollValue2_ = select2_ - (customerRows - 1);
								}
								else if (select2_ == 0)
								{
									scrollValue2_ = 0;
								}
							}
							errLine_ = 400;
						}
						else if (canvas_.CheckKeyPulse(262144))
						{
							errLine_ = 410;
							// Leaving the customer view empties customerList_ on every exit path;
							// it is rebuilt when the view is entered again.
							customerList_.RemoveAllElements();
							ChangeState(2);
							InitRackList();
							errLine_ = 420;
						}
						else if (canvas_.CheckKeyPulse(65536))
						{
							errLine_ = 430;
							customerList_.RemoveAllElements();
							ChangeState(0);
							errLine_ = 440;
						}
						else if (canvas_.CheckKeyPulse(1048576) && flgDrag_ == 0)
						{
							errLine_ = 450;
							int monthlySalesPage = apdat_.GetMonthlySalesPage();
							if (monthlySalesPage != -1)
							{
								errLine_ = 460;
								monthlySalesPage++;
								if (monthlySalesPage > 3)
								{
									monthlySalesPage = -1;
									frameMonthryReport_ = 0;
								}
								if (monthlySalesPage == 2)
								{
									frameMonthryReport_ = 0;
								}
								apdat_.UpdateMonthlySalesPage(monthlySalesPage);
								errLine_ = 470;
							}
							else
							{
								errLine_ = 480;
								// SubForm 24 receives the chara_ of the customer at select2_,
								// which the clamping above keeps inside the list when it is
								// non-empty.
								if (customerList_.Size() > 0)
								{
									SubForm subForm = new SubForm(24);
									Human customer = (Human)customerList_.ElementAt(select2_);
									subForm.chara_ = customer.chara_;
									return Push(subForm);
								}
								errLine_ = 490;
							}
							errLine_ = 500;
						}
						errLine_ = 510;
						if (apdat_.IsPushSoftLabel(3))
						{
							customerList_.RemoveAllElements();
							ChangeState(0);
						}
						errLine_ = 520;
					}
				}
				// Side panels showing the customer or rack list are refreshed on every pass,
				// repeat passes included, with the same rack scroll clamp as the main rack view.
				if (leftState_ == 5 || rightState_ == 5)
				{
					UpdateCusotmerList();
				}
				if (leftState_ == 2 || rightState_ == 2)
				{
					int listRest = (view_.GetGameHeight() - 95) % 16;
					int listHeight = view_.GetGameHeight() - 95 - listRest;
					int listRows = listHeight / 16;
					if (scrollValue_ + listRows > rackList_.Size())
					{
						scrollValue_ = rackList_.Size() - listRows;
					}
					if (scrollValue_ < 0)
					{
						scrollValue_ = 0;
					}
				}
				errLine_ = 530;
				int progressFrames = 120;
				if (MyConfig.enableEvent_)
				{
					errLine_ = 540;
					apdat_.CheckTrophy();
					// CheckAlreadyEvent skips events that have already run, except those with
					// timing_ 2, which are tested every time. The first event whose non-empty
					// terms script passes is run, and the pass ends there with false, so chips,
					// humans and time do not advance on that frame.
					for (int i = 0; i < apdat_.eventData_.Length; i++)
					{
						if (apdat_.eventData_[i] == null || (apdat_.eventData_[i].timing_ != 2 && apdat_.CheckAlreadyEvent(apdat_.eventData_[i].id_)))
						{
							continue;
						}
						if (apdat_.eventData_[i].termsScript_.Length > 0 && apdat_.CheckTermScript(apdat_.eventData_[i].termsScript_))
						{
							apdat_.ExecEvent(apdat_.eventData_[i].id_, apdat_.eventData_);
							return false;
						}
					}
					errLine_ = 550;
				}
				errLine_ = 560;
				// The clear condition fires once, since save_.ints[9] is set to 1 before anything
				// else. It also sets a system flag and saves system data before the clear event
				// and its forms.
				if (apdat_.save_.ints[9] == 0 && apdat_.save_.ints[4] >= 15 && apdat_.save_.ints[5] >= 3)
				{
					apdat_.save_.ints[9] = 1;
					apdat_.sysSave_.ints[MASK_DRAG_HORIZONTAL] = 1;
					apdat_.SaveSystem();
					apdat_.ExecEvent(101, apdat_.save_.strs[0] + "\t" + 16);
					// The choice waits under the tally.
					dialog_ = new SubForm(9);
					dialog_.dialogId_ = DLGID_CLEAR;
					Push(dialog_);
					// The result returned is that of pushing SubForm 10. The DLGID_CLEAR dialog is
					// acted on later through the dialog branch at the top.
					return Push(new SubForm(10));
				}
				errLine_ = 570;
				Script();
				errLine_ = 580;
				int count = apdat_.delayEvents_.Size();
				// Removing an entry shifts the later ones down, so j and count are both
				// decremented to visit the shifted entry at the same index and to keep the bound
				// valid.
				for (int j = 0; j < count; j++)
				{
					DelayEvent delayEvent = (DelayEvent)apdat_.delayEvents_.ElementAt(j);
					// An event with hour_ set waits until the current hour matches. hour_ then
					// becomes -1, and from that frame on wait_ counts down once per pass.
					if (delayEvent.hour_ != -1)
					{
						if (hour == delayEvent.hour_)
						{
							delayEvent.hour_ = -1;
						}
						else
						{
							continue;
						}
					}
					delayEvent.wait_--;
					if (delayEvent.wait_ <= 0)
					{
						apdat_.delayEvents_.RemoveElementAt(j);
						j--;
						count--;
						// save_.ints[16] is set to the event's rideChara_ before the delayed
						// script is executed.
						apdat_.save_.ints[16] = delayEvent.rideChara_;
						apdat_.ExecuteScript(apdat_.GetDelayScript(delayEvent.delayId_), true, delayEvent.args_, delayEvent.argi_, delayEvent.line_);
					}
				}
				errLine_ = 590;
				long startTime = 0L;
				long lapTime = 0L;
				// All the timing blocks run only when Config.DEBUG, Config.COUNT_ENABLE and
				// MyConfig.enableDrawUpdateTime_ are all true. They store millisecond spans in
				// MyConfig fields.
				if (Config.DEBUG && Config.COUNT_ENABLE && MyConfig.enableDrawUpdateTime_)
				{
					startTime = JSystem.CurrentTimeMillis();
				}
				errLine_ = 600;
				RouteGraph._sCount = 0;
				Human.snSearchRouteCount = 0;
				if (Config.DEBUG && Config.COUNT_ENABLE && MyConfig.enableDrawUpdateTime_)
				{
					long now = JSystem.CurrentTimeMillis();
					lapTime = now;
				}
				int buildCount = 0;
				apdat_.casualAverage_ = 0;
				apdat_.gradeAverage_ = 0;
				apdat_.dandyAverage_ = 0;
				apdat_.sexyAverage_ = 0;
				apdat_.casualMax_ = 0;
				apdat_.gradeMax_ = 0;
				apdat_.dandyMax_ = 0;
				apdat_.sexyMax_ = 0;
				// The previous frame's popularity total is kept in a local before the field is
				// zeroed, so the change in average can be measured after the loop.
				int chipPopularity_ = apdat_.chipPopularity_;
				apdat_.chipPopularity_ = 0;
				errLine_ = 610;
				for (int k = 0; k < apdat_.shopCompatibility_.Length; k++)
				{
					apdat_.shopCompatibility_[k] = 0;
				}
				errLine_ = 620;
				for (int l = 0; l < apdat_.floorCompatibility_.Length; l++)
				{
					for (int m = 0; m < apdat_.floorCompatibility_[l].Length; m++)
					{
						apdat_.floorCompatibility_[l][m] = 0;
					}
				}
				errLine_ = 630;
				MyConfig.timeUpdateChip0_ = 0L;
				MyConfig.timeUpdateChip1_ = 0L;
				for (int n = 0; n < apdat_.clerkSearch_.Length; n++)
				{
					apdat_.clerkSearch_[n] = false;
				}
				apdat_.clothCount_ = 0;
				// Every equipment chip is updated. Only category 0 chips that are built and not in
				// state 16 add to clothCount_. Only chips whose model is buildable add to the
				// style sums and maxima, the popularity total, and the compatibility totals per
				// shop index and per floor. buildCount counts those buildable chips.
				for (int equipIndex = 0; equipIndex < apdat_.allEquipments_.Size(); equipIndex++)
				{
					long chipStart = 0L;
					if (Config.DEBUG && Config.COUNT_ENABLE && MyConfig.enableDrawUpdateTime_)
					{
						chipStart = JSystem.CurrentTimeMillis();
					}
					MapChip chip = (MapChip)apdat_.allEquipments_.ElementAt(equipIndex);
					chip.Update();
					if (Config.DEBUG && Config.COUNT_ENABLE && MyConfig.enableDrawUpdateTime_)
					{
						long now = JSystem.CurrentTimeMillis();
						if (chip.model_.buildCategory_ == 0)
						{
							MyConfig.timeUpdateChip0_ += now - chipStart;
							chipStart = now;
						}
						else
						{
							MyConfig.timeUpdateChip1_ += now - chipStart;
							chipStart = now;
						}
					}
					if (chip.model_ == null)
					{
						continue;
					}
					if (chip.model_.buildCategory_ == 0 && chip.IsBuildFinish() && chip.state_ != 16)
					{
						apdat_.clothCount_ += chip.itemCount_;
					}
					if (!chip.model_.build_)
					{
						continue;
					}
					int casual = chip.GetCasual();
					int grade = chip.GetGrade();
					int dandy = chip.GetDandy();
					int sexy = chip.GetSexy();
					// These *Average_ fields accumulate sums here; no division is applied to them
					// in this method.
					apdat_.casualAverage_ += casual;
					apdat_.gradeAverage_ += grade;
					apdat_.dandyAverage_ += dandy;
					apdat_.sexyAverage_ += sexy;
					if (casual > apdat_.casualMax_)
					{
						apdat_.casualMax_ = casual;
					}
					if (grade > apdat_.gradeMax_)
					{
						apdat_.gradeMax_ = grade;
					}
					if (dandy > apdat_.dandyMax_)
					{
						apdat_.dandyMax_ = dandy;
					}
					if (sexy > apdat_.sexyMax_)
					{
						apdat_.sexyMax_ = sexy;
					}
					apdat_.chipPopularity_ += chip.GetPopularity(true);
					for (int shop = 0; shop < apdat_.shopCompatibility_.Length; shop++)
					{
						int compatibility = chip.GetCompatibility(shop, true);
						apdat_.floorCompatibility_[chip.map_.floor_][shop] += compatibility;
						apdat_.shopCompatibility_[shop] += compatibility;
					}
					buildCount++;
					if (Config.DEBUG && Config.COUNT_ENABLE && MyConfig.enableDrawUpdateTime_)
					{
						long now = JSystem.CurrentTimeMillis();
						MyConfig.timeUpdateChip3_ = now - chipStart;
					}
				}
				// The topic value moves by the change in average popularity between frames, with
				// integer division. For example, 300 over 3 chips last frame and 270 over 3 now
				// gives SubTopic(10). With no buildable chips now, the whole previous average is
				// subtracted.
				if (buildCount == 0)
				{
					if (apdat_.chipPopularityCnt_ != 0)
					{
						apdat_.SubTopic(chipPopularity_ / apdat_.chipPopularityCnt_);
					}
				}
				else
				{
					int lastAverage = 0;
					int currentAverage = 0;
					if (apdat_.chipPopularityCnt_ != 0)
					{
						lastAverage = chipPopularity_ / apdat_.chipPopularityCnt_;
					}
					if (buildCount != 0)
					{
						currentAverage = apdat_.chipPopularity_ / buildCount;
					}
					if (lastAverage > currentAverage)
					{
						apdat_.SubTopic(lastAverage - currentAverage);
					}
					else
					{
						apdat_.AddTopic(currentAverage - lastAverage);
					}
				}
				// The current count is stored as the divisor for the next frame's comparison.
				apdat_.chipPopularityCnt_ = buildCount;
				errLine_ = 640;
				bool hasPopup = apdat_.ExistPopup(apdat_.popupFix_[10]);
				// With no clothing items, fixed popup 10 is shown with frameEnd_ int.MaxValue so
				// it stays up. Once items exist, a popup still marked that way gets frame_ 74 and
				// frameEnd_ 80 so it runs out.
				if (apdat_.clothCount_ == 0)
				{
					if (!hasPopup)
					{
						apdat_.popupFix_[10].frameEnd_ = int.MaxValue;
						apdat_.AddPopup(apdat_.popupFix_[10]);
					}
				}
				else if (hasPopup && apdat_.popupFix_[10].frameEnd_ == int.MaxValue)
				{
					apdat_.popupFix_[10].frame_ = 74;
					apdat_.popupFix_[10].frameEnd_ = 80;
				}
				errLine_ = 650;
				if (Config.DEBUG && Config.COUNT_ENABLE && MyConfig.enableDrawUpdateTime_)
				{
					long now = JSystem.CurrentTimeMillis();
					MyConfig.timeUpdateChip2_ = now - lapTime;
					lapTime = now;
				}
				if (apdat_.elevator_ != null)
				{
					apdat_.elevator_.Update();
				}
				errLine_ = 660;
				if (Config.DEBUG && Config.COUNT_ENABLE && MyConfig.enableDrawUpdateTime_)
				{
					long now = JSystem.CurrentTimeMillis();
					MyConfig.timeUpdateChip_ = now - startTime;
					MyConfig.timeUpdateChip3_ = now - lapTime;
					startTime = now;
				}
				for (int i = 0; i < apdat_.cleaners_.Length; i++)
				{
					apdat_.cleaners_[i].Update();
				}
				errLine_ = 670;
				for (int i = 0; i < apdat_.eventer_.Length; i++)
				{
					for (int j = 0; j < apdat_.eventer_[i].Length; j++)
					{
						apdat_.eventer_[i][j].Update();
					}
				}
				errLine_ = 680;
				// The clerk maxima restart at 0 each pass, so they stay 0 when there are no clerks
				// or every value is at most 0.
				apdat_.repairMax_ = 0;
				apdat_.senseMax_ = 0;
				apdat_.speedMax_ = 0;
				apdat_.charismaMax_ = 0;
				for (int i = 0; i < apdat_.clerks_.Length; i++)
				{
					for (int j = 0; j < apdat_.clerks_[i].Length; j++)
					{
						apdat_.clerks_[i][j].Update();
						int repair = apdat_.clerks_[i][j].chara_.GetRepair();
						int sense = apdat_.clerks_[i][j].chara_.GetSense();
						int speed = apdat_.clerks_[i][j].chara_.GetSpeed();
						int charisma = apdat_.clerks_[i][j].chara_.GetCharisma();
						if (repair > apdat_.repairMax_)
						{
							apdat_.repairMax_ = repair;
						}
						if (sense > apdat_.senseMax_)
						{
							apdat_.senseMax_ = sense;
						}
						if (speed > apdat_.speedMax_)
						{
							apdat_.speedMax_ = speed;
						}
						if (charisma > apdat_.charismaMax_)
						{
							apdat_.charismaMax_ = charisma;
						}
					}
				}
				errLine_ = 690;
				if (Config.DEBUG && Config.COUNT_ENABLE && MyConfig.enableDrawUpdateTime_)
				{
					long now = JSystem.CurrentTimeMillis();
					MyConfig.timeUpdateClerk_ = now - startTime;
					startTime = now;
				}
				for (int i = 0; i < apdat_.customerCounts_.Length; i++)
				{
					apdat_.customerCounts_[i] = 0;
				}
				apdat_.customerCount_ = 0;
				errLine_ = 700;
				// Walking backwards lets RemoveElement drop a customer without shifting the
				// entries still to be visited. Customers whose state_ is 0 lose a reference on
				// their character and are removed; the rest are counted per floor and in total
				// while inShop_.
				for (int i = apdat_.customers_.Size() - 1; i >= 0; i--)
				{
					Human customer = (Human)apdat_.customers_.ElementAt(i);
					customer.Update();
					if (customer.state_ == 0)
					{
						customer.chara_.DownRefCount();
						apdat_.RemoveHuman(customer);
						apdat_.customers_.RemoveElement(customer);
					}
					else if (customer.inShop_)
					{
						apdat_.customerCounts_[customer.floor_]++;
						apdat_.customerCount_++;
					}
				}
				if (Config.DEBUG && Config.COUNT_ENABLE && MyConfig.enableDrawUpdateTime_)
				{
					long now = JSystem.CurrentTimeMillis();
					MyConfig.timeUpdateCustomer_ = now - startTime;
					startTime = now;
				}
				errLine_ = 710;
				// Dismissed clerks are removed once they are out of the shop. ArrayUtil.Remove's
				// result replaces the floor's array, and the backward loop keeps the lower indices
				// valid after each removal.
				for (int i = apdat_.clerks_.Length - 1; i >= 0; i--)
				{
					for (int j = apdat_.clerks_[i].Length - 1; j >= 0; j--)
					{
						Human clerk = apdat_.clerks_[i][j];
						if (clerk.dismissal_ && !clerk.inShop_)
						{
							apdat_.RemoveHuman(apdat_.clerks_[i][j]);
							apdat_.clerks_[i] = ArrayUtil.Remove(apdat_.clerks_[i], apdat_.clerks_[i][j]);
						}
					}
				}
				errLine_ = 720;
				for (int i = 0; i < apdat_.passers_.Length; i++)
				{
					apdat_.passers_[i].Update();
				}
				errLine_ = 730;
				for (int i = 0; i < apdat_.rankingData_.Length; i++)
				{
					apdat_.rankingData_[i].Update();
				}
				errLine_ = 740;
				// Time advances by 120 frames per pass. hour is recomputed because the trial check
				// below needs the new time.
				ProgressTime(progressFrames, frameCount);
				time = apdat_.GetTime();
				hour = time / 3600;
				// Hours 23 and above end the trial, but hour 24 is excluded. The last talk form is
				// tagged DLGID_TESTLIMIT so the dialog branch at the top opens the site and
				// removes all forms.
				if (Config.TRIAL_VERSION && apdat_.save_.ints[4] >= 1 && apdat_.save_.ints[5] >= 2 && hour > 22 && hour != 24)
				{
					Push(SubForm.MakeTalkForm(0, "それではまた会いましょう。"));
					Push(SubForm.MakeTalkForm(0, "このあと正式版のサイトにアクセスすることが出来ます。"));
					Push(SubForm.MakeTalkForm(0, "なお製品版では年数制限なく心ゆくまでゲームが遊べ、素敵な洋品店を経営できます。"));
					dialog_ = SubForm.MakeTalkForm(0, "おつかれさまでした。\nここでLite版は終了となります");
					dialog_.dialogId_ = DLGID_TESTLIMIT;
					return Push(dialog_);
				}
				errLine_ = 750;
				if (Config.DEBUG && Config.COUNT_ENABLE && MyConfig.enableDrawUpdateTime_)
				{
					long now = JSystem.CurrentTimeMillis();
					MyConfig.timeProgressTime_ = now - startTime;
					startTime = now;
					lapTime = now;
				}
				if (Config.DEBUG && Config.COUNT_ENABLE && MyConfig.enableDrawUpdateTime_)
				{
					long now = JSystem.CurrentTimeMillis();
					MyConfig.timeUpdatePasser_ = now - startTime;
					startTime = now;
				}
				if (state_ == 0 || state_ == 2 || state_ == 5)
				{
					// save_.ints[53] holds a character index, or -1 when no character's coordinate
					// info needs updating.
					if (apdat_.save_.ints[53] != -1)
					{
						Character character = apdat_.characters_[apdat_.save_.ints[53]];
						character.coordinateInfo_.Update();
					}
					apdat_.UpdatePopupBuffer();
				}
				errLine_ = 760;
			}
			else if (state_ == 1 || state_ == 3 || state_ == 4)
			{
				errLine_ = 770;
				if (frameCount == 0)
				{
					errLine_ = 780;
					Map map = apdat_.map_[apdat_.floor_];
					errLine_ = 790;
					// In states 1, 3 and 4 the selection must lie on the floor shown. Otherwise it
					// is cleared and re-seeded with the same row scan used when entering state 1.
					if (apdat_.selChip_ == null || apdat_.floor_ != apdat_.selChip_.map_.floor_)
					{
						errLine_ = 800;
						apdat_.SetSelectChip(null);
						for (int i = 0; i < map.chips_.Length; i++)
						{
							for (int j = 0; j < map.chips_[i].Length; j++)
							{
								MapChip currentChip = map.chips_[i][j];
								if (currentChip.layout_ != 2)
								{
									if (!(currentChip.model_ != null && (!currentChip.model_.build_ || currentChip.parent_ != null || currentChip.cellWidth_ > 2 || currentChip.xi_ > 9)))
									{
										apdat_.SetSelectChip(currentChip);
									}
									break;
								}
							}
							if (apdat_.selChip_ != null)
							{
								break;
							}
						}
						errLine_ = 810;
					}
					errLine_ = 820;
					// The cursor code reads selChip_.xi_ and yi_, so it relies on the scan above
					// having found a chip. keyCount_ wraps like frame_.
					if (canvas_.CheckKeyRepeat(131072))
					{
						errLine_ = 830;
						keyCount_ = (keyCount_ + 1) % int.MaxValue;
						cursorPressCnt_++;
						bool move = false;
						// Holding a key accelerates movement. Under 20 frames the cursor moves on
						// every fifth count and after that on every second. Starting from -1, the
						// counts are 0, 5, 10, 15, then 20, 22, 24 and so on.
						if (cursorPressCnt_ < 20)
						{
							if (cursorPressCnt_ % 5 == 0)
							{
								move = true;
							}
						}
						else if (cursorPressCnt_ % 2 == 0)
						{
							move = true;
						}
						if (move)
						{
							MapChip nextMapChip = GetNextMapChip(map, apdat_.selChip_.xi_, apdat_.selChip_.yi_, 0);
							if (nextMapChip != null)
							{
								apdat_.SetSelectChip(nextMapChip);
								apdat_.UpdateBuildInfoPopup(nextMapChip);
								apdat_.UpdatePlaceInfoPopup(nextMapChip);
							}
						}
						errLine_ = 840;
					}
					else if (canvas_.CheckKeyRepeat(524288))
					{
						errLine_ = 850;
						keyCount_ = (keyCount_ + 1) % int.MaxValue;
						// This direction moves on every repeat and leaves cursorPressCnt_
						// unchanged.
						MapChip nextMapChip = GetNextMapChip(map, apdat_.selChip_.xi_, apdat_.selChip_.yi_, 2);
						if (nextMapChip != null)
						{
							apdat_.SetSelectChip(nextMapChip);
							apdat_.UpdateBuildInfoPopup(nextMapChip);
							apdat_.UpdatePlaceInfoPopup(nextMapChip);
						}
						errLine_ = 860;
					}
					else if (canvas_.CheckKeyRepeat(262144))
					{
						errLine_ = 870;
						keyCount_ = (keyCount_ + 1) % int.MaxValue;
						cursorPressCnt_++;
						bool move = false;
						if (cursorPressCnt_ < 20)
						{
							if (cursorPressCnt_ % 5 == 0)
							{
								move = true;
							}
						}
						else if (cursorPressCnt_ % 2 == 0)
						{
							move = true;
						}
						if (move)
						{
							MapChip nextMapChip = GetNextMapChip(map, apdat_.selChip_.xi_, apdat_.selChip_.yi_, 1);
							if (nextMapChip != null)
							{
								apdat_.SetSelectChip(nextMapChip);
								apdat_.UpdateBuildInfoPopup(nextMapChip);
								apdat_.UpdatePlaceInfoPopup(nextMapChip);
							}
						}
						errLine_ = 880;
					}
					else if (canvas_.CheckKeyRepeat(65536))
					{
						errLine_ = 890;
						keyCount_ = (keyCount_ + 1) % int.MaxValue;
						cursorPressCnt_++;
						bool move = false;
						if (cursorPressCnt_ < 20)
						{
							if (cursorPressCnt_ % 5 == 0)
							{
								move = true;
							}
						}
						else if (cursorPressCnt_ % 2 == 0)
						{
							move = true;
						}
						if (move)
						{
							MapChip nextMapChip = GetNextMapChip(map, apdat_.selChip_.xi_, apdat_.selChip_.yi_, 3);
							if (nextMapChip != null)
							{
								apdat_.SetSelectChip(nextMapChip);
								apdat_.UpdateBuildInfoPopup(nextMapChip);
								apdat_.UpdatePlaceInfoPopup(nextMapChip);
							}
						}
						errLine_ = 900;
					}
					else if (canvas_.CheckKeyPulse(1048576))
					{
						errLine_ = 910;
						// Resetting to 0 rather than -1 makes the next held key wait until count 5
						// before its first move.
						cursorPressCnt_ = 0;
						if (apdat_.selChip_ != null)
						{
							errLine_ = 920;
							ChipModel model = apdat_.selChip_.model_;
							if (apdat_.selChip_.state_ != 16)
							{
								if (state_ == 1)
								{
									errLine_ = 930;
									// In state 1, an empty cell sends the game back to state 0
									// with SubForm 11. A chip with a model opens SubForm 22.
									if (model == null)
									{
										ChangeState(0);
										return Push(new SubForm(11));
									}
									return Push(new SubForm(22));
								}
								if (state_ == 3)
								{
									errLine_ = 940;
									// Swapping needs equal cell areas, so 2x1 may swap with 1x2
									// but not with 2x2.
									int changeSize = apdat_.changeChip_.cellWidth_ * apdat_.changeChip_.cellHeight_;
									int selectSize = apdat_.selChip_.cellWidth_ * apdat_.selChip_.cellHeight_;
									if (changeSize != selectSize)
									{
										return Push(SubForm.MakeDialog("設置ｻｲｽﾞが合いません。"));
									}
									errLine_ = 950;
									// counterCount is how many of the two chips are model 36 or
									// 37. A counter on the selected chip can be moved only while
									// GetCounterCount() exceeds that number. For example, one
									// counter swapped with a plain chip needs at least 2 counters
									// in the shop. A counter must also have no queue and no
									// clerks.
									int counterCount = 0;
									if (apdat_.selChip_.model_ != null && (apdat_.selChip_.model_.id_ == 36 || apdat_.selChip_.model_.id_ == 37))
									{
										counterCount++;
									}
									if (apdat_.changeChip_.model_ != null && (apdat_.changeChip_.model_.id_ == 36 || apdat_.changeChip_.model_.id_ == 37))
									{
										counterCount++;
									}
									// Choosing the chip already marked for change does nothing and
									// stays in state 3. An unfinished target is refused. A
									// successful swap clears changeChip_ and returns to state 0.
									if (apdat_.changeChip_ != apdat_.selChip_)
									{
										if (apdat_.selChip_.IsBuildFinish())
										{
											if (apdat_.selChip_.model_ != null)
											{
												if (apdat_.selChip_.model_.id_ == 36 || apdat_.selChip_.model_.id_ == 37)
												{
													if (apdat_.GetCounterCount() <= counterCount)
													{
														return Push(SubForm.MakeDialog("レジを移動できません。"));
													}
													if (apdat_.selChip_.GetQueueNum() > 0 || apdat_.selChip_.clerks_.Size() > 0)
													{
														return Push(SubForm.MakeDialog("人がいるときに\nレジを移動できません。"));
													}
												}
												if (apdat_.selChip_.model_.id_ == 36)
												{
													if (apdat_.selChip_.GetQueueNum() > 0 || apdat_.selChip_.clerks_.Size() > 0)
													{
														return Push(SubForm.MakeDialog("人がいるときに\nｻｰﾋﾞｽｶｳﾝﾀｰを移動できません。"));
													}
												}
											}
										}
										else
										{
											return Push(SubForm.MakeDialog("設置中です。"));
										}
										ChangeMapChip(apdat_.changeChip_, apdat_.selChip_);
										apdat_.changeChip_ = null;
										ChangeState(0);
									}
									errLine_ = 960;
								}
								else if (state_ == 4)
								{
									errLine_ = 970;
									if (apdat_.selChip_.state_ != 16 && apdat_.selChip_.model_ != null)
									{
										errLine_ = 980;
										// An item is refused for item types VIEW_Y, 26 and 27. On
										// chips whose buildCategory_ is not 0 it is also refused
										// for models 36 to 38, and for type 9 when the model's
										// price is 0.
										if (apdat_.selItem_.type_ == VIEW_Y || apdat_.selItem_.type_ == 26 || apdat_.selItem_.type_ == 27)
										{
											return Push(SubForm.MakeDialog("アイテムを利用できない設備です"));
										}
										if (apdat_.selChip_.model_.buildCategory_ != 0)
										{
											if (apdat_.selChip_.model_.id_ == 36 || apdat_.selChip_.model_.id_ == 37 || apdat_.selChip_.model_.id_ == 38)
											{
												return Push(SubForm.MakeDialog("アイテムを利用できない設備です"));
											}
											if (apdat_.selItem_.type_ == 9 && apdat_.selChip_.model_.price_ == 0)
											{
												return Push(SubForm.MakeDialog("アイテムを利用できない設備です"));
											}
										}
										SubForm itemForm = new SubForm(29);
										itemForm.item_ = apdat_.selItem_;
										itemForm.chip_ = apdat_.selChip_;
										Push(itemForm);
										// One item is used per confirm. When the count reaches 0
										// the game returns to state 0 and shows SubForm 26, the
										// same form shown when state 4 is cancelled below.
										apdat_.selItem_.CountDown(1);
										if (apdat_.selItem_.count_ == 0)
										{
											ChangeState(0);
											Push(new SubForm(26));
										}
										errLine_ = 990;
									}
									errLine_ = 1000;
								}
							}
						}
						else
						{
							apdat_.UpdateBuildInfoPopup(null);
						}
						errLine_ = 1010;
					}
					else if (apdat_.IsPushSoftLabel(14))
					{
						cursorPressCnt_ = -1;
						int floor = apdat_.floor_;
						do
						{
							// The do-while always steps at least once and skips disabled floors,
							// so it needs at least one enabled map to end. If only the current
							// floor is enabled it lands back there and the selection is kept.
							floor = (floor + 1 + apdat_.map_.Length) % apdat_.map_.Length;
						}
						while (!apdat_.map_[floor].enable_);
						if (floor != apdat_.floor_)
						{
							apdat_.SetSelectChip(null);
							apdat_.floor_ = floor;
						}
						selectionFrame_ = 100;
						apdat_.UpdateBuildInfoPopup(null);
					}
					else if (apdat_.IsPushSoftLabel(3))
					{
						if (state_ == 4)
						{
							Push(new SubForm(26));
						}
						cursorPressCnt_ = -1;
						ChangeState(0);
						apdat_.UpdateBuildInfoPopup(null);
					}
					else
					{
						cursorPressCnt_ = -1;
					}
					errLine_ = 1020;
					errLine_ = 1030;
				}
				errLine_ = 1040;
				// In states 1, 3 and 4 only effects, balloons and destruction advance; chips,
				// humans and time are not simulated.
				for (int i = 0; i < apdat_.allEquipments_.Size(); i++)
				{
					MapChip chip = (MapChip)apdat_.allEquipments_.ElementAt(i);
					chip.UpdateEffect(false);
					chip.UpdateFukidashi();
					chip.UpdateDestroy();
				}
				errLine_ = 1050;
				for (int i = 0; i < apdat_.allHumans_.Size(); i++)
				{
					Human human = (Human)apdat_.allHumans_.ElementAt(i);
					human.UpdateEffect(false);
					human.UpdateFukidashi(false);
				}
				errLine_ = 1060;
			}
			if (draw_info_)
			{
				// While draw_info_ is set, shoppersCount_ counts down to 0, and then shoppersY_
				// rises by 2 per pass up to 191.
				shoppersCount_--;
				if (shoppersCount_ < 0)
				{
					shoppersCount_ = 0;
				}
				if (shoppersCount_ == 0)
				{
					shoppersY_ += 2;
					if (shoppersY_ > 191)
					{
						shoppersY_ = 191;
					}
				}
			}
			errLine_ = 1070;
			return true;
		}
	}
}
