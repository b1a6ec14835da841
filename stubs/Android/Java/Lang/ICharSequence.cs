// Stand-in of Java.Lang.ICharSequence (Mono.Android binding): text that may carry spans; ToString()
// gives its characters.
namespace Java.Lang
{
	public partial interface ICharSequence
	{
	}
}
