/*
 * Keeps a long in two fields, one plain and one XORed with a random mask, and treats any mismatch
 * between them on read as tampering. SetLong writes both copies with a fresh mask. GetLong decodes
 * the masked copy, adds any mismatch to a static counter shared by all instances, and overwrites
 * the plain copy.
 */
using java.lang;
using java.util;

namespace bririlin.unity.util
{
	public abstract class SecureNumber
	{
		/// <summary>
		/// 乱数
		/// </summary>
		protected static JRandom random_;
		/// <summary>
		/// 改造された（不正に値を書き換えられた）回数
		/// </summary>
		protected static long hacking_;
		/// <summary>
		/// 値を保護するためのビットマスク
		/// </summary>
		protected long bitmask_;
		/// <summary>
		/// 値が保存されたメモリ領域A
		/// </summary>
		protected long plain_;
		/// <summary>
		/// 値が保存されたメモリ領域B
		/// </summary>
		protected long encoded_;

		public SecureNumber()
		{
		}

		/// <summary>
		/// 値を指定してコンストラクタ
		/// </summary>
		public SecureNumber(long value)
		{
			this.SetLong(value);
		}

		/// <summary>
		/// コピーコンストラクタ
		/// </summary>
		public SecureNumber(SecureNumber src)
		{
			this.SetLong(src.GetLong());
		}

		protected SecureNumber SetLong(long value)
		{
			if(random_ == null)
				random_ = new JRandom();

			// Bits 1 and 5 of the mask are always set, so the masked copy never equals the value.
			this.bitmask_ = (34 | random_.NextInt());
			this.plain_ = value;
			this.encoded_ = this.Generate(value);

			return this;
		}

		protected byte GetByte()
		{
			return (byte)this.GetLong();
		}

		protected short GetShort()
		{
			return (short)this.GetLong();
		}

		protected int GetInt()
		{
			return (int)this.GetLong();
		}

		protected long GetLong()
		{
			long value = this.Generate(this.encoded_);

			if(value != this.plain_)
			{
				// The decoded value wins, and rewriting plain_ means one change is counted only
				// once.
				hacking_ ++;
				this.plain_ = value;
			}

			return value;
		}

		long Generate(long value)
		{
			// This equals value XOR bitmask_, so applying it twice gives back the original: 5 with
			// mask 34 becomes 39, and 39 becomes 5 again.
			return ~(value | ~this.bitmask_) | (value & ~this.bitmask_);
		}

		public override string ToString()
		{
			return JString.ValueOf(this.GetLong());
		}

		public static long GetHackingCount()
		{
			return hacking_;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
