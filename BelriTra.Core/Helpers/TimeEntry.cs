/*
 * Holds a duration as separate day, hour, minute, second and millisecond parts, with Time as the
 * combined TimeSpan.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace BelriTra.Core.Helpers
{
        public class TimeEntry
        {
            public int Days { get; set; }
            public int Hour { get; set; }
            public int Minute { get; set; }
            public int Seconds { get; set; }
            public int MilliSeconds { get; set; }

            private TimeSpan _Time;
            public TimeSpan Time
            {
                get
                {
                    return _Time;
                }
                set
                {
                    // The setter ignores the assigned value and rebuilds the span from the part
                    // properties, so set the parts first and then assign anything to Time.
                    _Time = new TimeSpan(Days, Hour, Minute, Seconds, MilliSeconds);
                }
            }
        }
    
}
