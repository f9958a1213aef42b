/*
 * Runs the app against an in-process order server on a free loopback port and checks the text the
 * device renders after each command. Shop points the static Connector.Address at that port before
 * launching, so the app's first download and later order posts both reach this server. The server
 * writes accepted orders to a per-Shop temp file, which the tests read back. OrderTab builds on
 * Shop to reach the order list with or without a location fix. The last two tests call
 * OrderTableModel and Connector directly, without the device.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Android;
using DorroLin;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
	/// <summary>
	/// DorroLin against an in-process order server, OrderTableModel's rules and
	/// Connector's error path.
	/// </summary>
	public class OrderTests
	{
		/// <summary>A fresh device with DorroLin launched against its own server, open or closed now.</summary>
		sealed class Shop : IDisposable
		{
			/// <summary>
			/// A fresh random name per Shop keeps one test's orders apart from another's. The file
			/// only appears once the server accepts an order, which the refusal test relies on.
			/// </summary>
			public readonly string Orders = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			public readonly string Screen;
			readonly DeliveryServer.OrderServer server;

			public Shop(bool open, bool serve = true, bool launch = true)
			{
				App.Install();
				// Binding port 0 lets the system pick a free port. The listener is stopped right
				// away so the order server can bind that port itself.
				var free = new TcpListener(IPAddress.Loopback, 0);
				free.Start();
				Connector.Address = "http://localhost:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
				free.Stop();
				// For a closed shop, the opening window runs from one hour ahead to two hours
				// ahead, so the current time falls outside it. For example, at 14:00 the shop is
				// open 15:00 to 16:00. An open shop is open from 0 to 24 hours, which covers the
				// whole day.
				var later = DateTime.Now.TimeOfDay + TimeSpan.FromHours(1);
				server = new DeliveryServer.OrderServer(Connector.Address, Path.Combine(AppContext.BaseDirectory, "products.csv"), Orders,
					open ? TimeSpan.Zero : later, open ? TimeSpan.FromHours(24) : later + TimeSpan.FromHours(1));
				// With serve false nothing answers at the address, so the app's download fails and
				// ordering is disabled.
				if (serve) server.Start();
				// Tests that only need the server and Connector pass launch false and never start
				// the app.
				if (!launch) return;
				Device.Launch();
				Screen = Device.Screen();
				// A slow first download keeps the progress dialog up past the quiet time.
				for (int i = 0; i < 50 && Screen.Contains("\ndialog \"Bitte warten\""); i++)
				{
					// The loop waits at most 50 × 100 ms, about five seconds, and then keeps
					// whatever screen it has, dialog or not.
					System.Threading.Thread.Sleep(100);
					Screen = Device.Screen();
				}
			}

			public void Dispose()
			{
				// Stop errors are swallowed because some tests dispose the shop early and the
				// using block disposes it again.
				try { server.Stop(); } catch (Exception) { }
			}
		}

		static string Row(string screen, int n)
		{
			// Rows are indented by two spaces. First throws if no such row exists, which fails the
			// calling test.
			return screen.Split('\n').First(l => l.StartsWith("  row " + n + ":"));
		}

		/// <summary>Launches an open shop, dismisses the location alert and opens the order tab.</summary>
		static Shop OrderTab(out string screen, bool gps = true)
		{
			var shop = new Shop(true);
			// Closes the alert shown at launch so the following commands reach the tabs.
			Device.Execute("neutral");
			// Without this fix the order button stays closed, which
			// OrderButtonNeedsGpsAndAnOpenShop checks.
			if (gps) Device.Execute("gps 52.5 13.25");
			screen = Device.Execute("tab 1");
			return shop;
		}

		[Fact]
		public void HomeShowsTheOpeningStatusOrDisablesOrdering()
		{
			using (var shop = new Shop(true))
			{
				Assert.Contains("#statusText \"Geöffnet\" (ForestGreen)", shop.Screen);
				Assert.Contains("1:Bestellung <bestellung>  2:", shop.Screen);
			}
			using (var shop = new Shop(false))
				Assert.Contains("#statusText \"Geschlossen\" (Red)", shop.Screen);
			// No server at all: the app reports ordering as disabled and greys out tab 1's icon.
			using (var shop = new Shop(true, serve: false))
			{
				Assert.Contains("dialog \"Bestellfunktion deaktiviert\"", shop.Screen);
				Assert.Contains("1:Bestellung <bestellungDisabled> (disabled)", shop.Screen);
			}
		}

		[Fact]
		public void OrderListShowsTheMenuBySection()
		{
			string screen;
			using (OrderTab(out screen))
			{
				// Row 0 opens the Pizza section, so it carries the section header in front of its
				// item fields.
				Assert.Contains("#orderItemHeaderString \"Pizza\" | #orderItemLayoutLong | #orderItemAmountLong \"\" | #orderItemNameLong \"Pizza Margherita(gross)\" | #orderItemSubtitle \"mit Tomaten und Mozzarella\" | #orderItemPriceLong \"7,50\"", Row(screen, 0));
				Assert.Equal("  row 1: #orderItemLayout | #orderItemAmount \"\" | #orderItemName \"Pizza Salami\" | #orderItemPrice \"8,00\"", Row(screen, 1));
				Assert.Contains("#orderItemHeaderString \"Pasta\" | #orderItemLayout |", Row(screen, 3));
				// Row 4 sits inside the Pasta section that starts at row 3, so it has no section
				// part.
				Assert.DoesNotContain("#orderItemSec", Row(screen, 4));
				Assert.Contains("row 7: #orderItemLayout | #orderItemAmount \"\" | #orderItemName \"Apfelschorle(0,5 l)\"", screen);
				// Rows 0 to 7 exist, so the menu yields eight product rows.
				Assert.DoesNotContain("row 8", screen);
			}
		}

		[Fact]
		public void PickedAmountShowsOnTheRowAndTheTotal()
		{
			string screen;
			using (OrderTab(out screen))
			{
				screen = Device.Execute("item 4");
				// The amount dialog's item index is the amount itself, so "pick 3" below means
				// three pieces.
				Assert.Contains("dialog \"Menge: Penne Arrabbiata\"\n  item 0: 0\n  item 1: 1\n", screen);
				Assert.Contains("  item 10: 10\n", screen);
				Device.Execute("pick 3");
				screen = Device.Execute("item 6");
				screen = Device.Execute("pick 2");
				Assert.Contains("#orderItemAmountLong \"3x\" | #orderItemNameLong \"Penne Arrabbiata\"", Row(screen, 4));
				Assert.Contains("#orderItemAmount \"2x\" | #orderItemName \"Mineralwasser\"", Row(screen, 6));
				// Mineralwasser costs 2,00: the submit test pays 17,00 for 2 × 7,50 plus one
				// water. So 24,70 = 3 × 6,90 for the Penne plus 2 × 2,00.
				Assert.Contains("#orderButtonText \"24,70€\"", screen);
			}
		}

		[Fact]
		public void OrderButtonNeedsGpsAndAnOpenShop()
		{
			string screen;
			using (OrderTab(out screen, gps: false))
			{
				Assert.Contains("#orderButtonTextClosed \"Bestellung nicht möglich (GPS)\"", screen);
				Assert.DoesNotContain("#orderButtonLayoutEnabled", screen);
				Device.QuietMs = 2100; // MainView's and OrderView's 1-second polls, one after the other
				screen = Device.Execute("gps 52.5 13.25");
				Assert.Contains("#orderButtonLayoutEnabled", screen);
				Assert.DoesNotContain("#orderButtonTextClosed", screen);
			}
			using (new Shop(false))
			{
				Device.Execute("neutral");
				Device.Execute("gps 52.5 13.25");
				screen = Device.Execute("tab 1");
				// The newline right after the closing quote checks that no "(GPS)" suffix follows.
				// With a fix present, the closed shop alone blocks ordering.
				Assert.Contains("#orderButtonTextClosed \"Bestellung nicht möglich\"\n", screen);
				Assert.DoesNotContain("#orderButtonLayoutEnabled", screen);
			}
		}

		[Fact]
		public void SubmitRefusesLowTotalsBadDataAndAClosedShop()
		{
			string screen;
			using (var shop = OrderTab(out screen))
			{
				Device.Execute("item 6");
				Device.Execute("pick 2");
				screen = Device.Execute("tap orderButtonLayoutEnabled");
				// Two waters make 4,00, below the 5€ minimum, so the order data dialog never
				// opens.
				Assert.Contains("dialog \"Fehler\"\n  message: Der Mindestbestellwert ist 5€", screen);
				// Closes the error dialog, then adds another item so the total passes the minimum.
				Device.Execute("neutral");
				Device.Execute("item 5");
				Device.Execute("pick 1");
				Device.Execute("tap orderButtonLayoutEnabled");
				Device.Execute("type orderDataName Max");
				Device.Execute("type orderDataTelephone 0301234567");
				screen = Device.Execute("positive");
				// The name is checked before the phone number: a three-letter name is refused even
				// though this phone number is later accepted. The dialog stays open with the typed
				// values.
				Assert.Contains("toast: Bitte einen gültigen Namen eingeben.", screen);
				Assert.Contains("dialog \"Bestelldaten\"\n  \"Name\"\n  #orderDataName \"Max\"\n  \"Telefonnummer\"\n  #orderDataTelephone \"0301234567\"", screen);
				Device.Execute("type orderDataName Maxi");
				Device.Execute("type orderDataTelephone 030 123-4567");
				screen = Device.Execute("positive");
				// A four-letter name passes, but a number with a hyphen is refused.
				Assert.Contains("toast: Bitte eine gültige Telefonnummer angeben.", screen);
				Assert.Contains("#orderDataName \"Maxi\"\n  \"Telefonnummer\"\n  #orderDataTelephone \"030 123-4567\"", screen);
				Device.Execute("type orderDataTelephone 030 1234567");
				// isOpen is read again at submit time, so closing the shop after the dialog opened
				// still blocks the send.
				Privovia.Container.GetSingleton().Dep.Set("isOpen", false);
				screen = Device.Execute("positive");
				Assert.Contains("dialog \"Fehler\"\n  message: Aktuell ist der Lieferservice geschlossen", screen);
				// Nothing reached the server, so it never created the orders file.
				Assert.False(File.Exists(shop.Orders));
			}
		}

		[Fact]
		public void SubmitSendsTheOrderOrKeepsItOnFailure()
		{
			string screen;
			using (var shop = OrderTab(out screen))
			{
				Device.Execute("item 0");
				Device.Execute("pick 2");
				Device.Execute("item 6");
				Device.Execute("pick 1");
				Device.Execute("tap orderButtonLayoutEnabled");
				Device.Execute("type orderDataName Erika Muster");
				Device.Execute("type orderDataTelephone 030 1234567");
				screen = Device.Execute("positive");
				Assert.Contains("dialog \"Erfolg\"", screen);
				Assert.Contains("#orderItemAmountLong \"\" | #orderItemNameLong \"Pizza Margherita(gross)\"", Row(screen, 0));
				Assert.Contains("#orderItemAmount \"\" | #orderItemName \"Mineralwasser\"", Row(screen, 6));
				// A successful send clears every amount and the total.
				Assert.Contains("#orderButtonText \"0,00€\"", screen);
				var order = JObject.Parse(File.ReadAllLines(shop.Orders).Single());
				Assert.Equal("Erika Muster", (string)order["name"]);
				Assert.Equal("030 1234567", (string)order["phone"]);
				// In the JSON, the name puts a space before the parenthesised part, unlike the
				// list label. Amounts are strings.
				Assert.Equal("[[\"Pizza Margherita (gross)\",\"2\"],[\"Mineralwasser\",\"1\"]]", (string)order["order"]);
				Assert.Equal("17,00", (string)order["price"]);
				// The coordinates come from "gps 52.5 13.25" and are written with a decimal comma.
				Assert.Equal("52,5", (string)order["lat"]);
				Assert.Equal("13,25", (string)order["lon"]);

				Device.Execute("neutral");
				Device.Execute("item 1");
				Device.Execute("pick 1");
				Device.Execute("tap orderButtonLayoutEnabled");
				Device.Execute("type orderDataName Erika Muster");
				Device.Execute("type orderDataTelephone 030 1234567");
				// Stopping the server before confirming makes the send fail. The picked amount and
				// its 8,00€ total stay, and the file still holds only the first order.
				shop.Dispose();
				screen = Device.Execute("positive");
				Assert.Contains("dialog \"Fehler\"\n  message: Bei der Übertragung Ihrer Bestellung ist ein Fehler aufgetreten.", screen);
				Assert.Contains("#orderItemAmount \"1x\" | #orderItemName \"Pizza Salami\"", Row(screen, 1));
				Assert.Contains("#orderButtonText \"8,00€\"", screen);
				Assert.Single(File.ReadAllLines(shop.Orders));
			}
		}

		[Fact]
		public void OrderTableModelReadsSectionsAndComputesTheOrder()
		{
			// Blank lines, the whitespace line and the all-empty ";;;" line are skipped. A line
			// with only a title starts a section, and every other line becomes a row of that
			// section.
			var rows = OrderTableModel.readFromCSV("Pizza;;;\n\nPizza Salami;;gross;8,50\n  \nPasta;;;\nPenne;scharf;;6,25\n;;;\nLasagne;;;7,00\n");
			Assert.Equal(new[] { "Pizza", "Pasta" }, rows.Keys);
			// Each row gets a leading amount of "0", followed by the four CSV fields in order.
			Assert.Equal(new[] { "0", "Pizza Salami", "", "gross", "8,50" }, rows["Pizza"].Single());
			Assert.Equal(new[] { "Penne", "Lasagne" }, rows["Pasta"].Select(r => r[OrderTableModel.TitleIndex]));
			Assert.Equal("scharf", rows["Pasta"][0][OrderTableModel.SubtitleIndex]);

			var model = new OrderTableModel(rows);
			// The model adds a final "Bestellung" key after the CSV sections.
			Assert.Equal("Bestellung", model.getKeys().Last());
			Assert.Equal(0m, model.getPrice());
			Assert.Equal("[]", model.getJSON());
			model.setRowAmount("Pizza", 0, "2");
			// The row index counts within its section, so Pasta's index 1 is Lasagne.
			model.setRowAmount("Pasta", 1, "3");
			// 2 × 8,50 + 3 × 7,00 = 17,00 + 21,00 = 38,00.
			Assert.Equal(38.00m, model.getPrice());
			// Only rows with an amount appear. The third CSV field follows the title in
			// parentheses, and Lasagne, whose third field is empty, gets none.
			Assert.Equal("[[\"Pizza Salami (gross)\",\"2\"],[\"Lasagne\",\"3\"]]", model.getJSON());
			model.resetAmounts();
			Assert.Equal(0m, model.getPrice());
			Assert.Equal("[]", model.getJSON());
		}

		[Fact]
		public void ConnectorCallsOnErrorWhenTheServerFailsOrRefuses()
		{
			using (var shop = new Shop(true, launch: false))
			{
				int errors = 0, successes = 0;
				string address = Connector.Address;
				// The server refuses this incomplete order, so the onError callback runs even
				// though the server is up.
				Connector.sendData(new System.Collections.Generic.Dictionary<string, string> { { "name", "Erika" } }, () => successes++, () => errors++);
				Connector.Address = address + "nothing/";
				// A path on the server with no handler makes both the post and the download fail.
				Connector.sendData(new System.Collections.Generic.Dictionary<string, string>(), () => successes++, () => errors++);
				Assert.Null(Connector.GetData(() => errors++));
				Assert.Equal(3, errors);
				shop.Dispose();
				Connector.Address = address;
				// With the server stopped, GetData again returns null and counts one more error,
				// and no call ever succeeded.
				Assert.Null(Connector.GetData(() => errors++));
				Assert.Equal(4, errors);
				Assert.Equal(0, successes);
			}
		}
	}
}
