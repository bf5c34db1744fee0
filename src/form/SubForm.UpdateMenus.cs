/*
 * Advances one frame of a SubForm whose behaviour depends on type_, and hands any type not handled
 * here to _update1. Each update wraps the counters, plays a queued jingle once, ticks shared
 * sprite animations 6 and 7, and then runs the branch for type_. Menu types read FrameMenu's
 * choice and then open child SubForms with Push, close themselves with Pop, or close the menu
 * stack with RemoveAllMenuForms. Answers travel back through result_ and the dialog_ field, which
 * the menu reads on a later update. Other branches page through text, edit settings, save the
 * game, animate walkers on the manual's last page, and, once the final score is counted, write
 * records into sysSave_.bins and save system data.
 */
using System;
using java.lang;
using bririlin.common;
using bririlin.common.cfg;
using bririlin.unity.util;
using bririlin.unity.ui;
using data;
using main;
using game;
using unity;
using game.model;
using bririlin.unity;

using Boolean = System.Boolean;
using ArrayIndexOutOfBoundsException = System.IndexOutOfRangeException;
using CloneNotSupportedException = System.NotSupportedException;
using InterruptedException = System.Threading.ThreadInterruptedException;
using NullPointerException = System.NullReferenceException;
using RuntimeException = System.Exception;
using Short = System.Int16;
using SecurityException = System.Security.SecurityException;
using Thread = java.lang.Thread;
using Runtime = System.Runtime;
namespace form
{
    public partial class SubForm : MyFormBase
    {
        /// <summary>
        /// Returns true when a branch finishes without leaving early. Otherwise it returns the
        /// result of the Push, Pop, RemoveAllMenuForms, ChangeCurrentForm or _update1 call that
        /// ended the branch.
        /// </summary>
        public Boolean _update0()
        {
            FormManager formMan = FormManager.GetInstance();
            // Taking the remainder keeps the counter from overflowing: at int.MaxValue - 1 the
            // next value is int.MaxValue % int.MaxValue, which is 0.
            loopCounter_ = (loopCounter_ + 1) % int.MaxValue;
            // A jingle queued on an earlier update (the type 17 branch sets jingle_) plays once at
            // the start of the next update. Resetting it to -1 straight after stops it replaying
            // on every frame.
            if (this.jingle_ != -1)
            {
                this.apdat_.PlayJingle(this.jingle_);
            }
            this.jingle_ = -1;
            this.apdat_.resCom_.seb[6].Frame();
            this.apdat_.resCom_.seb[7].Frame();
            // Types 1 and 2 are a plain choice among selectButtons_.
            if (this.type_ == 1 || this.type_ == 2)
            {
                if (this.canvas_.CheckKeyRepeat(262144))
                {
                    // Key 262144 steps forward and key 65536 steps back, both wrapping. With three
                    // buttons and select_ 0, stepping back gives (0 - 1 + 3) % 3 = 2; adding
                    // Length first keeps the C# remainder from going negative.
                    this.select_ = (this.select_ + 1) % this.selectButtons_.Length;
                }
                else if (this.canvas_.CheckKeyRepeat(65536))
                {
                    this.select_ = (this.select_ - 1 + this.selectButtons_.Length) % this.selectButtons_.Length;
                }
                else if (this.canvas_.CheckKeyPulse(1048576) || Config.DEBUG_CMD && this.canvas_.CheckKeyState(TYPE_CLOTH_INFO))
                {
                    // The chosen index stays in result_ for the form that pushed this one to read
                    // after Pop. Leaving with soft label 3 pops without touching result_.
                    this.result_ = this.select_;
                    formMan.Pop();
                    // For type 2 only, the first button (index 0) also opens AppData.SITE_URL once
                    // the form is popped.
                    if (this.type_ == 2 && this.result_ == 0)
                    {
                        Canvas.OpenBrowser(AppData.SITE_URL);
                    }
                }
                else if (this.apdat_.IsPushSoftLabel(3))
                {
                    formMan.Pop();
                }
            }
            else if (this.type_ == 3)
            {
                // frame2_ counts up in each menu branch and wraps to 0 in the same way as
                // loopCounter_.
                this.frame2_ = (this.frame2_ + 1) % int.MaxValue;
                // A dialog pushed from this menu reports back here. Result -1 closes every menu
                // form; any other result just drops the dialog and the menu carries on. Clearing
                // dialog_ before acting means each answer is handled only once.
                if (this.dialog_ != null)
                {
                    int dialogResult = this.dialog_.result_;
                    this.dialog_ = null;
                    if (dialogResult == -1)
                    {
                        return this.apdat_.RemoveAllMenuForms();
                    }
                }
                // Submenus open 83 to the right of this menu and 25 down per selected row plus 1,
                // so a child lines up with the row that opened it. For example, select_ 2 puts the
                // child at y_ + 51.
                int offsetX = 83;
                // FrameMenu returns null while nothing is chosen. Otherwise element 0 holds the id
                // of the chosen entry.
                int[] menu = this.FrameMenu();
                if (menu != null)
                {
                    int menuId = menu[0];
                    if (menuId == 7)
                    {
                        SubForm infoMenu = new SubForm(23, this.x_ + offsetX, this.y_ + 25 * this.select_ + 1);
                        // The child menu's new-item flags are copied from this menu before Push,
                        // so the child starts with the same markers.
                        infoMenu.menuNewInfoTrophy_ = this.menuNewInfoTrophy_;
                        infoMenu.menuNewInfoJob_ = this.menuNewInfoJob_;
                        infoMenu.menuNewInfoCmb_ = this.menuNewInfoCmb_;
                        // Entries 7, 3, 4, 6 and 8 push a child menu and keep this menu beneath
                        // it. The value returned is whatever Push returns.
                        return this.Push((FormBase)infoMenu);
                    }
                    else if (menuId == 3)
                    {
                        SubForm clothMenu = new SubForm(TYPE_CLOTH_MENU, this.x_ + offsetX, this.y_ + 25 * this.select_ + 1);
                        clothMenu.menuNewClothBuild_ = this.menuNewClothBuild_;
                        clothMenu.menuNewClothNew_ = this.menuNewClothNew_;
                        clothMenu.menuNewClothList_ = this.menuNewClothList_;
                        return this.Push((FormBase)clothMenu);
                    }
                    else if (menuId == 5)
                    {
                        // Entry 5 pushes a type 25 form and returns the result of popping this
                        // menu, instead of keeping the menu under it.
                        SubForm makerForm = new SubForm(25);
                        this.Push((FormBase)makerForm);
                        return this.Pop();
                    }
                    else if (menuId == 4)
                    {
                        SubForm clerkMenu = new SubForm(TYPE_CLERK_MENU, this.x_ + offsetX, this.y_ + 25 * this.select_ + 1);
                        clerkMenu.menuNewClerkLevel_ = this.menuNewClerkLevel_;
                        clerkMenu.menuNewClerkEmploy_ = this.menuNewClerkEmploy_;
                        clerkMenu.menuNewClerkList_ = this.menuNewClerkList_;
                        return this.Push((FormBase)clerkMenu);
                    }
                    else if (menuId == 6)
                    {
                        SubForm shopMenu = new SubForm(TYPE_SHOP_MENU, this.x_ + offsetX, this.y_ + 25 * this.select_ + 1);
                        shopMenu.menuNewShopItem_ = this.menuNewShopItem_;
                        return this.Push((FormBase)shopMenu);
                    }
                    else if (menuId == 8)
                    {
                        return this.Push((FormBase)new SubForm(4, this.x_ + offsetX, this.y_ + 25 * this.select_ + 1));
                    }
                    else
                    {
                        // Any menu id not listed above closes all menu forms.
                        return this.apdat_.RemoveAllMenuForms();
                    }
                }
                else if (this.apdat_.IsPushSoftLabel(7))
                {
                    return this.Push((FormBase)new SubForm(7));
                }
                else if (this.apdat_.IsPushSoftLabel(11))
                {
                    Canvas.OpenBrowser(AppData.SITE_URL);
                }
            }
            else if (this.type_ == 23)
            {
                // Type 23 is the submenu opened from entry 7 of the type 3 menu.
                this.frame2_ = (this.frame2_ + 1) % int.MaxValue;
                if (this.dialog_ != null)
                {
                    int dialogResult = this.dialog_.result_;
                    this.dialog_ = null;
                    if (dialogResult == -1)
                    {
                        return this.apdat_.RemoveAllMenuForms();
                    }
                }
                int[] menu = this.FrameMenu();
                if (menu != null)
                {
                    int menuId = menu[0];
                    if (menuId == 15)
                    {
                        this.Push((FormBase)new SubForm(TYPE_SHOP_INFO));
                    }
                    else if (menuId == 17)
                    {
                        // Entries 17 and 28 here, and entries 16 and 22 in the shop menu, run an
                        // event only on first use. The save_.ints slot stays 0 until the event has
                        // run and is then set to 1, so later visits go straight to the pushed
                        // form.
                        if (this.apdat_.save_.ints[TYPE_RANKING_RESULT] == 0)
                        {
                            this.apdat_.ExecEvent(97, null, null);
                            this.apdat_.save_.ints[TYPE_RANKING_RESULT] = 1;
                        }
                        this.Push((FormBase)new SubForm(TYPE_TROPHY_LIST));
                    }
                    else if (menuId == 28)
                    {
                        if (this.apdat_.save_.ints[134] == 0)
                        {
                            this.apdat_.ExecEvent(161, null, null);
                            this.apdat_.save_.ints[134] = 1;
                        }
                        this.Push((FormBase)new SubForm(TYPE_COMBINATION));
                    }
                    else if (menuId == 27)
                    {
                        this.Push((FormBase)new SubForm(TYPE_JOB_LIST));
                    }
                    else if (menuId == 14)
                    {
                        this.Push((FormBase)new SubForm(TYPE_CUSTOMER_LIST));
                    }
                    // Every chosen entry, including an id with no case of its own, ends by
                    // returning RemoveAllMenuForms after the chosen form has been pushed.
                    return this.apdat_.RemoveAllMenuForms();
                }
            }
            else if (this.type_ == TYPE_CLOTH_MENU)
            {
                this.frame2_ = (this.frame2_ + 1) % int.MaxValue;
                if (this.dialog_ != null)
                {
                    int dialogResult = this.dialog_.result_;
                    this.dialog_ = null;
                    if (dialogResult == -1)
                    {
                        return this.apdat_.RemoveAllMenuForms();
                    }
                }
                int[] menu = this.FrameMenu();
                if (menu != null)
                {
                    int menuId = menu[0];
                    // The cloth menu pops itself before acting on the chosen entry.
                    this.Pop();
                    if (menuId == 23)
                    {
                        // Entry 23 runs the event numbered TYPE_TROPHY_LIST while save_.ints[8] is
                        // 0, then switches frmGame_ to state 1.
                        if (this.apdat_.save_.ints[8] == 0)
                        {
                            this.apdat_.ExecEvent(TYPE_TROPHY_LIST, null, null);
                        }
                        this.apdat_.frmGame_.ChangeState(1);
                    }
                    else if (menuId == 24)
                    {
                        this.Push((FormBase)new SubForm(TYPE_MAKER_DETAIL));
                    }
                    else if (menuId == 25)
                    {
                        this.Push((FormBase)new SubForm(TYPE_CLOTH_LIST));
                    }
                    return this.apdat_.RemoveAllMenuForms();
                }
            }
            else if (this.type_ == TYPE_CLERK_MENU)
            {
                this.frame2_ = (this.frame2_ + 1) % int.MaxValue;
                if (this.dialog_ != null)
                {
                    int dialogResult = this.dialog_.result_;
                    this.dialog_ = null;
                    if (dialogResult == -1)
                    {
                        return this.apdat_.RemoveAllMenuForms();
                    }
                }
                int[] menu = this.FrameMenu();
                if (menu != null)
                {
                    int menuId = menu[0];
                    // Entry 18 opens the type 15 form only if two things hold. At least one
                    // employed character must not yet be placed as a clerk, and at least one
                    // enabled floor must have a free clerk slot. Otherwise a message dialog is
                    // pushed instead.
                    if (menuId == 18)
                    {
                        // Counts employed characters that appear in no row of clerks_. If
                        // characters A and B are employed and only A stands in clerks_[0],
                        // freeClerks ends at 1.
                        int freeClerks = 0;
                        for (int i = 0; i < this.apdat_.characters_.Length; i++)
                        {
                            Character character = this.apdat_.characters_[i];
                            if (character.employment_)
                            {
                                bool assigned = false;
                                for (int j = 0; j < this.apdat_.clerks_.Length; j++)
                                {
                                    for (int k = 0; k < this.apdat_.clerks_[j].Length; k++)
                                    {
                                        game.Human human = this.apdat_.clerks_[j][k];
                                        // Casting both sides to object compares references, so any
                                        // == overload is bypassed and only the same Character
                                        // instance counts as assigned.
                                        if ((object)human.chara_ == (object)character)
                                        {
                                            assigned = true;
                                        }
                                    }
                                }
                                if (!assigned)
                                {
                                    freeClerks++;
                                }
                            }
                        }
                        SubForm next;
                        if (freeClerks > 0)
                        {
                            bool hasVacancy = false;
                            // clerks_ is indexed in step with map_, so clerks_[l] holds the clerks
                            // on floor l. A floor has room when its clerk count is below
                            // clerkLength_ from the FloorData chosen by map.floorType_; 2 clerks
                            // against a limit of 3 is a vacancy.
                            for (int l = 0; l < this.apdat_.map_.Length; l++)
                            {
                                Map map = this.apdat_.map_[l];
                                if (map.enable_)
                                {
                                    FloorData floorData = this.apdat_.floorData_[map.floorType_];
                                    if (this.apdat_.clerks_[l].Length < floorData.clerkLength_)
                                    {
                                        hasVacancy = true;
                                        break;
                                    }
                                }
                            }
                            if (hasVacancy)
                            {
                                next = new SubForm(15);
                                // The type 15 form is given floor_ -1 rather than one of the
                                // floors found above.
                                next.floor_ = -1;
                            }
                            else
                            {
                                // Different messages tell the two failures apart: every enabled
                                // floor is full, or no unplaced employed character exists.
                                next = this.MakeDialog("これ以上雇えません。");
                            }
                        }
                        else
                        {
                            next = this.MakeDialog("雇用できる店員がいません。");
                        }
                        this.Push((FormBase)next);
                    }
                    else if (menuId == 19)
                    {
                        this.Push((FormBase)new SubForm(27));
                    }
                    else if (menuId == 20)
                    {
                        this.Push((FormBase)new SubForm(13));
                    }
                    return this.apdat_.RemoveAllMenuForms();
                }
            }
            else if (this.type_ == TYPE_SHOP_MENU)
            {
                this.frame2_ = (this.frame2_ + 1) % int.MaxValue;
                if (this.dialog_ != null)
                {
                    int dialogResult = this.dialog_.result_;
                    this.dialog_ = null;
                    if (dialogResult == -1)
                    {
                        return this.apdat_.RemoveAllMenuForms();
                    }
                }
                int[] menu = this.FrameMenu();
                if (menu != null)
                {
                    int menuId = menu[0];
                    // The shop menu follows the same pattern as the clerk menu: push the chosen
                    // form, then return RemoveAllMenuForms.
                    if (menuId == 21)
                    {
                        this.Push((FormBase)new SubForm(26));
                    }
                    else if (menuId == 16)
                    {
                        if (this.apdat_.save_.ints[137] == 0)
                        {
                            this.apdat_.ExecEvent(163, null, null);
                            this.apdat_.save_.ints[137] = 1;
                        }
                        this.Push((FormBase)new SubForm(TYPE_FORECAST));
                    }
                    else if (menuId == 22)
                    {
                        if (this.apdat_.save_.ints[TYPE_COMBINATION] == 0)
                        {
                            this.apdat_.ExecEvent(TYPE_ITEM_USE, null, null);
                            this.apdat_.save_.ints[TYPE_COMBINATION] = 1;
                        }
                        this.Push((FormBase)new SubForm(TYPE_SHOP_SETTING));
                    }
                    return this.apdat_.RemoveAllMenuForms();
                }
            }
            else if (this.type_ == 4)
            {
                // Type 4 treats its dialogs differently from the other menus. Result 0 on dialog
                // 99 opens the site. Result 0 on any other dialog, such as the quit confirmation
                // below, removes every form through formMan_. Any other result just drops the
                // dialog.
                if (this.dialog_ != null)
                {
                    if (this.dialog_.result_ == 0)
                    {
                        if (this.dialog_.dialogId_ == 99)
                        {
                            this.dialog_ = null;
                            Canvas.OpenBrowser(AppData.SITE_URL);
                        }
                        else
                        {
                            return formMan_.RemoveAllForms();
                        }
                    }
                    this.dialog_ = null;
                }
                int[] menu = this.FrameMenu();
                if (menu != null)
                {
                    int menuId = menu[0];
                    if (menuId == 9)
                    {
                        this.Push((FormBase)new SubForm(7));
                    }
                    else if (menuId == 10)
                    {
                        this.Push((FormBase)new SubForm(5));
                    }
                    else if (menuId == 11)
                    {
                        this.Push((FormBase)new SubForm(6));
                    }
                    else if (menuId == 12)
                    {
                        // In a Config.TRIAL_VERSION build, the entry 12 choice shows a talk form
                        // instead of RankForm.
                        if (Config.TRIAL_VERSION)
                        {
                            return this.Push(this.MakeTalkForm(0, "ハイスコアは<br>正式版でご利用頂けます!!", null));
                        }
                        this.Push((FormBase)new RankForm());
                    }
                    else
                    {
                        if (menuId == 13)
                        {
                            // When GameDefines.B_NeedCallSDKQuit is set, quitting goes to
                            // TalkingDataGA.DoSDKCallQuit with no confirmation. Otherwise a yes/no
                            // dialog is stored in dialog_, and its answer is read at the top of
                            // this branch on a later update.
                            if (GameDefines.B_NeedCallSDKQuit)
                            {
                                TalkingDataGA.DoSDKCallQuit();
                                return true;
                            }
                            else
                            {
                                this.dialog_ = this.MakeDialog("ゲームを終了します", BUTTONSTR_HAI_IIE, 1);
                                return this.Push((FormBase)this.dialog_);
                            }
                        }
                        else if (menuId == 26)
                        {
                            // Entry 26 resets all app data and switches straight to frmTitle_.
                            this.apdat_.InitializeAppData();
                            return formMan_.ChangeCurrentForm(this.apdat_.frmTitle_, false);
                        }
                    }
                    return this.apdat_.RemoveAllMenuForms();
                }
                else if (this.apdat_.IsPushSoftLabel(11))
                {
                    Canvas.OpenBrowser(AppData.SITE_URL);
                }
            }
            else if (this.type_ == 0)
            {
                // Type 0 shows textAry_ one entry at a time. The confirm key first calls Flush to
                // finish the text being revealed. Once IsEnd reports the text complete, the key
                // moves to the next entry, and after the last entry the form pops.
                this.textLay_.Frame();
                this.apdat_.resCom_.seb[10].Frame();
                if (this.canvas_.CheckKeyPulse(1048576) || Config.DEBUG_CMD && this.canvas_.CheckKeyState(TYPE_CLOTH_INFO))
                {
                    if (this.textLay_.IsEnd())
                    {
                        this.textIdx_++;
                        if (this.textIdx_ < this.textAry_.Length)
                        {
                            this.textLay_.SetText(this.textAry_[this.textIdx_]);
                        }
                        else
                        {
                            return this.Pop();
                        }
                    }
                    else
                    {
                        this.textLay_.Flush();
                    }
                }
            }
            else if (this.type_ == 5)
            {
                // frame_ cycles from 0 to 19 here and in the type 6 branch.
                this.frame_ = (this.frame_ + 1) % 20;
                // Keys 131072 and 524288 move between settings, wrapping over CONFIG_NAMES.
                if (this.canvas_.CheckKeyRepeat(131072))
                {
                    this.select_ = (this.select_ - 1 + CONFIG_NAMES.Length) % CONFIG_NAMES.Length;
                }
                if (this.canvas_.CheckKeyRepeat(524288))
                {
                    this.select_ = (this.select_ + 1) % CONFIG_NAMES.Length;
                }
                // The stored value is first mapped to an editing value. Settings flagged in
                // CONFIG_VALUE_REVERSE are flipped between 0 and 1. For orientation, a stored -1
                // becomes 0 and any other stored value becomes 1.
                int value = this.GetTouchValue(CONFIG_VALUES[this.select_], 0);
                if (CONFIG_VALUE_REVERSE[this.select_])
                {
                    value = (value + 1) % 2;
                }
                if (this.select_ == CONFIG_ORIENTATION)
                {
                    if (value == -1)
                    {
                        value = 0;
                    }
                    else
                    {
                        value = 1;
                    }
                }
                int oldValue = value;
                // The CONFIG_SPEED setting can be changed only while sysSave_.ints[12] is nonzero;
                // every other setting can always be changed.
                if (this.select_ != CONFIG_SPEED || this.apdat_.sysSave_.ints[12] != 0)
                {
                    if (this.canvas_.CheckKeyRepeat(65536))
                    {
                        // Keys 65536 and 262144 step the value with wrap-around inside
                        // CONFIG_VALUE_MAX for the selected setting. With a maximum of 3, stepping
                        // down from 0 gives (0 - 1 + 3) % 3 = 2.
                        value = (value - 1 + this.CONFIG_VALUE_MAX[this.select_]) % this.CONFIG_VALUE_MAX[this.select_];
                    }
                    if (this.canvas_.CheckKeyRepeat(262144))
                    {
                        value = (value + 1) % this.CONFIG_VALUE_MAX[this.select_];
                    }
                }
                // Only a changed value is written back, after the mapping above is undone.
                // Reversed settings are flipped back. Orientation 0 is stored as -1, and 1 stores
                // whatever app_.GetOrientation() returns.
                if (oldValue != value)
                {
                    if (CONFIG_VALUE_REVERSE[this.select_])
                    {
                        value = (value + 1) % 2;
                    }
                    if (this.select_ == CONFIG_ORIENTATION)
                    {
                        if (value == 0)
                        {
                            value = -1;
                        }
                        else
                        {
                            value = app_.GetOrientation();
                        }
                    }
                    this.SetTouchValue(CONFIG_VALUES[this.select_], value);
                }
                // Leaving with soft label 3 saves system data. A failed save is logged only under
                // Config.PRINT, and the form pops either way.
                if (this.apdat_.IsPushSoftLabel(3))
                {
                    try
                    {
                        this.apdat_.SaveSystem();
                    }
                    catch (RuntimeException ex)
                    {
                        if (Config.PRINT)
                        {
                            Log.Info(ex);
                        }
                    }
                    return this.Pop();
                }
            }
            else if (this.type_ == 6)
            {
                // Type 6 pages through apdat_.manualTexts_. The confirm key or key 262144 moves
                // forward and key 65536 moves back, both wrapping. The text is replaced and
                // flushed only when the page actually changed.
                this.frame_ = (this.frame_ + 1) % 20;
                this.frame2_ = (this.frame2_ + 1) % int.MaxValue;
                int oldPage = this.page_;
                if (this.canvas_.CheckKeyPulse(1048576) || this.canvas_.CheckKeyRepeat(262144))
                {
                    this.page_ = (this.page_ + 1) % this.apdat_.manualTexts_.Length;
                }
                if (this.canvas_.CheckKeyRepeat(65536))
                {
                    this.page_ = (this.page_ - 1 + this.apdat_.manualTexts_.Length) % this.apdat_.manualTexts_.Length;
                }
                if (oldPage != this.page_)
                {
                    this.textLay_.SetText(this.apdat_.manualTexts_[this.page_]);
                    this.textLay_.Flush();
                }
                // On the last manual page, each human in humans_ is given a scripted walk across
                // the screen.
                if (this.page_ == this.apdat_.manualTexts_.Length - 1)
                {
                    for (int m = 0; m < this.humans_.Size(); m++)
                    {
                        // The four start points are the two ends of a row at y 150 (routes 0 and
                        // 1) and the two ends of a row at y 155 (routes 2 and 3).
                        int[][] x_y = new int[][]
                        {
                            new int[]
                            {
                                0,
                                150
                            },
                            new int[]
                            {
                                240,
                                150
                            },
                            new int[]
                            {
                                0,
                                155
                            },
                            new int[]
                            {
                                240,
                                155
                            }
                        };
                        int[] itemIds = new int[]
                        {
                            5,
                            TYPE_MAKER_FRIENDSHIP,
                            86,
                            87
                        };
                        Human human = (Human)this.humans_.ElementAt(m);
                        // A human whose script has run out (scriptLength_ 0) gets a new one; a
                        // human still scripted just runs Update.
                        if (human.scriptLength_ == 0)
                        {
                            human.type_ = 0;
                            // The scan starts one past a random index and walks forward with
                            // wrap-around, taking the first visible character of type 0. With 5
                            // characters and a random start of 3, it checks 4, 0, 1, 2 and 3.
                            int charaIdx = AppData.Random(this.apdat_.characters_.Length);
                            for (int j = 0; j < this.apdat_.characters_.Length; j++)
                            {
                                charaIdx = (charaIdx + 1 + this.apdat_.characters_.Length) % this.apdat_.characters_.Length;
                                if (this.apdat_.characters_[charaIdx].type_ == 0)
                                {
                                    if (this.apdat_.characters_[charaIdx].visible_)
                                    {
                                        human.SetCharacter(this.apdat_.characters_[charaIdx]);
                                        break;
                                    }
                                }
                            }
                            // Before any customer has come, a shopper has no look of its own: it
                            // takes character 0's.
                            if (human.chara_ == null)
                            {
                                human.SetCharacter(this.apdat_.characters_[0]);
                            }
                            // Each new script starts with a wait (script 0) that is 10 longer for
                            // each later position m in the list, so the walkers set off at
                            // staggered times.
                            int wait = AppData.Random(TYPE_BUILD_CONFIRM) + 10 * m;
                            human.AddScript(0, wait);
                            int route = AppData.Random(x_y.Length);
                            int speedRoll = AppData.Random(10);
                            int itemRoll = AppData.Random(itemIds.Length * 4);
                            // A speedRoll below 7 gives a walking speed of 130; anything else
                            // gives 200.
                            int speed = (speedRoll < 7) ? 130 : 200;
                            // The item roll ranges over four times the size of itemIds, and only
                            // rolls that fall inside the table pick an item. Any other roll leaves
                            // itemId at -1, and no script 22 is added.
                            int itemId = (itemRoll < itemIds.Length) ? itemIds[itemRoll] : -1;
                            if (itemId > -1)
                            {
                                wait = AppData.Random(100) + TYPE_TALENT_LITT_ITEM;
                                human.AddScript(22, itemId, 20, wait);
                            }
                            human.x_ = x_y[route][0];
                            human.y_ = x_y[route][1];
                            // Even routes walk to the next point and odd routes to the previous
                            // one, so a human always crosses to the far end of its own row. For
                            // example, route 2 starts at (0, 155) and heads for (240, 155).
                            if (route % 2 == 0)
                            {
                                human.AddScript(14, x_y[route + 1][0], x_y[route + 1][1], speed);
                            }
                            else
                            {
                                human.AddScript(14, x_y[route - 1][0], x_y[route - 1][1], speed);
                            }
                        }
                        else
                        {
                            human.Update();
                        }
                    }
                    // humans_ is rebuilt on every frame with the humans above y 155 first and the
                    // rest after them.
                    java.util.Vector vector = new java.util.Vector();
                    for (int n = 0; n < this.humans_.Size(); n++)
                    {
                        Human back = (Human)this.humans_.ElementAt(n);
                        if (back.y_ < 155f)
                        {
                            vector.AddElement(back);
                        }
                    }
                    for (int k = 0; k < this.humans_.Size(); k++)
                    {
                        Human front = (Human)this.humans_.ElementAt(k);
                        if (front.y_ > 154f)
                        {
                            vector.AddElement(front);
                        }
                    }
                    this.humans_ = vector;
                }

                // The manual closes on IsPushSoftLabel(3, 1048576), whether or not the last page
                // is showing.
                if (this.apdat_.IsPushSoftLabel(3, 1048576))
                {
                    return this.Pop();
                }
            }
            else if (this.type_ == 7)
            {
                // Type 7 saves in three steps. The first update only moves to state 1, so SaveGame
                // runs one update later. The outcome message goes into text_. From state 2 the
                // form waits for IsPushSoftLabel(3, 1048576) before popping.
                if (this.saveState_ == 0)
                {
                    this.saveState_ = 1;
                }
                else if (this.saveState_ == 1)
                {
                    try
                    {
                        this.apdat_.SaveGame();
                        this.text_ = "ゲームセーブ完了";
                    }
                    catch (RuntimeException ex)
                    {
                        if (Config.PRINT)
                        {
                            Log.Info(ex);
                        }
                        this.text_ = "セーブに失敗しました";
                    }
                    this.saveState_ = 2;
                }
                else if (this.saveState_ == 2 && this.apdat_.IsPushSoftLabel(3, 1048576))
                {
                    return this.Pop();
                }
            }
            else if (this.type_ == 8)
            {
                // Type 8 counts value1_ down once per update and pops when it reaches 0 or below,
                // so a start value of 30 closes the form on the 30th update.
                this.value1_--;
                if (this.value1_ <= 0)
                {
                    return this.Pop();
                }
            }
            else if (this.type_ == 9)
            {
                // Entry 0 returns at once with result_ 0. Entries 1 and 2 set result_ first and
                // then confirm with a yes/no dialog. Answer 0 pops with that result_; any other
                // answer drops the dialog and shows the menu again.
                if (this.dialog_ != null)
                {
                    if (this.dialog_.result_ == 0)
                    {
                        return this.Pop();
                    }
                    else
                    {
                        this.dialog_ = null;
                    }
                }
                int[] menu = this.FrameMenu();
                if (menu != null)
                {
                    int menuId = menu[0];
                    if (menuId == 0)
                    {
                        this.result_ = 0;
                        return this.Pop();
                    }
                    else if (menuId == 1)
                    {
                        this.result_ = 1;
                        this.dialog_ = this.MakeDialog("今のセーブデータに\n上書きされます", BUTTONSTR_HAI_IIE, 1);
                        return this.Push((FormBase)this.dialog_);
                    }
                    else if (menuId == 2)
                    {
                        this.result_ = 2;
                        this.dialog_ = this.MakeDialog("今のセーブデータは\n消えてしまいます", BUTTONSTR_HAI_IIE, 1);
                        return this.Push((FormBase)this.dialog_);
                    }
                }
            }
            else
            {
                if (this.type_ == 10)
                {
                    // Type 10 gives sprite animation 6 an extra tick on every fourth frame, on top
                    // of the tick it gets on every update at the top of the method.
                    this.frame_ = (this.frame_ + 1) % int.MaxValue;
                    if (this.frame_ % 4 == 0)
                    {
                        this.apdat_.resCom_.seb[6].Frame();
                    }
                    // POINT_PAGE[page_] is the index where the current page's entries end. The
                    // entry at select_ grows by POINT_ADD[select_] through AppData.ClampMax, with
                    // edPoints_ as the limit argument. When it reaches edPoints_, or the confirm
                    // key is pressed, it snaps to its final value and the next entry starts.
                    if (this.select_ < POINT_PAGE[this.page_])
                    {
                        this.edEffectPoints_[this.select_] = AppData.ClampMax(this.edEffectPoints_[this.select_] + POINT_ADD[this.select_], this.edPoints_[this.select_]);
                        if (this.edEffectPoints_[this.select_] >= this.edPoints_[this.select_] || this.canvas_.CheckKeyPulse(1048576))
                        {
                            this.edEffectPoints_[this.select_] = this.edPoints_[this.select_];
                            this.select_++;
                        }
                    }
                    else if (this.canvas_.CheckKeyPulse(1048576))
                    {
                        // Once every entry on the page is shown, the confirm key turns the page.
                        // Passing the second page records the score and writes system data.
                        this.page_++;
                        if (this.page_ >= 2)
                        {
                            int eventId = 103;
                            // edPoints_[13] is compared with the high score. A new record stores
                            // it, copies the name in save_.strs[0] into sysSave_.strs[0], and runs
                            // event 102 instead of 103. Either event receives the name and
                            // AppData.CommaSeparate's form of the score, joined by a tab.
                            if (this.apdat_.GetHighScore() < this.edPoints_[13])
                            {
                                this.apdat_.SetHighScore(this.edPoints_[13]);
                                this.apdat_.sysSave_.strs[0] = this.apdat_.save_.strs[0];
                                eventId = 102;
                            }
                            this.apdat_.ExecEvent(eventId, this.apdat_.save_.strs[0] + "\t" + AppData.CommaSeparate(this.edPoints_[13]), null);

                            // Each record below is written with StreamUtil into its own byte
                            // array, which starts with its record count as an int and is stored in
                            // one slot of sysSave_.bins. Any reader of these slots must use the
                            // same field order and sizes.
                            Property sysSave_ = this.apdat_.sysSave_;
                            java.io.ByteArrayOutputStream byteArrayOutputStream = new java.io.ByteArrayOutputStream();
                            int count = 0;
                            for (int j = 0; j < this.apdat_.characters_.Length; j++)
                            {
                                if (this.apdat_.characters_[j].type_ == 1)
                                {
                                    count++;
                                }
                            }
                            // Slot 0 holds characters of type 1, so they are counted first. Each
                            // entry is its id (int), four item bonuses (short each), the talent
                            // count (byte), and each talent's id and level (byte each).
                            StreamUtil.WriteInt(byteArrayOutputStream, count);
                            for (int k = 0; k < this.apdat_.characters_.Length; k++)
                            {
                                if (this.apdat_.characters_[k].type_ == 1)
                                {
                                    StreamUtil.WriteInt(byteArrayOutputStream, this.apdat_.characters_[k].id_);
                                    StreamUtil.WriteShort(byteArrayOutputStream, (short)this.apdat_.characters_[k].itemBonusRepair_);
                                    StreamUtil.WriteShort(byteArrayOutputStream, (short)this.apdat_.characters_[k].itemBonusCharisma_);
                                    StreamUtil.WriteShort(byteArrayOutputStream, (short)this.apdat_.characters_[k].itemBonusSense_);
                                    StreamUtil.WriteShort(byteArrayOutputStream, (short)this.apdat_.characters_[k].itemBonusSpeed_);
                                    StreamUtil.WriteByte(byteArrayOutputStream, (sbyte)this.apdat_.characters_[k].talents_.Size());
                                    for (int l = 0; l < this.apdat_.characters_[k].talents_.Size(); l++)
                                    {
                                        Talent talent = (Talent)this.apdat_.characters_[k].talents_.ElementAt(l);
                                        StreamUtil.WriteByte(byteArrayOutputStream, (sbyte)talent.talentData_.id_);
                                        StreamUtil.WriteByte(byteArrayOutputStream, (sbyte)talent.lv_);
                                    }
                                }
                            }
                            sysSave_.bins[0] = byteArrayOutputStream.ToByteArray();
                            byteArrayOutputStream.Close();
                            byteArrayOutputStream = new java.io.ByteArrayOutputStream();
                            // Slot 1 holds every maker: id (int), friendship (byte) and sales
                            // count (int), with a negative sales count written as 0.
                            StreamUtil.WriteInt(byteArrayOutputStream, this.apdat_.makers_.Length);
                            for (int m = 0; m < this.apdat_.makers_.Length; m++)
                            {
                                Maker maker = this.apdat_.makers_[m];
                                StreamUtil.WriteInt(byteArrayOutputStream, maker.id_);
                                // Casting to sbyte or short keeps only the low bits, so a
                                // friendship of 200 would be stored as -56.
                                StreamUtil.WriteByte(byteArrayOutputStream, (sbyte)maker.friendship_);
                                int salesCount = maker.salesCount_;
                                if (salesCount < 0)
                                {
                                    salesCount = 0;
                                }
                                StreamUtil.WriteInt(byteArrayOutputStream, salesCount);
                            }
                            sysSave_.bins[1] = byteArrayOutputStream.ToByteArray();
                            byteArrayOutputStream.Close();
                            // Slot 3 holds only models with buildCategory_ 0, so they are counted
                            // first for the header. Each entry is id and price bonus (int), six
                            // bonuses (short), then the compatibility list as a byte length
                            // followed by shorts.
                            count = 0;
                            for (int n = 0; n < this.apdat_.models_.Length; n++)
                            {
                                if (this.apdat_.models_[n].buildCategory_ == 0)
                                {
                                    count++;
                                }
                            }
                            byteArrayOutputStream = new java.io.ByteArrayOutputStream();
                            StreamUtil.WriteInt(byteArrayOutputStream, count);
                            for (int modelIdx = 0; modelIdx < this.apdat_.models_.Length; modelIdx++)
                            {
                                ChipModel chipModel = this.apdat_.models_[modelIdx];
                                if (chipModel.buildCategory_ == 0)
                                {
                                    StreamUtil.WriteInt(byteArrayOutputStream, chipModel.id_);
                                    StreamUtil.WriteInt(byteArrayOutputStream, chipModel.itemBonusPrice_);
                                    StreamUtil.WriteShort(byteArrayOutputStream, (short)chipModel.itemBonusPopularity_);
                                    StreamUtil.WriteShort(byteArrayOutputStream, (short)chipModel.itemBonusAppeal_);
                                    StreamUtil.WriteShort(byteArrayOutputStream, (short)chipModel.itemBonusCasual_);
                                    StreamUtil.WriteShort(byteArrayOutputStream, (short)chipModel.itemBonusGrade_);
                                    StreamUtil.WriteShort(byteArrayOutputStream, (short)chipModel.itemBonusDandy_);
                                    StreamUtil.WriteShort(byteArrayOutputStream, (short)chipModel.itemBonusSexy_);
                                    StreamUtil.WriteByte(byteArrayOutputStream, (sbyte)chipModel.itemBonusCompatibility_.Length);
                                    for (int compIdx = 0; compIdx < chipModel.itemBonusCompatibility_.Length; compIdx++)
                                    {
                                        StreamUtil.WriteShort(byteArrayOutputStream, (short)chipModel.itemBonusCompatibility_[compIdx]);
                                    }
                                }
                            }
                            sysSave_.bins[3] = byteArrayOutputStream.ToByteArray();
                            byteArrayOutputStream.Close();
                            count = 0;
                            byteArrayOutputStream = new java.io.ByteArrayOutputStream();
                            // Slot 2 holds every cloth in the same layout as slot 3, with a level
                            // byte right after the id. The slots are filled in the order 0, 1, 3,
                            // 2, 4, 5, 6; only the slot index ties each record to its reader.
                            StreamUtil.WriteInt(byteArrayOutputStream, this.apdat_.clothes_.Length);
                            for (int clothIdx = 0; clothIdx < this.apdat_.clothes_.Length; clothIdx++)
                            {
                                Cloth cloth = this.apdat_.clothes_[clothIdx];
                                StreamUtil.WriteInt(byteArrayOutputStream, cloth.id_);
                                StreamUtil.WriteByte(byteArrayOutputStream, (sbyte)cloth.lv_);
                                StreamUtil.WriteInt(byteArrayOutputStream, cloth.itemBonusPrice_);
                                StreamUtil.WriteShort(byteArrayOutputStream, (short)cloth.itemBonusPopularity_);
                                StreamUtil.WriteShort(byteArrayOutputStream, (short)cloth.itemBonusAppeal_);
                                StreamUtil.WriteShort(byteArrayOutputStream, (short)cloth.itemBonusCasual_);
                                StreamUtil.WriteShort(byteArrayOutputStream, (short)cloth.itemBonusGrade_);
                                StreamUtil.WriteShort(byteArrayOutputStream, (short)cloth.itemBonusDandy_);
                                StreamUtil.WriteShort(byteArrayOutputStream, (short)cloth.itemBonusSexy_);
                                StreamUtil.WriteByte(byteArrayOutputStream, (sbyte)cloth.itemBonusCompatibility_.Length);
                                for (int compIdx = 0; compIdx < cloth.itemBonusCompatibility_.Length; compIdx++)
                                {
                                    StreamUtil.WriteShort(byteArrayOutputStream, (short)cloth.itemBonusCompatibility_[compIdx]);
                                }
                            }
                            sysSave_.bins[2] = byteArrayOutputStream.ToByteArray();
                            byteArrayOutputStream.Close();
                            byteArrayOutputStream = new java.io.ByteArrayOutputStream();
                            // Slots 4, 5 and 6 hold an id (int) and visible_ (boolean) for every
                            // job, trophy and clothes combination in turn.
                            StreamUtil.WriteInt(byteArrayOutputStream, this.apdat_.jobs_.Length);
                            for (int jobIdx = 0; jobIdx < this.apdat_.jobs_.Length; jobIdx++)
                            {
                                Job job = this.apdat_.jobs_[jobIdx];
                                StreamUtil.WriteInt(byteArrayOutputStream, job.id_);
                                StreamUtil.WriteBoolean(byteArrayOutputStream, job.visible_);
                            }
                            sysSave_.bins[4] = byteArrayOutputStream.ToByteArray();
                            byteArrayOutputStream.Close();
                            byteArrayOutputStream = new java.io.ByteArrayOutputStream();
                            StreamUtil.WriteInt(byteArrayOutputStream, this.apdat_.trophies_.Length);
                            for (int trophyIdx = 0; trophyIdx < this.apdat_.trophies_.Length; trophyIdx++)
                            {
                                Trophy trophy = this.apdat_.trophies_[trophyIdx];
                                StreamUtil.WriteInt(byteArrayOutputStream, trophy.id_);
                                StreamUtil.WriteBoolean(byteArrayOutputStream, trophy.visible_);
                            }
                            sysSave_.bins[5] = byteArrayOutputStream.ToByteArray();
                            byteArrayOutputStream.Close();
                            byteArrayOutputStream = new java.io.ByteArrayOutputStream();
                            StreamUtil.WriteInt(byteArrayOutputStream, this.apdat_.combinations_.Length);
                            for (int combIdx = 0; combIdx < this.apdat_.combinations_.Length; combIdx++)
                            {
                                ClothCombination clothCombination = this.apdat_.combinations_[combIdx];
                                StreamUtil.WriteInt(byteArrayOutputStream, clothCombination.id_);
                                StreamUtil.WriteBoolean(byteArrayOutputStream, clothCombination.visible_);
                            }
                            sysSave_.bins[6] = byteArrayOutputStream.ToByteArray();
                            byteArrayOutputStream.Close();
                            count = 0;
                            // Counts equipment that has a model with id TYPE_REINFORCEMENT_RACK
                            // and whose build is finished. Null chips and chips without a model
                            // are skipped.
                            for (int equipIdx = 0; equipIdx < this.apdat_.allEquipments_.Size(); equipIdx++)
                            {
                                MapChip mapChip = (MapChip)this.apdat_.allEquipments_.ElementAt(equipIdx);
                                if (mapChip != null)
                                {
                                    if (mapChip.model_ != null)
                                    {
                                        if (mapChip.IsBuildFinish())
                                        {
                                            if (mapChip.model_.id_ == TYPE_REINFORCEMENT_RACK)
                                            {
                                                count++;
                                            }
                                        }
                                    }
                                }
                            }
                            // sysSave_.ints[13] becomes save_.ints[TYPE_MAKER_DETAIL] less
                            // TYPE_BUILD_RACK for each counted rack, but never below
                            // TYPE_TALENT_LITT_ITEM. With 2 racks the value drops by 2 *
                            // TYPE_BUILD_RACK before that floor applies.
                            sysSave_.ints[13] = this.apdat_.save_.ints[TYPE_MAKER_DETAIL] - count * TYPE_BUILD_RACK;
                            if (sysSave_.ints[13] < TYPE_TALENT_LITT_ITEM)
                            {
                                sysSave_.ints[13] = TYPE_TALENT_LITT_ITEM;
                            }
                            // Carried into a new game's save_.ints[38] and [39] (AppData.NewGame).
                            sysSave_.ints[14] = this.apdat_.save_.ints[TYPE_MAKER_BONUS];
                            sysSave_.ints[15] = this.apdat_.save_.ints[TYPE_MAKER_FRIENDSHIP];
                            // Event 104 runs and system data is saved only after every slot is
                            // filled; the form then pops.
                            this.apdat_.ExecEvent(104, null, null);
                            this.apdat_.SaveSystem();
                            return this.Pop();
                        }
                    }
                    // Until the second page is passed, the type 10 branch returns true from here.
                    return true;
                }
                else if (this.type_ == 17)
                {
                    // Type 17 steps through the events in eventIds_ and takes input only once
                    // frame_ is 17 or more. Under Config.DEBUG_CMD, holding key TYPE_CLOTH_INFO
                    // sets frame_ to 17 at once.
                    if (Config.DEBUG_CMD && this.canvas_.CheckKeyState(TYPE_CLOTH_INFO))
                    {
                        this.frame_ = 17;
                    }
                    int eventId = this.eventIds_[this.page_];
                    if (this.frame_ >= 17)
                    {
                        this.apdat_.resCom_.seb[10].Frame();
                        if (this.canvas_.CheckKeyPulse(1048576) || Config.DEBUG_CMD && this.canvas_.CheckKeyState(TYPE_CLOTH_INFO))
                        {
                            if (eventId == 3)
                            {
                                // When page 1 shows event 3, it needs frame_ of at least 78 before
                                // it can be passed. Until then the key is ignored and the update
                                // ends.
                                if (this.page_ == 1 && this.frame_ < 78)
                                {
                                    return true;
                                }
                                else
                                {
                                    this.frame_ = 0;
                                }
                            }
                            else
                            {
                                this.frame_ = 0;
                            }
                            // Each page change resets frame_ to 0 and loads the next event with
                            // SetEvent. If SetEvent throws, the error is logged under Config.PRINT
                            // and the form pops. Passing the last page also pops.
                            this.page_++;
                            if (this.page_ < this.eventIds_.Length)
                            {
                                try
                                {
                                    this.SetEvent(this.page_);
                                }
                                catch (RuntimeException ex)
                                {
                                    if (Config.PRINT)
                                    {
                                        Log.Info(ex);
                                    }
                                    return this.Pop();
                                }
                                // eventId still holds the id of the page just left, so jingle 8 is
                                // queued when page 0 shows event 3 and the form moves to page 1.
                                // The jingle plays at the start of the next update.
                                if (eventId == 3 && this.page_ == 1)
                                {
                                    this.jingle_ = 8;
                                }
                            }
                            else
                            {
                                return this.Pop();
                            }
                        }
                    }
                    return true;
                }
                else if (this.type_ == 18)
                {
                    // Type 18 pages through pagesNum_ pages. Pulses of keys 65536 and 262144 move
                    // back and forward with wrap-around. The confirm key moves forward without
                    // wrapping and pops after the last page, and soft label 3 pops at any time.
                    this.frame_ = (this.frame_ + 1) % 20;
                    this.textLay_.Frame();
                    this.apdat_.resCom_.seb[10].Frame();
                    if (this.canvas_.CheckKeyPulse(65536))
                    {
                        this.page_ = (this.page_ - 1 + this.pagesNum_) % this.pagesNum_;
                    }
                    if (this.canvas_.CheckKeyPulse(262144))
                    {
                        this.page_ = (this.page_ + 1 + this.pagesNum_) % this.pagesNum_;
                    }
                    if (this.canvas_.CheckKeyPulse(1048576) || Config.DEBUG_CMD && this.canvas_.CheckKeyState(TYPE_CLOTH_INFO))
                    {
                        this.page_++;
                        if (this.page_ >= this.pagesNum_)
                        {
                            return this.Pop();
                        }
                    }
                    if (this.apdat_.IsPushSoftLabel(3))
                    {
                        return this.Pop();
                    }
                }
                else
                {
                    // Every other type is handled by _update1, and its result is returned.
                    return _update1();
                }
            }
            // Branches that do not return early end here with true.
            return true;
        }
    }
}
