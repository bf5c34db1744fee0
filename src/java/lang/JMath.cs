/*
 * Absolute value via System.Math.Abs; int.MinValue throws OverflowException there.
 */
namespace java.lang {
	public static class JMath {
		public static int Abs(int value) {
			return System.Math.Abs(value);
		}
	}
}
