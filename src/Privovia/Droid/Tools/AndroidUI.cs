/*
 * Static helpers that show Android dialogs and report the user's choice through callbacks. Date
 * and time pickers are hosted in retained support dialog fragments. The alert, confirm and
 * text-prompt dialogs are built on the UI thread, so they can be called from any thread.
 */
using System;
using Android.App;
using Android.Content;
using Android.Support.V4.App;
using Android.Widget;
using Android.OS;
using Android.Text;
using Android.Text.Format;
using Android.Views;

namespace Privovia.Droid.Tools
{
	public static class AndroidUI
	{
		/// <summary>
		/// With no preset the picker opens on the current date and time; only the date is chosen,
		/// and the preset's time of day is kept.
		/// </summary>
		public static void ShowDatePicker (FragmentActivity parentActivity, Action<DateTime> callback, DateTime? preset = null) {
			if (preset == null) {
				 preset = DateTime.Now;
			}

			if (parentActivity == null) { 
				throw new ArgumentNullException ("parentActivity is null!");
			}

			// The fragment is created with an empty constructor and fields set afterwards; it is
			// retained, so Android keeps these values over a rotation instead of recreating it.
			DatePickerDialogFragment frag = new DatePickerDialogFragment{
				Date = preset.Value, Callback = callback
			};

			frag.Show (parentActivity.SupportFragmentManager, null);
		}

		/// <summary>
		/// Only hour and minute are chosen; the preset's date is kept and seconds become zero.
		/// </summary>
		public static void ShowTimePicker (FragmentActivity parentActivity, Action<DateTime> callback, DateTime? preset = null) {
			if (preset == null) {
				preset = DateTime.Now;
			}
			
			if (parentActivity == null) { 
				throw new ArgumentNullException ("parentActivity is null!");
			}

			TimePickerDialogFragment frag = new TimePickerDialogFragment {
				Date = preset.Value, Callback = callback
			};

			frag.Show (parentActivity.SupportFragmentManager, null);
		}

		public static void ShowAlert(Activity context, String message, String title = "") {
			context.RunOnUiThread (() => {
				AlertDialog.Builder diag = new AlertDialog.Builder(context);
				
				diag.SetTitle (title);
				diag.SetMessage (message);
				// The OK handler is empty; the button just closes the dialog.
				diag.SetPositiveButton ("OK", (sender, e) => {
					
				});
				
				diag.Show ();
			});
		}

		/// <summary>
		/// OK reports true and Abbrechen reports false; no cancel listener is set, so closing the
		/// dialog another way reports nothing.
		/// </summary>
		public static void ShowConfirm(Activity context, Action<Boolean> callback, String message, String title = "") {
			context.RunOnUiThread (() => {
				AlertDialog.Builder diag = new AlertDialog.Builder(context);
				
				diag.SetTitle (title);
				diag.SetMessage (message);
				diag.SetPositiveButton ("OK", (sender, e) => {
					callback(true);
				});
				diag.SetNegativeButton("Abbrechen", (sender, e) => {
					callback(false);
				});
				
				diag.Show ();
			});
		}

		/// <summary>
		/// Only OK reports, passing the field's current text; Abbrechen discards it. The field
		/// starts with def and uses the given input type.
		/// </summary>
		public static void ShowPrompt(Activity context, Action<String> callback, InputTypes type = InputTypes.ClassText, String def = "", String title = "") {
			context.RunOnUiThread (() => {
				AlertDialog.Builder diag = new AlertDialog.Builder(context);
				diag.SetTitle (title);
				
				EditText txt = new EditText(context);
				txt.InputType = type;
				txt.Text = def;
				
				diag.SetView (txt);
				diag.SetPositiveButton ("OK", (sender, e) => {
					callback(txt.Text);
				});
				diag.SetNegativeButton("Abbrechen", (sender, e) => {
				});
				
				diag.Show ();
			});
		}
		
		internal class DatePickerDialogFragment : Android.Support.V4.App.DialogFragment, DatePickerDialog.IOnDateSetListener {

			public DateTime Date;

			public DatePickerDialogFragment() {
				this.Date = DateTime.Now;
				this.RetainInstance = true;
			}

			public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth) {
				if (Callback != null) {
					// Android months count from zero, so monthOfYear 2 becomes month 3 here,
					// matching the minus one in OnCreateDialog.
					Callback (new DateTime (year, monthOfYear + 1, dayOfMonth, Date.Hour, Date.Minute, Date.Second));
				}
			}

			public Action<DateTime> Callback { get; set; }

			public override Dialog OnCreateDialog(Bundle savedState) {
				// Without a callback no dialog is built, since a chosen date would go nowhere.
				if (this.Callback == null)
					return null;

				return new DatePickerDialog(this.Activity,
				                            this,
				                            this.Date.Year,
				                            this.Date.Month - 1,
				                            this.Date.Day);
			}
		}

		internal class TimePickerDialogFragment : Android.Support.V4.App.DialogFragment, TimePickerDialog.IOnTimeSetListener {
			
			public DateTime Date;
			
			public TimePickerDialogFragment() {
				Date = DateTime.Now;
				RetainInstance = true;
			}
			
			public void OnTimeSet(TimePicker view, int hourOfDay, int minute) {
				if (this.Callback != null) {
					Callback (new DateTime (this.Date.Year, this.Date.Month,
					                       this.Date.Day, hourOfDay, minute, 0));
				}
			}
			
			public Action<DateTime> Callback { get; set; }

			/// <summary>
			/// The clock uses 24-hour mode when the device is set to it.
			/// </summary>
			public override Dialog OnCreateDialog(Bundle savedState) {			
				return new TimePickerDialog(this.Activity,
				                           this,
				                           this.Date.Hour,
				                           this.Date.Minute,
				                           DateFormat.Is24HourFormat(this.Activity));
			}
		}
	}
}
