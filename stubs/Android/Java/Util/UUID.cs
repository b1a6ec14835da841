// Stand-in of Java.Util.UUID (Mono.Android binding): the identifier of Bluetooth LE services,
// characteristics and descriptors, compared by value.
using System;

namespace Java.Util
{
	public sealed partial class UUID : Java.Lang.Object
	{
		readonly Guid value;

		UUID(Guid value)
		{
			this.value = value;
		}

		public static UUID FromString(string name)
		{
			return new UUID(Guid.Parse(name));
		}

		public override bool Equals(object obj)
		{
			return obj is UUID other && other.value == value;
		}

		public override int GetHashCode()
		{
			return value.GetHashCode();
		}

		public override string ToString()
		{
			return value.ToString();
		}
	}
}
