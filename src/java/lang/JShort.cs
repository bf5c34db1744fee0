namespace java.lang {
	public class JShort {
		public const short MAX_VALUE = 32767;
		public const short MIN_VALUE = -32768;
		
		private short value_;
		public JShort(short value) {
			value_ = value;
		}
		public short ShortValue() {
			return value_;
		}
		
		public override string ToString() {
			return value_.ToString();
		}
		public static short ParseShort(string s) {
			return short.Parse(s);
		}
		public static short ParseShort(string s, int radix) {
			// Radix 16 parses bare hex digits with no "0x" prefix or sign, and "FFFF" gives -1.
			// Radix 2 and 8 read their digits the same way; radix 10 parses a signed decimal.
			if(radix == 16) return short.Parse(s, System.Globalization.NumberStyles.AllowHexSpecifier);
			if(radix != 10) return System.Convert.ToInt16(s, radix);
			return short.Parse(s);
		}
		
		public override bool Equals(object obj) {
			// Equality is by value only, matching GetHashCode below.
			if(obj is JShort) return value_ == ((JShort)obj).value_;
			return ReferenceEquals(this, obj);
		}
		public override int GetHashCode() {
			return value_.GetHashCode();
		}
		
		/// <summary>
		/// A null JShort throws NullReferenceException here.
		/// </summary>
		public static implicit operator short(JShort s) {
			return s.ShortValue();
		}
		public static implicit operator JShort(short s){
			return new JShort(s);
		}
	}
}
