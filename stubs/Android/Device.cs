// Stand-in for Mono.Android: the headless device that runs an installed app. It owns the one UI
// thread, the activity stack, the open dialogs, the app's resources and files, the GPS and network
// state, and the text screen with its commands (see ../../README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Locations;
using Android.Views;
using Android.Widget;

namespace Android
{
	public static class Device
	{
		static readonly object gate = new object();
		static readonly Queue<Action> queue = new Queue<Action>();
		static Thread ui;
		static int busy;
		static DateTime last = DateTime.UtcNow;

		/// <summary>How long the UI queue must stay quiet before the screen is printed.</summary>
		public static int QuietMs = 1100;

		internal static readonly List<Activity> Stack = new List<Activity>();
		internal static readonly List<Dialog> Dialogs = new List<Dialog>();
		static readonly List<string> notes = new List<string>();

		internal static Assembly App { get; private set; }
		internal static string BaseDir { get; private set; }
		public static string DataDir { get; set; }
		internal static string PackageName { get; private set; }
		public static Application Application { get; private set; }
		public static bool NetworkOn = true;
		public static Android.Util.DisplayMetrics DisplayMetrics = new Android.Util.DisplayMetrics { WidthPixels = 1080, HeightPixels = 1920, Xdpi = 480f, Ydpi = 480f };

		static readonly Dictionary<int, string> names = new Dictionary<int, string>();
		static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
		internal static readonly Dictionary<string, string> Strings = new Dictionary<string, string>();
		internal static readonly Dictionary<string, string[]> Arrays = new Dictionary<string, string[]>();
		internal static readonly Dictionary<string, Dictionary<string, string>> Plurals = new Dictionary<string, Dictionary<string, string>>();

		/// <summary>
		/// Installs an app: its assembly, its Resource class (ids map to names through its const
		/// fields) and the folder holding Resources/, Assets/ and Properties/AndroidManifest.xml.
		/// </summary>
		public static void Install(Assembly app, Type resource, string dir = null)
		{
			App = app;
			BaseDir = dir ?? Path.GetDirectoryName(app.Location);
			names.Clear(); ids.Clear(); Strings.Clear(); Arrays.Clear(); Plurals.Clear();
			foreach (var kind in new[] { resource, typeof(Android.Resource) })
				foreach (var nested in kind.GetNestedTypes())
					foreach (var f in nested.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.IsLiteral && f.FieldType == typeof(int)))
					{
						var key = (kind == resource ? "" : "android:") + nested.Name + "/" + f.Name;
						var id = (int)f.GetRawConstantValue();
						names[id] = key;
						ids[key] = id;
					}
			// Only the unqualified values folder is read, so folders such as values-de or
			// values-land are ignored, where Android picks among them by the device's
			// configuration.
			var values = Path.Combine(BaseDir, "Resources", "values");
			if (Directory.Exists(values))
				foreach (var file in Directory.GetFiles(values, "*.xml"))
					foreach (var e in XDocument.Load(file).Root.Elements())
					{
						var name = (string)e.Attribute("name");
						if (e.Name == "string") Strings[name] = Unescape(e.Value);
						else if (e.Name == "string-array") Arrays[name] = e.Elements("item").Select(i => Unescape(i.Value)).ToArray();
						else if (e.Name == "plurals") Plurals[name] = e.Elements("item").ToDictionary(i => (string)i.Attribute("quantity"), i => Unescape(i.Value));
					}
			var manifest = Path.Combine(BaseDir, "Properties", "AndroidManifest.xml");
			PackageName = File.Exists(manifest) ? (string)XDocument.Load(manifest).Root.Attribute("package") : app.GetName().Name;
			DataDir = Path.Combine(Path.GetTempPath(), "android-stand-in", PackageName);
			Application = new Application();
		}

		static string Unescape(string s)
		{
			return s.Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\n", "\n");
		}

