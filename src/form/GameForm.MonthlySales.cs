/*
 * Draws a four-page monthly report panel and runs the form's per-frame update. DrawMonthlySales
 * paints a tiled, bordered panel. Pages 0 and 1 show a twelve-column sales bar chart. Pages 2 and
 * 3 show weather and economy values sliding from last month to this month, plus the current stage
 * event. A ranking badge can be drawn over any page. Pages 0 and 2 animate with
 * frameMonthryReport_, while pages 1 and 3 pin the animation frame at 20, its finished state.
 * Update handles dialogs, soft labels and the sub-window drag slide, then runs _update one or more
 * times and autosaves.
 */
using java.lang;
using bririlin.common.cfg;
using bririlin.common.util;
using bririlin.editor;
using bririlin.unity.buffer;
using bririlin.unity.form;
using bririlin.unity.ui;
using bririlin.unity.util;
using main;
using System;
using UnityEngine;
using Type = bririlin.unity.util.Type;
using Canvas = bririlin.unity.ui.Canvas;
using Graphics = bririlin.unity.ui.Graphics;

namespace form {
	public partial class GameForm : MyFormBase {

		/// <summary>
		/// Three nested rectangles, each inset by one pixel, form the panel border; inside them a
		/// strip of seb[108] frames is tiled and clipped to the 216x77 interior.
		/// </summary>
		private void DrawMonthlySales(Graphics g, int page) {
			int outerBorderColor = Graphics.GetColorOfRGB(212, 212, 212);
			int middleBorderColor = Graphics.GetColorOfRGB(233, 233, 233);
			int innerBorderColor = Graphics.GetColorOfRGB(119, 152, 255);
			int baselineColor = Graphics.GetColorOfRGB(142, 204, 206);
			int labelEdgeColor = Graphics.GetColorOfRGB(208, 234, 235);
			int highlightOuterColor = Graphics.GetColorOfRGB(255, 179, 197);
			int highlightInnerColor = Graphics.GetColorOfRGB(255, 212, 222);
			int labelDarkColor = Graphics.GetColorOfRGB(234, 232, 230);
			int labelLightColor = Graphics.GetColorOfRGB(247, 249, 251);
			int[] labelColors = new int[]{
				labelDarkColor, labelLightColor
			};
			int panelY = 89;
			int panelX = 11;
			int panelWidth = 222;
			int panelHeight = 83;
			g.SetColor(outerBorderColor);
			g.FillRect(panelX, panelY, panelWidth, panelHeight);
			g.SetColor(middleBorderColor);
			g.FillRect(panelX + 1, panelY + 1, panelWidth - 2, panelHeight - 2);
			g.SetColor(innerBorderColor);
			g.FillRect(panelX + 2, panelY + 2, panelWidth - 4, panelHeight - 4);
			g.SetClip(panelX + 3, panelY + 3, panelWidth - 6, 77f);
			// Tiles start at x = 14 and step by 36, giving 14, 50, 86, 122, 158 and 194.
			for (int i = panelX + 3; i < panelWidth - 6; i += 36) {
				this.apdat_.resCom_.seb[108].DrawFrame(g, i, panelY + 3, this.apdat_.resCom_.img, 0, -1);
			}
			g.ClearClip();
			if (page == 0 || page == 1) {
				int barFrame = this.frameMonthryReport_;
				if (page == 1) {
					barFrame = 20;
				}
				int chartX = 55;
				int baselineY = 160;
				int columnWidth = 13;
				int labelHeight = 9;
				g.SetColor(baselineColor);
				g.FillRect(panelX + 2, baselineY - 1, panelWidth - 4, 1f);
				// The scale is the largest absolute monthly value but never below 10000, so small
				// totals do not fill the chart height.
				long chartScale = 10000L;
				for (int j = 0; j < this.apdat_.monthlySales_.Length; j++) {
					long sales = this.apdat_.monthlySales_[j];
					if (sales < 0L) {
						sales *= -1L;
					}
					if (chartScale < sales) {
						chartScale = sales;
					}
				}
				int labelX = chartX;
				int labelY = baselineY;
				// The loop adds one before each use, so column k shows month index (ints[5] + k) %
				// 12; with ints[5] = 3, column 0 is 3 and column 11 is 2.
				int month = (this.apdat_.save_.ints[5] + 11) % 12;
				for (int k = 0; k < 12; k++) {
					g.SetColor(labelEdgeColor);
					g.FillRect(labelX, labelY, columnWidth, labelHeight);
					g.SetColor(labelColors[(k + 1) % 2]);
					g.FillRect(labelX + 1, labelY, columnWidth - 2, labelHeight);
					month = (month + 1) % 12;
					this.apdat_.resNum_.seb[33].DrawFrame(g, labelX, labelY + 1, this.apdat_.resNum_.img, month, -1);
					// Column 0 gets only its label; bars are drawn from column 1 on.
					if (k != 0 && k - 1 < this.apdat_.monthlySales_.Length) {
						long sales = this.apdat_.monthlySales_[k];
						bool loss = false;
						if (sales < 0L) {
							loss = true;
							sales *= -1L;
						}
						// Heights go through a per-mille ratio and top out at 48 pixels: sales
						// 5000 with scale 10000 gives 500, then 500 * 48 / 1000 = 24.
						int barHeight = (int)(sales * 1000L / chartScale * 48L / 1000L);
						// Any nonzero amount shows at least a one-pixel bar.
						if (barHeight == 0 && sales > 0L) {
							barHeight = 1;
						}
						// Only the last column grows in; with barFrame 10 both its height and its
						// value are halved.
						if (k == 11 && barFrame < 20) {
							barHeight = barHeight * barFrame / 20;
							sales = sales * barFrame / 20L;
						}
						int barX = chartX + k * columnWidth;
						// The sprite frame is 1 for a negative amount and 0 otherwise; the last
						// argument is the per-mille size passed to DrawSeb.
						if (loss) {
							this.apdat_.DrawSeb(g, barX + 2, baselineY - 1 - barHeight, this.apdat_.resCom_.seb[45], this.apdat_.resCom_.img, 1, 1000, (int)(sales * 1000L / chartScale));
						} else {
							this.apdat_.DrawSeb(g, barX + 2, baselineY - 1 - barHeight, this.apdat_.resCom_.seb[45], this.apdat_.resCom_.img, 0, 1000, (int)(sales * 1000L / chartScale));
						}
						if (k == 11) {
							// The full value is reloaded so the highlight size does not change
							// during the grow animation.
							sales = this.apdat_.monthlySales_[k];
							if (sales < 0L) {
								sales *= -1L;
							}
							// Below 30% of the scale a short box is drawn, otherwise a tall one;
							// both end at y = 170.
							if (sales * 100L / chartScale < 30L) {
								g.SetColor(highlightOuterColor);
								g.DrawRect(labelX - 1, 132f, 13f, 38f);
								g.SetColor(highlightInnerColor);
								g.DrawRect(labelX, 133f, 11f, 36f);
							} else {
								g.SetColor(highlightOuterColor);
								g.DrawRect(labelX - 1, 109f, 13f, 61f);
								g.SetColor(highlightInnerColor);
								g.DrawRect(labelX, 110f, 11f, 59f);
							}
						}
					}
					labelX += columnWidth;
				}
				// An extra label cell left of the chart, at x = 42, shows number frame 12.
				labelX = chartX - columnWidth;
				g.SetColor(labelEdgeColor);
				g.FillRect(labelX, labelY, columnWidth, labelHeight);
				g.SetColor(labelColors[0]);
				g.FillRect(labelX + 1, labelY, columnWidth - 2, labelHeight);
				this.apdat_.resNum_.seb[33].DrawFrame(g, labelX, labelY + 1, this.apdat_.resNum_.img, 12, -1);
				g.SetColor(AppData.COLOR_TEXT_BLUE);
				g.DrawString2(MyFormBase.LF("12, , -1"), "今月利益", 20f, 94f, 1);
				bool hasBestSales = this.apdat_.GetBestMonthlySalesCount() > 0;
				// The marker blinks: it is hidden whenever frameMonthryReport_ / 4 is a multiple
				// of 4, that is during frames 0-3, 16-19 and so on.
				if (hasBestSales && this.frameMonthryReport_ / 4 % 4 != 0) {
					this.apdat_.resCom_.seb[73].DrawFrame(g, 71f, 93f, this.apdat_.resCom_.img, 0, -1);
				}
				g.SetColor(AppData.COLOR_TEXT_BLACK);
				// In Japanese with sysSave_.ints[17] equal to 0 the amount is formatted by
				// GetJPMoney; otherwise YEN formatting is used.
				if (MyFormBase.Jp() && this.apdat_.sysSave_.ints[17] == 0) {
					g.DrawString2(MyFormBase.LF("12, , "), AppData.GetJPMoney(this.apdat_.GetMonthSales()), 222f, 94f, 4);
				} else {
					g.DrawString2(MyFormBase.LF("12, , -1"), MyFormBase.YEN("円", this.apdat_.GetMonthSales()), 222f, 94f, 4);
				}
			} else if (page == 2 || page == 3) {
				int valueBoxColor = Graphics.GetColorOfRGB(204, 255, 154);
				int slideFrame = this.frameMonthryReport_;
				if (page == 3) {
					slideFrame = 20;
				}
				// Page 2 frames beyond 20 are clamped so the slide stops at its end position.
				slideFrame = ((slideFrame <= 20) ? slideFrame : 20);
				// The stored year and month are zero-based, so both are shown plus one.
				int year = this.apdat_.save_.ints[4] + 1;
				int month = this.apdat_.save_.ints[5] + 1;
				g.SetColor(AppData.COLOR_TEXT_BLACK);
				g.DrawString2(MyFormBase.LF("12, ,"), StringUtil.Replace(MyFormBase.LT("<0>年目 <1>月"), year + "\t" + month), 120f, 94f, 2);
				int slideHeight = 20;
				// Previous month index wraps around, so month 0 gives 11.
				month = (this.apdat_.save_.ints[5] - 1 + 12) % 12;
				int lastWeather = this.apdat_.weathers_[month];
				int weather = this.apdat_.weathers_[this.apdat_.save_.ints[5]];
				g.SetColor(valueBoxColor);
				if (Language.Japanese()) {
					g.FillRect(160f, 116f, 58f, 20f);
				} else {
					g.FillRect(160f, 116f, 62f, 20f);
				}
				g.SetColor(AppData.COLOR_TEXT_GRAY);
				if (Language.Japanese()) {
					g.DrawString("天気", 129f, 121f, 1);
				} else {
					g.DrawString2(MyFormBase.LF("9, , +1"), "天気", 121f, 121f, 1);
				}
				// The previous month's value slides down out of the 116..136 window as slideFrame goes
				// 0..20. At 20 its clip height is 0 and it is skipped.
				int slideY = 116 + slideFrame;
				int clipHeight = slideHeight - slideFrame;
				if (clipHeight > 0) {
					g.ClipRect(0f, slideY, GameForm.VIEW_W, clipHeight, true);
					this.apdat_.resCom_.seb[48].DrawFrame(g, 163f, slideY, this.apdat_.resCom_.img, lastWeather, -1);
					g.SetColor(AppData.WEATHER_TEXT_COLOR[lastWeather]);
					if (Language.Japanese()) {
						g.DrawString(AppData.WEATHER_TEXT[lastWeather], 186f, slideY + 5, 1);
					} else {
						g.DrawString(AppData.WEATHER_TEXT[lastWeather], 185f, slideY + 5, 1);
					}
					g.PopClip();
				}
				// This month's value is drawn 20 pixels above last month's and clipped to the
				// fixed 116..136 window, so it slides in from above. At slideFrame 0 it sits at 96
				// and is fully hidden; at 20 it sits at 116.
				slideY -= slideHeight;
				clipHeight = slideHeight;
				if (clipHeight > 0) {
					g.ClipRect(0f, 116f, GameForm.VIEW_W, clipHeight, true);
					this.apdat_.resCom_.seb[48].DrawFrame(g, 163f, slideY, this.apdat_.resCom_.img, weather, -1);
					g.SetColor(AppData.WEATHER_TEXT_COLOR[weather]);
					if (Language.Japanese()) {
						g.DrawString(AppData.WEATHER_TEXT[weather], 186f, slideY + 5, 1);
					} else {
						g.DrawString(AppData.WEATHER_TEXT[weather], 185f, slideY + 5, 1);
					}
					g.PopClip();
				}
				// Economy values use the same two-layer slide as the weather, with sprite seb[47]
				// in a box on the left.
				int lastEconomy = this.apdat_.economies_[month];
				int economy = this.apdat_.economies_[this.apdat_.save_.ints[5]];
				g.SetColor(valueBoxColor);
				if (Language.Japanese()) {
					g.FillRect(55f, 116f, 70f, 20f);
				} else {
					g.FillRect(55f, 116f, 62f, 20f);
				}
				g.SetColor(AppData.COLOR_TEXT_GRAY);
				if (Language.Japanese()) {
					g.DrawString("景気", 22f, 121f, 1);
				} else {
					g.DrawString2(MyFormBase.LF("9, , +1"), "景気", 15f, 121f, 1);
				}
				slideY = 116 + slideFrame;
				clipHeight = slideHeight - slideFrame;
				if (clipHeight > 0) {
					g.ClipRect(0f, slideY, GameForm.VIEW_W, clipHeight, true);
					this.apdat_.resCom_.seb[47].DrawFrame(g, 57f, slideY, this.apdat_.resCom_.img, lastEconomy, -1);
					g.SetColor(AppData.WEATHER_TEXT_COLOR[lastEconomy]);
					if (Language.Japanese()) {
						g.DrawString(AppData.ECONOMY_TEXT[lastEconomy], 86f, slideY + 5, 1);
					} else {
						g.DrawString(AppData.ECONOMY_TEXT[lastEconomy], 78f, slideY + 5, 1);
					}
					g.PopClip();
				}
				slideY -= slideHeight;
				clipHeight = slideHeight;
				if (clipHeight > 0) {
					g.ClipRect(0f, 116f, GameForm.VIEW_W, clipHeight, true);
					this.apdat_.resCom_.seb[47].DrawFrame(g, 57f, slideY, this.apdat_.resCom_.img, economy, -1);
					g.SetColor(AppData.WEATHER_TEXT_COLOR[economy]);
					if (Language.Japanese()) {
						g.DrawString(AppData.ECONOMY_TEXT[economy], 86f, slideY + 5, 1);
					} else {
						g.DrawString(AppData.ECONOMY_TEXT[economy], 78f, slideY + 5, 1);
					}
					g.PopClip();
				}
				g.SetColor(AppData.COLOR_TEXT_BLUE);
				g.DrawString("ｲﾍﾞﾝﾄ", 34f, 148f, 2);
				// The name comes from the first enabled map entry whose stageState_ is 1, and
				// every such entry is counted. A count of zero shows a fixed message, and more
				// than one wraps the first name in the LT template.
				string text = null;
				int stageCount = 0;
				for (int l = 0; l < this.apdat_.map_.Length; l++) {
					if (this.apdat_.map_[l].enable_ && this.apdat_.map_[l].stageState_ == 1) {
						if (text == null) {
							text = this.apdat_.stages_[this.apdat_.map_[l].stage_].name_;
						}
						stageCount++;
					}
				}
				if (stageCount == 0) {
					text = "本日の予定はありません";
				} else if (stageCount > 1) {
					text = StringUtil.Replace(MyFormBase.LT("<0>など"), text);
				}
				g.SetColor(AppData.COLOR_TEXT_BLACK);
				g.DrawString(text, 78f, 148f, 1);
			}
			// On page 0 the badge waits until frame 21, after the chart animation; every other
			// page shows it at once.
			if ((page == 0 && this.frameMonthryReport_ > 20) || page != 0) {
				int salesRanking = this.apdat_.GetSalesRanking();
				bool hasBestSales = this.apdat_.GetBestMonthlySalesCount() > 0;
				// No badge when ranked first and the best-monthly-sales count is zero, or unranked.
				if ((salesRanking == 1 && !hasBestSales) || salesRanking == int.MaxValue) {
					return;
				}
				int badgeGoldColor = Graphics.GetColorOfRGB(255, 195, 83);
				int badgeDarkGoldColor = Graphics.GetColorOfRGB(223, 169, 0);
				int badgeLightGoldColor = Graphics.GetColorOfRGB(255, 215, 91);
				int badgePinkColor = Graphics.GetColorOfRGB(255, 99, 129);
				int nameBarEdgeColor = Graphics.GetColorOfRGB(255, 39, 51);
				int badgeFillColor = Graphics.GetColorOfRGB(114, 0, 20);
				int nameBarColor = Graphics.GetColorOfRGB(95, 0, 4);
				// Five filled rectangles, each inset one pixel further, make the badge frame; the
				// name bar is laid over the top of the inner area.
				int badgeWidth = 116;
				int badgeHeight = 50;
				int nameBarWidth = 110;
				int nameBarHeight = 17;
				int badgeX = 65;
				int badgeY = 33;
				g.SetColor(badgeGoldColor);
				g.FillRect(badgeX, badgeY, badgeWidth, badgeHeight);
				g.SetColor(badgeDarkGoldColor);
				g.FillRect(badgeX + 1, badgeY + 1, badgeWidth - 2, badgeHeight - 2);
				g.SetColor(badgeLightGoldColor);
				g.FillRect(badgeX + 2, badgeY + 2, badgeWidth - 4, badgeHeight - 4);
				g.SetColor(badgePinkColor);
				g.FillRect(badgeX + 3, badgeY + 3, badgeWidth - 6, badgeHeight - 6);
				g.SetColor(badgeFillColor);
				g.FillRect(badgeX + 4, badgeY + 4, badgeWidth - 8, badgeHeight - 8);
				g.SetColor(nameBarEdgeColor);
				g.FillRect(badgeX + 3, badgeY + 4, nameBarWidth, nameBarHeight);
				g.SetColor(nameBarColor);
				g.FillRect(badgeX + 4, badgeY + 4, nameBarWidth - 2, nameBarHeight);
				g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
				g.DrawString(this.apdat_.save_.strs[0], 120f, 38f, 2);
				g.DrawString("今月 ", 75f, 66f, 1);
				AppData.DrawNumImage(g, this.apdat_.resNum_, 23, int.MaxValue, salesRanking, int.MaxValue, 130, 60, 0, 2);
				g.DrawString("位", 160f, 66f, 1);
				if (hasBestSales && this.frameMonthryReport_ / 4 % 4 != 0) {
					this.apdat_.resCom_.seb[73].DrawFrame(g, 70f, 64f, this.apdat_.resCom_.img, 0, -1);
				}
			}
		}

