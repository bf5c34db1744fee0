namespace bririlin.common.cfg {
	/// <summary>The build's settings: the Lite edition, as a release build.</summary>
	public static class Config {
		public const bool TRIAL_VERSION = true;
		public const bool DEBUG = false;
		public const bool DEBUG_CMD = false;
		public const bool DEBUG_FAST = false;
		public const bool SHOW_DEBUG = false;
		public const bool PRINT = false;
		public const bool COUNT_ENABLE = false;

		/// <summary>Draw counts of a frame, kept when COUNT_ENABLE.</summary>
		public static int drawImageCount_, drawStringCount_, drawShapeCount_;
		public static long drawImageArea_;
	}
}
