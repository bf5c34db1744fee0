using bririlin.unity.surface;

namespace surface {
	/// <summary>The game's surface: the whole screen, in game coordinates 240 wide.</summary>
	public class GameView : SurfaceBase {
		public int GetGameWidth() { return UnityEngine.Screen.width; }

		public int GetGameHeight() { return UnityEngine.Screen.height; }
	}
}
