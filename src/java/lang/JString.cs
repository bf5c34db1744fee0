/*
 * Turns a long into its decimal text through long.ToString.
 */
namespace java.lang {
	public static class JString {
		public static string ValueOf(long value) {
			return value.ToString();
		}
	}
}
