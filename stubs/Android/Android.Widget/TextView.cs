// Stand-in of Android.Widget.TextView (Mono.Android binding): a view that shows text. Setting Text
// raises TextChanged, as on Android; the host types into it (Android.Host.AppHost.Type) and presses
// the keyboard's action key (EditorAction).
using System;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
	public partial class TextView : View
	{
		string text = "";
		Java.Lang.ICharSequence textFormatted;
		float? textSizePx;

		public TextView(Context context) : base(context)
		{
		}

		public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
		}

		public event EventHandler<EditorActionEventArgs> EditorAction;

		public event EventHandler<TextChangedEventArgs> TextChanged;

		public string Text
		{
			get { return text; }
			set
			{
				string before = text;
				text = value ?? "";
				textFormatted = null;
				TextChanged?.Invoke(this, new TextChangedEventArgs(text, 0, before.Length, text.Length));
			}
		}

		public Java.Lang.ICharSequence TextFormatted
		{
			get { return textFormatted; }
			set
			{
				Text = value?.ToString();
				textFormatted = value;
			}
		}

		public string Hint { get; set; }

		public InputTypes InputType { get; set; }

		public GravityFlags Gravity { get; set; }

		public Typeface Typeface { get; set; }

		internal Color TextColor = Color.Black;

		// The size in pixels; set, it takes scaled pixels (sp), as on Android.
		public float TextSize
		{
			get { return textSizePx ?? TypedValue.ApplyDimension(ComplexUnitType.Sp, 14, Resources.DisplayMetrics); }
			set { SetTextSize(ComplexUnitType.Sp, value); }
		}

		public void SetText(int resid)
		{
			Text = Context.GetString(resid);
		}

		public void SetTextColor(Color color)
		{
			TextColor = color;
		}

		public void SetTextSize(ComplexUnitType unit, float size)
		{
			textSizePx = TypedValue.ApplyDimension(unit, size, Resources.DisplayMetrics);
		}

		public void SetTypeface(Typeface tf, TypefaceStyle style)
		{
			Typeface = tf;
		}

		public void SetLineSpacing(float add, float mult)
		{
		}

		// The keyboard's action key (Done, Next) pressed while this view has the focus; false if
		// nothing listens for it.
		internal bool OnEditorAction(ImeAction action)
		{
			if (EditorAction == null)
				return false;
			EditorAction(this, new EditorActionEventArgs(false, action));
			return true;
		}

		public partial class EditorActionEventArgs : EventArgs
		{
			public EditorActionEventArgs(bool handled, ImeAction actionId)
			{
				Handled = handled;
				ActionId = actionId;
			}

			public bool Handled { get; set; }

			public ImeAction ActionId { get; }
		}
	}
}
