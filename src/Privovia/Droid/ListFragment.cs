using System;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;


namespace Privovia.Droid
{
	/// <summary>
	/// List fragment.
	/// </summary>
	public abstract class ListFragment : Android.Support.V4.App.ListFragment, IView, FragmentInterface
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
		/// Initialize the instance. To be called after super.OnActivityCreated(bundle).
		/// </summary>
		/// <param name="bundle">Bundle.</param>
		protected abstract void Initialize(Bundle bundle);

		public ListFragment(){
		}

		public ListFragment(Parameters Model){
			this.Parameters = Model;
		}

		public DependencyContainer Dep{ get; protected set; }

		/// <summary>
		/// Requires an AndroidView host and copies its container and Dep. Parameters from the
		/// constructor take precedence over the activity's.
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
	}
}
