namespace cfg {
	/// <summary>The game's debug switches (as a release build has them) and the timings the debug build measures.</summary>
	public static class MyConfig {
		public static bool enableDrawHumanInfo_ = false;
		public static bool enableDrawRoute_ = false;
		public static bool enableDrawFukidashi_ = true;
		public static bool enableDrawUpdateTime_ = false;
		public static bool enableSE_ = true;
		public static bool enableEvent_ = true;

		public static int drawedImageCount_;
		public static long updateTime_;
		public static long timeUpdateChip0_, timeUpdateChip1_, timeUpdateChip2_, timeUpdateChip3_, timeUpdateChip_;
		public static long timeUpdateClerk_, timeUpdateCustomer_, timeProgressTime_, timeUpdatePasser_;
	}
}
