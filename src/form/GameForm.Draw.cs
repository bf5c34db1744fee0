/*
 * Draws the main shop screen each frame. Draw clamps the zoom scale and resets the debug counters,
 * then runs _draw inside a try so that an exception is logged with the last errLine_ marker
 * instead of leaving Draw. _draw paints the top bar, then, in the map-facing states, the map
 * image, the counter sales overlay, the floor-change sprites, the frame, the shop rating and the
 * guide popups. After that it draws the stock list, the customer list and the bottom panel, each
 * offset by subWndX_ so the leaving and arriving windows sit side by side, then the popup buffers,
 * the English-only shoppers ad and the touch regions for the arrows. Many steps save the origin
 * and VIEW_W/VIEW_H, change them, and restore them afterwards, so the later steps see the earlier
 * values.
 */
using cfg;
using data;
using game;
using bririlin.common.cfg;
using bririlin.unity.surface;
using bririlin.unity.ui;
using bririlin.unity.util;
using main;

namespace form
{
	/**
	 * メイン画面.
	 */
	public partial class GameForm : MyFormBase
	{
		/// <summary>
		/// Draws the date, time and money bar at the top edge and stores each shown value in its
		/// off* field. Each number is drawn over a patch copied back from the bar image, which
		/// covers the digits of the last frame; the origin is restored at the end.
		/// </summary>
		public void UpdateTopBar(Graphics g)
		{
			int ox = g.GetOriginX();
			int oy = g.GetOriginY();

			// Only the y origin is set to zero, so the bar keeps the current horizontal offset.
			g.SetOrigin(ox, 0);
			apdat_.resCom_.seb[13].Draw(g, 0, 0, apdat_.resCom_.img, -1);

			apdat_.resNum_.seb[12].DrawFrame(g, 23, 5, apdat_.resNum_.img, 0, -1);
			apdat_.resNum_.seb[12].DrawFrame(g, 55, 5, apdat_.resNum_.img, 1, -1);
			// The bar image is the image that the first sprite of sprite bank 13 refers to; the
			// later DrawImage calls copy parts of it to blank each number field.
			Image bar = apdat_.resCom_.img[apdat_.resCom_.seb[13].GetSprite(0, 0)[1]];
			g.DrawImage(bar, 1, 8, 1, 8, 22, 10);
			// The stored year and month are shown one higher, so a stored 0 appears as 1.
			AppData.DrawNumImage(g, apdat_.resNum_, 9, int.MaxValue, (apdat_.save_.ints[4] + 1), int.MaxValue, 21, 8, 0, 4);
			offYear_ = apdat_.save_.ints[4];
			g.DrawImage(bar, 33, 4, 33, 4, 22, 14);
			AppData.DrawNumImage(g, apdat_.resNum_, 10, int.MaxValue, (apdat_.save_.ints[5] + 1), int.MaxValue, 53, 4, 0, 4);
			offMonth_ = apdat_.save_.ints[5];

			// 時間.
			int time = apdat_.GetTime();
			// time is in seconds; the minutes are rounded down to a multiple of ten, e.g. 45300
			// gives hour 12 and 755 % 60 = 35, which shows as 30.
			int hr   = time / 3600;
			int min  = (time / 60 % 60) / 10 * 10;
			g.DrawImage(bar, 92,  9,  92, 9, 15, 9);
			AppData.DrawNumImage(g, apdat_.resNum_, 11, int.MaxValue, hr, int.MaxValue, 92, 8, 0, 2, 1);
			offHour_ = hr;
			g.DrawImage(bar, 110, 9, 110, 9, 15, 9);
			AppData.DrawNumImage(g, apdat_.resNum_, 11, int.MaxValue, min, int.MaxValue, 110, 8, 0, 2, 1);
			offMinute_ = min;

			DrawClock(g, 0, 0, 1);

			// 所持金.
			g.DrawImage(bar, 129, 5, 129, 5, 96, 14);
			// The money text uses a larger font; SetFontSizeToSmall afterwards puts the size back
			// for later text.
			bririlin.unity.ui.Font font = g.GetFont(null);
			font.SetSize(MASK_DRAG_HORIZONTAL, true);
			g.SetFont(font);
			g.DrawImage(bar, 225, 7, 214, 7, 11, 11);
			g.DrawString(YEN("円", apdat_.save_.lngs[0]), 234, 6, 4);
			apdat_.SetFontSizeToSmall(g);
			offMoney_ = apdat_.save_.lngs[0];
			
			g.SetOrigin(ox, oy);
		}
		
