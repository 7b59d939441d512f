/*
 * Computes a countdown to an event as whole days, hours, minutes and seconds. All the work happens
 * in the EventStartUtc setter: it reads EventEndUtc and the current UTC clock, then stores the
 * split-out span in Days, Hours, Mins and Secs. It also sets IsToEnd to show which boundary is
 * being counted to. The other properties hold plain stored values, so the result is a snapshot
 * from the moment the start is assigned and does not refresh.
 */
using System;

namespace BelriTra.Core.Models
{
    public class CountdownModel
    {
        private DateTime _EventStartUtc;
        private DateTime? _EventEndUtc;
        private bool? _IsToEnd;
        private int _Days;
        private int _Hours;
        private int _Mins;
        private int _Secs;

        /// <summary>
        /// Leaves every count at zero and IsToEnd null, because no start is assigned.
        /// </summary>
        public CountdownModel()
        {
        }

        public CountdownModel( DateTime start )
        {
            EventStartUtc = start;
        }

        public CountdownModel( DateTime start, DateTime end)
        {
            // The end must be set before the start, because the start setter reads EventEndUtc; in
            // reverse order, the counts would run to the start alone.
            EventEndUtc = end;
            EventStartUtc = start;
        }

        public DateTime EventStartUtc
        {
            get
            {
                return this._EventStartUtc;
            }

            // DateTime comparisons ignore Kind, so callers must pass values that are already in
            // UTC.
            set
            {
                this._EventStartUtc = value;
                DateTime now = DateTime.UtcNow;
                TimeSpan ts = new TimeSpan();
                if (EventEndUtc != null)
                {
                    // If the end has already passed, ts stays zero and IsToEnd keeps its earlier
                    // value.
                    if (EventEndUtc > DateTime.UtcNow)
                    {
                        if (EventStartUtc > DateTime.UtcNow)
                        {
                            IsToEnd = false;
                            ts = EventStartUtc - now;
                        }
                        else
                        {
                            IsToEnd = true;
                            ts = (DateTime)EventEndUtc - now;
                        }
                    }
                }
                else
                {
                    // With no end, the span turns negative once the start has passed, which gives
                    // negative counts.
                    ts = EventStartUtc - now;
                }
                // These are components, not totals: a span of 26 hours and 5 minutes gives Days 1,
                // Hours 2, Mins 5 and Secs 0.
                Days = ts.Days;
                Hours = ts.Hours;
                Mins = ts.Minutes;
                Secs = ts.Seconds;
            }
        }

        public DateTime? EventEndUtc
        {
            get
            {
                return this._EventEndUtc;
            }

            set
            {
                // Setting the end does not recompute the counts; assign EventStartUtc again
                // afterwards to apply it.
                this._EventEndUtc = value;
            }
        }

        public bool? IsToEnd
        {
            get
            {
                return this._IsToEnd;
            }

            set
            {
                this._IsToEnd = value;
            }
        }

        public int Days
        {
            get
            {
                return this._Days;
            }

            set
            {
                this._Days = value;
            }
        }

        public int Hours
        {
            get
            {
                return this._Hours;
            }

            set
            {
                this._Hours = value;
            }
        }

        public int Mins
        {
            get
            {
                return this._Mins;
            }

            set
            {
                this._Mins = value;
            }
        }

        public int Secs
        {
            get
            {
                return this._Secs;
            }

            set
            {
                this._Secs = value;
            }
        }
    }
}
