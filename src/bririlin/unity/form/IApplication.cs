namespace bririlin.unity.form {
	/// <summary>The running application, which the forms ask for its package name and orientation.</summary>
	public interface IApplication {
		public static IApplication current_;

		string GetPackageName();

		int GetOrientation();

		static IApplication GetCurrentApp() {
			return current_;
		}
	}
}
