/*
 * Order tab that lists products from the CSV text MainView stores in Dep. The same parsed
 * dictionary feeds an OrderTableModel, used for price and JSON, and an adapter, used for display,
 * and each amount pick updates both. The order button is shown only while Dep has isOpen and
 * hasGPS both true. A one-second timer, active between OnResume and OnPause, redraws the button
 * when hasGPS changes. Ordering needs a total of at least 5, then a name and phone number checked
 * in a dialog. Everything is posted from a background thread, and the callbacks report back on the
 * UI thread.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Privovia;
using Privovia.Droid;
using Privovia.Droid.Tools;

namespace DorroLin.Droid.Views
{
	[Activity(Label = "Sample Delivery", ScreenOrientation = ScreenOrientation.Portrait, Theme="@style/DorroLin.Default")]
	public class OrderView : AndroidView
	{
		private OrderListAdapter listAdapter;
		private OrderItem currentItem;
		private ListView listView;
		/// <summary>
		/// Holds the amounts used for the total and the posted JSON, while listAdapter holds the
		/// same amounts for display.
		/// </summary>
		private OrderTableModel dataObject;
		private AndroidProgressIndicator ProgressIndicator;
		//Timer to check for GPS state
		private bool OldGPS;
		/// <summary>
		/// Created in each OnResume and disposed in OnPause; each tick compares hasGPS with OldGPS,
		/// the last value seen.
		/// </summary>
		private System.Threading.Timer Timer;

		public OrderView () : base ()
		{
		}

		protected override void Initialize (Android.OS.Bundle bundle)
		{ }

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			SetContentView (Resource.Layout.OrderView);

			// Reads the text that MainView's download stored under "products".
			var dictionary = OrderTableModel.readFromCSV(Dep.Get<string>("products"));
			dataObject = new OrderTableModel (dictionary);
			listAdapter = new OrderListAdapter (this, dictionary);

			listView = FindViewById<ListView>(Resource.Id.orderListView);
			listView.ItemsCanFocus = true;
			listView.Adapter = listAdapter;
			listView.ItemClick += listView_ItemClick;
			OldGPS = Dep.Get<bool>("hasGPS");
			// Only one button layout stays visible. For example, isOpen true with hasGPS false
			// hides the enabled layout and shows the closed layout with the GPS text.
			if (Dep.Get<bool> ("hasGPS") && Dep.Get<bool> ("isOpen")) {
				LinearLayout closedLayout = FindViewById<LinearLayout> (Resource.Id.orderButtonLayoutDisabled);
				closedLayout.Visibility = ViewStates.Gone;
			} else {
				LinearLayout orderLayout = FindViewById<LinearLayout> (Resource.Id.orderButtonLayoutEnabled);
				orderLayout.Visibility = ViewStates.Gone;
				if (Dep.Get<bool> ("isOpen")) {
					TextView btext = FindViewById<TextView> (Resource.Id.orderButtonTextClosed);
					btext.Text = "Bestellung nicht möglich (GPS)";
				}
			}

			LinearLayout enabledLayout = FindViewById<LinearLayout> (Resource.Id.orderButtonLayoutEnabled);
			enabledLayout.Click += (sender, e) => {
				// The flags are checked again at tap time, because they can change after the
				// layout was chosen.
				if (!Dep.Get<bool>("isOpen") || !Dep.Get<bool>("hasGPS")) {
					return;
				}

				// For example, a total of 4 shows the minimum-order alert and no data dialog.
				if (dataObject.getPrice () < Convert.ToDecimal (5)) {
					AlertDialog.Builder alert2 = new AlertDialog.Builder (this);
					alert2.SetTitle ("Fehler");
					alert2.SetMessage ("Der Mindestbestellwert ist 5€");
					alert2.SetNeutralButton ("OK", DialogOnClose);
					alert2.Show ();
					return;
				}
				Dialog dialog = createDataDialog();
				dialog.Show ();
			};
		}

		protected override void OnResume() {
			base.OnResume ();
			ButtonUpdate ();
			OldGPS = Dep.Get<bool> ("hasGPS");
			// Polls once per second starting immediately, until OnPause stops it.
			Timer = new System.Threading.Timer (TimerCallback, null, 0 ,1000);
		}

		protected override void OnPause() {
			base.OnPause ();
			// This stops the poll started in OnResume, so no ticks run while the tab is paused.
			Timer.Dispose ();
		}

		/// <summary>
		/// Runs on a thread-pool thread; ButtonUpdate posts its own view changes to the UI thread,
		/// and the view is redrawn only on a change.
		/// </summary>
		protected void TimerCallback(Object state) {
			System.Console.WriteLine ("Check for State change");
			if (Dep.Get<bool> ("hasGPS") != OldGPS) {
				ButtonUpdate ();
				OldGPS = Dep.Get<bool> ("hasGPS");
			}
		}

		/// <summary>
		/// Chooses between the two button layouts from both flags and writes the current model
		/// total into the enabled button.
		/// </summary>
		protected void ButtonUpdate() {
			if (Dep.Get<bool> ("hasGPS") && Dep.Get<bool> ("isOpen")) {
				RunOnUiThread (() => {
					LinearLayout closedLayout = FindViewById<LinearLayout> (Resource.Id.orderButtonLayoutDisabled);
					closedLayout.Visibility = ViewStates.Visible;
					closedLayout.Visibility = ViewStates.Gone;
					LinearLayout enabledLayout = FindViewById<LinearLayout> (Resource.Id.orderButtonLayoutEnabled);
					enabledLayout.Visibility = ViewStates.Visible;
					TextView orderPrice = FindViewById<TextView> (Resource.Id.orderButtonText);
					orderPrice.Text = dataObject.getPrice () + "€";
				});
			} else {
				RunOnUiThread (() => {
					LinearLayout enabledLayout = FindViewById<LinearLayout> (Resource.Id.orderButtonLayoutEnabled);
					enabledLayout.Visibility = ViewStates.Visible;
					enabledLayout.Visibility = ViewStates.Gone;
					LinearLayout closedLayout = FindViewById<LinearLayout> (Resource.Id.orderButtonLayoutDisabled);
					closedLayout.Visibility = ViewStates.Visible;
					if (!Dep.Get<bool> ("hasGPS") && Dep.Get<bool> ("isOpen")) {
						TextView btext = FindViewById<TextView> (Resource.Id.orderButtonTextClosed);
						btext.Text = "Bestellung nicht möglich (GPS)";
					}
				});
			}
		}

		void listView_ItemClick (object sender, AdapterView.ItemClickEventArgs e)
		{
			// The adapter lists items in display order, so the click position indexes them
			// directly. The item is kept for ListClicked.
			currentItem = listAdapter.GetItemAtPosition (e.Position);
			AlertDialog.Builder alert = new AlertDialog.Builder (this);
			alert.SetTitle ("Menge: " + currentItem.Title);
			// The index of the picked entry becomes the amount, so entry i means amount i, and
			// entry 0 clears the item.
			alert.SetItems (Resource.Array.amounts, ListClicked);
			alert.SetCancelable (true);
			alert.Show ();
		}

		void OnPositiveButtonClick (object sender, DialogClickEventArgs e)
		{
			// The sender is the dialog from createDataDialog, so its inflated fields can be found
			// by id.
			AlertDialog dialog = (AlertDialog)sender;
			EditText name = dialog.FindViewById<EditText>(Resource.Id.orderDataName);
			EditText telephone = dialog.FindViewById<EditText> (Resource.Id.orderDataTelephone);
			if (!Dep.Get<bool> ("isOpen")) {
				AlertDialog.Builder alert2 = new AlertDialog.Builder (this);
				alert2.SetTitle ("Fehler");
				alert2.SetMessage ("Aktuell ist der Lieferservice geschlossen");
				alert2.SetNeutralButton ("OK", DialogOnClose);
				alert2.Show ();
				return;
			}

			// The data dialog has already closed, so a new one is shown with the entered text
			// prefilled. For example, a name like "Ann" (3 characters) is rejected.
			if (name.Text.Length < 4) {
				Dialog newdialog = createDataDialog (name.Text, telephone.Text);
				newdialog.Show ();
				Toast.MakeText (this, "Bitte einen gültigen Namen eingeben.", ToastLength.Short).Show();
				return;
			}
			// IsMatch needs seven digits in a row somewhere in the text; "030 1234567" passes,
			// while "030 123 456" fails.
			if (telephone.Text.Length < 4 || ! System.Text.RegularExpressions.Regex.IsMatch(telephone.Text, "[0-9]{7,}")) {
				Dialog newdialog = createDataDialog (name.Text, telephone.Text);
				newdialog.Show ();
				Toast.MakeText (this, "Bitte eine gültige Telefonnummer angeben.", ToastLength.Long).Show();
				return;
			}
			var postdata = new Dictionary<string, string>();
			postdata.Add("name",name.Text);
			postdata.Add("phone",telephone.Text);
			postdata.Add ("order", dataObject.getJSON ());
			postdata.Add ("price", dataObject.getPrice ().ToString());
			// The position comes from MainView.OnLocationChanged, which also sets the hasGPS flag
			// that the order button needs.
			postdata.Add ("lat", Dep.Get<double> ("lat").ToString());
			postdata.Add ("lon", Dep.Get<double>("lon").ToString());

			ProgressIndicator = new AndroidProgressIndicator(this);
			ProgressIndicator.ShowIndicator (this, "Bitte warten", "Bestellung wird übermittelt", true);

			// The send runs off the UI thread; both callbacks post their UI work back with
			// RunOnUiThread.
			new System.Threading.Thread(delegate () {
				Connector.sendData(postdata, ConnectionSuccess, ConnectionError);
			}).Start ();
		}

		AlertDialog createDataDialog(String name = "", String telephone = "") {
			LayoutInflater layoutInflater = LayoutInflater.From (this);
			View view = layoutInflater.Inflate (Resource.Layout.OrderDataView, null);
			// Empty defaults leave the fields blank, and the retries above pass the earlier input
			// back in.
			if (name.Length != 0) {
				EditText nameEdit = view.FindViewById<EditText>(Resource.Id.orderDataName);
				nameEdit.Text = name;
			}
			if (telephone.Length != 0) {
				EditText telephoneEdit = view.FindViewById<EditText>(Resource.Id.orderDataTelephone);
				telephoneEdit.Text = telephone;
			}
			var alertbuilder = new AlertDialog.Builder (this);
			alertbuilder.SetTitle ("Bestelldaten");
			alertbuilder.SetView (view);
			alertbuilder.SetPositiveButton ("Bestellen", OnPositiveButtonClick);
			alertbuilder.SetNegativeButton ("Abbrechen", OnNegativeButtonClick);
			// Returns the dialog without showing it, so each caller calls Show.
			return alertbuilder.Create ();
		}

		void OnNegativeButtonClick (object sender, DialogClickEventArgs e)
		{

		}

		void ListClicked (object sender, DialogClickEventArgs e) {
			// The amount is written to both the adapter item and the model row, which is found by
			// Section and Index, so the list and the total agree.
			currentItem.Amount = e.Which;
			dataObject.setRowAmount (currentItem.Section, currentItem.Index, e.Which.ToString());
			listAdapter.NotifyDataSetChanged ();
			RunOnUiThread (() => {
				TextView orderPrice = FindViewById<TextView>(Resource.Id.orderButtonText);
				orderPrice.Text = dataObject.getPrice().ToString() + "€";
			});
		}

		public void ConnectionSuccess() {
			RunOnUiThread (() => {
				ProgressIndicator.HideIndicator();
				AlertDialog.Builder alert = new AlertDialog.Builder (this);
				alert.SetTitle ("Erfolg");
				alert.SetMessage ("Ihre Bestellung wurde versandt");
				alert.SetNeutralButton ("OK", DialogOnClose);
				alert.Show ();
				// Both the model and the adapter are reset, so the redrawn list and the next total
				// both return to zero.
				dataObject.resetAmounts ();
				listAdapter.resetData ();
				listAdapter.NotifyDataSetChanged ();
			});
			// ButtonUpdate posts to the UI thread itself; this call refreshes the total shown on
			// the button.
			ButtonUpdate ();
		}

		public void ConnectionError() {
			RunOnUiThread (() => {
				ProgressIndicator.HideIndicator();
				AlertDialog.Builder alert = new AlertDialog.Builder (this);
				alert.SetTitle ("Fehler");
				alert.SetMessage ("Bei der Übertragung Ihrer Bestellung ist ein Fehler aufgetreten.");
				alert.SetNeutralButton ("OK", DialogOnClose);
				alert.Show ();
			});
		}

		void DialogOnClose (object sender, DialogClickEventArgs e)
		{
			
		}
	}
}
