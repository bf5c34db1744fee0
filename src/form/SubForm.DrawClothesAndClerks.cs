/*
 * Draws one of several SubForm screens, chosen by type_: a paged grid of clothes with the selected
 * cloth's details, a clerk profile with stat and talent pages (14), one entry of humans_ with a
 * single action button (15), a two-choice confirmation for selHuman_ (16), or a per-floor clerk
 * list (13 and two more types). Any other type_ is passed to Draw3. Each branch paints a window
 * and box through apdat_, then its content, and registers touch regions with GameView.AddTouch
 * that match what was drawn. Selection, paging and animation state (page_, select_, selectXi_,
 * selectYi_, floor_, frame_, frame2_) are only read here. Text drawn at a larger size is followed
 * by SetFontSizeToSmall, which returns g to the small font.
 */
using System;

using java.lang;

using system;
using common.math;
using app;
using data;
using game;
using bririlin.unity.ui;
using bririlin.unity.util;

using main;

using surface;

namespace form
{
	public partial class SubForm : MyFormBase
	{
		/// <summary>
		/// Picks a branch by type_ and draws the whole screen for that type into g. Nothing is
		/// returned. In the type 12 and TYPE_CHANGE_CLOTH case, the method returns before drawing
		/// anything when no chip or chip model is selected.
		/// </summary>
		private void Draw2(Graphics g)
		{
			// font is fetched again before each size change, because later code sets sizes on
			// whatever font g currently holds.
			Font font = g.GetFont (null);
			string title;
			// Five type values share the cloth grid. They differ in the title, the stat panel
			// (coordinate gauges versus price/cost/popularity/appeal ranks) and which flag marks a
			// cloth as available.
			if (this.type_ == 12 || this.type_ == TYPE_COORDINATE_CLOTH || this.type_ == TYPE_CLOTH_ITEM || this.type_ == TYPE_CLOTH_LIST || this.type_ == TYPE_CHANGE_CLOTH) {
				// Each errLine_ assignment marks progress through the drawing, so the value left
				// behind is the last marker reached before drawing stopped.
				this.errLine_ = 20000;
				// These three locals are used only by the coordinate gauge code further down. They
				// are declared here so that block can reuse them for all four stats.
				int barFrame;
				int markerX;
				int otherSlot;
				if (this.type_ == 12 || this.type_ == TYPE_CHANGE_CLOTH) {
					this.errLine_ = 20010;
					// Both null checks return before the window is drawn, so this screen stays
					// blank until a chip with a model is selected.
					if (this.apdat_.selChip_ == null) {
						return;
					}
					if (this.apdat_.selChip_.model_ == null) {
						return;
					}
					// The title comes from the translated template, with the selected chip model's
					// name put in through StringUtil.Replace.
					title = StringUtil.Replace (MyFormBase.LT ("<0>に置く洋服"), this.apdat_.selChip_.model_.name_);
					this.errLine_ = 20020;
				} else if (this.type_ == TYPE_CLOTH_ITEM) {
					title = StringUtil.Replace (MyFormBase.LT ("<0>を使う洋服"), this.item_.name_);
				} else if (this.type_ == TYPE_CLOTH_LIST) {
					title = MyFormBase.LT ("洋服一覧");
				} else {
					title = MyFormBase.LT ("衣類の選択");
				}
				this.errLine_ = 20030;
				// clothes_ is indexed first by page, so its Length is the page count. For example,
				// page_ 0 of 3 pages appends " 1/3"; a single page gets no suffix.
				if (this.clothes_.Length > 1) {
					title = string.Concat (new object[]{ title, " ", this.page_ + 1, "/", this.clothes_.Length });
				}
			
				this.errLine_ = 20040;
				// Window first, then the inner box, so the box is painted over the window body.
				this.apdat_.DrawWindow (g, 220, 180, 25, title, 120, 11);
				this.apdat_.DrawBox (g, 19, TYPE_NEW_CONTRACT, 221, 219);
				this.errLine_ = 20050;
			
				// Page arrows appear only when there is more than one page. frame_ % 20 / 5 cycles
				// 0,1,2,3 and changes every 5 frames. The left arrow moves left and the right
				// arrow moves right by that amount; for example, frame_ 37 gives 17/5 = 3 pixels
				// outward. Japanese and other languages use different arrow positions.
				if (this.clothes_.Length > 1) {
					//カーソル
					if (Language.Japanese ()) {
						GameView.AddTouch (g, 1, TYPE_MAKER_RANKING - this.frame_ % 20 / 5, TYPE_CLOTH_ITEM, this.apdat_.resCom_.seb [4], 3, 16);
						GameView.AddTouch (g, 1, 193 + this.frame_ % 20 / 5, TYPE_CLOTH_ITEM, this.apdat_.resCom_.seb [4], 1, 18);
					}  else {
						GameView.AddTouch (g, 1, 23 - this.frame_ % 20 / 5, TYPE_TALENT_LITT_ITEM, this.apdat_.resCom_.seb [4], 3, 16);
						GameView.AddTouch (g, 1, 214 + this.frame_ % 20 / 5, TYPE_TALENT_LITT_ITEM, this.apdat_.resCom_.seb [4], 1, 18);
					}
				}
			
				this.errLine_ = 20060;
				int colorOfRGB = Graphics.GetColorOfRGB (158, 169, 191);
				int valueEdgeColor = Graphics.GetColorOfRGB (232, 232, 232);
				int labelEdgeColor = Graphics.GetColorOfRGB (243, 249, 255);
				int labelColor = Graphics.GetColorOfRGB (255, 241, 216);
				int valueColor = Graphics.GetColorOfRGB (217, 224, 255);
				int gaugeColor = Graphics.GetColorOfRGB (104, 255, TYPE_CHANGE_JOB);
				int markerColor = Graphics.GetColorOfRGB (TYPE_RANKING_CONFIRM, 189, 0);
			
				this.errLine_ = 20070;
				// In the coordinate type, DrawParametersBack supplies the stat background. The
				// other types build a 2x2 grid by hand: label cells at x 23 and 120, value cells
				// at x 61 and 158, and rows at y 181 and 197.
				if (this.type_ == TYPE_COORDINATE_CLOTH) {
					this.DrawParametersBack (g, 24, 179);
				} else {
					g.SetColor (labelColor);
					g.FillRect (23f, 181f, 37f, 16f);
					g.FillRect (23f, 197f, 37f, 16f);
					g.FillRect (120f, 181f, 37f, 16f);
					g.FillRect (120f, 197f, 37f, 16f);
 
					g.SetColor (valueColor);
					g.FillRect (61f, 181f, 59f, 16f);
					g.FillRect (61f, 197f, 59f, 16f);
					g.FillRect (158f, 181f, 57f, 16f);
					g.FillRect (158f, 197f, 57f, 16f);
 
					g.FillRect (22f, 161f, 195f, 1f);
				
					// Outlines are drawn after the fills so the edge colours sit on top of the
					// filled cells.
					g.SetColor (labelEdgeColor);
					g.DrawRect (23f, 181f, 37f, 16f);
					g.DrawRect (23f, 197f, 37f, 16f);
					g.DrawRect (120f, 181f, 37f, 16f);
					g.DrawRect (120f, 197f, 37f, 16f);
				
					g.SetColor (valueEdgeColor);
					g.DrawRect (61f, 181f, 57f, 16f);
					g.DrawRect (61f, 197f, 57f, 16f);
					g.DrawRect (158f, 181f, 57f, 16f);
					g.DrawRect (158f, 197f, 57f, 16f);

					g.SetColor (AppData.COLOR_TEXT_BLUE);
					// Japanese draws the four labels with DrawString. Other languages use
					// DrawString2 with an LF format and slightly shifted x positions to fit.
					if (Language.Japanese ()) {
						g.DrawString ("単価", 29f, 184f, 1);
						g.DrawString ("集客", 29f, 200f, 1);
						g.DrawString ("仕入", 128f, 184f, 1);
						g.DrawString ("売行", 128f, 200f, 1);
					} else {
						g.DrawString2 (LF ("9, , +1"), "単価", 31f, 184f, 1);
						g.DrawString2 (LF ("9, , +1"), "集客", 27f, 200f, 1);
						g.DrawString2 (LF ("9, , +1"), "仕入", 121f, 184f, 1);
						g.DrawString2 (LF ("9, , +1"), "売行", 121f, 200f, 1);
					}
				}
			
				this.errLine_ = 20080;
				int cellX = 0;
				int cellY = 0;
			
				this.errLine_ = 20090;
				// i is the row and j the column within the current page. clothIndex = page_*21 +
				// i*7 + j assumes 21 cells per page in rows of 7; for example, page 1, row 2,
				// column 3 gives 21 + 14 + 3 = 38. The break ends only the column loop, but later
				// rows have larger indexes and also break at once.
				for (int i = 0; i < this.clothes_ [this.page_].Length; i++) {
					this.errLine_ = 20100;
					for (int j = 0; j < this.clothes_ [this.page_] [i].Length; j++) {
						this.errLine_ = 20110;
						int clothIndex = this.page_ * 21 + i * 7 + j;
						if (clothIndex >= this.apdat_.clothes_.Length) {
							break;
						}
					
						this.errLine_ = 20120;
						// Cells are laid out on a 26-pixel pitch from origins given by
						// TYPE_CLOTH_MENU (y) and TYPE_BUILD_RACK (x). For example, row 1, column
						// 2 sits 26 pixels below and 52 to the right of the first cell.
						cellY = TYPE_CLOTH_MENU + 26 * i;
						cellX = TYPE_BUILD_RACK + 26 * j;
						data.Cloth cloth = this.clothes_ [this.page_] [i] [j];
					
						// Null cells are skipped completely: no frame, no icon and no touch
						// region.
						if (cloth == null) {
							continue;
						}

						this.errLine_ = 20130;
						// selectYi_ is the selected row and selectXi_ the selected column. Only
						// the matching cell fills the detail panel above the grid.
						if (i == this.selectYi_ && j == this.selectXi_) {
							this.errLine_ = 20140;
							// A cloth counts as available when refCount_ > 0 in the coordinate
							// type, or when visible_ is set in every other type. The same test
							// picks the frame for unselected cells and decides whether the icon is
							// drawn.
							if ((this.type_ == TYPE_COORDINATE_CLOTH && cloth.refCount_ > 0) || (this.type_ != TYPE_COORDINATE_CLOTH && cloth.visible_)) {
								this.errLine_ = 20150;
								// An available selected cell uses frame 0 of this sprite one pixel
								// to the left. An unavailable selected cell uses frame 2 in the
								// else branch below.
								this.apdat_.resCom_.seb [TYPE_FORECAST].DrawFrame (g, cellX - 1, cellY, this.apdat_.resCom_.img, 0, -1);
								this.errLine_ = 20160;
								g.SetColor (AppData.COLOR_TEXT_BLACK);
								if (cloth != null) {
									this.errLine_ = 20170;
									// Outside Japanese the cloth name is drawn at size 11.
									// SetFontSizeToSmall right after the name restores the small
									// font for the rest of the panel.
									if (!Language.Japanese ()) {
										font = g.GetFont (null);
										font.SetSize (11, true);
										g.SetFont (font);
									}
									g.DrawString (cloth.name_, 120f, 147f, 2);

									this.apdat_.SetFontSizeToSmall (g);

									this.errLine_ = 20180;
									// An extra marker is drawn beside the name when either the
									// cloth or its maker has state_ 1.
									if (cloth.state_ == 1 || cloth.maker_.state_ == 1) {
										this.apdat_.resCom_.seb [0].DrawFrame (g, 30f, 146f, this.apdat_.resCom_.img, 0, -1);
									}
								
									this.errLine_ = 20190;
									this.apdat_.resCom_.seb [TYPE_TROPHY_LIST].DrawFrame (g, 173f, 146f, this.apdat_.resCom_.img, 0, -1);
									// From level 5 on, a single sprite replaces the number, so the
									// level digits are drawn only for levels 0 to 4.
									if (cloth.lv_ >= 5) {
										this.apdat_.resCom_.seb [TYPE_REINFORCEMENT_RACK].DrawFrame (g, 191f, 147f, this.apdat_.resCom_.img, 0, -1);
									} else {
										AppData.DrawNumImage (g, this.apdat_.resNum_, 8, 2147483647, (long)cloth.lv_, 2147483647, 205, 146, 0, 4);
									}
								
									this.errLine_ = 20200;
									if (this.type_ == TYPE_COORDINATE_CLOTH) {
										this.errLine_ = 20210;
										// These four stats are what the gauges below show, after
										// being combined with cloth_ and clamped at zero.
										int casual = cloth.GetCasual (true);
										int grade = cloth.GetGrade (true);
										int dandy = cloth.GetDandy (true);
										int sexy = cloth.GetSexy (true);
									
										bool sameCoordinateType = false;
										// Picks the other of two coordinate slots. Adding 1 and
										// then 2 before % 2 keeps the result non-negative. For
										// example, select2_ 0 gives 3 % 2 = 1, select2_ 1 gives 4
										// % 2 = 0, and select2_ -1 gives 2 % 2 = 0.
										otherSlot = (this.select2_ + 1 + 2) % 2;
										// sameCoordinateType is set when the other slot already
										// holds a cloth whose coordinateType_ equals this cloth's.
										if (this.coordinateClothes_ [otherSlot] != null && this.coordinateClothes_ [otherSlot].coordinateType_ == cloth.coordinateType_) {
											sameCoordinateType = true;
										}
									
										// Gender 2 is the value that gets the third gender label
										// below and skips this check. Any other gender_ that
										// differs from the character's gender flips all four stats
										// negative, so a mismatched cloth counts against the
										// totals.
										if (cloth.gender_ != 2 && this.chara_.gender_ != cloth.gender_) {
											casual *= -1;
											grade *= -1;
											dandy *= -1;
											sexy *= -1;
										}
									
										// cloth_'s stats are subtracted when cloth_ itself
										// mismatches the character's gender or when
										// sameCoordinateType is set; otherwise they are added. For
										// example, a candidate casual of 6 with cloth_ casual 4
										// gives 10 when added and 2 when subtracted.
										if (this.cloth_ != null) {
											if ((this.cloth_.gender_ != 2 && this.chara_.gender_ != this.cloth_.gender_) || sameCoordinateType) {
												casual -= this.cloth_.GetCasual (true);
												grade -= this.cloth_.GetGrade (true);
												dandy -= this.cloth_.GetDandy (true);
												sexy -= this.cloth_.GetSexy (true);
											} else {
												casual += this.cloth_.GetCasual (true);
												grade += this.cloth_.GetGrade (true);
												dandy += this.cloth_.GetDandy (true);
												sexy += this.cloth_.GetSexy (true);
											}
										}
									
										// Negatives are clamped to zero so the gauges never draw a
										// negative length. For example, a gender-mismatched
										// candidate casual of 6 becomes -6; adding cloth_'s 4
										// gives -2, which is clamped to 0.
										if (casual < 0) {
											casual = 0;
										}
										if (grade < 0) {
											grade = 0;
										}
										if (dandy < 0) {
											dandy = 0;
										}
										if (sexy < 0) {
											sexy = 0;
										}
									
										this.DrawParametersBack (g, 24, 179);
									
										// Frame 0 of sprite 122 is the empty gauge base at each of
										// the four stat positions. The filled part is drawn over
										// it by apdat_.DrawSeb below.
										this.apdat_.resCom_.DrawSeb (g, 82f, 181f, 122, 0);
										this.apdat_.resCom_.DrawSeb (g, 178f, 181f, 122, 0);
										this.apdat_.resCom_.DrawSeb (g, 82f, 200f, 122, 0);
										this.apdat_.resCom_.DrawSeb (g, 178f, 200f, 122, 0);
									
										// The fill uses frame 1, or frame 2 when the stat is below
										// coordinate_'s target. The fill length is stat*1000/20
										// out of 1000, so a stat of 20 fills the gauge; for
										// example, casual 7 fills 350, which is 35 percent.
										barFrame = 1;
										if (casual < this.coordinate_.casual_) {
											barFrame = 2;
										}
										this.apdat_.DrawSeb (g, 82, 181, this.apdat_.resCom_.seb [122], this.apdat_.resCom_.img, barFrame, casual * 1000 / 20, 1000);
										// The target marker uses the same scaling, clamped to
										// 0..1000, then maps to x = 84 +
										// TYPE_BUILD_RACK*scaled/1000. For example, a target of 10
										// scales to 500 and lands halfway along. A 1x10 bar is
										// then drawn in the marker colour.
										markerX = AppData.Clamp (this.coordinate_.casual_ * 1000 / 20, 0, 1000);
										markerX = 84 + TYPE_BUILD_RACK * markerX / 1000;
										g.SetColor (markerColor);
										g.FillRect (markerX, 183f, 1f, 10f);
									
										barFrame = 1;
										if (grade < this.coordinate_.grade_) {
											barFrame = 2;
										}
										this.apdat_.DrawSeb (g, 178, 181, this.apdat_.resCom_.seb [122], this.apdat_.resCom_.img, barFrame, grade * 1000 / 20, 1000);
										markerX = AppData.Clamp (this.coordinate_.grade_ * 1000 / 20, 0, 1000);
										// Right-column markers start at 180, two pixels inside the
										// bar at 178, matching the 84 versus 82 offset on the
										// left.
										markerX = 180 + TYPE_BUILD_RACK * markerX / 1000;
										g.SetColor (markerColor);
										g.FillRect (markerX, 183f, 1f, 10f);
									
										barFrame = 1;
										if (dandy < this.coordinate_.dandy_) {
											barFrame = 2;
										}
										this.apdat_.DrawSeb (g, 82, 200, this.apdat_.resCom_.seb [122], this.apdat_.resCom_.img, barFrame, dandy * 1000 / 20, 1000);
										markerX = AppData.Clamp (this.coordinate_.dandy_ * 1000 / 20, 0, 1000);
										markerX = 84 + TYPE_BUILD_RACK * markerX / 1000;
										g.SetColor (markerColor);
										g.FillRect (markerX, 202f, 1f, 10f);
									
										barFrame = 1;
										if (sexy < this.coordinate_.sexy_) {
											barFrame = 2;
										}
										this.apdat_.DrawSeb (g, 178, 200, this.apdat_.resCom_.seb [122], this.apdat_.resCom_.img, barFrame, sexy * 1000 / 20, 1000);
										markerX = AppData.Clamp (this.coordinate_.sexy_ * 1000 / 20, 0, 1000);
										markerX = 180 + TYPE_BUILD_RACK * markerX / 1000;
										g.SetColor (markerColor);
										g.FillRect (markerX, 202f, 1f, 10f);
										this.errLine_ = 20220;
									} else {
										this.errLine_ = 20230;
										// Outside the coordinate type, each of four stats gets a
										// green bar from the apdat_ gauge-width helpers plus a
										// rank shown as a sprite frame or text. The rank local is
										// reused for each stat in turn.
										int priceMin = cloth.GetPriceMin ();
										int rank = this.apdat_.GetClothPriceRank (priceMin);
										int gaugeWidth = 0;
										gaugeWidth = this.apdat_.GetRankGaugeWidth (priceMin, 15000, TYPE_CHANGE_JOB);
										g.SetColor (gaugeColor);
										g.FillRect (61f, 182f, gaugeWidth, 15f);
									
										this.errLine_ = 20240;
										this.apdat_.resCom_.seb [109].DrawFrame (g, 82f, 184f, this.apdat_.resCom_.img, rank, -1);
									
										this.errLine_ = 20250;
										// Prime cost uses the Rev width helper with 4000. Its rank
										// is shown as text from RANK_GRADE_PRIMECOST_TEXT instead
										// of a sprite frame.
										rank = this.apdat_.GetClothPrimeCostRank (cloth.GetPrimeCost ());
										gaugeWidth = this.apdat_.GetRankGaugeWidthRev (cloth.GetPrimeCost (), 4000, TYPE_CHANGE_JOB);
										g.SetColor (gaugeColor);
										g.FillRect (159f, 182f, gaugeWidth, 15f);
									
										this.errLine_ = 20260;
										g.SetColor (AppData.COLOR_TEXT_BLACK);
										g.DrawString (AppData.RANK_GRADE_PRIMECOST_TEXT [rank], 188f, 184f, 2);
									
										this.errLine_ = 20270;
										// Popularity and appeal both rank through GetClothRank and
										// size their bars with 200 instead of price's 15000.
										int popularityMin = cloth.GetPopularityMin ();
										rank = this.apdat_.GetClothRank (popularityMin);
										gaugeWidth = this.apdat_.GetRankGaugeWidth (popularityMin, 200, TYPE_CHANGE_JOB);
										g.SetColor (gaugeColor);
										g.FillRect (61f, 198f, gaugeWidth, 15f);
									
										this.errLine_ = 20280;
										this.apdat_.resCom_.seb [109].DrawFrame (g, 82f, 200f, this.apdat_.resCom_.img, rank, -1);
									
										this.errLine_ = 20290;
										int appealMin = cloth.GetAppealMin ();
										rank = this.apdat_.GetClothRank (appealMin);
										gaugeWidth = this.apdat_.GetRankGaugeWidth (appealMin, 200, TYPE_CHANGE_JOB);
										g.SetColor (gaugeColor);
										g.FillRect (159f, 198f, gaugeWidth, 15f);
									
										this.errLine_ = 20300;
										this.apdat_.resCom_.seb [109].DrawFrame (g, 180f, 200f, this.apdat_.resCom_.img, rank, -1);
										this.errLine_ = 20310;
									}
								}
							
								this.errLine_ = 20320;
								// The maker's icon_ picks the frame of sprite 104. The maker's
								// name is drawn beside it.
								this.apdat_.resCom_.seb [104].DrawFrame (g, 26f, 163f, this.apdat_.resCom_.img, cloth.maker_.icon_, -1);
								this.errLine_ = 20330;
								string text;
								// gender_ 0 and 1 get their own labels; any other value, including
								// 2, gets the third label.
								if (cloth.gender_ == 0) {
									text = "男性専用";
								} else if (cloth.gender_ == 1) {
									text = "女性専用";
								} else {
									text = "男女共用";
								}
							
								this.errLine_ = 20340;
								g.SetColor (AppData.COLOR_TEXT_BLACK);
								g.DrawString (cloth.maker_.name_, 44f, 165f, 1);
								if (Language.Japanese ()) {
									g.DrawString (text, 163f, 165f, 1);
								} else {
									g.DrawString (text, 160f, 165f, 1);
								}

								this.errLine_ = 20350;
								if (this.type_ != TYPE_COORDINATE_CLOTH && !cloth.IsManufacturing ()) {
									g.SetColor (AppData.COLOR_TEXT_RED);
								}
							
								this.errLine_ = 20360;
							} else {
								this.errLine_ = 20370;
								this.apdat_.resCom_.seb [TYPE_FORECAST].DrawFrame (g, cellX - 1, cellY, this.apdat_.resCom_.img, 2, -1);
								this.errLine_ = 20380;
							}
						
							this.errLine_ = 20390;
							// Sprite 7 is drawn on the selected cell whether or not the cloth is
							// available. It is offset 5 pixels left and 13 down from the cell
							// corner.
							this.apdat_.resCom_.seb [7].Draw (g, cellX - 5, cellY + 13, this.apdat_.resCom_.img, -1);
							this.errLine_ = 20400;
						} else {
						
							this.errLine_ = 20410;
							// Unselected cells use frame 1 at cellX when available. Otherwise they
							// use frame 2 one pixel left, the same frame an unavailable selected
							// cell gets.
							if ((this.type_ == TYPE_COORDINATE_CLOTH && cloth.refCount_ > 0) || (this.type_ != TYPE_COORDINATE_CLOTH && cloth.visible_)) {
								this.apdat_.resCom_.seb [TYPE_FORECAST].DrawFrame (g, cellX, cellY, this.apdat_.resCom_.img, 1, -1);
							} else {
								this.apdat_.resCom_.seb [TYPE_FORECAST].DrawFrame (g, cellX - 1, cellY, this.apdat_.resCom_.img, 2, -1);
							}
							this.errLine_ = 20420;
						}
					
						this.errLine_ = 20430;
						// The cloth icon needs visible_ and, in the coordinate type, also
						// refCount_ > 0. In other types a cloth with refCount_ 0 also gets an
						// overlay from sprite TYPE_CHANGE_CLOTH.
						if (cloth.visible_) {
							this.errLine_ = 20440;
							if ((this.type_ == TYPE_COORDINATE_CLOTH && cloth.refCount_ > 0) || (this.type_ != TYPE_COORDINATE_CLOTH && cloth.visible_)) {
								this.apdat_.resCom_.seb [23].DrawFrame (g, cellX + 4, cellY + 6, this.apdat_.resCom_.img, cloth.icon_, -1);
							}
							this.errLine_ = 20450;
							if (this.type_ != TYPE_COORDINATE_CLOTH && cloth.refCount_ == 0) {
								this.apdat_.resCom_.seb [TYPE_CHANGE_CLOTH].DrawFrame (g, cellX + 1, cellY, this.apdat_.resCom_.img, 0, -1);
							}
							this.errLine_ = 20460;
						}
					
						// Every non-null cell gets a 26x26 touch region whose id is 131072 ORed
						// with the cloth's id_. Input matching is therefore by cloth id, not by
						// grid position.
						GameView.AddTouch (g, 3, cellX, cellY, 26, 26, 131072 | cloth.id_, bririlin.unity.surface.TouchOption.Create (16));
						this.errLine_ = 20470;
					}
					this.errLine_ = 20480;
				}
				this.errLine_ = 20490;
			} else if (this.type_ == 14) {
				// clerkIndex is the selected clerk's position in humans_, shown from 1 in the title.
				int clerkIndex = this.humans_.IndexOf (this.selHuman_);
				// The position suffix appears only when humans_ has more than one entry.
				string profileTitle = MyFormBase.LT ("店員情報");
				if (this.humans_.Size () > 1) {
					profileTitle = string.Concat (new object[]{ profileTitle, " ", clerkIndex + 1, "/", this.humans_.Size () });
				}
				this.apdat_.DrawWindow (g, 220, 180, 25, profileTitle);
				this.apdat_.DrawBox (g, 18, 78, 220, 199);
				if (this.humans_.Size () > 1) {
					//カーソル
					GameView.AddTouch (g, 1, TYPE_MAKER_RANKING - this.frame_ % 20 / 5, TYPE_CLOTH_ITEM, this.apdat_.resCom_.seb [4], 3, 16);
					GameView.AddTouch (g, 1, 193 + this.frame_ % 20 / 5, TYPE_CLOTH_ITEM, this.apdat_.resCom_.seb [4], 1, 18);
				}
			
				// Page 0 holds stats; each later page holds 10 talents. More than 10 talents gives
				// 3 pages, otherwise 2. The count is passed in the option of a type 12 touch
				// region along the window's right edge.
				int pageCount = (this.selHuman_.chara_.talents_.Size () > 10) ? 3 : 2;
				GameView.AddTouch (g, 12, 223, 77, 3, 123, 786432, bririlin.unity.surface.TouchOption.Create (new int[]{ pageCount, 1 }));
			
				Human human = this.selHuman_;
				data.Character character = human.chara_;
			
				// The clip limits the full figure to the band from y 25 to 77 so it stays in the
				// header. PopClip restores the previous clip before the name is drawn.
				g.ClipRect (0f, 25f, GameForm.VIEW_W, 52f, true);
				human.DrawWait (g, TYPE_NEW_CLOTH, 88, human.bodyLower_, human.bodyUpper_, human.head_, -1, 1, 1, 0);
				g.PopClip ();
			
				font = g.GetFont (null);
				font.SetSize (12, true);
				g.SetFont (font);
				g.SetColor (AppData.COLOR_TEXT_BLACK);
				g.DrawString (character.GetFullName (), 95f, 64f, 2);
			
				this.apdat_.SetFontSizeToSmall (g);
				this.apdat_.resCom_.seb [TYPE_TROPHY_LIST].DrawFrame (g, 164f, 65f, this.apdat_.resCom_.img, 0, -1);
				AppData.DrawNumImage (g, this.apdat_.resNum_, 1, 2147483647, (long)character.GetLevel (), 2147483647, 198, TYPE_CLOTH_LIST, 0, 4);
				// Page 0 shows the portrait, salary, assigned floor, talent count, four stat
				// gauges, the love hearts and a three-item action menu. Pages 1 and 2 list
				// talents.
				if (this.page_ == 0) {
					int portraitBackColor = Graphics.GetColorOfRGB (213, 175, 125);
					g.SetColor (portraitBackColor);
					g.FillRect (25f, 82f, 80f, 40f);
					g.ClipRect (26f, 83f, 78f, 37f, true);
					this.apdat_.resCom_.seb [TYPE_CLOTH_MENU].DrawFrame (g, 26f, 72f, this.apdat_.resCom_.img, 0, -1);
					g.PopClip ();
					this.selHuman_.DrawWait (g, TYPE_CLOTH_LIST, 117, human.bodyLower_, human.bodyUpper_, human.head_, -1, 1, 1, 0);
				
					font = g.GetFont (null);
					font.SetSize (12, true);
					g.SetFont (font);
					g.SetColor (AppData.COLOR_TEXT_BLUE);
					g.DrawString ("月給", 119f, 90f, 1);
					g.DrawString ("担当", 119f, 108f, 1);
					g.DrawString ("才能", 119f, 126f, 1);
					g.SetColor (AppData.COLOR_TEXT_BLACK);
					g.DrawString (MyFormBase.YEN ("円", (long)character.salary_), 205f, 90f, 4);
					// FLOOR_NAME is indexed by chargeFloor_ cast to int.
					g.DrawString (game.Map.FLOOR_NAME [(int)human.chargeFloor_], 205f, 108f, 4);
					g.DrawString (StringUtil.Replace (MyFormBase.LT ("<0>種"), JString.ValueOf (character.talents_.Size ())), 205f, 126f, 4);
				
					this.apdat_.SetFontSizeToSmall (g);
				
					int rowColor = Graphics.GetColorOfRGB (164, 181, 204);
					int labelEdgeColor = Graphics.GetColorOfRGB (234, 244, 255);
					int labelColor = Graphics.GetColorOfRGB (192, 221, 255);
					int valueEdgeColor = Graphics.GetColorOfRGB (212, 221, 234);
					int valueColor = Graphics.GetColorOfRGB (245, 245, 241);
				
					int gaugeColor = Graphics.GetColorOfRGB (104, 255, TYPE_CHANGE_JOB);
				
					// Each stat row is built in layers: a 94x18 row, a 42x16 label edge inset by
					// one pixel with a 40x14 label fill inside it, and a 50x16 value edge at x 65
					// with a 48x14 value fill at x 66. Rows step 18 pixels from y 123.
					g.SetColor (rowColor);
					g.FillRect (22f, 123f, 94f, 18f);
					g.FillRect (22f, 141f, 94f, 18f);
					g.FillRect (22f, 159f, 94f, 18f);
					g.FillRect (22f, 177f, 94f, 18f);
				
					g.SetColor (labelEdgeColor);
					g.FillRect (23f, 124f, 42f, 16f);
					g.FillRect (23f, 142f, 42f, 16f);
					g.FillRect (23f, 160f, 42f, 16f);
					g.FillRect (23f, 178f, 42f, 16f);
				
					g.SetColor (labelColor);
					g.FillRect (24f, 125f, 40f, 14f);
					g.FillRect (24f, 143f, 40f, 14f);
					g.FillRect (24f, 161f, 40f, 14f);
					g.FillRect (24f, 179f, 40f, 14f);
				
					g.SetColor (valueEdgeColor);
					g.FillRect (65f, 124f, 50f, 16f);
					g.FillRect (65f, 142f, 50f, 16f);
					g.FillRect (65f, 160f, 50f, 16f);
					g.FillRect (65f, 178f, 50f, 16f);
				
					g.SetColor (valueColor);
					g.FillRect (66f, 125f, 48f, 14f);
					g.FillRect (66f, 143f, 48f, 14f);
					g.FillRect (66f, 161f, 48f, 14f);
					g.FillRect (66f, 179f, 48f, 14f);
				
					g.SetColor (AppData.COLOR_TEXT_BLUE);
					if (Language.Japanese ()) {
						g.DrawString ("ｾﾝｽ", 31f, 126f, 1);
						g.DrawString ("ｶﾘｽﾏ", 31f, 144f, 1);
						g.DrawString ("補充", 31f, 162f, 1);
						g.DrawString ("速さ", 31f, 180f, 1);
					} else {
						g.DrawString2 (LF ("9, ,+1"), "ｾﾝｽ", 44f, 126f, 2);
						g.DrawString2 (LF ("9, ,+1"), "ｶﾘｽﾏ", 44f, 144f, 2);
						g.DrawString2 (LF ("9, ,+1"), "補充", 44f, 162f, 2);
						g.DrawString2 (LF ("9, ,+1"), "速さ", 44f, 180f, 2);
					}
				
					g.SetColor (gaugeColor);
				
					// Gauge widths come from GetRankGaugeClerkWidth with 400 and fill from the
					// left edge of each value cell. The numbers are drawn afterwards so they stay
					// readable on top.
					int rankGaugeClerkWidth = this.apdat_.GetRankGaugeClerkWidth (character.GetSense (), 400);
					g.FillRect (66f, 125f, (float)rankGaugeClerkWidth, 14f);
					rankGaugeClerkWidth = this.apdat_.GetRankGaugeClerkWidth (character.GetCharisma (), 400);
					g.FillRect (66f, 143f, (float)rankGaugeClerkWidth, 14f);
					rankGaugeClerkWidth = this.apdat_.GetRankGaugeClerkWidth (character.GetRepair (), 400);
					g.FillRect (66f, 161f, (float)rankGaugeClerkWidth, 14f);
					rankGaugeClerkWidth = this.apdat_.GetRankGaugeClerkWidth (character.GetSpeed (), 400);
					g.FillRect (66f, 179f, (float)rankGaugeClerkWidth, 14f);
				
					g.SetColor (AppData.COLOR_TEXT_BLACK);
					// Concatenating with string.Empty turns each int stat into its text form.
					g.DrawString (string.Empty + character.GetSense (), 91f, 126f, 2);
					g.DrawString (string.Empty + character.GetCharisma (), 91f, 144f, 2);
					g.DrawString (string.Empty + character.GetRepair (), 91f, 162f, 2);
					g.DrawString (string.Empty + character.GetSpeed (), 91f, 180f, 2);
				
					g.SetColor (AppData.COLOR_TEXT_BLUE);
					if (Language.Japanese ()) {
						g.DrawString ("店への愛情", 35f, 205f, 1);
					} else {
						g.DrawString ("店への愛情", 25f, 205f, 1);
					}
				
					// Ten heart slots are drawn: slots below love_ use frame 0 and the rest frame
					// 1. For example, love_ 3 shows 3 frame-0 hearts and 7 frame-1 hearts; love_
					// of 10 or more makes all ten frame 0.
					int heartCount = 10;
					int love = character.love_;
					int heartX = 102;
					// Outside Japanese the heart row starts 10 pixels further right to clear the
					// longer label.
					if (!Language.Japanese ()) {
						heartX = 112;
					}
					for (int k = 0; k < heartCount; k++) {
						if (k < love) {
							this.apdat_.resCom_.seb [16].DrawFrame (g, heartX + 10 * k, 207f, this.apdat_.resCom_.img, 0, -1);
						} else {
							this.apdat_.resCom_.seb [16].DrawFrame (g, heartX + 10 * k, 207f, this.apdat_.resCom_.img, 1, -1);
						}
					}
				
					g.SetColor (AppData.COLOR_SELECT_FILL);
					// select_ picks the menu row: y = 140 + 18*select_. For example, select_ 0
					// highlights y 140 behind the first item at 143. Items sit at 143, 161 and
					// 179, so select_ runs 0 to 2.
					int selectY = 140 + 18 * this.select_;
					g.FillRect (136f, selectY, 60f, 16f);
				
					font = g.GetFont (null);
					font.SetSize (12, true);
					g.SetFont (font);
					g.SetColor (AppData.COLOR_TEXT_BLACK);
					g.DrawString ("ﾚﾍﾞﾙｱｯﾌﾟ", 142f, 143f, 1);
					g.DrawString ("入れ替え", 142f, 161f, 1);
					g.DrawString ("解雇する", 142f, 179f, 1);
					this.apdat_.SetFontSizeToSmall (g);
					// The three touch ids run 131072, 131073 and 131074, one per menu item in the
					// same order as the text.
					GameView.AddTouch (g, 3, 120, 135, 90, TYPE_BUILD_RACK, 131072);
					GameView.AddTouch (g, 3, 120, 152, 90, TYPE_BUILD_RACK, 131073);
					GameView.AddTouch (g, 3, 120, 171, 90, TYPE_BUILD_RACK, 131074);
				} else {
					g.SetColor (AppData.COLOR_TEXT_BLUE);
					font = g.GetFont (null);
					font.SetSize (12, true);
					g.SetFont (font);
					g.DrawString ("習得した才能", 120f, 84f, 2);
				
					this.apdat_.SetFontSizeToSmall (g);
				
					int talentFillColor = Graphics.GetColorOfRGB (235, 240, 246);
					int talentFrameColor = Graphics.GetColorOfRGB (238, 224, 239);
					int rows = 5;
					int columns = 2;
					int cellWidth = 96;
					int cellHeight = 16;
					// Page 1 starts at talent 0 and page 2 at talent 10, with 5 rows of 2 per
					// page. Once talents run out, break ends only the inner loop; the outer loop
					// keeps stepping cellY but draws nothing.
					int talentIndex = (this.page_ - 1) * 10;
					int cellY = 100;
					// Each talent cell is 96x16 and outlined one pixel inside its fill. The next
					// column starts at +97 and the next row at +18, leaving small gaps.
					for (int l = 0; l < rows; l++) {
						int cellX = 22;
						for (int m = 0; m < columns; m++) {
							if (talentIndex >= character.talents_.Size ()) {
								break;
							}
						
							Talent talent = (Talent)character.talents_.ElementAt (talentIndex);
							data.TalentData talentData_ = talent.talentData_;
							int lv_ = talent.lv_;
							g.SetColor (talentFillColor);
							g.FillRect (cellX, cellY, cellWidth, cellHeight);
							g.SetColor (talentFrameColor);
							g.DrawRect (cellX, cellY, cellWidth - 1, cellHeight - 1);
							g.SetColor (AppData.COLOR_TEXT_BLACK);
							g.DrawString (talentData_.name_, cellX + 2, cellY + 2, 1);
							// A level above the number of lvUpPoints_ entries shows a sprite
							// instead of digits. For example, with 3 entries, lv_ 4 gets the
							// sprite and lv_ 3 gets the number 3.
							if (lv_ > talentData_.lvUpPoints_.Length) {
								this.apdat_.resCom_.seb [TYPE_REINFORCEMENT_RACK].DrawFrame (g, cellX + TYPE_COMBINATION, cellY + 4, this.apdat_.resCom_.img, 0, -1);
							} else {
								AppData.DrawNumImage (g, this.apdat_.resNum_, 8, 2147483647, lv_, 2147483647, cellX + 80, cellY + 3, 0, 1);
							}
							cellX += 97;
							talentIndex++;
						}
						cellY += 18;
					}
				}
			} else if (this.type_ == 15) {
				string hireTitle = MyFormBase.LT ("店員の雇用");
				// Here select_ indexes humans_ directly and is shown from 1. For example, select_
				// 0 of 4 gives " 1/4".
				if (this.humans_.Size () > 1) {
					hireTitle = string.Concat (new object[]{ hireTitle, " ", this.select_ + 1, "/", this.humans_.Size () });
				}
				this.apdat_.DrawWindow (g, 220, 180, 25, hireTitle);
				this.apdat_.DrawBox (g, 18, 78, 220, 199);
				if (this.humans_.Size () > 1) {

					//カーソル
					GameView.AddTouch (g, 1, TYPE_MAKER_RANKING - this.frame_ % 20 / 5, TYPE_CLOTH_ITEM, this.apdat_.resCom_.seb [4], 3, 16);
					GameView.AddTouch (g, 1, 193 + this.frame_ % 20 / 5, TYPE_CLOTH_ITEM, this.apdat_.resCom_.seb [4], 1, 18);
				}
			
				Human applicant = (Human)this.humans_.ElementAt (this.select_);
				data.Character character = applicant.chara_;
				// A new_ character gets a sprite whose frame alternates every 8 ticks of frame2_,
				// because frame2_/8 % 2 toggles between 0 and 1.
				if (character.new_) {
					this.apdat_.resCom_.seb [120].DrawFrame (g, 17f, 63f, this.apdat_.resCom_.img, this.frame2_ / 8 % 2, -1);
				}
				g.SetColor (AppData.COLOR_TEXT_BLACK);
				g.DrawString2 (LF ("11, ,"), StringUtil.Replace (MyFormBase.LT ("<0>さん"), character.GetFullName ()), 95f, 64f, 2);
				this.apdat_.resCom_.seb [TYPE_TROPHY_LIST].DrawFrame (g, 164f, 65f, this.apdat_.resCom_.img, 0, -1);

				AppData.DrawNumImage (g, this.apdat_.resNum_, 1, 2147483647, (long)character.GetLevel (), 2147483647, 198, TYPE_CLOTH_LIST, 0, 4);
				int portraitBackColor = Graphics.GetColorOfRGB (213, 175, 125);
				g.SetColor (portraitBackColor);
				g.FillRect (23f, 82f, 50f, 50f);
				this.apdat_.resCom_.seb [TYPE_CLOTH_MENU].DrawFrame (g, 23f, 82f, this.apdat_.resCom_.img, 1, -1);
				applicant.DrawWait (g, TYPE_CLERK_LIST_ITEM, 127, applicant.bodyLower_, applicant.bodyUpper_, applicant.head_, -1, 1, 0, 0);
				// The balloon shows only while frame_ is below TYPE_CLOTH_INFO and
				// employmentFukidashi_ is not negative. It bobs one pixel as frame_/8 % 2 toggles.
				if (this.frame_ < TYPE_CLOTH_INFO && applicant.chara_.employmentFukidashi_ >= 0) {
					this.apdat_.resCom_.seb [TYPE_RANKING_LIST].DrawFrame (g, 48f, 102 - this.frame_ / 8 % 2, this.apdat_.resCom_.img, applicant.chara_.employmentFukidashi_, -1);
				}
				this.apdat_.DrawFukidashiBase (g, TYPE_ITEM_MAKE, 84, 141, TYPE_SALARY_UP, 3);
				// commentExplain_ is laid out inside a 120x44 area over the balloon base drawn
				// just before it.
				TextLayout.Draw (g, character.commentExplain_, 84f, 93f, 120f, 44f, AppData.COLOR_TEXT_BLACK, 4, 17);
				int rowColor = Graphics.GetColorOfRGB (164, 181, 204);
				int labelEdgeColor = Graphics.GetColorOfRGB (234, 244, 255);
				int labelColor = Graphics.GetColorOfRGB (192, 221, 255);
				int valueEdgeColor = Graphics.GetColorOfRGB (212, 221, 234);
				int valueColor = Graphics.GetColorOfRGB (245, 245, 241);
			
				int gaugeColor = Graphics.GetColorOfRGB (104, 255, TYPE_CHANGE_JOB);
			
				// The 2x2 grid puts charisma and repair in the left column and sense and speed in
				// the right column. Each gauge and value below is drawn at its own stat's cell,
				// even though the code does not follow the label order.
				g.SetColor (rowColor);
				g.FillRect (24f, 137f, 94f, 18f);
				g.FillRect (24f, 155f, 94f, 18f);
				g.FillRect (119f, 137f, 94f, 18f);
				g.FillRect (119f, 155f, 94f, 18f);
			
				g.SetColor (labelEdgeColor);
				g.FillRect (25f, 138f, 42f, 16f);
				g.FillRect (25f, 156f, 42f, 16f);
				g.FillRect (120f, 138f, 42f, 16f);
				g.FillRect (120f, 156f, 42f, 16f);
			
				g.SetColor (labelColor);
				g.FillRect (26f, 139f, 40f, 14f);
				g.FillRect (26f, 157f, 40f, 14f);
				g.FillRect (121f, 139f, 40f, 14f);
				g.FillRect (121f, 157f, 40f, 14f);
			
				g.SetColor (valueEdgeColor);
				g.FillRect (67f, 138f, 50f, 16f);
				g.FillRect (67f, 156f, 50f, 16f);
				g.FillRect (162f, 138f, 50f, 16f);
				g.FillRect (162f, 156f, 50f, 16f);
			
				g.SetColor (valueColor);
				g.FillRect (68f, 139f, 48f, 14f);
				g.FillRect (68f, 157f, 48f, 14f);
				g.FillRect (163f, 139f, 48f, 14f);
				g.FillRect (163f, 157f, 48f, 14f);
			
				g.SetColor (AppData.COLOR_TEXT_BLUE);
				if (Language.Japanese ()) {
					g.DrawString ("ｶﾘｽﾏ", 33f, 140f, 1);
					g.DrawString ("補充", 33f, 158f, 1);
					g.DrawString ("ｾﾝｽ", 129f, 140f, 1);
					g.DrawString ("速さ", 129f, 158f, 1);
				} else {
					g.DrawString2 (LF ("9, , +1"), "ｶﾘｽﾏ", 26f, 140f, 1);
					g.DrawString2 (LF ("9, , +1"), "補充", 28f, 158f, 1);
					g.DrawString2 (LF ("9, , +1"), "ｾﾝｽ", 129f, 140f, 1);
					g.DrawString2 (LF ("9, , +1"), "速さ", 128f, 158f, 1);
				}
				g.SetColor (gaugeColor);
				int rankGaugeClerkWidth = this.apdat_.GetRankGaugeClerkWidth (character.GetSense (), 400);
				g.FillRect (163f, 139f, (float)rankGaugeClerkWidth, 14f);
				rankGaugeClerkWidth = this.apdat_.GetRankGaugeClerkWidth (character.GetCharisma (), 400);
				g.FillRect (68f, 139f, (float)rankGaugeClerkWidth, 14f);
				rankGaugeClerkWidth = this.apdat_.GetRankGaugeClerkWidth (character.GetRepair (), 400);
				g.FillRect (68f, 157f, (float)rankGaugeClerkWidth, 14f);
				rankGaugeClerkWidth = this.apdat_.GetRankGaugeClerkWidth (character.GetSpeed (), 400);
				g.FillRect (163f, 157f, (float)rankGaugeClerkWidth, 14f);
			
				g.SetColor (AppData.COLOR_TEXT_BLACK);
				g.DrawString (string.Empty + character.GetSense (), 189f, 140f, 2);
				g.DrawString (string.Empty + character.GetCharisma (), 93f, 140f, 2);
				g.DrawString (string.Empty + character.GetRepair (), 93f, 158f, 2);
				g.DrawString (string.Empty + character.GetSpeed (), 189f, 158f, 2);
			
				g.SetColor (AppData.COLOR_TEXT_BLACK);
				g.DrawString2 (LF ("12, ,"), "月給", 79f, 179f, 1);
				g.DrawString2 (LF ("12, ,"), MyFormBase.YEN ("円", (long)character.salary_), 166f, 179f, 4);
			
				// This screen has only one action, so its highlight is always drawn. It is paired
				// with the type 2 touch region at the end of the branch.
				g.SetColor (AppData.COLOR_SELECT_FILL);
				g.FillRect (90f, 202f, 60f, 16f);
			
				g.SetColor (AppData.COLOR_TEXT_BLACK);
				g.DrawString2 (LF ("12, ,"), "雇用する", 120f, 205f, 2);
			
				GameView.AddTouch (g, 2, TYPE_LEARN_TALENT, 190, 100, TYPE_BUILD_CONFIRM, 0);
			} else if (this.type_ == 16) {
				this.apdat_.DrawWindow (g, 220, 180, 25, "店員の解雇");
				this.apdat_.DrawBox (g, 18, 78, 220, 199);
			
				Human clerk = this.selHuman_;
				data.Character character = clerk.chara_;
				g.SetColor (AppData.COLOR_TEXT_BLACK);
				// The dismissal screen shows selHuman_, not an entry picked by select_. select_ is
				// used only for the two buttons.
				g.DrawString (StringUtil.Replace (MyFormBase.LT ("<0>さん"), character.GetFullName ()), 95f, 64f, 2);
			
				this.apdat_.resCom_.seb [TYPE_TROPHY_LIST].DrawFrame (g, 164f, 65f, this.apdat_.resCom_.img, 0, -1);

				AppData.DrawNumImage (g, this.apdat_.resNum_, 1, 2147483647, (long)character.GetLevel (), 2147483647, 198, TYPE_CLOTH_LIST, 0, 4);
				int portraitBackColor = Graphics.GetColorOfRGB (213, 175, 125);
				g.SetColor (portraitBackColor);
				g.FillRect (23f, 82f, 50f, 50f);
				this.apdat_.resCom_.seb [TYPE_CLOTH_MENU].DrawFrame (g, 23f, 82f, this.apdat_.resCom_.img, 1, -1);
			
				clerk.DrawWait (g, TYPE_CLERK_LIST_ITEM, 127, clerk.bodyLower_, clerk.bodyUpper_, clerk.head_, -1, 1, 1, 0);
			
				this.apdat_.DrawFukidashiBase (g, TYPE_ITEM_MAKE, 84, 141, TYPE_SALARY_UP, 3);
				// commentDismissal_ is drawn in gray; the hiring screen draws its comment text in
				// black.
				TextLayout.Draw (g, character.commentDismissal_, 84f, 84f, 120f, 44f, AppData.COLOR_TEXT_GRAY, 4, TYPE_NEW_CLOTH);
			
				g.SetColor (AppData.COLOR_TEXT_BLACK);
				g.DrawString (StringUtil.Replace (MyFormBase.LT ("<0>さんを解雇しますか？"), character.GetFullName ()), 120f, 159f, 2);
				// SetClip limits drawing to a 16x21 area, so only the part of sprite 3 inside it
				// shows. ClearClip removes clipping entirely rather than popping a saved clip.
				g.SetClip (194f, 174f, 16f, 21f);
				this.apdat_.resCom_.seb [3].DrawFrame (g, 192f, 204f, this.apdat_.resCom_.img, 0, 0);
				g.ClearClip ();
			
				g.SetColor (AppData.COLOR_SELECT_FILL);
				// select_ 0 highlights the left button and any other value the right one. The
				// touch ids 131072 and 131073 below follow the same left-right order.
				if (this.select_ == 0) {
					g.FillRect (64f, 202f, 51f, 16f);
				} else {
					g.FillRect (124f, 202f, 51f, 16f);
				}
			
				g.SetColor (AppData.COLOR_TEXT_BLACK);
				if (Language.Japanese ()) {
					g.DrawString ("解雇", 77f, 205f, 1);
					g.DrawString ("もどる", 131f, 205f, 1);
				} else {
					g.DrawString ("解雇", 70f, 205f, 1);
					g.DrawString ("もどる", 138f, 205f, 1);
				}
			
				GameView.AddTouch (g, 3, TYPE_BUILD_CONFIRM, 180, 80, TYPE_TALENT_LITT_ITEM, 131072);
				GameView.AddTouch (g, 3, 120, 180, 80, TYPE_TALENT_LITT_ITEM, 131073);
			
			} else if (this.type_ == 13 || this.type_ == TYPE_CLERK_LIST_ITEM || this.type_ == TYPE_CLERK_CHANGE) {
				// floorCount and enabledFloors both count map_ entries with enable_ set and always
				// agree. One feeds the title and the other decides whether page arrows are drawn.
				int floorCount = 0;

				for (int n = 0; n < this.apdat_.map_.Length; n++) {
					if (this.apdat_.map_ [n].enable_) {
						floorCount++;
					}
				}
			
				string listTitle;
				// The "/count" suffix is added only when more than one floor is enabled. For
				// example, floor_ 1 with 3 enabled floors appends that floor's name followed by
				// "/3".
				if (floorCount <= 1) {
					listTitle = MyFormBase.LT ("店員一覧 ") + game.Map.FLOOR_NAME [this.floor_];
				} else {
					listTitle = MyFormBase.LT ("店員一覧 ") + game.Map.FLOOR_NAME [this.floor_] + "/" + floorCount;
				}
				this.apdat_.DrawWindow (g, 220, 180, 25, listTitle);
				this.apdat_.DrawBox (g, 18, 78, 220, 199);
			
				// The floor's floorType_ selects its FloorData, whose clerkLength_ is the number
				// of rows (seats) drawn for this floor.
				int floorType = this.apdat_.map_ [this.floor_].floorType_;
				data.FloorData floorData = this.apdat_.floorData_ [floorType];
			
				int enabledFloors = 0;

				for (int floor = 0; floor < this.apdat_.map_.Length; floor++) {
					if (this.apdat_.map_ [floor].enable_) {
						enabledFloors++;
					}
				}
				if (enabledFloors > 1) {

					//カーソル
					GameView.AddTouch (g, 1, TYPE_MAKER_RANKING - this.frame_ % 20 / 5, TYPE_CLOTH_ITEM, this.apdat_.resCom_.seb [4], 3, 16);
					GameView.AddTouch (g, 1, 193 + this.frame_ % 20 / 5, TYPE_CLOTH_ITEM, this.apdat_.resCom_.seb [4], 1, 18);
				}
			
				// Floor 0 draws the fixed value 1 with different number-image arguments. Other
				// floors draw floor_ itself.
				if (this.floor_ == 0) {
					AppData.DrawNumImage (g, this.apdat_.resNum_, 23, 20, 1L, 21, TYPE_COORDINATE, TYPE_NEW_CONTRACT, 0, 4);
				} else {
					AppData.DrawNumImage (g, this.apdat_.resNum_, 23, 2147483647, this.floor_, 21, TYPE_REQUEST_DETAIL, TYPE_NEW_CONTRACT, 0, 4);
				}
			
				// Rows start at listTop 82 and step 19 pixels. The highlight, the clerk rows, the
				// touch regions and the empty seats all use listTop + 19*index.
				int listTop = 82;
				// Page 0 shows name, level and salary; page 1 shows four stats; page 2 shows love
				// hearts. Every page shares the same highlight, row loop and touch ids.
				if (this.page_ == 0) {
					font = g.GetFont (null);
					font.SetSize (12, true);
					g.SetFont (font);
					g.SetColor (AppData.COLOR_TEXT_BLACK);
					g.DrawString ("名前", 68f, 64f, 1);
					g.DrawString ("Lv", 134f, 64f, 1);
					g.DrawString ("月給", 171f, 64f, 1);
				
					this.apdat_.SetFontSizeToSmall (g);
				
					// TYPE_CLERK_LIST_ITEM and TYPE_CLERK_CHANGE show a prompt in the footer. The
					// plain list instead shows the clerk count and the salary total for the floor.
					if (this.type_ == TYPE_CLERK_LIST_ITEM) {
						g.SetColor (AppData.COLOR_TEXT_RED);
						g.DrawString ("店員を選択してください", 120f, 205f, 2);
					} else if (this.type_ == TYPE_CLERK_CHANGE) {
						g.SetColor (AppData.COLOR_TEXT_RED);
						font = g.GetFont (null);
						font.SetSize (12, true);
						g.SetFont (font);
						g.DrawString ("入れ替え先を選択してください", 120f, 205f, 2);
						this.apdat_.SetFontSizeToSmall (g);
					} else {
						if (!Language.Japanese ()) {
							font = g.GetFont (null);
							font.SetSize (11, true);
							g.SetFont (font);
						}
						g.SetColor (AppData.COLOR_TEXT_BLUE);
						g.DrawString ("現在", 28f, 205f, 1);
						g.SetColor (AppData.COLOR_TEXT_BLACK);
						g.DrawString (StringUtil.Replace (MyFormBase.LT ("<0>名"), JString.ValueOf (this.clerks_ [(int)this.floor_].Size ())), 80f, 205f, 4);
						g.SetColor (AppData.COLOR_TEXT_BLUE);
						g.DrawString ("計", 136f, 205f, 1);
						g.SetColor (AppData.COLOR_TEXT_BLACK);
					
						// Adds up salary_ for every clerk on the current floor into an int, which
						// is then shown as a yen amount.
						int salaryTotal = 0;
						for (int clerkIndex = 0; clerkIndex < this.clerks_ [this.floor_].Size (); clerkIndex++) {
							Human clerk = (Human)this.clerks_ [this.floor_].ElementAt (clerkIndex);
							data.Character character = clerk.chara_;
							salaryTotal += character.salary_;
						}
						g.DrawString (MyFormBase.YEN ("円", salaryTotal), 212f, 205f, 4);
					
						this.apdat_.SetFontSizeToSmall (g);
					}
				
					// The highlight and the sprite 6 pointer follow select_, which may land on an
					// empty seat row drawn after the page branches.
					g.SetColor (AppData.COLOR_SELECT_FILL);
					g.FillRect (40f, listTop + 19 * this.select_, 171f, 16f);
				
					this.apdat_.resCom_.seb [6].Draw (g, 220f, listTop + 19 * this.select_ + 11, this.apdat_.resCom_.img, -1);
				
					// The loop stops at whichever is smaller: the floor's seat count or the number
					// of clerks on the floor.
					for (int row = 0; row < floorData.clerkLength_; row++) {
						if (row >= this.clerks_ [this.floor_].Size ()) {
							break;
						}
					
						Human clerk = (Human)this.clerks_ [this.floor_].ElementAt (row);
						// In TYPE_CLERK_CHANGE the clerk already chosen (selHuman_) blinks. It is
						// skipped, touch region included, whenever frame_/8 % 2 is 0, so it is
						// hidden 8 frames and shown 8.
						if (this.type_ == TYPE_CLERK_CHANGE && clerk == this.selHuman_ && this.frame_ / 8 % 2 == 0) {
						} else {
							data.Character character = clerk.chara_;
							g.SetColor (AppData.COLOR_TEXT_BLACK);
							// The clip runs from y 25 with height listTop + 19*row - 10. For row 0
							// that ends at y 97, while the figure's feet are placed at 108, so the
							// lowest part of the figure is cut off inside its row.
							g.ClipRect (0f, 25f, GameForm.VIEW_W, listTop + 19 * row - 10, true);
							clerk.DrawWait (g, TYPE_BUILD_RACK, listTop + 19 * row + 26, clerk.bodyLower_, clerk.bodyUpper_, clerk.head_, -1, 1, 1, 0);
							g.PopClip ();
						
							g.DrawString (character.GetFullName (), 44f, listTop + 19 * row + 2, 1);
							AppData.DrawNumImage (g, this.apdat_.resNum_, 8, 2147483647, character.GetLevel (), 2147483647, 147, listTop + 19 * row + 3, 0, 4);
							g.DrawString (MyFormBase.YEN ("円", character.salary_), 210f, listTop + 19 * row + 2, 4);
						
							// Row touch ids are 131072 ORed with the row index, so they identify a
							// seat position rather than a clerk.
							GameView.AddTouch (g, 11, 18, listTop + 19 * row, 202, 16, 131072 | row, bririlin.unity.surface.TouchOption.Create (16));
						}
					}
				} else if (this.page_ == 1) {
					g.SetColor (AppData.COLOR_TEXT_BLACK);
					if (Language.Japanese ()) {
						g.DrawString ("名前", 50f, 64f, 1);
						g.DrawString ("ｶﾘｽﾏ ", 92f, 64f, 1);
						g.DrawString ("ｾﾝｽ ", 121f, 64f, 1);
						g.DrawString ("速さ ", 152f, 64f, 1);
						g.DrawString ("補充 ", 182f, 64f, 1);
					} else {
						g.DrawString2 (LF ("9, , +1"), "名前", 45f, 64f, 1);
						g.DrawString2 (LF ("9, , +1"), "ｶﾘｽﾏ ", 79f, 64f, 1);
						g.DrawString2 (LF ("9, , +1"), "ｾﾝｽ ", 123f, 64f, 1);
						g.DrawString2 (LF ("9, , +1"), "速さ ", 151f, 64f, 1);
						g.DrawString2 (LF ("9, , +1"), "補充 ", 181f, 64f, 1);
					}
					if (this.type_ == TYPE_CLERK_LIST_ITEM) {
						g.SetColor (AppData.COLOR_TEXT_RED);
						g.DrawString ("店員を選択してください", 120f, 205f, 2);
					} else if (this.type_ == TYPE_CLERK_CHANGE) {
						g.SetColor (AppData.COLOR_TEXT_RED);
						font = g.GetFont (null);
						font.SetSize (12, true);
						g.SetFont (font);
						g.DrawString ("入れ替え先を選択してください", 120f, 205f, 2);
						this.apdat_.SetFontSizeToSmall (g);
					} else {
						g.DrawString ("決定ｷｰで店員情報をみます", 120f, 205f, 2);
					}
				
					g.SetColor (AppData.COLOR_SELECT_FILL);
					g.FillRect (40f, listTop + 19 * this.select_, 171f, 16f);
				
					this.apdat_.resCom_.seb [6].Draw (g, 220f, listTop + 19 * this.select_ + 11, this.apdat_.resCom_.img, -1);
				
					for (int row = 0; row < floorData.clerkLength_; row++) {
						if (row >= this.clerks_ [this.floor_].Size ()) {
							break;
						}
					
						Human clerk = (Human)this.clerks_ [this.floor_].ElementAt (row);
						if (this.type_ == TYPE_CLERK_CHANGE && clerk == this.selHuman_ && this.frame_ / 8 % 2 == 0) {
						} else {
							data.Character character = clerk.chara_;
							g.SetColor (AppData.COLOR_TEXT_BLACK);
							g.ClipRect (0f, 25f, GameForm.VIEW_W, listTop + 19 * row - 10, true);
							clerk.DrawWait (g, TYPE_BUILD_RACK, listTop + 19 * row + 26, clerk.bodyLower_, clerk.bodyUpper_, clerk.head_, -1, 1, 1, 0);
							g.PopClip ();
						
							// Only lastName_ fits here. The four numbers at x 116, 146, 176 and
							// 206 follow the header order: charisma, sense, speed, repair.
							g.DrawString (character.lastName_, 44f, listTop + 19 * row + 2, 1);
							AppData.DrawNumImage (g, this.apdat_.resNum_, 8, 2147483647, character.GetCharisma (), 2147483647, 116, listTop + 19 * row + 3, 0, 4);
							AppData.DrawNumImage (g, this.apdat_.resNum_, 8, 2147483647, character.GetSense (), 2147483647, 146, listTop + 19 * row + 3, 0, 4);
							AppData.DrawNumImage (g, this.apdat_.resNum_, 8, 2147483647, character.GetSpeed (), 2147483647, 176, listTop + 19 * row + 3, 0, 4);
							AppData.DrawNumImage (g, this.apdat_.resNum_, 8, 2147483647, character.GetRepair (), 2147483647, 206, listTop + 19 * row + 3, 0, 4);
						
							GameView.AddTouch (g, 11, 18, listTop + 19 * row, 202, 16, 131072 | row, bririlin.unity.surface.TouchOption.Create (16));
						}
					}
				} else if (this.page_ == 2) {
					g.SetColor (AppData.COLOR_TEXT_BLACK);
					g.DrawString ("名前", 50f, 64f, 1);
					g.DrawString ("店への愛情", 116f, 64f, 1);
				
					if (this.type_ == TYPE_CLERK_LIST_ITEM) {
						g.SetColor (AppData.COLOR_TEXT_RED);
						g.DrawString ("店員を選択してください", 120f, 205f, 2);
					} else if (this.type_ == TYPE_CLERK_CHANGE) {
						g.SetColor (AppData.COLOR_TEXT_RED);
						font = g.GetFont (null);
						font.SetSize (12, true);
						g.SetFont (font);
						g.DrawString ("入れ替え先を選択してください", 120f, 205f, 2);
						this.apdat_.SetFontSizeToSmall (g);
					} else {
						g.DrawString ("決定ｷｰで店員情報をみます", 120f, 205f, 2);
					}
				
					g.SetColor (AppData.COLOR_SELECT_FILL);
					g.FillRect (40f, listTop + 19 * this.select_, 171f, 16f);
				
					this.apdat_.resCom_.seb [6].Draw (g, 220f, listTop + 19 * this.select_ + 11, this.apdat_.resCom_.img, -1);
				
					for (int row = 0; row < floorData.clerkLength_; row++) {
						if (row >= this.clerks_ [this.floor_].Size ()) {
							break;
						}
					
						Human clerk = (Human)this.clerks_ [this.floor_].ElementAt (row);
						if (this.type_ == TYPE_CLERK_CHANGE && clerk == this.selHuman_ && this.frame_ / 8 % 2 == 0) {
						} else {
							data.Character character = clerk.chara_;
							g.SetColor (AppData.COLOR_TEXT_BLACK);
							g.ClipRect (0f, 25f, GameForm.VIEW_W, listTop + 19 * row - 10, true);
							clerk.DrawWait (g, TYPE_BUILD_RACK, listTop + 19 * row + 26, clerk.bodyLower_, clerk.bodyUpper_, clerk.head_, -1, 1, 1, 0);
							g.PopClip ();
						
							g.DrawString (character.lastName_, 44f, listTop + 19 * row + 2, 1);
						
							// Same ten-slot heart scheme as the profile page, starting at x 101
							// inside each row.
							int heartCount = 10;
							int love = character.love_;
							for (int heart = 0; heart < heartCount; heart++) {
								if (heart < love) {
									this.apdat_.resCom_.seb [16].DrawFrame (g, 101 + 10 * heart, listTop + 19 * row + 4, this.apdat_.resCom_.img, 0, -1);
								} else {
									this.apdat_.resCom_.seb [16].DrawFrame (g, 101 + 10 * heart, listTop + 19 * row + 4, this.apdat_.resCom_.img, 1, -1);
								}
							}
						
							GameView.AddTouch (g, 11, 18, listTop + 19 * row, 202, 16, 131072 | row, bririlin.unity.surface.TouchOption.Create (16));
						}
					}
				}
			
				int emptySeatColor = Graphics.GetColorOfRGB (228, 228, 228);
				g.SetColor (AppData.COLOR_TEXT_GRAY);
				// Seats from the current clerk count up to clerkLength_ are drawn as empty. The
				// loop does not run when the floor has as many clerks as seats or more. Their
				// touch ids continue the row sequence, so an empty seat can be selected.
				for (int seat = this.clerks_ [this.floor_].Size (); seat < floorData.clerkLength_; seat++) {
					// The selected empty seat is not filled gray, so the select-fill highlight
					// drawn earlier stays visible.
					if (this.select_ != seat) {
						g.SetColor (emptySeatColor);
						g.FillRect (40f, listTop + 19 * seat, 171f, 16f);
					}
					this.apdat_.resCom_.seb [14].DrawFrame (g, 23f, listTop + 19 * seat + 1, this.apdat_.resCom_.img, 0, -1);
					g.SetColor (AppData.COLOR_TEXT_GRAY);
					g.DrawString ("空席", 127f, listTop + 19 * seat + 2, 2);
				
					GameView.AddTouch (g, 11, 18, listTop + 19 * seat, 202, 16, 131072 | seat, bririlin.unity.surface.TouchOption.Create (16));
				}
			} else {
				// Any type_ not handled above goes to Draw3.
				this.Draw3 (g);
			}
		}
	}
}
