// Stand-in of Microsoft.AppCenter.Analytics.Analytics (the App Center analytics SDK): takes the app's
// events and sends nothing.
using System.Collections.Generic;

namespace Microsoft.AppCenter.Analytics
{
	public static partial class Analytics
	{
		public static void TrackEvent(string name, IDictionary<string, string> properties = null)
		{
		}
	}
}
