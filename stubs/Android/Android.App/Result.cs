// Stand-in of Android.App.Result (Mono.Android binding): the result code an activity hands back.
namespace Android.App
{
	public enum Result
	{
		Canceled = 0,
		Ok = -1
	}
}
