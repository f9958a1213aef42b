/*
 * Localized text lookup. GetTxt and GetPluralTxt resolve an id, with a count for plurals, through
 * the abstract ResolveId overloads, then fill placeholders with String.Format.
 */
using System;

namespace Privovia.Tools
{
    public abstract class Local
    {
        protected Local()
        {
        }

        public virtual string GetTxt(string id, params object[] args)
        {
            return ReplaceArguments(ResolveId(id), args);
        }

        public virtual string GetPluralTxt(string id, int count, params object[] args)
        {
            return ReplaceArguments(ResolveId(id, count), args);
        }

        /// <summary>
        /// String.Format throws FormatException when the resolved text uses more placeholders than
        /// there are arguments, for example '{1}' with one argument.
        /// </summary>
        protected string ReplaceArguments(string str, object[] args)
        {
            return String.Format(str, args);
        }

        protected abstract string ResolveId(string id);

        protected abstract string ResolveId(string id, int count);

        public abstract string GetDeviceLocale();
    }
}
