// Stand-in for Mono.Android with Xamarin's Android.Support.V4.App: fragment activities, fragments,
// list and dialog fragments, and their manager.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.Support.V4.App
{
	public class FragmentActivity : Activity
	{
		FragmentManager manager;

		public FragmentManager SupportFragmentManager { get { return manager ?? (manager = new FragmentManager(this)); } }
	}

	public class Fragment
	{
		internal int ContainerId;

		public FragmentActivity Activity { get; internal set; }
		public View View { get; internal set; }
		public bool RetainInstance { get; set; }

		public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) { return null; }
		public virtual void OnActivityCreated(Bundle savedInstanceState) { }
	}

	public class ListFragment : Fragment
	{
		public ListView ListView { get; private set; }

		public BaseAdapter ListAdapter
		{
			// Both accessors go through ListView, which exists only after OnCreateView, whereas
			// Android's ListFragment keeps an adapter set earlier and applies it once the list
			// exists.
			get { return ListView.Adapter; }
			set { ListView.Adapter = value; }
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			return ListView = new ListView(Activity) { Id = Android.Resource.Id.List };
		}
	}

	public class DialogFragment : Fragment
	{
		public Dialog Dialog { get; private set; }

		public virtual Dialog OnCreateDialog(Bundle savedInstanceState) { return new Dialog(Activity); }

		/// <summary>OnCreateDialog, then OnActivityCreated, then the dialog shows.</summary>
		public void Show(FragmentManager manager, string tag)
		{
			// The tag is ignored and the fragment is never added to the manager here, unlike
			// Android, which registers the dialog fragment under that tag.
			Device.RunOnUi(() => {
				Activity = manager.Activity;
				Dialog = OnCreateDialog(null);
				OnActivityCreated(null);
				if (Dialog != null) Dialog.Show();
			});
		}

		public void Dismiss() { if (Dialog != null) Dialog.Dismiss(); }
	}

	public class FragmentManager
	{
		readonly List<Fragment> added = new List<Fragment>();

		internal FragmentManager(FragmentActivity activity) { Activity = activity; }

		internal FragmentActivity Activity { get; private set; }

		public Fragment FindFragmentById(int id) { return added.LastOrDefault(f => f.ContainerId == id); }

		public FragmentTransaction BeginTransaction() { return new FragmentTransaction(this); }

		/// <summary>OnCreateView puts the fragment's view into the container, then OnActivityCreated.</summary>
		internal void Add(int containerViewId, Fragment fragment, bool replace)
		{
			var container = Activity.FindViewById(containerViewId) as ViewGroup;
			if (container == null) throw new ArgumentException("No view found for id 0x" + containerViewId.ToString("x") + " for fragment " + fragment.GetType().Name);
			if (replace)
				foreach (var old in added.Where(f => f.ContainerId == containerViewId).ToList())
				{
					added.Remove(old);
					if (old.View != null) container.RemoveView(old.View);
				}
			fragment.Activity = Activity;
			fragment.ContainerId = containerViewId;
			fragment.View = fragment.OnCreateView(LayoutInflater.From(Activity), container, null);
			if (fragment.View != null) container.AddView(fragment.View);
			added.Add(fragment);
			fragment.OnActivityCreated(null);
		}
	}

	public class FragmentTransaction
	{
		readonly FragmentManager manager;
		readonly List<Action> steps = new List<Action>();

		internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }

		public FragmentTransaction Add(int containerViewId, Fragment fragment)
		{
			steps.Add(() => manager.Add(containerViewId, fragment, false));
			return this;
		}

		public FragmentTransaction Replace(int containerViewId, Fragment fragment)
		{
			steps.Add(() => manager.Add(containerViewId, fragment, true));
			return this;
		}

		public int CommitAllowingStateLoss()
		{
			Device.RunOnUi(() => steps.ForEach(s => s()));
			// Always 0 in this stub; Android returns the back-stack entry's id, or a negative
			// number when AddToBackStack was not called.
			return 0;
		}
	}
}
