using System;
using System.Collections.Generic;

namespace ValsaTor
{
    /// <summary>
    /// Hands each message to the listener of its type; the Lua side listens on EventMsgType.LUA.
    /// </summary>
    public class MessageMgr
    {
        private Dictionary<EventMsgType, Action<string, object[]>> listeners = new Dictionary<EventMsgType, Action<string, object[]>>();

        public void AddListener(EventMsgType type, Action<string, object[]> listener)
        {
            listeners.TryGetValue(type, out Action<string, object[]> current);
            listeners[type] = current + listener;
        }

        /// <summary>
        /// A message with no listener for its type is dropped.
        /// </summary>
        public void Send(EventMsgType type, string name, object[] args)
        {
            if (listeners.TryGetValue(type, out Action<string, object[]> listener))
            {
                listener(name, args);
            }
        }
    }
}
