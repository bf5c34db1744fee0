/*
 * Collects bytes in a MemoryStream, keeping each int's low eight bits; ToByteArray returns
 * everything written.
 */
namespace java.io {
	/// <summary>Bytes written into a growing buffer.</summary>
	public class ByteArrayOutputStream {
		private readonly System.IO.MemoryStream buffer_ = new System.IO.MemoryStream();

		public void Write(int b) { buffer_.WriteByte((byte)b); }

		public byte[] ToByteArray() { return buffer_.ToArray(); }

		public void Close() { }
	}
}
