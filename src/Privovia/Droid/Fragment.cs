using System;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;

using Fragment = Android.Support.V4.App.Fragment;

namespace Privovia.Droid
{
	/// <summary>
	/// Fragments are parts of activities.
	/// </summary>
	public abstract class Fragment : Android.Support.V4.App.Fragment, IView, FragmentInterface
	{
		/// <summary>
		/// The (android) container
		/// </summary>
		protected AndroidContainer Container;

		/// <summary>
		/// The parameters of this fragment
		/// </summary>
		protected Parameters Parameters;

		/// <summary>
		/// The parent view group. You normally don't need this reference.
		/// </summary>
		protected ViewGroup ParentViewGroup;

		/// <summary>
		/// Initialize the instance. To be called after super.OnActivityCreated(bundle).
		/// </summary>
		/// <param name="bundle">Bundle.</param>
		protected abstract void Initialize(Bundle bundle);

		/// <summary>
		/// Framgent must specify a resource Id for the OnCreateView of the
		/// Fragment to succeed. See Android's guidance on Fragments.class 
		/// </summary>
		protected int ViewResourceId;

		public Fragment(){
		}

		public Fragment(Parameters Model){
			this.Parameters = Model;
		}

		public DependencyContainer Dep{ get; protected set; }

		/// <summary>
		/// Same host requirement and parameter fallback as DialogFragment.
		/// </summary>
		public override void OnActivityCreated(Android.OS.Bundle bundle)
		{
			base.OnActivityCreated (bundle);

			if (!(Activity is AndroidView)){
				throw new InvalidOperationException("The Privovia List Fragment '" + GetType().FullName + "' is used in the non-privovia activity '" + Activity.GetType().FullName + "'");
			}
			var act = (AndroidView)Activity;

			this.Container = act.Container;

			// unless previously changed by the fragment creator, we pass the same parameters as the activity
			if (Parameters == null){
				Parameters = act.Parameters;
			}

			this.Dep = act.Dep;
			Initialize(bundle);
		}

		public override View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle bundle)
		{
			// Zero means no layout. Subclasses must set ViewResourceId or override this method.
			if (ViewResourceId == 0){
				throw new InvalidOperationException("ViewResourceId is null in '" + GetType().FullName + "'. Child classes of Privovia.Droid.Fragment are supposed to overwrite the property ViewResourceId or the method OnCreateView.");
			}

			ParentViewGroup = container;
			// attachToRoot is false because the fragment manager attaches the view itself.
			return inflater.Inflate (ViewResourceId, ParentViewGroup, false);
		}
	}
}
