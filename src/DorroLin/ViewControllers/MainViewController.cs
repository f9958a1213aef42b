/*
 * Answers the main request with a response for the "main" view, carrying no parameters and setting
 * ClearViewStackHint.
 */
using Privovia;

namespace DorroLin.ViewControllers
{
	public class MainViewController : ViewController
	{
		public MainViewController ()
		{}

		public ViewControllerResponse Main(Parameters parameters)
		{
			ViewControllerResponse response = new ViewControllerResponse ("main", null);
			response.ClearViewStackHint = true;
			return response;
		}

	}
}
