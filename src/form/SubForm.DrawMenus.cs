/*
 * Draws one frame of a sub-form and registers its touch regions, choosing the layout from the
 * numeric `type_`. Drawing stops early while the form is waiting, or when this non-menu form is
 * not on top and the top form is neither a menu nor a sub-form of the same type. Each branch calls
 * `GameView.AddTouch` right after it draws the matching element, so hit areas come from the same
 * coordinates as the graphics. Message dialogs, the settings screen, the manual pages and the
 * build list keep their own layout rules. The build list also advances `frame_` here to animate
 * its opening. Any type not listed falls through to `Draw2`.
 */
using game;
using bririlin.unity.form;
using bririlin.unity.surface;
using bririlin.unity.ui;
using bririlin.unity.util;
using main;
using System;
using surface;
namespace form {
    public partial class SubForm : MyFormBase {

        // 描画。
        private void _draw(Graphics g) {
            // Both markers are written before the early returns, so they are set on every call,
            // even when nothing is drawn.
            errFunc_ = 20000;
            errLine_ = 20000;

            // ←入力待ちのとき、分岐をスキップする。
            if (untilActiveHide_ || wait_ > 0)
            {
                return;
            }
            // ←メニューでなくて、現在操作中フォームでない場合、現在の操作中フォームの
            // 形態がメニューかそうでないか問い合わせ、違った場合はスキップする。
            if (!IsMenu() && !apdat_.IsTopForm(this))
            {
                FormBase fb = formMan_.GetTopForm();
                if (fb.GetId() != 4)
                {
                    return;
                }
                SubForm form = (SubForm)fb;
                if (!form.IsMenu()
                        && form.type_ != this.type_)
                {
                    return;
                }
            }

            // Every branch that changes the size fetches the font again, because later calls such
            // as `SetFontSizeToSmall` reset the graphics font between uses.
            Font font = g.GetFont(null);
            // Message dialog layout: a window and text box, the wrapped `text_`, then a centred
            // row of choice buttons taken from `selectButtons_`.
            if (type_ == 1 || type_ == 7 || type_ == 2)
            {
                apdat_.DrawWindow(g, 210, 110, 25, "メッセージ");
                apdat_.DrawBox(g, 26, 102, 213, 160);


                font = g.GetFont(null);
                font.SetSize(12, true);
                g.SetFont(font);
                // Japanese text uses the overload without the leading null argument. Other
                // languages pass a different final spacing argument. When the text contains a
                // newline it starts 3 px higher (114 instead of 117) with a 36 px box instead of
                // 32, so two lines fit.
                if (Language.Japanese())
                {
                    TextLayout.Draw(g, text_, 26.0f, 117.0f, 187, 32,
                        Graphics.GetColorOfRGB(6, 6, 6), 6, SubForm.TYPE_REQUEST_DETAIL);
                }
                else
                {
                    if (text_.IndexOf('\n') != -1)
                    {
                        TextLayout.Draw(null, g, text_, 26.0f, 114.0f, 187, 36,
                            Graphics.GetColorOfRGB(6, 6, 6), 3, SubForm.TYPE_REQUEST_DETAIL);
                    }
                    else
                    {
                        TextLayout.Draw(null, g, text_, 26.0f, 117.0f, 187, 32,
                            Graphics.GetColorOfRGB(6, 6, 6), 3, SubForm.TYPE_REQUEST_DETAIL);
                    }
                }


                apdat_.SetFontSizeToSmall(g);

                // The choice buttons are hidden only for type 7 while `saveState_` is not 2. Types
                // 1 and 2 always show them.
                if (!(type_ == 7 && (saveState_ != 2)))
                {
                    // All buttons share one width: the widest label plus 10, then plus 2 after the
                    // loop. A label whose measurement throws is logged and skipped, so the others
                    // still lay out. With no buttons the width stays at 2 and nothing is drawn.
                    float maxWidth = 0.0f;
                    for (int i = 0; i < selectButtons_.Length; i++)
                    {
                        try
                        {
                            // `font` here is the object set to size 12 above, the same size the
                            // labels are drawn at below, so the measured widths match the drawn
                            // text.
                            float w = font.StringWidthF(selectButtons_[i]) + 10;
                            if (maxWidth < w)
                            {
                                maxWidth = w;
                            }
                        }
                        catch (System.Exception ex)
                        {
                            Log.Info(ex);
                            if (bririlin.common.cfg.Config.PRINT)
                            {
                                Log.Info("おかしいぞー", null);
                            }

                        }
                    }
                    maxWidth += 2;
                    int size = SubForm.TYPE_CLOTH_LIST;
                    for (int i = 0; i < selectButtons_.Length; i++)
                    {
                        // Buttons are centred on x = 120 and spaced `size` apart. With 3 buttons
                        // the centres are 120 - size, 120 and 120 + size. With 2 buttons they are
                        // 120 - size/2 and 120 + size/2, using integer division.
                        int x = 120 - (selectButtons_.Length - 1) * size / 2 + i * size;
                        if (i == select_)
                        {
                            // The highlight is two overlapping fills. The second extends 4 px
                            // further left and right and 1 px further up and down than the first,
                            // which gives the highlight stepped corners.
                            g.SetColor(main.AppData.COLOR_SELECT_FILL);
                            g.FillRect(x - (maxWidth / 2) - 5, 166.0f, maxWidth + 10, 17 - 3);
                            g.FillRect(x - (maxWidth / 2) - 5 - 4, 165 + 0.0f, maxWidth + 10 + 8, 16);
                        }

                        // The font is set back to 12 each iteration because `SetFontSizeToSmall`
                        // at the end of the loop body shrinks it again.
                        font = g.GetFont(null);
                        font.SetSize(12, true);
                        g.SetFont(font);
                        g.SetColor(Graphics.GetColorOfRGB(7, 7, 7));
                        g.DrawString(selectButtons_[i], x, 167, 2);
                        apdat_.SetFontSizeToSmall(g);

                        // A single button registers only the bare `AddTouch(2)` with no rectangle.
                        // With several buttons, each gets its own rectangle whose value ORs the
                        // button index into 131072, so every button's value is distinct.
                        if (selectButtons_.Length == 1)
                        {
                            GameView.AddTouch(2);
                        }
                        else
                        {
                            GameView.AddTouch(g, 2,
                            (int)(x - (maxWidth / 2) - 5), 156, (int)maxWidth + 10, SubForm.TYPE_REQUEST_DETAIL, 131072 | i);
                        }

                    }
                }
            }
            else if (type_ == 3)
            {
                // Menu type 3 draws a full-screen frame, the menu with mode 0, and the bottom bar
                // and info panel anchored 67 px above the game height. When
                // `GameDefines.isshowbutton` is set, it adds two 43×43 images, scaled from 215×215
                // sources, near the right edge at y 30 and y 80, each with its own touch value.
                apdat_.resCom_.seb[30].DrawFrame(g, 0, 0, apdat_.resCom_.img, 0, -1);
                DrawMenu(g, 0);
                DrawMainMenuBtm(g, 0, view_.GetGameHeight() - 67);
                DrawMenuInfo(g, 0, view_.GetGameHeight() - 67);
                GameView.AddTouch(4, 22, TouchOption.Create(2));

                Image swt_off_img = apdat_.resCom_.img[123];
                int swt_off_x = view_.GetGameWidth() - 50;
                Image swt_on_img = apdat_.resCom_.img[121];
                if (GameDefines.isshowbutton)
                {
                    g.DrawScaledImage(swt_off_img, swt_off_x, 30, 43, 43, 0, 0, 215, 215);
                    GameView.AddTouch(g, 4, swt_off_x, 30, 43, 43, 3 << 19);
                    g.DrawScaledImage(swt_on_img, swt_off_x, 80, 43, 43, 0, 0, 215, 215);
                    GameView.AddTouch(g, 4, swt_off_x, 80, 43, 43, 11 << 17);
                }

            }//洋服、設備など形態がメニューであるフォームの描画
            else if (type_ == 23 || type_ == 4 || type_ == SubForm.TYPE_CLOTH_MENU || type_ == SubForm.TYPE_CLERK_MENU || type_ == SubForm.TYPE_SHOP_MENU)
            {
                // These menu types share `DrawMenu` with mode 1, unlike type 3 above, which passes
                // 0 and adds the extra bottom panels.
                DrawMenu(g, 1);
                GameView.AddTouch(4, 22, TouchOption.Create(2));
            }
            else if (type_ == 0)
            {
                // Talk dialog. The speaking character comes from `humanCharaIndex_`. The second
                // indicator sprite appears only once `textLay_` reports that its text has
                // finished. The name is centred at x 120 for Japanese and x 100 otherwise.
                data.Character ch = apdat_.characters_[humanCharaIndex_];

                apdat_.DrawWindow(g, 204, 132, 25, "会話ウィンドウ");
                apdat_.DrawBox(g, 26, 93, 213, 170);
                apdat_.resCom_.seb[8].Draw(g, 170.0f, 166.0f, apdat_.resCom_.img, -1);
                g.SetColor(main.AppData.COLOR_TALK_DIALOG_TEXT);
                textLay_.Draw(g, 36, 102);

                if (textLay_.IsEnd())
                {
                    apdat_.resCom_.seb[10].Draw(g, 201.0f, 163.0f, apdat_.resCom_.img, -1);
                }

                g.SetColor(main.AppData.COLOR_TALK_DIALOG_NAME);
                if (Language.Japanese())
                {
                    g.DrawString(ch.GetFullName(), 120.0f, 178.0f, 2);
                }
                else
                {
                    g.DrawString(ch.GetFullName(), 100.0f, 178.0f, 2);
                }
                // When `head_` is -1 the character draws with its own appearance. Otherwise the
                // explicit `head_`, `bodyUpper_` and `bodyLower_` parts are used.
                if (head_ == -1)
                {
                    ch.Draw(g, 186, 191);
                }
                else
                {
                    ch.Draw(g, head_, bodyUpper_, bodyLower_, 186, 191, 2);
                }
                GameView.AddTouch(2);
            }
            // 設定画面
            else if (type_ == 5)
            {
                font = g.GetFont(null);
                font.SetSize(12, true);
                g.SetFont(font);
                // The window call returns box bounds in `wndRet`, indexed by the `WNDRET_*`
                // constants. All row positions below are derived from those bounds.
                int[] wndRet = DrawWindow(g, 210, 214, "設定", 4, 4, SubForm.TYPE_MAKER_FRIENDSHIP, 80, SubForm.WNDFLAG_BOX);

                // The row label starts at `left`, the value column starts at `easing`, and the
                // right arrow sits at `right`. Rows are 24 px apart, and `firstTop` moves down by
                // that amount at the end of each iteration.
                int left = wndRet[SubForm.WNDRET_BOX_LEFT] + 10;
                int firstTop = wndRet[SubForm.WNDRET_BOX_TOP] + 22;
                int height = 24;
                int easing = left + SubForm.TYPE_CLOTH_LIST;
                int right = wndRet[SubForm.WNDRET_BOX_RIGHT] - 15;

                // Every config row is drawn each frame.
                for (int i = 0; i < SubForm.CONFIG_NAMES.Length; i++)
                {
                    // The highlight width depends on the row kind, with separate widths for volume
                    // rows and for currency/orientation rows. This width applies only in Japanese;
                    // other languages use a fixed 56 px.
                    int text_height = SubForm.TYPE_MAKER_LIST;
                    if (i == SubForm.CONFIG_BGM || i == SubForm.CONFIG_SE)
                    {
                        text_height = SubForm.TYPE_CLERK_CHANGE;
                    }
                    else if (i == SubForm.CONFIG_CURRENCY || i == SubForm.CONFIG_ORIENTATION)
                    {
                        text_height = SubForm.TYPE_CLERK_LIST_ITEM;
                    }
                    if (select_ == i)
                    {
                        g.SetColor(159, 189, 255);
                        if (MyFormBase.Jp())
                        {
                            g.FillRect(left - 1, firstTop - 1, text_height + 2, 14);
                        }
                        else
                        {
                            g.FillRect(left - 1, firstTop - 1, 56, 14);
                        }
                    }

                    int margin = left + SubForm.TYPE_BUILD_RACK;

                    // Each row's whole-width touch area starts at x -120 and ends at `margin`, and
                    // carries the row index ORed into 131072.
                    GameView.AddTouch(g, 6,
                        -120, firstTop - 6, 120 + margin, height, 131072 | i);

                    font = g.GetFont(null);
                    font.SetSize(12, true);
                    g.SetFont(font);
                    g.SetColor(SubForm.TYPE_BUILD_RACK, SubForm.TYPE_BUILD_RACK, SubForm.TYPE_BUILD_RACK);
                    g.DrawString(SubForm.CONFIG_NAMES[i], left, firstTop);

                    // For rows flagged as reversed, the stored value is flipped before display: 0
                    // shows as 1 and 1 shows as 0, since (0+1)%2 = 1 and (1+1)%2 = 0.
                    int value = GetTouchValue(SubForm.CONFIG_VALUES[i], 0);
                    if (SubForm.CONFIG_VALUE_REVERSE[i])
                    {
                        value = (value + 1) % 2;
                    }
                    // Volume rows show the number right-aligned before `easing - 12`. They add two
                    // tap areas, one on each side of the number column, plus a horizontal drag
                    // area between them bound directly to the row's config value.
                    if (i == SubForm.CONFIG_BGM || i == SubForm.CONFIG_SE)
                    {
                        g.SetColor(Graphics.GetColorOfRGB(SubForm.TYPE_BUILD_RACK, SubForm.TYPE_BUILD_RACK, SubForm.TYPE_BUILD_RACK));
                        g.DrawString(value, easing - 12, firstTop, 4);

                        GameView.AddTouch(g, 21,
                            margin, firstTop - 6, easing + 20 - margin, height, 131072 | i,
                            TouchOption.Create().ExtendValues(65552));

                        GameView.AddTouch(g, 20,
                            right - 20, firstTop - 6, 240, height, 131072 | i,
                            TouchOption.Create().ExtendValues(65554));


                        GameView.AddTouch(g, 19,
                            easing + 25, firstTop - 6, right - easing - SubForm.TYPE_TALENT_LITT_ITEM, height,
                            SubForm.CONFIG_VALUES[i],
                            TouchOption.Drag(easing + 25, 0, right - easing - SubForm.TYPE_TALENT_LITT_ITEM, 0, 6, 0)
                                .Flag(4)
                                .ExtendValues(131072 | i));

                    }
                    else
                    {
                        // Option rows split the span from `easing` to `right` into two halves with
                        // `GetEvenlyDivisionArea`. Each option label is centred in its half using
                        // `area[0]` and `area[1]`.
                        for (int j = 0; j < SubForm.CONFIG_VALUE_NAMES[i].Length; j++)
                        {
                            int[] area = apdat_.GetEvenlyDivisionArea(easing, right, 2, j, 2);
                            bool selected = false;
                            // For orientation, option 0 is marked only when the value is -1. Any
                            // other stored value marks option 1.
                            if (i == SubForm.CONFIG_ORIENTATION)
                            {
                                if (j == 0 && value == -1)
                                {
                                    selected = true;
                                }
                                if (j == 1 && value != -1)
                                {
                                    selected = true;
                                }
                            }
                            else if (value == j)
                            {
                                selected = true;
                            }
                            if (selected)
                            {
                                g.SetColor(159, 189, 255);
                                g.FillRect(area[0] + (area[1] - area[0]) / 2 - 26 - 1, firstTop - 1, 54, 14);
                            }

                            g.SetColor(SubForm.TYPE_BUILD_RACK, SubForm.TYPE_BUILD_RACK, SubForm.TYPE_BUILD_RACK);
                            // While `sysSave_.ints[12]` is 0, speed option 0 is drawn grey. The
                            // `continue` then skips its touch registration, so it shows but cannot
                            // be tapped, which matches the red note drawn under the speed row.
                            if (i == SubForm.CONFIG_SPEED && j == 0
                                && apdat_.sysSave_.ints[12] == 0)
                            {
                                g.SetColor(128, 128, 128);
                            }
                            g.DrawString(SubForm.CONFIG_VALUE_NAMES[i][j], area[0] + (area[1] - area[0]) / 2, firstTop, 2);
                            if (i == SubForm.CONFIG_SPEED && j == 0
                                && apdat_.sysSave_.ints[12] == 0)
                            {
                                continue;
                            }

                            // `jValue` is the value a tap writes. Orientation option 1 writes the
                            // app's current orientation. Reversed rows write the flipped index, so
                            // reading it back through the flip above shows option j as selected.
                            int jValue;
                            if (i == SubForm.CONFIG_ORIENTATION)
                            {
                                if (j == 0)
                                {
                                    jValue = -1;
                                }
                                else
                                {
                                    jValue = app_.GetOrientation();
                                }
                            }
                            else
                            {
                                jValue = j;
                                if (SubForm.CONFIG_VALUE_REVERSE[i])
                                {
                                    jValue = (jValue + 1) % 2;
                                }
                            }

                            // Option 0's tap area runs from `margin` to 2 px past its half. Option
                            // 1's area starts 2 px before its half and is 240 px wide, reaching
                            // past the right side.
                            if (j == 0)
                            {
                                GameView.AddTouch(g, 6,
                                    margin, firstTop - 6, area[1] + 2 - margin, height, Tv(SubForm.CONFIG_VALUES[i], jValue),
                                    TouchOption.Create().ExtendValues(131072 | i));
                            }
                            else
                            {
                                GameView.AddTouch(g, 6,
                                    area[0] - 2, firstTop - 6, 240, height, Tv(SubForm.CONFIG_VALUES[i], jValue),
                                    TouchOption.Create().ExtendValues(131072 | i));
                            }
                        }

                        // The arrows move outward by `loopCounter_ % 20 / 5`, which is 0 to 3 px
                        // and cycles every 20 counts. For example, a counter of 12 gives 2, so the
                        // left arrow shifts 2 px left and the right arrow 2 px right.
                        apdat_.resCom_.DrawSeb(g, easing - 7 - loopCounter_ % 20 / 5, firstTop + 4, 4, 3);
                        apdat_.resCom_.DrawSeb(g, right + loopCounter_ % 20 / 5, firstTop + 4, 4, 1);
                    }

                    firstTop += height;
                }

                // The two-line hint under the box depends only on the highlighted row. Rows
                // without a branch here show no hint.
                firstTop = GetBoxFooterY(wndRet[SubForm.WNDRET_BOX_BOTTOM]);
                // 下部の「速度優先にするとうんぬん」を書く
                if (select_ == SubForm.CONFIG_QUALITY)
                {
                    g.SetColor(Graphics.GetColorOfRGB(SubForm.TYPE_BUILD_RACK, SubForm.TYPE_BUILD_RACK, SubForm.TYPE_BUILD_RACK));
                    g.DrawString("速度優先にすると一部の演出や", wndRet[SubForm.WNDRET_BOX_LEFT] + 15, firstTop, 17);
                    g.DrawString("表示が削除されます", wndRet[SubForm.WNDRET_BOX_LEFT] + 15, firstTop + 18, 17);
                }
                else if (select_ == SubForm.CONFIG_SPEED)
                {
                    g.SetColor(Graphics.GetColorOfRGB(SubForm.TYPE_BUILD_RACK, SubForm.TYPE_BUILD_RACK, SubForm.TYPE_BUILD_RACK));
                    g.DrawString("ゲームの動作速度を変更します", wndRet[SubForm.WNDRET_BOX_LEFT] + 15, firstTop, 17);
                    g.SetColor(Graphics.GetColorOfRGB(200, 0, 0));
                    g.DrawString("ｹﾞｰﾑをｸﾘｱすると変更できます", wndRet[SubForm.WNDRET_BOX_LEFT] + 15, firstTop + 18);
                }
                else if (select_ == SubForm.CONFIG_BGM || select_ == SubForm.CONFIG_SE)
                {
                    g.SetColor(Graphics.GetColorOfRGB(SubForm.TYPE_BUILD_RACK, SubForm.TYPE_BUILD_RACK, SubForm.TYPE_BUILD_RACK));
                    g.DrawString("ゲーム中のボリュームを", wndRet[SubForm.WNDRET_BOX_LEFT] + 15, firstTop, 17);
                    g.DrawString("設定します", wndRet[SubForm.WNDRET_BOX_LEFT] + 15, firstTop + 18, 17);
                }
                else if (select_ == SubForm.CONFIG_CURRENCY)
                {
                    g.SetColor(Graphics.GetColorOfRGB(SubForm.TYPE_BUILD_RACK, SubForm.TYPE_BUILD_RACK, SubForm.TYPE_BUILD_RACK));
                    g.DrawString("お金の表記を変更できます", wndRet[SubForm.WNDRET_BOX_LEFT] + 15, firstTop, 17);
                    g.DrawString("\\100 = $1というレートです", wndRet[SubForm.WNDRET_BOX_LEFT] + 15, firstTop + 18, 17);
                }

                apdat_.SetFontSizeToSmall(g);

            }
            //遊び方
            else if (type_ == 6)
            {
                // Manual screen. For non-Japanese text `plus` widens the window, and its halves
                // shift the arrows and the text box outward on each side.
                int plus = 0;
                if (!MyFormBase.Jp())
                {
                    plus = SubForm.TYPE_BUILD_CONFIRM;
                }
                // 枠を作成
                apdat_.DrawWindow(g, 180 + plus, 180, 25, LT("遊び方") + " " + (page_ + 1) + "/"
                    + apdat_.manualTexts_.Length);
				// ゲームビューにタッチイベントを追加
                GameView.AddTouch(g, 1,
                    SubForm.TYPE_MAKER_RANKING - frame_ % 20 / 5 - plus / 2, SubForm.TYPE_CLOTH_ITEM, apdat_.resCom_.seb[4],
                    3, 16);
                // The right arrow moves outward with the same 0 to 3 px cycle as the left one,
                // driven by `frame_`.
                GameView.AddTouch(g, 1,
                    193 + frame_ % 20 / 5 + plus / 2, SubForm.TYPE_CLOTH_ITEM, apdat_.resCom_.seb[4],
                    1, 18);

                apdat_.DrawBox(g, SubForm.TYPE_MAKER_DETAIL - plus / 2, SubForm.TYPE_RANKING_LIST, 203 + plus / 2, 214);

                // The last page replaces the text with an about panel. It shows a scene clipped to
                // a small rectangle, the title and a credit line. The clip is cleared before the
                // border is drawn, so the border itself is not cut off.
                if (page_ == apdat_.manualTexts_.Length - 1)
                {
                    int tbColor = Graphics.GetColorOfRGB(206, 199, 191);
                    g.SetColor(Graphics.GetColorOfRGB(SubForm.TYPE_BUILD_RACK, SubForm.TYPE_BUILD_RACK, SubForm.TYPE_BUILD_RACK));
                    g.DrawString("このゲームについて", 120.0f, 82.0f, 2);
                    g.SetClip(40.0f, 108.0f, 159.0f, 52);
                    // 背景を表示します！
                    resEvents_[2].seb[0].DrawFrame(g, 28.0f, 87.0f, resEvents_[2].img, 0, -1);

                    for (int i = 0; i < humans_.Size(); i++)
                    {
                        Human human = (Human)humans_.ElementAt(i);
                        // A character whose direction is 0 is drawn facing direction 1. When
                        // `fukidashi_` is not -1, the speech bubble is drawn 23 px above the
                        // character.
                        int direction = human.direction_;
                        if (direction == 0)
                        {
                            direction = 1;
                        }
                        human.DrawMove(g, (int)human.x_, (int)human.y_,
                            human.bodyLower_, human.bodyUpper_, human.head_, human.hand_,
                            direction, 0, human.frame_, 4);
                        if (human.fukidashi_ != -1)
                        {
                            apdat_.DrawFukidashi(g, (int)human.x_, (int)human.y_ - 23, human.fukidashi_, false);
                        }
                    }

                    g.ClearClip();
                    g.SetColor(tbColor);
                    g.DrawRect(40.0f, 108.0f, 158.0f, 51);
                    g.SetColor(Graphics.GetColorOfRGB(SubForm.TYPE_BUILD_RACK, SubForm.TYPE_BUILD_RACK, SubForm.TYPE_BUILD_RACK));
                    g.DrawString(LT("アパレル洋品店") + (bririlin.common.cfg.Config.TRIAL_VERSION ? " Lite" : string.Empty), 120.0f, 174.0f, 2);
                    g.DrawString("(C)ミナトゲームス", 120.0f, 190.0f, 2);
                }
                else
                {
                    textLay_.Draw(g, SubForm.TYPE_CLERK_LIST_ITEM - plus / 2, 82);
                }

                // Only the first page draws this extra sprite over the text.
                if (page_ == 0)
                {
                    apdat_.resCom_.seb[23].DrawFrame(g, 150.0f, 81.0f, apdat_.resCom_.img, 8, -1);
                }
                GameView.AddTouch(2,
                    TouchOption.Create(2));
            }
            else if (type_ == 9)
            {
                DrawMenu(g, 1);
            }
            // 洋服棚の配置
            else if (type_ == 11)
            {
                int borderColor = Graphics.GetColorOfRGB(98, 87, 86);
                int frameColor = Graphics.GetColorOfRGB(233, 167, 192);
                int slotOuterColor = Graphics.GetColorOfRGB(202, 136, 161);
                int slotMiddleColor = Graphics.GetColorOfRGB(239, 216, 223);
                int slotInnerColor = Graphics.GetColorOfRGB(199, 185, 191);
                int iconColor = Graphics.GetColorOfRGB(255, 230, 195);
                int nameColor = Graphics.GetColorOfRGB(254, 254, 254);
                int selectedIconColor = Graphics.GetColorOfRGB(153, 248, 248);
                int selectedNameColor = Graphics.GetColorOfRGB(214, 252, 252);
                int cursorColor = Graphics.GetColorOfRGB(0, 209, 8);
                int cursorInnerColor = Graphics.GetColorOfRGB(130, 255, 200);

                int x = 19;
                int y = 28;
                int maxFrame = 3;
                int width = 202;
                int height = 185;
                int header1Height = 21;
                int header2Height = 158;
                int header3LeftWidth = 5;
                int header3RightWidth = 8;
                int header5Height = 5;

                // `frame_` rises by one per draw and stops at 3, and every box size is scaled by
                // `frame_/3` so the panel grows open. With a width of 202, frames 1, 2 and 3 give
                // (202·1)/3 = 67, 134 and 202.
                frame_++;
                if (frame_ > maxFrame)
                {
                    frame_ = maxFrame;
                }

                g.SetColor(borderColor);
                g.DrawRect(x, y, (width * frame_) / maxFrame, (height * frame_) / maxFrame);
                g.DrawRect(x, y, ((width - 1) * frame_) / maxFrame, ((height - 1) * frame_) / maxFrame);
                g.SetColor(frameColor);
                g.FillRect(x + 1, y + 1, ((width - 2) * frame_) / maxFrame, (header1Height * frame_) / maxFrame);
                g.FillRect(x + 1, y + header1Height + 1, (header3LeftWidth * frame_) / maxFrame, (header2Height * frame_) / maxFrame);
                g.FillRect(x + width - (header3RightWidth + 1), y + header1Height + 1, (header3RightWidth * frame_) / maxFrame, (header2Height * frame_) / maxFrame);
                g.FillRect(x + 1, y + height - 1 - header5Height, ((width - 2) * frame_) / maxFrame, (header5Height * frame_) / maxFrame);

                int tabWidth = SubForm.TYPE_CLOTH_LIST;
                string[] category = new string[] { "洋服棚", "設備", "ﾃﾅﾝﾄ" };
                for (int i = 0; i < 3; i++)
                {
                    // Tab alpha follows the same animation: 333, 666, then 1000.
                    int colorAlpha = 1000 * frame_ / maxFrame;
                    int x2 = x + 2 + tabWidth * i;
                    if (i == buildCategory_)
                    {
                        apdat_.DrawSeb(g, x2 + 2, y + 4, apdat_.resCom_.seb[SubForm.TYPE_COMBINATION], apdat_.resCom_.img
                            , 0, colorAlpha, colorAlpha, tabWidth, -1);
                        g.SetColor(main.AppData.COLOR_TEXT_WHITE);
                    }
                    else
                    {
                        apdat_.DrawSeb(g, x2 + 2, y + 4, apdat_.resCom_.seb[SubForm.TYPE_COMBINATION], apdat_.resCom_.img
                            , 1, colorAlpha, colorAlpha, tabWidth, -1);
                        g.SetColor(main.AppData.COLOR_TEXT_LIGHT_ORANGE);
                    }
                    g.DrawString(category[i], x2 + tabWidth / 2 + 1, y + 7, 2);

                    // 新商品の部分
                    if (buildCategoryNew_[i])
                    {
                        apdat_.resCom_.seb[120].DrawFrame(g, x2 + 44, y, apdat_.resCom_.img, frame2_ / 8 % 2, -1);
                    }
                }

                // "商品棚に置ける商品名"の数分データを表示している。
                int middleWidth = SubForm.TYPE_COMBINATION;
                int middleHeight = SubForm.TYPE_MAKER_FRIENDSHIP;
                int footerWidth = 112;
                // Four slots are shown, starting at `scrollValue_`. Slot boxes are drawn before
                // the list-length check, so slots past the end of the list still show empty
                // frames.
                for (int i = 0; i < 4; i++)
                {
                    int index = scrollValue_ + i;

                    g.SetColor(slotOuterColor);
                    g.DrawRect(x + 2 + 4, y + 22 + middleHeight * i, (middleWidth * frame_) / 3, (middleHeight * frame_) / maxFrame);
                    g.DrawRect(x + 2 + 79, y + 22 + middleHeight * i, (footerWidth * frame_) / 3, (middleHeight * frame_) / maxFrame);

                    g.SetColor(slotMiddleColor);
                    g.DrawRect(x + 3 + 4, y + 23 + middleHeight * i, ((middleWidth - 2) * frame_) / maxFrame, ((middleHeight - 2) * frame_) / maxFrame);
                    g.DrawRect(x + 3 + 79, y + 23 + middleHeight * i, ((footerWidth - 2) * frame_) / maxFrame, ((middleHeight - 2) * frame_) / maxFrame);

                    g.SetColor(slotInnerColor);
                    g.DrawRect(x + 4 + 4, y + 24 + middleHeight * i, ((middleWidth - 4) * frame_) / maxFrame, ((middleHeight - 4) * frame_) / maxFrame);
                    g.DrawRect(x + 4 + 79, y + 24 + middleHeight * i, ((footerWidth - 4) * frame_) / maxFrame, ((middleHeight - 4) * frame_) / maxFrame);

                    // When `save_.ints[1]` is 1, the two slot fills are drawn under render mode 1,
                    // and the mode is set back to 0 right after.
                    if (apdat_.save_.ints[1] == 1)
                    {
                        g.SetRenderMode(1, 234, 21);
                    }

					//選択バーの色を塗っている部分
                    if (index == select_)
                    {
                        g.SetColor(selectedIconColor);
                    }
                    else
                    {
                        g.SetColor(iconColor);
                    }
                    g.FillRect(x + 5 + 4, y + 25 + middleHeight * i, ((middleWidth - 5) * frame_) / maxFrame, ((middleHeight - 5) * frame_) / maxFrame);

                    if (index == select_)
                    {
                        g.SetColor(selectedNameColor);
                    }
                    else
                    {
                        g.SetColor(nameColor);
                    }
                    g.FillRect(x + 5 + 79, y + 25 + middleHeight * i, ((footerWidth - 5) * frame_) / maxFrame, ((middleHeight - 5) * frame_) / maxFrame);

                    if (apdat_.save_.ints[1] == 1)
                    {
                        g.SetRenderMode(0, 255, 0);
                    }

                    // A slot shows no entry when its index is past the list, its entry is null,
                    // its first element is `int.MaxValue`, or its model is missing.
                    if (index >= buildList_[buildCategory_].Length)
                    {
                        continue;
                    }
                    int loc = y + middleHeight * (i + 1);
                    int[] build1List = buildList_[buildCategory_][index];
                    if (build1List == null)
                    {
                        continue;
                    }
                    if (build1List[0] != int.MaxValue)
                    {
                        data.ChipModel cm = apdat_.models_[build1List[1]];
                        if (cm == null)
                        {
                            continue;
                        }
                        int[] cmRect = cm.GetBoundingRect();
                        int x3 = x + 5;
                        int dif = loc + cmRect[3] / 2 - 10;

                        // Models that cover more than one cell are drawn 15 px further right.
                        // Drawing is clipped to the icon box so large models stay inside it.
                        if ((cm.cellHeight_ != 1) || (cm.cellWidth_ != 1))
                        {
                            x3 += 15;
                        }

                        g.SetClip(x + 9, y + 25 + middleHeight * i, ((middleWidth - 5) * frame_) / maxFrame, ((middleHeight - 4) * frame_) / maxFrame);
                        cm.Draw(g, x3, dif);
                        g.ClearClip();

                        // The touch value is the list index, not the slot number. Operator
                        // precedence makes it 131072 | (scrollValue_ + i). The first slot's area
                        // starts 12 px lower.
                        GameView.AddTouch(g, 11,
                            0, y + 22 + middleHeight * i + ((i == 0) ? 12 : 0), x + width, middleHeight, 131072
                            | scrollValue_ + i);

                        if (build1List[2] < 0)
                        {
                            apdat_.resCom_.seb[74].DrawFrame(g, x + 2 + 6, y + 24 + middleHeight * i, apdat_.resCom_.img, 0, -1);
                        }
                        // For the first build category, built and remaining counts are drawn as
                        // number images around a separator. When the remaining count has two or
                        // more digits, the group shifts 8 px left to make room.
                        if (cm.buildCategory_ == 0)
                        {
                            int clothCount = cm.GetBuiltClothCount();
                            int remainingClothCount = cm.GetEnableClothCount(false);
                            int add = 0;
                            if (remainingClothCount >= 10)
                            {
                                add -= 8;
                            }
                            main.AppData.DrawNumImage(g, apdat_.resNum_, 8, int.MaxValue, clothCount, int.MaxValue,
                                x + 67 + add, y + 50 + middleHeight * i, 0, 4);
                            apdat_.resNum_.seb[SubForm.TYPE_ENLARGE_SHOP].DrawFrame(g, x + 65 + add, y + 50 + middleHeight * i, apdat_.resNum_.img, 0, -1);
                            main.AppData.DrawNumImage(g, apdat_.resNum_, 8, int.MaxValue, remainingClothCount, int.MaxValue,
                                x + 71 + add, y + 50 + middleHeight * i, 0, 1);
                        }
                        // The price is red when `save_.lngs[0]` is below the model's build cost,
                        // and black otherwise.
                        if (apdat_.save_.lngs[0] >= cm.buildCost_)
                        {
                            g.SetColor(main.AppData.COLOR_TEXT_BLACK);
                        }
                        else
                        {
                            g.SetColor(main.AppData.COLOR_TEXT_RED);
                        }

                        g.DrawString(cm.name_, x + 87, y + 28 + middleHeight * i, 1);
                        if (Jp() && apdat_.sysSave_.ints[17] == 0)
                        {
                            g.DrawString(main.AppData.GetJPMoney(cm.buildCost_), 207, y + SubForm.TYPE_TROPHY_LIST + middleHeight * i, 4);
                        }
                        else
                        {
                            g.DrawString(MyFormBase.YEN("円", cm.buildCost_), 207, y + SubForm.TYPE_TROPHY_LIST + middleHeight * i, 4);
                        }

                        // This marker shows only when the selected chip's cell area differs from
                        // the model's. It blinks off while `frame2_ / 4 % 8` is 0: for example,
                        // counts 0 to 3 are hidden and 4 to 31 are shown.
                        if (apdat_.selChip_.cellWidth_ * apdat_.selChip_.cellHeight_ != cm.cellWidth_ * cm.cellHeight_
                                && frame2_ / 4 % 8 != 0)
                        {
                            apdat_.resCom_.seb[81].DrawFrame(g, x + 28, y + SubForm.TYPE_NEW_CLOTH + middleHeight * i, apdat_.resCom_.img, 0, -1);
                        }
                    }
                }

                // The cursor is drawn at the slot `select_ - scrollValue_`. If the selection lies
                // outside the four visible slots, this offset falls outside 0 to 3 and the cursor
                // is drawn off the list.
                int top = (select_ - scrollValue_);
                g.SetColor(cursorColor);
                g.FillRect(x + 4, y + 22 + middleHeight * top, 192, 2 + 1);
                g.FillRect(x + 4, y + 22 + middleHeight * top + 38, 192, 2 + 1);
                g.FillRect(x + 4, y + 22 + middleHeight * top, 3, 38);
                g.FillRect(x + 193, y + 22 + middleHeight * top, 3, 38);
                g.SetColor(cursorInnerColor);
                g.DrawRect(x + 5, y + 23 + middleHeight * top, 189, 36 + 2);

                // スクロールバー設置箇所
                apdat_.resCom_.seb[7].Draw(g, x + 5, y + middleHeight / 2 + middleHeight * top + 22, apdat_.resCom_.img, -1);
                // The scrollbar touch area receives the item count, the four visible rows, and the
                // 131072 offset added to its result.
                GameView.AddTouch(g, 12,
                    x + width - 6, y + 23, 3, 156, 262144, TouchOption.Create(new[]
                    {
					    // 項目数
					    buildList_[buildCategory_].Length,
					    4,
					    // 戻り値に足す値
					    131072
				    }));
                // Each of the three tabs registers 327680 ORed with its index, with an extra
                // margin on one side.
                for (int i = 0; i < 3; i++)
                {
                    int x2 = x + 2 + tabWidth * i;
                    GameView.AddTouch(g, 3,
                        x2 + 2, y + 4, tabWidth, 20, 327680 | i, TouchOption.Create(2).Margin(0, 0, SubForm.TYPE_BUILD_RACK, 0));
                }

                // Both category arrows bob outward by `frame2_ % 20 / 5` px and get wide margins,
                // which makes them easier to hit.
                GameView.AddTouch(g, 18,
                    x + 2 - frame2_ % 20 / 5 + 5, y + 6 + 5, apdat_.resCom_.seb[4], 3, 16, TouchOption.Create().Margin(40, 5, 40, 5));
                GameView.AddTouch(g, 18,
                    x + 2 + tabWidth * 2 + tabWidth - 12 + frame2_ % 20 / 5 + 5, y + 6 + 5, apdat_.resCom_.seb[4], 1, 18, TouchOption.Create().Margin(5, 40, 40, 5));

                // The info popup appears only when the selection is inside the current list. For
                // the first category, the `<0>` to `<3>` placeholders in the template are filled
                // in order from tab-separated fields: place type, compatibility symbol, built
                // count and remaining count. Other categories show the model's explanation
                // instead.
                if (select_ < buildList_[buildCategory_].Length)
                {
                    apdat_.popupBuildInfo_.value_ = int.MaxValue;
                    apdat_.popupBuildInfo_.iconFrame_ = int.MaxValue;

                    int[] selectBuildList = buildList_[buildCategory_][select_];
                    int selModel = selectBuildList[1];
                    data.ChipModel cm_SM = apdat_.models_[selModel];
                    if (cm_SM.buildCategory_ == 0)
                    {
                        string placeTypeText;
                        int clothCount = cm_SM.GetBuiltClothCount();
                        int remainingClothCount = cm_SM.GetEnableClothCount(false);
                        string placeCompatStr = cm_SM.GetPlaceCompatibilitySymbol(apdat_.selChip_.placeType_);
                        placeTypeText = LT(data.ChipModel.PLACE_TYPE_TEXT[apdat_.selChip_.placeType_]);

                        apdat_.popupBuildInfo_.text_ = bririlin.unity.util.StringUtil.Replace(LT("<0>の配置 <1>    全 <2>/<3>商品"),
                                placeTypeText + "\t" + placeCompatStr + "\t" + clothCount + "\t" + remainingClothCount);

                    }
                    else
                    {
                        apdat_.popupBuildInfo_.text_ = cm_SM.explain_;
                    }

                    // The popup is placed 22 px above the bottom of the game area, corrected by
                    // the current origin so it stays at a fixed screen position.
                    apdat_.DrawPopup(g, 0, view_.GetGameHeight() - 22 - g.GetOriginY(), apdat_.popupBuildInfo_);
                }

            }
            else if (type_ == 8)
            {

            }
            else
            {
                // Type 8 draws nothing, and type 9 draws the menu without registering touch areas.
                // Every type not handled above is passed to `Draw2`.
                Draw2(g);
            }
        }

    }
}
