using System;
using Privovia;
using Privovia.Tools;
using Android.Content;
using Android.App;

namespace Privovia.Droid.Tools
{
	/// <summary>
	/// Wraps one ProgressDialog at a time; a second ShowIndicator while one is open only updates
	/// its text.
	/// </summary>
	public class AndroidProgressIndicator : ProgressIndicator
	{
		private Context Ctx;
		private ProgressDialog Dia;
		private Activity DiaView;

		public AndroidProgressIndicator (Context ctx) : base()
		{
			Ctx = ctx;
		}

		public override void ShowIndicator(IView view, String title, String message, bool indeterminate = true)
		{
			// The dialog needs an Activity to attach to and run on its UI thread, so any other
			// view is rejected.
			DiaView = view as Activity;

			if (DiaView == null)
			{
				throw new ArgumentException ("Passed in view was no activity", "view");
			}

			DiaView.RunOnUiThread (() => {
				if (Dia == null)
				{
					// A HideIndicator queued before this cleared DiaView, so it is set again.
					DiaView = (Activity) view;
					Dia = ProgressDialog.Show (DiaView, title, message, indeterminate, false);
				}
				else 
				{
					UpdateIndicator (message, title);
				}	
			});
		}

		public override void UpdateIndicator(String message, String title = "")
		{
			if (Dia == null)
			{
				return;
			}

			DiaView.RunOnUiThread (() => {
				Dia.SetMessage (message);
				
				// An empty title leaves the current title unchanged; a null title would throw
				// here.
				if (title.Length > 0)
				{
					Dia.SetTitle (title);
				}
			});
		}

		public override void UpdateIndicator (int progress)
		{
			if (Dia == null)
			{
				return;
			}

			DiaView.RunOnUiThread (() => {
				// Only visible when the dialog was shown with indeterminate set to false.
				Dia.Progress = progress;
			});
		}
		
		public override void HideIndicator ()
		{
			if (Dia == null)
			{
				return;
			}

			// Fields are cleared inside the UI-thread callback, so a ShowIndicator queued before
			// it still sees the old dialog; one queued after it sets DiaView again.
			DiaView.RunOnUiThread (() => {
				Dia.Dismiss ();

				Dia = null;
				DiaView = null;
			});
		}
	}
}
