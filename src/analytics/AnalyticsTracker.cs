/*
 * Joins path segments into one slash-separated path and sends it as a single page view through the
 * bririlin tracker, with a fixed property id unless the caller passes one.
 */
using UnityEngine;
using bririlin.unity.analytics;

namespace analytics
{
    public class AnalyticsTracker
    {
		private const string PROPERTY_ID = "UA-XXXXXXXX-X";

		public AnalyticsTracker ()
		{
		}

        public static void TrackPageView( bool packageName, params string[] p )
		{
			TrackPageViewId( packageName, PROPERTY_ID, p );
		}

        public static void TrackPageViewId( bool packageName, string id, params string[] p  )
		{

			string fullpath = string.Empty;

			for( int i = 0; i < p.Length; i++ ){
				// Example: segments "menu", "shop" give "menu/shop".
				if( i != 0 ) fullpath += "/";
				fullpath += p[i];
			}

			bririlin.unity.analytics.AnalyticsTracker.TrackPageView( packageName, id, new string[] { fullpath } );
		}

		public static void DispatchPageView()
		{
		}
    }
}
