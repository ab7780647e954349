/*
 * Message kinds for MessageMgr; LUA routes to the Lua listeners.
 */
namespace ValsaTor
{
    public enum EventMsgType
    {
        LUA,
    }
}
