// Stand-in of Android.Widget.NumberPicker (Mono.Android binding): picks a number (or one of its
// displayed values) from a range. The host sets its value by typing (Android.Host.AppHost.Type).
using System;
using Android.Content;
using Android.Util;

namespace Android.Widget
{
	public partial class NumberPicker : LinearLayout
	{
		int value;

		public NumberPicker(Context context) : base(context)
		{
		}

		public NumberPicker(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public event EventHandler<ValueChangeEventArgs> ValueChanged;

		public int MinValue { get; set; }

		public int MaxValue { get; set; }

		public bool WrapSelectorWheel { get; set; }

		internal string[] DisplayedValues;

		public int Value
		{
			get { return value; }
			set { this.value = Math.Min(MaxValue, Math.Max(MinValue, value)); }
		}

		public void SetDisplayedValues(string[] displayedValues)
		{
			DisplayedValues = displayedValues;
		}

		// The user turning the wheel to a value: unlike setting Value, this tells the listeners.
		internal void Pick(int newValue)
		{
			int oldValue = value;
			Value = newValue;
			if (value != oldValue)
				ValueChanged?.Invoke(this, new ValueChangeEventArgs(oldValue, value));
		}

		public partial class ValueChangeEventArgs : EventArgs
		{
			public ValueChangeEventArgs(int oldVal, int newVal)
			{
				OldVal = oldVal;
				NewVal = newVal;
			}

			public int OldVal { get; }

			public int NewVal { get; }
		}
	}
}
