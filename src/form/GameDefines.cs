namespace form {
	/// <summary>What the platform edition the game is built for has; this build has none of them.</summary>
	public static class GameDefines {
		/// <summary>The platform's two side switches on the main menu.</summary>
		public static bool isshowbutton = false;
		/// <summary>Quitting goes through the platform's quit SDK (unity.TalkingDataGA) instead of the game's own dialog.</summary>
		public static bool B_NeedCallSDKQuit = false;
	}
}
