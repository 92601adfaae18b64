/*
 * Named signals between the pieces of a level: handlers are added and removed by name, and a
 * dispatch calls each handler of that name with its sender and payload. Const holds the names.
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
        public const string NAME_IK = "NAME_IK", NAME_IL = "NAME_IL", NAME_IM = "NAME_IM", NAME_IO = "NAME_IO";
        public const string NAME_IP = "NAME_IP", NAME_IQ = "NAME_IQ", NAME_IR = "NAME_IR", NAME_IT = "NAME_IT";
        public const string NAME_IU = "NAME_IU", NAME_IV = "NAME_IV", NAME_IW = "NAME_IW", NAME_IX = "NAME_IX";
        public const string NAME_IY = "NAME_IY", NAME_IZ = "NAME_IZ";
    }
}
