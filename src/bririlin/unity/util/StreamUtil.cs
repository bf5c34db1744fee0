/*
 * Reads and writes numbers big-endian on java.io byte streams. WriteBytes puts out the low count
 * bytes of a long, most significant first, and ReadBytes shifts them back in, so each typed read
 * must match a typed write of the same width. Strings are stored as a four-byte length followed by
 * UTF-8 bytes.
 */
using java.io;

namespace bririlin.unity.util {
	/// <summary>Big-endian reads and writes of numbers and strings on byte streams.</summary>
	public static class StreamUtil {
		private static long ReadBytes(ByteArrayInputStream s, int count) {
			long v = 0;
			for (int i = 0; i < count; i++) {
				int b = s.Read();
				// A stream that ends early throws instead of returning a short value.
				if (b < 0) throw new System.IO.EndOfStreamException();
				// Each new byte moves the earlier ones up 8 bits: the bytes 0x01, 0x02 give 0x0102
				// (258).
				v = v << 8 | (uint)b;
			}
			return v;
		}

		private static void WriteBytes(ByteArrayOutputStream s, long v, int count) {
			// Writes the count low bytes, highest first: WriteInt of 258 gives 00 00 01 02.
			for (int i = count - 1; i >= 0; i--) s.Write((int)(v >> (8 * i)));
		}

		public static bool ReadBoolean(ByteArrayInputStream s) { return ReadBytes(s, 1) != 0; }

		/// <summary>A signed byte.</summary>
		public static int ReadByte(ByteArrayInputStream s) { return (sbyte)ReadBytes(s, 1); }

		public static short ReadShort(ByteArrayInputStream s) { return (short)ReadBytes(s, 2); }

		/// <summary>
		/// The cast keeps the low 32 bits, so an int written as -1 reads back as -1.
		/// </summary>
		public static int ReadInt(ByteArrayInputStream s) { return (int)ReadBytes(s, 4); }

		public static long ReadLong(ByteArrayInputStream s) { return ReadBytes(s, 8); }

		/// <summary>A string as an int byte count and its UTF-8 bytes; count -1 is null.</summary>
		public static string ReadString(ByteArrayInputStream s) {
			int n = ReadInt(s);
			// A negative count, such as the -1 WriteString uses for null, yields null.
			if (n < 0) return null;
			byte[] b = new byte[n];
			for (int i = 0; i < n; i++) b[i] = (byte)ReadBytes(s, 1);
			return System.Text.Encoding.UTF8.GetString(b);
		}

		public static void WriteBoolean(ByteArrayOutputStream s, bool v) { WriteBytes(s, v ? 1 : 0, 1); }

		public static void WriteByte(ByteArrayOutputStream s, int v) { WriteBytes(s, v, 1); }

		public static void WriteShort(ByteArrayOutputStream s, int v) { WriteBytes(s, v, 2); }

		public static void WriteInt(ByteArrayOutputStream s, int v) { WriteBytes(s, v, 4); }

		public static void WriteLong(ByteArrayOutputStream s, long v) { WriteBytes(s, v, 8); }

		public static void WriteString(ByteArrayOutputStream s, string v) {
			if (v == null) { WriteInt(s, -1); return; }
			byte[] b = System.Text.Encoding.UTF8.GetBytes(v);
			WriteInt(s, b.Length);
			foreach (byte x in b) WriteBytes(s, x, 1);
		}
	}
}
