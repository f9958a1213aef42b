/*
 * Abstract platform hook that shows a short-lived text message over a view, optionally for longer.
 */
namespace Privovia.Tools
{
    public abstract class FlashMessage
    {
        public abstract void ShowFlashMessage(IView view, string msg, bool showLong = false);
    }
}
