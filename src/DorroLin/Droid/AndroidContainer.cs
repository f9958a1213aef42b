/*
 * Sets up the app container for Android phones. It supplies the view table and the routing table,
 * then fills a new dependency container with platform services that other code fetches by string
 * key.
 */
using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;

using Privovia;
using Privovia.Droid.Tools;

namespace DorroLin.Droid
{
	public class AndroidContainer : Privovia.Droid.AndroidContainer
	{
		public AndroidContainer (Context appContext) : base (appContext) {
		}

		protected override void Initialize () {
			viewTypeTable = new AndroidViewTable(ViewTypeTable.DEVICE_SPECIFICATION.PHONE);
			routingTable = new DorroLinRouting ();

			// Wire up the dependencies
			Dep = new DependencyContainer ();

			// Localized texts come from the app's string resources, looked up through the
			// generated Resource.String type.
			AndroidLocal Local = new AndroidLocal (this.AppContext.Resources, typeof(Resource.String));

			Dep.Set("local", Local);
			Dep.Set("flashmessage", new AndroidFlashMessage(this.AppContext));
			Dep.Set("connectivity", new AndroidConnectivity(this.AppContext));
			Dep.Set("progressindicator", new AndroidProgressIndicator(this.AppContext));
		}
	}
}
