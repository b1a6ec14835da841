// Stand-in of Android.Runtime.GeneratedEnumAttribute (Mono.Android): marks a parameter whose int
// values the binding turned into an enum. It carries no behaviour.
using System;

namespace Android.Runtime
{
	[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
	public partial class GeneratedEnumAttribute : Attribute
	{
	}
}
