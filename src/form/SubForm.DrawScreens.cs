/*
 * Draws the dialog selected by type_ into g. Some screens are drawn here in full: a customer
 * profile or purchase history, a scrolling plan list, an item grid, two talent lists, a timed
 * item-completion scene and a combination catalogue. Many other type_ values are passed to their
 * own Draw methods. The screens read shared form state such as scrollValue_, select_, page_,
 * frame_ and the lists those index, and call surface.GameView.AddTouch next to the drawing so
 * touch areas match the rows on screen. frame_ drives the arrow bobbing, icon blinking and staged
 * reveals.
 */
using System;
using bririlin.unity;
using bririlin.unity.ui;
using bririlin.unity.util;
using bririlin.unity.surface;
using java.lang;
using main;

namespace form
{
	public partial class SubForm : MyFormBase
	{
		/// <summary>
		/// Chooses one layout per call from a chain of type_ comparisons; a type_ that matches no
		/// branch draws nothing. font is read once here and handed unchanged to DrawRequestConfirm
		/// and DrawLearnTalent, because those branches never reassign it.
		/// </summary>
		private void Draw4(bririlin.unity.ui.Graphics g)
		{
			bririlin.unity.ui.Font font = g.GetFont(null);

			// Customer card: a window titled with the character's name, then either the profile
			// (page_ 0) or the purchase history (any other page_).
			if (type_ == 24)
			{
				// Truncates age_ to its decade, for example 37 becomes 30; the icon choice below
				// works on that decade.
				int age = chara_.age_/10*10;
				string n = chara_.GetFullName();
				// When several characters can be browsed, a position is appended from the list
				// index, for example index 2 of 5 gives "3/5".
				if (characters_.Size() > 1)
					n += " " + (characters_.IndexOf(chara_)+1) + "/" + characters_.Size();

				apdat_.DrawWindow(g, 222, 180, 25, n);
				apdat_.DrawBox(g, 14,  78, 222, 78+108+16);

				// The two arrow touches move in opposite directions by frame_%20/5, an offset that
				// steps 0..3 every five frames and repeats every 20 frames.
				if (characters_.Size() > 1)
				{
					surface.GameView.AddTouch(g, 1, TYPE_MAKER_RANKING-frame_%20/5, TYPE_CLOTH_ITEM, apdat_.resCom_.seb[4], 3, 16);
					surface.GameView.AddTouch(g, 1,                193+frame_%20/5, TYPE_CLOTH_ITEM, apdat_.resCom_.seb[4], 1, 18);
				}

				g.SetColor(AppData.COLOR_TEXT_BLUE);
				g.DrawString("職業", 25, 64, 1);

				g.SetColor(AppData.COLOR_TEXT_BLACK);
				g.DrawString(chara_.job_.name_, 61, 64, 1);

				// Age icon: decade/10-1 picks a frame from 5 (gender 0) or 9 (other genders).
				// Decades above 40 are capped to 8 or 12. For example age 30 with gender 0 gives
				// 5+2 = 7, and age 60 gives 8. An age_ under 10 gives 4 or 8.
				int icon = 0;
				if (chara_.gender_ == 0)
				{
					if (age/10 - 1 > 3)
						icon = 8;
					else
						icon = 5 + age/10 - 1;
				}
				else
				{
					if (age/10 - 1 > 3)
						icon = 12;
					else
						icon = 9 + age/10 - 1;
				}

				apdat_.resCom_.seb[107].DrawFrame(g, 189, 63, apdat_.resCom_.img, icon, -1);

				// Profile page: portrait box, three labelled stat rows (asset rank, soul,
				// satisfaction), a genre table, and visit and best-purchase figures.
				if (page_ == 0)
				{
					int baseC  = bririlin.unity.ui.Graphics.GetColorOfRGB(211, 234, 255);
					int coverC = bririlin.unity.ui.Graphics.GetColorOfRGB(243, 249, 255);
					int rowBorderC = bririlin.unity.ui.Graphics.GetColorOfRGB(164, 181, 204);
					int labelBorderC= bririlin.unity.ui.Graphics.GetColorOfRGB(234, 244, 255);
					int mainC  = bririlin.unity.ui.Graphics.GetColorOfRGB(192, 221, 255);

					g.SetColor(baseC);
					g.FillRect(24, 83, 64, 60);
					g.SetColor(coverC);
					g.DrawRect(25, 84, 61, 57);

					// The job's bodyUpper_/bodyLower_ replace the character's own parts unless
					// they are -1, so the portrait shows the job outfit.
					int upperBody  = chara_.GetBodyUpper(false);
					int lowerBody = chara_.GetBodyLower(false);
					if (chara_.job_!=null)
					{
						if (chara_.job_.bodyUpper_!=-1)
							upperBody = chara_.job_.bodyUpper_;
						if (chara_.job_.bodyLower_!=-1)
							lowerBody = chara_.job_.bodyLower_;
					}
					chara_.DrawMove(g, chara_.GetHead(false), upperBody, lowerBody, TYPE_CUSTOMER_LIST, 129, 1, frame_);

					g.SetColor(rowBorderC);
					g.DrawRect(90,  83, 124, 18);
					g.DrawRect(90, 101, 124, 18);
					g.DrawRect(90, 119, 124, 18);
					
					g.SetColor(mainC);
					g.FillRect(91,  84, 47, 16);
					g.FillRect(91, 102, 47, 16);
					g.FillRect(91, 120, 47, 16);

					g.SetColor(labelBorderC);
					g.DrawRect(91,  84, 47, 16);
					g.DrawRect(91, 102, 47, 16);
					g.DrawRect(91, 120, 47, 16);

					g.SetColor(AppData.COLOR_TEXT_BLUE);
					if (Language.Japanese())
						apdat_.resCom_.seb[121].DrawFrame(g, 92, 87, apdat_.resCom_.img, 0, -1);
					else
						apdat_.resCom_.seb[121].DrawFrame(g, 92, 88, apdat_.resCom_.img, 0, -1);
					// The asset total is turned into a rank by apdat_.GetAssetRank, and that rank
					// is used directly as the frame index of sprite 109.
					int rank = apdat_.GetAssetRank(chara_.GetAssets(true));
					apdat_.resCom_.seb[109].DrawFrame(g, 168, 87, apdat_.resCom_.img, rank, -1);

					if (Language.Japanese())
						apdat_.resCom_.seb[121].DrawFrame(g, 92, 105, apdat_.resCom_.img, 1, -1);
					else
						apdat_.resCom_.seb[121].DrawFrame(g, 92, 106, apdat_.resCom_.img, 1, -1);
					// Soul is capped at 100 for the icons only, one icon per full 20 (73 gives 3
					// icons, 100 or more gives 5). frame_/4%2 switches their frame every four
					// ticks. The number drawn next to them uses the uncapped value.
					int fresh = chara_.GetSoul(true);
					if (fresh > 100) fresh = 100;
					for (int i = 0; i < fresh/20; ++i)
						apdat_.resCom_.seb[127].DrawFrame(g, 158+i*10, 105, apdat_.resCom_.img, frame_/4%2, 0);
					AppData.DrawNumImage(g, apdat_.resNum_, 8, int.MaxValue, chara_.GetSoul(true), int.MaxValue, 176, 105, 0, 2);

					if (Language.Japanese())
						apdat_.resCom_.seb[121].DrawFrame(g, 92, 123, apdat_.resCom_.img, 2, -1);
					else
						apdat_.resCom_.seb[121].DrawFrame(g, 92, 124, apdat_.resCom_.img, 2, -1);
					AppData.DrawNumImage(g, apdat_.resNum_, TYPE_MAKER_FRIENDSHIP, int.MaxValue, chara_.satisfactionCount_, int.MaxValue, 150, 123, 0, 2);
					apdat_.resCom_.DrawSeb(g, 166, 123, TYPE_REQUEST_DETAIL, 0);
					// The gauge is drawn at satisfaction_*1000/100 out of 1000, for example 45
					// fills 450/1000. The plain number is drawn to its right.
					apdat_.DrawSeb(g, 166, 123, 
					               apdat_.resCom_.seb[TYPE_REQUEST_DETAIL], apdat_.resCom_.img, 2, chara_.satisfaction_*1000/100, 1000);
					AppData.DrawNumImage(g, apdat_.resNum_, 1, int.MaxValue, chara_.satisfaction_, int.MaxValue, 193, 123, 0, 2);

					// The font is enlarged for the genre section and restored by
					// SetFontSizeToSmall at the end of this page, so later drawing returns to the
					// small size.
					font = g.GetFont(null);
					font.SetSize(12, true);
					g.SetFont(font);

					int blue  = bririlin.unity.ui.Graphics.GetColorOfRGB(229, 252, 255);
					int headerBlue = bririlin.unity.ui.Graphics.GetColorOfRGB(175, 207, 250);

					g.SetColor(headerBlue);
					g.FillRect(21, 144, 195, 15);
					g.SetColor(AppData.COLOR_TEXT_BLACK);
					g.DrawString("好きなジャンル", 120, 146, 2);
					g.SetColor(coverC);
					g.FillRect( 22, 160, 93, 18);
					g.FillRect(120, 160, 93, 18);
					g.FillRect( 22, 179, 93, 18);
					g.FillRect(120, 179, 93, 18);

					g.SetColor(blue);
					g.FillRect( 22, 161, 93, 16);
					g.FillRect(120, 161, 93, 16);
					g.FillRect( 22, 180, 93, 16);
					g.FillRect(120, 180, 93, 16);
					apdat_.resCom_.seb[103].DrawFrame(g,  24, 161, apdat_.resCom_.img, 0, -1);
					apdat_.resCom_.seb[103].DrawFrame(g,  24, 180, apdat_.resCom_.img, 2, -1);
					apdat_.resCom_.seb[103].DrawFrame(g, 122, 161, apdat_.resCom_.img, 1, -1);
					apdat_.resCom_.seb[103].DrawFrame(g, 122, 180, apdat_.resCom_.img, 3, -1);

					g.SetColor(AppData.COLOR_TEXT_BLACK);
					g.DrawString("ｶｼﾞｭｱﾙ", 41, 163, 1);
					AppData.DrawNumImage(g, apdat_.resNum_, 1, int.MaxValue, chara_.GetCasual(), int.MaxValue, 112, 164, 0, 4);
					g.DrawString("渋さ", 41, 182, 1);
					AppData.DrawNumImage(g, apdat_.resNum_, 1, int.MaxValue, chara_.GetDandy(), int.MaxValue, 112, 183, 0, 4);

					g.DrawString("高級", 139, 163, 1);
					AppData.DrawNumImage(g, apdat_.resNum_, 1, int.MaxValue, chara_.GetGrade(), int.MaxValue, 210, 164, 0, 4);
					g.DrawString("ｾｸｼｰ", 139, 182, 1);
					AppData.DrawNumImage(g, apdat_.resNum_, 1, int.MaxValue, chara_.GetSexy(), int.MaxValue, 210, 183, 0, 4);

					g.SetColor(AppData.COLOR_TEXT_BLUE);
					g.DrawString("来店", 23, 204, 1);
					TextLayout.Draw(g, StringUtil.Replace(LT("<0><co=8F8F8F>回</co>"), JString.ValueOf(chara_.visitCount_)), 88, 204, AppData.COLOR_TEXT_BLACK, 4);
					g.SetColor(AppData.COLOR_TEXT_BLUE);
					g.DrawString("最高", 98, 204, 1);
					g.SetColor(AppData.COLOR_TEXT_BLACK);
					TextLayout.Draw(g, Replace(LT("<0><co=8F8F8F>購入</co>"), YEN("円", chara_.payMax_)), 216, 204, AppData.COLOR_TEXT_BLACK, 4);
	
					apdat_.SetFontSizeToSmall(g);
				}
				else
				{
					// History page: one 18-pixel row per purchase, starting at y 86.
					int py = 86;
					int maxEntries = 6;
					// Stops at six entries or at the end of history_, whichever comes first, so an
					// empty history draws only the caption.
					for (int i = 0; i < maxEntries && i < chara_.history_.Size(); ++i)
					{
						// Each history entry is an object[] of {Cloth, quantity, unit price}, and
						// the casts depend on that order.
						object[] o = (object[])chara_.history_.ElementAt(i);
						data.Cloth cloth = (data.Cloth)o[0];
						JInteger quantity = (JInteger)o[1];
						JInteger unitPrice = (JInteger)o[2];
						apdat_.resCom_.seb[23].DrawFrame(g, 23, py-4, apdat_.resCom_.img, cloth.icon_, -1);
						g.SetColor(AppData.COLOR_TEXT_BLACK);
						g.DrawString(cloth.name_, 41, py, 1);
						apdat_.DrawNumImage(g, quantity.IntValue(), 10, 1, 115, py, 0, 1);
						// The row total is unit price times quantity, for example 1200 × 3 = 3600.
						int price = unitPrice.IntValue()*quantity.IntValue();
						apdat_.DrawNumCommaImage(g, apdat_.resNum_, 8, int.MaxValue, price, TYPE_TROPHY_LIST, 213, py, 0, 4, true);
						py += 18;
					}
					font = g.GetFont(null);
					font.SetSize(12, true);
					g.SetFont(font);

					g.SetColor(AppData.COLOR_TEXT_BLUE);
					g.DrawString("直近6種類までの購入履歴", 120, 204, 2);
					apdat_.SetFontSizeToSmall(g);
				}

				// The vertical touch strip at the right edge is added after either page, so it is
				// present on both.
				surface.GameView.AddTouch(g, 12, 224, 79, 3, 120, 786432, TouchOption.Create(2, 1, 786432));

			}
			else if (type_ == 25)
			{
				// Plan screen: three fixed rows show requests_ entries starting at scrollValue_,
				// with the pending count in the header.
				apdat_.DrawWindow(g, 222, 183, 25, "お店の計画");
				apdat_.DrawBox(g, 12, 78, 222, 201);

				int white = bririlin.unity.ui.Graphics.GetColorOfRGB(255, 255, 255);
				int gcover = bririlin.unity.ui.Graphics.GetColorOfRGB(209, 197, 191);
				int yel = bririlin.unity.ui.Graphics.GetColorOfRGB(255, 219, 175);
				int selOuter = bririlin.unity.ui.Graphics.GetColorOfRGB(237, 173, 113);
				int gback = bririlin.unity.ui.Graphics.GetColorOfRGB(240, 230, 223);
				int rowBack = bririlin.unity.ui.Graphics.GetColorOfRGB(211, 189, 163);
				int iconBack = bririlin.unity.ui.Graphics.GetColorOfRGB(255, 234, 188);
				int barBack = bririlin.unity.ui.Graphics.GetColorOfRGB(255, 252, 252);
				int selInner = bririlin.unity.ui.Graphics.GetColorOfRGB(TYPE_MAKER_LIST, 255, TYPE_FORECAST);
				int selMiddle = bririlin.unity.ui.Graphics.GetColorOfRGB(187, 255, 190);
				// The frame geometry: px/py is the top-left corner, xx/xy the size, addY the row
				// pitch and addH the row height. The icon cell is icoSize wide and the text bar
				// barW wide.
				int px = 16;
				int py = 82;
				int xx = 202;
				int xy = 113;
				int icoSize = 24;
				int barW = 176;
				int addY = TYPE_MAKER_DETAIL;
				int addH = TYPE_MAKER_BONUS;
				int visibleRows = 3;

				// The three fills are stacked. Each one is inset from the last, which leaves a
				// one-pixel cover edge and a top highlight around the background.
				g.SetColor(gcover);
				g.FillRect(px, py, xx, xy);
				g.SetColor(yel);
				g.FillRect(px+1, py+1, xx-2, xy-2);
				g.SetColor(gback);
				g.FillRect(px+1, py+2, xx-2, xy-4);

				font = g.GetFont(null);
				font.SetSize(12, true);
				g.SetFont(font);
				g.SetColor(AppData.COLOR_TEXT_BLUE);
				g.DrawString("対応前の計画", 61, 63, 1);
				g.SetColor(AppData.COLOR_TEXT_BLACK);
				g.DrawString(StringUtil.Replace(LT("<0>件"), JString.ValueOf(requests_.Size())), 179, 63, 4);
				apdat_.SetFontSizeToSmall(g);

				int y = py;
				for (int i = 0; i < visibleRows; ++i)
				{
					// n is the absolute request index shown in visual row i.
					int n = i + scrollValue_;
					g.SetColor(rowBack);
					g.FillRect(px+1, y+1, xx-2, addH);
					g.SetColor(white);
					g.DrawRect(px+2, y+2, icoSize-3, addH-3);
					g.SetColor(barBack);
					g.FillRect(px+2+icoSize, y+2, barW-3, addH-3);
					// The selected row gets select-fill colour in both its icon cell and text bar.
					// Other rows only get the icon background.
					if (n == select_)
					{
						g.SetColor(AppData.COLOR_SELECT_FILL);
						g.FillRect(px+4, y+4, icoSize-6, addH-5);
						g.FillRect(px+3+icoSize, y+4, barW-6, 15);
					}
					else
					{
						g.SetColor(iconBack);
						g.FillRect(px+4, y+4, icoSize-6, addH-5);
					}
					g.SetColor(gback);
					g.DrawRect(px+1+icoSize, y+2, barW-3, addH-3);

					// Rows past the end of requests_ keep their empty frame but get no portrait,
					// text or touch. The row offset still advances, so the frame keeps its
					// three-row height.
					if (n >= requests_.Size())
					{
						y += addY;
					}
					else
					{
						data.RequestData req = (data.RequestData)requests_.ElementAt(n);
						data.Character chara = apdat_.characters_[req.chara_];
						// The portrait is clipped to the icon cell, so only the part of the figure
						// inside it shows.
						g.SetClip(px+2, y+2, icoSize, 28);
						chara.Draw(g, TYPE_BUILD_RACK, y+TYPE_MAKER_DETAIL, 1);
						g.ClearClip();

						if (n == select_)
							g.SetColor(AppData.COLOR_TEXT_WHITE);
						else
							g.SetColor(AppData.COLOR_TEXT_BLUE);
						g.DrawString(req.GetName(), 46, y+6, 1);

						string price = string.Empty;
						// Price text: state_ 2 replaces it with a fixed red label. Otherwise types
						// 4 and 6 show the minimum floor price and other types show price_ when
						// positive. A zero or negative price_ leaves the text empty.
						if (req.state_ != 2)
						{
							// The price turns red when save_.lngs[0] is below it and blue
							// otherwise, for both the floor-price case and the price_ case.
							if (req.type_ == 4 || req.type_ == 6)
							{
								int min = apdat_.GetMinimumFloorPrice();
								if (apdat_.save_.lngs[0] < min)
									g.SetColor(AppData.COLOR_TEXT_RED);
								else
									g.SetColor(AppData.COLOR_TEXT_BLUE);
								// The floor price is shown in the larger unit with integer
								// division, for example 2,500,000 becomes 250, followed by a
								// trailing "〜".
								price = YEN("万円", min/10000) + "〜";
							}
							else if (req.price_ > 0)
							{
								if (apdat_.save_.lngs[0] < req.price_)
									g.SetColor(AppData.COLOR_TEXT_RED);
								else
									g.SetColor(AppData.COLOR_TEXT_BLUE);
								// The Japanese-unit money format is used only when Jp() is true
								// and sysSave_.ints[17] is 0. Otherwise YEN formats price_ with
								// the "円" suffix.
								if (Jp() && apdat_.sysSave_.ints[17] == 0)
									price = AppData.GetJPMoney(req.price_);
								else
									price = YEN("円", req.price_);
							}
						}
						else
						{
							price = "現在実行中です";
							g.SetColor(AppData.COLOR_TEXT_RED);
						}

						font = g.GetFont(null);
						font.SetSize(12, true);
						g.SetFont(font);
						g.DrawString(price, 208, y+21, 4);
						apdat_.SetFontSizeToSmall(g);

						// The touch value ORs the absolute request index (i+scrollValue_) into a
						// fixed constant, so a tap reports the entry and not the visual row.
						surface.GameView.AddTouch(g, 11, px, y, icoSize+barW, addH, 131072 | (i+scrollValue_));
						y += addY;
					}
				}

				// selecting panel
				int sel = select_ - scrollValue_;
				// The highlight rows are placed at py+addY*sel, where sel is select_-scrollValue_.
				// With select_ 4 and scrollValue_ 3 the highlight sits on row 1. The three nested
				// rectangles each step in by one pixel.
				g.SetColor(selOuter);
				g.DrawRect(px+icoSize-2, py+addY*sel-1, barW+3, addH+3);
				g.SetColor(selMiddle);
				g.DrawRect(px+icoSize-1, py+addY*sel  , barW+1, addH+1);
				g.SetColor(selInner);
				g.DrawRect(px+icoSize  , py+addY*sel+1, barW-1, addH-1);
				apdat_.resCom_.seb[6].Draw(g, 211, py+addY*sel+12, apdat_.resCom_.img, -1);

				font = g.GetFont(null);
				font.SetSize(12, true);
				g.SetFont(font);
				g.SetColor(AppData.COLOR_TEXT_BLUE);
				g.DrawString("タッチで詳細を確認", 120, 207, 2);
				apdat_.SetFontSizeToSmall(g);

				// Scroll strip for the plan list, sized by scrollMaximum_ with visibleRows rows
				// per page.
				surface.GameView.AddTouch(g, 12, 224, 79, 3, 122, 262144, TouchOption.Create(scrollMaximum_, visibleRows, 131072));
			}
			else if (type_ == 26)
			{
				apdat_.DrawWindow(g, 220, 180, 25, "アイテム");
				apdat_.DrawBox(g, 18, TYPE_REINFORCEMENT_RACK, 219, 182);

				// Item grid: each element of items_ is one row list. Drawing starts at row
				// scrollValue_ and stops after rows (2) rows.
				int rows = 2;
				int count = 0;
				int x = 28;
				int y = TYPE_ITEM_MAKE;
				int selX = 0;
				int selY = 0;
				// x returns to 28 for every row, while y grows by TYPE_CHANGE_JOB per row drawn.
				for (int i = scrollValue_; i < items_.Length; ++i)
				{
					x = 28;
					for (int k = 0; k < items_[i].Size(); ++k)
					{
						// The selected cell is drawn with frame 0 and the others with frame 1. The
						// selected cell's position is stored in selX/selY for the cursor drawn
						// after the loop.
						if (i == selectYi_ && k == selectXi_)
						{
							apdat_.resCom_.seb[TYPE_CLOTH_LIST].DrawFrame(g, x, y, apdat_.resCom_.img, 0, -1);
							selX = x;
							selY = y;
						}
						else
						{
							apdat_.resCom_.seb[TYPE_CLOTH_LIST].DrawFrame(g, x, y, apdat_.resCom_.img, 1, -1);
						}
						data.Item item = (data.Item)items_[i].ElementAt(k);
						apdat_.DrawItemIcon(g, x, y, item);
						AppData.DrawNumImage(g, apdat_.resNum_, 8, TYPE_FORECAST, item.count_, int.MaxValue, x+TYPE_REQUEST_DETAIL, y+TYPE_ANNOUNCE, 0, 4);
						if (item.new_)
							apdat_.resCom_.seb[TYPE_CHANGE_CLOTH].DrawFrame(g, x-1, y-8, apdat_.resCom_.img, 0, -1);
						// Packs row and column into one touch value as i<<8 | k, so the column
						// must stay below 256. For example row 3 and column 2 give 0x302, which is
						// ORed with the constant.
						surface.GameView.AddTouch(g, 3, x, y, TYPE_ANNOUNCE, TYPE_BUILD_CONFIRM, 851968 | (i << 8 | k), TouchOption.Create(16));
						x += TYPE_MAKER_DETAIL;
					}
					y += TYPE_CHANGE_JOB;
					count++;
					// count only counts rows drawn, so the scroll offset does not change how many
					// rows appear.
					if (count >= rows)
						break;
				}

				font = g.GetFont(null);
				font.SetSize(12, true);
				g.SetFont(font);
				// The caption shows the name and explanation of items_[selectYi_][selectXi_],
				// whether or not that row is scrolled into view.
				data.Item selItem = (data.Item)items_[selectYi_].ElementAt(selectXi_);
				apdat_.resCom_.seb[6].Draw(g, selX+TYPE_ANNOUNCE, selY+16, apdat_.resCom_.img, -1);
				g.SetColor(AppData.COLOR_TEXT_BLUE);
				g.DrawString(selItem.name_, 120, 186, 2);
				g.SetColor(AppData.COLOR_TEXT_BLACK);
				g.DrawString(selItem.explain_, 120, 202, 2);
				apdat_.SetFontSizeToSmall(g);

				surface.GameView.AddTouch(g, 12, 221, TYPE_REINFORCEMENT_RACK, 3, 122, 262144, TouchOption.Create(scrollMaximum_, rows, 1114112));
			}
			else if (type_ == 27)
			{
				// Level-up screen: the title gains an "index/count" suffix when humans_ has more
				// than one entry. The arrows bob in the same way as on the customer card.
				int idx = humans_.IndexOf(selHuman_);
				string title = LT("レベルアップ");
				if (humans_.Size() > 1)
					title += " " + (idx+1) + "/" + humans_.Size();

				apdat_.DrawWindow(g, 220, 180, 25, title);
				apdat_.DrawBox(g, 18, 78, 220, 179);

				if (humans_.Size() > 1)
				{
					surface.GameView.AddTouch(g, 1, TYPE_MAKER_RANKING-frame_%20/5, TYPE_CLOTH_ITEM, apdat_.resCom_.seb[4], 3, 16);
					surface.GameView.AddTouch(g, 1,                193+frame_%20/5, TYPE_CLOTH_ITEM, apdat_.resCom_.seb[4], 1, 18);
				}

				data.Character chara = selHuman_.chara_;
				// The portrait is clipped to the band between y 25 and y 77, and PopClip restores
				// the earlier clip.
				g.ClipRect(0, 25, GameForm.VIEW_W, 52, true);
				selHuman_.DrawWait(g, TYPE_NEW_CLOTH, 88, selHuman_.bodyLower_, selHuman_.bodyUpper_, selHuman_.head_, -1, 1, 1, 0);
				g.PopClip();

				font = g.GetFont(null);
				font.SetSize(12, true);
				g.SetFont(font);
				g.SetColor(AppData.COLOR_TEXT_BLACK);
				g.DrawString(StringUtil.Replace(LT("<0>さん"), chara.lastName_), 45, 64, 1);
				apdat_.SetFontSizeToSmall(g);

				// The cost header sprites shift 5 pixels left outside Japanese. There the label
				// goes through DrawString2 with an LF layout string instead of DrawString.
				if (Language.Japanese())
				{
					apdat_.resCom_.seb[TYPE_TROPHY_LIST].DrawFrame(g, 140, 65, apdat_.resCom_.img, 0, -1);
					apdat_.resCom_.seb[TYPE_SHOP_MENU].DrawFrame(g, 178, 58, apdat_.resCom_.img, 2, -1);
					g.SetColor(AppData.COLOR_TEXT_BLUE);
					g.DrawString("消費", 189, 64, 1);
				}
				else
				{
					apdat_.resCom_.seb[TYPE_TROPHY_LIST].DrawFrame(g, 135, 65, apdat_.resCom_.img, 0, -1);
					apdat_.resCom_.seb[TYPE_SHOP_MENU].DrawFrame(g, 173, 58, apdat_.resCom_.img, 2, -1);
					g.SetColor(AppData.COLOR_TEXT_BLUE);
					g.DrawString2(LF("9, , +1"), "消費", 184, 64, 1);
				}

				int white  = bririlin.unity.ui.Graphics.GetColorOfRGB(255, 255, 255);
				int border = bririlin.unity.ui.Graphics.GetColorOfRGB(217, 223, 231);
				int label  = bririlin.unity.ui.Graphics.GetColorOfRGB(236, 242, 248);

				g.SetColor(white);
				g.FillRect( 17, 182, 50, 18);
				g.FillRect( 68, 182, 50, 18);
				g.FillRect(119, 182, 50, 18);
				g.FillRect(170, 182, 50, 18);
				g.SetColor(border);
				g.DrawRect( 17, 182, 49, 17);
				g.DrawRect( 68, 182, 49, 17);
				g.DrawRect(119, 182, 49, 17);
				g.DrawRect(170, 182, 49, 17);
				g.SetColor(label);
				// The four stat label boxes are 24×14 in Japanese and 47×10 in other languages,
				// matching the two ways the labels are drawn below.
				if (Language.Japanese())
				{
					g.FillRect( 19, 184, 24, 14);
					g.FillRect( 70, 184, 24, 14);
					g.FillRect(121, 184, 24, 14);
					g.FillRect(172, 184, 24, 14);
				}
				else
				{
					g.FillRect( 19, 184, 47, 10);
					g.FillRect( 70, 184, 47, 10);
					g.FillRect(121, 184, 47, 10);
					g.FillRect(172, 184, 47, 10);
				}

				g.SetColor(AppData.COLOR_TEXT_BLUE);
				if (Language.Japanese())
				{
					g.DrawString("ｾﾝｽ ",  20, 185, 1);
					g.DrawString("ｶﾘｽﾏ ", 70, 185, 1);
					g.DrawString("補充 ", 121, 185, 1);
					g.DrawString("速さ ", 172, 185, 1);
				}
				else
				{
					g.DrawString2(LF("8, +1, +2"), "ｾﾝｽ ",  20, 182, 1);
					g.DrawString2(LF("8, +1, +2"), "ｶﾘｽﾏ ", 70, 182, 1);
					g.DrawString2(LF("8, +1, +2"), "補充 ", 121, 182, 1);
					g.DrawString2(LF("8, +1, +2"), "速さ ", 172, 182, 1);
				}

				// The scroll strip covers the whole talents_ list at five visible rows. It is
				// added before the rows so its area is set up before the per-row touches.
				int visibleRows = 5;
				surface.GameView.AddTouch(g, 12, 223, 79, 3, 97, 262144, TouchOption.Create(chara.talents_.Size(), visibleRows, 131072));

				// Draws at most visibleRows rows. Row i shows entry i + scrollValue_ of the talent list.
				for (int i = 0; i < chara.talents_.Size(); ++i)
				{
					if (i >= visibleRows)
						break;
					// Row i shows talent n = i+scrollValue_. Only that absolute index is compared
					// with select_ and used in the touch value.
					int n = i + scrollValue_;
					game.Talent talent = (game.Talent)chara.talents_.ElementAt(n);
					data.TalentData td = talent.talentData_;
					int lv = talent.lv_;

					if (n == select_)
					{
						g.SetColor(AppData.COLOR_SELECT_FILL);
						g.FillRect(21, 82+19*i, 194, 18);
					}
					surface.GameView.AddTouch(g, 11, 18, 82+19*i, 202, 18, 131072 | n, TouchOption.Create(16));
					apdat_.resCom_.seb[105].DrawFrame(g, 23, 83+19*i, apdat_.resCom_.img, td.icon_, -1);
					g.SetColor(AppData.COLOR_TEXT_BLACK);
					g.DrawString(td.name_, 41, 85+19*i, 1);

					// A talent is at maximum when lv equals lvUpPoints_.Length + 1. Below that,
					// the cost of the next level is lvUpPoints_[lv-1]. For example, with three
					// entries, levels 1 to 3 show costs [0] to [2] and level 4 shows the "最大"
					// label.
					if (lv != td.lvUpPoints_.Length + 1)
					{
						AppData.DrawNumImage(g, apdat_.resNum_, TYPE_MAKER_FRIENDSHIP, int.MaxValue, lv, int.MaxValue, 146, 85+19*i, 0, 2);
						int cost = td.lvUpPoints_[lv-1];
						int numColor = 8;
						// The cost number switches to colour TYPE_ANNOUNCE when GetMedal() is
						// below the cost, and uses colour 8 otherwise.
						if (apdat_.GetMedal() < cost)
							numColor = TYPE_ANNOUNCE;
						AppData.DrawNumImage(g, apdat_.resNum_, numColor, int.MaxValue, cost, int.MaxValue, 190, 86+19*i, 0, 2);
					}
					else
					{
						g.SetColor(AppData.COLOR_TEXT_ORANGE);
						g.DrawString("最大", 131, 85+19*i, 1);
					}

					// Only the selected talent fills the four stat symbols, the cursor and the
					// explanation line. Their x/y positions depend on the language.
					if (n == select_)
					{
						if (Language.Japanese())
						{
							apdat_.DrawExplainSymbol(g, TYPE_MAKER_RANKING, 186, td.explainSense_);
							apdat_.DrawExplainSymbol(g,  95, 185, td.explainCharisma_);
							apdat_.DrawExplainSymbol(g, 146, 185, td.explainRepair_);
							apdat_.DrawExplainSymbol(g, 197, 185, td.explainSpeed_);
						}
						else
						{
							apdat_.DrawExplainSymbol(g, TYPE_FORECAST, 193, td.explainSense_);
							apdat_.DrawExplainSymbol(g,  92, 193, td.explainCharisma_);
							apdat_.DrawExplainSymbol(g, 143, 193, td.explainRepair_);
							apdat_.DrawExplainSymbol(g, 194, 193, td.explainSpeed_);
						}
						apdat_.resCom_.seb[6].Draw(g, 220, 79+19*i+11, apdat_.resCom_.img, -1);
						font = g.GetFont(null);
						font.SetSize(12, true);
						g.SetFont(font);
						g.SetColor(AppData.COLOR_TEXT_BLUE);
						g.DrawString(td.explain_, 120, 205, 2);
						apdat_.SetFontSizeToSmall(g);
					}
				}
			}
			else if (type_ == TYPE_TALENT_LITT_ITEM)
			{
				// Talent catalogue: the same header, stat boxes and five-row list as the level-up
				// screen, but talents_ holds TalentData directly and no level or cost is drawn.
				apdat_.DrawWindow(g, 220, 180, 25, "才能一覧");
				apdat_.DrawBox(g, 18, 78, 220, 179);

				// selHuman_ supplies both the portrait and the name, so it must be set before this
				// screen is shown.
				data.Character chara = selHuman_.chara_;
				g.ClipRect(0, 25, GameForm.VIEW_W, 52, true);
				selHuman_.DrawWait(g, TYPE_NEW_CLOTH, 88, selHuman_.bodyLower_, selHuman_.bodyUpper_, selHuman_.head_, -1, 1, 1, 0);
				g.PopClip();

				g.SetColor(AppData.COLOR_TEXT_BLACK);
				g.DrawString(StringUtil.Replace(LT("<0>さん"), chara.lastName_), 45, 64, 1);
				apdat_.resCom_.seb[TYPE_TROPHY_LIST].DrawFrame(g, 140, 65, apdat_.resCom_.img, 0, -1);
				g.SetColor(AppData.COLOR_TEXT_BLUE);
				if (Language.Japanese())
				{
					apdat_.resCom_.seb[TYPE_SHOP_MENU].DrawFrame(g, 178, 58, apdat_.resCom_.img, 2, -1);
					g.DrawString("消費", 189, 64, 1);
				}
				else
				{
					apdat_.resCom_.seb[TYPE_SHOP_MENU].DrawFrame(g, 175, 58, apdat_.resCom_.img, 2, -1);
					g.DrawString2(LF("9, -3, +1"), "消費", 189, 64, 1);
				}

				int white  = bririlin.unity.ui.Graphics.GetColorOfRGB(255, 255, 255);
				int border = bririlin.unity.ui.Graphics.GetColorOfRGB(217, 223, 231);
				int label  = bririlin.unity.ui.Graphics.GetColorOfRGB(236, 242, 248);

				g.SetColor(white);
				g.FillRect( 17, 182, 50, 18);
				g.FillRect( 68, 182, 50, 18);
				g.FillRect(119, 182, 50, 18);
				g.FillRect(170, 182, 50, 18);
				g.SetColor(border);
				g.DrawRect( 17, 182, 49, 17);
				g.DrawRect( 68, 182, 49, 17);
				g.DrawRect(119, 182, 49, 17);
				g.DrawRect(170, 182, 49, 17);
				g.SetColor(label);
				if (Language.Japanese())
				{
					g.FillRect( 19, 184, 24, 14);
					g.FillRect( 70, 184, 24, 14);
					g.FillRect(121, 184, 24, 14);
					g.FillRect(172, 184, 24, 14);
				}
				else
				{
					g.FillRect( 19, 184, 47, 10);
					g.FillRect( 70, 184, 47, 10);
					g.FillRect(121, 184, 47, 10);
					g.FillRect(172, 184, 47, 10);
				}

				g.SetColor(AppData.COLOR_TEXT_BLUE);
				if (Language.Japanese())
				{
					g.DrawString("ｾﾝｽ ",  20, 185, 1);
					g.DrawString("ｶﾘｽﾏ ", 70, 185, 1);
					g.DrawString("補充 ", 121, 185, 1);
					g.DrawString("速さ ", 172, 185, 1);
				}
				else
				{
					g.DrawString2(LF("8, +1, +2"), "ｾﾝｽ ",  20, 182, 1);
					g.DrawString2(LF("8, +1, +2"), "ｶﾘｽﾏ ", 70, 182, 1);
					g.DrawString2(LF("8, +1, +2"), "補充 ", 121, 182, 1);
					g.DrawString2(LF("8, +1, +2"), "速さ ", 172, 182, 1);
				}

				int visibleRows = 5;
				surface.GameView.AddTouch(g, 12, 223, 79, 3, 97, 262144, TouchOption.Create(talents_.Size(), visibleRows, 131072));

				for (int i = 0; i < talents_.Size(); ++i)
				{
					if (i >= visibleRows)
						break;
					int n = i + scrollValue_;
					data.TalentData td = (data.TalentData)talents_.ElementAt(n);

					if (n == select_)
					{
						g.SetColor(AppData.COLOR_SELECT_FILL);
						g.FillRect(21, 82+19*i, 194, 18);
					}
					// The touch value carries scrollValue_+i, the same absolute index as n.
					surface.GameView.AddTouch(g, 11, 21, 82+19*i, 194, 18, 131072 | (scrollValue_+i), TouchOption.Create(16));
					apdat_.resCom_.seb[105].DrawFrame(g, 23, 83+19*i, apdat_.resCom_.img, td.icon_, -1);
					g.SetColor(AppData.COLOR_TEXT_BLACK);
					g.DrawString(td.name_, 41, 85+19*i, 1);

					if (n == select_)
					{
						if (Language.Japanese())
						{
							apdat_.DrawExplainSymbol(g, TYPE_MAKER_RANKING, 186, td.explainSense_);
							apdat_.DrawExplainSymbol(g,  95, 185, td.explainCharisma_);
							apdat_.DrawExplainSymbol(g, 146, 185, td.explainRepair_);
							apdat_.DrawExplainSymbol(g, 197, 185, td.explainSpeed_);
						}
						else
						{
							apdat_.DrawExplainSymbol(g, TYPE_FORECAST, 193, td.explainSense_);
							apdat_.DrawExplainSymbol(g,  92, 193, td.explainCharisma_);
							apdat_.DrawExplainSymbol(g, 143, 193, td.explainRepair_);
							apdat_.DrawExplainSymbol(g, 194, 193, td.explainSpeed_);
						}
						apdat_.resCom_.seb[6].Draw(g, 220, 79+19*i+11, apdat_.resCom_.img, -1);
						g.SetColor(AppData.COLOR_TEXT_BLUE);
						g.DrawString(td.explain_, 120, 205, 2);
					}
				}
			}
			else if (type_ == 28)
				DrawLevelUp(g);
			else if (type_ == TYPE_ITEM_USE)
				DrawItemUse(g);
			else if (type_ == TYPE_BUILD_RACK)
				DrawBuildRack(g);
			else if (type_ == TYPE_ENLARGE_SHOP)
				DrawEnlargeShop(g);
			else if (type_ == TYPE_ANNOUNCE)
				DrawNewsAnnounce(g);
			else if (type_ == TYPE_NEW_CLOTH || type_ == TYPE_NEW_MAPCHIP || type_ == TYPE_NEW_ITEM || type_ == TYPE_NEW_CONTRACT)
				DrawFindObject(g);
			else if (type_ == TYPE_CHANGE_JOB)
				DrawChangeJob(g);
			else if (type_ == TYPE_REQUEST_DETAIL)
				DrawRequestDetail(g);
			else if (type_ == TYPE_SHOP_INFO)
				DrawShopInfo(g);
			else if (type_ == TYPE_MAKER_LIST)
				DrawMakerList(g);
			else if (type_ == TYPE_MAKER_DETAIL)
				DrawMakerDetail(g);
			else if (type_ == TYPE_MAKER_BONUS)
				DrawMakerBonus(g);
			else if (type_ == TYPE_MAKER_FRIENDSHIP)
				DrawMakerFriendship(g);
			else if (type_ == TYPE_BUILD_CONFIRM || type_ == TYPE_REINFORCEMENT_RACK)
				DrawBuildConfirm(g);
			else if (type_ == TYPE_FORECAST)
				DrawForecast(g);
			else if (type_ == TYPE_COORDINATE)
				DrawCoordinate(g);
			else if (type_ == TYPE_MAKER_RANKING)
				DrawMakerRanking(g);
			else if (type_ == TYPE_SALES_INFO)
				DrawSalesInfo(g);
			else if (type_ == TYPE_TROPHY_LIST)
				DrawTrophyList(g);
			else if (type_ == TYPE_SALARY_UP)
				DrawSalaryUp(g);
			else if (type_ == TYPE_SHOP_SETTING)
				DrawShopSetting(g);
			else if (type_ == 10)
				DrawClearPoint(g);
			else if (type_ == TYPE_CUSTOMER_LIST)
				DrawCustomerList(g);
			else if (type_ == TYPE_CONTRACT_CLOTH)
				DrawContractCloth(g);
			else if (type_ == TYPE_JOB_LIST)
				DrawJobList(g);
			else if (type_ == TYPE_CLOTH_INFO)
				DrawClothInfo(g);
			else if (type_ == TYPE_RANKING_LIST)
				DrawRankingList(g);
			else if (type_ == TYPE_RANKING_RESULT)
				DrawRankingResult(g);
			else if (type_ == TYPE_REQUEST_CONFIRM)
				DrawRequestConfirm(g, font);
			else if (type_ == TYPE_LEARN_TALENT)
				DrawLearnTalent(g, font);
			else if (type_ == TYPE_RANKING_CONFIRM)
				DrawRankingConfirm(g);
			else if (type_ == TYPE_COORDINATE_CONFIRM)
				DrawCoordinateConfirm(g);
			else if (type_ == TYPE_ITEM_MAKE)
			{

				// Item-completion scene, staged by frame_: static frames and the speech bubble
				// first, a sprite animation from frame 22, then a reveal of the text and finally
				// the confirm button.
				apdat_.DrawWindow(g, 220, 180, 25, "新発見");
				apdat_.DrawBox(g, 18, 76, 220, 196);

				g.SetColor(AppData.COLOR_TEXT_BLACK);
				g.DrawString("アイテム完成", 120, 63, 2);

				resEvents_[0].seb[0].DrawFrame(g, 28, 81, resEvents_[0].img, 0, -1);//吹き出し
				resEvents_[0].seb[ 5].DrawFrame(g, 84, 85, resEvents_[0].img, 0, -1);//背景大

				// The displayed model is models_[TYPE_CONTRACT_CLOTH]. Its bounding height centres
				// it vertically, for example rect[3] 40 gives baseY 97+20+7+15 = 139.
				data.ChipModel model = apdat_.models_[TYPE_CONTRACT_CLOTH];
				int[] rect = model.GetBoundingRect();

				int baseX = 78;
				int baseY = 97 + rect[3] / 2 + 7 + 15;
				// A model larger than one cell in either direction moves 20 right and 7 up to fit
				// the background.
				if ( 1!=model.cellHeight_ || 1!=model.cellWidth_ )
				{
					baseX += 20;
					baseY -= 7;
				}

				// The model is clipped to the top 153 rows so it cannot draw over the text area.
				g.ClipRect(0, 0, 240, 153, true);
				model.Draw(g, baseX         , baseY+6);
				g.PopClip();

				apdat_.resCom_.seb[TYPE_NEW_ITEM].DrawFrame(g, baseX-1+22, baseY-18-12+6, apdat_.resCom_.img, 0, -1);
				apdat_.DrawSeb(g, baseX+TYPE_ITEM_USE, baseY-15+6, apdat_.resHead_.seb[data.Character.SEB_HEAD_MOVE[2]], apdat_.resHead_.img[chara_.head_], 0);

				// Before frame_ reaches TYPE_ANNOUNCE the two side figures use fixed frames. After
				// that they cycle with qc = (frame_-TYPE_ANNOUNCE)/5%5, for example 12 frames
				// later gives 2.
				if (frame_ < TYPE_ANNOUNCE)
				{
					apdat_.resCom_.seb[ 3].DrawFrame(g, 177, 158, apdat_.resCom_.img, 0, 0);
					apdat_.resCom_.seb[TYPE_COORDINATE_CONFIRM].DrawFrame(g, 48, 158, apdat_.resCom_.img, 0, 1);
				}
				else
				{
					int qc = frame_ - TYPE_ANNOUNCE;
					qc = qc/5%5;
					
					apdat_.resCom_.seb[95].DrawFrame(g, 177, 158, apdat_.resCom_.img, qc, 2);
					apdat_.resCom_.seb[95].DrawFrame(g, 177, 158, apdat_.resCom_.img, qc, 0);
					apdat_.resCom_.seb[96].DrawFrame(g,  48, 158, apdat_.resCom_.img, qc, 2);
					apdat_.resCom_.seb[96].DrawFrame(g,  48, 158, apdat_.resCom_.img, qc, 1);
				}
				
				apdat_.resCom_.seb[TYPE_CLOTH_LIST].DrawFrame(g, 104, 77, apdat_.resCom_.img, 0, -1);
				apdat_.DrawItemIcon(g,           104, 77, item_);

				// The overlay animation advances one frame every two ticks, from frame_ 22 until
				// TYPE_ANNOUNCE.
				if (frame_ >= 22 && frame_ < TYPE_ANNOUNCE)
				{
					int anim = (frame_-22)/2;
					apdat_.resCom_.seb[TYPE_RANKING_CONFIRM].DrawFrame(g, 119, 90, apdat_.resCom_.img, anim, -1);
				}

				// From frame_ 11 the text appears. a counts frames since then, and while a is
				// below TYPE_ANNOUNCE the clip bottom is 159+a, so the lines show a little more
				// each frame.
				if (frame_ > 10)
				{
					int a = frame_ - 10;
					if (a < TYPE_ANNOUNCE)
					{
						g.SetClip(0, 0, GameForm.VIEW_W, 159+a);
					}
					
					g.SetColor(AppData.COLOR_TEXT_BLACK);
					// In English the item name fills the first template and the floor name the
					// second. Other languages use the reverse order.
					if (Language.English())
					{
						g.DrawString(StringUtil.Replace(LT("<0> アイデア室で"), item_.name_), 120, 163, 2);
						g.DrawString(StringUtil.Replace(LT("ｱｲﾃﾑ<0>が完成"), game.Map.FLOOR_NAME[floor_]), 120, 179, 2);
					}
					else
					{
						g.DrawString(StringUtil.Replace(LT("<0> アイデア室で"), game.Map.FLOOR_NAME[floor_]), 120, 163, 2);
						g.DrawString(StringUtil.Replace(LT("ｱｲﾃﾑ<0>が完成"), item_.name_), 120, 179, 2);
					}
					g.ClearClip();
					// Only once a reaches TYPE_ANNOUNCE does the confirm button appear and
					// AddTouch(2) register it, so the scene cannot be closed before the text is
					// fully shown.
					if (a >= TYPE_ANNOUNCE)
					{
						g.SetColor(AppData.COLOR_SELECT_FILL);
						g.FillRect(99, 201, 40, 16);
						g.SetColor(AppData.COLOR_TEXT_BLACK);
						g.DrawString("了解", 120, 203, 2);
						apdat_.resCom_.seb[6].Draw(g, 145, 209, apdat_.resCom_.img, -1);
						surface.GameView.AddTouch(2);
					}
				}
			}
			else if (type_ == TYPE_COMBINATION)
			{
				// Combination catalogue: five 26-pixel rows from scrollValue_. The title holds the
				// total count and the scroll strip spans the whole list.
				apdat_.DrawWindow(g, 222, 180, 25, StringUtil.Replace(LT("配置相性図鑑 全<0>件"), JString.ValueOf(combination_.Size())));
				apdat_.DrawBox(g, 13, TYPE_NEW_CONTRACT, 222, 201);

				int visibleRows = 5;
				surface.GameView.AddTouch(g, 12, 225, TYPE_JOB_LIST, 3, 138, 262144, TouchOption.Create(combination_.Size(), visibleRows, 131072));

				int line = bririlin.unity.ui.Graphics.GetColorOfRGB(219,227,228);

				// Row layout: TOP is the first row's y and TPY the row pitch. AC and CC are the x
				// of the two cloth cells, PX the joining sign, AW the explanation text and EX the
				// right-aligned placed label.
				int TOP =   TYPE_CLOTH_LIST;
				int TPY =   26;
				int AC  =   17;
				int CC  =   TYPE_CHANGE_JOB;
				int PX  =   TYPE_TROPHY_LIST;
				int AW  =   87;
				int EX  =  217;

				for (int i = 0; i < visibleRows; ++i)
				{
					int y0 = TOP + i * TPY;

					g.SetColor(line);
					// The separator under each row is drawn before the bounds check, so empty rows
					// past the list end still show their lines.
					g.FillRect(16, y0 + TPY, 198, 1);
					
					int n = i + scrollValue_;
					if (n >= combination_.Size())
						continue;
					
					data.ClothCombination cmb = (data.ClothCombination)combination_.ElementAt(n);

					// Cell frame: 0 when selected, 1 otherwise. A hidden entry is always 2, even
					// when it is selected.
					int f = 0;
					if (n != select_) f = 1;
					if (!cmb.visible_) f = 2;

					apdat_.resCom_.seb[TYPE_FORECAST].DrawFrame(g, AC, y0, apdat_.resCom_.img, f, -1);
					apdat_.resNum_.seb[16].DrawFrame(g, PX, y0 + 9, apdat_.resNum_.img, 0, -1);
					apdat_.resCom_.seb[TYPE_FORECAST].DrawFrame(g, CC, y0, apdat_.resCom_.img, f, -1);

					if (cmb.visible_)
					{
						// combination_[0][0] and combination_[1][0] index apdat_.clothes_ for the
						// two icons. For the selected row their names also go to the caption.
						data.Cloth cloth = apdat_.clothes_[cmb.combination_[0][0]];
						apdat_.resCom_.seb[ 23].DrawFrame(g, AC+5, y0 + 6, apdat_.resCom_.img, cloth.icon_, -1);
						data.Cloth partnerCloth = apdat_.clothes_[cmb.combination_[1][0]];
						apdat_.resCom_.seb[ 23].DrawFrame(g, CC+5, y0 + 6, apdat_.resCom_.img, partnerCloth.icon_, -1);
						
						if (n == select_)
						{
							g.SetColor(AppData.COLOR_TEXT_BLUE);
							g.DrawString(cloth.name_,   13, 205, 1);
							g.DrawString(partnerCloth.name_, 121, 205, 1);
						}
					}
					else if (n == select_)
					{
						g.SetColor(AppData.COLOR_TEXT_GRAY);
						g.DrawString("？？？？？",  13, 205, 1);
						g.DrawString("？？？？？", 121, 205, 1);
					}

					g.SetColor(AppData.COLOR_TEXT_BLUE);
					g.DrawString(cmb.explain_, AW, y0 + 7, 1);

					if (cmb.new_)
					{
						apdat_.resCom_.seb[TYPE_CHANGE_CLOTH].DrawFrame(g, AC, y0 + 1, apdat_.resCom_.img, 0, -1);
					}
					// A values_[n] above -1 marks the entry as placed, which adds the grey label.
					// This requires values_ to be at least as long as combination_.
					if (values_[n] > -1)
					{
						g.SetColor(AppData.COLOR_TEXT_GRAY);
						g.DrawString("設置済", EX, y0 + 7, 4);
					}
					
					if (n == select_)
					{
						apdat_.resCom_.seb[6].Draw(g, 219, y0 + 15, apdat_.resCom_.img, -1);
					}

					// Each row's touch carries its absolute index, including hidden entries, so
					// those can be selected as well.
					surface.GameView.AddTouch(g, 11, 16, y0, 197, TPY, 131072 | (scrollValue_ + i));
				}
			}
		}
	}
}
