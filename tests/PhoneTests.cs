/*
 * Runs the app with Connector pointed at port 1 on localhost, where nothing answers, so every
 * download fails. The tests check the launch sequence, the location alert and fix, the intents
 * fired from home and contact, and that each route opens its own activity. Dep reads the
 * dependency container of the process-wide Container singleton that the app creates at launch.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Android;
using Privovia;
using Xunit;

namespace Tests
{
	/// <summary>
	/// DorroLin as examples/Phone runs it, with no server behind Connector.Address.
	/// </summary>
	public class PhoneTests
	{
		static string Start()
		{
			App.Install();
			DorroLin.Connector.Address = "http://localhost:1/";
			Device.Launch();
			return Device.Screen();
		}

		static DependencyContainer Dep { get { return Container.GetSingleton().Dep; } }

		[Fact]
		public void StartMakesTheContainerOnceAndOpensMainViewOnHome()
		{
			var screen = Start();
			var container = Container.GetSingleton();

			// Splash starts first and hands over to MainView, which shows the home tab selected.
			Assert.Contains("start: Splash\nstart: MainView", screen);
			Assert.Contains("tabs: 0:Home* <home>  1:Bestellung", screen);
			Assert.Contains("2:Kontakt <kontakt>", screen);
			Assert.Contains("#ScreenName", screen);
			Assert.IsType<DorroLin.Droid.Views.MainView>(Device.Activities.Single());

			// A second launch reuses the same container singleton and still leaves exactly one
			// MainView.
			Device.Launch();
			Assert.DoesNotContain("error:", Device.Screen());
			Assert.Same(container, Container.GetSingleton());
			Assert.IsType<DorroLin.Droid.Views.MainView>(Device.Activities.Single());
		}

		[Fact]
		public void LocationAlertsWithoutGpsPollsForAFixAndAlertsWhenItGoesOff()
		{
			var screen = Start();
			Assert.Contains("dialog \"Standortdienste deaktiviert\"", screen);
			Assert.False(Dep.Get<bool>("hasGPS"));

			// A fix sets hasGPS, lat and lon in the shared dependency container.
			Device.Execute("gps 52.52 13.40");
			Assert.True(Dep.Get<bool>("hasGPS"));
			Assert.Equal(52.52, Dep.Get<double>("lat"));
			Assert.Equal(13.40, Dep.Get<double>("lon"));

			screen = Device.Execute("gps off");
			// Turning the location off shows the alert again, so the screen lists it twice, and
			// hasGPS drops back to false.
			Assert.Equal(2, Regex.Matches(screen, "dialog \"Standortdienste deaktiviert\"").Count);
			Assert.False(Dep.Get<bool>("hasGPS"));
		}

		[Fact]
		public void HomeCallsAndTextsTheShopInTheAssetFont()
		{
			var screen = Start();
			Assert.Contains("#ScreenName \"Sample Delivery\" (font CourierNewBold.ttf)", screen);
			Assert.Contains("#call \"Bestellung per Telefon\" (font CourierNewBold.ttf)", screen);
			Assert.Contains("#mail \"Kontakt per SMS\" (font CourierNewBold.ttf)", screen);
			// Two presses close the two dialogs shown at launch without a server: the location
			// alert and the disabled-ordering notice.
			Device.Execute("neutral");
			Device.Execute("neutral");
			// A shorter quiet time makes each command return sooner, since no polling has to
			// settle.
			Device.QuietMs = 150;

			Assert.Contains("intent: android.intent.action.VIEW tel:", Device.Execute("tap toOrder"));
			Assert.Contains("intent: android.intent.action.VIEW sms:", Device.Execute("tap toContact"));
		}

		[Fact]
		public void ContactOpensDialerMailAndBrowser()
		{
			Start();
			Device.Execute("neutral");
			Device.Execute("neutral");
			Device.QuietMs = 150;

			Assert.Contains("2:Kontakt*", Device.Execute("tab 2"));
			Assert.Contains("intent: android.intent.action.VIEW tel:", Device.Execute("tap contactPhone"));
			Assert.Contains("intent: android.intent.action.VIEW mailto:", Device.Execute("tap contactEmail"));
			Assert.Contains("intent: android.intent.action.VIEW http:", Device.Execute("tap contactWeb"));
			Assert.Contains("intent: android.intent.action.VIEW http:", Device.Execute("tap contactFacebook"));
		}

		[Fact]
		public void EachRouteRendersItsViewAsAnActivity()
		{
			Start();
			var container = Container.GetSingleton();
			// Gives the order view menu data to render, because no server supplies it.
			Dep.Set("products", "Pizza;;;\nMargherita;;;7,50\n");

			foreach (var view in new[] { "home", "contact", "order", "main" })
			{
				// Each route uses the view name as both controller and method. For example "order"
				// becomes "order/order" and must open OrderView.
				Device.Invoke(() => container.Process(view + "/" + view));
				var screen = Device.Screen();
				Assert.DoesNotContain("error:", screen);
				Assert.Equal("DorroLin.Droid.Views." + char.ToUpper(view[0]) + view.Substring(1) + "View", Device.Top.GetType().FullName);
				Assert.Same(container, ((dynamic)Device.Top).Container);
			}
		}
	}
}
