// Stand-in for the Unity engine's Application: URL opening (printed, one line) and the storage
// folder, which the host sets (a setting; default ./save).
namespace UnityEngine
{
	public static class Application
	{
		public static string persistentDataPath = "./save";

		public static void OpenURL(string url)
		{
			System.Console.WriteLine("[Application.OpenURL] " + url);
		}
	}
}
