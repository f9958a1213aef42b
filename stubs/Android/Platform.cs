// Stand-in for Mono.Android: Android.OS, Android.Locations, Android.Net, Android.Util,
// Android.Text, Android.Text.Format, the platform's Android.Resource ids, Java.Lang and Java.Util.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;

namespace Android
{
	public partial class Resource
	{
		public class Id
		{
			public const int Icon = 16908294;
			public const int List = 16908298;
			public const int Text1 = 16908308;
		}

		public class Layout
		{
			public const int SimpleSpinnerDropDownItem = 17367049;
			public const int SimpleListItemSingleChoice = 17367055;
		}
	}
}

namespace Android.OS
{
	public class Bundle
	{
	}

	public class Build
	{
		public static string Model = "Stand-in Phone";
		public static string Product = "standin";

		public class VERSION
		{
			public static string Sdk = "19";
		}
	}
}

namespace Android.Locations
{
	public enum Power { NoRequirement = 0, Low = 1, Medium = 2, High = 3 }

	public enum Accuracy { NoRequirement = 0, Fine = 1, Coarse = 2 }

	public enum Availability { OutOfService = 0, TemporarilyUnavailable = 1, Available = 2 }

	public class Criteria
	{
		public Power PowerRequirement { get; set; }
		public Accuracy Accuracy { get; set; }
	}

	public class Location
	{
		public Location(string provider) { Provider = provider; }
		public string Provider { get; private set; }
		public double Latitude { get; set; }
		public double Longitude { get; set; }
	}

	public interface ILocationListener
	{
		void OnLocationChanged(Location location);
		void OnProviderDisabled(string provider);
		void OnProviderEnabled(string provider);
		void OnStatusChanged(string provider, Availability status, Bundle extras);
	}

	/// <summary>
	/// The device's GPS: present only after a fix was given. Callbacks arrive on the UI thread.
	/// </summary>
	public class LocationManager
	{
		internal static readonly LocationManager Instance = new LocationManager();
		static readonly List<ILocationListener> listeners = new List<ILocationListener>();
		static Location fix;

		internal static void Reset()
		{
			lock (listeners) { listeners.Clear(); fix = null; }
		}

		/// <summary>A new fix, or null when the provider is switched off.</summary>
		internal static void Fix(Location location)
		{
			ILocationListener[] all;
			bool was;
			lock (listeners) { was = fix != null; fix = location; all = listeners.ToArray(); }
			Device.Post(() => {
				foreach (var l in all)
				{
					if (location == null) { if (was) l.OnProviderDisabled("gps"); }
					else if (!was) l.OnProviderEnabled("gps");
					else l.OnLocationChanged(location);
				}
			});
		}

		public string GetBestProvider(Criteria criteria, bool enabledOnly)
		{
			// Criteria and enabledOnly are ignored in this stub, which answers "gps" only while a
			// fix is held and null otherwise; Android chooses among its providers by the criteria.
			lock (listeners) return fix != null ? "gps" : null;
		}

		/// <summary>Needs a looper on the calling thread; here only the UI thread has one.</summary>
		public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener)
		{
			if (!Device.OnUiThread) throw new Java.Lang.RuntimeException("Can't create handler inside thread that has not called Looper.prepare()");
			Location now;
			// Provider, minTime and minDistance are ignored here, unlike Android, which uses them
			// to pick the source and to throttle updates.
			var context = listener as Context;
			if (context != null && context.Generation != Device.Generation) return;
			lock (listeners)
			{
				if (!listeners.Contains(listener)) listeners.Add(listener);
				now = fix;
			}
			if (now != null) Device.Post(() => listener.OnLocationChanged(now));
		}

		public void RemoveUpdates(ILocationListener listener)
		{
			lock (listeners) listeners.Remove(listener);
		}
	}
}

namespace Android.Net
{
	public class Uri
	{
		readonly string text;

		Uri(string text) { this.text = text; }

		public static Uri Parse(string uriString) { return new Uri(uriString); }

		public override string ToString() { return text; }
	}

	public class NetworkInfo
	{
	}

	public class ConnectivityManager
	{
		public NetworkInfo ActiveNetworkInfo { get { return Device.NetworkOn ? new NetworkInfo() : null; } }
	}
}

namespace Android.Util
{
	public class DisplayMetrics
	{
		public int WidthPixels;
		public int HeightPixels;
		public float Xdpi;
		public float Ydpi;
	}
}

namespace Android.Text
{
	[Flags]
	public enum InputTypes { Null = 0, ClassText = 1, ClassNumber = 2, ClassPhone = 3 }
}

namespace Android.Text.Format
{
	public static class DateFormat
	{
		/// <summary>
		/// Always true in this stub, whatever the context; Android answers from the user's
		/// 12/24-hour setting.
		/// </summary>
		public static bool Is24HourFormat(Context context) { return true; }
	}
}

namespace Java.Lang
{
	public class Object
	{
		/// <summary>
		/// The int is dropped and a bare Object returned in this stub, whereas Mono.Android wraps
		/// the value in a Java.Lang.Integer.
		/// </summary>
		public static implicit operator Object(int value) { return new Object(); }
	}

	public class RuntimeException : Exception
	{
		public RuntimeException(string message) : base(message) { }
	}
}

namespace Java.Util
{
	public class UUID
	{
		readonly Guid guid;

		UUID(Guid guid) { this.guid = guid; }

		public static UUID RandomUUID() { return new UUID(Guid.NewGuid()); }

		public override string ToString() { return guid.ToString(); }
	}
}
