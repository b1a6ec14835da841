// Stand-in of Android.Widget.RadioButton (Mono.Android binding): one choice of a RadioGroup. A tap only
// checks it; once checked, its group unchecks the others.
using Android.Content;
using Android.Util;

namespace Android.Widget
{
	public partial class RadioButton : CompoundButton
	{
		public RadioButton(Context context) : base(context)
		{
		}

		public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public override bool Checked
		{
			get { return base.Checked; }
			set
			{
				bool changed = base.Checked != value;
				base.Checked = value;
				if (changed && value)
					Group?.OnButtonChecked(this);
			}
		}

		RadioGroup Group
		{
			get
			{
				for (Android.Views.ViewGroup parent = ParentGroup; parent != null; parent = parent.ParentGroup)
					if (parent is RadioGroup group)
						return group;
				return null;
			}
		}

		public override void Toggle()
		{
			if (!Checked)
				Checked = true;
		}
	}
}
