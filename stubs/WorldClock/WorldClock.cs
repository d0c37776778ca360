// Stand-in for the time zone helper the batch manager reads job dates with (WorldClock, outside code that
// came without its source): only the members 002 calls, working on the framework's TimeZoneInfo.
using System;

namespace WorldClock
{
    /// <summary>
    /// A time zone and the conversion of universal times into it.
    /// </summary>
    public class TimeZoneInformation
    {
        private readonly TimeZoneInfo timeZone;

        private TimeZoneInformation(TimeZoneInfo timeZone)
        {
            this.timeZone = timeZone;
        }

        /// <summary>
        /// The time zone this computer is set to.
        /// </summary>
        public static TimeZoneInformation CurrentTimeZone
        {
            get { return new TimeZoneInformation(TimeZoneInfo.Local); }
        }

        /// <summary>
        /// The local time of this time zone at a universal time.
        /// </summary>
        public DateTime FromUniversalTime(DateTime utc)
        {
            return TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(utc, DateTimeKind.Utc), timeZone);
        }
    }
}
