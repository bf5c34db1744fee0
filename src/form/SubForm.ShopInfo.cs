/*
 * Draws three sub-screens of this form, each into a Graphics: a paged shop-information view, a
 * stepwise clear-point breakdown and a paged customer list. Every method first draws its window
 * and box through apdat_ and then lays out rectangles, text, sprites and number images at fixed
 * pixel positions. Touch areas are registered through GameView.AddTouch during drawing. Their
 * codes line up with select_, with month columns or with list indexes, so the touch areas match
 * what is on screen. The view state is read from shared fields: scrollValue_ picks the page or
 * scroll offset, select_ and select2_ mark the highlighted item, and page_ picks the section. Text
 * that needs the 12-point font sets it and then goes back through apdat_.SetFontSizeToSmall, so
 * later drawing gets the small font.
 */
using java.lang;
using bririlin.unity.surface;
using bririlin.unity.ui;
using bririlin.unity.util;
using main;
using surface;

namespace form
{
	public partial class SubForm : MyFormBase
	{
		/// <summary>
		/// Renders one page picked by scrollValue_: 0 is the summary grid, 1 the twelve-month sales
		/// chart, 2 shop-wide compatibility, and 3 or more one enabled floor each. On page 0
		/// select_ picks a row, and on page 1 it picks a month column.
		/// </summary>
		private void DrawShopInfo(Graphics g) {
			apdat_.DrawWindow(g, 222, 180, 25, "店の情報");
			apdat_.DrawBox(g, 14, 78, 222, 202);
			GameView.AddTouch(g, 12, 224, 78, 3, 125, 262144, TouchOption.Create(new int[] { scrollMaximum_ + 4, 5 }));
			apdat_.resCom_.seb[104].DrawFrame(g, 21f, 61f, apdat_.resCom_.img, 0, -1);
			Font font = g.GetFont(null);
			font.SetSize(12, true);
			g.SetFont(font);
			g.SetColor(AppData.COLOR_TEXT_BLACK);
			g.DrawString(apdat_.save_.strs[0], 38f, 64f, 1);
			g.DrawString(StringUtil.Replace(MyFormBase.LT("<0>年目"), JString.ValueOf(apdat_.GetYearCount())), 211f, 64f, 4);
			apdat_.SetFontSizeToSmall(g);
			if (scrollValue_ == 0) {
				// Each cell is a 96x18 border-colour rectangle at a 17-pixel pitch, so
				// neighbouring cells overlap by one pixel. A 94x16 fill inset by one pixel then
				// leaves a one-pixel border and a shared divider between rows.
				int cellBorderColor = Graphics.GetColorOfRGB(192, 220, 229);
				int cellFillColor = Graphics.GetColorOfRGB(242, 252, 253);
				g.SetColor(cellBorderColor);
				g.FillRect(21f, 124f, 96f, 18f);
				g.FillRect(21f, 141f, 96f, 18f);
				g.FillRect(21f, 158f, 96f, 18f);
				g.FillRect(21f, 175f, 96f, 18f);
				g.FillRect(119f, 124f, 96f, 18f);
				g.FillRect(119f, 141f, 96f, 18f);
				g.FillRect(119f, 158f, 96f, 18f);
				g.FillRect(119f, 175f, 96f, 18f);
				g.SetColor(cellFillColor);
				g.FillRect(22f, 125f, 94f, 16f);
				g.FillRect(22f, 142f, 94f, 16f);
				g.FillRect(22f, 159f, 94f, 16f);
				g.FillRect(22f, 176f, 94f, 16f);
				g.FillRect(120f, 125f, 94f, 16f);
				g.FillRect(120f, 142f, 94f, 16f);
				g.FillRect(120f, 159f, 94f, 16f);
				g.FillRect(120f, 176f, 94f, 16f);
				g.SetColor(AppData.COLOR_SELECT_FILL);
				// select_ 0 highlights the profit line. Values 1 to 4 highlight the value part of
				// one right-column row; for example select_ 3 gives a highlight at y 126 + 34 =
				// 160 and an arrow at y 167.
				if (select_ == 0) {
					if (Language.Japanese()) {
						g.FillRect(93f, 85f, 120f, 16f);
					}
					else {
						g.FillRect(133f, 85f, 80f, 16f);
					}
					apdat_.resCom_.seb[6].Draw(g, 218f, 95 + 0, apdat_.resCom_.img, -1);
				}
				else {
					g.FillRect(174f, 126 + 17 * (select_ - 1), 39f, 14f);
					apdat_.resCom_.seb[6].Draw(g, 218f, 133 + 17 * (select_ - 1), apdat_.resCom_.img, -1);
				}
				// The profit highlight is narrower and starts further right outside Japanese, to
				// match where those labels are drawn below (x 121 against 81).
				if (Language.Japanese()) {
					fillArea_[0] = 93;
					fillArea_[1] = 85;
					fillArea_[2] = 120;
					fillArea_[3] = 16;
				}
				else {
					fillArea_[0] = 133;
					fillArea_[1] = 85;
					fillArea_[2] = 80;
					fillArea_[3] = 16;
				}
				GameView.AddTouch(g, 3, fillArea_[0], fillArea_[1], fillArea_[2], fillArea_[3], 131072, TouchOption.Create(256).Arg(fillArea_));
				// The same fillArea_ array is overwritten for each of the four row touches. The
				// touch covers the whole 96-pixel cell, while fillArea_ gives the smaller value
				// rectangle. Adding i + 1 to the code makes a tap on row i match select_ = i + 1.
				for (int i = 0; i < 4; i++) {
					fillArea_[0] = 174;
					fillArea_[1] = 126 + i * 17;
					fillArea_[2] = 39;
					fillArea_[3] = 14;
					GameView.AddTouch(g, 3, 119, 124 + 17 * i, 96, 17, 131072 | i + 1, TouchOption.Create(256).Arg(fillArea_));
				}
				g.SetColor(AppData.COLOR_TEXT_BLUE);
				if (Language.Japanese()) {
					g.DrawString("利益/年", 81f, 88f, 4);
					g.DrawString("維持費/月", 81f, 107f, 4);
				}
				else {
					g.DrawString("利益/年", 121f, 88f, 4);
					g.DrawString("維持費/月", 121f, 107f, 4);
				}
				if (Language.Japanese()) {
					g.DrawString("棚設置", 26f, 127f, 1);
					g.DrawString("店員数", 26f, 144f, 1);
					g.DrawString("ﾒｰｶｰ数", 26f, 161f, 1);
					g.DrawString("清潔平均", 26f, 178f, 1);
					g.DrawString("住民発見", 123f, 127f, 1);
					g.DrawString("職業発見", 123f, 144f, 1);
					g.DrawString("商品発見", 123f, 161f, 1);
					g.DrawString("ﾄﾛﾌｨｰ数", 123f, 178f, 1);
				}
				else {
					g.DrawString2(LF("9, , +1"), "棚設置", 26f, 127f, 1);
					g.DrawString2(LF("9, , +1"), "店員数", 26f, 144f, 1);
					g.DrawString2(LF("9, , +1"), "ﾒｰｶｰ数", 26f, 161f, 1);
					g.DrawString2(LF("9, , +1"), "清潔平均", 26f, 178f, 1);
					g.DrawString2(LF("9, , +1"), "住民発見", 123f, 127f, 1);
					g.DrawString2(LF("9, , +1"), "職業発見", 123f, 144f, 1);
					g.DrawString2(LF("9, , +1"), "商品発見", 123f, 161f, 1);
					g.DrawString2(LF("9, , +1"), "ﾄﾛﾌｨｰ数", 123f, 178f, 1);
				}
				// The yearly figure is the sum of lngs[6] to lngs[11] minus lngs[12] to lngs[17].
				// For example, if the first six total 500 and the last six total 700, the result
				// is -200 and is drawn in red.
				long yearProfit = 0L;
				long runningCostMapChip = apdat_.GetRunningCostMapChip();
				// The monthly running cost is the map-chip cost plus the staff cost.
				long monthlyRunningCost = runningCostMapChip + apdat_.GetRunningCostHuman();
				yearProfit += apdat_.save_.lngs[6];
				yearProfit += apdat_.save_.lngs[7];
				yearProfit += apdat_.save_.lngs[8];
				yearProfit += apdat_.save_.lngs[9];
				yearProfit += apdat_.save_.lngs[10];
				yearProfit += apdat_.save_.lngs[11];
				yearProfit -= apdat_.save_.lngs[12];
				yearProfit -= apdat_.save_.lngs[13];
				yearProfit -= apdat_.save_.lngs[14];
				yearProfit -= apdat_.save_.lngs[15];
				yearProfit -= apdat_.save_.lngs[16];
				yearProfit -= apdat_.save_.lngs[17];
				if (yearProfit < 0L) {
					g.SetColor(AppData.COLOR_TEXT_RED);
				}
				else {
					g.SetColor(AppData.COLOR_TEXT_BLACK);
				}
				g.DrawString(MyFormBase.YEN("円", yearProfit), 208f, 88f, 4);
				g.SetColor(AppData.COLOR_TEXT_BLACK);
				g.DrawString(MyFormBase.YEN("円", monthlyRunningCost), 208f, 107f, 4);
				// Counts only the makers whose contract_ flag is set.
				int makerCount = 0;
				for (int j = 0; j < apdat_.makers_.Length; j++) {
					if (apdat_.makers_[j].contract_) {
						makerCount++;
					}
				}
				// Values are placed in the two grid columns at x 109 and x 207, on the same
				// 17-pixel row pitch as the cells above.
				main.AppData.DrawNumImage(g, apdat_.resNum_, 8, int.MaxValue, apdat_.GetRackCount(), int.MaxValue, 109, 128, 0, 4);
				main.AppData.DrawNumImage(g, apdat_.resNum_, 8, int.MaxValue, apdat_.GetClerkCount(), int.MaxValue, 109, 145, 0, 4);
				main.AppData.DrawNumImage(g, apdat_.resNum_, 8, int.MaxValue, makerCount, int.MaxValue, 109, 162, 0, 4);
				main.AppData.DrawNumImage(g, apdat_.resNum_, 8, int.MaxValue, apdat_.GetCleanlinessAverage(), int.MaxValue, 109, 179, 0, 4);
				main.AppData.DrawNumImage(g, apdat_.resNum_, 8, int.MaxValue, apdat_.GetCustomerCount(), int.MaxValue, 207, 128, 0, 4);
				main.AppData.DrawNumImage(g, apdat_.resNum_, 8, int.MaxValue, apdat_.GetVisibleJobCount(), int.MaxValue, 207, 145, 0, 4);
				main.AppData.DrawNumImage(g, apdat_.resNum_, 8, int.MaxValue, apdat_.GetVisibleClothCount(), int.MaxValue, 207, 162, 0, 4);
				main.AppData.DrawNumImage(g, apdat_.resNum_, 8, int.MaxValue, apdat_.GetVisibleTrophyCount(), int.MaxValue, 207, 179, 0, 4);
				font = g.GetFont(null);
				font.SetSize(12, true);
				g.SetFont(font);
				g.SetColor(AppData.COLOR_TEXT_BLACK);
				g.DrawString2("<co=0070c0>上下</co>で移動 <co=0070c0>決定ｷｰ</co>で情報", 120f, 205f, 2);
				apdat_.SetFontSizeToSmall(g);
			}
			else if (scrollValue_ == 1) {
				// The chart frame is built from nested fills, each inset by one more pixel, and is
				// then covered by the background. A one-pixel baseline is drawn just above baseY,
				// where the month labels begin.
				int frameOuterColor = Graphics.GetColorOfRGB(212, 212, 212);
				int frameMiddleColor = Graphics.GetColorOfRGB(233, 233, 233);
				int frameInnerColor = Graphics.GetColorOfRGB(119, 152, 255);
				int baselineColor = Graphics.GetColorOfRGB(142, 204, 206);
				int labelBorderColor = Graphics.GetColorOfRGB(208, 234, 235);
				int selectOuterColor = Graphics.GetColorOfRGB(255, 179, 197);
				int selectInnerColor = Graphics.GetColorOfRGB(255, 212, 222);
				int chartBackColor = Graphics.GetColorOfRGB(255, 250, 198);
				int labelFillColor0 = Graphics.GetColorOfRGB(234, 232, 230);
				int labelFillColor1 = Graphics.GetColorOfRGB(247, 249, 251);
				int[] labelFillColors = new int[] { labelFillColor0, labelFillColor1 };
				int firstCellX = 49;
				int baseY = 137;
				int cellWidth = 13;
				int cellHeight = 9;
				int x = 28;
				int y = 83;
				int width = 182;
				int height = 66;
				g.SetColor(frameOuterColor);
				g.FillRect(x, y, width, height);
				g.SetColor(frameMiddleColor);
				g.FillRect(x + 1, y + 1, width - 2, height - 2);
				g.SetColor(frameInnerColor);
				g.FillRect(x + 2, y + 2, width - 4, height - 4);
				g.SetColor(chartBackColor);
				g.FillRect(x + 3, y + 3, width - 6, height - 6);
				g.SetColor(baselineColor);
				g.FillRect(x + 2, baseY - 1, width - 4, 1f);
				// The chart scale is the largest absolute monthly value, but never below 10000, so
				// small figures do not fill the chart. For example, months of -30000 and 5000 give
				// a scale of 30000.
				long scale = 10000L;
				for (int k = 0; k < apdat_.monthlySales_.Length; k++) {
					long absSales = apdat_.monthlySales_[k];
					if (absSales < 0L) {
						absSales *= -1L;
					}
					if (scale < absSales) {
						scale = absSales;
					}
				}
				int cellX = firstCellX;
				int cellY = baseY;
				// month starts one behind and is moved forward before each label, so column 0
				// shows frame ints[5] % 12. For ints[5] = 3, the columns show frames 3, 4, …, 11,
				// 0, 1, 2.
				int month = (apdat_.save_.ints[5] + 11) % 12;
				for (int l = 0; l < 12; l++) {
					g.SetColor(labelBorderColor);
					g.FillRect(cellX, cellY, cellWidth, cellHeight);
					g.SetColor(labelFillColors[(l + 1) % 2]);
					g.FillRect(cellX + 1, cellY, cellWidth - 2, cellHeight);
					month = (month + 1) % 12;
					apdat_.resNum_.seb[33].DrawFrame(g, cellX, cellY + 1, apdat_.resNum_.img, month, -1);
					long sales = apdat_.monthlySales_[l];
					bool negative = false;
					if (sales < 0L) {
						negative = true;
						sales *= -1L;
					}
					// The absolute value becomes thousandths of the scale and then 48 pixels at
					// most, all in integer maths. Sales of 15000 against a scale of 30000 give
					// 500, then 24000, then 24 pixels. Any nonzero value gets at least one pixel.
					int barHeight = (int)(sales * 1000L / scale * 48L / 1000L);
					if (barHeight == 0 && sales > 0L) {
						barHeight = 1;
					}
					int x2 = firstCellX + l * cellWidth;
					// Both signs draw the bar upward from the baseline. A negative month only uses
					// sprite frame 1 instead of 0, with the same thousandths ratio.
					if (negative) {
						apdat_.DrawSeb(g, x2 + 2, baseY - 1 - barHeight, apdat_.resCom_.seb[45], apdat_.resCom_.img, 1, 1000, (int)(sales * 1000L / scale));
					}
					else {
						apdat_.DrawSeb(g, x2 + 2, baseY - 1 - barHeight, apdat_.resCom_.seb[45], apdat_.resCom_.img, 0, 1000, (int)(sales * 1000L / scale));
					}
					if (l == select_) {
						sales = apdat_.monthlySales_[l];
						if (sales < 0L) {
							sales *= -1L;
						}
						// If the bar is under 30% of the scale, a short selection box (y 108 to
						// 146) is drawn. Otherwise a tall box reaching y 85 is drawn. Both boxes
						// end at the same bottom edge.
						if (sales * 100L / scale < 30L) {
							g.SetColor(selectOuterColor);
							g.DrawRect(cellX - 1, 108f, 13f, 38f);
							g.SetColor(selectInnerColor);
							g.DrawRect(cellX, 109f, 11f, 36f);
						}
						else {
							g.SetColor(selectOuterColor);
							g.DrawRect(cellX - 1, 85f, 13f, 61f);
							g.SetColor(selectInnerColor);
							g.DrawRect(cellX, 86f, 11f, 59f);
						}
					}
					// Each month column gets a tall touch strip, with the column index l in the
					// code's low bits, matching select_.
					GameView.AddTouch(g, 32, cellX, 55, cellWidth, 120, 1376256 | l);
					cellX += cellWidth;
				}
				// One extra label cell is drawn left of the first month, using frame 12 of the
				// same number sprite.
				cellX = firstCellX - cellWidth;
				g.SetColor(labelBorderColor);
				g.FillRect(cellX, cellY, cellWidth, cellHeight);
				g.SetColor(labelFillColors[0]);
				g.FillRect(cellX + 1, cellY, cellWidth - 2, cellHeight);
				apdat_.resNum_.seb[33].DrawFrame(g, cellX, cellY + 1, apdat_.resNum_.img, 12, -1);
				g.SetColor(AppData.COLOR_TEXT_BLUE);
				// Uses the same offset as the column labels, so the text shows the month number of
				// the selected column (frame + 1).
				month = (apdat_.save_.ints[5] + select_) % 12;
				if (Language.Japanese()) {
					g.DrawString2(LF("12, ,"), StringUtil.Replace(MyFormBase.LT("<0>月の利益"), JString.ValueOf(month + 1)), 97f, 149f, 4);
					g.DrawString2(LF("12, ,"), "最高利益/月", 97f, 165f, 4);
					g.DrawString2(LF("12, ,"), "ﾗﾝｷﾝｸﾞ", 97f, 181f, 4);
				}
				else {
					g.DrawString2(LF("11, , +2"), StringUtil.Replace(MyFormBase.LT("<0>月の利益"), JString.ValueOf(month + 1)), 130f, 149f, 4);
					g.DrawString2(LF("11, , +2"), "最高利益/月", 130f, 165f, 4);
					g.DrawString2(LF("11, , +2"), "ﾗﾝｷﾝｸﾞ", 130f, 181f, 4);
				}
				long selectedSales = apdat_.monthlySales_[select_];
				if (selectedSales < 0L) {
					g.SetColor(AppData.COLOR_TEXT_RED);
				}
				else {
					g.SetColor(AppData.COLOR_TEXT_BLACK);
				}
				g.DrawString2(LF("11, , +2"), MyFormBase.YEN("円", apdat_.monthlySales_[select_]), 210f, 149f, 4);
				g.SetColor(AppData.COLOR_TEXT_BLACK);
				g.DrawString2(LF("11, , +2"), MyFormBase.YEN("円", apdat_.GetBestMonthlySales()), 210f, 165f, 4);
				int salesRanking = apdat_.GetSalesRanking();
				// GetSalesRanking returning int.MaxValue is treated as having no rank and is drawn
				// in gray. Otherwise the rank is formatted with comma grouping.
				if (salesRanking == int.MaxValue) {
					g.SetColor(AppData.COLOR_TEXT_GRAY);
					g.DrawString2(LF("11, , +2"), "圏外", 210f, 181f, 4);
				}
				else {
					g.SetColor(AppData.COLOR_TEXT_BLACK);
					g.DrawString2(LF("11, , +2"), StringUtil.Replace(MyFormBase.LT("<0>位"), AppData.CommaSeparate(apdat_.GetSalesRanking())), 210f, 181f, 4);
				}
				font = g.GetFont(null);
				font.SetSize(12, true);
				g.SetFont(font);
				g.SetColor(AppData.COLOR_TEXT_BLACK);
				g.DrawString2("<co=0070c0>上下</co>で移動 <co=0070c0>左右</co>で月の変更", 120f, 205f, 2);
				apdat_.SetFontSizeToSmall(g);
			}
			else if (scrollValue_ == 2) {
				g.SetColor(AppData.COLOR_TEXT_BLUE);
				g.DrawString2(LF("12, ,"), "店舗全体の相性", 24f, 88f, 1);
				DrawCompatibility(g, shopCompatibility_, 22, 106);
				g.SetColor(AppData.COLOR_TEXT_BLACK);
				font = g.GetFont(null);
				font.SetSize(12, true);
				g.SetFont(font);
				g.DrawString2("<co=0070c0>上下</co>で移動", 120f, 205f, 2);
				apdat_.SetFontSizeToSmall(g);
			}
			else {
				// Pages from 3 upward each show one enabled floor. Page 3 is the first floor with
				// enable_ set, page 4 the second, and so on. If no floor matches, floor stays 0.
				int floorsToSkip = scrollValue_ - 3;
				// Example: if map_ enabled flags are true, false, true and scrollValue_ is 4, the
				// count reaches 0 at index 0 and -1 at index 2, so floor 2's name and
				// compatibility are shown.
				int floor = 0;
				for (int m = 0; m < apdat_.map_.Length; m++) {
					if (apdat_.map_[m].enable_) {
						floorsToSkip--;
						if (floorsToSkip < 0) {
							floor = m;
							break;
						}
					}
				}
				g.SetColor(AppData.COLOR_TEXT_BLUE);
				font = g.GetFont(null);
				font.SetSize(12, true);
				g.SetFont(font);
				g.DrawString(StringUtil.Replace(MyFormBase.LT("<0>の相性"), game.Map.FLOOR_NAME[floor]), 24f, 88f, 1);
				apdat_.SetFontSizeToSmall(g);
				DrawCompatibility(g, floorCompatibility_[floor], 22, 106);
				font = g.GetFont(null);
				font.SetSize(12, true);
				g.SetFont(font);
				g.SetColor(AppData.COLOR_TEXT_BLACK);
				g.DrawString2("<co=0070c0>上下</co>で移動", 120f, 205f, 2);
				apdat_.SetFontSizeToSmall(g);
			}
		}

