// Stand-in of Java.Lang.Number (Mono.Android binding): base of the boxed Java numbers.
namespace Java.Lang
{
	public abstract partial class Number : Object
	{
		public abstract int IntValue();
	}
}
