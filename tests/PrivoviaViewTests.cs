/*
 * Exercises the Android container's routing with the small test types at the end. TestContainer
 * installs TestViews and TestRoutes, and TestViewController.Show echoes the given Parameters back
 * as the model. Depending on its registration, the named type becomes an activity, a fragment
 * placed into a preferred container id, or a dialog fragment. The tests check that each kind
 * receives the same container, Dep and Parameters instances, which error message each bad route
 * raises, and how dialog buttons close or keep the dialog.
 */
using System;
using Android;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Privovia;
using Privovia.Droid;
using Xunit;
using Id = DorroLin.Resource.Id;
using Layout = DorroLin.Resource.Layout;

namespace Tests
{
	/// <summary>
	/// Privovia's Android container, base views and fragments on the stand-in, with the test views
	/// below; route "test/show" renders the view named by the parameter "view".
	/// </summary>
	public class PrivoviaViewTests
	{
		static void Fresh()
		{
			App.Install();
			// A short quiet time keeps each screen read quick; these views do no polling.
			Device.QuietMs = 150;
		}

		static TestContainer Start()
		{
			Fresh();
			return new TestContainer();
		}

		static Parameters With(string view, string name = null)
		{
			var p = new Parameters();
			p.Put("view", view);
			// The name is stored even when null; only TestDialog reads it.
			p.Put("name", name);
			return p;
		}

		static void Show(TestContainer c, Parameters p) { Device.Invoke(() => c.Process("test/show", p)); }

		/// <summary>
		/// Exceptions thrown inside Device.Invoke come out of it, so the message can be matched
		/// here.
		/// </summary>
		static void Throws(Action action, string message) { Assert.Contains(message, Assert.ThrowsAny<Exception>(() => Device.Invoke(action)).Message); }

		[Fact]
		public void ActivityGetsContainerParametersAndDepThroughTheIntentAndCloses()
		{
			var c = Start();
			var p = With("host");
			Show(c, p);

			Assert.Contains("start: HostView", Device.Screen());
			var host = Assert.IsType<HostView>(Device.Top);
			// The activity receives the very Parameters instance passed to Process, not a copy.
			Assert.Same(p, host.Parameters);
			Assert.Same(c, host.Container);
			Assert.Same(c.Dep, host.Dep);
			Assert.Equal("host", host.InitialViewID);

			// Closing the only activity leaves the device with none.
			Device.Invoke(c.CloseCurrentView);
			Assert.Empty(Device.Activities);
		}

		[Fact]
		public void TabAndSettingsViewsGetContainerParametersAndDep()
		{
			var c = Start();
			Show(c, With("tabs"));
			Device.Screen();
			var tabs = Assert.IsType<TabsView>(Device.Top);
			Assert.Same(c, tabs.Container);
			Assert.Same(c.Dep, tabs.Dep);
			Assert.Equal("tabs", tabs.Parameters.Get<string>("view"));
			// The tab's content, created through CreateTabIntent, receives the same container and
			// Dep as the tab view.
			var tab = Assert.IsType<BareView>(tabs.TabHost.CurrentActivity);
			Assert.Same(c, tab.Container);
			Assert.Same(c.Dep, tab.Dep);

			Show(c, With("settings"));
			Device.Screen();
			var settings = Assert.IsType<SettingsView>(Device.Top);
			Assert.Same(c, settings.Container);
			Assert.Same(c.Dep, settings.Dep);
			Assert.Equal("settings", settings.InitialViewID);
			// After routing, the container reports the settings view as its current view.
			Assert.Same(settings, c.GetCurrentView());
		}