		/// <summary>
		/// Shows the score breakdown for section page_, titled with the letter 'A' + page_.
		/// POINT_PAGE holds each section's end index, exclusive, so section page_ covers
		/// POINT_PAGE[page_ - 1] (or 0) up to POINT_PAGE[page_] - 1.
		/// </summary>
		private void DrawClearPoint(Graphics g) {
			apdat_.DrawWindow(g, 224, 202, 25, "クリアポイント");
			apdat_.resCom_.seb[3].DrawFrame(g, 195f, 78f, apdat_.resCom_.img, 0, 0);
			apdat_.resCom_.seb[72].DrawFrame(g, 30f, 78f, apdat_.resCom_.img, 0, 1);
			int top = 25;
			apdat_.DrawBox(g, 20, top + 42, 219, top + 189);
			int rowColor = Graphics.GetColorOfRGB(216, 240, 240);
			g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
			g.DrawString(LF("12, , -2"), MyFormBase.LT("ｸﾘｱﾎﾟｲﾝﾄの計算") + " " + (char)(65 + page_), 120f, top + 30, 2);
			g.SetColor(rowColor);
			// Four shaded bands at a 32-pixel pitch, alternating with the 16-pixel text rows.
			for (int i = 0; i < 4; i++) {
				g.FillRect(23f, 77 + i * 32, 192f, 16f);
			}
			int row = 0;
			int index = 0;
			if (page_ > 0) {
				index = POINT_PAGE[page_ - 1];
			}
			// Entries appear only up to select_, so raising select_ reveals them one at a time.
			// The last entry of a section is drawn centred as a footer line at the bottom, and the
			// loop stops there.
			for (; index <= select_ && index < POINT_PAGE[page_]; index++) {
				if (index == POINT_PAGE[page_] - 1) {
					g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
					g.DrawString(LF("12"), MyFormBase.LT(POINT_STR[index][0]) + " " + edItems_[index], 120f, top + 192, 2);
					break;
				}
				g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
				g.DrawString(MyFormBase.LT(POINT_STR[index][0]), 26f, top + 54 + 16 * row);
				// An entry marked 2 in POINT_LINES uses two rows: its value sits right-aligned on
				// the label row and the "=" result moves to the next row. Any other entry fits
				// label, value and result on one row.
				if (POINT_LINES[index] == 2) {
					g.DrawString(edItems_[index], 214f, top + 54 + 16 * row, 4);
				}
				else {
					g.DrawString(edItems_[index], 138f, top + 54 + 16 * row, 4);
				}
				if (POINT_LINES[index] == 2) {
					row++;
				}
				// In Japanese the result is drawn with a leading " + " and the points suffix.
				// Otherwise only the comma-grouped number is shown.
				if (Language.Japanese()) {
					g.DrawString("=", 145f, top + 54 + 16 * row, 2);
					g.SetColor(Graphics.GetColorOfRGB(0, 0, 60));
					g.DrawString(" + " + AppData.CommaSeparate(edEffectPoints_[index]) + "点", 214f, top + 54 + 16 * row, 4);
				}
				else {
					g.DrawString("=", 145f, top + 54 + 16 * row, 2);
					g.SetColor(Graphics.GetColorOfRGB(0, 0, 60));
					g.DrawString(AppData.CommaSeparate(edEffectPoints_[index]), 214f, top + 54 + 16 * row, 4);
				}
				row++;
			}
			// Once select_ is one past the section's last index, the next prompt is highlighted
			// and touch 2 is registered to move on.
			if (select_ == POINT_PAGE[page_]) {
				g.SetColor(Graphics.GetColorOfRGB(255, 157, 187));
				g.FillRect(187f, top + 191, 26f, 14f);
				g.SetColor(Graphics.GetColorOfRGB(0, 0, 60));
				g.DrawString("次へ", 188f, top + 192);
				apdat_.resCom_.seb[6].Draw(g, 222f, top + 198, apdat_.resCom_.img, -1);
				GameView.AddTouch(2);
			}
		}

