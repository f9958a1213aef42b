/*
 * Shows a short or long toast on the UI thread of the given view when that view is an activity;
 * for any other view nothing is shown.
 */
using System;

using Android.App;
using Android.Content;
using Android.Widget;

using Privovia.Tools;

namespace Privovia.Droid.Tools
{
	public class AndroidFlashMessage : FlashMessage
	{

		private Context AppContext;

		public AndroidFlashMessage(Context ctx){
			this.AppContext = ctx;
		}

		public override void ShowFlashMessage (IView view, string msg, bool showLong = false)
		{

			Activity act = view as Activity;
			if (act == null){
				return;
			}

			act.RunOnUiThread(() => {

				Android.Widget.Toast.MakeText(act, msg, showLong ? ToastLength.Long : ToastLength.Short).Show();

			});

		}
	}
}
