namespace Privovia
{
    /// <summary>
    /// Whenever a route is processed (using Container.Process), this class instance gets returned. The response contains information
    /// about which viewtype (registered in the ViewTypeTable) is rendered next and optional model parameters to be passed to the view.
    /// </summary>
    public class ViewControllerResponse
    {
        /// <summary>
        /// A null model becomes an empty Parameters, so Model is never null.
        /// </summary>
        public ViewControllerResponse(string view, Parameters model = null)
        {
            if (model == null)
                model = new Parameters();

            Model = model;
            View = view;
            ClearViewStackHint = false;
        }

        public Parameters Model { get; protected set; }

        public string View { get; protected set; }

        /// <summary>
        /// Defaults to false; the platform renderer decides what to do with it.
        /// </summary>
        public bool ClearViewStackHint { get; set; }
    }
}