		public override bool Update() {
			base.Update();
			// With this dialog open, every form is removed and a browser is opened on an address
			// built from the package name minus its last character; the frame then ends.
			if (this.dialog_ != null && this.dialog_.dialogId_ == DLGID_TESTLIMIT) {
				this.formMan_.RemoveAllForms();
				string text = IApplication.GetCurrentApp().GetPackageName();
				text = StringEx.SubstringJ(text, 0, StringEx.Length(text) - 1);
				Canvas.OpenBrowser("market://details?id=" + text);
				return true;
			}
			// errFunc_ and errLine_ are set to fixed markers (200, then 0, 10, 20, 30) as the
			// method advances.
			GameForm.errFunc_ = 200;
			GameForm.errLine_ = 0;
			bool result = true;
			long startTime = 0L;
			if (Config.DEBUG && Config.COUNT_ENABLE) {
				startTime = JSystem.CurrentTimeMillis();
			}
			if (Config.DEBUG && this.canvas_.CheckKeyPulse(1)) {
				GameForm.errFunc_ = -1;
				return this.formMan_.Push(new DebugForm());
			}
			// Two steps run per frame when save ints[2] is 1, but one step when state_ is nonzero
			// or touchSkip_ was set. touchSkip_ is cleared here, so it affects a single frame.
			int steps = 1;
			if (this.apdat_.save_.ints[2] == 1) {
				steps = 2;
			}
			if (this.state_ != 0) {
				steps = 1;
			}
			bool touchSkip = this.touchSkip_;
			this.touchSkip_ = false;
			if (touchSkip) {
				steps = 1;
			}
			// Soft labels 8 and 7 push another form and return before any game step runs.
			if (this.apdat_.IsPushSoftLabel(8)) {
				return base.Push(this.menu_);
			}
			if (this.apdat_.IsPushSoftLabel(7)) {
				return base.Push(new SubForm(7));
			}
			GameForm.errLine_ = 10;
			// The debug fast mode comes after the single-step checks and overrides them, with 20
			// steps, or 400 while key state 32 is also held.
			if (Config.DEBUG_FAST && this.canvas_.CheckKeyState(16)) {
				steps = 20;
				if (this.canvas_.CheckKeyState(32)) {
					steps *= 20;
				}
			}
			GameForm.errLine_ = 20;
			this.samePosCount_++;
			// In drag state 4 the sub-window slides by the square of a speed that rises 4 per
			// frame and caps at 20, moving 16, 64, 144, 256 and then 400 pixels per frame. Bit 4
			// of dragDir_ moves it right (positive x) and bit 8 moves it left (negative x).
			if (this.flgDrag_ == 4) {
				this.subWndDragFrame_++;
				int slideSpeed = this.subWndDragFrame_ * 4;
				if (slideSpeed > 20) {
					slideSpeed = 20;
				}
				if ((this.dragDir_ & 4) != 0) {
					this.subWndX_ += slideSpeed * slideSpeed;
				}
				if ((this.dragDir_ & 8) != 0) {
					this.subWndX_ -= slideSpeed * slideSpeed;
				}
				// The slide ends on reaching -240 or 240, or on reaching 0 when the other side's
				// state is set. Only the 240-pixel endings call ChangeState: rightState_ for -240
				// and leftState_ for 240. The 0 endings just snap back, and in every case all drag
				// fields are reset.
				if ((((this.dragDir_ & 8) != 0 && this.rightState_ != -1 && this.subWndX_ <= -240) || ((this.dragDir_ & 8) != 0 && this.leftState_ != -1 && this.subWndX_ <= 0)) || (((this.dragDir_ & 4) != 0 && this.leftState_ != -1 && this.subWndX_ >= 240) || ((this.dragDir_ & 4) != 0 && this.rightState_ != -1 && this.subWndX_ >= 0))) {
					if ((this.dragDir_ & 8) != 0 && this.rightState_ != -1 && this.subWndX_ <= -240) {
						this.ChangeState(this.rightState_);
					} else if ((this.dragDir_ & 8) == 0 || this.leftState_ == -1 || this.subWndX_ > 0) {
						if ((this.dragDir_ & 4) != 0 && this.leftState_ != -1 && this.subWndX_ >= 240) {
							this.ChangeState(this.leftState_);
						}
					}
					this.subWndX_ = 0;
					this.subWndY_ = 0;
					this.flgDrag_ = 0;
					this.leftState_ = -1;
					this.rightState_ = -1;
					this.dragDir_ = 0;
				}
			}
			// _update receives the step index so it can tell repeated steps within one frame
			// apart.
			for (int i = 0; i < steps; i++) {
				this._update(i);
			}
			// The autosave runs at most once per frame, after all steps, and the flag is cleared.
			if (this.autoSave_) {
				this.apdat_.SaveGame(true);
				this.autoSave_ = false;
			}
			GameForm.errLine_ = 30;
			// In debug counting mode the time spent in this update is stored in
			// MyConfig.updateTime_.
			if (Config.DEBUG && Config.COUNT_ENABLE) {
				cfg.MyConfig.updateTime_ = JSystem.CurrentTimeMillis() - startTime;
			}
			return result;
		}
	}
}
