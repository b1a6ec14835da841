// The host's screen, in place of the phone's display, printed as text: the action bar (title, Up
// arrow), the front activity's shown views, one a line (id name, type, text and state: checked,
// value, hint, image, tappable, disabled), indented by nesting; then any dialog (title, message,
// items, view, buttons) and the last snackbar. A view that shows none of these is left out (its
// children not), unless it is a group with an id.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;

namespace Android.Host
{
	public static partial class ScreenPrinter
	{
		public static string Describe()
		{
			StringBuilder sb = new StringBuilder();
			Activity front = AppHost.Front;
			if (front == null)
				return "(no screen: the app has closed)\n";
			sb.AppendLine("== " + front.GetType().Name + " ==");
			if (front is AppCompatActivity compat && (compat.SupportActionBar.Title != null || compat.SupportActionBar.HomeAsUp))
				sb.AppendLine("  bar: " + (compat.SupportActionBar.HomeAsUp ? "[up] " : "") + compat.SupportActionBar.Title);
			Print(sb, front.Content, 1);
			foreach (AlertDialog dialog in AppHost.Dialogs.OfType<AlertDialog>())
			{
				sb.AppendLine("-- dialog: " + (dialog.Title ?? "") + " --");
				if (!string.IsNullOrEmpty(dialog.Message))
					sb.AppendLine("  " + OneLine(dialog.Message));
				if (dialog.Items != null)
					for (int i = 0; i < dialog.Items.Length; i++)
						sb.AppendLine("  " + (dialog.SingleChoice ? (i == dialog.CheckedItem ? "(o) " : "( ) ") : "- ") + dialog.Items[i]);
				Print(sb, dialog.View, 1);
				IEnumerable<string> buttons = dialog.ButtonLabels.Where(b => b != null).Select(b => "[" + b + "]");
				if (buttons.Any())
					sb.AppendLine("  buttons: " + string.Join(" ", buttons));
			}
			if (AppHost.Snackbar != null)
				sb.AppendLine("snackbar: " + AppHost.Snackbar.Text + (AppHost.Snackbar.ActionText != null ? " [" + AppHost.Snackbar.ActionText + "]" : ""));
			return sb.ToString();
		}

		static void Print(StringBuilder sb, View view, int depth)
		{
			if (view == null || view.Visibility != ViewStates.Visible)
				return;
			string line = Line(view);
			if (line != null)
			{
				sb.Append(' ', depth * 2).AppendLine(line);
				depth++;
			}
			if (view is ViewGroup group)
				for (int i = 0; i < group.ChildCount; i++)
					Print(sb, group.GetChildAt(i), depth);
		}

		static string Line(View view)
		{
			string id = AppResources.Name("Id", view.Id);
			string text = (view as TextView)?.Text;
			bool shows = !string.IsNullOrEmpty(text) || view.HasClickHandler || view is EditText || view is NumberPicker || (view is ImageView picture && picture.ImageResource != 0);
			if (!shows && (id == null || !(view is ViewGroup)))
				return null;
			List<string> parts = new List<string> { id ?? "-", view.GetType().Name };
			if (!string.IsNullOrEmpty(text) || view is EditText)
				parts.Add("\"" + OneLine(text) + "\"");
			if (view is EditText edit && string.IsNullOrEmpty(text) && edit.Hint != null)
				parts.Add("hint \"" + OneLine(edit.Hint) + "\"");
			if (view is ImageView image && image.ImageResource != 0)
				parts.Add("image " + AppResources.Name("Drawable", image.ImageResource));
			if (view is CompoundButton button)
				parts.Add(button.Checked ? "[x]" : "[ ]");
			if (view is NumberPicker picker)
				parts.Add("value " + (picker.DisplayedValues != null && picker.Value - picker.MinValue < picker.DisplayedValues.Length ? picker.DisplayedValues[picker.Value - picker.MinValue] : picker.Value.ToString()));
			if (view.HasClickHandler && !(view is CompoundButton))
				parts.Add("[tap]");
			if (!view.Enabled)
				parts.Add("disabled");
			return string.Join("  ", parts);
		}

		static string OneLine(string text)
		{
			return (text ?? "").Replace("\r", "").Replace("\n", " / ");
		}
	}
}
