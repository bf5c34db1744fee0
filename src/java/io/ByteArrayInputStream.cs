namespace java.io {
	/// <summary>Bytes read in order from an array.</summary>
	public class ByteArrayInputStream {
		private readonly byte[] buf_;
		private int pos_;

		public ByteArrayInputStream(byte[] buf) { buf_ = buf; }

		/// <summary>The next byte 0-255, or -1 at the end.</summary>
		public int Read() { return pos_ < buf_.Length ? buf_[pos_++] : -1; }

		public void Close() { }
	}
}
