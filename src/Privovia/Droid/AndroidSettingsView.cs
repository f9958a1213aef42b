/*
 * Base for preference screens that, on creation, take the shared AndroidContainer singleton, look
 * up their Parameters by the id in the launching intent's extra, and read the dependency container
 * and view id from them before the subclass's Initialize runs. On resume each screen registers
 * itself as the container's current view.
 */
using System;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Preferences;

namespace Privovia.Droid
{
	public abstract class AndroidSettingsView : PreferenceActivity, IView
	{
		protected abstract void InitializeBeforeCreate();
		protected abstract void Initialize(Bundle bundle);

		protected AndroidSettingsView(){
		}

		public AndroidContainer Container{ get; protected set; }

		public Parameters Parameters{ get; protected set; }

		public DependencyContainer Dep{ get; protected set; }

		public string InitialViewID{ get; protected set; }

		protected override void OnCreate(Bundle bundle){

			// Runs before base.OnCreate, so subclasses can do setup that must come before the
			// activity's own creation.
			InitializeBeforeCreate();

			base.OnCreate(bundle);

			this.Container = (AndroidContainer)Privovia.Container.GetSingleton();
			if (this.Container == null){
				throw new InvalidOperationException("While AndroidView.OnCreate no container singleton could be retrieved. Instantiate a container first, please.");
			}

			string parameterMapId = Intent.GetStringExtra("cc_parametermap_id");
			Parameters = this.Container.getViewParameters(parameterMapId);
			// A missing extra and an unregistered id both end up here.
			if (Parameters == null){
				throw new InvalidOperationException("The parameters could not be retrieved for id '" + parameterMapId + "'. Make sure you instantiated the view via AndroidController.");
			}

			this.Dep = Parameters.Get<DependencyContainer>("__dep__");
			this.InitialViewID = Parameters.Get<string>("__viewid__");

			Initialize(bundle);
		}

		protected override void OnResume()
		{
			base.OnResume();
			Container.SetCurrentView(this);
		}

		public void Render(DependencyContainer dic, Parameters parameters, string viewID){
		}
	}
}