		/// <summary>The name of a resource id, as "Kind/name" ("android:Kind/name" for the platform's).</summary>
		internal static string NameOf(int id)
		{
			string n;
			if (names.TryGetValue(id, out n)) return n;
			throw new Resources.NotFoundException("Resource ID #0x" + id.ToString("x"));
		}

		internal static int IdOf(string kind, string name)
		{
			int id;
			if (ids.TryGetValue(kind + "/" + name, out id)) return id;
			throw new Resources.NotFoundException("No resource " + kind + "/" + name);
		}

		internal static string Name(int id, string kind)
		{
			var n = NameOf(id);
			if (!n.StartsWith(kind + "/")) throw new Resources.NotFoundException("Resource " + n + " is no " + kind);
			return n.Substring(kind.Length + 1);
		}

		internal static string ResourceFile(string relative)
		{
			var path = Path.Combine(BaseDir, relative);
			if (!File.Exists(path)) throw new FileNotFoundException("Missing resource file " + relative, path);
			return path;
		}

		#region UI thread

		internal static bool OnUiThread { get { return Thread.CurrentThread == ui; } }

		internal static void Post(Action action)
		{
			lock (gate)
			{
				if (ui == null)
				{
					// The UI thread is a background thread started by the first post, not the
					// program's main thread as on Android, so it does not keep the process
					// running.
					ui = new Thread(Loop) { IsBackground = true, Name = "ui" };
					ui.Start();
				}
				queue.Enqueue(action);
				last = DateTime.UtcNow;
				Monitor.PulseAll(gate);
			}
		}

		/// <summary>Runs inline on the UI thread, else posts to it.</summary>
		internal static void RunOnUi(Action action)
		{
			if (OnUiThread) action(); else Post(action);
		}

		static void Loop()
		{
			while (true)
			{
				Action a;
				lock (gate)
				{
					while (queue.Count == 0) Monitor.Wait(gate);
					a = queue.Dequeue();
					busy++;
				}
				// An exception from a posted action is reported as a note and the loop goes on,
				// whereas on Android an uncaught exception on the main thread ends the app's
				// process.
				try { a(); }
				catch (Exception e) { Report(e); }
				finally { lock (gate) { busy--; last = DateTime.UtcNow; } }
			}
		}

		static void Report(Exception e)
		{
			e = e is TargetInvocationException ? e.GetBaseException() : e;
			Note("error: " + e.GetType().Name + ": " + e.Message);
			Console.Error.WriteLine(e);
		}

		/// <summary>Runs the action on the UI thread, waits for it and rethrows what it threw.</summary>
		public static void Invoke(Action action)
		{
			if (OnUiThread) { action(); return; }
			Exception error = null;
			using (var done = new ManualResetEventSlim())
			{
				Post(() => { try { action(); } catch (Exception e) { error = e; } finally { done.Set(); } });
				done.Wait();
			}
			if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
		}

		/// <summary>Waits until the UI queue has been quiet for QuietMs (at most 20 s).</summary>
		internal static void WaitQuiet()
		{
			var end = DateTime.UtcNow.AddSeconds(20);
			while (DateTime.UtcNow < end)
			{
				lock (gate)
					if (queue.Count == 0 && busy == 0 && (DateTime.UtcNow - last).TotalMilliseconds >= QuietMs) return;
				Thread.Sleep(20);
			}
		}

		internal static void Note(string note)
		{
			lock (notes) notes.Add(note);
		}

		#endregion

		#region Activities

		public static Activity Top { get { lock (Stack) return Stack.LastOrDefault(); } }

		public static Activity[] Activities { get { lock (Stack) return Stack.ToArray(); } }

		/// <summary>The open dialog that takes the taps, or null.</summary>
		public static Dialog TopDialog { get { return Dialogs.LastOrDefault(); } }

		internal static ActivityAttribute Attribute(Type t)
		{
			return t.GetCustomAttribute<ActivityAttribute>(false) ?? new ActivityAttribute();
		}

