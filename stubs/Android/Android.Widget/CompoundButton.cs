// Stand-in of Android.Widget.CompoundButton (Mono.Android binding): a button with a checked state; a
// tap toggles it before the click handlers run, and a change raises CheckedChange.
using System;
using Android.Content;
using Android.Util;

namespace Android.Widget
{
	public partial class CompoundButton : Button
	{
		bool isChecked;

		public CompoundButton(Context context) : base(context)
		{
		}

		public CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public event EventHandler<CheckedChangeEventArgs> CheckedChange;

		public virtual bool Checked
		{
			get { return isChecked; }
			set
			{
				if (isChecked == value)
					return;
				isChecked = value;
				CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
			}
		}

		internal override bool HasClickHandler
		{
			get { return true; }
		}

		public virtual void Toggle()
		{
			Checked = !Checked;
		}

		public override bool PerformClick()
		{
			Toggle();
			return base.PerformClick();
		}

		public partial class CheckedChangeEventArgs : EventArgs
		{
			public CheckedChangeEventArgs(bool isChecked)
			{
				IsChecked = isChecked;
			}

			public bool IsChecked { get; }
		}
	}
}
