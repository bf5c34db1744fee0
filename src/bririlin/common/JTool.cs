namespace bririlin.common {
	/// <summary>Java-style helpers.</summary>
	public static class JTool {
		/// <summary>
		/// A jagged array of type T (e.g. int[][][]) with the given lengths, as Java's
		/// new int[a][b][c]; a length of 0 leaves that level's arrays null.
		/// </summary>
		public static T MakeArray<T>(int[] dims) {
			return (T)(object)Make(typeof(T), dims, 0);
		}

		private static System.Array Make(System.Type type, int[] dims, int level) {
			System.Type element = type.GetElementType();
			System.Array a = System.Array.CreateInstance(element, dims[level]);
			if (level + 1 < dims.Length && dims[level + 1] > 0 && element.IsArray) {
				for (int i = 0; i < a.Length; i++) a.SetValue(Make(element, dims, level + 1), i);
			}
			return a;
		}
	}
}
