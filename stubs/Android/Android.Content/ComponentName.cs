// Stand-in of Android.Content.ComponentName (Mono.Android binding): the activity that answers an
// Intent.
namespace Android.Content
{
	public partial class ComponentName : Java.Lang.Object
	{
		internal ComponentName(string className)
		{
			ClassName = className;
		}

		public string ClassName { get; }
	}
}
