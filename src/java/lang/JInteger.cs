/*
 * Boxes one int, giving back the value and its decimal text.
 */
namespace java.lang {
	public class JInteger {
		private int value_;
		public JInteger(int value) {
			value_ = value;
		}
		public int IntValue() {
			return value_;
		}
		public override string ToString() {
			return value_.ToString();
		}
	}
}
