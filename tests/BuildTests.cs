/*
 * Checks that the Android container answers the empty route with the main view and a hint to clear
 * the view stack.
 */
using Android;
using Xunit;

namespace Tests
{
	public class BuildTests
	{
		[Fact]
		public void RedirectOfTheEmptyRouteGivesTheMainResponse()
		{
			App.Install();
			var container = new DorroLin.Droid.AndroidContainer(Device.Application);

			var response = container.Redirect("");

			Assert.Equal("main", response.View);
			Assert.True(response.ClearViewStackHint);
		}
	}
}
