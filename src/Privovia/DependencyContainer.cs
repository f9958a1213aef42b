/*
 * String-keyed registry of dependency objects with typed retrieval and one shared Logging
 * instance. Set overwrites any earlier entry under the same id. Get throws ArgumentException when
 * the id is absent or the stored object is not a T.
 */
using Privovia.Tools;
using System;
using System.Collections.Generic;

namespace Privovia
{
    /// <summary>
    /// This container is a holder for all the plattform-specific, but interface-provided dependencies your app uses.
    /// </summary>
    public class DependencyContainer
    {
        private Dictionary<string, object> Table;
        private Tools.Logging Logger;

        public DependencyContainer()
        {
            Table = new Dictionary<string, object>();
            Logger = new Logging();
        }

        public void Set(string id, object dep)
        {
            Table[id] = dep;
        }

        /// <summary>
        /// A stored null fails the 'is T' test, so Get throws for it even when T is a reference
        /// type. The type shown in the message is then 'null'.
        /// </summary>
        public T Get<T>(string id)
        {
            if (!Table.ContainsKey(id))
                throw new ArgumentException("There is no dependency object registered for '" + id + "'");

            var type = Table[id] == null ? "null" : Table[id].GetType().FullName;

            if (!(Table[id] is T))
                throw new ArgumentException("The dependency object for '" + id + "' of type '" + type + "' cannot be cast as '" + typeof(T).FullName + "'");

            return (T)Table[id];
        }

        public Tools.Logging GetLogger()
        {
            return Logger;
        }

        public void Log(string str)
        {
            Logger.Log(str);
        }
    }
}