		internal static Type LaunchActivity()
		{
			return App.GetTypes().FirstOrDefault(t => Attribute(t).MainLauncher);
		}

		/// <summary>Starts the app's MainLauncher activity.</summary>
		public static void Launch()
		{
			Application.StartActivity(Application.PackageManager.GetLaunchIntentForPackage(PackageName));
		}

		internal static void StartActivity(Intent intent)
		{
			if (intent.Component == null)
			{
				// An intent without a component only leaves a note here; Android would resolve it
				// to a matching app or throw ActivityNotFoundException.
				Note("intent: " + intent.Action + " " + intent.Data);
				return;
			}
			Post(() => {
				Activity top = Top;
				if ((intent.Flags & ActivityFlags.ClearTop) != 0)
				{
					int at;
					lock (Stack) at = Stack.FindLastIndex(a => a.GetType() == intent.Component);
					foreach (var a in at < 0 ? new Activity[0] : Activities.Skip(at).Reverse())
					{
						lock (Stack) Stack.Remove(a);
						a.IsFinishing = true;
						a.PerformPause();
					}
					top = Top;
				}
				var act = (Activity)Activator.CreateInstance(intent.Component);
				act.Intent = intent;
				if (top != null) top.PerformPause();
				if (top != null && Attribute(top.GetType()).NoHistory) lock (Stack) { Stack.Remove(top); top.IsFinishing = true; }
				lock (Stack) Stack.Add(act);
				Note("start: " + act.GetType().Name);
				// Only create, resume and pause are driven here and the bundle is always null;
				// Android also calls start, stop and destroy and passes saved state back when an
				// activity is recreated.
				act.PerformCreate(null);
				if (Top == act) act.PerformResume();
			});
		}

		internal static void Finish(Activity act)
		{
			RunOnUi(() => {
				bool wasTop;
				lock (Stack)
				{
					int at = Stack.IndexOf(act);
					act.IsFinishing = true;
					if (at < 0) return;
					wasTop = at == Stack.Count - 1;
					Stack.RemoveAt(at);
				}
				if (wasTop)
				{
					act.PerformPause();
					if (Top != null) Top.PerformResume();
				}
			});
		}

		/// <summary>Counts resets; what an app of an earlier one posts is dropped, as if its process died.</summary>
		internal static int Generation;

		/// <summary>Forgets every activity, dialog and note, and turns the GPS off (for tests).</summary>
		public static void Reset()
		{
			Invoke(() => {
				Generation++;
				lock (Stack) { Stack.ForEach(a => a.IsFinishing = true); Stack.Clear(); }
				Dialogs.Clear();
				lock (notes) notes.Clear();
				LocationManager.Reset();
				NetworkOn = true;
			});
		}

		#endregion

		#region Location

		/// <summary>Gives a GPS fix; the provider appears if it was missing.</summary>
		internal static void Gps(double latitude, double longitude)
		{
			LocationManager.Fix(new Location("gps") { Latitude = latitude, Longitude = longitude });
		}

		/// <summary>Disables the GPS provider and tells the listeners.</summary>
		internal static void GpsOff()
		{
			LocationManager.Fix(null);
		}

		#endregion

		#region Screen and commands

		/// <summary>Waits for the UI queue to be quiet and prints the screen.</summary>
		public static string Screen()
		{
			WaitQuiet();
			string text = null;
			Invoke(() => text = Render());
			return text;
		}

