// Stand-in for the Unity engine's screen: a fixed size, 240 wide as the game's layout is.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 240;
		public static int height = 400;
	}
}
