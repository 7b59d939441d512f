using System;
using System.Web;
using System.Web.Caching;

namespace BelriTra.Core.Filters
{
    /// <summary>
    /// Cuts off a client address that comes back faster than its action type allows
    /// </summary>
    public static class DosKiller
    {
        public enum ActionTypeEnum
        {
            /// <summary>
            /// At most MaxReVisits visits of one client address within ReVisitSeconds
            /// </summary>
            ReVisit
        }

        private const int MaxReVisits = 10;
        private const int ReVisitSeconds = 1;

        public static bool IsValid(ActionTypeEnum actionType)
        {
            var ctx = HttpContext.Current;
            // Keeps one counter per action type and per immediate peer address. Clients behind one
            // proxy share it.
            string key = "doskiller." + actionType + "." + ctx.Request.UserHostAddress;

            // one counter per client address, dropped when its time is up
            var visits = (int[])ctx.Cache[key];
            if (visits == null)
            {
                visits = new int[1];
                // Cache.Add returns the item another request stored first, so both requests share
                // one counter. Null means ours was stored. The expiry is absolute, so the window
                // starts at the first visit.
                visits = (int[])ctx.Cache.Add(key, visits, null, DateTime.Now.AddSeconds(ReVisitSeconds),
                    Cache.NoSlidingExpiration, CacheItemPriority.Normal, null) ?? visits;
            }

            // Concurrent requests from the same address increment the same array. The eleventh
            // visit within the second is refused.
            lock (visits)
            {
                visits[0]++;
                return visits[0] <= MaxReVisits;
            }
        }
    }
}