		static string Render()
		{
			var lines = new List<string>();
			var top = Top;
			if (top == null) lines.Add("== (no activity) ==");
			else
			{
				lines.Add("== " + Attribute(top.GetType()).Label + " [" + top.GetType().Name + "] ==");
				var content = top;
				var tabs = top as TabActivity;
				if (tabs != null)
				{
					var widget = tabs.TabHost.TabWidget;
					var marks = new List<string>();
					for (int i = 0; i < widget.ChildCount; i++)
					{
						var indicator = (ViewGroup)widget.GetChildAt(i);
						var icon = (ImageView)indicator.FindViewById(Android.Resource.Id.Icon);
						marks.Add(i + ":" + ((TextView)indicator.GetChildAt(1)).Text + (i == tabs.TabHost.CurrentTab ? "*" : "")
							+ " <" + (icon.Drawable == null ? "" : icon.Drawable.Name) + ">" + (indicator.Enabled ? "" : " (disabled)"));
					}
					lines.Add("tabs: " + string.Join("  ", marks));
					content = tabs.TabHost.CurrentActivity;
				}
				if (content != null && content.ContentView != null) content.ContentView.Describe(lines, "");
			}
			foreach (var d in Dialogs) d.Describe(lines);
			lock (notes) { lines.AddRange(notes); notes.Clear(); }
			return string.Join("\n", lines) + "\n";
		}

		/// <summary>Runs one command of the text screen, then prints the screen.</summary>
		public static string Execute(string line)
		{
			var words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length > 0 && !words[0].StartsWith("#"))
			{
				try { Invoke(() => Command(words)); }
				catch (Exception e) { Report(e); }
			}
			return Screen();
		}

		static void Command(string[] w)
		{
			var dialog = Dialogs.LastOrDefault();
			View root = dialog != null ? dialog.Content : Content();
			switch (w[0])
			{
				case "tap":
				case "type":
					var view = root == null ? null : root.Find(v => v.Id != 0 && v.Shown && ShortName(v.Id) == w[1]);
					if (view == null) Note("no view " + w[1]);
					else if (!view.Enabled) Note(w[1] + " is disabled");
					else if (w[0] == "tap") view.PerformClick();
					else ((TextView)view).Text = w.Length > 2 ? w[2] : "";
					break;
				case "item":
					var list = root == null ? null : (ListView)root.Find(v => v is ListView && v.Shown);
					if (list == null) Note("no list");
					else list.PerformItemClick(int.Parse(w[1], CultureInfo.InvariantCulture));
					break;
				case "pick":
					if (dialog is AlertDialog) ((AlertDialog)dialog).Pick(int.Parse(w[1], CultureInfo.InvariantCulture));
					else Note("no dialog");
					break;
				case "positive":
				case "negative":
				case "neutral":
					var button = dialog is AlertDialog ? ((AlertDialog)dialog).GetButton(w[0] == "positive" ? -1 : w[0] == "negative" ? -2 : -3) : null;
					if (button == null) Note("no " + w[0] + " button");
					else button.PerformClick();
					break;
				case "tab":
					var tabs = Top as TabActivity;
					int n = int.Parse(w[1], CultureInfo.InvariantCulture);
					if (dialog != null) Note("a dialog is open");
					else if (tabs == null || n >= tabs.TabHost.TabWidget.ChildCount) Note("no tab " + n);
					else if (!tabs.TabHost.TabWidget.GetChildAt(n).Enabled) Note("tab " + n + " is disabled");
					else tabs.TabHost.CurrentTab = n;
					break;
				case "back":
					if (dialog != null) { if (dialog.Cancelable) dialog.Cancel(); }
					else if (Top != null) Top.OnBackPressed();
					break;
				case "gps":
					if (w.Length == 2 && w[1] == "off") GpsOff();
					else Gps(double.Parse(w[1], CultureInfo.InvariantCulture), double.Parse(w[2], CultureInfo.InvariantCulture));
					break;
				default:
					Note("unknown command " + w[0]);
					break;
			}
		}

		/// <summary>The visible content: the current tab's activity inside a TabActivity.</summary>
		static View Content()
		{
			var top = Top;
			var tabs = top as TabActivity;
			if (tabs != null) top = tabs.TabHost.CurrentActivity;
			return top == null ? null : top.ContentView;
		}

		internal static string ShortName(int id)
		{
			string n;
			if (!names.TryGetValue(id, out n)) return "0x" + id.ToString("x");
			return n.Substring(n.IndexOf('/') + 1);
		}

		#endregion
	}
}
