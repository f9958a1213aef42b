/*
 * Abstract platform progress display: show it over a view, determinate or not, update its text or
 * numeric progress, then hide it.
 */
namespace Privovia.Tools
{
    public abstract class ProgressIndicator
    {
        public abstract void ShowIndicator(IView view, string title, string message, bool indeterminate = true);

        public abstract void UpdateIndicator(string message, string title = "");

        public abstract void UpdateIndicator(int progress);

        public abstract void HideIndicator();
    }
}
