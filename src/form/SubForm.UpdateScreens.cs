/*
 * Handles one frame of input for many SubForm screen kinds: _update3 branches on type_, advances
 * frame_ as a timer, reads key codes from canvas_ and soft labels through apdat_, and passes any
 * type it does not match to _update4. Screens open each other by pushing a new SubForm that
 * carries state such as item_, selHuman_, talent_, maker_ or chip_. A screen that pushes a yes/no
 * dialog keeps it in dialog_ and reads its result_ on a later update. Several screens ignore
 * confirmation until frame_ passes a threshold, and fire one-time events guarded by flags in
 * apdat_.save_.ints. Branches that fall through share an exit where IsPushSoftLabel(3, 1048576)
 * closes the screen with result_ -1.
 */
namespace form
{
    using System;
    using data;
    using game;
    using java.util;
    using bririlin.common;
    using bririlin.unity.ui;
    using main;

    public partial class SubForm : MyFormBase
    {
        /// <summary>
        /// Returns either the value of the Push or Pop call that ended the branch or true. A branch
        /// that does not return early reaches the shared soft-label check at the end of the method.
        /// </summary>
        public bool _update3()
        {
            // The form manager is fetched once because several branches close the current form
            // with instance.Pop() instead of this.Pop().
            FormManager instance = FormManager.GetInstance();
            if (this.type_ == 26)
            {
                // Item grid with two rows visible at a time. selectYi_ is the row, selectXi_ the
                // column, and each row in items_ is a list whose size bounds selectXi_.
                int visibleRows = 2;
                // The modulo keeps frame_ a non-negative counter. The same step is repeated in
                // most branches below.
                this.frame_ = (this.frame_ + 1) % int.MaxValue;
                if (this.select2_ > -1)
                {
                    // select2_ packs a preset cursor: the low byte is the column and the next byte
                    // is the row. For example, 0x0203 gives column 3 and row 2. Resetting select2_
                    // to -1 makes the preset apply only once.
                    this.selectXi_ = this.select2_ & 0xff;
                    this.selectYi_ = (this.select2_ & 0xff00) >> 8;
                    this.select2_ = -1;
                }
                if (this.canvas_.CheckKeyRepeat(65536))
                {
                    // Wraps the column within the current row. For a row of 7 items, column 0
                    // moves to (0 - 1 + 7) % 7 = 6. Adding the size before the modulo keeps the
                    // result non-negative.
                    this.selectXi_ = ((this.selectXi_ - 1) + this.items_[this.selectYi_].Size()) % this.items_[this.selectYi_].Size();
                }
                else if (this.canvas_.CheckKeyRepeat(262144))
                {
                    this.selectXi_ = ((this.selectXi_ + 1) + this.items_[this.selectYi_].Size()) % this.items_[this.selectYi_].Size();
                }
                else
                {
                    int scrollSteps;
                    if (this.canvas_.CheckKeyRepeat(131072))
                    {
                        // scrollSteps is one less than scrollMaximum_, or 0 when scrollMaximum_ is
                        // 0. It bounds how far scrollValue_ may go before the cursor wraps.
                        scrollSteps = (this.scrollMaximum_ != 0) ? (this.scrollMaximum_ - 1) : 0;
                        this.selectYi_--;
                        if (this.selectYi_ < this.scrollValue_)
                        {
                            this.scrollValue_--;
                        }
                        // Moving up past the first row wraps to the last row of items_. If the
                        // current column does not exist in that last, shorter row, the cursor
                        // steps back one more row.
                        if (this.scrollValue_ < 0)
                        {
                            if (scrollSteps != 0)
                            {
                                this.scrollValue_ = scrollSteps - 1;
                            }
                            else
                            {
                                this.scrollValue_ = 0;
                            }
                            this.selectYi_ = this.items_.Length - 1;
                            if (this.selectXi_ >= this.items_[this.selectYi_].Size())
                            {
                                this.selectYi_--;
                            }
                        }
                        // Clamps the column to the new row's length, so a row with fewer items
                        // never leaves selectXi_ past its end.
                        if (this.selectXi_ >= this.items_[this.selectYi_].Size())
                        {
                            this.selectXi_ = this.items_[this.selectYi_].Size() - 1;
                        }
                    }
                    else if (this.canvas_.CheckKeyRepeat(524288))
                    {
                        scrollSteps = (this.scrollMaximum_ != 0) ? (this.scrollMaximum_ - 1) : 0;
                        this.selectYi_++;
                        // The view scrolls down once the row leaves the two visible rows. When
                        // scrollValue_ reaches scrollSteps, both cursor and view return to the
                        // top.
                        if (this.selectYi_ >= (this.scrollValue_ + visibleRows))
                        {
                            this.scrollValue_++;
                        }
                        if (this.scrollValue_ >= scrollSteps)
                        {
                            this.scrollValue_ = 0;
                            this.selectYi_ = 0;
                        }
                        if (this.selectXi_ >= this.items_[this.selectYi_].Size())
                        {
                            this.selectXi_ = this.items_[this.selectYi_].Size() - 1;
                        }
                    }
                }
                // Flat index over pages of 21 slots in rows of 7. Page 1, row 2, column 3 gives 21
                // + 14 + 3 = 38.
                this.select_ = ((this.page_ * 21) + (this.selectYi_ * 7)) + this.selectXi_;
                if (this.canvas_.CheckKeyPulse(1048576))
                {
                    // On confirm, the chosen item is dispatched by its ITEM_GROUP value: group 0
                    // is used directly, group 1 goes through a clerk list, group 2 hands the item
                    // to the game form, and group 3 goes through a cloth list. An item with a
                    // count of 0 or less only shows a message dialog.
                    data.Item item = (data.Item) this.items_[this.selectYi_].ElementAt(this.selectXi_);
                    if (item.count_ <= 0)
                    {
                        return this.Push(this.MakeDialog("アイテムがありません。"));
                    }
                    if (data.Item.ITEM_GROUP[item.type_] == 0)
                    {
                        SubForm useForm = new SubForm(TYPE_ITEM_USE);
                        // The count is reduced here, before the use screen opens. The
                        // TYPE_ITEM_USE branch below then calls ExecItem without reducing it
                        // again.
                        item.CountDown(1);
                        useForm.item_ = item;
                        return this.Push(useForm);
                    }
                    if (data.Item.ITEM_GROUP[item.type_] == 1)
                    {
                        this.apdat_.ExecEvent(83);
                        SubForm clerkForm = new SubForm(TYPE_CLERK_LIST_ITEM);
                        clerkForm.item_ = item;
                        // The clerk list opens on page 2 for item type 6 and on page 1 for every
                        // other group-1 item.
                        if (item.type_ == 6)
                        {
                            clerkForm.page_ = 2;
                        }
                        else
                        {
                            clerkForm.page_ = 1;
                        }
                        return this.Push(clerkForm);
                    }
                    if (data.Item.ITEM_GROUP[item.type_] == 2)
                    {
                        // The selected item is stored on apdat_ and the game form is switched to
                        // state 4 before this screen closes and event 54 runs.
                        this.apdat_.selItem_ = item;
                        this.apdat_.frmGame_.ChangeState(4);
                        this.Pop();
                        this.apdat_.ExecEvent(54);
                        return true;
                    }
                    else if (data.Item.ITEM_GROUP[item.type_] == 3)
                    {
                        SubForm clothForm = new SubForm(TYPE_CLOTH_ITEM);
                        clothForm.item_ = item;
                        return this.Push(clothForm);
                    }
                }
                // Soft label 3 closes the item grid through the form manager. The method then
                // still reaches the shared exit check at its end.
                if (this.apdat_.IsPushSoftLabel(3))
                {
                    instance.Pop();
                }
            }
            else if (this.type_ == 27)
            {
                // Per-character talent list with five visible rows. Keys 65536 and 262144 cycle
                // through humans_, and keys 131072 and 524288 move through the selected
                // character's talents.
                int visibleRows = 5;
                this.frame_ = (this.frame_ + 1) % int.MaxValue;
                if (this.canvas_.CheckKeyPulse(65536))
                {
                    // Steps to the previous human and wraps from the first to the last. Switching
                    // character resets the talent cursor and scroll, because the new talent list
                    // may be shorter.
                    int index = this.humans_.IndexOf(this.selHuman_);
                    index--;
                    if (index < 0)
                    {
                        index = this.humans_.Size() - 1;
                    }
                    this.selHuman_ = (game.Human) this.humans_.ElementAt(index);
                    this.select_ = 0;
                    this.scrollValue_ = 0;
                }
                if (this.canvas_.CheckKeyPulse(262144))
                {
                    int index = this.humans_.IndexOf(this.selHuman_);
                    index++;
                    if (index >= this.humans_.Size())
                    {
                        index = 0;
                    }
                    this.selHuman_ = (game.Human) this.humans_.ElementAt(index);
                    this.select_ = 0;
                    this.scrollValue_ = 0;
                }
                if (this.canvas_.CheckKeyRepeat(131072))
                {
                    data.Character character = this.selHuman_.chara_;
                    // Moves up with wrap-around. Wrapping from the first talent to the last
                    // scrolls so the last five are visible. For 8 talents, scrollValue_ becomes 8
                    // - 5 = 3.
                    this.select_ = ((this.select_ - 1) + character.talents_.Size()) % character.talents_.Size();
                    if ((this.select_ - this.scrollValue_) < 0)
                    {
                        this.scrollValue_--;
                    }
                    if ((this.select_ == (character.talents_.Size() - 1)) && (character.talents_.Size() > visibleRows))
                    {
                        this.scrollValue_ = character.talents_.Size() - visibleRows;
                    }
                }
                if (this.canvas_.CheckKeyRepeat(524288))
                {
                    data.Character character = this.selHuman_.chara_;
                    this.select_ = ((this.select_ + 1) + character.talents_.Size()) % character.talents_.Size();
                    // Scrolls just enough to keep the cursor on the bottom visible row. With
                    // select_ 5 and scrollValue_ 0, scrollValue_ becomes 5 - 4 = 1. Wrapping to
                    // talent 0 resets the view to the top.
                    if ((this.select_ - this.scrollValue_) >= visibleRows)
                    {
                        this.scrollValue_ = this.select_ - (visibleRows - 1);
                    }
                    if (this.select_ == 0)
                    {
                        this.scrollValue_ = 0;
                    }
                }
                if (this.canvas_.CheckKeyPulse(1048576))
                {
                    game.Talent talent = (game.Talent) this.selHuman_.chara_.talents_.ElementAt(this.select_);
                    // lv_ is 1-based: the cost of the next level is lvUpPoints_[lv_ - 1]. A level
                    // above the table's length counts as maxed. For lv_ 2, the cost is read from
                    // index 1.
                    if (talent.lv_ > talent.talentData_.lvUpPoints_.Length)
                    {
                        return this.Push(this.MakeDialog("レベルが最大です。"));
                    }
                    int medals = talent.talentData_.lvUpPoints_[talent.lv_ - 1];
                    if (medals > this.apdat_.GetMedal())
                    {
                        return this.Push(this.MakeDialog("メダルが足りません。"));
                    }
                    // Medals are spent before the level-up screen (type 28) opens. The new screen
                    // receives the human, its character and the talent it raises.
                    this.apdat_.SubMedal(medals);
                    SubForm levelUpForm = new SubForm(28);
                    levelUpForm.selHuman_ = this.selHuman_;
                    levelUpForm.chara_ = this.selHuman_.chara_;
                    levelUpForm.talent_ = talent;
                    return this.Push(levelUpForm);
                }
            }
            else if (this.type_ == TYPE_TALENT_LITT_ITEM)
            {
                int visibleRows = 5;
                // Any dialog left from a previous frame is dropped on every update, so this screen
                // never reads a dialog result.
                if (this.dialog_ != null)
                {
                    this.dialog_ = null;
                }
                this.frame_ = (this.frame_ + 1) % int.MaxValue;
                if (this.canvas_.CheckKeyRepeat(131072))
                {
                    // Same wrap and scroll rules as the character talent list above, applied to
                    // talents_ with five visible rows.
                    this.select_ = ((this.select_ - 1) + this.talents_.Size()) % this.talents_.Size();
                    if ((this.select_ - this.scrollValue_) < 0)
                    {
                        this.scrollValue_--;
                    }
                    if ((this.select_ == (this.talents_.Size() - 1)) && (this.talents_.Size() > visibleRows))
                    {
                        this.scrollValue_ = this.talents_.Size() - visibleRows;
                    }
                }
                if (this.canvas_.CheckKeyRepeat(524288))
                {
                    this.select_ = ((this.select_ + 1) + this.talents_.Size()) % this.talents_.Size();
                    if ((this.select_ - this.scrollValue_) >= visibleRows)
                    {
                        this.scrollValue_ = this.select_ - (visibleRows - 1);
                    }
                    if (this.select_ == 0)
                    {
                        this.scrollValue_ = 0;
                    }
                }
                if (this.canvas_.CheckKeyPulse(1048576))
                {
                    // Confirm closes this list and opens the item-use screen with the chosen
                    // TalentData. The item count is reduced before the push, matching the group-0
                    // path in the item grid.
                    this.Pop();
                    SubForm useForm = new SubForm(TYPE_ITEM_USE);
                    this.item_.CountDown(1);
                    useForm.item_ = this.item_;
                    useForm.selHuman_ = this.selHuman_;
                    useForm.talentData_ = (TalentData) this.talents_.ElementAt(this.select_);
                    return this.Push(useForm);
                }
            }
            else if (this.type_ == 28)
            {
                this.frame_ = (this.frame_ + 1) % int.MaxValue;
                // A non-null dialog_ means the learn-talent dialog pushed further down has closed.
                // Its type decides whether the new talent is granted before this screen pops.
                if (this.dialog_ != null)
                {
                    int dialogType = this.dialog_.type_;
                    this.dialog_ = null;
                    if (dialogType == TYPE_LEARN_TALENT)
                    {
                        // On the learn path: this screen pops, a salary screen and event 76 follow
                        // when addSalary_ is positive, and then the new talent is added and
                        // parameters and the clerk average are recomputed.
                        this.Pop();
                        if (this.addSalary_ > 0)
                        {
                            SubForm salaryForm = new SubForm(TYPE_SALARY_UP);
                            salaryForm.selHuman_ = this.selHuman_;
                            this.Push(salaryForm);
                            this.apdat_.ExecEvent(76, null, new int[] { this.selHuman_.chara_.id_, this.selHuman_.head_, this.selHuman_.bodyLower_, this.selHuman_.bodyUpper_ });
                        }
                        this.chara_.AddTalent(this.apdat_.talents_[this.talent_.talentData_.learnTalent_]);
                        this.chara_.UpdateParameter();
                        this.apdat_.UpdateClerkParamAverage();
                        // A learnEvent_ of -1 means no event. Otherwise the event receives the
                        // learned talent's name and the character id with the human's head,
                        // lower-body and upper-body values.
                        if (this.talent_.talentData_.learnEvent_ > -1)
                        {
                            TalentData learned = this.apdat_.talents_[this.talent_.talentData_.learnTalent_];
                            this.apdat_.ExecEvent(this.talent_.talentData_.learnEvent_, learned.name_, new int[] { this.chara_.id_, this.selHuman_.head_, this.selHuman_.bodyLower_, this.selHuman_.bodyUpper_ });
                        }
                    }
                    return this.Pop();
                }
                // Soft labels appear only after 130 frames. Before that, pressing the button
                // returns true and does nothing, so the level-up cannot be skipped early.
                if (this.frame_ >= 130)
                {
                    this.SetSoftLabel(main.AppData.softLabels_[0], main.AppData.softLabels_[3], null, null);
                }
                if (this.apdat_.IsPushSoftLabel(3, 1048576))
                {
                    if (this.frame_ >= 130)
                    {
                        // Applies the stored gains: level, then recomputed parameters, then love,
                        // then the clerk average. UpdateParameter runs after the level change so
                        // the new level is reflected.
                        this.talent_.lv_ += this.addLv_;
                        this.chara_.UpdateParameter();
                        this.chara_.love_ += this.addLove_;
                        this.apdat_.UpdateClerkParamAverage();
                        // A follow-up talent is offered only when the talent defines one, the new
                        // level equals learnLevel_ exactly, and the character does not already
                        // have it (ExistTalent returns -1). The dialog is stored in dialog_ so the
                        // next update can handle its result.
                        if ((this.talent_.talentData_.learnTalent_ != -1) && (this.talent_.lv_ == this.talent_.talentData_.learnLevel_) && (this.chara_.ExistTalent(this.apdat_.talents_[this.talent_.talentData_.learnTalent_]) == -1))
                        {
                            this.dialog_ = new SubForm(TYPE_LEARN_TALENT);
                            this.dialog_.selHuman_ = this.selHuman_;
                            this.dialog_.talentData_ = this.apdat_.talents_[this.talent_.talentData_.learnTalent_];
                            return this.Push(this.dialog_);
                        }
                        // Without a learnable talent, a positive addSalary_ replaces this screen
                        // with a salary screen and runs event 76, the same as on the learn path.
                        if (this.addSalary_ > 0)
                        {
                            this.Pop();
                            SubForm salaryForm = new SubForm(TYPE_SALARY_UP);
                            salaryForm.selHuman_ = this.selHuman_;
                            this.Push(salaryForm);
                            this.apdat_.ExecEvent(76, null, new int[] { this.selHuman_.chara_.id_, this.selHuman_.head_, this.selHuman_.bodyLower_, this.selHuman_.bodyUpper_ });
                        }
                        return this.Pop();
                    }
                    return true;
                }
            }
            else if (this.type_ == TYPE_ITEM_USE)
            {
                this.frame_ = (this.frame_ + 1) % int.MaxValue;
                // Sound 19 plays only while frame_ is at most 1 after incrementing, so it plays on
                // the opening frames of the use screen.
                if (this.frame_ <= 1)
                {
                    this.apdat_.PlaySe(19);
                }
                // Confirmation is ignored for the first 58 frames. After that, ExecItem receives
                // an argument that depends on the item's group.
                if (this.canvas_.CheckKeyPulse(1048576) && (this.frame_ >= 58))
                {
                    this.SetSoftLabel(main.AppData.softLabels_[0], main.AppData.softLabels_[3], null, null);
                    if (data.Item.ITEM_GROUP[this.item_.type_] == 0)
                    {
                        this.item_.ExecItem();
                    }
                    else if (data.Item.ITEM_GROUP[this.item_.type_] == 1)
                    {
                        // Item type 7 also needs the talent chosen in the talent list, so it
                        // passes both the character id and the talent id. When its count reaches
                        // 0, an extra Pop closes one more form before the Pop below.
                        if (this.item_.type_ == 7)
                        {
                            this.item_.ExecItem(new int[] { this.selHuman_.chara_.id_, this.talentData_.id_ });
                            if (this.item_.count_ == 0)
                            {
                                this.Pop();
                            }
                        }
                        else
                        {
                            this.item_.ExecItem(this.selHuman_.chara_.id_);
                        }
                    }
                    else if (data.Item.ITEM_GROUP[this.item_.type_] == 2)
                    {
                        this.item_.ExecItem(this.chip_.model_.id_);
                    }
                    else if (data.Item.ITEM_GROUP[this.item_.type_] == 3)
                    {
                        this.item_.ExecItem(this.cloth_.id_);
                    }
                    return this.Pop();
                }
            }
            else if (this.type_ == TYPE_BUILD_RACK)
            {
                // Rack-build animation in two pages. Page 0 waits 40 frames and then restarts
                // frame_ for page 1. Page 1 shows soft labels and accepts confirmation after 50
                // frames.
                this.apdat_.resCom_.seb[10].Frame();
                this.frame_ = (this.frame_ + 1) % int.MaxValue;
                if ((this.page_ == 1) && (this.frame_ >= 50))
                {
                    this.SetSoftLabel(main.AppData.softLabels_[0], main.AppData.softLabels_[3], null, null);
                }
                if (this.apdat_.IsPushSoftLabel(3, 1048576))
                {
                    if (this.page_ == 0)
                    {
                        if (this.frame_ >= 40)
                        {
                            this.page_++;
                            this.frame_ = 0;
                            return true;
                        }
                    }
                    else if ((this.page_ == 1) && (this.frame_ >= 50))
                    {
                        // preParameter_ is cleared first, and then each of the chip's current
                        // values is offered to the cloth's best-value records. The reinforcement
                        // path below fills preParameter_ just before this screen is pushed.
                        this.chip_.preParameter_ = null;
                        this.chip_.cloth_.UpdateBestPopularity(this.chip_.GetPopularity(false));
                        this.chip_.cloth_.UpdateBestAppeal(this.chip_.GetAppeal(false));
                        this.chip_.cloth_.UpdateBestCapacity(this.chip_.capacity_);
                        this.chip_.cloth_.UpdateBestPrice(this.chip_.GetPrice(false));
                        instance.Pop();
                        // In game-form state 2, the rack list is rebuilt. If the built chip comes
                        // before the previously selected chip, the selection moves to selIndex +
                        // 1, and scrolling keeps it within 8 rows of scrollValue_. With selIndex
                        // 10 and scrollValue_ 2, select_ becomes 11 and scrollValue_ becomes 3.
                        if (this.apdat_.frmGame_.state_ == 2)
                        {
                            this.apdat_.frmGame_.InitRackList();
                            if (this.apdat_.selChip_ != null)
                            {
                                int selIndex = this.apdat_.frmGame_.rackList_.IndexOf(this.apdat_.selChip_);
                                int chipIndex = this.apdat_.frmGame_.rackList_.IndexOf(this.chip_);
                                if (chipIndex < selIndex)
                                {
                                    this.apdat_.frmGame_.select_ = selIndex + 1;
                                    if (this.apdat_.frmGame_.select_ > (this.apdat_.frmGame_.scrollValue_ + 8))
                                    {
                                        this.apdat_.frmGame_.scrollValue_ = this.apdat_.frmGame_.select_ - 8;
                                    }
                                }
                            }
                        }
                        // A positive reinforcementCount_ marks a reinforced rack. It selects the
                        // one-time event 82 (flag ints[59]) instead of 80 (flag ints[57]) and is
                        // then reset to 0.
                        if (this.chip_.reinforcementCount_ > 0)
                        {
                            if (this.apdat_.save_.ints[59] == 0)
                            {
                                this.apdat_.ExecEvent(82, null, new int[] { this.selHuman_.chara_.id_, this.selHuman_.head_, this.selHuman_.bodyLower_, this.selHuman_.bodyUpper_ });
                                this.apdat_.save_.ints[59] = 1;
                            }
                            this.chip_.reinforcementCount_ = 0;
                        }
                        else if (this.apdat_.save_.ints[57] == 0)
                        {
                            this.apdat_.ExecEvent(80, null, new int[] { this.selHuman_.chara_.id_, this.selHuman_.head_, this.selHuman_.bodyLower_, this.selHuman_.bodyUpper_ });
                            this.apdat_.save_.ints[57] = 1;
                        }
                        return true;
                    }
                }
            }
            else if (this.type_ == TYPE_ENLARGE_SHOP)
            {
                this.frame_ = (this.frame_ + 1) % int.MaxValue;
                // The floor under the cursor is read on every frame, before the dialog check, so
                // select_ must stay within floorData_.
                FloorData floor = (FloorData) this.floorData_.ElementAt(this.select_);
                if (this.dialog_ != null)
                {
                    int answer = this.dialog_.result_;
                    // Result 0 from the yes/no dialog commits the enlargement. Any other result
                    // only closes the screen, passing the dialog's result on through result_.
                    if (answer == 0)
                    {
                        this.apdat_.enlargeFloor_ = this.floor_;
                        this.apdat_.enlargeFloorType_ = floor.id_;
                        this.apdat_.enlargeType_ = 0;
                        // GetTime is divided by 3600 to get hours. Before hour 8 the wait is 0
                        // months, otherwise 1. For example, 30000 / 3600 = 8 gives 1.
                        int hour = this.apdat_.GetTime() / 3600;
                        if (hour < 8)
                        {
                            this.apdat_.eventWaitMonth_ = 0;
                        }
                        else
                        {
                            this.apdat_.eventWaitMonth_ = 1;
                        }
                        this.apdat_.AddPopup(this.apdat_.popupFix_[8]);
                        this.apdat_.SubMoney(4, floor.price_);
                        // The event receives character 124's id and its head, lower-body and
                        // upper-body values.
                        data.Character builder = this.apdat_.characters_[124];
                        this.apdat_.ExecEvent(85, null, new int[] { builder.id_, builder.GetHead(true), builder.GetBodyLower(true), builder.GetBodyUpper(true) });
                    }
                    this.dialog_ = null;
                    this.result_ = answer;
                    return this.Pop();
                }
                if (this.canvas_.CheckKeyPulse(65536))
                {
                    this.select_ = ((this.select_ - 1) + this.floorData_.Size()) % this.floorData_.Size();
                }
                if (this.canvas_.CheckKeyPulse(262144))
                {
                    this.select_ = ((this.select_ + 1) + this.floorData_.Size()) % this.floorData_.Size();
                }
                if (this.canvas_.CheckKeyPulse(1048576))
                {
                    // save_.lngs[0] is compared with the price here, as in the other money checks
                    // in this method, before the yes/no dialog is shown.
                    if (this.apdat_.save_.lngs[0] < floor.price_)
                    {
                        return this.Push(this.MakeDialog("お金が足りません。"));
                    }
                    this.dialog_ = this.MakeDialog("増築を実行しますか。", BUTTONSTR_HAI_IIE);
                    return this.Push(this.dialog_);
                }
            }
            else if (this.type_ == TYPE_ANNOUNCE)
            {
                this.frame_ = (this.frame_ + 1) % int.MaxValue;
                this.apdat_.resCom_.seb[10].Frame();
                // Closes on confirm, on soft label 3, or on key state 64 when Config.DEBUG_CMD is
                // set. Announcement type 2 also makes the character's job visible.
                if (this.canvas_.CheckKeyPulse(1048576) || (bririlin.common.cfg.Config.DEBUG_CMD && this.canvas_.CheckKeyState(64)) || this.apdat_.IsPushSoftLabel(3))
                {
                    this.result_ = -1;
                    if ((this.announceType_ == 2) && !this.chara_.job_.visible_)
                    {
                        this.chara_.job_.visible_ = true;
                    }
                    return this.Pop();
                }
            }
            else if ((this.type_ == TYPE_NEW_CLOTH) || (this.type_ == TYPE_NEW_MAPCHIP) || (this.type_ == TYPE_NEW_ITEM) || (this.type_ == TYPE_NEW_CONTRACT))
            {
                this.frame_ = (this.frame_ + 1) % int.MaxValue;
                // The four "new" announcement screens share a 42-frame gate. The soft labels and
                // both ways of closing become active together once frame_ reaches 42.
                if (this.frame_ >= 42)
                {
                    this.SetSoftLabel(main.AppData.softLabels_[0], main.AppData.softLabels_[3], null, null);
                }
                if (this.canvas_.CheckKeyPulse(1048576) || (bririlin.common.cfg.Config.DEBUG_CMD && this.canvas_.CheckKeyState(64)))
                {
                    if (this.frame_ >= 42)
                    {
                        this.result_ = -1;
                        instance.Pop();
                        return true;
                    }
                }
                if (this.apdat_.IsPushSoftLabel(3) && (this.frame_ >= 42))
                {
                    this.result_ = -1;
                    instance.Pop();
                    return true;
                }
            }
            else if (this.type_ == TYPE_CHANGE_JOB)
            {
                this.frame_ = (this.frame_ + 1) % int.MaxValue;
                // Same pattern with a 48-frame gate. Closing also fires event 94 once, guarded by
                // flag ints[138].
                if (this.frame_ >= 48)
                {
                    this.SetSoftLabel(main.AppData.softLabels_[0], main.AppData.softLabels_[3], null, null);
                }
                if (this.apdat_.IsPushSoftLabel(3, 1048576) || (bririlin.common.cfg.Config.DEBUG_CMD && this.canvas_.CheckKeyState(64)))
                {
                    if (this.frame_ >= 48)
                    {
                        this.result_ = -1;
                        instance.Pop();
                        if (this.apdat_.save_.ints[138] == 0)
                        {
                            this.apdat_.ExecEvent(94);
                            this.apdat_.save_.ints[138] = 1;
                        }
                        return true;
                    }
                }
            }
            else if (this.type_ == TYPE_SHOP_INFO)
            {
                this.frame_ = (this.frame_ + 1) % int.MaxValue;
                // Two pages: scrollValue_ 0 is a five-entry menu (select_ 0 to 4), and
                // scrollValue_ 1 selects a month in monthlySales_. Moving past either end of the
                // menu switches page. Entering page 1 puts the cursor on the last month.
                if (this.canvas_.CheckKeyRepeat(131072))
                {
                    if (this.scrollValue_ == 0)
                    {
                        this.select_--;
                        if (this.select_ < 0)
                        {
                            this.select_ = 0;
                            this.scrollValue_ = ((this.scrollValue_ - 1) + this.scrollMaximum_) % this.scrollMaximum_;
                        }
                    }
                    else
                    {
                        this.scrollValue_ = ((this.scrollValue_ - 1) + this.scrollMaximum_) % this.scrollMaximum_;
                        this.select_ = 4;
                    }
                    if (this.scrollValue_ == 1)
                    {
                        this.select_ = this.apdat_.monthlySales_.Length - 1;
                    }
                }
                if (this.canvas_.CheckKeyRepeat(524288))
                {
                    if (this.scrollValue_ == 0)
                    {
                        this.select_++;
                        if (this.select_ > 4)
                        {
                            this.select_ = 0;
                            // Leaving menu entry 4 downward wraps select_ to 0 and advances the
                            // page. With scrollMaximum_ 2, page 0 becomes page 1, and then select_
                            // jumps to monthlySales_.Length - 1.
                            this.scrollValue_ = ((this.scrollValue_ + 1) + this.scrollMaximum_) % this.scrollMaximum_;
                        }
                    }
                    else
                    {
                        this.scrollValue_ = ((this.scrollValue_ + 1) + this.scrollMaximum_) % this.scrollMaximum_;
                        this.select_ = 0;
                    }
                    if (this.scrollValue_ == 1)
                    {
                        this.select_ = this.apdat_.monthlySales_.Length - 1;
                    }
                }
                // On the month page, keys 65536 and 262144 step through the months with
                // wrap-around.
                if (this.canvas_.CheckKeyPulse(65536) && (this.scrollValue_ == 1))
                {
                    this.select_ = ((this.select_ - 1) + this.apdat_.monthlySales_.Length) % this.apdat_.monthlySales_.Length;
                }
                if (this.canvas_.CheckKeyPulse(262144) && (this.scrollValue_ == 1))
                {
                    this.select_ = ((this.select_ + 1) + this.apdat_.monthlySales_.Length) % this.apdat_.monthlySales_.Length;
                }
                // Confirm works only on the menu page and opens one screen per entry: sales,
                // customers, jobs, clothes or trophies.
                if (this.canvas_.CheckKeyPulse(1048576) && (this.scrollValue_ == 0))
                {
                    if (this.select_ == 0)
                    {
                        return this.Push(new SubForm(TYPE_SALES_INFO));
                    }
                    if (this.select_ == 1)
                    {
                        return this.Push(new SubForm(TYPE_CUSTOMER_LIST));
                    }
                    if (this.select_ == 2)
                    {
                        return this.Push(new SubForm(TYPE_JOB_LIST));
                    }
                    if (this.select_ == 3)
                    {
                        return this.Push(new SubForm(TYPE_CLOTH_LIST));
                    }
                    if (this.select_ == 4)
                    {
                        return this.Push(new SubForm(TYPE_TROPHY_LIST));
                    }
                }
            }
            else if (this.type_ == TYPE_MAKER_LIST)
            {
                this.frame_ = (this.frame_ + 1) % int.MaxValue;
                // Four visible rows, with scrollMaximum_ used as the row count for wrapping
                // select_.
                int visibleRows = 4;
                if (this.canvas_.CheckKeyRepeat(131072))
                {
                    this.select_ = ((this.select_ - 1) + this.scrollMaximum_) % this.scrollMaximum_;
                    if ((this.select_ - this.scrollValue_) < 0)
                    {
                        this.scrollValue_--;
                    }
                    else if (this.select_ == (this.scrollMaximum_ - 1))
                    {
                        // Wrapping to the last row scrolls so the last four rows show, floored at
                        // 0. With 3 rows, 3 - 4 = -1 becomes 0.
                        this.scrollValue_ = this.scrollMaximum_ - visibleRows;
                        if (this.scrollValue_ < 0)
                        {
                            this.scrollValue_ = 0;
                        }
                    }
                }
                if (this.canvas_.CheckKeyRepeat(524288))
                {
                    this.select_ = ((this.select_ + 1) + this.scrollMaximum_) % this.scrollMaximum_;
                    if ((this.select_ - this.scrollValue_) >= visibleRows)
                    {
                        this.scrollValue_ = this.select_ - (visibleRows - 1);
                    }
                    if (this.select_ == 0)
                    {
                        this.scrollValue_ = 0;
                    }
                }
                if (this.canvas_.CheckKeyPulse(1048576))
                {
                    // Confirm replaces the list with the detail screen for the chosen maker.
                    data.Maker item = (data.Maker) this.makers_.ElementAt(this.select_);
                    SubForm detailForm = new SubForm(TYPE_MAKER_DETAIL);
                    detailForm.maker_ = item;
                    this.Pop();
                    return this.Push(detailForm);
                }
                if (this.apdat_.IsPushSoftLabel(3))
                {
                    return this.Pop();
                }
            }
            else if (this.type_ == TYPE_MAKER_RANKING)
            {
                this.frame_ = (this.frame_ + 1) % int.MaxValue;
                // Keys 65536 and 262144 both swap this screen for the forecast. The forecast
                // branch swaps back the same way.
                if (this.canvas_.CheckKeyPulse(65536))
                {
                    this.Pop();
                    return this.Push(new SubForm(TYPE_FORECAST));
                }
                if (this.canvas_.CheckKeyPulse(262144))
                {
                    this.Pop();
                    return this.Push(new SubForm(TYPE_FORECAST));
                }
                if (this.apdat_.IsPushSoftLabel(3))
                {
                    return this.Pop();
                }
            }
            else if (this.type_ == TYPE_MAKER_DETAIL)
            {
                this.frame_ = (this.frame_ + 1) % int.MaxValue;
                // A dialog result of 0 accepts the contract: the maker is marked contracted, the
                // price is paid, the maker's contractEvent_ runs, and the contract-cloth screen
                // opens.
                if (this.dialog_ != null)
                {
                    int result = this.dialog_.result_;
                    this.dialog_ = null;
                    if (result == 0)
                    {
                        this.maker_.contract_ = true;
                        this.apdat_.SubMoney(4, this.maker_.contractPrice_);
                        this.apdat_.ExecEvent(this.maker_.contractEvent_);
                        SubForm contractForm = new SubForm(TYPE_CONTRACT_CLOTH);
                        contractForm.maker_ = this.maker_;
                        return this.Push(contractForm);
                    }
                }
                // clothList_ is rebuilt on every frame from clothes that belong to this maker, are
                // not yet visible and have contractVisible_ set. The confirm check below relies on
                // it being current.
                this.clothList_ = new Vector();
                for (int i = 0; i < this.apdat_.clothes_.Length; i++)
                {
                    data.Cloth item = this.apdat_.clothes_[i];
                    if (!item.visible_ && (item.maker_ == this.maker_))
                    {
                        if (item.contractVisible_)
                        {
                            this.clothList_.AddElement(item);
                        }
                    }
                }
                if (this.canvas_.CheckKeyRepeat(65536))
                {
                    // FlagOn(0) is set on the maker being left before the cursor moves to the
                    // neighbouring maker in makers_. The scroll resets for the new maker.
                    this.maker_.FlagOn(0);
                    this.select_ = ((this.select_ - 1) + this.makers_.Size()) % this.makers_.Size();
                    this.maker_ = (data.Maker) this.makers_.ElementAt(this.select_);
                    this.scrollValue_ = 0;
                }
                else if (this.canvas_.CheckKeyRepeat(262144))
                {
                    this.maker_.FlagOn(0);
                    this.select_ = ((this.select_ + 1) + this.makers_.Size()) % this.makers_.Size();
                    this.maker_ = (data.Maker) this.makers_.ElementAt(this.select_);
                    this.scrollValue_ = 0;
                }
                // A contracted maker scrolls its cloth list and opens the contract-cloth screen on
                // confirm, or simply closes when no clothes qualify. A maker without a contract
                // gets the money check and the yes/no dialog instead.
                if (this.maker_.contract_)
                {
                    if (this.canvas_.CheckKeyRepeat(131072))
                    {
                        this.scrollValue_ = ((this.scrollValue_ - 1) + this.scrollMaximum_) % this.scrollMaximum_;
                    }
                    if (this.canvas_.CheckKeyRepeat(524288))
                    {
                        this.scrollValue_ = ((this.scrollValue_ + 1) + this.scrollMaximum_) % this.scrollMaximum_;
                    }
                    if (this.canvas_.CheckKeyPulse(1048576))
                    {
                        if (this.clothList_.Size() > 0)
                        {
                            SubForm contractForm = new SubForm(TYPE_CONTRACT_CLOTH);
                            contractForm.maker_ = this.maker_;
                            return this.Push(contractForm);
                        }
                        return this.Pop();
                    }
                }
                else if (this.canvas_.CheckKeyPulse(1048576))
                {
                    if (this.apdat_.save_.lngs[0] < this.maker_.contractPrice_)
                    {
                        return this.Push(this.MakeDialog("お金が足りません。"));
                    }
                    this.dialog_ = this.MakeDialog("契約を結びますか？", BUTTONSTR_HAI_IIE);
                    return this.Push(this.dialog_);
                }
                if (this.apdat_.IsPushSoftLabel(3))
                {
                    this.maker_.FlagOn(0);
                    return this.Pop();
                }
                // Soft label 18 replaces this detail with the maker list and passes the current
                // maker along.
                if (this.apdat_.IsPushSoftLabel(18))
                {
                    this.Pop();
                    SubForm listForm = new SubForm(TYPE_MAKER_LIST);
                    listForm.maker_ = this.maker_;
                    return this.Push(listForm);
                }
            }
            else if (this.type_ == TYPE_MAKER_BONUS)
            {
                this.frame_ = (this.frame_ + 1) % int.MaxValue;
                // The bonus is paid once 75 frames have passed. bonus_ is scaled by tier and then
                // multiplied by the yearly sales count.
                if (this.apdat_.IsPushSoftLabel(3, 1048576) && (this.frame_ >= 75))
                {
                    int salesCount = this.apdat_.GetMakerYearlySalesCount(this.maker_);
                    long bonus = this.maker_.bonus_;
                    // Tiers: below 200 the bonus is unchanged; 200 to 999 multiplies by salesCount
                    // / 100 using integer division; then ×10, ×20 and ×30 from 1000, 2000 and
                    // 3000. With bonus_ 100 and 450 sales, the bonus becomes 400 and 450 × 400 =
                    // 180000 is added.
                    if ((salesCount >= 200) && (salesCount < 1000))
                    {
                        bonus *= salesCount / 100;
                    }
                    else if ((salesCount >= 1000) && (salesCount < 2000))
                    {
                        bonus = 10L * bonus;
                    }
                    else if ((salesCount >= 2000) && (salesCount < 3000))
                    {
                        bonus = 20L * bonus;
                    }
                    else if (salesCount >= 3000)
                    {
                        bonus = 30L * bonus;
                    }
                    this.apdat_.AddMoney(4, salesCount * bonus);
                    return this.Pop();
                }
            }
            else if (this.type_ == TYPE_MAKER_FRIENDSHIP)
            {
                this.frame_ = (this.frame_ + 1) % int.MaxValue;
                if (this.apdat_.IsPushSoftLabel(3, 1048576) && (this.frame_ >= 45))
                {
                    this.Pop();
                    // The maker's chara_ index selects the character whose id, head, lower-body
                    // and upper-body values event 86 receives, after the contract-cloth screen is
                    // pushed.
                    data.Character character = this.apdat_.characters_[this.maker_.chara_];
                    SubForm next = new SubForm(TYPE_CONTRACT_CLOTH);
                    next.maker_ = this.maker_;
                    this.Push(next);
                    this.apdat_.ExecEvent(86, null, new int[] { character.id_, character.GetHead(true), character.GetBodyLower(true), character.GetBodyUpper(true) });
                    return true;
                }
            }
            else if ((this.type_ == TYPE_BUILD_CONFIRM) || (this.type_ == TYPE_REINFORCEMENT_RACK))
            {
                if (this.canvas_.CheckKeyPulse(1048576))
                {
                    if (this.type_ == TYPE_BUILD_CONFIRM)
                    {
                        // The build path resets reinforcementCount_ to 0 so the build animation
                        // later takes the event-80 branch instead of the reinforcement one.
                        this.BuildRack(this.chip_, this.cloth_, true);
                        this.result_ = 0;
                        this.chip_.reinforcementCount_ = 0;
                        this.Pop();
                        if (this.apdat_.save_.ints[56] == 0)
                        {
                            // Event 79 runs once, guarded by flag ints[56]. Its clerk is the one
                            // nearest the chip or, if there is none, the first clerk of the last
                            // non-empty group in clerks_, because the loop keeps overwriting. When
                            // the flag is already set, sound 24 plays instead.
                            game.Human clerk = this.chip_.GetNearClerk(false);
                            if (clerk == null)
                            {
                                for (int j = 0; j < this.apdat_.clerks_.Length; j++)
                                {
                                    if (this.apdat_.clerks_[j].Length > 0)
                                    {
                                        clerk = this.apdat_.clerks_[j][0];
                                    }
                                }
                            }
                            if (clerk != null)
                            {
                                this.apdat_.ExecEvent(79, null, new int[] { clerk.chara_.id_, clerk.head_, clerk.bodyLower_, clerk.bodyUpper_ });
                                this.apdat_.save_.ints[56] = 1;
                            }
                        }
                        else
                        {
                            this.apdat_.PlaySe(24);
                        }
                        return true;
                    }
                    // The reinforcement cost is lvCondition_[lv_ - 1] of the cloth. If there is
                    // not enough money, only a message dialog is pushed.
                    if (this.apdat_.save_.lngs[0] >= this.cloth_.lvCondition_[this.cloth_.lv_ - 1])
                    {
                        this.chip_.EscapeHuman();
                        this.chip_.ResetOrder();
                        this.chip_.RemakeRack();
                        this.chip_.ResetBonus();
                        this.chip_.makeCount_ = 0;
                        this.apdat_.SubMoney(6, this.cloth_.lvCondition_[this.cloth_.lv_ - 1]);
                        // The stats before reinforcement are saved in the order capacity,
                        // popularity, appeal, price. reinforcementCount_ 1 then makes the build
                        // animation fire event 82 instead of 80.
                        this.chip_.preParameter_ = new int[4];
                        this.chip_.preParameter_[0] = this.chip_.capacity_;
                        this.chip_.preParameter_[1] = this.chip_.GetPopularity(false);
                        this.chip_.preParameter_[2] = this.chip_.GetAppeal(false);
                        this.chip_.preParameter_[3] = this.chip_.GetPrice(false);
                        this.chip_.reinforcementCount_ = 1;
                        this.result_ = 0;
                        this.Pop();
                        if (this.apdat_.save_.ints[58] == 0)
                        {
                            // Same clerk selection as the build path, for the one-time event 81
                            // guarded by ints[58].
                            game.Human nearClerk = this.chip_.GetNearClerk(false);
                            if (nearClerk == null)
                            {
                                for (int k = 0; k < this.apdat_.clerks_.Length; k++)
                                {
                                    if (this.apdat_.clerks_[k].Length > 0)
                                    {
                                        nearClerk = this.apdat_.clerks_[k][0];
                                    }
                                }
                            }
                            if (nearClerk != null)
                            {
                                this.apdat_.ExecEvent(81, null, new int[] { nearClerk.chara_.id_, nearClerk.head_, nearClerk.bodyLower_, nearClerk.bodyUpper_ });
                                this.apdat_.save_.ints[58] = 1;
                            }
                        }
                        else
                        {
                            this.apdat_.PlaySe(24);
                        }
                        return true;
                    }
                    return this.Push(this.MakeDialog("お金が足りません。"));
                }
                if (this.apdat_.IsPushSoftLabel(3))
                {
                    this.result_ = -1;
                    return this.Pop();
                }
            }
            else if (this.type_ == TYPE_FORECAST)
            {
                this.frame_ = (this.frame_ + 1) % int.MaxValue;
                // Scrolling is only possible when scrollMaximum_ is non-zero. scrollValue_ wraps
                // around and is then capped at scrollMaximum_ - 1.
                if (this.scrollMaximum_ != 0)
                {
                    if (this.canvas_.CheckKeyRepeat(131072))
                    {
                        this.scrollValue_ = ((this.scrollValue_ - 1) + this.scrollMaximum_) % this.scrollMaximum_;
                    }
                    if (this.canvas_.CheckKeyRepeat(524288))
                    {
                        this.scrollValue_ = ((this.scrollValue_ + 1) + this.scrollMaximum_) % this.scrollMaximum_;
                    }
                    if (this.scrollValue_ >= (this.scrollMaximum_ - 1))
                    {
                        this.scrollValue_ = this.scrollMaximum_ - 1;
                    }
                    if (this.scrollValue_ < 0)
                    {
                        this.scrollValue_ = this.scrollMaximum_;
                    }
                }
                // Keys 65536 and 262144 both swap the forecast for the maker ranking.
                if (this.canvas_.CheckKeyPulse(65536))
                {
                    this.Pop();
                    return this.Push(new SubForm(TYPE_MAKER_RANKING));
                }
                if (this.canvas_.CheckKeyPulse(262144))
                {
                    this.Pop();
                    return this.Push(new SubForm(TYPE_MAKER_RANKING));
                }
            }
            else
            {
                // Screen types not handled above are passed to _update4, and its result is
                // returned as is.
                return this._update4();
            }
            // Shared exit for branches that did not return: IsPushSoftLabel(3, 1048576) closes the
            // current form through the manager with result_ -1.
            if (this.apdat_.IsPushSoftLabel(3, 1048576))
            {
                this.result_ = -1;
                instance.Pop();
            }
            return true;
        }
    }
}
