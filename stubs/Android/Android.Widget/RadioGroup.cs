// Stand-in of Android.Widget.RadioGroup (Mono.Android binding): radio buttons of which at most one is
// checked. A change of the checked button raises CheckedChange with its id.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	public partial class RadioGroup : LinearLayout
	{
		public RadioGroup(Context context) : base(context)
		{
		}

		public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public event EventHandler<CheckedChangeEventArgs> CheckedChange;

		public int CheckedRadioButtonId { get; private set; } = -1;

		public void Check(int id)
		{
			if (id == CheckedRadioButtonId)
				return;
			if (id != -1 && FindViewById(id) is RadioButton button)
			{
				button.Checked = true;
				return;
			}
			foreach (RadioButton other in Buttons(this))
				other.Checked = false;
			SetChecked(id);
		}

		internal void OnButtonChecked(RadioButton button)
		{
			foreach (RadioButton other in Buttons(this))
				if (other != button)
					other.Checked = false;
			SetChecked(button.Id);
		}

		void SetChecked(int id)
		{
			if (id == CheckedRadioButtonId)
				return;
			CheckedRadioButtonId = id;
			CheckedChange?.Invoke(this, new CheckedChangeEventArgs(id));
		}

		internal override void OnChildAdded(View child)
		{
			// An earlier checked button stays checked and nothing is raised; Android unchecks it
			// and reports the change.
			foreach (RadioButton button in Buttons(child))
				if (button.Checked)
					CheckedRadioButtonId = button.Id;
		}

		static IEnumerable<RadioButton> Buttons(View view)
		{
			if (view is RadioButton button)
				yield return button;
			else if (view is ViewGroup group)
				for (int i = 0; i < group.ChildCount; i++)
					foreach (RadioButton inner in Buttons(group.GetChildAt(i)))
						yield return inner;
		}

		public partial class CheckedChangeEventArgs : EventArgs
		{
			public CheckedChangeEventArgs(int checkedId)
			{
				CheckedId = checkedId;
			}

			public int CheckedId { get; }
		}
	}
}
