using System;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;

using Android.Content;
using Android.App;

using Privovia.Droid.Tools;

using Fragment = Android.Support.V4.App.Fragment;

namespace Privovia.Droid
{
	/// <summary>
	/// Android container.
	/// </summary>
	public abstract class AndroidContainer: Container
	{

		#region Main (Constructors, View Switching)

		/// <summary>
		/// The application context.
		/// </summary>
		protected Context AppContext;

		/// <summary>
		/// Holds a parameters dictionary for every Android Activity.
		/// When a view is being changed, a unique ID is created which identifies the parameters
		/// dictionary for that view. Then, the ID is sent via an extra to the intent. Note that
		/// dictionaries can not be transferred using extras. Within the new activity, OnCreate is
		/// called. In OnCreate we retrieve the parameter map using the id.
		/// Yuck.
		/// http://stackoverflow.com/questions/2736389/how-to-pass-object-from-one-activity-to-another-in-android
		/// </summary>
		protected Dictionary<string, Parameters> viewParameterMap;

		/// <summary>
		/// Creates a new Android Container. Use cases are:
		/// * Never instantiate this class directly, only instantiate child classes.
		/// * Always use this constructor.
		/// </summary>
		/// <exception cref="System.ArgumentNullException">If appContext is null.</exception>
		public AndroidContainer(Context appContext): base() {
			// Fails early because RenderView falls back to this context when no activity is
			// visible.
			if (appContext == null){
				throw new ArgumentNullException("appContext is null");
			}
			this.AppContext = appContext;

			// Entries are added on every activity launch and never removed here.
			this.viewParameterMap = new Dictionary<string, Parameters>();
			PostConstructor();
		}

		/// <summary>
		/// Renders a view of a given view type with a given response.
		/// In privovia, each view has a base type and multiple inner types. The base type deals
		/// with calls to the container. The inner type may or may not be the same as the view type,
		/// so we have to resolve it. To be able to statically type the system, we select a view type
		/// in a view type provider and pass it to the renderer in the container.
		/// 
		/// To make this framework feel independent of persistence and also ViewController makers
		/// won't have to drag declarations along, we encode the respective view base type in the Response.
		/// Thus the container can satisfy the needs of views it receives from controllers it knows nothing of.
		/// 
		/// Views are instantiated passing a Parameter object to the constructor. Thus, the view
		/// construction can be completely abstracted from the controllers. Only the container knows
		/// how the do it correctly. The view parameters of one view not have to be compatible with
		/// those of another view, so pass those cross checking to the view.
		/// </summary>
		/// <param name="viewtype">The selected viewtype by the ViewTypeProvider</param>
		/// <param name="response">The controller's response</param>
		protected override void RenderView(Type viewtype, ViewControllerResponse response){
			IView current = GetCurrentView();
			Activity currentAsActivity = current as Activity;

			// Only direct subclasses of this DialogFragment match. A deeper subclass falls through
			// to the fragment branch, since it also implements FragmentInterface.
			if (viewtype.BaseType == typeof(Privovia.Droid.DialogFragment)){
				// route dialog fragment

				// now get the constructor. Android requires all dialog fragments to have a parameterless
				// constructor, so to be sure we dig it up properly.
				var constructor = viewtype.GetConstructor(new Type[] { typeof(Parameters)});
				// A null argument array makes Activator use the parameterless constructor, so the
				// model is dropped for types without a Parameters constructor.
				object[] param = null;
				if (constructor != null){
					param = new object[] {
						response.Model
					};
				}

				// instantiate
				DialogFragment myNewDialogFragment = (DialogFragment)Activator.CreateInstance(viewtype, param);

				// show
				myNewDialogFragment.Show(currentAsActivity as Android.Support.V4.App.FragmentActivity);
				// Dialogs never touch the parameter map or the current view.
				return;

			} else if (viewtype.GetInterface("Privovia.Droid.FragmentInterface") != null) {

				// route fragment
				// handled inside the current view, but we need an activity!

				// lets see if we can a container to put the view:
				int? viewId = this.viewTypeTable.GetPreferedContainerId(response.View);
				// Fragments need a layout container id from the view type table.
				if (viewId == null){
					throw new Exception("No resource Id found for the fragment to route in the routing view table.");
				}

				if (currentAsActivity != null){

					var activityWithFragments = currentAsActivity as Android.Support.V4.App.FragmentActivity;

					if (activityWithFragments != null){
						// that should work. Instantiate.

						var constructor = viewtype.GetConstructor(new Type[] { typeof(Parameters)});
						object[] param = null;
						if (constructor != null){
							param = new object[] {
								response.Model
							};
						}

						// This constructor lookup mirrors the one used for dialogs.
						var myNewFragment = (Android.Support.V4.App.Fragment)Activator.CreateInstance(viewtype, param);

						// check if the fragment is already running
						var existingFragment = activityWithFragments.SupportFragmentManager.FindFragmentById((int)viewId);

						// Replace when the container already holds a fragment, otherwise Add.
						// Using Add on an occupied container would stack the fragments.
						if (existingFragment != null){
							// found, replace it
						    activityWithFragments.SupportFragmentManager.BeginTransaction()
							     .Replace((int)viewId, myNewFragment)
							     .CommitAllowingStateLoss();

						} else {
							// not found, show new
							activityWithFragments.SupportFragmentManager.BeginTransaction()
							     .Add((int)viewId, myNewFragment)
							     .CommitAllowingStateLoss();
						}

					} else {
						throw new Exception("Cannot route to a fragment - the current view is no FragmentActivity.");
					}
				} else {
					throw new Exception("A fragment can only be routed if an activity is already visible. Show an activity first!");
				}

			} else {
				// route activity
				// This is the actual only different step IMHO.

				Intent newActivityIntent = null;
				// The current activity is preferred as the launch context, with the application
				// context as fallback.
				if (currentAsActivity != null){
					newActivityIntent = new Intent(currentAsActivity, viewtype);
				} else if (AppContext != null){
					newActivityIntent = new Intent(AppContext, viewtype);
				} else {
					throw new Exception("Can not render view as there is no current activity nor an application context to run it on.");
				}

				// create a unique key and map it to the parameters
				string guid = Guid.NewGuid().ToString("N");
				// Intent extras cannot carry the Parameters object, so only this key crosses over.
				// The new activity looks the key up in viewParameterMap in OnCreate.
				newActivityIntent.PutExtra("cc_parametermap_id", guid);
				// The dependency container and view id travel inside the model. AndroidView and
				// AndroidSettingsView read them back under these exact keys.
				response.Model.Put("__dep__", this.Dep);
				response.Model.Put("__viewid__", response.View);

				viewParameterMap[guid] = response.Model;

				// handle flags
				newActivityIntent.AddFlags(ActivityFlags.NewTask);
				// The hint is compared with true, so it also works with a nullable flag.
				if (response.ClearViewStackHint == true){
					Dep.Log("Clearing the view stack top down until " + viewtype.Name);
					newActivityIntent.AddFlags(ActivityFlags.ClearTop);
				}

				// start the intent
				if (currentAsActivity != null){
					currentAsActivity.StartActivity(newActivityIntent);
				} else if (AppContext != null){
					AppContext.StartActivity(newActivityIntent);
				}
			}
		}

