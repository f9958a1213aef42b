/*
 * Portrait home screen. It loads the Home layout, sets three labels in a bold asset font drawn in
 * italic, and registers the status label as a dependency. Two other labels become links that open
 * the phone dialer and the messaging app.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Content.PM;
using Android.Graphics;
using Java.Util;

using Android.Support.V4.App;

using Privovia;
using Privovia.Tools;
using Privovia.Droid;
using Privovia.Droid.Tools;

namespace DorroLin.Droid.Views
{
	[Activity (Label = "BrileLin", ScreenOrientation = ScreenOrientation.Portrait
	, Theme="@style/DorroLin.Default")]
	public class HomeView : AndroidView
	{
		public HomeView () : base () {
		}

		protected override void Initialize(Bundle bundle) {		

			SetContentView (Resource.Layout.Home);

			// The font is read once from the app's assets folder and shared by the three labels.
			Typeface font = Typeface.CreateFromAsset(Assets, "fonts/CourierNewBold.ttf");
			TextView screenName = FindViewById<TextView> (Resource.Id.ScreenName);
			screenName.SetTypeface(font, Android.Graphics.TypefaceStyle.Italic);
			TextView call = FindViewById<TextView> (Resource.Id.call);
			call.SetTypeface(font, Android.Graphics.TypefaceStyle.Italic);
			TextView mail = FindViewById<TextView> (Resource.Id.mail);
			mail.SetTypeface(font, Android.Graphics.TypefaceStyle.Italic);

			// Stored under the key status, so code with access to this view's dependencies can
			// reach the label.
			this.Dep.Set("status", FindViewById<TextView>(Resource.Id.statusText));

			TextView toOrder = FindViewById<TextView>(Resource.Id.toOrder);
			toOrder.Click +=  delegate(object sender, EventArgs e) {
				// An ActionView intent with a tel: URI opens the dialer with the number filled in,
				// rather than placing the call directly.
				Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse("tel:+490000000000"));
				StartActivity(intent);
			};

			TextView toContact = FindViewById<TextView>(Resource.Id.toContact);
			toContact.Click +=  delegate(object sender, EventArgs e) {
				// The sms: URI opens a message draft to the same number.
				Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse("sms:+490000000000"));
				StartActivity(intent);
			};
		}

		protected override void OnCreate(Bundle savedInstanceState) {
			base.OnCreate (savedInstanceState);
		}

		protected override void OnResume() {
			base.OnResume ();

			Update();
		}

		public void Update() {
		}
	}
}
