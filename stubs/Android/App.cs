// Stand-in for Mono.Android: Android.App (activities, tabs, dialogs) and Android.Preferences.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
	/// <summary>
	/// Create returns the one dialog this builder fills, so later builder calls still change it and
	/// a second Create returns the same object; Android builds a new dialog on each call.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public bool MainLauncher { get; set; }
		public bool NoHistory { get; set; }
		public string Theme { get; set; }
		public ScreenOrientation ScreenOrientation { get; set; }
	}

	public class Application : Context
	{
	}

	public class Activity : Context
	{
		public Intent Intent { get; set; }
		public bool IsFinishing { get; internal set; }
		internal bool Resumed;
		internal View ContentView;
		/// <summary>The TabActivity that holds this activity as a tab's content.</summary>
		internal Activity Parent;

		protected virtual void OnCreate(Bundle savedInstanceState) { }
		protected virtual void OnResume() { }
		protected virtual void OnPause() { }

		internal void PerformCreate(Bundle bundle) { OnCreate(bundle); }

		internal virtual void PerformResume()
		{
			if (Resumed || IsFinishing) return;
			Resumed = true;
			OnResume();
		}

		internal virtual void PerformPause()
		{
			if (!Resumed) return;
			Resumed = false;
			OnPause();
		}

		public virtual void OnBackPressed() { Finish(); }

		public void Finish()
		{
			if (Parent != null) Parent.Finish(); else Device.Finish(this);
		}

		public void SetContentView(int layoutResID)
		{
			ContentView = LayoutInflater.Inflate(layoutResID, null);
		}

		public View FindViewById(int id) { return ContentView == null ? null : ContentView.FindViewById(id); }

		public T FindViewById<T>(int id) where T : View { return FindViewById(id) as T; }

		public LayoutInflater LayoutInflater { get { return LayoutInflater.From(this); } }

		/// <summary>
		/// An action from an activity created before the last Device.Reset is dropped here; Android
		/// runs or posts every action it is given.
		/// </summary>
		public void RunOnUiThread(Action action) { if (Generation == Device.Generation) Device.RunOnUi(action); }
	}

	public class TabActivity : Activity
	{
		TabHost host;

		public TabHost TabHost { get { return host ?? (host = new TabHost(this)); } }

		internal override void PerformResume()
		{
			bool was = Resumed;
			base.PerformResume();
			if (!was && Resumed && TabHost.CurrentActivity != null) TabHost.CurrentActivity.PerformResume();
		}

		internal override void PerformPause()
		{
			if (Resumed && TabHost.CurrentActivity != null) TabHost.CurrentActivity.PerformPause();
			base.PerformPause();
		}
	}

	public enum DialogButtonType { Positive = -1, Negative = -2, Neutral = -3 }

	public class Dialog : IDialogInterface
	{
		internal string Title;
		internal View Content;
		internal IDialogInterfaceOnShowListener ShowListener;

		public Dialog(Context context) { Context = context; Cancelable = true; }

		public Context Context { get; private set; }
		public bool Cancelable { get; set; }
		public bool IsShowing { get { return Device.Dialogs.Contains(this); } }

		public void SetTitle(string title) { Title = title; }
		public void SetCancelable(bool flag) { Cancelable = flag; }
		public void SetOnShowListener(IDialogInterfaceOnShowListener listener) { ShowListener = listener; }

		public View FindViewById(int id) { return Content == null ? null : Content.FindViewById(id); }
		public T FindViewById<T>(int id) where T : View { return FindViewById(id) as T; }

		/// <summary>A finished activity's dialog does not show (Android refuses it a window).</summary>
		public void Show()
		{
			Device.RunOnUi(() => {
				var owner = Context as Activity;
				if (owner != null && (owner.IsFinishing || owner.Parent != null && owner.Parent.IsFinishing))
				{
					Console.Error.WriteLine("dialog \"" + Title + "\" not shown: " + owner.GetType().Name + " is finishing");
					return;
				}
				if (IsShowing || Context.Generation != Device.Generation) return;
				Device.Dialogs.Add(this);
				if (ShowListener != null) ShowListener.OnShow(this);
			});
		}

		public void Dismiss()
		{
			Device.RunOnUi(() => { if (Device.Dialogs.Remove(this)) Device.Note("closed: dialog \"" + Title + "\""); });
		}
		public void Cancel() { Dismiss(); }

		internal virtual void Describe(List<string> lines)
		{
			lines.Add("dialog \"" + Title + "\"");
			if (Content != null) Content.Describe(lines, "  ");
		}
	}

	public class AlertDialog : Dialog
	{
		internal string Message;
		internal string[] Items;
		internal EventHandler<DialogClickEventArgs> ItemHandler;
		readonly SortedDictionary<int, Button> buttons = new SortedDictionary<int, Button>();

		public AlertDialog(Context context) : base(context) { }

		public void SetMessage(string message) { Message = message; }

		public Button GetButton(int whichButton)
		{
			Button b;
			return buttons.TryGetValue(whichButton, out b) ? b : null;
		}

		/// <summary>
		/// A button calls its handler and then dismisses the dialog, unless code subscribed to the
		/// button's Click: then only those handlers run.
		/// </summary>
		public void SetButton(int which, string text, EventHandler<DialogClickEventArgs> handler)
		{
			var b = new Button(Context) { Text = text };
			b.DefaultClick = () => {
				if (handler != null) handler(this, new DialogClickEventArgs(which));
				Dismiss();
			};
			buttons[which] = b;
		}

		internal void Pick(int which)
		{
			if (Items == null || which < 0 || which >= Items.Length) { Device.Note("no item " + which); return; }
			if (ItemHandler != null) ItemHandler(this, new DialogClickEventArgs(which));
			Dismiss();
		}

		internal override void Describe(List<string> lines)
		{
			base.Describe(lines);
			if (Message != null) lines.Add("  message: " + Message);
			if (Items != null)
				for (int i = 0; i < Items.Length; i++) lines.Add("  item " + i + ": " + Items[i]);
			if (buttons.Count > 0)
				lines.Add("  buttons: " + string.Join("  ", buttons.Reverse().Select(b => (b.Key == -1 ? "positive" : b.Key == -2 ? "negative" : "neutral") + " \"" + b.Value.Text + "\"")));
		}

		public class Builder
		{
			readonly AlertDialog dialog;

			public Builder(Context context) { dialog = new AlertDialog(context); }

			public Builder SetTitle(string title) { dialog.Title = title; return this; }
			public Builder SetMessage(string message) { dialog.Message = message; return this; }
			public Builder SetView(View view) { dialog.Content = view; return this; }
			public Builder SetCancelable(bool cancelable) { dialog.Cancelable = cancelable; return this; }

			public Builder SetItems(int itemsId, EventHandler<DialogClickEventArgs> handler)
			{
				dialog.Items = dialog.Context.Resources.GetStringArray(itemsId);
				dialog.ItemHandler = handler;
				return this;
			}

			public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.SetButton(-1, text, handler); return this; }
			public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.SetButton(-2, text, handler); return this; }
			public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.SetButton(-3, text, handler); return this; }

			/// <summary>
			/// The builder never makes a copy: Show and Create both act on the dialog built in the
			/// constructor.
			/// </summary>
			public AlertDialog Create() { return dialog; }

			public AlertDialog Show()
			{
				dialog.Show();
				return dialog;
			}
		}
	}

	public class ProgressDialog : AlertDialog
	{
		public ProgressDialog(Context context) : base(context) { }

		public int Progress { get; set; }
		public bool Indeterminate { get; set; }

		public static ProgressDialog Show(Context context, string title, string message, bool indeterminate, bool cancelable)
		{
			var d = new ProgressDialog(context) { Title = title, Message = message, Indeterminate = indeterminate, Cancelable = cancelable };
			d.Show();
			return d;
		}

		internal override void Describe(List<string> lines)
		{
			base.Describe(lines);
			if (!Indeterminate) lines.Add("  progress: " + Progress);
		}
	}

	public class DatePickerDialog : AlertDialog
	{
		public interface IOnDateSetListener
		{
			void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth);
		}

		public DatePicker DatePicker { get; private set; }

		public DatePickerDialog(Context context, IOnDateSetListener listener, int year, int monthOfYear, int dayOfMonth) : base(context)
		{
			DatePicker = new DatePicker(context);
			DatePicker.UpdateDate(year, monthOfYear, dayOfMonth);
			Content = DatePicker;
			// A null listener makes OK throw here, while Android's DatePickerDialog checks for
			// null and skips the call.
			SetButton(-1, "OK", (s, e) => listener.OnDateSet(DatePicker, DatePicker.Year, DatePicker.Month, DatePicker.DayOfMonth));
			// The button texts are fixed strings here, while Android takes them from its localized
			// platform resources.
			SetButton(-2, "Abbrechen", null);
		}

		public void UpdateDate(int year, int monthOfYear, int dayOfMonth) { DatePicker.UpdateDate(year, monthOfYear, dayOfMonth); }
	}

	public class TimePickerDialog : AlertDialog
	{
		public interface IOnTimeSetListener
		{
			void OnTimeSet(TimePicker view, int hourOfDay, int minute);
		}

		public TimePicker TimePicker { get; private set; }

		/// <summary>
		/// is24HourView is ignored in this stub, while Android's dialog uses it to show the picker
		/// in 24-hour or 12-hour form; as with the date dialog, a null listener makes OK throw,
		/// where Android skips the call.
		/// </summary>
		public TimePickerDialog(Context context, IOnTimeSetListener listener, int hourOfDay, int minute, bool is24HourView) : base(context)
		{
			TimePicker = new TimePicker(context);
			UpdateTime(hourOfDay, minute);
			Content = TimePicker;
			SetButton(-1, "OK", (s, e) => listener.OnTimeSet(TimePicker, TimePicker.Hour, TimePicker.Minute));
			SetButton(-2, "Abbrechen", null);
		}

		public void UpdateTime(int hourOfDay, int minute) { TimePicker.Hour = hourOfDay; TimePicker.Minute = minute; }
	}
}

namespace Android.Preferences
{
	/// <summary>
	/// Adds nothing to Activity here, unlike Android's PreferenceActivity, which shows and stores
	/// preference screens.
	/// </summary>
	public class PreferenceActivity : Android.App.Activity
	{
	}
}
