/*
 * Runs one frame of input handling for several kinds of SubForm screen, chosen by type_. These
 * are: placing equipment on the selected map chip, a paged grid of clothes used by several picker
 * screens, a clerk's action menu, dismissal, hiring from a candidate list, and a per-floor clerk
 * list used for browsing, item use and reassignment. Screens chain into one another by pushing
 * child SubForms. When a child closes, the parent sees its dialog_ still set on the next frame,
 * reads dialog_.result_ and clears it. Types not matched here are handed to _update2. Each branch
 * either returns the result of a Push or Pop, or falls through to a shared cancel check at the
 * end.
 */
using java.util;
using main;
using data;
using game;
using bririlin.unity.util;

namespace form {

    /**
     * サブフォーム画面制御
     */
    public partial class SubForm : MyFormBase {

        /// <summary>
        /// Returns true after handling a frame, or whatever Push, Pop or _update2 returned when the
        /// frame ends by changing the form stack; errFunc_ and errLine_ are rewritten as the method
        /// advances, so their last values show the step most recently reached.
        /// </summary>
        public bool _update1() {
            // Resetting both markers at entry keeps a value left by an earlier frame from being
            // read as this frame's position.
            errFunc_ = 30000;
            errLine_ = 30000;
            // The local formMan from GetInstance is used for the final cancel paths, while the
            // rest of the method goes through the field formMan_.
            FormManager formMan = FormManager.GetInstance();

            // 陳列棚新規設置
            if (type_ == 11) {
                // A non-null dialog_ here means a child pushed on an earlier frame has closed, so
                // its result is read once and dialog_ is cleared. Any result other than -1 closes
                // this form too; -1 leaves it open so another item can be chosen.
                if (dialog_ != null) {
                    int result = dialog_.result_;
                    dialog_ = null;
                    if (result != -1) {
                        return Pop();
                    }
                }

                // 描画
                formMan_.DrawAllForms();

                // 入力受付
                int minFrame = 3;
                // Number of list rows shown at once; the scroll logic below keeps select_ inside
                // the window scrollValue_ to scrollValue_ + 3.
                int visibleRows = 4;
                ++frame2_;
                // Incrementing before the modulo keeps the counter from overflowing: int.MaxValue
                // - 1 becomes int.MaxValue, and the modulo turns that into 0.
                frame2_ %= int.MaxValue;

                // Input is ignored until frame_ reaches minFrame.
                if (frame_ >= minFrame) {
                    int round = 0;
                    // Keys 65536 and 262144 switch category by -1 or +1. The selection is reset
                    // here and again in the round block below.
                    if (canvas_.CheckKeyPulse(65536)) {
                        round = -1;
                        select_ = 0;
                    }
                    if (canvas_.CheckKeyPulse(262144)) {
                        round = 1;
                        select_ = 0;
                    }
                    // Key 131072 moves the selection back one entry, wrapping to the end. With 5
                    // entries, select 0 gives (0 - 1 + 5) % 5 = 4.
                    if (canvas_.CheckKeyRepeat(131072) && buildList_[buildCategory_].Length > 0) {
                        select_ = (select_ - 1 + buildList_[buildCategory_].Length) % buildList_[buildCategory_].Length;
                        // If the selection moves above the window, the window scrolls up one row,
                        // with the same wrap arithmetic as select_.
                        if (select_ < scrollValue_) {
                            scrollValue_ = (scrollValue_ - 1 + buildList_[buildCategory_].Length) % buildList_[buildCategory_].Length;
                        }
                        // After wrapping to the last entry of a list longer than the window, the
                        // window is pinned to the bottom. With 6 entries, select 5 gives
                        // scrollValue_ 2, which shows rows 2 to 5.
                        if (buildList_[buildCategory_].Length > visibleRows && select_ == buildList_[buildCategory_].Length - 1) {
                            scrollValue_ = buildList_[buildCategory_].Length - visibleRows;
                        }
                    }
                    // Key 524288 moves the selection forward one entry. The extra + Length in the
                    // expression does not change the result but mirrors the backward case.
                    if (canvas_.CheckKeyRepeat(524288) && buildList_[buildCategory_].Length > 0) {
                        select_ = (select_ + 1 + buildList_[buildCategory_].Length) % buildList_[buildCategory_].Length;
                        // Moving past the last visible row scrolls the window down by one. With
                        // scroll 0 and select becoming 4, 4 >= 0 + 4, so scroll becomes 1.
                        if (select_ >= scrollValue_ + visibleRows) {
                            scrollValue_ = (scrollValue_ + 1 + buildList_[buildCategory_].Length) % buildList_[buildCategory_].Length;
                        }
                        // Wrapping from the last entry back to 0 also resets the window to the
                        // top.
                        if (select_ == 0) {
                            scrollValue_ = 0;
                        }
                    }
                    // Categories wrap over three lists. From category 0, round -1 gives (0 - 1 +
                    // 3) % 3 = 2. Scroll and selection restart, and scrollMaximum_ takes the new
                    // list's length.
                    if (round != 0) {
                        buildCategory_ = (buildCategory_ + round + 3) % 3;
                        scrollMaximum_ = buildList_[buildCategory_].Length;
                        scrollValue_ = 0;
                        select_ = 0;
                    }
                    // Each buildData entry is an int array. Element 0 equal to -1 marks a removal
                    // entry; otherwise element 1 indexes apdat_.models_.
                    if (canvas_.CheckKeyPulse(1048576) && select_ < buildList_[buildCategory_].Length) {
                        int[] buildData = buildList_[buildCategory_][select_];
                        if (buildData[0] == -1) {
                            // Removal only proceeds when the selected chip has a model. It then
                            // recomputes the chip's parameters, the visitor list and every
                            // character's compatibility with the chip before closing this form.
                            if (apdat_.selChip_.model_ != null) {
                                apdat_.selChip_.StartDestroy();
                                apdat_.selChip_.UpdateParameters();
                                apdat_.UpdateVistorList(false);
                                for (int i = 0; i < apdat_.characters_.Length; ++i) {
                                    apdat_.characters_[i].UpdateCompatibilityChip(apdat_.selChip_);
                                }
                                return Pop();
                            } else {
                                SubForm dialogForm = MakeDialog("壊せません。");
                                return formMan_.Push(dialogForm);
                            }
                        }
                        // Current money comes from save_.lngs[0] and is compared against the
                        // model's buildCost_ before anything changes.
                        long money = apdat_.save_.lngs[0];
                        if (buildData.Length >= 2) {
                            ChipModel model = apdat_.models_[buildData[1]];
                            if (model.buildCost_ > money) {
                                SubForm dialogForm = MakeDialog("お金が足りません。");
                                return formMan_.Push(dialogForm);
                            }
                            MapChip chip = apdat_.selChip_;
                            // A chip with a parent_ is refused with the same size message as a
                            // mismatch, and so is a chip whose cell width or height differs from
                            // the model's.
                            if (chip.parent_ != null) {
                                SubForm dialogForm = MakeDialog("設置ｻｲｽﾞがあいません。");
                                return formMan_.Push(dialogForm);
                            }
                            int chipWidth = model.cellWidth_;
                            int chipHeight = model.cellHeight_;
                            if (chipWidth != chip.cellWidth_ || chipHeight != chip.cellHeight_) {
                                SubForm dialogForm = MakeDialog("設置ｻｲｽﾞがあいません。");
                                return formMan_.Push(dialogForm);
                            }

                            // The model is attached and the chip state changed before the branch
                            // on category, so both paths below start from an equipped chip.
                            apdat_.selChip_.SetEquipment(model);
                            apdat_.selChip_.ChangeState(11);
                            // Category 0 models go on to the clothes picker instead of finishing
                            // here. The picker's result, read in the dialog_ block at the top of
                            // this branch, decides whether this form closes.
                            if (model.buildCategory_ == 0) {
                                // save_.ints[8] is a one-shot flag. The TYPE_SALARY_UP event fires
                                // only while it is 0, and it is set to 1 right after.
                                if (apdat_.save_.ints[8] == 0) {
                                    // The event argument is one tab-separated string: the model's
                                    // enabled cloth count, a tab, then the model's name.
                                    apdat_.ExecEvent(TYPE_SALARY_UP, string.Empty + model.GetEnableClothCount(true) + "\t" + model.name_);
                                    apdat_.save_.ints[8] = 1;
                                }

                                // 着せ替え
                                dialog_ = new SubForm(12);
                                return Push(dialog_);
                            } else {
                                // For other categories placement completes immediately:
                                // parameters, visitor list and character compatibilities are
                                // refreshed, then SubMoney(6, buildCost_) is called and sound 24
                                // played.
                                apdat_.selChip_.UpdateParameters();
                                apdat_.UpdateVistorList(false);
                                for (int i = 0; i < apdat_.characters_.Length; ++i) {
                                    apdat_.characters_[i].UpdateCompatibilityChip(apdat_.selChip_);
                                }
                                apdat_.SubMoney(6, model.buildCost_);
                                apdat_.PlaySe(24);

                                return Pop();
                            }
                        }
                    }
                    // Soft label 15 opens a detail form for the model under the cursor without
                    // changing any state.
                    if (apdat_.IsPushSoftLabel(15) && select_ < buildList_[buildCategory_].Length) {
                        int[] buildData = buildList_[buildCategory_][select_];
                        ChipModel model = apdat_.models_[buildData[1]];
                        SubForm subFrm = new SubForm(TYPE_BUILD_DETAIL);
                        subFrm.model_ = model;
                        return Push(subFrm);
                    }
                    // This branch handles its own cancel and returns before the shared check at
                    // the end of the method, so the extra ChangeState(1) on frmGame_ runs only for
                    // this type.
                    if (apdat_.IsPushSoftLabel(3, 1048576)) {
                        result_ = -1;
                        formMan.Pop();
                        apdat_.frmGame_.ChangeState(1);
                        return true;
                    }
                }
                // 鉢植え設置
            } else if (type_ == 12 || type_ == TYPE_COORDINATE_CLOTH || type_ == TYPE_CLOTH_ITEM || type_ == TYPE_CLOTH_LIST || type_ == TYPE_CHANGE_CLOTH) {
                // The remaining types share the clothes grid clothes_[page][row][column]. Rows can
                // differ in length, so each move clamps the cursor to the row it lands on.
                errLine_ = 30010;

                // 描画
                ++frame_;
                frame_ %= int.MaxValue;

                // 入力受付

                errLine_ = 30020;
                // Key 65536 steps left; leaving column 0 moves to the previous page, wrapping to
                // the last page. The row is clamped to that page's row count and the cursor lands
                // on that row's last column.
                if (canvas_.CheckKeyRepeat(65536)) {
                    errLine_ = 30030;
                    --selectXi_;
                    if (selectXi_ < 0) {
                        --page_;
                        if (page_ < 0) {
                            page_ = clothes_.Length - 1;
                        }
                        if (selectYi_ >= clothes_[page_].Length) {
                            selectYi_ = clothes_[page_].Length - 1;
                        }
                        selectXi_ = clothes_[page_][selectYi_].Length - 1;
                    }
                    errLine_ = 30040;
                } else if (canvas_.CheckKeyRepeat(262144)) {
                    errLine_ = 30050;
                    ++selectXi_;
                    if (selectXi_ >= clothes_[page_][selectYi_].Length) {
                        ++page_;
                        if (page_ >= clothes_.Length) {
                            page_ = 0;
                        }
                        if (selectYi_ >= clothes_[page_].Length) {
                            selectYi_ = clothes_[page_].Length - 1;
                        }
                        selectXi_ = 0;
                    }
                    errLine_ = 30060;
                } else if (canvas_.CheckKeyRepeat(131072)) {
                    errLine_ = 30070;
                    --selectYi_;
                    if (selectYi_ < 0) {
                        selectYi_ = clothes_[page_].Length - 1;
                        if (selectXi_ >= clothes_[page_][selectYi_].Length) {
                            --selectYi_;
                        }
                    }
                    errLine_ = 30080;
                } else if (canvas_.CheckKeyRepeat(524288)) {
                    errLine_ = 30090;
                    ++selectYi_;
                    if (selectYi_ >= clothes_[page_].Length) {
                        selectYi_ = 0;
                    } else if (selectXi_ >= clothes_[page_][selectYi_].Length) {
                        selectYi_ = 0;
                    }
                    errLine_ = 30100;
                }

                errLine_ = 30110;
                // A select_ other than -1 is a cloth id to preselect. The grid is searched on the
                // current page only, the last match wins, and select_ is reset to -1 so the search
                // runs just once.
                if (select_ != -1) {
                    for (int i = 0; i < clothes_[page_].Length; ++i) {
                        for (int j = 0; j < clothes_[page_][i].Length; ++j) {
                            Cloth cloth = clothes_[page_][i][j];
                            if (cloth.id_ == select_) {
                                selectYi_ = i;
                                selectXi_ = j;
                            }
                        }
                    }
                    select_ = -1;
                }

                // 着せ替え
                if (type_ == 12) {
                    errLine_ = 30120;
                    // The confirmation child closed. Any result other than -1 is passed up as this
                    // form's result_ and this form closes; -1 keeps the picker open.
                    if (dialog_ != null) {
                        errLine_ = 30130;
                        int result = dialog_.result_;
                        dialog_ = null;
                        if (type_ == 12 && result != -1) {
                            result_ = result;
                            return Pop();
                        }
                        errLine_ = 30140;
                    }
                    errLine_ = 30150;
                    if (canvas_.CheckKeyPulse(1048576)) {
                        errLine_ = 30160;
                        Cloth cloth = clothes_[page_][selectYi_][selectXi_];
                        errLine_ = 30170;
                        // Only visible cloths can be chosen. The confirmation form receives both
                        // the selected chip and the cloth.
                        if (cloth.visible_) {
                            dialog_ = new SubForm(TYPE_BUILD_CONFIRM);
                            dialog_.chip_ = apdat_.selChip_;
                            dialog_.cloth_ = cloth;
                            return Push(dialog_);
                        }
                        errLine_ = 30180;
                    }
                    // Cancelling while the chip still has no cloth undoes the equipment set by the
                    // type 11 form. The order is reset, the chip destroyed, its equipment cleared
                    // and its parameters recomputed. result_ -1 then keeps the type 11 form open.
                    if (apdat_.IsPushSoftLabel(3)) {
                        errLine_ = 30190;
                        if (apdat_.selChip_.cloth_ == null) {
                            errLine_ = 30200;
                            apdat_.selChip_.ResetOrder();
                            apdat_.selChip_.Destroy();
                            apdat_.selChip_.SetEquipment(null);
                            apdat_.selChip_.UpdateParameters();
                            errLine_ = 30210;
                            errLine_ = 30220;
                        }
                        result_ = -1;
                        errLine_ = 30230;
                        return Pop();
                    }
                    // 着せ替え（内容確認）
                } else if (type_ == TYPE_COORDINATE_CLOTH) {
                    if (canvas_.CheckKeyPulse(1048576)) {
                        Cloth cloth = clothes_[page_][selectYi_][selectXi_];
                        // Only a visible cloth with a positive refCount_ is returned, as its id.
                        // Cancel returns int.MaxValue, which callers can tell apart from any cloth
                        // id.
                        if (cloth.visible_ && cloth.refCount_ > 0) {
                            result_ = cloth.id_;
                            return Pop();
                        }
                    }
                    if (apdat_.IsPushSoftLabel(3)) {
                        result_ = int.MaxValue;
                        return Pop();
                    }
                    // アイテム使用
                } else if (type_ == TYPE_CLOTH_ITEM) {
                    // Returning from the item-use child: the item count was lowered before that
                    // child opened. If it has reached 0, this picker closes as well.
                    if (dialog_ != null) {
                        dialog_ = null;
                        if (item_.count_ == 0) {
                            return Pop();
                        }
                    }
                    if (canvas_.CheckKeyPulse(1048576)) {
                        Cloth cloth = clothes_[page_][selectYi_][selectXi_];
                        if (true == cloth.visible_) {
                            dialog_ = new SubForm(TYPE_ITEM_USE);
                            // The item count is lowered here, before the confirmation opens, and
                            // the child receives the same item object.
                            item_.CountDown(1);
                            dialog_.item_ = item_;
                            dialog_.cloth_ = cloth;
                            return Push(dialog_);
                        }
                    }
                    if (apdat_.IsPushSoftLabel(3)) {
                        result_ = int.MaxValue;
                        return Pop();
                    }
                    // 服リスト
                } else if (type_ == TYPE_CLOTH_LIST) {
                    if (canvas_.CheckKeyPulse(1048576)) {
                        Cloth cloth = clothes_[page_][selectYi_][selectXi_];
                        // The list view only opens an info form; it sets no result.
                        if (true == cloth.visible_) {
                            SubForm subFrm = new SubForm(TYPE_CLOTH_INFO);
                            subFrm.cloth_ = cloth;
                            return Push(subFrm);
                        }
                    }
                    // 着せ替え
                } else if (type_ == TYPE_CHANGE_CLOTH) {
                    // The child's result is passed up as this form's result_. When it is not -1,
                    // it is replaced by the id of the cloth under the cursor, and this form closes
                    // in either case.
                    if (dialog_ != null) {
                        result_ = dialog_.result_;
                        dialog_ = null;
                        if (result_ != -1) {
                            Cloth cloth = clothes_[page_][selectYi_][selectXi_];
                            result_ = cloth.id_;
                        }
                        return Pop();
                    }
                    if (canvas_.CheckKeyPulse(1048576)) {
                        Cloth cloth = clothes_[page_][selectYi_][selectXi_];
                        // Type 19 receives the cloth under the cursor and this form's own chip_.
                        // Unlike the other pickers, no visible_ check is made here.
                        dialog_ = new SubForm(19);
                        dialog_.cloth_ = cloth;
                        dialog_.chip_ = chip_;
                        return Push(dialog_);
                    }
                }

                // Soft label 15 works the same way in every grid type and opens info for the
                // cursor's cloth when it is visible.
                if (apdat_.IsPushSoftLabel(15)) {
                    errLine_ = 30240;
                    Cloth cloth = clothes_[page_][selectYi_][selectXi_];
                    errLine_ = 30250;
                    if (cloth.visible_) {
                        errLine_ = 30260;
                        SubForm subFrm = new SubForm(TYPE_CLOTH_INFO);
                        subFrm.cloth_ = cloth;
                        errLine_ = 30270;
                        return Push(subFrm);
                    }
                    errLine_ = 30280;
                }

                // 雇用
            } else if (type_ == 14) {
                ++frame_;
                frame_ %= int.MaxValue;

                // Keys 65536 and 262144 cycle selHuman_ through humans_ by position, wrapping at
                // both ends.
                if (canvas_.CheckKeyPulse(65536)) {
                    int index = humans_.IndexOf(selHuman_);
                    --index;
                    if (index < 0) {
                        index = humans_.Size() - 1;
                    }
                    selHuman_ = (Human) humans_.ElementAt(index);
                }
                if (canvas_.CheckKeyPulse(262144)) {
                    int index = humans_.IndexOf(selHuman_);
                    ++index;
                    if (index >= humans_.Size()) {
                        index = 0;
                    }
                    selHuman_ = (Human) humans_.ElementAt(index);
                }
                // On page 0, select_ 0 to 2 are menu rows, and moving up from row 0 gives 3, which
                // switches to page 1. If the human has more than 10 talents it switches to page 2
                // instead. Going up from page 1 returns to row 2 of page 0, and from page 2 it
                // goes back to page 1.
                if (canvas_.CheckKeyRepeat(131072)) {
                    if (page_ == 0) {
                        select_ = (select_ - 1 + 4) % 4;
                        if (select_ > 2) {
                            page_ = 1;
                            if (selHuman_.chara_.talents_.Size() > 10) {
                                page_ = 2;
                            }
                        } else {
                            page_ = 0;
                        }
                    } else if (page_ == 1) {
                        select_ = 2;
                        page_ = 0;
                    } else {
                        page_ = 1;
                    }
                }
                // Going down from row 2 gives 3, which switches to page 1. From page 1 the cursor
                // goes to page 2 when the talents exceed 10, otherwise to row 0 of page 0. From
                // page 2 it returns to row 0 of page 0.
                if (canvas_.CheckKeyRepeat(524288)) {
                    if (page_ == 0) {
                        select_ = (select_ + 1 + 4) % 4;
                        if (select_ > 2) {
                            page_ = 1;
                        } else {
                            page_ = 0;
                        }
                    } else if (page_ == 1) {
                        select_ = 0;
                        page_ = 0;
                        if (selHuman_.chara_.talents_.Size() > 10) {
                            page_ = 2;
                        }
                    } else {
                        select_ = 0;
                        page_ = 0;
                    }
                }

                // Only page 0 rows act. Each one pops this menu before pushing the next form, so
                // the new form replaces the menu instead of stacking on it. Confirming on any
                // other page just closes the menu.
                if (canvas_.CheckKeyPulse(1048576)) {
                    if (page_ == 0) {
                        if (select_ == 0) {
                            SubForm subFrm = new SubForm(27);
                            subFrm.selHuman_ = selHuman_;
                            Pop();
                            return Push(subFrm);
                        } else if (select_ == 1) {
                            // The clerk change form starts on the human's current floor with the
                            // cursor on their slot.
                            SubForm subFrm = new SubForm(TYPE_CLERK_CHANGE);
                            subFrm.selHuman_ = selHuman_;
                            subFrm.floor_ = selHuman_.chargeFloor_;
                            subFrm.select_ = ClerkIndex(selHuman_);
                            Pop();
                            Push(subFrm);
                            // save_.ints[TYPE_REQUEST_CONFIRM] is a one-shot flag. Event 98 is
                            // pushed above the change form only while the flag is 0, and the flag
                            // is set to 1 right after.
                            if (apdat_.save_.ints[TYPE_REQUEST_CONFIRM] == 0) {
                                subFrm = apdat_.ExecEvent(98);
                                apdat_.save_.ints[TYPE_REQUEST_CONFIRM] = 1;
                                Push(subFrm);
                            }
                            return true;
                        } else if (select_ == 2) {
                            SubForm subFrm = new SubForm(16);
                            subFrm.selHuman_ = selHuman_;
                            Pop();
                            return Push(subFrm);
                        }
                    }
                    return Pop();
                }
                // 解雇
            } else if (type_ == 16) {
                int menuCount = 2;

                ++frame_;
                frame_ %= int.MaxValue;

                if (canvas_.CheckKeyPulse(65536)) {
                    // Two options, wrapping: from 0, key 65536 gives (0 - 1 + 2) % 2 = 1.
                    select_ = (select_ - 1 + menuCount) % menuCount;
                }
                if (canvas_.CheckKeyPulse(262144)) {
                    select_ = (select_ + 1 + menuCount) % menuCount;
                }
                if (canvas_.CheckKeyPulse(1048576)) {
                    // Option 0 dismisses; option 1 just closes the form.
                    if (select_ == 0) {
                        // 現在店員総数
                        int clerks = 0;
                        // Counts the clerks on all floors that would remain, skipping the selected
                        // human and anyone already dismissed. With one active clerk who is the
                        // selected one, the count is 0 and the dismissal is refused.
                        for (int i = 0; i < apdat_.clerks_.Length; ++i) {
                            for (int j = 0; j < apdat_.clerks_[i].Length; ++j) {
                                Human human = apdat_.clerks_[i][j];
                                if (human == selHuman_) {
                                    continue;
                                }
                                if (human.dismissal_) {
                                    continue;
                                }
                                ++clerks;
                            }
                        }
                        // 店員数チェック
                        if (clerks == 0) {
                            // 店員数0人の場合は解雇できない
                            return Push(MakeDialog("店員の数を0人にすること\nはできません"));
                        }

                        // ステータス
                        Character chara = selHuman_.chara_;
                        apdat_.SubMoney(5, chara.salary_); // 店員の給料半期分を支払い
                        selHuman_.dismissal_ = true; // 配属解除(期末処理で除外)
                        // Pending counter duty, route and script are cleared before the shop-out
                        // command is queued. The command is queued only if the human is inside the
                        // shop.
                        selHuman_.CancelCounterClerk();
                        selHuman_.CancelMoveRoute();
                        selHuman_.ClearScript();
                        if (selHuman_.inShop_) {
                            selHuman_.AddCommandShopOutClerk();
                        }
                        // Dismissal changes the active clerk set, so the shared averages and
                        // talent bonus are recomputed here.
                        apdat_.UpdateClerkParamAverage();
                        apdat_.UpdateTalentBonus();

                        // 解雇イベント
                        int eventNo = AppData.Random(AppData.EVENT_TALK_DISMISSALE.Length);
                        // A talk event is picked at random from EVENT_TALK_DISMISSALE and given
                        // the character id and the human's head, lower body and upper body values.
                        apdat_.ExecEvent(AppData.EVENT_TALK_DISMISSALE[eventNo], null, new int[]{ chara.id_, selHuman_.head_, selHuman_.bodyLower_, selHuman_.bodyUpper_ });
                    }
                    return Pop();
                }
                // 雇用
            } else if (type_ == 15) {
                ++frame_;
                frame_ %= int.MaxValue;
                ++frame2_;
                frame2_ %= int.MaxValue;

                // dialog_ being set means the employment talk form has closed. This hiring form
                // then closes too, and event 96 fires once, guarded by
                // save_.ints[TYPE_RANKING_LIST].
                if (dialog_ != null) {
                    dialog_ = null;
                    // 詳細は閉じる
                    Pop();
                    // イベント 初回開始
                    if (apdat_.save_.ints[TYPE_RANKING_LIST] == 0) {
                        // イベント表示
                        apdat_.ExecEvent(96);

                        apdat_.save_.ints[TYPE_RANKING_LIST] = 1;
                    }
                    return true;
                }

                // Moving off a candidate clears its new_ mark, and frame_ restarts at 0. The
                // selection wraps over humans_ in both directions.
                if (canvas_.CheckKeyRepeat(65536)) {
                    Human human = (Human) humans_.ElementAt(select_);
                    // 「新」削除
                    human.chara_.new_ = false;
                    frame_ = 0;
                    select_ = (select_ - 1 + humans_.Size()) % humans_.Size();
                }
                if (canvas_.CheckKeyRepeat(262144)) {
                    Human human = (Human) humans_.ElementAt(select_);
                    // 「新」削除
                    human.chara_.new_ = false;
                    frame_ = 0;
                    select_ = (select_ + 1) % humans_.Size();
                }

                if (canvas_.CheckKeyPulse(1048576)) {
                    frame_ = 0;
                    Human human = (Human) humans_.ElementAt(select_);
                    // ステータス
                    apdat_.AddHuman(human);

                    // A negative floor_ means no floor was chosen. The first enabled map whose
                    // clerk count is below its floorData.clerkLength_ capacity is used instead.
                    int floor = floor_;
                    if (floor < 0) {
                        for (int i = 0; i < apdat_.map_.Length; ++i) {
                            Map map = apdat_.map_[i];
                            if (!map.enable_) {
                                continue;
                            }
                            FloorData floorData = apdat_.floorData_[map.floorType_];
                            if (apdat_.clerks_[i].Length < floorData.clerkLength_) {
                                floor = i;
                                break;
                            }
                        }
                    }
                    // The human is appended to that floor's clerk array and told its floor, then
                    // the shared averages and talent bonus are recomputed to include them.
                    apdat_.clerks_[floor] = ArrayUtil.Add(apdat_.clerks_[floor], human);
                    human.EmployClerk(floor);
                    apdat_.UpdateClerkParamAverage();
                    apdat_.UpdateTalentBonus();

                    // GetTime is divided into hours: 30000 / 3600 = 8, which lies inside 8 to 22,
                    // so the new clerk is sent into the shop. The same happens at any hour while
                    // openShop_ is set.
                    int hour = apdat_.GetTime() / 3600;
                    if (apdat_.openShop_ || (hour >= 8 && hour <= 22)) {
                        human.AddCommandShopInClerk(0, true);
                    }

                    // The popup text fills its two placeholders from a tab-separated string of
                    // last name and floor name.
                    apdat_.AddPopup(StringUtil.Replace(LT("<co=0000FF><0>さん</co><1>に配属されました"), human.chara_.lastName_ + "\t" + Map.FLOOR_NAME[floor]), 80);
                    // ステータス
                    humans_.RemoveElement(human);
                    // The hired human is removed from the candidates before the talk form opens.
                    // Its closing is handled by the dialog_ block above.
                    dialog_ = MakeTalkForm(human.chara_.id_, human.chara_.commentEmployment_, null);
                    Push(dialog_);
                    // Hidden till then, as humans_ may be empty or shorter than select_.
                    untilActiveHide_ = true;
                    return true;
                }
                if (apdat_.IsPushSoftLabel(3)) {
                    // Cancelling also clears the new_ mark of the candidate under the cursor.
                    Human human = (Human) humans_.ElementAt(select_);
                    // 「新」削除
                    human.chara_.new_ = false;
                    return Pop();
                }
                // 店員
            } else if (type_ == 13 || type_ == TYPE_CLERK_LIST_ITEM || type_ == TYPE_CLERK_CHANGE) {
                ++frame_;
                frame_ %= int.MaxValue;
                // Returning from the item-use child: if the item count has reached 0, this list
                // closes.
                if (dialog_ != null) {
                    dialog_ = null;
                    if (item_.count_ == 0) {
                        return Pop();
                    }
                }

                // The per-floor lists are rebuilt every frame from apdat_.clerks_, skipping
                // dismissed humans and grouping by chargeFloor_. Changes made by child forms
                // therefore show up on the next frame.
                for (int i = 0; i < clerks_.Length; ++i) {
                    clerks_[i] = new Vector();
                }
                for (int i = 0; i < apdat_.clerks_.Length; ++i) {
                    for (int j = 0; j < apdat_.clerks_[i].Length; ++j) {
                        Human human = apdat_.clerks_[i][j];
                        if (human.dismissal_) {
                            continue;
                        }
                        clerks_[human.chargeFloor_].AddElement(human);
                    }
                }
                // 現在の階
                int floorType = apdat_.map_[floor_].floorType_;
                // 階情報
                FloorData floorData = apdat_.floorData_[floorType];

                // The cursor ranges over the floor's clerkLength_ slots, not only the occupied
                // ones. Slots at or past the clerk count are empty and lead to hiring or moving.
                if (canvas_.CheckKeyRepeat(131072)) {
                    select_ = (select_ - 1 + floorData.clerkLength_) % floorData.clerkLength_;
                }
                if (canvas_.CheckKeyRepeat(524288)) {
                    select_ = (select_ + 1) % floorData.clerkLength_;
                }
                // Floors step through 8 map slots, skipping disabled ones, and wrap at both ends.
                if (canvas_.CheckKeyPulse(65536)) {
                    while (true) {
                        floor_ = (floor_ - 1 + 8) % 8;
                        if (apdat_.map_[floor_].enable_)
                            break;
                    }
                    // 現在の階
                    floorType = apdat_.map_[floor_].floorType_;
                    // 階情報
                    floorData = apdat_.floorData_[floorType];
                    // The cursor is clamped to the new floor's capacity. For example, select 4 on
                    // a floor with 3 slots becomes 2.
                    if (select_ >= floorData.clerkLength_) {
                        select_ = floorData.clerkLength_ - 1;
                    }
                }
                if (canvas_.CheckKeyRepeat(262144)) {
                    while (true) {
                        floor_ = (floor_ + 1) % 8;
                        if (apdat_.map_[floor_].enable_)
                            break;
                    }
                    // 現在の階
                    floorType = apdat_.map_[floor_].floorType_;
                    // 階情報
                    floorData = apdat_.floorData_[floorType];
                    if (select_ >= floorData.clerkLength_) {
                        select_ = floorData.clerkLength_ - 1;
                    }
                }

                if (canvas_.CheckKeyPulse(1048576)) {
                    // 雇用
                    if (type_ == 13) {
                        SubForm subFrm = null;
                        // An occupied slot opens that clerk's menu. An empty slot opens hiring for
                        // this floor, but only if some employable character is not yet in any
                        // floor's clerk array.
                        if (select_ < clerks_[floor_].Size()) {
                            subFrm = new SubForm(14);
                            subFrm.selHuman_ = (Human) clerks_[floor_].ElementAt(select_);
                        }
                        else {
                            int recruit = 0;
                            for (int i = 0; i < apdat_.characters_.Length; ++i) {
                                Character chara = apdat_.characters_[i];
                                if (chara.employment_) {
                                    bool hired = false;
                                    for (int j = 0; j < apdat_.clerks_.Length; ++j) {
                                        // This search covers apdat_.clerks_ directly, so humans
                                        // marked dismissed still count as hired.
                                        for (int k = 0; k < apdat_.clerks_[j].Length; ++k) {
                                            Human human = apdat_.clerks_[j][k];
                                            if (human.chara_ == chara) {
                                                hired = true;
                                            }
                                        }
                                    }
                                    if (hired) {
                                        continue;
                                    }
                                    ++recruit;
                                }
                            }
                            if (recruit > 0) {
                                subFrm = new SubForm(15);
                                subFrm.floor_ = floor_;
                            } else {
                                subFrm = MakeDialog("雇用できる店員がいません。");
                            }
                        }
                        // キャラクター選択
                        return Push(subFrm);
                        // アイテムを使用する。
                    } else if (type_ == TYPE_CLERK_LIST_ITEM) {
                        if (select_ < clerks_[floor_].Size()) {
                            Human human = (Human) clerks_[floor_].ElementAt(select_);
                            if (human != null) {
                                // Item type 7 teaches a talent. It is refused once the human knows
                                // as many talents as apdat_.talents_ holds, and otherwise goes to
                                // its own form after event 84. This path does not lower the item
                                // count.
                                if (item_.type_ == 7) {
                                    // 才能の上限
                                    if (human.chara_.talents_.Size() == apdat_.talents_.Length) {
                                        return Push(MakeDialog("すべての才能を覚えています。"));
                                    }
                                    apdat_.ExecEvent(84);
                                    dialog_ = new SubForm(TYPE_TALENT_LITT_ITEM);
                                    dialog_.item_ = item_;
                                    dialog_.selHuman_ = human;
                                    return Push(dialog_);
                                }
                                // 使用確認
                                dialog_ = new SubForm(TYPE_ITEM_USE);
                                // For other items the count is lowered before the confirmation
                                // opens. The dialog_ block above closes this list when the count
                                // reaches 0.
                                item_.CountDown(1);
                                dialog_.item_ = item_;
                                dialog_.selHuman_ = human;
                                return Push(dialog_);
                            }
                        }
                        // 店員人事
                    } else if (type_ == TYPE_CLERK_CHANGE) {
                        // Moving onto the clerk's own floor is refused.
                        if (floor_ == selHuman_.chargeFloor_) {
                            return Push(MakeDialog("同じ階では入れ替えできません"));
                        }
                        // An occupied slot swaps the two clerks. selHuman_ moves from its floor to
                        // floor_, then the slot's human moves the other way, and both chargeFloor_
                        // values are updated.
                        if (select_ < clerks_[floor_].Size()) {
                            // 入れ替え先
                            Human human = (Human) clerks_[floor_].ElementAt(select_);

                            int floor = selHuman_.chargeFloor_;
                            // 変更元
                            apdat_.clerks_[floor] = ArrayUtil.Remove(apdat_.clerks_[floor], selHuman_);
                            apdat_.clerks_[floor_] = ArrayUtil.Add(apdat_.clerks_[floor_], selHuman_);
                            selHuman_.chargeFloor_ = floor_;

                            // 変更
                            apdat_.clerks_[floor_] = ArrayUtil.Remove(apdat_.clerks_[floor_], human);
                            apdat_.clerks_[floor] = ArrayUtil.Add(apdat_.clerks_[floor], human);
                            human.chargeFloor_ = floor;

                            // フォームを強制アップデート
                            SubForm subFrm = (SubForm) formMan_.GetForm(formMan_.GetFormsNum() - 2);
                            subFrm.floor_ = floor_;
                            subFrm.select_ = ClerkIndex(selHuman_);
                            return Pop();
                        } else {
                            // An empty slot moves selHuman_ alone, with no swap.
                            int floor = selHuman_.chargeFloor_;
                            // 変更元
                            apdat_.clerks_[floor] = ArrayUtil.Remove(apdat_.clerks_[floor], selHuman_);
                            apdat_.clerks_[floor_] = ArrayUtil.Add(apdat_.clerks_[floor_], selHuman_);
                            selHuman_.chargeFloor_ = floor_;

                            // フォームを強制アップデート
                            SubForm subFrm = (SubForm) formMan_.GetForm(formMan_.GetFormsNum() - 2);
                            subFrm.floor_ = floor_;
                            subFrm.select_ = ClerkIndex(selHuman_);
                            return Pop();
                        }
                    }
                }
                if (apdat_.IsPushSoftLabel(13)) {
                    int pageCount = 3;
                    // Soft label 13 cycles page_ through 0, 1 and 2.
                    page_ = (page_ + 1 + pageCount) % pageCount;
                }
            }
            // 戻る
            else {
                // Every other type_ is handled by _update2, whose return value is passed straight
                // back. The shared cancel check below is skipped for those types.
                return _update2();
            }

            // Every branch above that did not return ends here. This check closes the form with
            // result -1.
            if (apdat_.IsPushSoftLabel(3, 1048576)) {
                result_ = -1;
                formMan.Pop();
            }

            return true;
        }
    }
}