		[Fact]
		public void ViewsWithoutContainerRestartAtTheLauncherOrThrowAndUnknownIdsThrow()
		{
			foreach (var type in new[] { typeof(HostView), typeof(TabsView) })
			{
				Fresh();
				// The restart launches the app, whose download needs some address; port 1 makes it
				// fail quickly.
				DorroLin.Connector.Address = "http://localhost:1/";
				Device.Application.StartActivity(new Intent(Device.Application, type));
				// Started without a container, HostView and TabsView hand over to Splash and
				// MainView and then close themselves.
				Assert.Contains("start: " + type.Name + "\nstart: Splash\nstart: MainView", Device.Screen());
				Assert.DoesNotContain(Device.Activities, a => a.GetType() == type);
			}

			Fresh();
			Device.Application.StartActivity(new Intent(Device.Application, typeof(SettingsView)));
			// SettingsView does not restart; it reports the missing container singleton as an
			// error instead.
			Assert.Contains("error: InvalidOperationException: While AndroidView.OnCreate no container singleton", Device.Screen());

			var c = Start();
			foreach (var type in new[] { typeof(HostView), typeof(TabsView), typeof(SettingsView) })
				Device.Application.StartActivity(new Intent(Device.Application, type).PutExtra("cc_parametermap_id", "nope"));
			var screen = Device.Screen();
			// Splitting on the message gives one more piece than the number of matches, so 3
			// errors leave 4 pieces.
			Assert.Equal(3, screen.Split("error: InvalidOperationException: The parameters could not be retrieved for id 'nope'").Length - 1);
		}

		[Fact]
		public void FragmentsGoIntoThePreferredContainerWithTheHostsOrTheirOwnParameters()
		{
			var c = Start();
			var hostParameters = With("host");
			Show(c, hostParameters);
			Device.Screen();
			var fragments = ((HostView)Device.Top).SupportFragmentManager;

			Show(c, With("frag"));
			// ContactView's views appear inside orderButtonLayoutDisabled, after the layout's own
			// text.
			Assert.Contains("#orderButtonLayoutDisabled\n#orderButtonTextClosed \"Bestellung nicht möglich\"\n#contactPhone", Device.Screen());
			var fragment = Assert.IsType<PlainFragment>(fragments.FindFragmentById(Id.orderButtonLayoutDisabled));
			// PlainFragment has no model constructor, so it takes the host activity's Parameters
			// rather than the route's.
			Assert.Same(hostParameters, fragment.Given);
			Assert.Same(c, fragment.Owner);
			Assert.Same(c.Dep, fragment.Dep);

			var own = With("own");
			Show(c, own);
			var screen = Device.Screen();
			Assert.Contains("#ScreenName", screen);
			// OwnFragment replaces PlainFragment in the same container, and its constructor keeps
			// the route's own Parameters.
			Assert.DoesNotContain("#contactPhone", screen);
			Assert.Same(own, Assert.IsType<OwnFragment>(fragments.FindFragmentById(Id.orderButtonLayoutDisabled)).Given);

			Show(c, With("list"));
			screen = Device.Screen();
			Assert.Contains("#List (list)", screen);
			Assert.DoesNotContain("#ScreenName", screen);
			var list = Assert.IsType<TestList>(fragments.FindFragmentById(Id.orderButtonLayoutDisabled));
			// The list fragment replaces OwnFragment and, like PlainFragment, takes the host's
			// Parameters.
			Assert.Same(hostParameters, list.Given);
			Assert.Same(c.Dep, list.Dep);
		}

		[Fact]
		public void DialogFragmentShowsTitleAndViewAndItsButtonsDecideWhetherItCloses()
		{
			var c = Start();
			Show(c, With("host"));
			Show(c, With("dialog", "Anna"));
			var screen = Device.Screen();
			Assert.Contains("dialog \"Daten\"\n  \"Name\"\n  #orderDataName \"Anna\"", screen);
			Assert.Contains("buttons: positive \"OK\"  negative \"Nein\"  neutral \"Mehr\"", screen);

			// Positives is static and shared across tests, so it is reset before counting.
			TestDialog.Positives = 0;
			// OnPositive returns false, so the dialog stays up after the click is counted.
			Assert.Contains("dialog \"Daten\"", Device.Execute("positive"));
			Assert.Equal(1, TestDialog.Positives);
			screen = Device.Execute("negative");
			Assert.Contains("dialog \"Daten\"", screen);
			// OnNegative throws. The dialog stays, and the exception text appears in a second
			// dialog without a title.
			Assert.Contains("message: kaputt", screen);
			// This positive closes the untitled error dialog, and neutral then closes the data
			// dialog.
			Assert.Contains("closed: dialog \"\"", Device.Execute("positive"));
			Assert.Contains("closed: dialog \"Daten\"", Device.Execute("neutral"));
		}

