/*
 * Maps view ids to concrete view types that must implement IView, plus an optional preferred
 * container per id. The subclass's Initialize fills the table during construction for a phone or
 * tablet specification. Adding an id again replaces its type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Privovia
{
    /// <summary>
    /// Registers the abstract view types in your app with the corresponding platform-specific class instances.
    /// </summary>
    public abstract class ViewTypeTable
    {
        private Dictionary<string, Type> Table;
        private Dictionary<string, object> PreferdContainerTable;

        public enum DEVICE_SPECIFICATION { PHONE, TABLET };

        /// <summary>
        /// Initialize runs from this base constructor, before any subclass constructor body, so
        /// fields set in a subclass constructor are not yet assigned when it runs.
        /// </summary>
        public ViewTypeTable(DEVICE_SPECIFICATION ds)
        {
            Table = new Dictionary<string, Type>();
            PreferdContainerTable = new Dictionary<string, object>();
            Initialize(ds);
        }

        protected abstract void Initialize(DEVICE_SPECIFICATION ds);

        /// <summary>
        /// A null preferesContainer leaves any earlier preference for the id in place; it does not
        /// clear it.
        /// </summary>
        public void AddViewType(string id, Type viewtype, object preferesContainer = null)
        {
            if (!viewtype.GetInterfaces().Contains(typeof(IView)))
                throw new ArgumentException("The provided view type does not implement the IView interface.");

            if (Table.ContainsKey(id))
                Table.Remove(id);

            Table.Add(id, viewtype);

            if (preferesContainer != null)
            {
                if (PreferdContainerTable.ContainsKey(id))
                    PreferdContainerTable.Remove(id);
                
                PreferdContainerTable.Add(id, preferesContainer);
            }
        }

        public Type GetViewType(string id)
        {
            return Table.ContainsKey(id) ? Table[id] : null;
        }

        public bool Contains(string id)
        {
            return Table.ContainsKey(id);
        }

        /// <summary>
        /// Preferences are stored as object. GetPreferedContainer returns null when the stored
        /// value is not a string. GetPreferedContainerId casts directly and throws
        /// InvalidCastException when the value is not a boxed int.
        /// </summary>
        public string GetPreferedContainer(string id)
        {
            return PreferdContainerTable.ContainsKey(id) ? (PreferdContainerTable[id] as string) : null;
        }

        public int? GetPreferedContainerId(string id)
        {
            return PreferdContainerTable.ContainsKey(id) ? (int?) PreferdContainerTable[id] : null;
        }

        public bool ContainsPreferedContainer(string id)
        {
            return PreferdContainerTable.ContainsKey(id);
        }

    }
}
