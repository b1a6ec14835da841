// The host acting as the user, in place of a finger and keyboard on the phone's screen: taps a view
// (by its id name or its text), a dialog button or item (by its text) or the snackbar's action,
// holds a view or a list row, types into a view (a text box also by its hint), presses the
// keyboard's Done key, Back and the Up arrow. Each returns null when done, else why it could not.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Support.Design.Widget;
using Android.Support.V7.App;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

namespace Android.Host
{
	public static partial class HostUser
	{
		public static string Tap(string target)
		{
			if (AppHost.TopDialog is AlertDialog dialog)
			{
				for (int i = 0; i < dialog.ButtonLabels.Length; i++)
					if (Same(dialog.ButtonLabels[i], target))
					{
						dialog.Tap(-1 - i);
						return null;
					}
				int item = Array.FindIndex(dialog.Items ?? new string[0], text => Same(text, target));
				if (item >= 0)
				{
					dialog.Tap(item);
					return null;
				}
			}
			Snackbar snackbar = AppHost.Snackbar;
			if (snackbar != null && Same(snackbar.ActionText, target))
			{
				AppHost.Snackbar = null;
				snackbar.Action?.Invoke(snackbar.View);
				return null;
			}
			View view = Find(target, out string problem);
			if (view == null)
				return problem;
			View tapped = view;
			while (tapped != null && !tapped.HasClickHandler)
				tapped = tapped.ParentGroup;
			if (tapped == null)
				return target + " does not answer a tap";
			if (!tapped.Enabled)
				return target + " is disabled";
			tapped.PerformClick();
			return null;
		}

		public static string Hold(string target)
		{
			View view = Find(target, out string problem);
			if (view == null)
				return problem;
			// As with a tap, a text of a list row is held through the row that listens.
			View held = view;
			while (held != null && !held.HasLongClickHandler)
				held = held.ParentGroup;
			return held != null && held.PerformLongClick() ? null : target + " does not answer a long tap";
		}

		public static string Type(string target, string text)
		{
			View view = Find(target, out string problem);
			switch (view)
			{
				case null:
					return problem;
				case NumberPicker picker:
					int index = Array.FindIndex(picker.DisplayedValues ?? new string[0], value => Same(value, text));
					if (index >= 0)
						picker.Pick(picker.MinValue + index);
					else if (int.TryParse(text, out int number))
						picker.Pick(number);
					else
						return text + " is not a value of " + target;
					return null;
				case TextView textView when textView.Enabled:
					textView.Text = text;
					return null;
			}
			return target + " does not take text";
		}

		public static string Done(string target)
		{
			View view = Find(target, out string problem);
			if (view == null)
				return problem;
			return view is TextView textView && textView.OnEditorAction(ImeAction.Done) ? null : target + " does not answer the Done key";
		}

		public static void Back()
		{
			if (AppHost.TopDialog is AlertDialog dialog)
			{
				if (dialog.Cancelable)
					dialog.Cancel();
				return;
			}
			AppHost.Front?.OnBackPressed();
		}

		public static string Up()
		{
			if (AppHost.TopDialog != null)
				return "the Up arrow is behind the dialog";
			AppHost.Front?.OnOptionsItemSelected(new HostMenuItem(Android.Resource.Id.Home));
			return null;
		}

		// A shown view of the top dialog, or else of the front screen, by its id name, its text or its
		// hint. A text box that a dialog makes in code has no id: "-", as the screen shows it, names
		// the dialog's only text box.
		static View Find(string target, out string problem)
		{
			problem = null;
			View root = AppHost.TopDialog is AlertDialog dialog ? dialog.View : AppHost.Front?.Content;
			List<View> shown = Shown(root).ToList();
			List<EditText> boxes = shown.OfType<EditText>().ToList();
			View view = shown.FirstOrDefault(v => Same(AppResources.Name("Id", v.Id), target))
				?? shown.FirstOrDefault(v => v is TextView t && Same(t.Text, target))
				?? boxes.FirstOrDefault(e => Same(e.Hint, target))
				?? (target.Trim() == "-" && AppHost.TopDialog != null && boxes.Count == 1 ? boxes[0] : null);
			if (view == null)
				problem = "nothing called " + target + (AppHost.TopDialog != null ? " on the dialog" : " on the screen");
			return view;
		}

		internal static IEnumerable<View> Shown(View view)
		{
			if (view == null || view.Visibility != ViewStates.Visible)
				yield break;
			yield return view;
			if (view is ViewGroup group)
				for (int i = 0; i < group.ChildCount; i++)
					foreach (View inner in Shown(group.GetChildAt(i)))
						yield return inner;
		}

		static bool Same(string text, string target)
		{
			return text != null && string.Equals(text.Trim(), target.Trim(), StringComparison.OrdinalIgnoreCase);
		}
	}
}
