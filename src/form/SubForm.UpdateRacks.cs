/*
 * Handles one frame of input for a set of sub-menu types, choosing the branch by type_ and handing
 * any type not matched here to _update3. Each branch reads keys from canvas_ and soft labels
 * through apdat_. It edits selection fields such as select_, select2_, select3_, page_ and value_,
 * and acts on apdat_.selChip_ or the save data in apdat_.save_. Follow-up screens are opened with
 * Push and closed with Pop. A branch that pushes a confirmation keeps it in dialog_ and reads
 * dialog_.result_ on a later call, after that form has closed. Branches that don't return fall
 * into a shared close check at the end, and the method returns what Push, Pop or _update3 give, or
 * true otherwise.
 */
using bririlin;
using java.util;
using java.lang;
using bririlin.unity.ui;
using UnityEngine;
using bririlin.unity.util;
using data;
using game;
using bririlin.unity;
using main;

namespace form
{
    //============================================
    // サブ画面
    //============================================
    public partial class SubForm : MyFormBase
    {
        //--------------------------------------------
        // 更新２
        //--------------------------------------------
        public bool _update2()
        {
            // Fetched up front but used only by the shared close check at the end of the method,
            // which pops through the manager instead of calling Pop().
            FormManager manager = FormManager.GetInstance();
            //--------------------
            // 商品リストアップ
            //--------------------
            if (type_ == 19)
            {
                // A key 1048576 pulse commits the choice, and when Config.DEBUG_CMD is on, holding
                // key 64 commits too. Both paths end in Pop whatever select_ is, so any row other
                // than 0 simply closes the menu.
                if (canvas_.CheckKeyPulse(1048576) ||
                    (bririlin.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(64)))
                {
                    if (select_ == 0)
                    {
                        // Row 0 replaces the rack's item with cloth_. The old item is detached
                        // first: its combination is deleted while chip_.cloth_ still points to it,
                        // then its reference count is lowered and the field cleared, so BuildRack
                        // starts from a rack with no item.
                        chip_.ResetOrder();
                        if (chip_.cloth_ != null)
                        {
                            chip_.DeleteClothCombination();
                            chip_.cloth_.DownRefCount();
                            chip_.cloth_ = null;
                        }
                        // After BuildRack, cloth_ has its make count raised and the chip's map
                        // recomputes combinations with true, so the new item is counted at once.
                        BuildRack(chip_, cloth_, false);
                        cloth_.UpMakeCount();
                        chip_.map_.UpdateClothCombination(true);
                    }
                    return Pop();
                }
            }
            else if (type_ == 20)
            {
                // Rows 0 to 4 take part in the cyclic movement. Row 5 is reached only by toggling
                // sideways from row 4 with key 65536 or 262144. select2_ holds the ordering mode,
                // modeAuto 0 or modeStop 1, and wraps modulo modeCount.
                int max = 5;
                // frame_ runs from 0 to 19 and wraps, e.g. 19 becomes 0.
                frame_ = (frame_ + 1) % 20;
                int modeCount = 2;
                int modeAuto = 0;
                int modeStop = 1;
                // dialog_ is set here only by the apply-to-all confirmation pushed below. Only
                // はい (0) applies the current mode to every display rack.
                if (dialog_ != null)
                {
                    // dialog_ is cleared before the answer is tested, so a non-zero answer just
                    // drops the dialog and this frame goes on with normal input.
                    int result = dialog_.result_;
                    dialog_ = null;
                    if (result == 0)
                    {
                        // Every equipment whose model has buildCategory_ 0 gets the mode shown
                        // now: StopOrder in stop mode, otherwise SetOrderAuto with the current
                        // value1_ and value_. Equipment without a model is skipped.
                        for (int j = 0; j < apdat_.allEquipments_.Size(); j++)
                        {
                            MapChip equip = (MapChip)apdat_.allEquipments_.ElementAt(j);
                            if (equip.model_ == null) continue;
                            if (equip.model_.buildCategory_ != 0) continue; //陳列棚でないものは処理しない
                            if (select2_ == modeStop)
                            {
                                equip.StopOrder();

                            }
                            else
                            {
                                equip.SetOrderAuto(value1_, value_);
                            }
                        }
                        Pop();
                        return true;
                    }
                }
                // Key 131072 moves the cursor one row back. In auto mode select_ is first clamped
                // to 4, so row 5 lands on 3 and row 0 wraps to 4. In stop mode only rows 0, 1 and
                // 4 are visited, in the cycle 0 to 4 to 1 to 0, and from any other row the key
                // does nothing.
                if (canvas_.CheckKeyRepeat(131072))
                {
                    if (select2_ == modeAuto)
                    {
                        if (select_ > 4) select_ = 4;
                        select_ = (select_ - 1 + max) % max;
                    }
                    else
                    {
                        if (select_ == 0)
                        {
                            select_ = 4;
                        }
                        else if (select_ == 1)
                        {
                            select_ = 0;
                        }
                        else if (select_ == 4)
                        {
                            select_ = 1;
                        }
                    }
                }
                // Key 524288 is the reverse. In auto mode (select_ + 1) % 5 wraps 4 to 0 and takes
                // row 5 to 1. In stop mode the cycle is 0 to 1 to 4 to 0.
                if (canvas_.CheckKeyRepeat(524288))
                {
                    if (select2_ == modeAuto)
                    {
                        select_ = (select_ + 1 + max) % max;
                    }
                    else
                    {
                        if (select_ == 0)
                        {
                            select_ = 1;
                        }
                        else if (select_ == 1)
                        {
                            select_ = 4;
                        }
                        else if (select_ == 4)
                        {
                            select_ = 0;
                        }
                    }
                }
                // Key 65536 raises values and key 262144 below lowers them, row by row: row 1
                // switches the mode, rows 2 and 3 step a number, and rows 4 and 5 swap with each
                // other.
                if (canvas_.CheckKeyRepeat(65536))
                {
                    // A mode change takes effect on apdat_.selChip_ at once, not on confirm:
                    // modeStop calls StopOrder and modeAuto calls SetOrderAuto with the current
                    // value1_ and value_. With two modes, subtracting one and adding modeCount
                    // just toggles between 0 and 1.
                    if (select_ == 1)
                    {
                        select2_ = (select2_ - 1 + modeCount) % modeCount;
                        if (select2_ == modeStop)
                        {
                            apdat_.selChip_.StopOrder();
                        }
                        else
                        {
                            apdat_.selChip_.SetOrderAuto(value1_, value_);
                        }
                        canvas_.ClearKeyBuffer();
                    }
                    else if (select_ == 2)
                    {
                        // The step is 10 to the power select3_, e.g. select3_ 2 gives 100. In this
                        // row the inner select_ == 2 test holds, so only value_ changes, capped at
                        // save_.ints[TYPE_MAKER_DETAIL]: with a cap of 250 and value_ 200, a step
                        // of 100 leaves 250.
                        int step = 1;
                        for (int i = 0; i < select3_; i++) step *= 10;
                        if (select_ == 2)
                        {
                            value_ += step;
                            if (value_ > apdat_.save_.ints[TYPE_MAKER_DETAIL])
                            {
                                value_ = apdat_.save_.ints[TYPE_MAKER_DETAIL];
                            }
                        }
                        else
                        {
                            value1_ += step;
                            if (value1_ > apdat_.save_.ints[TYPE_MAKER_DETAIL])
                            {
                                value1_ = apdat_.save_.ints[TYPE_MAKER_DETAIL];
                            }
                        }
                    }
                    else if (select_ == 3)
                    {
                        // In row 3 the inner select_ == 2 test doesn't hold, so only value1_
                        // changes, with the same power-of-ten step and the same cap.
                        int step = 1;
                        for (int i = 0; i < select3_; i++) step *= 10;
                        if (select_ == 2)
                        {
                            value_ += step;
                            if (value_ > apdat_.save_.ints[TYPE_MAKER_DETAIL])
                            {
                                value_ = apdat_.save_.ints[TYPE_MAKER_DETAIL];
                            }
                        }
                        else
                        {
                            value1_ += step;
                            if (value1_ > apdat_.save_.ints[TYPE_MAKER_DETAIL])
                            {
                                value1_ = apdat_.save_.ints[TYPE_MAKER_DETAIL];
                            }
                        }
                    }
                    else if (select_ == 4 || select_ == 5)
                    {
                        // Rows 4 and 5 swap with each other whichever key is used, so the pair
                        // acts as a two-way choice.
                        if (select_ == 4)
                        {
                            select_ = 5;
                        }
                        else if (select_ == 5)
                        {
                            select_ = 4;
                        }
                    }
                }
                // Mirror of the 65536 handling. The mode toggles the same way, rows 2 and 3
                // subtract the step and floor at 0 instead of capping, and rows 4 and 5 swap.
                if (canvas_.CheckKeyRepeat(262144))
                {
                    if (select_ == 1)
                    {
                        select2_ = (select2_ + 1 + modeCount) % modeCount;
                        if (select2_ == modeStop)
                        {
                            apdat_.selChip_.StopOrder();
                        }
                        else
                        {
                            apdat_.selChip_.SetOrderAuto(value1_, value_);
                        }
                        canvas_.ClearKeyBuffer();
                    }
                    else if (select_ == 2)
                    {
                        // Example: value_ 30 with select3_ 1 subtracts 10 to give 20, while value_
                        // 5 minus 10 is floored to 0.
                        int step = 1;
                        for (int i = 0; i < select3_; i++) step *= 10;
                        if (select_ == 2)
                        {
                            value_ -= step;
                            if (value_ < 0)
                            {
                                value_ = 0;
                            }
                        }
                        else
                        {
                            value1_ -= step;
                            if (value1_ < 0)
                            {
                                value1_ = 0;
                            }
                        }
                    }
                    else if (select_ == 3)
                    {
                        // As in row 2, but the else path runs, so only value1_ is lowered.
                        int step = 1;
                        for (int i = 0; i < select3_; i++) step *= 10;
                        if (select_ == 2)
                        {
                            value_ -= step;
                            if (value_ < 0)
                            {
                                value_ = 0;
                            }
                        }
                        else
                        {
                            value1_ -= step;
                            if (value1_ < 0)
                            {
                                value1_ = 0;
                            }
                        }
                    }
                    else if (select_ == 4 || select_ == 5)
                    {
                        if (select_ == 4)
                        {
                            select_ = 5;
                        }
                        else if (select_ == 5)
                        {
                            select_ = 4;
                        }
                    }
                }
                // Confirm key. If the selected rack's item is not being manufactured, the key just
                // closes the screen before any row is looked at.
                if (canvas_.CheckKeyPulse(1048576))
                {
                    if (!apdat_.selChip_.cloth_.IsManufacturing())
                    {
                        return Pop();
                    }
                    // Row 0 opens the item-change form for the selected chip on top of this one.
                    if (select_ == 0)
                    {
                        // 商品変更
                        SubForm sub = new SubForm(TYPE_CHANGE_CLOTH);
                        sub.chip_ = apdat_.selChip_;
                        return Push(sub);
                    }
                    else if (select_ == 4 || select_ == 5)
                    {
                        // Rows 4 and 5 both save auto ordering with the current values first, so
                        // the setting is kept whatever happens in the later steps.
                        apdat_.selChip_.SetOrderAuto(value1_, value_);
                        // Row 4 replaces this screen with a type 21 form for the chip's item. Pop
                        // runs before Push, so closing that form returns to whatever was under
                        // this one. On the first visit, when save_.ints[TYPE_RANKING_CONFIRM] is
                        // 0, the form from ExecEvent(22) is pushed above it and the flag set to 1,
                        // so that event shows once per save.
                        if (select_ == 4)
                        {
                            SubForm confirmForm = new SubForm(21); // 陳列商品確認サブメニュー
                            MapChip selChip = apdat_.selChip_;
                            confirmForm.cloth_ = selChip.cloth_;
                            Pop();
                            Push(confirmForm);
                            if (apdat_.save_.ints[TYPE_RANKING_CONFIRM] == 0)
                            {
                                SubForm subform = apdat_.ExecEvent(22);
                                apdat_.save_.ints[TYPE_RANKING_CONFIRM] = 1;
                                Push(subform);
                            }
                            return true;
                        }
                        else
                        {
                            // Row 5 asks before copying the setting to every rack, and the answer
                            // is handled at the top of this branch on a later call. In English, a
                            // doubled <br> in the translated text is reduced to one.
                            string message = MyFormBase.LT("入荷設定を全商品に\n適用しますか？");
                            if (Language.English())
                            {
                                message = message.Replace("<br><br>", "<br>");
                            }
                            dialog_ = MakeDialog(message, BUTTONSTR_HAI_IIE);
                            return Push(dialog_);
                        }
                    }
                }
                // Soft label 3 closes the screen. In auto mode it saves SetOrderAuto with the
                // current values first, while in stop mode the StopOrder done on toggling stands.
                if (apdat_.IsPushSoftLabel(3))
                {
                    if (select2_ == modeAuto)
                    {
                        apdat_.selChip_.SetOrderAuto(value1_, value_);
                        return Pop();
                    }
                    return Pop();
                }
            }
            //--------------------
            // 陳列商品確認サブメニュー
            //--------------------
            else if (type_ == 21)
            {
                // Three rows: row 0 sets the quantity in value_, row 1 confirms, and row 2 picks
                // in select2_ between the selected rack (0) and all racks in chips_ (1). frame_
                // cycles from 0 to 19.
                int max = 3;
                frame_ = (frame_ + 1) % 20;
                if (canvas_.CheckKeyRepeat(65536))
                {
                    if (select_ == 0)
                    {
                        // Row 0 steps value_ by 10 to the power select3_, capped at
                        // save_.ints[TYPE_MAKER_DETAIL]. Key 262144 below lowers it with a floor
                        // of 0.
                        int step = 1;
                        for (int i = 0; i < select3_; i++) step *= 10;
                        value_ += step;
                        if (value_ > apdat_.save_.ints[TYPE_MAKER_DETAIL])
                        {
                            value_ = apdat_.save_.ints[TYPE_MAKER_DETAIL];
                        }
                    }
                    else if (select_ == 2)
                    {
                        // With two choices, adding or subtracting one modulo 2 both toggle, so
                        // either key flips select2_.
                        select2_ = (select2_ + 1 + 2) % 2;
                        canvas_.ClearKeyBuffer();
                    }
                }
                if (canvas_.CheckKeyRepeat(262144))
                {
                    if (select_ == 0)
                    {
                        int step = 1;
                        for (int i = 0; i < select3_; i++) step *= 10;
                        value_ -= step;
                        if (value_ < 0)
                        {
                            value_ = 0;
                        }
                    }
                    else if (select_ == 2)
                    {
                        select2_ = (select2_ - 1 + 2) % 2;
                        canvas_.ClearKeyBuffer();
                    }
                }
                // Keys 131072 and 524288 move the cursor through rows 0 to 2 with wrap-around,
                // e.g. row 0 back to row 2.
                if (canvas_.CheckKeyRepeat(131072))
                {
                    select_ = (select_ - 1 + max) % max;
                }
                if (canvas_.CheckKeyRepeat(524288))
                {
                    select_ = (select_ + 1 + max) % max;
                }
                if (canvas_.CheckKeyPulse(1048576))
                {
                    // Confirming on row 1 with value_ 0 only closes the form, and nothing is
                    // ordered or charged.
                    if (select_ == 1)
                    {
                        if (value_ > 0)
                        {
                            int price;
                            if (select2_ == 0)
                            {
                                // 個別設定
                                price = apdat_.selChip_.SetOrderManual(value_);
                                // SetOrderManual returns the price it took. A result of 0 is
                                // treated as a failed purchase and shows the shortage dialog,
                                // leaving this form open.
                                if (price == 0)
                                {
                                    return Push(MakeDialog("お金が足りません。"));

                                }
                            }
                            else
                            {
                                // 全体設定
                                // 全体設定の料金を計算する
                                long total = 0;
                                // The cost is summed over chips_ with an item and orderPeriod_ >=
                                // 0 as value_ * prime cost, what each order below takes. The check
                                // runs before any chip is changed, so a shortfall leaves every rack
                                // untouched.
                                for (int i = 0; i < chips_.Size(); i++)
                                {
                                    MapChip chip = (MapChip)chips_.ElementAt(i);
                                    if (chip == null) continue;
                                    if (chip.cloth_ == null) continue;
                                    if (chip.orderPeriod_ >= 0)
                                    {
                                        // The product is computed in long. For example, value_ 3
                                        // on two racks with prime costs 500 and 800 adds up to
                                        // 3900.
                                        total += (long)value_ * chip.cloth_.GetPrimeCost();
                                    }
                                }
                                // お金が足りない場合
                                if (apdat_.save_.lngs[0] < total)
                                {
                                    return Push(MakeDialog("お金が足りません。"));

                                }
                                // Orders value_ on each chip that has an item, once the total has
                                // passed the money check.
                                for (int i = 0; i < chips_.Size(); i++)
                                {
                                    MapChip chip = (MapChip)chips_.ElementAt(i);
                                    if (chip == null) continue;
                                    if (chip.cloth_ == null) continue;
                                    chip.SetOrderManual(value_);
                                }

                            }
                            // After a successful order, event 23 runs the first time (when
                            // save_.ints[TYPE_COORDINATE_CONFIRM] is 0, which is then set to 1)
                            // and event 24 every later time. The form then closes.
                            if (apdat_.save_.ints[TYPE_COORDINATE_CONFIRM] == 0)
                            {
                                apdat_.ExecEvent(23);
                                apdat_.save_.ints[TYPE_COORDINATE_CONFIRM] = 1;
                            }
                            else
                            {
                                apdat_.ExecEvent(24);
                            }
                            return Pop();
                        }
                        else
                        {
                            return Pop();
                        }
                    }
                }
                if (apdat_.IsPushSoftLabel(3))
                {
                    return Pop();
                }
            }
            //--------------------
            // 置物サブメニュー
            //--------------------
            else if (type_ == 22)
            {
                // Display racks (buildCategory_ 0) use two pages, with rows 0 and 1 reachable only
                // on page 0 and row 2 set whenever the page flips. rowCount covers only rows 0 and
                // 1. Other equipment only flips pages.
                int rowCount = 2;
                int pageCount = 2;
                // While the chip's state_ is 7, 11 or 12, navigation is ignored and key 1048576
                // only closes the menu. Soft label 12 below is still checked.
                if (apdat_.selChip_.state_ == 7 ||
                    apdat_.selChip_.state_ == 12 ||
                    apdat_.selChip_.state_ == 11)
                {
                    if (canvas_.CheckKeyPulse(1048576))
                    {
                        return Pop();
                    }
                }
                else
                {
                    if (apdat_.selChip_.model_.buildCategory_ == 0)
                    {
                        // On rows 0 and 1, keys 65536 and 262144 toggle between them.
                        if (select_ == 0 || select_ == 1)
                        {
                            if (canvas_.CheckKeyRepeat(65536))
                            {
                                select_ = (select_ - 1 + rowCount) % rowCount;
                            }
                            if (canvas_.CheckKeyRepeat(262144))
                            {
                                select_ = (select_ + 1 + rowCount) % rowCount;
                            }
                        }
                        // Key 131072: from row 0 or 1 on page 0 the cursor goes to row 2 on the
                        // same page. Otherwise the page flips and the cursor lands on row 2, e.g.
                        // page 0 row 2 goes to page 1 row 2.
                        if (canvas_.CheckKeyRepeat(131072))
                        {
                            if (page_ == 0 &&
                                (select_ == 0 || select_ == 1))
                            {
                                select_ = 2;
                            }
                            else
                            {
                                page_ = (page_ - 1 + pageCount) % pageCount;
                                select_ = 2;
                            }
                        }
                        // Key 524288: from row 2 on page 0 the cursor returns to row 0. From
                        // anywhere else the page flips with the cursor on row 2.
                        if (canvas_.CheckKeyRepeat(524288))
                        {
                            if (page_ == 0 && select_ == 2)
                            {
                                select_ = 0;

                            }
                            else
                            {
                                page_ = (page_ + 1 + pageCount) % pageCount;
                                select_ = 2;
                            }
                        }
                    }
                    else
                    {
                        if (canvas_.CheckKeyRepeat(131072))
                        {
                            page_ = (page_ - 1 + pageCount) % pageCount;
                        }
                        if (canvas_.CheckKeyRepeat(524288))
                        {
                            page_ = (page_ + 1 + pageCount) % pageCount;
                        }
                    }
                    // The contract-item rack model is pinned to page 0 each frame after
                    // navigation, so its page keys have no lasting effect.
                    if (apdat_.selChip_.model_.id_ == TYPE_CONTRACT_CLOTH)//契約品設置棚
                    {
                        page_ = 0;
                    }
                    // Actions fire only on page 0.
                    if (canvas_.CheckKeyPulse(1048576) && page_ == 0)
                    {
                        // Row 0 starts moving the chip. A register model (id 36 or 37) with a
                        // queue or assigned clerks can't be changed. A finished register can't be
                        // moved when GetCounterCount() is 1 or less, so the shop keeps one.
                        if (select_ == 0)
                        {
                            MapChip chip = apdat_.selChip_;
                            if (chip.model_.id_ == 36 ||
                                chip.model_.id_ == 37 ||
                                chip.model_.id_ == 36) //レジの場合
                            {
                                if (chip.GetQueueNum() > 0 || chip.clerks_.Size() > 0)//接客中なら
                                {
                                    return Push(MakeDialog("接客中は\n変更できません。"));
                                }
                            }
                            bool movable = true;
                            if (chip.IsBuildFinish())
                            {
                                if (chip.model_.id_ == 36 ||
                                    chip.model_.id_ == 37) //レジの場合
                                {
                                    if (apdat_.GetCounterCount() <= 1) //ひとつしかない場合
                                    {
                                        movable = false;
                                    }
                                }
                            }
                            if (movable)
                            {
                                if (page_ == 0)
                                {
                                    // Moving hands the chip to apdat_.changeChip_, switches the
                                    // game form to state 3 and sets the current floor to the
                                    // chip's floor, then closes.
                                    apdat_.changeChip_ = apdat_.selChip_;
                                    apdat_.frmGame_.ChangeState(3);
                                    apdat_.floor_ = apdat_.selChip_.map_.floor_;
                                    return Pop();

                                }
                            }
                            else
                            {
                                return Push(MakeDialog("レジを壊せません。\nお店に１つは必要です。"));

                            }
                        }
                        else if (select_ == 1)
                        {
                            // Row 1 closes this menu first, then pushes in its place either the
                            // level-maximum dialog (cloth_.lv_ 5 or higher) or the reinforcement
                            // form for the rack and its item. For other equipment it only closes.
                            Pop();
                            if (apdat_.selChip_.model_.buildCategory_ == 0)//陳列棚の場合
                            {
                                if (apdat_.selChip_.cloth_.lv_ >= 5)
                                {
                                    return Push(MakeDialog("レベルが最大です。"));
                                }
                                else
                                {
                                    SubForm reinforceForm = new SubForm(TYPE_REINFORCEMENT_RACK);
                                    reinforceForm.chip_ = apdat_.selChip_;
                                    reinforceForm.cloth_ = apdat_.selChip_.cloth_;
                                    return Push(reinforceForm);
                                }
                            }
                        }
                        else if (select_ == 2)
                        {
                            // Row 2 opens the item-change form for the chip.
                            SubForm sub = new SubForm(TYPE_CHANGE_CLOTH);
                            sub.chip_ = apdat_.selChip_;
                            return Push(sub);
                        }
                    }
                }
                // Soft label 12 removes the chip in any state, with the same register rules as
                // moving. Removal sets the floor, starts destruction, refreshes the chip's
                // parameters, returns the game form to state 0, plays sound 25 and closes.
                if (apdat_.IsPushSoftLabel(12))
                {
                    MapChip chip = apdat_.selChip_;
                    if (chip.model_.id_ == 36 ||
                        chip.model_.id_ == 37 ||
                        chip.model_.id_ == 36) //レジの場合
                    {
                        if (chip.GetQueueNum() > 0 || chip.clerks_.Size() > 0)//接客中なら
                        {
                            return Push(MakeDialog("接客中は\n変更できません。"));
                        }
                    }
                    bool removable = true;
                    if (chip.IsBuildFinish())
                    {
                        if (chip.model_.id_ == 36 ||
                            chip.model_.id_ == 37) //レジの場合
                        {
                            if (apdat_.GetCounterCount() <= 1) //ひとつしかない場合
                            {
                                removable = false;
                            }
                        }
                    }
                    if (removable)
                    {
                        apdat_.floor_ = apdat_.selChip_.map_.floor_;
                        apdat_.selChip_.StartDestroy();
                        apdat_.selChip_.UpdateParameters();
                        apdat_.frmGame_.ChangeState(0);
                        apdat_.PlaySe(25);
                        return Pop();

                    }
                    else
                    {
                        return Push(MakeDialog("レジを壊せません。\nお店に１つは必要です。"));

                    }
                }
            }
            //--------------------
            // 置物の詳細
            //--------------------
            else if (type_ == TYPE_BUILD_DETAIL)
            {
                // Pages flip only for a model with a positive price or one that isn't a display
                // rack, and the contract-item rack is kept on page 0. Closing is left to the
                // shared check after the branches.
                int pageCount = 2;
                if (model_.price_ > 0 || model_.buildCategory_ != 0)
                {
                    if (canvas_.CheckKeyRepeat(131072))
                    {
                        page_ = (page_ - 1 + pageCount) % pageCount;
                    }
                    if (canvas_.CheckKeyRepeat(524288))
                    {
                        page_ = (page_ + 1 + pageCount) % pageCount;
                    }
                }

                if (model_.id_ == TYPE_CONTRACT_CLOTH)//契約品設置棚
                {
                    page_ = 0;
                }
            }
            //--------------------
            // 従業員入れ替え
            //--------------------
            else if (type_ == 24)
            {
                // frame_ wraps at int.MaxValue, so it keeps counting without going negative.
                frame_ = (frame_ + 1) % int.MaxValue;
                if (canvas_.CheckKeyRepeat(65536))
                {
                    // Keys 65536 and 262144 step chara_ through characters_ with wrap-around. If
                    // chara_ isn't in the list, IndexOf gives -1, so in a list of 3 the forward
                    // step lands on index 0 and the backward step on index 1.
                    int index = characters_.IndexOf(chara_);
                    int previous = (index - 1 + characters_.Size()) % characters_.Size();
                    chara_ = (Character)characters_.ElementAt(previous);
                }
                else if (canvas_.CheckKeyRepeat(262144))
                {
                    int index = characters_.IndexOf(chara_);
                    int next = (index + 1 + characters_.Size()) % characters_.Size();
                    chara_ = (Character)characters_.ElementAt(next);
                }
                int pageCount = 2;
                if (canvas_.CheckKeyRepeat(131072))
                {
                    page_ = (page_ - 1 + pageCount) % pageCount;
                }
                if (canvas_.CheckKeyRepeat(524288))
                {
                    page_ = (page_ + 1 + pageCount) % pageCount;
                }
                // Closes when IsPushSoftLabel(3, 1048576) reports true.
                if (apdat_.IsPushSoftLabel(3, 1048576))
                {
                    return Pop();
                }
            }
            //--------------------
            // 要望リスト
            //--------------------
            else if (type_ == 25)
            {
                // dialog_ here is the request detail form pushed below. That form sets result_ to
                // 0 when a request was acted on and to -1 when left with soft label 3, so any
                // result other than -1 closes this list as well.
                if (dialog_ != null)
                {
                    int result = dialog_.result_;
                    dialog_ = null;
                    if (result != -1)
                    {
                        return Pop();
                    }
                }
                // The list shows 3 rows starting at scrollValue_, and select_ wraps over
                // scrollMaximum_ entries with the window following it.
                int visibleRows = 3;
                if (canvas_.CheckKeyRepeat(131072))
                {
                    if (scrollMaximum_ > 0)
                    {
                        select_ = (select_ - 1 + scrollMaximum_) % scrollMaximum_;
                    }
                    // Moving up past the top visible row scrolls by one. Wrapping from row 0 to
                    // the last row jumps the window to the end: with 5 entries at row 0, select_
                    // becomes 4 and scrollValue_ 2, showing rows 2 to 4.
                    if (select_ - scrollValue_ < 0)
                    {
                        scrollValue_--;
                    }
                    else if (select_ == scrollMaximum_ - 1 && scrollMaximum_ > visibleRows)
                    {
                        scrollValue_ = scrollMaximum_ - visibleRows;
                    }
                }
                if (canvas_.CheckKeyRepeat(524288))
                {
                    if (scrollMaximum_ > 0)
                    {
                        select_ = (select_ + 1 + scrollMaximum_) % scrollMaximum_;
                    }
                    // Moving down past the third visible row scrolls so the cursor is the bottom
                    // row, e.g. select_ 3 with scrollValue_ 0 gives scrollValue_ 1. Wrapping back
                    // to row 0 resets the window to the top.
                    if (select_ - scrollValue_ >= visibleRows)
                    {
                        scrollValue_ = select_ - (visibleRows - 1);
                    }
                    if (select_ == 0)
                    {
                        scrollValue_ = 0;
                    }
                }
                if (canvas_.CheckKeyPulse(1048576))
                {
                    // Confirm opens the detail for the selected request and keeps it in dialog_,
                    // so its result is read when control returns.
                    dialog_ = new SubForm(TYPE_REQUEST_DETAIL);
                    dialog_.request_ = (RequestData)requests_.ElementAt(select_);
                    return Push(dialog_);
                }
                if (apdat_.IsPushSoftLabel(3))
                {
                    return Pop();
                }
            }
            //--------------------
            // 要望詳細
            //--------------------
            else if (type_ == TYPE_REQUEST_DETAIL)
            {
                // frame_ wraps at 2147483647, as in the staff screen.
                frame_ = ((frame_ + 1) % 2147483647);
                // dialog_ is either a yes/no dialog or a coordinate or shop-enlarging form pushed
                // by the confirm handling below. Answer 0 carries out the request, and the form
                // type is tested before request_.type_, so those two forms are matched by their
                // own type.
                if (dialog_ != null)
                {
                    int result = dialog_.result_;
                    if (result == 0)
                    {
                        if (dialog_.type_ == TYPE_COORDINATE)
                        {
                            request_.Start();
                        }
                        else if (dialog_.type_ == TYPE_ENLARGE_SHOP)
                        {
                            request_.Start();
                        }
                        else if (request_.type_ == 1)
                        {
                            // Type 1 starts the request and sets its stage on its floor's map,
                            // then refreshes the visitor list.
                            int floorNum = request_.GetFloor();
                            int stageID = request_.GetStageID();
                            request_.Start();
                            apdat_.map_[floorNum].SetStage(stageID);
                            apdat_.UpdateVistorList(false);
                        }
                        else if (request_.type_ == 6)
                        {
                            // Type 6 records the floor and floor data to work on, with
                            // enlargeType_ 1. eventWaitMonth_ depends on the hour from GetTime()
                            // in seconds: 30000 gives hour 8, so it is 1, and anything under 28800
                            // gives 0.
                            request_.Start();
                            apdat_.enlargeFloor_ = request_.GetFloor();
                            apdat_.enlargeFloorType_ = request_.GetFloorDataID();
                            apdat_.enlargeType_ = 1;
                            int time = apdat_.GetTime();
                            int hour = time / 3600;
                            if (hour < 8)
                            {
                                apdat_.eventWaitMonth_ = 0;

                            }
                            else
                            {
                                apdat_.eventWaitMonth_ = 1;
                            }
                        }
                        else if (request_.type_ == 5)
                        {
                            // Type 5 sets state_ to 2 directly instead of calling Start. Its price
                            // is charged here through SubMoney with 4, and only when positive.
                            request_.state_ = 2;
                            if (request_.price_ > 0)
                            {
                                apdat_.SubMoney(4, request_.price_);
                            }
                        }
                        else if (request_.type_ == 3)
                        {
                            request_.Start();
                        }
                        else if (request_.type_ == 0)
                        {
                            // 要望の承諾
                            request_.Start();
                            // Type 0 is started and then finished with true in the same step.
                            request_.Finish(true);
                        }
                        // result_ 0 tells the request list under this form to close too.
                        dialog_ = null;
                        result_ = 0;
                        return Pop();

                    }
                    else
                    {
                        // Any other answer only drops dialog_, and the detail stays open.
                        dialog_ = null;
                    }
                }
                // Keys 65536 and 262144 browse the neighbouring entries of requests_, wrapping at
                // both ends.
                if (canvas_.CheckKeyRepeat(65536))
                {
                    int index = (requests_.IndexOf(request_) - 1 + requests_.Size()) % requests_.Size();
                    request_ = ((RequestData)requests_.ElementAt(index));
                }
                else if (canvas_.CheckKeyRepeat(262144))
                {
                    int index = (requests_.IndexOf(request_) + 1 + requests_.Size()) % requests_.Size();
                    request_ = ((RequestData)requests_.ElementAt(index));
                }
                if (canvas_.CheckKeyPulse(1048576))
                {
                    // Confirm runs a chain of checks before asking. A request already in state 2
                    // just closes. Any other visible request in state 2 blocks with a message. A
                    // non-negative price above the money in save_.lngs[0] blocks too.
                    if (request_.state_ == 2)
                    {
                        // 実行中の場合は確認しない
                        return Pop();
                    }
                    for (int i = 0; i < apdat_.requestData_.Length; i++)
                    {
                        if (apdat_.requestData_[i].visible_ && apdat_.requestData_[i].state_ == 2)
                        {
                            return Push(MakeDialog("他の計画を実行中です"));
                        }
                    }
                    if (request_.price_ >= 0 && apdat_.save_.lngs[0] < request_.price_)
                    {
                        return Push(MakeDialog("お金が足りません。"));
                    }
                    if (request_.type_ == 0)
                    {
                        // Type 0 asks for acceptance with a yes/no dialog, and the answer is
                        // handled at the top of this branch.
                        dialog_ = MakeDialog("要望を引き受けますか。", BUTTONSTR_HAI_IIE);
                        return Push(dialog_);
                    }
                    else if (request_.type_ == 1)
                    {
                        int floorNum = request_.GetFloor();
                        // Any stage other than 2147483647 on the request's floor is treated as an
                        // event already running.
                        if (apdat_.map_[floorNum].stage_ != 2147483647)
                        {
                            return Push(MakeDialog("現在イベントを実行中です"));
                        }
                        dialog_ = MakeDialog("イベントを開催しますか。", BUTTONSTR_HAI_IIE);
                        return Push(dialog_);
                    }
                    else if (request_.type_ == 2)
                    {
                        // Type 2 runs the coordinate's pre-event first when it isn't -1, passing
                        // the character's id and its head, lower and upper body values. It then
                        // opens the coordinate form for that character.
                        Coordinate coordinate = request_.GetCoordinate();
                        if (coordinate.preCoordinateEvent_ != -1)
                        {
                            Character chara = apdat_.characters_[request_.chara_];
                            apdat_.ExecEvent(coordinate.preCoordinateEvent_, null, new int[] { chara.id_, chara.GetHead(false), chara.GetBodyLower(false), chara.GetBodyUpper(false) });
                        }
                        dialog_ = new SubForm(TYPE_COORDINATE);
                        dialog_.coordinate_ = request_.GetCoordinate();
                        dialog_.chara_ = apdat_.characters_[request_.chara_];
                        return Push(dialog_);
                    }
                    else if (request_.type_ == 4)
                    {
                        // Types 4 and 6 are refused while enlargeFloor_ is not 2147483647.
                        // enlargeType_ 0 picks the 増築 message and any other value the 改築 one.
                        if (apdat_.enlargeFloor_ != 2147483647)
                        {
                            if (apdat_.enlargeType_ == 0)
                            {
                                return Push(MakeDialog("現在増築中のため\n実行できません。"));
                            }
                            return Push(MakeDialog("現在改築中のため\n実行できません。"));
                        }
                        // The floor to add is the first one in Map.ENLARGE_FLOOR_SEQUENCE whose
                        // map is not enabled. When every floor there is enabled, the key does
                        // nothing and the form stays open.
                        int enlargeFloor = -1;
                        for (int j = 0; j < Map.ENLARGE_FLOOR_SEQUENCE.Length; j++)
                        {
                            int floor = Map.ENLARGE_FLOOR_SEQUENCE[j];
                            if (!apdat_.map_[floor].enable_)
                            {
                                enlargeFloor = floor;
                                break;
                            }
                        }
                        if (enlargeFloor == -1)
                        {
                            return true;
                        }
                        dialog_ = new SubForm(TYPE_ENLARGE_SHOP);
                        dialog_.floor_ = enlargeFloor;
                        return Push(dialog_);
                    }
                    else if (request_.type_ == 6)
                    {
                        if (apdat_.enlargeFloor_ != 2147483647)
                        {
                            if (apdat_.enlargeType_ == 0)
                            {
                                return Push(MakeDialog("現在増築中のため\n実行できません。"));

                            }
                            return Push(MakeDialog("現在改築中のため\n実行できません。"));
                        }
                        dialog_ = MakeDialog("計画を実行しますか。", BUTTONSTR_HAI_IIE);
                        return Push(dialog_);
                    }
                    else if (request_.type_ == 5)
                    {
                        // Types 5 and 3 ask with a yes/no dialog before anything is done.
                        dialog_ = MakeDialog("エレベーターを\n設置しますか。", BUTTONSTR_HAI_IIE);
                        return Push(dialog_);
                    }
                    else if (request_.type_ == 3)
                    {
                        dialog_ = MakeDialog("通路を設置しますか。", BUTTONSTR_HAI_IIE);
                        return Push(dialog_);
                    }
                }
                // Soft label 3 closes with result_ -1 so the list stays open. When value_ is -1,
                // the request is marked new_ and event TYPE_MAKER_FRIENDSHIP runs before closing.
                if (apdat_.IsPushSoftLabel(3))
                {
                    if (value_ == -1)
                    {
                        request_.new_ = true;
                        apdat_.ExecEvent(TYPE_MAKER_FRIENDSHIP);
                    }
                    result_ = -1;
                    return Pop();
                }
            }
            else
            {
                // Every other type_ goes to _update3, whose result is returned directly, skipping
                // the shared check below.
                return _update3();
            }
            // Shared close for each branch above that didn't return. When IsPushSoftLabel(3,
            // 1048576) reports true, result_ is set to -1 and the form is popped through
            // FormManager, and the method still returns true.
            if (apdat_.IsPushSoftLabel(3, 1048576))
            {
                result_ = -1;
                manager.Pop();
            }
            return true;
        }
    }
}
