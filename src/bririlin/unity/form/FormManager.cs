using System.Collections.Generic;
using bririlin.unity.ui;

namespace bririlin.unity.form {
	/// <summary>A stack of forms: the top one takes the input, all are drawn bottom first.</summary>
	public class FormManager {
		private static FormManager instance_;

		private readonly List<FormBase> forms_ = new List<FormBase>();
		/// <summary>The index of the form DrawAllForms is drawing, else -1.</summary>
		private int drawing_ = -1;

		public FormManager() {
			instance_ = this;
		}

		public static FormManager GetInstance() {
			return instance_;
		}

		public bool Push(FormBase form) {
			forms_.Add(form);
			return form.Init();
		}

		public bool Pop() {
			if (forms_.Count > 0) forms_.RemoveAt(forms_.Count - 1);
			return true;
		}

		/// <summary>Takes a form out of the stack wherever it stands.</summary>
		public void RemoveForm(FormBase form) {
			forms_.Remove(form);
		}

		public FormBase GetTopForm() {
			return forms_.Count > 0 ? forms_[forms_.Count - 1] : null;
		}

		/// <summary>The form at index (0 is the bottom).</summary>
		public FormBase GetForm(int index) {
			return forms_[index];
		}

		public int GetFormsNum() {
			return forms_.Count;
		}

		/// <summary>Replaces the top form with another.</summary>
		public bool ChangeCurrentForm(FormBase form, bool keep) {
			Pop();
			return Push(form);
		}

		public bool RemoveAllForms() {
			forms_.Clear();
			return true;
		}

		public void DrawAllForms() {
			DrawAllForms(Canvas.GetInstance().GetGraphics());
		}

		public void DrawAllForms(Graphics g) {
			FormBase[] forms = forms_.ToArray();
			for (drawing_ = 0; drawing_ < forms.Length; drawing_++) forms[drawing_].Draw(g);
			drawing_ = -1;
		}

		/// <summary>The index (0 is the bottom) of the form being drawn, or -1 outside DrawAllForms.</summary>
		public int GetDrawingIndex() {
			return drawing_;
		}
	}
}
