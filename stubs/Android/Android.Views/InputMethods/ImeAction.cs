// Stand-in of Android.Views.InputMethods.ImeAction (Mono.Android binding): the action key of the
// keyboard.
namespace Android.Views.InputMethods
{
	public enum ImeAction
	{
		Next = 5,
		Done = 6
	}
}
