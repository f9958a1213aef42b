using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Linq;

namespace Privovia
{
    public abstract class RoutingTable
    {
        private Dictionary<string, ViewController> ControllerTable;

        /// <summary>
        /// Initialize is called from the base constructor, so it runs before any field initializers
        /// or constructor body of the subclass.
        /// </summary>
        public RoutingTable()
        {
            ControllerTable = new Dictionary<string, ViewController>();
            Initialize();
        }

        public string DefaultRoute { get; set; }

        protected abstract void Initialize();

        /// <summary>
        /// Registers a given view controller type to a 2-part route type. Example: business/detail.
        /// Both route sub-parts are case-insensitive.
        /// </summary>
        /// <param name="id">The part of the route before the / (so business/detail results in id = business)</param>
        /// <param name="controller"></param>
        public void AddController(string id, ViewController controller)
        {
            // Ids are stored lowercased; Contains lowercases its argument too.
            id = id.ToLower();

            if (ControllerTable.ContainsKey(id))
                ControllerTable.Remove(id);

            ControllerTable.Add(id, controller);
        }

        public ViewController GetControllerByRoute(string route)
        {
            if (route == null)
                return null;
            
            // Only the word characters before the first slash select the controller;
            // "business/detail" gives "business". A route without a slash throws.
            Regex regex = new Regex("^(\\w+)/");
            Match match = regex.Match(route);

            if (!match.Success)
                throw new ArgumentException("The route '" + route + "' does not follow the pattern 'controllername/methodname'. Please rename the route.");

            var controllerId = match.Groups[1].Value.ToLower();

            // Throws instead of returning null, so the null check in Container is reached only for
            // a null route.
            if (!ControllerTable.ContainsKey(controllerId))
                throw new ArgumentException("There is no ViewController registered for controller '" + controllerId + "' (from route '" + route + "')");

            return ControllerTable[controllerId];
        }

        public bool Contains(string id)
        {
            return ControllerTable.ContainsKey(id.ToLower());
        }
    }
}