		[Fact]
		public void FragmentsNeedAnAndroidViewHost()
		{
			var c = Start();
			Show(c, With("plain"));
			Device.Screen();

			foreach (var view in new[] { "frag", "list", "dialog" })
				Throws(() => c.Process("test/show", With(view)), "is used in the non-privovia activity 'Tests.PlainActivity'");
		}

		[Fact]
		public void ProcessErrorPathsThrowTheirMessages()
		{
			var c = Start();
			// Controller lookup fails before any method or view is resolved.
			Throws(() => c.Process("nope/show"), "There is no ViewController registered for controller 'nope'");
			Throws(() => c.Process("nope"), "does not follow the pattern 'controllername/methodname'");
			Throws(() => c.Process("test/missing"), "Could not find method named 'missing'");
			Throws(() => c.Process("test/show", With("ghost")), "returned viewtype 'ghost', which is not registered.");
			Throws(() => new TestViews().AddViewType("bad", typeof(object)), "does not implement the IView interface");
			// "loose" was registered without a container id, so a fragment has nowhere to go.
			Throws(() => c.Process("test/show", With("loose")), "No resource Id found for the fragment");
			// No activity is shown yet, so a fragment route has no host.
			Throws(() => c.Process("test/show", With("frag")), "A fragment can only be routed if an activity is already visible.");

			Show(c, With("settings"));
			Device.Screen();
			// A settings activity is not a FragmentActivity, so fragments cannot be placed in it.
			Throws(() => c.Process("test/show", With("frag")), "the current view is no FragmentActivity.");
		}

		[Fact]
		public void RedirectAndANullResponseRenderNothing()
		{
			var c = Start();
			var p = With("host");

			// Redirect only returns the controller's response and starts nothing.
			var response = c.Redirect("test/show", p);
			// A null response from the controller renders nothing either, so the device stays
			// empty.
			Device.Invoke(() => c.Process("test/nothing"));

			Assert.Equal("host", response.View);
			Assert.Same(p, response.Model);
			Assert.Equal("== (no activity) ==\n", Device.Screen());
		}
	}

	class TestContainer : Privovia.Droid.AndroidContainer
	{
		public TestContainer() : base(Device.Application) { }

		protected override void Initialize()
		{
			// Installs the test view table, the test routes and a fresh dependency container in
			// place of the app's own.
			viewTypeTable = new TestViews();
			routingTable = new TestRoutes();
			Dep = new DependencyContainer();
		}
	}

	class TestViews : ViewTypeTable
	{
		/// <summary>
		/// The specification is passed on to Initialize, which registers the same types for it
		/// either way.
		/// </summary>
		public TestViews() : base(DEVICE_SPECIFICATION.PHONE) { }

		protected override void Initialize(DEVICE_SPECIFICATION ds)
		{
			AddViewType("host", typeof(HostView));
			AddViewType("plain", typeof(PlainActivity));
			AddViewType("tabs", typeof(TabsView));
			AddViewType("settings", typeof(SettingsView));
			// The third argument is the preferred container id. All three fragment kinds target
			// the disabled order button layout of HostView's OrderView.
			AddViewType("frag", typeof(PlainFragment), Id.orderButtonLayoutDisabled);
			AddViewType("own", typeof(OwnFragment), Id.orderButtonLayoutDisabled);
			AddViewType("list", typeof(TestList), Id.orderButtonLayoutDisabled);
			AddViewType("loose", typeof(PlainFragment));
			AddViewType("dialog", typeof(TestDialog));
		}
	}

