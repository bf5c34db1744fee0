/*
 * Milliseconds since the Unix epoch, from DateTime.UtcNow; the cast drops fractions.
 */
namespace java.lang {
	public static class JSystem {
		static readonly System.DateTime EPOCH = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);

		public static long CurrentTimeMillis() {
			return (long)(System.DateTime.UtcNow - EPOCH).TotalMilliseconds;
		}
	}
}
