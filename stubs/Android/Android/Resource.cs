// Stand-in of Android.Resource (Mono.Android binding): the framework's own resource ids that the app
// names, with Android's values.
namespace Android
{
	public partial class Resource
	{
		public partial class Animation
		{
			public const int FadeIn = 0x010a0000;
			public const int FadeOut = 0x010a0001;
		}

		public partial class Id
		{
			public const int Home = 0x0102002c;
		}
	}
}
