/*
 * Runs the title screen as a small mode machine: choosing between a new game and continuing,
 * waiting on the on-screen keyboard for a shop name, or picking a saved slot. Each step Update
 * reads keys and touches, changes mode_ and select_, and hands off to a GameForm once a game is
 * created or loaded. Draw renders whatever mode_ selects. slots_ is filled only when continue is
 * chosen, and slot mode relies on that.
 */
using bririlin.unity.ui;
using UnityEngine;

namespace form {
	/// <summary>
	/// The title: the game's name and its two choices. New game takes the shop name from the
	/// on-screen keyboard; continue lists the saved slots.
	/// </summary>
	public class TitleForm : MyFormBase {
		public const string TITLE = "お店経営シミュレーション";
		public static readonly string[] CHOICES = { "はじめから", "つづきから" };
		public const string BANNED = "その名前は使えません。";
		public const string NO_SAVE = "セーブデータがありません。";
		/// <summary>
		/// Rows are stacked from y 200, 30 px apart. The touch test in Update uses the same rows.
		/// </summary>
		private const int CHOICE_Y = 200, CHOICE_H = 30;
		private const int MODE_CHOICE = 0, MODE_NAME = 1, MODE_SLOT = 2;

		public int select_;
		private int mode_;
		private string message_;
		private TouchScreenKeyboard keyboard_;
		/// <summary>The saved slots: {slot, 1 for an auto save}.</summary>
		private int[][] slots_;

		public override bool Init() {
			base.Init();
			select_ = 0;
			mode_ = MODE_CHOICE;
			message_ = null;
			SetSoftLabel(null, null, null, null);
			return true;
		}

		/// <summary>The saved slots, manual ones first, from the system save's summaries.</summary>
		private int[][] SavedSlots() {
			System.Collections.Generic.List<int[]> list = new System.Collections.Generic.List<int[]>();
			for (int auto = 0; auto < 2; auto++) {
				for (int slot = 0; slot < main.AppData.SAVE_SLOT_NUM; slot++) {
					if (apdat_.HasSave(slot, auto == 1)) list.Add(new int[] { slot, auto });
				}
			}
			return list.ToArray();
		}

		/// <summary>A slot's summary: name, year, month, day and money.</summary>
		public string SlotText(int slot, bool auto) {
			// Manual saves read their name, money and date from strs[2], strs[4] and ints[7] plus
			// the slot. Auto saves use strs[6], strs[8] and ints[9]. The date packs year*10000 +
			// month*100 + day, with year and month counted from zero, so 10203 shows as 2年目 3月3日.
			int date = apdat_.sysSave_.ints[(auto ? 9 : 7) + slot];
			string money = apdat_.sysSave_.strs[(auto ? 8 : 4) + slot];
			return (auto ? "[オート] " : "") + apdat_.sysSave_.strs[(auto ? 6 : 2) + slot]
				+ " " + (date / 10000 + 1) + "年目 " + (date / 100 % 100 + 1) + "月" + (date % 100) + "日 "
				+ YEN("円", long.Parse(money));
		}

		/// <summary>The slot a new game takes: the first without a manual save, else the last one used.</summary>
		private int NewSlot() {
			for (int slot = 0; slot < main.AppData.SAVE_SLOT_NUM; slot++) {
				if (!apdat_.HasSave(slot, false)) return slot;
			}
			// With every manual slot taken, the slot stored in ints[11] of the system save is
			// used.
			return apdat_.sysSave_.ints[11];
		}

		public override bool Update() {
			if (mode_ == MODE_NAME) {
				if (keyboard_.done) {
					mode_ = MODE_CHOICE;
					// A false NewGame leaves the screen in choice mode with the BANNED message.
					if (apdat_.NewGame(NewSlot(), keyboard_.text)) {
						return formMan_.ChangeCurrentForm(new GameForm(), false);
					}
					message_ = BANNED;
				}
				return true;
			}
			int count = mode_ == MODE_SLOT ? slots_.Length : CHOICES.Length;
			// Adding count - 1 before the modulo wraps upward, so with two rows 0 becomes 1.
			if (canvas_.CheckKeyRepeat(1 << Canvas.KEY_UP)) select_ = (select_ + count - 1) % count;
			if (canvas_.CheckKeyRepeat(1 << Canvas.KEY_DOWN)) select_ = (select_ + 1) % count;
			bool decide = canvas_.CheckKeyPulse(1 << Canvas.KEY_SELECT);
			// A touch inside the rows selects and decides in one step. The row is (touchY - 200) /
			// 30, so y 235 picks row 1.
			if (canvas_.touch_ && canvas_.touchY_ >= CHOICE_Y && canvas_.touchY_ < CHOICE_Y + count * CHOICE_H) {
				select_ = (canvas_.touchY_ - CHOICE_Y) / CHOICE_H;
				decide = true;
			}
			if (mode_ == MODE_SLOT) {
				if (canvas_.CheckKeyPulse(1 << Canvas.KEY_SOFT2)) {
					// Init returns to choice mode, resets the selection and clears the back label.
					Init();
				} else if (decide) {
					apdat_.LoadGame(slots_[select_][0], slots_[select_][1] == 1);
					return formMan_.ChangeCurrentForm(new GameForm(), false);
				}
			} else if (decide) {
				message_ = null;
				if (select_ == 0) {
					mode_ = MODE_NAME;
					keyboard_ = TouchScreenKeyboard.Open("");
				} else {
					slots_ = SavedSlots();
					if (slots_.Length == 0) {
						message_ = NO_SAVE;
					} else {
						mode_ = MODE_SLOT;
						select_ = 0;
						SetSoftLabel(null, "戻る", null, null);
					}
				}
			}
			return true;
		}

		public override void Draw(Graphics g) {
			g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
			g.DrawString(TITLE, 120, 100, 2);
			if (mode_ == MODE_NAME) {
				g.DrawString("お店の名前を入力してください", 120, CHOICE_Y, 2);
			} else if (mode_ == MODE_SLOT) {
				for (int i = 0; i < slots_.Length; i++) {
					g.DrawString((i == select_ ? "▶ " : "") + SlotText(slots_[i][0], slots_[i][1] == 1), 120, CHOICE_Y + i * CHOICE_H, 2);
				}
			} else {
				for (int i = 0; i < CHOICES.Length; i++) {
					g.DrawString((i == select_ ? "▶ " : "") + CHOICES[i], 120, CHOICE_Y + i * CHOICE_H, 2);
				}
			}
			if (message_ != null) g.DrawString(message_, 120, 340, 2);
		}
	}
}
