// Stand-in of Android.Support.V4.Widget.TextViewCompat (Xamarin.Android.Support.Compat): text view
// calls of newer Android versions. Text is not drawn here, so auto-sizing changes nothing.
using Android.Widget;

namespace Android.Support.V4.Widget
{
	public partial class TextViewCompat : Java.Lang.Object
	{
		public static void SetAutoSizeTextTypeUniformWithConfiguration(TextView textView, int autoSizeMinTextSize, int autoSizeMaxTextSize, int autoSizeStepGranularity, int unit)
		{
		}
	}
}