		/// <summary>
		/// The scale may go above GetScaleMax by PINCH_SACLE_PADDING, which leaves room for pinch
		/// overshoot; SetScale is called only when clamping changed the value.
		/// </summary>
		public override void Draw(Graphics g)
		{
			base.Draw(g);
			{
				int sc = AppData.Clamp(scale_, GetScaleMin(), GetScaleMax() + PINCH_SACLE_PADDING);
				if (sc != scale_) {
					SetScale(sc);
				}
			}

			long start_t = 0;

			if (Config.DEBUG == true && Config.COUNT_ENABLE == true) {
				Config.drawImageCount_ = 0;
				Config.drawStringCount_ = 0;
				Config.drawShapeCount_ = 0;
				Config.drawImageArea_ = 0; 
				MyConfig.drawedImageCount_ = 0;
				start_t = java.lang.JSystem.CurrentTimeMillis();
			}

			// An exception skips the rest of this frame's drawing; errLine_ in the log tells how
			// far _draw got.
			try {
				_draw(g);
			}
			catch (System.Exception e) {
				Log.Error(e);
				Log.Info("##errLine_" + errLine_, null);
			}
		}

		public void _draw(Graphics g)
		{
			errFunc_ = 100;
			errLine_ = 0;

			// With a game height of 240, h starts as 240 * 100 / 60 + 1 = 401; the bottom panel
			// and list window steps replace it with the height used to clip the popup buffers.
			int w = ((view_.GetGameWidth() * 100) / 60 + 1);
			int h = ((view_.GetGameHeight() * 100) / 60 + 1);
			int flag = 0;

			/** 上バー表示 */
			{
				UpdateTopBar(g);
			}

			errLine_ = 10;

			// drag touch, タッチイベントゲーム画面設定
			surface.GameView.AddTouch(g, 17, 0, VIEW_Y, 
							view_.GetGameWidth(), view_.GetGameHeight() - VIEW_Y, 
							0, 
							TouchOption.Drag(1, 1).Flag(2));
				
			// The map and its overlays are drawn only in these six states.
			if (state_ == State_MainUp ||
				state_ == State_Building ||
				state_ == State_Fix ||
				state_ == State_Remove ||
				state_ == State_StockList ||
				state_ == State_CustomerList) {
				// The old sizes are put back at the end of this block, after the overlays have
				// been laid out with the full game size.
				int old_w = VIEW_W;
				int old_h = VIEW_H;

				VIEW_W = GetGameWidth();
				VIEW_H = GetGameHeight();

				g.SetOrigin(0, (view_.GetGameHeight() - (240)) / 2);
				int ox = g.GetOriginX();
				int oy = g.GetOriginY();
				g.SetOrigin(0, 0);

				VIEW_W = GetGameWidth();
				VIEW_H = GetGameHeight();
		
				int y = 0;
				if (effStairChange_ == 0) {
					y = 0 + 2;
				}
				else if (effStairChange_ == 1) {
					y = 0 - 2;
				}
		
				// Copies the offscreen map rendering into the area below VIEW_Y, clipped to that
				// area.
				g.ClearClip();
				g.ClipRect(0, VIEW_Y, VIEW_W, VIEW_H, true);
				g.DrawScaledImage(offGameScreen_.Image, 
									0, VIEW_Y, VIEW_W, VIEW_H,
									0, VIEW_Y, GetGameWidth(), GetGameHeight());
		
				// ロングサービスカウンターチップの支払い状況表示.
				if (state_ != State_Building &&
					state_ != State_Fix &&
					state_ != State_Remove ) {
					int dispCounterCount = 0;
		
					// One row is stacked 16 px below the last for each counter on this floor that
					// has a clerk and is in state 6.
					for (int i = 0;i < apdat_.counters_[apdat_.floor_].Size();i++) {
						MapChip chip = (MapChip)apdat_.counters_[apdat_.floor_].ElementAt(i);
						
						if (chip.map_.floor_ != apdat_.floor_) {
							continue;
						}
						
						int clerkCount = chip.clerks_.Size();
						
						if (clerkCount <= 0) {
							continue;
						}
		
						int speedSum = 0;
						// Speeds are summed only with two or more clerks, so a counter with one
						// clerk never gets the speed-up mark.
						if (clerkCount >= 2) {
							for (int c = 0;c < chip.clerks_.Size();c++) {
								Human clerk = (Human)chip.clerks_.ElementAt(c);
								speedSum += clerk.chara_.GetSpeed();
							}
						}
						
						if (chip.state_ == 6) {
							int y2 = VIEW_Y + 16 * dispCounterCount;
							// タイトルバー.
							if (apdat_.save_.ints[1] == 1) {
								g.SetRenderMode(1, 192, 63);
							}
							apdat_.resCom_.seb[33].DrawFrame(g, 120, y2, apdat_.resCom_.img, 0, -1);
							if (apdat_.save_.ints[1] == 1) {
								g.SetRenderMode(0, 255, 0);
							}
		
							// countLimit is the frame length of one pay cycle at this counter's
							// speed. countSpeed runs three times faster than the frame and then
							// holds at countLimit - 1. With countLimit 30, frame 6 gives 15 and
							// frame 12 gives 33, which is capped to 29. For the first third
							// (countSpeed up to 10) the digits are drawn one pixel higher.
							int count = (chip.salesCountCounter_ == 1) ? 1 : chip.salesPreCountCounter_;
							int countLimit = (int)(Human.PAY_NEXT_INTERVAL / chip.counterSpeed_);
							int counterClimit_ = chip.salesCountCounter_;
		
							int countSpeed = (chip.frame_ - 1) % countLimit;
							if (countSpeed < 0) countSpeed = 0;
							countSpeed *= 3;
							
							if (countSpeed > countLimit - 1) {
								countSpeed = countLimit - 1;
							}
							
							int up = 0;
							if (countSpeed <= countLimit / 3) {
								up = -1;
							}
							else {
								up = 0;
							}
							
							// When the count has not changed, the animation is shown finished and
							// not raised.
							if (chip.salesCountCounter_ == chip.salesPreCountCounter_) {
								countSpeed = countLimit - 1;
								up = 0;
							}
							
							// The count is placed 7 px further right when the language is not
							// Japanese.
							int x = bririlin.unity.util.Language.Japanese() ? 150 : 157;
							apdat_.DrawNumCommaAnimation(g, apdat_.resNum_, 1, int.MaxValue, count, counterClimit_, int.MaxValue,
												x, y2 + up + 3, 0, 4, 
												countSpeed, countLimit - 1);
		
							// 人: の絵
							apdat_.resNum_.seb[24].DrawFrame(g, 151, y2 + 2,
															apdat_.resNum_.img, 0, -1);
		
							if (chip.salesMoneyCounter_ == chip.salesPreMoneyCounter_) {
								countSpeed = countLimit - 1;
							}
							
							// The money figure waits with progress 0 until the count animation is
							// half done; with countLimit 30 that is while countSpeed is below 14.
							if (countSpeed < (countLimit - 1) / 2) {
								apdat_.DrawNumCommaAnimation(g, apdat_.resNum_, 8, int.MaxValue,
													chip.salesPreMoneyCounter_, chip.salesMoneyCounter_, VIEW_Y,
													236, y2 + 3, 0, 4,
													0, countLimit - 1, true);
							}
							else {
								apdat_.DrawNumCommaAnimation(g, apdat_.resNum_, 8, int.MaxValue,
													chip.salesPreMoneyCounter_, chip.salesMoneyCounter_, VIEW_Y,
													236, y2 + 3, 0, 4,
													countSpeed, countLimit - 1, true);							
							}
		
							// 2L以上速いと上昇マーク.
							if (speedSum >= 1700) {
								apdat_.resCom_.seb[129].DrawFrame(g, 87, y2 + 1 + (frame_ / 8 % 2),
									apdat_.resCom_.img, 0, -1);
							}
		
							// 顧客アイコン.
							Human human = chip.GetQueueHuman(0/*line*/, 0/*pos*/);
							if (human.groupChild_ != null) {
								human.groupChild_.chara_.DrawHead(g, 116, y2 + 2, 2, false);
							}
							human.chara_.DrawHead(g, 128, y2 + 2, 2, false);
			
							dispCounterCount++;
						}
					}
				}
		
				// ステージ転換.
				if (effStairChange_ == 0) {
					apdat_.resCom_.seb[131].DrawFrame(g, 0, -75, 
														apdat_.resCom_.img, 1, -1);
				}
				else if (effStairChange_ == 1) {
					apdat_.resCom_.seb[131].DrawFrame(g, 0, VIEW_H + 100 , 
														apdat_.resCom_.img, 0, -1);
				}
				
				// subWndY_ slides the same sprite in from the top when positive and from the
				// bottom when negative; it is not drawn at zero.
				if (state_ == State_MainUp) {
					if (subWndY_ > 0) {
						short[] r = apdat_.resCom_.seb[131].GetBoundingRect(0);
						apdat_.resCom_.seb[131].DrawFrame(g, 0, VIEW_Y - r[3] + subWndY_, 
											apdat_.resCom_.img, 1, -1);
					}
					else if (subWndY_ < 0) {
						short[] r = apdat_.resCom_.seb[131].GetBoundingRect(1);
						apdat_.resCom_.seb[131].DrawFrame(g, 0, VIEW_H + r[3] + subWndY_, 
											apdat_.resCom_.img, 0, -1);
					}
				}
				// VIEW_W/VIEW_H are put back here so the frame, rating and popups below use the
				// saved sizes.
				VIEW_W = old_w;
				VIEW_H = old_h;
				errLine_ = 230;
		
				// 枠部分表示.
				apdat_.resCom_.seb[57].DrawFrame(g, 0, VIEW_Y, apdat_.resCom_.img, 0, -1);
		
				// 店舗評価表示.
				AppData.DrawNumImage(g, apdat_.resNum_, 39, int.MaxValue, 
					apdat_.GetMedal(), int.MaxValue, 53, VIEW_Y+ 4, 0, 4);
		
				errLine_ = 240;
		
				errLine_ = 250;		
		
				// 店舗募集中.
				if ((apdat_.openShop_) == false) {
					apdat_.resCom_.seb[27].DrawFrame(g, VIEW_W - 52, VIEW_Y,
														apdat_.resCom_.img, 0, -1);
				}
		
				errLine_ = 260;
		
				// 案内表示.
				if (state_ == State_Building) {
					if (this.keyCount_ <= 0) {
						apdat_.DrawPopup(g, 0, view_.GetGameHeight() - 22 /*50*/, apdat_.popupFix_[0]);
					}
					else if (apdat_.selChip_ != null) {
						if (apdat_.selChip_.state_ != 16) {
							if (apdat_.popupBuildInfo_.value_ != int.MaxValue) {
								// 建物情報表示.
								apdat_.DrawPopup(g, 0, view_.GetGameHeight() - 22, apdat_.popupBuildInfo_);
							}
						}
					}
				}
				else if (state_ == State_Fix) {
					apdat_.DrawPopup(g, 0, view_.GetGameHeight() - 22, apdat_.popupFix_[14]);
				}
				else if (state_ == State_Remove) {
					apdat_.DrawPopup(g, 0, view_.GetGameHeight() - 22, apdat_.popupFix_[15]);
				}
		
				// Pushes a clip for the floor header; it is popped right after the header.
				g.ClipRect(0, VIEW_Y, VIEW_W, VIEW_H, true);

				// The header is drawn only while this form is on top. Up to selectionFrame_ 18 it
				// sits 18 - selectionFrame_ px above VIEW_Y, so it slides down into place, e.g. 8
				// px above at frame 10; after that it stays at VIEW_Y.
				if (formMan_.GetTopForm() == this &&
					selectionFrame_ > -1) {
					int frame_of_up = VIEW_Y;
					int revert = 100 - selectionFrame_;
					if (revert < (100 - 18)) {
						frame_of_up = VIEW_Y;
					} else {
						frame_of_up = VIEW_Y - (18 - selectionFrame_); 
					}
					apdat_.resCom_.seb[29].DrawFrame(g, 0, frame_of_up, apdat_.resCom_.img, 0, -1);

					// Floor 0 is drawn as the number 1 with 20 as the fourth argument; the other
					// floors are drawn as their own number.
					if (apdat_.floor_ == 0) {
							AppData.DrawNumImage(g, apdat_.resNum_, 23, 20, 1, 21, 30, 2 + frame_of_up, 0, 4);
					} else {
							AppData.DrawNumImage(g, apdat_.resNum_, 23, int.MaxValue, apdat_.floor_, 21, 30, 2 + frame_of_up, 0, 4);
					}

					int customer_count = apdat_.customerCounts_[apdat_.floor_];

					AppData.DrawNumImage(g, apdat_.resNum_, 8, int.MaxValue, customer_count, 22, 40 + 20, 5 + frame_of_up, 0, 4);
				}
				g.PopClip();
				errLine_ = 270;

				g.SetOrigin(ox, oy);
				VIEW_W = old_w;
				VIEW_H = old_h;
				g.PopClip();
				errLine_ = 280;
			}

			// These sub forms cover the screen, so the info layers below are skipped and the
			// shoppers ad state is reset.
			draw_info_ = true;
			MyFormBase top = (MyFormBase)formMan_.GetTopForm();
			if (top is SubForm) {
				SubForm sf = (SubForm)top;
				switch (sf.type_) {
				case SubForm.TypeRule:				// FormRule.
				case SubForm.TypeLegend:			// FormLegend.
				case SubForm.TypeFixedContract:		// FormFixedContract.
				case SubForm.TypeFixedContract2:	// FormFixedContract.
				case SubForm.TypeBankruptcy:		// FormBankruptcy.
				case SubForm.TypeTutorial:			// FormTutorial.
				case SubForm.TypeOfflineReward:		// FormOfflineReward.
					draw_info_ = false;
					shoppersCount_ = PINCH_SACLE_PADDING;
					shoppersY_ = SHOPPERS_OFFSET_Y;
					break;
				default:
					break;
				}
			}
			if (state_ == State_StockList || state_ == State_CustomerList) {
				shoppersCount_ = PINCH_SACLE_PADDING;
				shoppersY_ = SHOPPERS_OFFSET_Y;
			}

			// While a character is followed (save int 53 not -1), shoppersCount_ is cleared once.
			// Outside MainUp, shoppersY_ is set to the limit at which the ad stops drawing.
			if (apdat_.save_.ints[53] != -1) {
				if (shoppersCount_ != 0) {
					shoppersCount_ = 0;
					if (state_ != State_MainUp) {
						shoppersY_  = VIEW_Y + 166;
					}
				}
			}

			// 資材ウィンドウ
			if (state_ == State_StockList || leftState_ == State_StockList || rightState_ == State_StockList) {
				errLine_ = 1000;
				int x = subWndX_;
				if (leftState_ == State_StockList) x = subWndX_ - VIEW_W + 1;
				if (rightState_ == State_StockList) x = subWndX_ + VIEW_W - 1;

				int old_w = VIEW_W;
				int old_h = VIEW_H;

				// The list is laid out with the game width and the height below VIEW_Y; the sizes
				// and origin are restored after it.
				VIEW_W = view_.GetGameWidth();
				VIEW_H = view_.GetGameHeight() - VIEW_Y;

				int ox = g.GetOriginX();
				int oy = g.GetOriginY();

				g.SetOrigin(x, 0);
				DrawStockList(g);

				g.SetOrigin(ox, oy);
				VIEW_W = old_w;
				VIEW_H = old_h;
			}

			// お客様ウィンドウ
			if (state_ == State_CustomerList || leftState_ == State_CustomerList || rightState_ == State_CustomerList) {
				errLine_ = 1300;
				int x = subWndX_;
				if (leftState_ == State_CustomerList) x = subWndX_ - VIEW_W + 1;
				if (rightState_ == State_CustomerList) x = subWndX_ + VIEW_W;
				int old_w = VIEW_W;
				int old_h = VIEW_H;

				VIEW_W = view_.GetGameWidth();
				VIEW_H = view_.GetGameHeight();

				int ox = g.GetOriginX();
				int oy = g.GetOriginY();

				g.SetOrigin(x, 0);
				DrawCustomerList(g);

				g.SetOrigin(ox, oy);
				VIEW_W = old_w;
				VIEW_H = old_h;

				errLine_ = 1310;
				DrawModeMenu(g, 8, 53 - 26, 2, changeState_Frame_);
				errLine_ = 1320;

				errLine_ = 1330;
			}
			// 下部パネル
			if (draw_info_ == true) {
				// The bottom panel follows the followed character's coordinate state. In state 0,
				// foffy is -2 * frame; in state 8, it is -24 + 2 * frame. Any other state skips
				// the panel and sets foffy to -26. With frame 6 in state 0, foffy is -12 and the
				// panel sits 12 px lower.
				if (state_ == State_MainUp || leftState_ == State_MainUp || rightState_ == State_MainUp) {
					int ox = g.GetOriginX();
					int oy = g.GetOriginY();
					int old_w = VIEW_W;
					int old_h = VIEW_H;

					VIEW_W = GetGameWidth();
					VIEW_H = view_.GetGameHeight() - (240);

					int x = subWndX_;
					if (leftState_ == State_MainUp) x = subWndX_ - VIEW_W;
					if (rightState_ == State_MainUp) x = subWndX_ + VIEW_W;

					Character f = null;
					int foffy = 0;
					if (apdat_.save_.ints[53] != -1) {
						if (apdat_.save_.ints[53] != -1) {
							f = apdat_.characters_[apdat_.save_.ints[53]];
							int followFrame = f.coordinateInfo_.frame_;
							if (f.coordinateInfo_.state_ != 9) {
								if (f.coordinateInfo_.state_ == 0) {
									foffy += -followFrame * 2;
								}
								else if (f.coordinateInfo_.state_ == 8) {
									foffy += -(24) + followFrame * 2;
								}
								else {
									f = null;
								}
							}
							else {
								f = null;
							}
						}
						
						if (f != null) {
							g.SetOrigin(x, view_.GetGameHeight() - (240 + foffy));
							DrawBottomPannel(g);
							g.SetOrigin(ox, oy);
						}
						else {
							foffy = -26;
						}
					}
					else {
						g.SetOrigin(x, view_.GetGameHeight() - (240));
						DrawBottomPannel(g);
						g.SetOrigin(ox, oy);
					}
					// h grows by the amount the panel moved down, and it sets the clip height for
					// the popup buffer below.
					h = view_.GetGameHeight() - (BOTTOM_PANEL_HEIGHT) - foffy;
					VIEW_W = old_w;
					VIEW_H = old_h;
				}
			}
			// 月間売上.
			if (state_ == State_MainUp ||
				state_ == State_StockList ||
				state_ == State_CustomerList) {
				errLine_ = 1340;
				int ox = g.GetOriginX();
				int oy = g.GetOriginY();
				int old_w = VIEW_W;
				int old_h = VIEW_H;

				// Monthly sales are drawn only when save int 19 holds a page (not -1) and this
				// form is on top.
				g.SetOrigin(0, (GetGameHeight() - (215)) / 2);
				int salesPage = apdat_.save_.ints[19];
				if (salesPage != -1) {
					if (formMan_.GetTopForm() == this) {
						DrawMonthlySales(g, salesPage);
					}
				}

				g.SetOrigin(ox, oy);
				VIEW_W = old_w;
				VIEW_H = old_h;
			}

			if (draw_info_ == true) {
				int ox = g.GetOriginX();
				int oy = g.GetOriginY();
				int old_w = VIEW_W;
				int old_h = VIEW_H;

				if (state_ == State_MainUp ||
					state_ == State_StockList ||
					state_ == State_CustomerList) {
					// The clips of the graphics and the sprite banks are cleared, so the popup
					// buffers are clipped only by the rectangles pushed below.
					g.ClearClip();
					Seb.ClearClip();
					
					// ポップアップ表示色バッファを表示.
					if (state_ == State_MainUp || leftState_ == State_MainUp || rightState_ == State_MainUp) {
						int x = subWndX_;
						if (leftState_ == State_MainUp) x = subWndX_ - VIEW_W;
						if (rightState_ == State_MainUp) x = subWndX_ + VIEW_W;
						g.SetOrigin(0, 0);
						// For a followed character, mainOffy works out to height - 2 * frame in
						// state 0 and height - 24 + 2 * frame in state 8. The character is drawn
						// after the popup buffer, so it stays on top.
						int mainOffy = view_.GetGameHeight() - BOTTOM_PANEL_HEIGHT;
						int viewSub = 24;
						Character f = null;
						if (apdat_.save_.ints[53] != -1) {
							f = apdat_.characters_[apdat_.save_.ints[53]];
							if (f.coordinateInfo_.state_ != 9) {
								mainOffy = view_.GetGameHeight() - viewSub;
								int followFrame = f.coordinateInfo_.frame_;
								if (f.coordinateInfo_.state_ == 0) {
									mainOffy += (viewSub - followFrame * 2);
								}
								else if (f.coordinateInfo_.state_ == 8) {
									mainOffy += (followFrame * 2);
								}
							}
							else {
								f = null;
							}
						}
						if (formMan_.GetTopForm() == this) {
							DrawModeMenu(g, 8, 53 - 26, 1, changeState_Frame_);
						}
						g.ClipRect(x, 0, VIEW_W, h, true);
						apdat_.DrawPopupBuffer(g, x, h);
						g.PopClip();

						if (f != null) {
							f.coordinateInfo_.Draw(g, x, mainOffy, f.coordinateInfo_.frame_);
						}
					}
					// Each list window clips its popup buffer to its own column, one view width
					// wide and at its own height.
					if (state_ == State_StockList || leftState_ == State_StockList || rightState_ == State_StockList) {
						int x = subWndX_;
						if (leftState_ == State_StockList) x = subWndX_ - VIEW_W;
						if (rightState_ == State_StockList) x = subWndX_ + VIEW_W;
						g.SetOrigin(0, 0);
						h = view_.GetGameHeight() - BOTTOM_PANEL_HEIGHT;
						g.ClipRect(x, 0, VIEW_W, h, true);
						apdat_.DrawPopupBuffer(g, x, h);
						g.PopClip();
					}
					if (state_ == State_CustomerList || leftState_ == State_CustomerList || rightState_ == State_CustomerList) {
						int x = subWndX_;
						if (leftState_ == State_CustomerList) x = subWndX_ - VIEW_W;
						if (rightState_ == State_CustomerList) x = subWndX_ + VIEW_W;
						g.SetOrigin(0, 0);
						h = view_.GetGameHeight();
						g.ClipRect(x, 0, VIEW_W, h, true);
						apdat_.DrawPopupBuffer(g, x, h);
						g.PopClip();
					}
					errLine_ = 1350;
				}

				g.SetOrigin(ox, oy);
			}


			// ショッパーズ広告.
			if (draw_info_ == true && 
				bririlin.unity.util.Language.English() == true &&
				state_ != State_StockList &&
				state_ != State_CustomerList &&
				state_ != State_Building &&
				state_ != State_Fix &&
				state_ != State_Remove) {
				int count2 = 0;
				for (int f = 0;f < apdat_.map_.Length;f++) {
					if (apdat_.map_[f].enable_ == true) {
						count2++;
					}
				}
				// The ad is drawn only above VIEW_Y + 166. a is (6 - d) / 6 * 255 for a distance d
				// above that line: d = 6 gives 0, d = 3 gives 127, and it rises toward 255 as the
				// ad nears the line.
				if (shoppersY_ < VIEW_Y + 166) {
					int ox = g.GetOriginX();
					int oy = g.GetOriginY();
					int old_w = VIEW_W;
					int old_h = VIEW_H;
					VIEW_W = GetGameWidth();
					VIEW_H = view_.GetGameHeight() - (240);
		
					int x = subWndX_;
					if (leftState_ == State_MainUp) x = subWndX_ - VIEW_W;
					if (rightState_ == State_MainUp) x = subWndX_ + VIEW_W;
					g.SetOrigin(x, view_.GetGameHeight() - (240));
					
					int a = (int)((6 - ((VIEW_Y + 166) - shoppersY_)) / 6f * 255);
					g.SetRenderMode(1, 255 - a, a);
					apdat_.resCom_.seb[133].DrawFrame(g, 23, shoppersY_, apdat_.resCom_.img, 0, -1);
					g.SetRenderMode(0, 255, 0);
					
					g.SetOrigin(ox, oy);
					VIEW_W = old_w;
					VIEW_H = old_h;
				}
			}

			// 窓ボタンタッチ状態
			if (frameWndBtn_ > 0) {
				--frameWndBtn_;
			}

			if (frameWndBtn_ > 0 ||
				state_ == State_Building ||
				state_ == State_Fix ||
				state_ == State_Remove) {
				int ox = g.GetOriginX();
				int oy = g.GetOriginY();

				g.SetOrigin(0, VIEW_Y);
				if (state_ == State_MainUp ||
					state_ == State_StockList ||
					state_ == State_CustomerList) {
					surface.GameView.AddTouch(g, 30, 0, GetGameHeight() / 2, 
											apdat_.resCom_.seb[132], 3, 16, 
											TouchOption.Create(1));
					surface.GameView.AddTouch(g, 30, GetGameWidth(), GetGameHeight() / 2, 
											apdat_.resCom_.seb[132], 1, 18,
											TouchOption.Create(1));
				}
				// The up arrow is added only when the floor is not the top floor, and the down
				// arrow only when it is not the bottom floor.
				if (state_ == State_MainUp ||
					state_ == State_Building ||
					state_ == State_Fix ||
					state_ == State_Remove) {
					if (!IsTopFloor(apdat_.floor_)) {
						// 上表示.
						surface.GameView.AddTouch(g, 30, GetGameWidth() / 2, 0, 
												apdat_.resCom_.seb[132], 0, 17);
					}
					if (!IsBottomFloor(apdat_.floor_)) {
						// 下表示.
						surface.GameView.AddTouch(g, 30, GetGameWidth() / 2, GetGameHeight(), 
												apdat_.resCom_.seb[132], 2, 19);
					}
				}
				g.SetOrigin(ox, oy);
			}
			else if (state_ == State_MainUp ||
					 state_ == State_StockList ||
					 state_ == State_CustomerList) {
				int ox = g.GetOriginX();
				int oy = g.GetOriginY();

				g.SetOrigin(0, VIEW_Y);
				if (state_ == State_MainUp) {
					surface.GameView.AddTouch(g, 31, 0, GetGameHeight() / 2, 
											apdat_.resCom_.seb[132], 3, 16, 
											TouchOption.Create(1));
					surface.GameView.AddTouch(g, 31, GetGameWidth(), GetGameHeight() / 2, 
											apdat_.resCom_.seb[132], 1, 18,
											TouchOption.Create(1));
				}
				else {
					surface.GameView.AddTouch(g, 31, 0, GetGameHeight() / 2, 
											apdat_.resCom_.seb[132], 3, 16, 
											TouchOption.Create(1));
					surface.GameView.AddTouch(g, 31, GetGameWidth(), GetGameHeight() / 2, 
											apdat_.resCom_.seb[132], 1, 18,
											TouchOption.Create(1));
				}				
				// Without a recent window-button touch, only MainUp gets the up and down floor
				// arrows; the list states get just left and right.
				if (state_ == State_MainUp) {
					if (!IsTopFloor(apdat_.floor_)) {
						// 上表示.
						surface.GameView.AddTouch(g, 31, GetGameWidth() / 2, 0, 
												apdat_.resCom_.seb[132], 0, 17);
					}
					if (!IsBottomFloor(apdat_.floor_)) {
						// 下表示.
						surface.GameView.AddTouch(g, 31, GetGameWidth() / 2, GetGameHeight(), 
												apdat_.resCom_.seb[132], 2, 19);
					}
				}
				g.SetOrigin(ox, oy);
			}
		}
	}
}
