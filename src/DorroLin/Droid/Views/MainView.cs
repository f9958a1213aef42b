/*
 * Root tab screen holding the home, order and contact tabs, which all share one Dep container.
 * Each resume downloads product and opening-hours data on a background thread and stores them in
 * Dep. It then updates the status text and the order tab on the UI thread. Each resume also asks
 * for GPS location updates; if GPS is not the best enabled provider, a one-second timer retries
 * until it is. Location callbacks write hasGPS, lat and lon into Dep, where OrderView reads them
 * to allow or block ordering.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Locations;
using Android.Graphics;
using Newtonsoft.Json.Linq;
using Privovia;
using Privovia.Droid;
using Privovia.Droid.Tools;

namespace DorroLin.Droid.Views
{
	[Activity(Label = "Sample Delivery", ScreenOrientation = ScreenOrientation.Portrait, MainLauncher = false, Theme="@android:style/Theme.NoTitleBar")]
	public class MainView : AndroidTabView, ILocationListener {

		protected AndroidProgressIndicator ProgressIndicator;
		protected LocationManager _locationManager;
		private System.Threading.Timer Timer;
		protected HomeView home;

		public MainView() : base() 
		{ }

		protected override void Initialize (Bundle bundle)
		{
			// Both flags start false, so the other views see them as false until a download or a
			// location fix changes them.
			Dep.Set ("hasGPS", false);
			Dep.Set ("isOpen", false);

			TabHost.TabSpec tabSpec;
			// CreateTabIntent gives each tab a fresh parameter id whose model carries this view's
			// Dep, so all three tab activities share one container.
			var tabIntent = CreateTabIntent(typeof(HomeView));
			tabSpec = TabHost.NewTabSpec("Home");
			tabSpec.SetIndicator("Home", Resources.GetDrawable(Resource.Drawable.home));
			tabSpec.SetContent(tabIntent);
			TabHost.AddTab(tabSpec);
			tabIntent = CreateTabIntent (typeof(OrderView));
			tabSpec = TabHost.NewTabSpec ("Order");
			tabSpec.SetIndicator ("Bestellung", Resources.GetDrawable(Resource.Drawable.bestellung));
			tabSpec.SetContent (tabIntent);
			TabHost.AddTab (tabSpec);
			tabIntent = CreateTabIntent (typeof(ContactView));
			tabSpec = TabHost.NewTabSpec ("Contact");
			tabSpec.SetIndicator ("Kontakt", Resources.GetDrawable(Resource.Drawable.kontakt));
			tabSpec.SetContent (tabIntent);
			TabHost.AddTab (tabSpec);
		}
		
		protected override void OnResume () {
			base.OnResume ();
			// Every resume returns to the Home tab, which is child 0 in the order tabs are added
			// in Initialize.
			TabHost.CurrentTab = 0;
			// This stays false until OnLocationChanged delivers a fresh fix, so no stale position
			// is used for an order.
			Dep.Set ("hasGPS", false);
			ProgressIndicator = new AndroidProgressIndicator(this);
			ProgressIndicator.ShowIndicator (this, "Bitte warten", "Aktuelle Daten werden heruntergeladen", true);
			// The download blocks, so it runs off the UI thread, and ConnectionError goes in as
			// the failure callback.
			new System.Threading.Thread(delegate () {
				JObject j = Connector.GetData (ConnectionError);
				//If connection could not be established, return.
				if (j == null) {
					return;
				}
				// Products are stored as raw text; OrderView parses them later with
				// OrderTableModel.readFromCSV.
				Dep.Set ("products", j ["payload"] ["products"].ToString ());
				// Only the exact string "1" counts as open; for example "0" or "2" both give
				// false.
				Dep.Set ("isOpen", j ["payload"] ["hours"].ToString () == "1");
				//Update UI
				RunOnUiThread (() => {
					// Expects a TextView stored in Dep under "status" by another view.
					TextView statusview = Dep.Get<TextView>("status");
					statusview.Text = Dep.Get<bool>("isOpen") ? "Geöffnet" : "Geschlossen";
					statusview.SetTextColor((Dep.Get<bool>("isOpen")) ? global::Android.Graphics.Color.ForestGreen : global::Android.Graphics.Color.Red);
					// Child 1 is the order tab. Enabling it and restoring its normal icon undoes
					// what ConnectionError does after an earlier failure.
					TabHost.TabWidget.GetChildAt(1).Enabled = true;
					ImageView imgview = (ImageView) TabHost.TabWidget.GetChildAt(1).FindViewById(Android.Resource.Id.Icon);
					imgview.SetImageDrawable(Resources.GetDrawable(Resource.Drawable.bestellung));
					ProgressIndicator.HideIndicator();
				});
			}).Start ();
				
			// With init true, a failed check also shows the location error dialog. The timer then
			// retries right away and once per second.
			if (!StartLocationCheck (true)) {
				Timer = new System.Threading.Timer (LocationTimerCallback, null, 0 ,1000);
			}
		}

		protected override void OnPause() {
			base.OnPause ();
			// _locationManager is set by the StartLocationCheck call that every OnResume makes, so
			// it exists here.
			_locationManager.RemoveUpdates (this);
			// The poll stops with the screen; OnResume starts it again while no provider is usable.
			if (Timer != null) {
				Timer.Dispose ();
			}
		}

		public bool StartLocationCheck(bool init = false) {
			// GetBestProvider with enabledOnly true returns only an enabled provider, or null when
			// none is enabled. Anything other than "gps", such as "network" or null, counts as a
			// failure.
			_locationManager = (LocationManager) GetSystemService(LocationService);
			var criteria = new Android.Locations.Criteria();
			criteria.PowerRequirement = Power.Low;
			criteria.Accuracy = Accuracy.Fine;
			String provider = _locationManager.GetBestProvider (criteria, true);
			System.Console.WriteLine (provider);
			if (provider != "gps") {
				if (init) {
					this.ShowLocationServiceError ();
				}
				return false;
			}
			// Updates at most every 5 seconds or 10 metres. They need a looper, so they are requested
			// on the UI thread, also when the poll's timer thread gets here.
			RunOnUiThread (() => _locationManager.RequestLocationUpdates (provider, 5000, 10.0f, this));
			return true;
		}

		/// <summary>
		/// Runs on a thread-pool thread once per second while the check keeps failing.
		/// </summary>
		protected void LocationTimerCallback(Object state) {
			bool result = StartLocationCheck (false);
			System.Console.WriteLine (result);
			if (result) {
				// Stops polling and releases the timer once updates are registered.
				Timer.Dispose ();
			}
		}

		public void OnLocationChanged(Location location)
		{
			// OrderView's one-second timer sees the change to hasGPS and redraws its order button.
			Dep.Set ("hasGPS", true);
			Dep.Set ("lat", location.Latitude);
			Dep.Set ("lon", location.Longitude);
		}

		public void OnProviderDisabled (string provider)
		{
			// Other providers are ignored, because only GPS positions are used for orders.
			if (provider == "gps") {
				Dep.Set ("hasGPS", false);
				ShowLocationServiceError ();
			}
		}

		public void OnProviderEnabled (string provider)
		{
			if (provider == "gps") {
				// If GPS is enabled but still not the best provider, the poll restarts. The old
				// timer is disposed first, so only one timer keeps running.
				if (!StartLocationCheck (false)) {
					if (Timer != null) {
						Timer.Dispose ();
					}
					Timer = new System.Threading.Timer (LocationTimerCallback, null, 0 ,1000);
				}
			}
		}

		public void ShowLocationServiceError() {
			AlertDialog.Builder alert = new AlertDialog.Builder (this);
			alert.SetTitle ("Standortdienste deaktiviert");
			alert.SetMessage ("Die App besitzt keine Berechtigung, Ihren Standort per GPS zu bestimmen. Bitte aktivieren Sie die Standortbestimmung in den Telefoneinstellungen.");
			alert.SetNeutralButton ("OK", DialogOnClose);
			alert.Show ();
		}

		public void OnStatusChanged (string provider, Availability status, Bundle extras)
		{}

		/// <summary>
		/// Runs on the download path, so the dialog and the tab changes are posted to the UI
		/// thread. It disables the order tab, child 1, and swaps in its disabled icon; a later
		/// successful OnResume reverses this.
		/// </summary>
		public void ConnectionError() {
			ProgressIndicator.HideIndicator();
			RunOnUiThread (() => {
				AlertDialog.Builder alert = new AlertDialog.Builder (this);
				alert.SetTitle ("Bestellfunktion deaktiviert");
				alert.SetMessage ("Es konnte keine Verbindung zum Server aufgebaut werden.");
				alert.SetNeutralButton ("OK", DialogOnClose);
				alert.Show ();
				TabHost.TabWidget.GetChildAt(1).Enabled = false;
				ImageView imgview = (ImageView) TabHost.TabWidget.GetChildAt(1).FindViewById(Android.Resource.Id.Icon);
				imgview.SetImageDrawable(Resources.GetDrawable(Resource.Drawable.bestellungDisabled));
			});
		}


		void DialogOnClose (object sender, DialogClickEventArgs e)
		{
			
		}
	}
}
