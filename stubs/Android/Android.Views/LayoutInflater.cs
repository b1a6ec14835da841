// Stand-in of Android.Views.LayoutInflater (Mono.Android binding): builds views from a layout of the
// app (Resources/layout/NAME.xml, read by Android.Host.LayoutReader).
using Android.Content;
using Android.Host;

namespace Android.Views
{
	public partial class LayoutInflater : Java.Lang.Object
	{
		readonly Context context;

		LayoutInflater(Context context)
		{
			this.context = context;
		}

		public static LayoutInflater From(Context context)
		{
			return new LayoutInflater(context);
		}

		public View Inflate(int resource, ViewGroup root)
		{
			return Inflate(resource, root, root != null);
		}

		public View Inflate(int resource, ViewGroup root, bool attachToRoot)
		{
			return LayoutReader.Inflate(context, resource, root, attachToRoot);
		}
	}
}
