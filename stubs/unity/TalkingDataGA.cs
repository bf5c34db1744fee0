// Stand-in for the platform quit SDK: the game hands quitting to it only when
// form.GameDefines.B_NeedCallSDKQuit is set; here the request is printed, one line.
namespace unity
{
	public static class TalkingDataGA
	{
		public static void DoSDKCallQuit()
		{
			System.Console.WriteLine("[TalkingDataGA] quit");
		}
	}
}
