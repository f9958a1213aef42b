/*
 * Mutable pair of a string label and a typed value, both settable after construction.
 */
using System.Collections.Generic;

namespace Privovia.Helpers
{
    public class KeyValuePair<TValue>
    {
        public KeyValuePair(string l, TValue v)
        {
            Label = l;
            Value = v;
        }

        public string Label { get; set; }

        public TValue Value { get; set; }
    }
}
