/*
 * Shows the contact screen and turns four text fields into links. Each tap builds an ActionView
 * intent for a fixed tel:, mailto: or http URI, and the system picks the app that opens it. The
 * lifecycle overrides only pass through to the base class.
 */
using System;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.App;
using Privovia.Droid;
using Privovia;
using Android.Webkit;
using Android.Net;

namespace DorroLin.Droid.Views
{
	[Activity(Label = "Sample Delivery", ScreenOrientation = ScreenOrientation.Portrait, Theme="@style/DorroLin.Default")]
	public class ContactView : AndroidView
	{
		private WebView _webView;

		public ContactView ()
			: base()
		{
		}

		protected override void Initialize (Bundle bundle)
		{
			// The layout must be set before the FindViewById lookups below; otherwise they find no
			// views to attach handlers to.
			SetContentView (Resource.Layout.ContactView);
			TextView phoneView = (TextView)FindViewById(Resource.Id.contactPhone);
			phoneView.Click += (sender, e) => {
				// ActionView passes the tel: URI to whatever app handles it, so this activity
				// places no call itself.
				var callIntent = new Intent(Intent.ActionView, Android.Net.Uri.Parse ("tel:+4900000000000"));
				StartActivity(callIntent);
			};

			TextView emailView = (TextView)FindViewById(Resource.Id.contactEmail);
			emailView.Click += (sender, e) => {
				var callIntent = new Intent(Intent.ActionView, Android.Net.Uri.Parse ("mailto:orders@delivery.example"));
				StartActivity(callIntent);
			};

			TextView webView = (TextView)FindViewById(Resource.Id.contactWeb);
			webView.Click += (sender, e) => {
				var callIntent = new Intent(Intent.ActionView, Android.Net.Uri.Parse ("http://www.delivery.example"));
				StartActivity(callIntent);
			};

			TextView fbView = (TextView)FindViewById(Resource.Id.contactFacebook);
			fbView.Click += (sender, e) => {
				var callIntent = new Intent(Intent.ActionView, Android.Net.Uri.Parse ("http://www.facebook.com/SampleDelivery"));
				StartActivity(callIntent);
			};
		}


		/// <summary>
		/// Only passes through to the base; the screen is built in Initialize.
		/// </summary>
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
		}

		protected override void OnResume() {
			base.OnResume ();
		}
	}
}
