namespace bririlin.unity.util {
	/// <summary>Arrays used as small lists: each change returns a new array.</summary>
	public static class ArrayUtil {
		/// <summary>The array with item added at its end.</summary>
		public static T[] Add<T>(T[] array, T item) {
			T[] a = new T[array.Length + 1];
			array.CopyTo(a, 0);
			a[array.Length] = item;
			return a;
		}

		/// <summary>The array without the first occurrence of item (the same array if it has none).</summary>
		public static T[] Remove<T>(T[] array, T item) {
			int i = IndexOf(array, item);
			if (i == -1) return array;
			T[] a = new T[array.Length - 1];
			System.Array.Copy(array, 0, a, 0, i);
			System.Array.Copy(array, i + 1, a, i, array.Length - i - 1);
			return a;
		}

		/// <summary>The first index of item, or -1.</summary>
		public static int IndexOf<T>(T[] array, T item) {
			return System.Array.IndexOf(array, item);
		}
	}
}
