// Stand-in of Android.Graphics.PaintFlags (Mono.Android binding): flags given to a new Paint.
namespace Android.Graphics
{
	[System.Flags]
	public enum PaintFlags
	{
		AntiAlias = 1
	}
}
