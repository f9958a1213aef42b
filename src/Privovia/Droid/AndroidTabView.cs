using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Privovia;
using Privovia.Tools;

namespace Privovia.Droid
{
	/// <summary>
	/// Simple android tab view, the root view of an Android application.
	/// </summary>
	public abstract class AndroidTabView : TabActivity, IView
	{
		public AndroidContainer Container { get; protected set; }

		public Parameters Parameters { get; protected set; }

		public DependencyContainer Dep { get; protected set; }

		public string InitialViewID { get; protected set; }

		protected AndroidTabView()
		{ }

		/// <summary>
		/// Abstract method that is called after the parameters and container are set and before any rendering is done.
		/// Sub classes need to implement this.
		/// </summary>
		protected abstract void Initialize(Bundle bundle);

		/// <summary>
		/// Views must be started through an intent carrying a parameter-map id; without the
		/// container the app restarts from its launch activity.
		/// </summary>
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate (bundle);

			this.Container = (AndroidContainer)Privovia.Container.GetSingleton ();

			// No container implies we were restarted from the Request View
			if (this.Container == null) {
				Console.WriteLine ("Missing container. Restarting application to spashscreen.");
				Intent intent = PackageManager.GetLaunchIntentForPackage (PackageName);
				StartActivity(intent);
				Finish ();
				return;
			}

			string guid = this.Intent.GetStringExtra ("cc_parametermap_id");

			Parameters = this.Container.getViewParameters(guid);
			if (this.Parameters == null) {
				// An id with no stored parameters means the view was not opened through the
				// controller.
				throw new InvalidOperationException("The parameters could not be retrieved for id '" + guid + "'. Make sure you instantiated the view via AndroidController.");
			} else {			
				Dep = Parameters.Get<DependencyContainer>("__dep__");
				InitialViewID = Parameters.Get<string>("__viewid__");

				this.Container.SetCurrentView (this);

				// Initialize runs last, so subclasses can rely on Dep and Parameters being set.
				this.Initialize (bundle);
			}
		}

		/// <summary>
		/// Each tab gets a new id mapped to a model sharing this view's dependency container.
		/// </summary>
		protected Android.Content.Intent CreateTabIntent(Type viewtype) {
			Intent newIntent = new Intent(this, viewtype);
			newIntent.AddFlags(ActivityFlags.NewTask);

			// A new view should automatically get the parameter map of the previous view
			string newGuid = Guid.NewGuid().ToString("N");
			ViewControllerResponse r = new ViewControllerResponse(string.Empty, null);
			r.Model.Put("__dep__", Dep);
			r.Model.Put ("__viewid__", r.View);

			newIntent.PutExtra("cc_parametermap_id", newGuid);
			this.Container.setViewParameter(newGuid, r.Model);
			return newIntent;
		}

		protected override void OnResume()
		{
			base.OnResume ();
			this.Container.SetCurrentView (this);
		}
	}
}
