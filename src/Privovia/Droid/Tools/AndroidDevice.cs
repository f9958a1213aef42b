/*
 * Supplies device facts: a per-install id kept in a private INSTALLATION file that gets a random
 * UUID on first request, a model description from build info, and a tablet guess from the screen
 * diagonal in inches.
 */
using System;

using Java.Util;

using Android.Content;
using Android.Util;
using System.IO;
using Android.OS;

namespace Privovia.Droid.Tools
{
	public class AndroidDevice : Privovia.Tools.Device
	{		
		private Context Ctx;

		public AndroidDevice(Context c){
			this.Ctx = c;
		}

		public override string GetDeviceID(){
			var deviceID = ReadDeviceId();
			if (deviceID == null){
				CreateDeviceId();
				// Read back after creating, so the id matches the file, trailing line break
				// included.
				deviceID = ReadDeviceId();
			}
			return deviceID;
		}

		protected void CreateDeviceId(){
			if (Ctx == null){
				throw new NullReferenceException("The member 'Context' is null.");
			}
			var stream = Ctx.OpenFileOutput("INSTALLATION", FileCreationMode.Private);
			if (stream == null){
				throw new Exception("Could net get stream for INSTALLATION file.");
			}
			var sw = new StreamWriter(stream);
			if (sw == null){
				throw new Exception("Could net create streamwriter for INSTALLATION file.");
			}
			sw.WriteLine(UUID.RandomUUID().ToString());
			sw.Close();
		}

		protected string ReadDeviceId(){
			try {
				var stream = Ctx.OpenFileInput("INSTALLATION");
				var sr = new StreamReader(stream);
				var content = sr.ReadToEnd();
				sr.Close();
				return content;
			} catch(Exception){}
			// Any failure, such as the file not existing yet, counts as no id.
			return null;
		}

		public override string GetDeviceDescription(bool shorter = false){
			if (shorter == true){
				return Android.OS.Build.Model;
			} else {
				return Android.OS.Build.Model + " (" + Build.Product + " @ SDK " + Build.VERSION.Sdk + ")";
			}
		}

		public override bool IsTablet(){
			DisplayMetrics display = Ctx.Resources.DisplayMetrics;
 
			// For example, 1080 by 1920 px at 480 dpi is 2.25 by 4 inches, a diagonal of about 4.6
			// inches, under the 7 inch cutoff.
			var x = Math.Pow(display.WidthPixels/display.Xdpi, 2);
			var y = Math.Pow(display.HeightPixels/display.Ydpi, 2);
			var screenInches = Math.Sqrt(x+y);

			return screenInches >= 7.0;
			// http://stackoverflow.com/questions/5014786/determine-if-android-app-is-running-on-smartphone-or-tablet
		}
	}
}
