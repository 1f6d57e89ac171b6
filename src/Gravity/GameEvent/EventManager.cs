using System;
using System.Collections.Generic;

namespace Gravity.GameEvent
{
    /// <summary>
    /// Delivers game events by their type to the listeners registered for that type.
    /// </summary>
    public class EventManager
    {
        private class Listener
        {
            public Delegate handler;
            public bool once;
        }

        private readonly Dictionary<Type, List<Listener>> listeners = new Dictionary<Type, List<Listener>>();

        static class Nested
        {
            internal static readonly EventManager instance = new EventManager();
        }

        public static EventManager Instance
        {
            get { return Nested.instance; }
        }

        public void AddListener<T>(Action<T> listener)
        {
            this.Add(listener, false);
        }

        /// <summary>
        /// The listener is removed before its first call, so it hears one event only.
        /// </summary>
        public void AddListenerOnce<T>(Action<T> listener)
        {
            this.Add(listener, true);
        }

        /// <summary>
        /// Removing a listener that is not registered (a once-listener that has already fired)
        /// does nothing.
        /// </summary>
        public void RemoveListener<T>(Action<T> listener)
        {
            List<Listener> list;
            if (!this.listeners.TryGetValue(typeof(T), out list))
            {
                return;
            }

            int index = list.FindIndex(l => l.handler.Equals(listener));
            if (index >= 0)
            {
                list.RemoveAt(index);
            }
        }

        /// <summary>
        /// Calls the listeners registered when the event is raised; one added by a listener
        /// waits for the next event.
        /// </summary>
        public void TriggerEvent<T>(T e)
        {
            List<Listener> list;
            if (!this.listeners.TryGetValue(typeof(T), out list))
            {
                return;
            }

            foreach (var listener in list.ToArray())
            {
                if (listener.once)
                {
                    list.Remove(listener);
                }

                ((Action<T>)listener.handler)(e);
            }
        }

        private void Add<T>(Action<T> listener, bool once)
        {
            List<Listener> list;
            if (!this.listeners.TryGetValue(typeof(T), out list))
            {
                list = new List<Listener>();
                this.listeners.Add(typeof(T), list);
            }

            list.Add(new Listener { handler = listener, once = once });
        }
    }
}
