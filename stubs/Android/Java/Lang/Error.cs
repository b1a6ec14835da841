// Stand-in of Java.Lang.Error (Mono.Android binding): a serious Java failure.
namespace Java.Lang
{
	public partial class Error : Throwable
	{
		public Error()
		{
		}

		public Error(string message) : base(message)
		{
		}
	}
}
