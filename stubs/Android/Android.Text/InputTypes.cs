// Stand-in of Android.Text.InputTypes (Mono.Android binding): the kind of text an EditText takes.
namespace Android.Text
{
	[System.Flags]
	public enum InputTypes
	{
		ClassText = 0x1,
		TextVariationPassword = 0x80,
		TextVariationVisiblePassword = 0x90,
		TextFlagNoSuggestions = 0x80000
	}
}