		/// <summary>
		/// Lists the customers of category page_, out of eight, in a two-column grid of up to eight
		/// cards. scrollValue_ counts scrolled two-card rows, and select2_ * 2 + select_ is the
		/// absolute index of the highlighted card.
		/// </summary>
		private void DrawCustomerList(Graphics g) {
			apdat_.DrawWindow(g, 222, 180, 25, MyFormBase.LT("全お客情報 ") + (page_ + 1) + "/8");
			apdat_.DrawBox(g, 14, 78, 222, 202);
			// frame_ % 20 / 5 steps through 0 to 3. The two arrows move outward by that many
			// pixels, in opposite directions.
			GameView.AddTouch(g, 1, 44 - frame_ % 20 / 5, 49, apdat_.resCom_.seb[4], 3, 16);
			GameView.AddTouch(g, 1, 193 + frame_ % 20 / 5, 49, apdat_.resCom_.seb[4], 1, 18);
			g.SetColor(AppData.COLOR_TEXT_BLACK);
			Font font = g.GetFont(null);
			font.SetSize(12, true);
			g.SetFont(font);
			g.DrawString(data.Character.CLIENTELE_TEXT[page_], 120f, 64f, 2);
			apdat_.SetFontSizeToSmall(g);
			int portraitBorderColor = Graphics.GetColorOfRGB(181, 228, 230);
			int portraitMiddleColor = Graphics.GetColorOfRGB(190, 240, 241);
			int portraitInnerColor = Graphics.GetColorOfRGB(255, 255, 255);
			int hiddenBorderColor = Graphics.GetColorOfRGB(199, 212, 213);
			int hiddenFillColor = Graphics.GetColorOfRGB(208, 210, 212);
			int selectedBorderColor = Graphics.GetColorOfRGB(255, 173, 82);
			int selectedMiddleColor = Graphics.GetColorOfRGB(255, 190, 105);
			int selectedInnerColor = Graphics.GetColorOfRGB(255, 216, 168);
			int cardsPerScreen = 8;
			int portraitWidth = 26;
			int portraitHeight = 27;
			int y = 82;
			// Card i shows list entry i + scrollValue_ * 2. For example, scrollValue_ 3 shows
			// entries 6 to 13. The loop stops early when the list runs out.
			for (int i = 0; i < customers_[page_].Size() && i < cardsPerScreen; i++) {
				int index = i + scrollValue_ * 2;
				if (index >= customers_[page_].Size()) {
					break;
				}
				data.Character character = (data.Character)customers_[page_].ElementAt(index);
				int leftX = 24;
				int rightX = 122;
				// Even slots go in the left column and odd slots in the right. y moves down 28
				// pixels after each odd slot, so each pair fills one row.
				int x = (i % 2 == 0) ? leftX : rightX;
				g.SetColor(AppData.COLOR_SELECT_FILL);
				if (index == select2_ * 2 + select_) {
					g.FillRect(x + 26, y, 70f, 27f);
				}
				// Each card's touch code carries the absolute list index in its low bits.
				GameView.AddTouch(g, 3, x, y, 96, 27, 917504 | index);
				if (character.visible_) {
					int borderColor = portraitBorderColor;
					int middleColor = portraitMiddleColor;
					int innerColor = portraitInnerColor;
					if (index == select2_ * 2 + select_) {
						borderColor = selectedBorderColor;
						middleColor = selectedMiddleColor;
						innerColor = selectedInnerColor;
					}
					g.SetColor(borderColor);
					g.FillRect(x, y, portraitWidth, portraitHeight);
					g.SetColor(middleColor);
					g.FillRect(x + 1, y + 1, portraitWidth - 2, portraitHeight - 2);
					g.SetColor(innerColor);
					g.FillRect(x + 2, y + 2, portraitWidth - 4, portraitHeight - 4);
					// The figure is drawn anchored near the card's lower edge, so drawing is
					// clipped to a band around this row to keep it out of neighbouring rows. The
					// clip is cleared afterwards.
					g.SetClip(0f, y - 4, 240f, 29f);
					int bodyUpper = character.GetBodyUpper(false);
					int bodyLower = character.GetBodyLower(false);
					// A job's body parts replace the character's own unless they are -1.
					if (character.job_ != null) {
						if (character.job_.bodyUpper_ != -1) {
							bodyUpper = character.job_.bodyUpper_;
						}
						if (character.job_.bodyLower_ != -1) {
							bodyLower = character.job_.bodyLower_;
						}
					}
					character.Draw(g, character.GetHead(false), bodyUpper, bodyLower, x + 14, y + 30, 1);
					g.ClearClip();
				}
				else {
					// Characters that are not yet visible get a gray box and a placeholder sprite
					// instead of a portrait.
					g.SetColor(hiddenBorderColor);
					g.FillRect(x, y, portraitWidth, portraitHeight);
					g.SetColor(hiddenFillColor);
					g.FillRect(x + 1, y + 1, portraitWidth - 2, portraitHeight - 2);
					apdat_.resCom_.seb[31].DrawFrame(g, x + 6, y + 6, apdat_.resCom_.img, 0, -1);
				}
				g.SetColor(AppData.COLOR_TEXT_BLACK);
				font = g.GetFont(null);
				font.SetSize(12, true);
				g.SetFont(font);
				g.DrawString(StringUtil.Replace(MyFormBase.LT("<0>回"), JString.ValueOf(character.visitCount_)), x + 91, y + 2, 4);
				apdat_.SetFontSizeToSmall(g);
				apdat_.resCom_.DrawSeb(g, x + 28, y + 14, 34, 0);
				// The gauge background is drawn first and then frame 2, filled in proportion to
				// satisfaction_ scaled from 0 to 100 into thousandths. A satisfaction of 45 fills
				// 450/1000.
				apdat_.DrawSeb(g, x + 28, y + 14, apdat_.resCom_.seb[34], apdat_.resCom_.img, 2, character.satisfaction_ * 1000 / 100, 1000);
				if (i % 2 == 1) {
					y += 28;
				}
			}
			g.SetColor(AppData.COLOR_TEXT_BLACK);
			font = g.GetFont(null);
			font.SetSize(12, true);
			g.SetFont(font);
			g.DrawString("決定キーで情報を見れます", 120f, 206f, 2);
			apdat_.SetFontSizeToSmall(g);
		}
	}
}
