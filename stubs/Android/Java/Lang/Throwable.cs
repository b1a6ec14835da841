// Stand-in of Java.Lang.Throwable (Mono.Android binding): Java exceptions reach .NET as exceptions.
namespace Java.Lang
{
	public partial class Throwable : System.Exception
	{
		public Throwable()
		{
		}

		public Throwable(string message) : base(message)
		{
		}
	}
}
