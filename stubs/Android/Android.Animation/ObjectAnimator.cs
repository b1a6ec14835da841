// Stand-in of Android.Animation.ObjectAnimator (Mono.Android binding): animates a property of an
// object. Here it sets the property to its last value at once (with "backgroundColor" on a view
// through SetBackgroundColor, "color" on a Paint through Color), then tells its listeners.
using System;
using System.Reflection;
using Android.Graphics;

namespace Android.Animation
{
	public partial class ObjectAnimator : ValueAnimator
	{
		Java.Lang.Object target;
		string propertyName;
		Java.Lang.Object[] values;

		public static ObjectAnimator OfObject(Java.Lang.Object target, string propertyName, ITypeEvaluator evaluator, params Java.Lang.Object[] values)
		{
			return new ObjectAnimator { target = target, propertyName = propertyName, values = values };
		}

		protected override void Run()
		{
			if (values.Length > 0)
			{
				string name = char.ToUpperInvariant(propertyName[0]) + propertyName.Substring(1);
				object value = values[values.Length - 1];
				PropertyInfo property = target.GetType().GetProperty(name);
				if (property != null && property.CanWrite)
				{
					property.SetValue(target, Convert(value, property.PropertyType));
				}
				else
				{
					foreach (MethodInfo method in target.GetType().GetMethods())
					{
						ParameterInfo[] p = method.GetParameters();
						if (method.Name == "Set" + name && p.Length == 1)
						{
							method.Invoke(target, new[] { Convert(value, p[0].ParameterType) });
							break;
						}
					}
				}
			}
			base.Run();
		}

		static object Convert(object value, Type type)
		{
			if (value is Java.Lang.Number n)
			{
				return type == typeof(Color) ? (object)new Color(n.IntValue()) : n.IntValue();
			}
			return value;
		}
	}
}
