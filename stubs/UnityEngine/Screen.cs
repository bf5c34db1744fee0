// Stand-in for the Unity engine's screen: a fixed size, 240 wide as the game's layout is, and its
// orientation, printed when the game sets it.
namespace UnityEngine
{
	public enum ScreenOrientation
	{
		Portrait = 1, AutoRotation = 5,
	}

	public static class Screen
	{
		public static int width = 240;
		public static int height = 400;

		public static ScreenOrientation orientation
		{
			set { System.Console.WriteLine("[Screen.orientation] " + value); }
		}
	}
}
