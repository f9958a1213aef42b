/*
 * Launcher activity that starts the app: it takes the existing container singleton or builds one
 * from the application context, then hands it an empty route to process.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Privovia;
using Privovia.Tools;
using Privovia.Droid.Tools;

namespace DorroLin.Droid
{
	[Activity (NoHistory = true, MainLauncher = true, Label = "BrileLin", Theme = "@style/BrileLin.Splash")]
	public class Splash : Activity
	{
		public Splash () : base () {
		}

		protected override void OnCreate (Bundle bundle) {
			base.OnCreate (bundle);

			AndroidContainer Container = null;

			// Reusing the singleton keeps one container per process; the cast throws if the
			// singleton holds another container type.
			if (Privovia.Container.GetSingleton () != null) {
				Container = (AndroidContainer)Privovia.Container.GetSingleton ();
			} else {
				Container = new AndroidContainer (ApplicationContext);
			}

			Container.Process ("", null);
		}
	}
}
