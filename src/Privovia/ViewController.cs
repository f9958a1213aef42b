using System;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Linq;

namespace Privovia
{
    /// <summary>
    /// When navigating to a new route in the app, this base class gives the corresponding controller a way to access
    /// the misc stuff that is in the container (dependency container etc.).
    /// </summary>
    public abstract class ViewController
    {
        protected DependencyContainer Dep;
        protected Container Container;           // It is not like we have a nice alternative way to render other views!

        public ViewController()
        {
        }

        /// <summary>
        /// Resolves the method to call from the route and invokes it reflectively with the
        /// parameters as its only argument.
        /// </summary>
        public ViewControllerResponse Process(Container container, DependencyContainer dep, Parameters parameters, string originalRoute)
        {
            // The route descibes two things:
            // - the controller of the router table which manages the route (ViewController-Class)
            // - the controller's method to be called (method in ViewController-Class)

            // Routes are case-insensitive, but (c#) methods are not. This part strips the controller name part (e.g. foo/bar -> bar), sets
            // everything to lower, removes non-alphanumerical and finally calls the method with the same name.

            // Some methods may need acess to the container. I am aware that this is ugly, but there is no better way. Maybe the Process signature
            // below can be rewritten somehow to free the child classes from the Container field. I doubt that is possible, as the Container itself
            // contains the route logic including the method that calls Process. A broken ball on a broken chain.
            Dep = dep;
            this.Container = container;

            // GetType gives the concrete subclass, so the subclass's public methods are searched.
            Type t = this.GetType();

            // With "FooViewController", the route "foo/Show-List" becomes "show-list" after the
            // prefix is removed and "showlist" after the next filter, which then matches a method
            // named ShowList.
            var routeMethod = originalRoute.ToLower();

            Regex regex = new Regex("^(\\w+)ViewController$");
            Match match = regex.Match(t.Name);

            if (match.Success)
            {
                var p = match.Groups[1].Value.ToLower() + "/";
                // Replace removes every occurrence of the prefix, not just the leading one.
                routeMethod = routeMethod.Replace(p, String.Empty);
            }

            Regex regex2 = new Regex("[^a-zA-Z0-9]");
            routeMethod = regex2.Replace(routeMethod, String.Empty);

            // The first public method whose lowercased name matches wins, including inherited
            // ones. It must take one Parameters argument and return a ViewControllerResponse.
            foreach (var m in t.GetMethods())
            {
                if (m.Name.ToLower() == routeMethod)
                {
                    try
                    {
                        System.Console.WriteLine("invoking method: " + m.Name);
                        return (ViewControllerResponse)m.Invoke(this, new object[] { parameters });
                    }
                    catch (TargetInvocationException ex)
                    {
                        // Unwraps the reflection wrapper so callers see the controller's own
                        // exception. Rethrowing this way loses the original stack trace.
                        throw ex.GetBaseException();
                    }
                }
            }

            throw new ArgumentException("Could not find method named '" + routeMethod + "' for route '" + originalRoute + "' in ViewController '" + t.FullName + "'");
        }

    }
}
