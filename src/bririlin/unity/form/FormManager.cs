using System.Collections.Generic;
using bririlin.unity.ui;

namespace bririlin.unity.form {
	/// <summary>A stack of forms: the top one takes the input, all are drawn bottom first.</summary>
	public class FormManager {
		private static FormManager instance_;

		private readonly List<FormBase> forms_ = new List<FormBase>();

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

		public void RemoveAllForms() {
			forms_.Clear();
		}

		public void DrawAllForms() {
			DrawAllForms(Canvas.GetInstance().GetGraphics());
		}

		public void DrawAllForms(Graphics g) {
			foreach (FormBase form in forms_.ToArray()) form.Draw(g);
		}
	}
}
