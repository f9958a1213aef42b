/*
 * Tests the framework's registries, UI tools and helpers outside the delivery app. A tiny app
 * built from R, Host, HostViewController, Views, Routes and TestContainer gives Start a live Host
 * activity to parent dialogs, pickers, toasts and progress indicators. The other tests need no
 * activity: they call the dependency container, Parameters, the view and routing tables, device
 * and connectivity info, localized texts, the settings store, the SQLite wrapper and the static
 * helpers directly. Device settings are static, so tests that change them restore them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Android;
using Android.App;
using Android.OS;
using Android.Widget;
using Privovia;
using Privovia.Droid;
using Privovia.Droid.Helpers;
using Privovia.Droid.Tools;
using Privovia.Helpers;
using Privovia.Tools;
using Xunit;
using Device = Android.Device;
using KV = Privovia.Helpers.KeyValuePair<int>;

namespace Tests
{
	/// <summary>Privovia's tables, tools and helpers on the stand-in, and Funny_Pictures' DelegateCommand.</summary>
	public class ToolsTests
	{
		/// <summary>A tiny app for the tools: the route host/host renders Host, an AndroidView without layout.</summary>
		public class R { public class String { public const int greeting = 0x7f060000; public const int apples = 0x7f060001; } }
		public class Host : AndroidView { protected override void Initialize(Bundle bundle) { } }
		/// <summary>
		/// The method name Host answers the route "host/host".
		/// </summary>
		public class HostViewController : ViewController { public ViewControllerResponse Host(Parameters p) { return new ViewControllerResponse("host", p); } }
		class Views : ViewTypeTable
		{
			public Views() : base(DEVICE_SPECIFICATION.PHONE) { }
			protected override void Initialize(DEVICE_SPECIFICATION ds) { AddViewType("host", typeof(Host)); }
		}
		/// <summary>
		/// The controller is registered as "Host" but is found for "host" and "HOST/any", so route
		/// lookup ignores case.
		/// </summary>
		class Routes : RoutingTable { protected override void Initialize() { AddController("Host", new HostViewController()); } }
		class TestContainer : Privovia.Droid.AndroidContainer
		{
			public TestContainer() : base(Device.Application) { }
			protected override void Initialize() { viewTypeTable = new Views(); routingTable = new Routes(); Dep = new DependencyContainer(); }
		}

		static Host Start()
		{
			// The R type and the TestApp folder supply the resources that the localization test
			// resolves.
			App.Install(typeof(R), Path.Combine(AppContext.BaseDirectory, "TestApp"));
			Device.QuietMs = 150;
			// After routing, the device's top activity is the Host that every UI test below uses
			// as parent.
			Device.Invoke(() => new TestContainer().Process("host/host"));
			Device.Screen();
			return (Host)Device.Top;
		}

		[Fact]
		public void DependenciesParametersAndTablesKeepWhatIsRegistered()
		{
			var dep = new DependencyContainer();
			dep.Set("n", 1);
			// Setting the same key again replaces the value, even with a different type.
			dep.Set("n", "one");
			Assert.Equal("one", dep.Get<string>("n"));

			var p = new Parameters();
			p.Put("k", 5);
			Assert.Equal(5, p.Get<int>("k"));
			// Unlike DependencyContainer, Parameters returns the default for a wrong type instead
			// of throwing.
			Assert.Null(p.Get<string>("k"));
			int calls = 0;
			p.PutAction("a", () => { calls++; });
			p.PutAction("f", () => 7);
			p.GetAction("a")();
			Assert.Equal(7, p.GetAction<int>("f")());
			p.PutEvent<int>("e", x => calls += x);
			p.PutEvent<int, int>("e2", (x, y) => calls += x * y);
			p.CallEvent("e", 10);
			p.CallEvent("e2", 2, 50);
			// 1 from the action, 10 from "e" and 2 × 50 = 100 from "e2" give 111.
			Assert.Equal(111, calls);

			var views = new Views();
			views.AddViewType("frag", typeof(Host), 42);
			// Registering "frag" again without an id leaves the earlier id 42 in place.
			views.AddViewType("frag", typeof(Host));
			views.AddViewType("named", typeof(Host), "main");
			Assert.Equal(42, views.GetPreferedContainerId("frag"));
			Assert.Equal("main", views.GetPreferedContainer("named"));
			// A type registered without a container has no preferred id.
			Assert.Null(views.GetPreferedContainerId("host"));

			var routes = new Routes();
			Assert.IsType<HostViewController>(routes.GetControllerByRoute("HOST/any"));
			Assert.True(routes.Contains("host"));
		}

		[Fact]
		public void DependenciesParametersAndTablesRejectWhatIsMissingOrMistyped()
		{
			var dep = new DependencyContainer();
			dep.Set("n", 1);
			Assert.Contains("no dependency", Assert.Throws<ArgumentException>(() => dep.Get<int>("x")).Message);
			Assert.Contains("cannot be cast", Assert.Throws<ArgumentException>(() => dep.Get<string>("n")).Message);

			var p = new Parameters();
			// A missing key gives the type's default, 0 here, rather than an error.
			Assert.Equal(0, p.Get<int>("x"));
			p.PutAction("f", () => 7);
			// A second action under the same key is refused.
			Assert.Throws<ArgumentException>(() => p.PutAction("f", () => { }));
			Assert.Throws<KeyNotFoundException>(() => p.GetAction("x"));
			// The untyped getter throws on a Func, while the typed getter with a different result
			// type returns null.
			Assert.Throws<InvalidCastException>(() => p.GetAction("f"));
			Assert.Null(p.GetAction<string>("f"));
			p.PutEvent<string>("e", s => throw new Exception("called"));
			// An event called with the wrong argument type, or a missing event, is skipped
			// silently. The throwing handler proves this by never running.
			p.CallEvent("e", 5);
			p.CallEvent("x", "s");

			Assert.Throws<ArgumentException>(() => new Views().AddViewType("s", typeof(string)));
			var routes = new Routes();
			// A null route yields null, a route without a slash fails the pattern check, and an
			// unknown controller fails by name.
			Assert.Null(routes.GetControllerByRoute(null));
			Assert.Contains("pattern", Assert.Throws<ArgumentException>(() => routes.GetControllerByRoute("host")).Message);
			Assert.Contains("no ViewController", Assert.Throws<ArgumentException>(() => routes.GetControllerByRoute("nope/x")).Message);
		}

		[Fact]
		public void SpinnerDialogSavesTheDefaultOrTheTappedValue()
		{
			var host = Start();
			var items = new List<KV> { new KV("one", 1), new KV("two", 2), new KV("three", 3) };
			var saved = new List<int>();
			for (int i = 0; i < 2; i++)
			{
				var spinner = new SpinnerDialogFragment<int> { LabelSave = "OK", LabelCancel = "Zurück" };
				// Preselecting value 2 checks row 1, as the screen below shows.
				spinner.SetupList(items, 2);
				spinner.OnSave += saved.Add;
				spinner.Show(host);
				var screen = Device.Screen();
				Assert.Contains("row 0: #Text1 \"one\"\n    row 1 (checked): #Text1 \"two\"\n    row 2: #Text1 \"three\"", screen);
				Assert.Contains("buttons: positive \"OK\"  neutral \"Zurück\"", screen);
				// The first round confirms the preselected 2; the second taps row 2 first and
				// saves 3.
				if (i == 1) Device.Execute("item 2");
				Assert.Contains("closed: dialog", Device.Execute("positive"));
			}
			Assert.Equal(new[] { 2, 3 }, saved);

			var adapter = new KeyValueSpinnerAdapter<int>(host, items);
			// GetValue takes a position, GetPositionByValue takes a value, and an unknown value
			// gives -1.
			Assert.Equal(3, adapter.GetValue(2));
			Assert.Equal(1, adapter.GetPositionByValue(2));
			Assert.Equal(-1, adapter.GetPositionByValue(9));
		}

		[Fact]
		public void DateAndTimePickersCallBackWithTheChosenValue()
		{
			var host = Start();
			var got = new List<DateTime>();
			var preset = new DateTime(2020, 5, 6, 7, 8, 9);
			AndroidUI.ShowDatePicker(host, got.Add, preset);
			Assert.Contains("\"2020-5-6\"", Device.Screen());
			// The month argument counts from 0, so (2021, 0, 31) is 31 January. The preset's time
			// of day, 7:08:09, is kept.
			Device.Invoke(() => ((DatePickerDialog)Device.TopDialog).UpdateDate(2021, 0, 31));
			Device.Execute("positive");
			AndroidUI.ShowTimePicker(host, got.Add, preset);
			Assert.Contains("\"7:08\"", Device.Screen());
			// The time picker keeps the preset's date and sets seconds to 0.
			Device.Invoke(() => ((TimePickerDialog)Device.TopDialog).UpdateTime(22, 45));
			Device.Execute("positive");
			Assert.Equal(new[] { new DateTime(2021, 1, 31, 7, 8, 9), new DateTime(2020, 5, 6, 22, 45, 0) }, got);
			Assert.Throws<ArgumentNullException>(() => AndroidUI.ShowDatePicker(null, got.Add));
		}

		[Fact]
		public void AlertConfirmAndPromptAnswerByButton()
		{
			var host = Start();
			AndroidUI.ShowAlert(host, "Nachricht", "Titel");
			Assert.Contains("dialog \"Titel\"\n  message: Nachricht\n  buttons: positive \"OK\"", Device.Screen());
			Assert.Contains("closed: dialog \"Titel\"", Device.Execute("positive"));

			var answers = new List<object>();
			// Confirm reports true for positive and false for negative.
			AndroidUI.ShowConfirm(host, b => answers.Add(b), "Sicher?");
			Device.Execute("positive");
			AndroidUI.ShowConfirm(host, b => answers.Add(b), "Sicher?");
			Device.Execute("negative");
			AndroidUI.ShowPrompt(host, t => answers.Add(t), title: "Name");
			Device.Screen();
			// The prompt's text field has id 0.
			Device.Invoke(() => Device.TopDialog.FindViewById<EditText>(0).Text = "Ann");
			Device.Execute("positive");
			AndroidUI.ShowPrompt(host, t => answers.Add(t), title: "Name");
			// Cancelling a prompt closes it without calling back.
			Assert.Contains("closed: dialog \"Name\"", Device.Execute("negative"));
			// Confirming a prompt with a default and no typing returns that default.
			AndroidUI.ShowPrompt(host, t => answers.Add(t), def: "Bob", title: "Name");
			Device.Screen();
			Device.Execute("positive");
			Assert.Equal(new object[] { true, false, "Ann", "Bob" }, answers);
		}

		[Fact]
		public void FlashMessageAndProgressIndicatorShowOnTheActivity()
		{
			var host = Start();
			var notActivity = new SpinnerDialogFragment<int>();
			new AndroidFlashMessage(host).ShowFlashMessage(host, "Hallo");
			// A target that is not an activity shows no toast.
			new AndroidFlashMessage(host).ShowFlashMessage(notActivity, "Nie");
			var screen = Device.Screen();
			Assert.Contains("toast: Hallo", screen);
			Assert.DoesNotContain("Nie", screen);

			var progress = new AndroidProgressIndicator(host);
			Device.Invoke(() => {
				// A second ShowIndicator replaces the first, so only one dialog remains. The int
				// overload of UpdateIndicator sets progress and the string overload sets the
				// message.
				progress.ShowIndicator(host, "Laden", "1", false);
				progress.ShowIndicator(host, "Senden", "2");
				progress.UpdateIndicator(40);
			});
			screen = Device.Screen();
			Assert.Contains("dialog \"Senden\"\n  message: 2\n  progress: 40", screen);
			Assert.Single(screen.Split('\n'), l => l.StartsWith("dialog"));
			progress.UpdateIndicator("3");
			Assert.Contains("dialog \"Senden\"\n  message: 3", Device.Screen());
			progress.HideIndicator();
			Assert.Contains("closed: dialog \"Senden\"", Device.Screen());

			// A hide and a show from another thread, both queued before the UI thread runs the hide.
			progress.ShowIndicator(host, "Laden", "1");
			Device.Screen();
			Device.Invoke(() => {
				var worker = new System.Threading.Thread(() => { progress.HideIndicator(); progress.ShowIndicator(host, "Senden", "2"); });
				worker.Start();
				// The worker runs while the UI thread waits in Join, so both calls are queued. The
				// screen must end with the second dialog and no error.
				worker.Join();
			});
			screen = Device.Screen();
			Assert.Contains("\ndialog \"Senden\"", screen);
			Assert.DoesNotContain("error:", screen);
			progress.HideIndicator();
			Assert.Contains("closed: dialog \"Senden\"", Device.Screen());
			// A target that is not an activity is refused with ArgumentException.
			Assert.Throws<ArgumentException>(() => progress.ShowIndicator(notActivity, "x", "y"));
		}

		[Fact]
		public void DeviceKeepsItsIdAndReadsNetworkBuildAndScreen()
		{
			App.Install();
			var dev = new AndroidDevice(Device.Application);
			var id = dev.GetDeviceID();
			Assert.True(Guid.TryParse(id.Trim(), out _));
			// The id persists, so another AndroidDevice reads the same one.
			Assert.Equal(id, new AndroidDevice(Device.Application).GetDeviceID());
			// Deleting the INSTALLATION file makes the next call create a new id.
			File.Delete(Path.Combine(Device.DataDir, "files", "INSTALLATION"));
			Assert.NotEqual(id, dev.GetDeviceID());
			Assert.Equal("Stand-in Phone (standin @ SDK 19)", dev.GetDeviceDescription());
			Assert.Equal("Stand-in Phone", dev.GetDeviceDescription(true));
			Assert.False(dev.IsTablet());
			var phone = Device.DisplayMetrics;
			// 1280 × 800 pixels at 160 dpi is 8 × 5 inches, which is reported as a tablet. The
			// phone metrics are restored in finally because DisplayMetrics is static.
			Device.DisplayMetrics = new Android.Util.DisplayMetrics { WidthPixels = 1280, HeightPixels = 800, Xdpi = 160, Ydpi = 160 };
			try { Assert.True(dev.IsTablet()); } finally { Device.DisplayMetrics = phone; }

			var net = new AndroidConnectivity(Device.Application);
			Assert.True(net.HasConnectivity());
			Device.NetworkOn = false;
			Assert.False(net.HasConnectivity());
		}

		[Fact]
		public void LocalResolvesTextsPluralsAndUnknownIds()
		{
			App.Install(typeof(R), Path.Combine(AppContext.BaseDirectory, "TestApp"));
			var local = new AndroidLocal(Device.Application.Resources, typeof(R.String));
			// Ids are looked up by name ignoring case, and the arguments fill the text's
			// placeholders.
			Assert.Equal("Hallo Ann, 3 Punkte", local.GetTxt("Greeting", "Ann", 3));
			Assert.Equal("ein Apfel", local.GetPluralTxt("apples", 1));
			// The quantity chooses the plural form and the extra argument fills its number.
			Assert.Equal("4 Äpfel", local.GetPluralTxt("apples", 4, 4));
			// An unknown id returns its name in lower case instead of a text.
			Assert.Equal("no_text", local.GetTxt("No_Text"));
			Assert.Equal("no_plural", local.GetPluralTxt("No_Plural", 2));
		}

		[Fact]
		public void SettingsStoreKeepsValuesAcrossInstancesAndRunsFirstStartOnce()
		{
			App.Install();
			var store = new AndroidSettingsStore("my-app", Device.Application);
			store.Set("k", "v");
			var again = new AndroidSettingsStore("my-app", Device.Application);
			// Stores with the same name share their values across instances.
			Assert.Equal("v", again.Get("k"));
			Assert.Equal("v", again.Get("k", "d"));
			Assert.Equal("d", again.Get("x", "d"));
			// A missing key without a default gives the empty string.
			Assert.Equal("", again.Get("x"));
			int runs = 0;
			store.ExecuteOnFirstStart(s => runs++);
			again.ExecuteOnFirstStart(s => runs++);
			// The first-start action runs once, however many stores of that name ask.
			Assert.Equal(1, runs);
		}

		public enum Kind { Small, Big }
		public class Row { public int Id { get; set; } public string Name { get; set; } public int Size { get; set; } public Kind Kind { get; set; } }

		static AndroidSQLiteDatabase NewDatabase(Action onNew = null)
		{
			// A unique name gives each database its own file. OnNew returns the script run when
			// the database is created, which seeds one row with Id 1.
			var db = new AndroidSQLiteDatabase(new DependencyContainer(), "privovia-test-" + Guid.NewGuid().ToString("N"));
			db.OnNew += () => {
				if (onNew != null) onNew();
				return new[] { "CREATE TABLE Row (Id INTEGER PRIMARY KEY, Name TEXT, Size INTEGER, Kind TEXT)", "INSERT INTO Row (Name, Size, Kind) VALUES ('a', 1, 'Big')" };
			};
			return db;
		}

		[Fact]
		public void DatabaseRunsOnNewQueriesAndResets()
		{
			int news = 0;
			var db = NewDatabase(() => news++);
			try
			{
				// No insert has happened yet, so there is no last id to read.
				Assert.Throws<InvalidOperationException>(() => db.GetLastInsertId());
				db.QueryCommand(PersistenceTools.CreateInsertSQL(typeof(Row), "Row"), new Row { Name = "b", Size = 2, Kind = Kind.Small });
				// The seeded row has Id 1, so this insert gets 2.
				Assert.Equal(2, db.GetLastInsertId());
				var b = db.QueryObject<Row>("SELECT * FROM Row WHERE Name = @Name", new { Name = "b" });
				// Kind is stored as the text "Small" and read back into the enum.
				Assert.Equal((2, 2, Kind.Small), (b.Id, b.Size, b.Kind));
				Assert.Equal(Kind.Big, db.QueryObjects<Row>("SELECT * FROM Row ORDER BY Id")[0].Kind);
				Assert.Equal(2, db.QueryScalar<int>("SELECT COUNT(*) FROM Row"));
				var seen = new List<string>();
				// Returning false from the callback stops the loop after the first row, whose
				// index is 0.
				db.QueryLoop<Row>((r, i) => { seen.Add(r.Name + i); return false; }, "SELECT * FROM Row ORDER BY Id");
				Assert.Equal(new[] { "a0" }, seen);
				db.QueryObject<Row>("SELECT * FROM Row ORDER BY Id");
				db.QueryCommand("DROP TABLE Row");
				db.Reset();
				Assert.False(File.Exists(db.FilePath));
				// After Reset the file is gone, so the next query recreates it through OnNew,
				// which has now run twice, leaving only the seed row.
				Assert.Equal(1, db.QueryScalar<int>("SELECT COUNT(*) FROM Row"));
				Assert.Equal(2, news);
			}
			finally { db.Reset(); }

			var scripts = new Queue<string[]>(new[] { new[] { "CREATE TABLE T (A INTEGER)", "INSERT INTO Nope VALUES (1)" }, new[] { "CREATE TABLE T (A INTEGER)", "INSERT INTO T VALUES (1)" } });
			var failing = new AndroidSQLiteDatabase(new DependencyContainer(), "privovia-test-" + Guid.NewGuid().ToString("N"));
			failing.OnNew += scripts.Dequeue;
			try
			{
				// The first script fails on a missing table, so the query throws.
				Assert.ThrowsAny<Exception>(() => failing.QueryScalar<int>("SELECT COUNT(*) FROM T"));
				// The next query runs OnNew again with the second script and succeeds.
				Assert.Equal(1, failing.QueryScalar<int>("SELECT COUNT(*) FROM T"));
			}
			finally { failing.Reset(); }
		}

		[Fact]
		public void DatabaseGivesDefaultsForNullColumnsAndMissingRows()
		{
			var db = NewDatabase();
			try
			{
				db.QueryCommand("INSERT INTO Row (Name, Size, Kind) VALUES (NULL, NULL, '1')");
				var row = db.QueryObject<Row>("SELECT * FROM Row WHERE Id = 2");
				// NULL columns give the property defaults, and the text '1' maps to Kind value 1,
				// Big.
				Assert.Equal((null, 0, Kind.Big), (row.Name, row.Size, row.Kind));
				// A missing row gives null from QueryObject, an empty list from QueryObjects and 0
				// from QueryScalar, even when MAX over no rows returns NULL.
				Assert.Null(db.QueryObject<Row>("SELECT * FROM Row WHERE Id = 9"));
				Assert.Empty(db.QueryObjects<Row>("SELECT * FROM Row WHERE Id = 9"));
				Assert.Equal(0, db.QueryScalar<int>("SELECT Size FROM Row WHERE Id = 9"));
				Assert.Equal(0, db.QueryScalar<int>("SELECT MAX(Size) FROM Row WHERE Id = 9"));
			}
			finally { db.Reset(); }
		}

		[Fact]
		public void HelpersHashValidateClampMapAndBuildSql()
		{
			Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Crypto.GetMd5("abc"));
			Assert.True(Validators.IsValidMail("a.b+c@mail.example.de"));
			// Refused: a double dot, a leading dot, a domain without a dot, a domain starting with
			// a digit, and a space.
			Assert.All(new[] { "a..b@x.de", ".a@x.de", "a@x", "a@1x.de", "a b@x.de" }, m => Assert.False(Validators.IsValidMail(m)));

			Assert.Equal(5, MathCloud.Clamp(9, 0, 5));
			// ClampAbs limits the magnitude and keeps the sign, so -7 becomes -5.
			Assert.Equal(-5f, MathCloud.ClampAbs(-7f, 5f));
			// A minimum above the maximum, or a negative bound for ClampAbs, is refused in both
			// the int and float versions.
			Assert.Throws<ArgumentException>(() => MathCloud.Clamp(1, 5, 0));
			Assert.Throws<ArgumentException>(() => MathCloud.Clamp(1f, 5f, 0f));
			Assert.Throws<ArgumentException>(() => MathCloud.ClampAbs(1, -1));
			Assert.Throws<ArgumentException>(() => MathCloud.ClampAbs(1f, -1f));
			// 15 lies halfway between 10 and 20, so it maps halfway between 100 and 200, giving
			// 150.
			Assert.Equal(150f, MathCloud.TranslateValuesBetweenIntervals(15, 10, 20, 100, 200));
			// From (1,1) to (1,3) only y grows, which is an angle of π/2.
			Assert.Equal(Math.PI / 2, MathCloud.AngleBetweenPoints(new PointF(1, 1), new PointF(1, 3)), 5);
			Assert.Equal(Math.PI, MathCloud.DegreeToRadian(180), 5);
			Assert.Equal(90, MathCloud.RadianToDegree((float)Math.PI / 2), 3);

			// Both statements leave out Id and list the other properties in declaration order; the
			// update has no WHERE clause.
			Assert.Equal("UPDATE Row SET Name=@Name,Size=@Size,Kind=@Kind", PersistenceTools.CreateUpdateSQL(typeof(Row), "Row"));
			Assert.Equal("INSERT INTO Row (Name,Size,Kind) VALUES (@Name,@Size,@Kind)", PersistenceTools.CreateInsertSQL(typeof(Row), "Row"));

			EventHandler<EventArgs<int>> handler = null;
			EventHandler<MutableEventArgs<int>> mutable = null;
			// CreateArgs works on a null handler, so it needs no subscribed delegate.
			Assert.Equal(3, handler.CreateArgs(3).Value);
			Assert.Equal(4, mutable.CreateArgs(4).Value);
		}

		[Fact]
		public void DelegateCommandExecuteRunsItsAction()
		{
			int runs = 0;
			var command = new Funny_Pictures.DelegateCommand(() => runs++);
			command.Execute(null);
			Assert.Equal(1, runs);
		}
	}
}