		/// <summary>
		/// Android Views are activities. As activities have no constructors, we store the parameters
		/// in a static container. Privovia Android Views have a parameter getter which uses this
		/// method to get the current parameter container.
		/// 
		/// The id is generated by privovia in RenderView. It can be accessed through an Extra of
		/// the Intent: cc_parametermap_id
		/// </summary>
		/// <returns>The parameters for the view given by id.</returns>
		/// <param name="id">The unique identifier for current activity parameter.</param>
		public Parameters getViewParameters(string id){
			Parameters param;
			// Returns null for a null or unknown id, and callers treat null as a fatal error.
			if (id != null && viewParameterMap.TryGetValue(id, out param)){
				return param;
			}
			return null;
		}

		/// <summary>
		/// Sets the view parameter. This method is not intended for further usage.
		/// Android's activity routing mechanism requires an overhead it transmits the
		/// parameters to a new activity. If you want to map your own routing mechanism
		/// or just dump parameters into the container, feel free to use this method.
		/// </summary>
		/// <param name="id">Identifier.</param>
		/// <param name="param">Parameter.</param>
		public void setViewParameter(string id, Parameters param){
			this.viewParameterMap[id] = param;
		}

		/// <summary>
		/// Sets the current view. 
		/// </summary>
		/// <param name="view">View.</param>
		public void SetCurrentView(IView view){
			this.CurrentView = view;
		}

		/// <summary>
		/// The view argument is ignored. Only the current view is closed, and only when it is an
		/// activity.
		/// </summary>
		protected override void CloseView (IView view)
		{
			if (this.CurrentView == null){
				return;
			}

			Activity currentAsActivity = this.CurrentView as Activity;

			if (currentAsActivity != null){
				currentAsActivity.Finish();
			}
		}

		#endregion
	}
}
