/*
 * Static dispatcher of game events keyed by EventID: listeners are added and removed per event,
 * and a post calls each of them with a null sender and the payload.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Observer
{
    public static class EventDispatcher
    {
        private static readonly Dictionary<EventID, Action<Component, object>> _listeners = new Dictionary<EventID, Action<Component, object>>();

        public static void AddListener(EventID eventID, Action<Component, object> callback)
        {
            _listeners.TryGetValue(eventID, out var listeners);
            _listeners[eventID] = listeners + callback;
        }

        public static void RemoveListener(EventID eventID, Action<Component, object> callback)
        {
            if (_listeners.TryGetValue(eventID, out var listeners))
                _listeners[eventID] = listeners - callback;
        }

        public static void PostEvent(EventID eventID, object param)
        {
            if (_listeners.TryGetValue(eventID, out var listeners))
                listeners?.Invoke(null, param);
        }
    }
}
