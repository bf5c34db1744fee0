/*
 * Holds a save record as five tables and turns it into bytes and back. Write puts each table as an
 * int count followed by its entries, in the order ints, longs, strings, byte blocks, nested
 * properties. The stream constructor reads them back in that same order and recurses for nested
 * ones, so the two must change together.
 */
using java.io;

namespace bririlin.unity.util {
	/// <summary>
	/// A save record: ints, longs, strings, byte blocks and nested properties, turned into bytes
	/// and read back from them.
	/// </summary>
	public class Property {
		public int[] ints;
		public long[] lngs;
		public string[] strs;
		public byte[][] bins;
		public Property[] pros;

		/// <summary>A new property holding copies of the default tables.</summary>
		public Property(Property[] p, int[] i, long[] l, string[] s, byte[][] b) {
			// Cloning stops the new property from sharing the default arrays; byte blocks are
			// cloned one by one because Clone on the outer array copies only references.
			ints = (int[])i.Clone();
			lngs = (long[])l.Clone();
			strs = (string[])s.Clone();
			bins = new byte[b.Length][];
			for (int k = 0; k < b.Length; k++) bins[k] = (byte[])b[k].Clone();
			pros = new Property[p.Length];
			// Nested defaults are copied by recursion through this same constructor.
			for (int k = 0; k < p.Length; k++) pros[k] = new Property(p[k].pros, p[k].ints, p[k].lngs, p[k].strs, p[k].bins);
		}

		/// <summary>The property that ToByteArray wrote.</summary>
		public Property(byte[] data) : this(new ByteArrayInputStream(data)) {
		}

		private Property(ByteArrayInputStream s) {
			ints = new int[StreamUtil.ReadInt(s)];
			for (int k = 0; k < ints.Length; k++) ints[k] = StreamUtil.ReadInt(s);
			lngs = new long[StreamUtil.ReadInt(s)];
			for (int k = 0; k < lngs.Length; k++) lngs[k] = StreamUtil.ReadLong(s);
			strs = new string[StreamUtil.ReadInt(s)];
			for (int k = 0; k < strs.Length; k++) strs[k] = StreamUtil.ReadString(s);
			bins = new byte[StreamUtil.ReadInt(s)][];
			for (int k = 0; k < bins.Length; k++) {
				bins[k] = new byte[StreamUtil.ReadInt(s)];
				// ReadByte returns a signed value; the cast back to byte keeps the original bits.
				for (int j = 0; j < bins[k].Length; j++) bins[k][j] = (byte)StreamUtil.ReadByte(s);
			}
			pros = new Property[StreamUtil.ReadInt(s)];
			// All nested properties read from the one shared stream, so each must take exactly the
			// bytes its Write put there.
			for (int k = 0; k < pros.Length; k++) pros[k] = new Property(s);
		}

		public byte[] ToByteArray() {
			ByteArrayOutputStream s = new ByteArrayOutputStream();
			Write(s);
			return s.ToByteArray();
		}

		private void Write(ByteArrayOutputStream s) {
			StreamUtil.WriteInt(s, ints.Length);
			foreach (int v in ints) StreamUtil.WriteInt(s, v);
			StreamUtil.WriteInt(s, lngs.Length);
			foreach (long v in lngs) StreamUtil.WriteLong(s, v);
			StreamUtil.WriteInt(s, strs.Length);
			foreach (string v in strs) StreamUtil.WriteString(s, v);
			StreamUtil.WriteInt(s, bins.Length);
			foreach (byte[] v in bins) {
				StreamUtil.WriteInt(s, v.Length);
				foreach (byte x in v) StreamUtil.WriteByte(s, x);
			}
			StreamUtil.WriteInt(s, pros.Length);
			foreach (Property v in pros) v.Write(s);
		}
	}
}
