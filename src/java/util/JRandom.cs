/*
 * Wraps System.Random: a long seed folds its high half into the low by XOR; NextInt spans every
 * int.
 */
namespace java.util {
	public class JRandom {
		private System.Random random_;
		public JRandom() {
			random_ = new System.Random();
		}
		public JRandom(long seed) {
			random_ = new System.Random((int)(seed ^ (seed >> 32)));
		}
		/// <summary>Any int, negative ones included.</summary>
		public int NextInt() {
			return (int)(uint)random_.NextInt64(0, 1L << 32);
		}
	}
}
