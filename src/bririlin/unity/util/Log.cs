/*
 * Writes log messages and exceptions to standard error, one line for each call.
 */
namespace bririlin.unity.util {
	/// <summary>The game's log, on the standard error.</summary>
	public static class Log {
		public static void Info(string message, object extra) {
			// A null extra is left out; otherwise it follows the message after one space.
			System.Console.Error.WriteLine(extra == null ? message : message + " " + extra);
		}

		public static void Info(System.Exception e) {
			System.Console.Error.WriteLine(e);
		}

		public static void Error(System.Exception e) {
			System.Console.Error.WriteLine(e);
		}
	}
}
