// Stand-in of Android.Support.V7.App.AlertDialog (Xamarin.Android.Support.v7.AppCompat): a dialog with
// a title, a message or list, a view and up to three buttons. The host prints it and taps its buttons
// and items (Tap); a button or plain item closes it after its handler ran, as on Android.
using System;
using Android.Content;
using Android.Views;

namespace Android.Support.V7.App
{
	public partial class AlertDialog : AppCompatDialog
	{
		internal const int ButtonPositive = -1;
		internal const int ButtonNegative = -2;
		internal const int ButtonNeutral = -3;

		internal string Title;
		internal string Message;
		internal View View;
		internal bool Cancelable = true;
		internal string[] Items;
		internal int CheckedItem = -1;
		internal bool SingleChoice;
		internal EventHandler<DialogClickEventArgs> ItemHandler;
		internal IDialogInterfaceOnClickListener ItemListener;
		internal readonly string[] ButtonLabels = new string[3];
		internal readonly EventHandler<DialogClickEventArgs>[] ButtonHandlers = new EventHandler<DialogClickEventArgs>[3];

		// Taps a button (ButtonPositive, ButtonNegative, ButtonNeutral) or the item at that index.
		internal void Tap(int which)
		{
			if (which < 0)
			{
				ButtonHandlers[-1 - which]?.Invoke(this, new DialogClickEventArgs(which));
				Dismiss();
				return;
			}
			if (SingleChoice)
				CheckedItem = which;
			ItemHandler?.Invoke(this, new DialogClickEventArgs(which));
			ItemListener?.OnClick(this, which);
			if (!SingleChoice)
				Dismiss();
		}

		public partial class Builder : Java.Lang.Object
		{
			readonly Context context;
			readonly AlertDialog dialog = new AlertDialog();
			int viewLayout;

			public Builder(Context context)
			{
				this.context = context;
			}

			public Builder SetTitle(int titleId)
			{
				return SetTitle(context.GetString(titleId));
			}

			public Builder SetTitle(string title)
			{
				dialog.Title = title;
				return this;
			}

			public Builder SetMessage(int messageId)
			{
				return SetMessage(context.GetString(messageId));
			}

			public Builder SetMessage(string message)
			{
				dialog.Message = message;
				return this;
			}

			public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler)
			{
				return SetButton(ButtonPositive, context.GetString(textId), handler);
			}

			public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
			{
				return SetButton(ButtonPositive, text, handler);
			}

			public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler)
			{
				return SetButton(ButtonNegative, context.GetString(textId), handler);
			}

			public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
			{
				return SetButton(ButtonNegative, text, handler);
			}

			public Builder SetNeutralButton(int textId, EventHandler<DialogClickEventArgs> handler)
			{
				return SetButton(ButtonNeutral, context.GetString(textId), handler);
			}

			public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler)
			{
				return SetButton(ButtonNeutral, text, handler);
			}

			Builder SetButton(int which, string text, EventHandler<DialogClickEventArgs> handler)
			{
				dialog.ButtonLabels[-1 - which] = text;
				dialog.ButtonHandlers[-1 - which] = handler;
				return this;
			}

			public Builder SetView(View view)
			{
				dialog.View = view;
				return this;
			}

			public Builder SetView(int layoutResId)
			{
				viewLayout = layoutResId;
				return this;
			}

			public Builder SetCancelable(bool cancelable)
			{
				dialog.Cancelable = cancelable;
				return this;
			}

			public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler)
			{
				dialog.Items = items;
				dialog.ItemHandler = handler;
				return this;
			}

			public Builder SetSingleChoiceItems(string[] items, int checkedItem, EventHandler<DialogClickEventArgs> handler)
			{
				dialog.Items = items;
				dialog.CheckedItem = checkedItem;
				dialog.SingleChoice = true;
				dialog.ItemHandler = handler;
				return this;
			}

			public Builder SetSingleChoiceItems(string[] items, int checkedItem, IDialogInterfaceOnClickListener listener)
			{
				dialog.Items = items;
				dialog.CheckedItem = checkedItem;
				dialog.SingleChoice = true;
				dialog.ItemListener = listener;
				return this;
			}

			/// <summary>
			/// Every call gives the same dialog here; on Android each Create builds a new one.
			/// </summary>
			public AlertDialog Create()
			{
				if (viewLayout != 0)
					dialog.View = LayoutInflater.From(context).Inflate(viewLayout, null);
				return dialog;
			}

			public AlertDialog Show()
			{
				AlertDialog created = Create();
				created.Show();
				return created;
			}
		}
	}
}
