// Stand-in of Java.Lang.OutOfMemoryError (Mono.Android binding): thrown when Java runs out of memory
// (never here; the app only catches it).
namespace Java.Lang
{
	public partial class OutOfMemoryError : Error
	{
		public OutOfMemoryError()
		{
		}

		public OutOfMemoryError(string message) : base(message)
		{
		}
	}
}
