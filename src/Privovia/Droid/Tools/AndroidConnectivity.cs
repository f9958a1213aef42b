/*
 * Reports connectivity whenever Android's connectivity manager returns any active network info,
 * whatever that network's state.
 */
using Android.Net;
using Android.Content;

namespace Privovia.Droid.Tools
{
	public class AndroidConnectivity : Privovia.Tools.Connectivity
	{

		private Context Ctx;

		public AndroidConnectivity(Context ctx){
			this.Ctx = ctx;
		}

		public override bool HasConnectivity ()
		{
			var connectivityManager = (Android.Net.ConnectivityManager)Ctx.GetSystemService(Android.Content.Context.ConnectivityService);
			return connectivityManager.ActiveNetworkInfo != null;
		}
	}
}
