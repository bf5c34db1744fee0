namespace bririlin.unity.util {
	/// <summary>The language the game shows: its texts are Japanese.</summary>
	public static class Language {
		public static bool Japanese() { return true; }

		public static bool English() { return false; }
	}
}
