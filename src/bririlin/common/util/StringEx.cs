namespace bririlin.common.util {
	/// <summary>Java's string methods.</summary>
	public static class StringEx {
		/// <summary>The characters from begin up to (not including) end, as Java's substring.</summary>
		public static string SubstringJ(string s, int begin, int end) {
			return s.Substring(begin, end - begin);
		}

		public static int Length(string s) {
			return s.Length;
		}
	}
}
