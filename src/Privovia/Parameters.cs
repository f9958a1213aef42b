/*
 * Bag of three string-keyed maps: plain values, parameterless callbacks (Action or Func<T>), and
 * one- or two-argument event handlers. Put overwrites values, and the typed Get returns default(T)
 * when the key is missing or the stored value is not a T. PutAction and PutEvent use
 * Dictionary.Add, so registering the same key twice throws ArgumentException.
 */
using System;
using System.Collections.Generic;

namespace Privovia
{
    /// <summary>
    /// This class is used for two purposes: 1. It is used as a way to give controller actions parameters to do their job.
    /// Additionally, it is used as data model in view controller responses.
    /// </summary>
    public class Parameters
    {
        private Dictionary<string, object> store;
        private Dictionary<string, Delegate> actions;
        private Dictionary<string, Delegate> events;

        public Parameters()
        {
            store = new Dictionary<string, object>();
            actions = new Dictionary<string, Delegate>();
            events = new Dictionary<string, Delegate>();
        }

        public void Put(string key, object value)
        {
            store[key] = value;
        }

        public T Get<T>(string key)
        {
            if (store.ContainsKey(key) && store[key] is T)
                return (T)store[key];
            else
                return default(T);
        }

        public void PutAction<T>(string key, Func<T> action)
        {
            actions.Add(key, action);
        }

        public void PutAction(string key, Action action)
        {
            actions.Add(key, action);
        }

        /// <summary>
        /// Unlike GetAction&lt;T&gt;, this indexes directly. A missing key throws
        /// KeyNotFoundException, and a Func stored under the key throws InvalidCastException.
        /// </summary>
        public Action GetAction(string key)
        {
            return (Action)actions[key];
        }

        public Func<T> GetAction<T>(string key)
        {
            if (actions.ContainsKey(key) && actions[key] is Func<T>)
                return (Func<T>)actions[key];
            else
                return null;
        }

        public void PutEvent<T>(string key, Action<T> handler)
        {
            events.Add(key, handler);
        }

        public void PutEvent<T1, T2>(string key, Action<T1, T2> handler)
        {
            events.Add(key, handler);
        }

        /// <summary>
        /// Does nothing when the key is missing, holds null, or holds a delegate of another
        /// signature. The stored delegate must be an Action&lt;T&gt; for this T: a handler stored
        /// as Action&lt;int&gt; is not called by CallEvent&lt;object&gt;, because variance does not
        /// apply to value types.
        /// </summary>
        public void CallEvent<T>(string key, T parameter = default(T))
        {
            if (!events.ContainsKey(key) || events[key] == null || !(events[key] is Action<T>) )
                return;

            ((Action<T>)events[key])(parameter);
        }

        public void CallEvent<T1, T2>(string key, T1 p1 = default(T1), T2 p2 = default(T2))
        {
            if (!events.ContainsKey(key) || events[key] == null || !(events[key] is Action<T1, T2>))
                return;

            ((Action<T1, T2>)events[key])(p1, p2);
        }

    }
}
