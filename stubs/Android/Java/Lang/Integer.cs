// Stand-in of Java.Lang.Integer (Mono.Android binding): a boxed int.
namespace Java.Lang
{
	public partial class Integer : Number
	{
		readonly int value;

		public Integer(int value)
		{
			this.value = value;
		}

		public override int IntValue()
		{
			return value;
		}

		public override string ToString()
		{
			return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
