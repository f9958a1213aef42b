using Privovia;

namespace DorroLin.ViewControllers
{
	public class HomeViewController : ViewController
	{
		public HomeViewController ()
		{}

		public ViewControllerResponse Home(Parameters parameters)
		{
			ViewControllerResponse response = new ViewControllerResponse ("home", parameters);
			// We don't want to go back to the request controller view
			response.ClearViewStackHint = true;
			return response;
		}

	}
}
