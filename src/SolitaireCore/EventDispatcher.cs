/*
 * Game events of the drag-and-tap and draw-line levels: callbacks are added and removed per event,
 * and post calls every callback of the event with its sender and payload.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SolitaireCore
{
    public enum GameEvent
    {
        HINT, SHORT_TIME_GAME, BOOM_EFFECT, COMPLETE, END_GAME, TIMEUP_SHIP
    }

    public static class EventDispatcher
    {
        public delegate void Callback(Component sender, object param);

        private static readonly Dictionary<GameEvent, Callback> _callbacks = new Dictionary<GameEvent, Callback>();

        public static void AddListener(GameEvent gameEvent, Callback callback)
        {
            _callbacks[gameEvent] = _callbacks.GetValueOrDefault(gameEvent) + callback;
        }

        public static void RemoveListener(GameEvent gameEvent, Callback callback)
        {
            _callbacks[gameEvent] = _callbacks.GetValueOrDefault(gameEvent) - callback;
        }

        public static void post(Component sender, GameEvent gameEvent, object param)
        {
            _callbacks.GetValueOrDefault(gameEvent)?.Invoke(sender, param);
        }
    }
}
