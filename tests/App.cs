using System.IO;
using Android;
using Privovia;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Installs DorroLin on a fresh stand-in device and forgets the container singleton, so each
	/// test starts as the phone does.
	/// </summary>
	class App : Container
	{
		public static void Install(System.Type resource = null, string dir = null)
		{
			SingletonContainer = null;
			Device.Reset();
			Device.QuietMs = 1100;
			Device.Install((resource ?? typeof(DorroLin.Resource)).Assembly, resource ?? typeof(DorroLin.Resource), dir);
			Device.DataDir = Path.Combine(Path.GetTempPath(), "android-tests", Path.GetRandomFileName());
		}

		protected override void Initialize() { }
		protected override void RenderView(System.Type viewtype, ViewControllerResponse response) { }
		protected override void CloseView(IView view) { }
	}
}
