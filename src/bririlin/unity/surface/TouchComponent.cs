namespace bririlin.unity.surface {
	/// <summary>A touch area of a surface, found again by its key.</summary>
	public class TouchComponent {
		private long key_;

		public TouchComponent(long key) {
			key_ = key;
		}

		public long GetKey() { return key_; }
	}
}
