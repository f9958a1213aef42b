/*
 * Answers the order request with a response for the "order" view, carrying no parameters and
 * setting ClearViewStackHint.
 */
using Privovia;

namespace DorroLin.ViewControllers
{
	public class OrderViewController : ViewController
	{
		public OrderViewController ()
		{}

		public ViewControllerResponse Order(Parameters parameters)
		{
			ViewControllerResponse response = new ViewControllerResponse ("order", null);
			response.ClearViewStackHint = true;
			return response;
		}

	}
}
