using Privovia;

namespace DorroLin.ViewControllers
{
	public class ContactViewController : ViewController
	{
		public ContactViewController ()
		{}

		public ViewControllerResponse Contact(Parameters parameters)
		{
			ViewControllerResponse response = new ViewControllerResponse ("contact", null);
			// We don't want to go back to the request controller view
			response.ClearViewStackHint = true;
			return response;
		}

	}
}