	class TestRoutes : RoutingTable
	{
		protected override void Initialize() { AddController("test", new TestViewController()); }
	}

	class TestViewController : ViewController
	{
		/// <summary>
		/// Show returns the view type named in the "view" parameter and the same Parameters as its
		/// model, which is why views receive that exact instance.
		/// </summary>
		public ViewControllerResponse Show(Parameters p) { return new ViewControllerResponse(p.Get<string>("view"), p); }
		/// <summary>
		/// Returns no response, the case RedirectAndANullResponseRenderNothing checks.
		/// </summary>
		public ViewControllerResponse Nothing(Parameters p) { return null; }
	}

	class HostView : AndroidView
	{
		/// <summary>
		/// OrderView provides orderButtonLayoutDisabled, the id where the routed fragments are
		/// placed.
		/// </summary>
		protected override void Initialize(Bundle bundle) { SetContentView(Layout.OrderView); }
	}

	class BareView : AndroidView
	{
		protected override void Initialize(Bundle bundle) { }
	}

	/// <summary>An app's own fragment activity that is no AndroidView.</summary>
	class PlainActivity : Android.Support.V4.App.FragmentActivity, IView
	{
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			// Lacking the AndroidView base, this activity registers itself as the current view by
			// hand, so fragment routes find it and reject its type.
			SetContentView(Layout.OrderView);
			((Privovia.Droid.AndroidContainer)Container.GetSingleton()).SetCurrentView(this);
		}
	}

	class TabsView : AndroidTabView
	{
		protected override void Initialize(Bundle bundle)
		{
			// Its only tab's content is a BareView started through an intent the tab view builds.
			TabHost.AddTab(TabHost.NewTabSpec("bare").SetIndicator("Bare", null).SetContent(CreateTabIntent(typeof(BareView))));
		}
	}

	class SettingsView : AndroidSettingsView
	{
		protected override void InitializeBeforeCreate() { }
		protected override void Initialize(Bundle bundle) { }
	}

	class PlainFragment : Privovia.Droid.Fragment
	{
		/// <summary>
		/// Without a Parameters constructor, the fragment takes its host's Parameters.
		/// </summary>
		public PlainFragment() { ViewResourceId = Layout.ContactView; }
		protected override void Initialize(Bundle bundle) { }
		public Parameters Given { get { return Parameters; } }
		public Privovia.Droid.AndroidContainer Owner { get { return Container; } }
	}

	class OwnFragment : Privovia.Droid.Fragment
	{
		/// <summary>
		/// The base constructor keeps the routed model as this fragment's Parameters.
		/// </summary>
		public OwnFragment(Parameters model) : base(model) { ViewResourceId = Layout.Home; }
		protected override void Initialize(Bundle bundle) { }
		public Parameters Given { get { return Parameters; } }
	}

	class TestList : Privovia.Droid.ListFragment
	{
		protected override void Initialize(Bundle bundle) { }
		public Parameters Given { get { return Parameters; } }
	}

	/// <summary>Positive keeps it open, negative throws, neutral closes it.</summary>
	class TestDialog : Privovia.Droid.DialogFragment
	{
		public static int Positives;

		public TestDialog(Parameters model) : base(model) { ViewResourceId = Layout.OrderDataView; }

		protected override void Initialize(Bundle bundle)
		{
			Title = "Daten";
			// InnerView is the inflated OrderDataView; its name field shows the "name" parameter.
			InnerView.FindViewById<EditText>(Id.orderDataName).Text = Parameters.Get<string>("name");
		}

		protected override void InitializeDialog(AlertDialog.Builder builder)
		{
			// The listeners are null; the clicks reach OnPositive, OnNegative and the neutral
			// handling.
			builder.SetPositiveButton("OK", null).SetNegativeButton("Nein", null).SetNeutralButton("Mehr", null);
		}

		public override bool OnPositive(AlertDialog dialog) { Positives++; return false; }
		public override bool OnNegative(AlertDialog dialog) { throw new Exception("kaputt"); }
	}
}
