using System;

namespace ValsaTor
{
    public static class DateUtil
    {
        /// <summary>
        /// The current Unix time, in milliseconds when millisecond is true, else in seconds.
        /// </summary>
        public static long GetTimeStamp(bool millisecond)
        {
            DateTimeOffset now = DateTimeOffset.UtcNow;
            return millisecond ? now.ToUnixTimeMilliseconds() : now.ToUnixTimeSeconds();
        }
    }
}
