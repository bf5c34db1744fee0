using bririlin.unity.ui;

namespace bririlin.unity.form {
	/// <summary>A screen on the FormManager's stack.</summary>
	public abstract class FormBase {
		/// <summary>Soft key labels: [0] left (SOFT1), [1] right (SOFT2).</summary>
		public string[] softLabel_ = new string[4];

		/// <summary>Called each time the form is pushed.</summary>
		public virtual bool Init() { return true; }

		public virtual bool Update() { return true; }

		public virtual void Draw(Graphics g) { }

		/// <summary>What kind of form this is, for a form that asks what lies on top (0 unless a form says).</summary>
		public virtual int GetId() { return 0; }

		public void SetSoftLabel(string left, string right, string left2, string right2) {
			softLabel_ = new string[] { left, right, left2, right2 };
		}
	}
}
