// Stand-in for the analytics service behind bririlin.unity.analytics.AnalyticsTracker: no page
// view leaves this machine; each one is printed, one line.
namespace bririlin.unity.analytics
{
	public static class AnalyticsTracker
	{
		public static void TrackPageView(bool packageName, string id, string[] path)
		{
			System.Console.WriteLine("[AnalyticsTracker] page view " + id + " " + string.Join("/", path));
		}
	}
}
