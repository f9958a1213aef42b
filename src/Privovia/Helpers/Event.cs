/*
 * EventArgs subclasses that each carry one value. The value is read-only in EventArgs<T> and
 * settable in MutableEventArgs<T>, so handlers can pass a value back to the raiser. The CreateArgs
 * extensions build the matching args from an event handler's type; the handler itself is not used.
 */
using System;

namespace Privovia.Helpers
{
    public class EventArgs<T> : EventArgs
    {
        public EventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; private set; }
    }

    public class MutableEventArgs<T> : EventArgs
    {
        public MutableEventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; set; }
    }

    public static class EventHandlerEventArgsGenericExtensions
    {
        public static EventArgs<T> CreateArgs<T>(this EventHandler<EventArgs<T>> a, T argument)
        {
            return new EventArgs<T>(argument);
        }

        public static MutableEventArgs<T> CreateArgs<T>(this EventHandler<MutableEventArgs<T>> a, T argument)
        {
            return new MutableEventArgs<T>(argument);
        }

    }

}
