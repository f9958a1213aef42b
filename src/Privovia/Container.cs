/*
 * Abstract base that turns a route string into a rendered view. Process passes the route to
 * ProcessInViewController, which looks up the controller in the routing table, runs it with the
 * shared dependency container and parameters, and resolves the returned view name through the view
 * type table. The resolved type and response then go to the subclass's RenderView. Subclasses must
 * call PostConstructor once construction is done. It runs Initialize, registers the single static
 * instance and checks that Initialize filled both tables and Dep. Redirect runs a controller
 * without rendering, and CurrentView is read by CloseCurrentView and GetCurrentView.
 */
using System;

namespace Privovia
{
    /// <summary>
    /// The core class all your apps are built on top of. Contains tables to associate a viewtype with a view controller etc.
    /// Also contains a dependency container. this container provides all plattform-specific dependencies through interface objects.
    /// These are being created in the initialization process.
    /// There can (and should) be only one instance of this container per application. Instantiating more than one instance is not
    /// supported.
    /// </summary>
    public abstract class Container
    {
        protected ViewTypeTable viewTypeTable;
        protected RoutingTable routingTable;

        public DependencyContainer Dep { get; protected set; }

        protected IView CurrentView = null;
        protected static Container SingletonContainer = null;

        protected abstract void Initialize();

        protected Container()
        {

        }

        /// <summary>
        /// Initialize runs before the singleton check, so a second container's Initialize still
        /// executes before the exception is thrown. The instance is registered before the tables
        /// and Dep are checked.
        /// </summary>
        protected void PostConstructor()
        {
            Initialize();

            if (SingletonContainer != null)
                throw new InvalidOperationException("A container instance is constructed while there is already a container. Please destroy the previous container first.");
            else
                SingletonContainer = this;

            if (viewTypeTable == null)
                throw new InvalidOperationException("The Container.Initialize method has to initialize the ViewTypeTable member.");

            if (routingTable == null)
                throw new InvalidOperationException("The Container.Initialize method has to initialize the RoutingTable member.");

            if (Dep == null)
                throw new InvalidOperationException("The Container.Initialize method has to initialize the Dic member.");
        }

        /// <summary>
        /// Returns null until a container's PostConstructor has reached its singleton step.
        /// </summary>
        public static Container GetSingleton()
        {
            return SingletonContainer;
        }

        /// <summary>
        /// A null controller response means nothing is rendered. viewtype is only used when the
        /// response is non-null.
        /// </summary>
        public virtual void Process(string route = "", Parameters parameters = null)
        {
            Type viewtype;
            ViewControllerResponse response = ProcessInViewController(route, parameters, out viewtype);

            if (response != null)
                RenderView(viewtype, response);
        }

        /// <summary>
        /// An empty route, which is the default argument, falls back to routingTable.DefaultRoute.
        /// A null route is not replaced: GetControllerByRoute returns null for it, and this method
        /// then throws ArgumentException.
        /// </summary>
        protected virtual ViewControllerResponse ProcessInViewController(string route, Parameters parameters, out Type vt)
        {
            vt = null;

            if (parameters == null)
                parameters = new Parameters();

            if (route == String.Empty)
                route = routingTable.DefaultRoute;

            vt = null;

            var controller = routingTable.GetControllerByRoute(route);

            if (controller == null)
                throw new ArgumentException("The route '" + route + "' is not registered.");

            ViewControllerResponse res = controller.Process(this, Dep, parameters, route);

            if (res == null)
                return null;

            vt = viewTypeTable.GetViewType(res.View);

            if (vt == null)
                throw new ArgumentException("The View Controller '" + route + "' returned viewtype '" + res.View + "', which is not registered.");

            // The interface is looked up by its full name. This repeats at lookup time the IView
            // rule that AddViewType enforces at registration.
            if (vt.GetInterface(typeof(IView).FullName) == null)
                throw new ArgumentException("The View Controller '" + route + "' returned viewtype '" + res.View + "', which does not implement the IView interface.");

            return res;
        }

        protected abstract void RenderView(Type viewtype, ViewControllerResponse response);

        /// <summary>
        /// Resolves the route the same way as ProcessInViewController but returns the controller's
        /// response directly. It does not look up or render the view, so one controller can
        /// delegate to another route's result.
        /// </summary>
        public ViewControllerResponse Redirect(string route = "", Parameters parameters= null)
        {
            if (parameters == null)
                parameters = new Parameters();

            if (route == String.Empty)
                route = routingTable.DefaultRoute;

            var controller = routingTable.GetControllerByRoute(route);

            if (controller == null)
                throw new ArgumentException("The route '" + route + "' is not registered.");

            return controller.Process(this, Dep, parameters, route);
        }

        public virtual void CloseCurrentView()
        {
            CloseView(CurrentView);
        }

        protected abstract void CloseView(IView view);

        public IView GetCurrentView()
        {
            return CurrentView;
        }

    }
}
