// Stand-in for the Unity engine's on-screen keyboard: the host's `type TEXT` is what the player
// typed on the last keyboard opened, and closes it.
namespace UnityEngine
{
	public class TouchScreenKeyboard
	{
		static TouchScreenKeyboard open_;

		public string text;
		public bool done;

		public static TouchScreenKeyboard Open(string text)
		{
			open_ = new TouchScreenKeyboard { text = text };
			System.Console.WriteLine("[TouchScreenKeyboard] open");
			return open_;
		}

		/// <summary>Types the text on the open keyboard and closes it; false when none is open.</summary>
		public static bool Type(string text)
		{
			if (open_ == null) return false;
			open_.text = text;
			open_.done = true;
			open_ = null;
			return true;
		}
	}
}
