// Stand-in for Mono.Android: Android.Content (context, intents, files, shared preferences),
// Android.Content.PM, Android.Content.Res and Android.Runtime.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics.Drawables;

namespace Android.Content
{
	public abstract class Context
	{
		public const string ConnectivityService = "connectivity";
		public const string LocationService = "location";

		internal readonly int Generation = Device.Generation;

		public Resources Resources { get { return Resources.Instance; } }
		public AssetManager Assets { get { return AssetManager.Instance; } }
		public PackageManager PackageManager { get { return PackageManager.Instance; } }
		public string PackageName { get { return Device.PackageName; } }
		public Context ApplicationContext { get { return Device.Application; } }

		public virtual void StartActivity(Intent intent) { Device.StartActivity(intent); }

		public object GetSystemService(string name)
		{
			// Only the connectivity and location services exist here, and any other name gives
			// null, where Android returns the matching system service.
			if (name == ConnectivityService) return new Android.Net.ConnectivityManager();
			if (name == LocationService) return Android.Locations.LocationManager.Instance;
			return null;
		}

		static string Dir(string sub)
		{
			var dir = Path.Combine(Device.DataDir, sub);
			Directory.CreateDirectory(dir);
			return dir;
		}

		public Stream OpenFileOutput(string name, FileCreationMode mode)
		{
			// The name is joined as a path, so a name with separators reaches subfolders here;
			// Android rejects such a name with an exception.
			return new FileStream(Path.Combine(Dir("files"), name), mode == FileCreationMode.Append ? FileMode.Append : FileMode.Create);
		}

		public Stream OpenFileInput(string name)
		{
			return new FileStream(Path.Combine(Dir("files"), name), FileMode.Open, FileAccess.Read);
		}

		public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
		{
			return new SharedPreferences(Path.Combine(Dir("shared_prefs"), name + ".json"));
		}
	}

	public enum FileCreationMode { Private = 0, Append = 32768 }

	[Flags]
	public enum ActivityFlags { ClearTop = 0x4000000, NewTask = 0x10000000 }

	public class Intent
	{
		public const string ActionView = "android.intent.action.VIEW";

		readonly Dictionary<string, string> extras = new Dictionary<string, string>();

		public Intent(Context packageContext, Type type) { Component = type; }

		public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }

		public Type Component { get; private set; }
		public string Action { get; private set; }
		public Android.Net.Uri Data { get; private set; }
		public ActivityFlags Flags { get; private set; }

		public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }

		public Intent PutExtra(string name, string value) { extras[name] = value; return this; }

		public string GetStringExtra(string name)
		{
			string v;
			return extras.TryGetValue(name, out v) ? v : null;
		}
	}

	public interface IDialogInterface
	{
		void Dismiss();
		void Cancel();
	}

	public interface IDialogInterfaceOnShowListener
	{
		void OnShow(IDialogInterface dialog);
	}

	public class DialogClickEventArgs : EventArgs
	{
		public DialogClickEventArgs(int which) { Which = which; }
		public int Which { get; private set; }
	}

	public interface ISharedPreferences
	{
		string GetString(string key, string defValue);
		ISharedPreferencesEditor Edit();
	}

	public interface ISharedPreferencesEditor
	{
		ISharedPreferencesEditor PutString(string key, string value);
		bool Commit();
	}

	/// <summary>Kept as a JSON file in the app's folder, so every instance reads what others wrote.</summary>
	class SharedPreferences : ISharedPreferences, ISharedPreferencesEditor
	{
		readonly string path;
		readonly Dictionary<string, string> pending = new Dictionary<string, string>();

		public SharedPreferences(string path) { this.path = path; }

		Dictionary<string, string> Read()
		{
			return File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
		}

		public string GetString(string key, string defValue)
		{
			string v;
			return Read().TryGetValue(key, out v) ? v : defValue;
		}

		public ISharedPreferencesEditor Edit() { return new SharedPreferences(path); }

		public ISharedPreferencesEditor PutString(string key, string value) { pending[key] = value; return this; }

		/// <summary>
		/// A failed write throws here rather than returning false as Android's Commit does, so
		/// every Commit that returns gives true.
		/// </summary>
		public bool Commit()
		{
			lock (typeof(SharedPreferences))
			{
				var all = Read();
				foreach (var p in pending) all[p.Key] = p.Value;
				File.WriteAllText(path, JsonSerializer.Serialize(all));
			}
			return true;
		}
	}
}

namespace Android.Content.PM
{
	public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }

	public class PackageManager
	{
		internal static readonly PackageManager Instance = new PackageManager();

		/// <summary>The intent of the installed app's MainLauncher activity.</summary>
		public Intent GetLaunchIntentForPackage(string packageName)
		{
			var type = packageName == Device.PackageName ? Device.LaunchActivity() : null;
			return type == null ? null : new Intent(Device.Application, type);
		}
	}
}

namespace Android.Content.Res
{
	public class Resources
	{
		internal static readonly Resources Instance = new Resources();

		public class NotFoundException : Exception
		{
			public NotFoundException(string message) : base(message) { }
		}

		public Android.Util.DisplayMetrics DisplayMetrics { get { return Device.DisplayMetrics; } }

		public string GetString(int id)
		{
			string s;
			if (!Device.Strings.TryGetValue(Device.Name(id, "String"), out s)) throw new NotFoundException("String resource ID #0x" + id.ToString("x"));
			return s;
		}

		public string[] GetStringArray(int id)
		{
			string[] a;
			if (!Device.Arrays.TryGetValue(Device.Name(id, "Array"), out a)) throw new NotFoundException("Array resource ID #0x" + id.ToString("x"));
			return a;
		}

		/// <summary>The "one" form for a quantity of 1, else "other" (the German and English rules).</summary>
		public string GetQuantityString(int id, int quantity)
		{
			var name = Device.NameOf(id);
			Dictionary<string, string> forms;
			string s;
			if (!Device.Plurals.TryGetValue(name.Substring(name.IndexOf('/') + 1), out forms)
				|| !(forms.TryGetValue(quantity == 1 ? "one" : "other", out s) || forms.TryGetValue("other", out s)))
				throw new NotFoundException("Plurals resource ID #0x" + id.ToString("x"));
			return s;
		}

		public Drawable GetDrawable(int id)
		{
			var name = Device.Name(id, "Drawable");
			// Only a PNG file under Resources/drawable counts, and a missing one throws
			// FileNotFoundException, where Android throws Resources.NotFoundException and also
			// accepts other drawable formats.
			Device.ResourceFile(Path.Combine("Resources", "drawable", name + ".png"));
			return new Drawable(name);
		}
	}

	public class AssetManager
	{
		internal static readonly AssetManager Instance = new AssetManager();

		public Stream Open(string fileName)
		{
			return File.OpenRead(Device.ResourceFile(Path.Combine("Assets", fileName)));
		}
	}
}

namespace Android.Runtime
{
	public static class ResourceIdManager
	{
		/// <summary>
		/// Empty here; in Xamarin.Android this call updates the app's resource id fields.
		/// </summary>
		public static void UpdateIdValues() { }
	}
}
