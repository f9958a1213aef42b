using System;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;

using Fragment = Android.Support.V4.App.Fragment;

using System.Reflection;

namespace Privovia.Droid
{
	/// <summary>
	/// Base activity. Its parameters come from the container map through the intent extra set in
	/// RenderView.
	/// </summary>
	public abstract class AndroidView : Android.Support.V4.App.FragmentActivity, IView
	{
		protected abstract void Initialize(Bundle bundle);

		protected AndroidView(){
		}

		public AndroidContainer Container{ get; protected set; }

		public Parameters Parameters{ get; protected set; }

		public DependencyContainer Dep{ get; protected set; }

		public string InitialViewID{ get; protected set; }

		protected override void OnCreate(Bundle bundle){
			base.OnCreate(bundle);

			// the container singleton only exists if we are running in the same process.
			// since we do not persist the container singleton (we could serialize it...),
			// we need to restart the whole application and redirect the user to the main
			// activity.

			this.Container = (AndroidContainer)Privovia.Container.GetSingleton();
			if (this.Container == null){
				System.Console.WriteLine("Missing container. Restarting application to spashscreen.");
				// The process was recreated, so the map is empty. Restarting from the launcher
				// activity rebuilds the container.
				Intent launchIntent = this.PackageManager.GetLaunchIntentForPackage(this.PackageName);
				this.StartActivity(launchIntent);
				this.Finish();
				// Returns before Initialize, so subclasses never run without a container.
				return;
			}

			string parameterMapId = Intent.GetStringExtra("cc_parametermap_id");
			Parameters = this.Container.getViewParameters(parameterMapId);
			if (Parameters == null){
				throw new InvalidOperationException("The parameters could not be retrieved for id '" + parameterMapId + "'. Make sure you instantiated the view via AndroidController.");
			}

			this.Dep = Parameters.Get<DependencyContainer>("__dep__");
			this.InitialViewID = Parameters.Get<string>("__viewid__");
			// Set here as well as in OnResume, so routing that happens inside Initialize already
			// sees this activity.
			this.Container.SetCurrentView(this);

			Initialize(bundle);
		}

		protected override void OnResume()
		{
			base.OnResume();
			Container.SetCurrentView(this);
		}
	}
}
