/*
 * Abstract base for a platform design: it holds a name-to-image-path map and an enum of styling
 * element kinds, and requires subclasses to apply a layout to an arbitrary object.
 */
using System.Collections.Generic;

namespace Privovia
{
    public abstract class Design
    {
        public Dictionary<string, string> ImagePath;

        public enum DesignElements
        {
            Clear,
            Default,
            Critical,
            Save,
            Back,
            ImageBtn,
            QRView,
            DailyTouch,
            DefaultInverted
        }

        public Design()
        {
            ImagePath = new Dictionary<string, string>();
        }

        protected abstract void SetLayout(object obj);
    }
}
