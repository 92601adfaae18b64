/*
 * Extension methods let any MonoBehaviour subscribe to, raise and unsubscribe from game events by
 * forwarding to the static EventDispatcher. The sender is never passed on, so all components share
 * one dispatcher.
 */
using System;
using UnityEngine;

namespace Observer
{
    public static class EventDispatcherExtension
    {
        public static void RegisterListener(this MonoBehaviour sender, EventID eventID, Action<Component, object> callback)
        {
            EventDispatcher.AddListener(eventID, callback);
        }

        public static void PostEvent(this MonoBehaviour sender, EventID eventID, object param)
        {
            EventDispatcher.PostEvent(eventID, param);
        }

        public static void PostEvent(this MonoBehaviour sender, EventID eventID)
        {
            // Posts with a null payload, so listeners to events raised this way must not read
            // param.
            EventDispatcher.PostEvent(eventID, null);
        }

        public static void hehe(this MonoBehaviour send, string s)
        {
            
        }

        public static void RemoveListener(this MonoBehaviour sender, EventID eventID, Action<Component, object> callback)
        {
            EventDispatcher.RemoveListener(eventID, callback);
        }
    }
}
