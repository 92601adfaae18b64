/*
 * Named signals between the pieces of a level: handlers are added and removed by name, and a
 * dispatch calls each handler of that name with its sender and payload. Const holds the names:
 * each kind of piece listens for a set of its own.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Com.IxneLix.AudioBankTemplate
{
    public static class SignalManager
    {
        public delegate void SignalHandler(Component sender, object param);

        private static readonly Dictionary<string, SignalHandler> _handlers = new Dictionary<string, SignalHandler>();

        public static void AddListener(string name, SignalHandler handler)
        {
            _handlers.TryGetValue(name, out var handlers);
            _handlers[name] = handlers + handler;
        }

        public static void RemoveListener(string name, SignalHandler handler)
        {
            if (_handlers.ContainsKey(name)) _handlers[name] -= handler;
        }

        public static void Dispatch(string name, Component sender, object param)
        {
            if (_handlers.TryGetValue(name, out var handlers) && handlers != null) handlers(sender, param);
        }
    }

    public static class Const
    {
        public const string OT_OBJECT_CHANGE_POSE = "OT_OBJECT_CHANGE_POSE", OT_OBJECT_HAND_TUT = "OT_OBJECT_HAND_TUT";
        public const string OT_OBJECT_UNUSED = "OT_OBJECT_UNUSED", OT_OBJECT_HINT = "OT_OBJECT_HINT";
        public const string POSE_CTRL_CHANGE_POSE = "POSE_CTRL_CHANGE_POSE", POSE_CTRL_SHOW_SUGGEST = "POSE_CTRL_SHOW_SUGGEST";
        public const string POSE_CTRL_UNUSED = "POSE_CTRL_UNUSED", POSE_CTRL_END_GAME = "POSE_CTRL_END_GAME";
        public const string POSE_DRAG_CHANGE_POSE = "POSE_DRAG_CHANGE_POSE", POSE_DRAG_SHOW_SUGGEST = "POSE_DRAG_SHOW_SUGGEST";
        public const string POSE_DRAG_UNUSED = "POSE_DRAG_UNUSED", POSE_DRAG_END_GAME = "POSE_DRAG_END_GAME";
        public const string POSE_TUTORIAL_CHANGE_POSE = "POSE_TUTORIAL_CHANGE_POSE";
        public const string POSE_TUTORIAL_MOVE_TUTORIAL_DONE = "POSE_TUTORIAL_MOVE_TUTORIAL_DONE";
    }
}
