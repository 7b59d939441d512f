using System;
using System.Web;
using System.Web.Caching;

namespace BelriTra.Core.Helpers
{
    public class InMemoryCache : ICacheService
    {
        /// <summary>
        /// Obtiene un item de cache
        /// </summary>
        /// <typeparam name="T">Item type</typeparam>
        /// <param name="cacheID">ID en cache</param>
        /// <param name="getItemCallback">Función opcional para crear nuevo cache</param>
        /// <returns></returns>
        public T Get<T>(string cacheID, Func<T> getItemCallback) where T : class
        {
            // Reads and writes use the same application cache. An entry of another type reads as a
            // miss and gets replaced.
            T item = HttpRuntime.Cache.Get(cacheID) as T;
            if (item == null)
            {
                item = getItemCallback();
                // Null results are never cached, so the callback runs again on every call until it
                // returns a value.
                if (item != null)
                {
                    // The entry expires four hours after insertion, and reads do not extend it.
                    HttpContext.Current.Cache.Insert(cacheID, item, null, DateTime.Now.AddMinutes(240), System.Web.Caching.Cache.NoSlidingExpiration);
                }
            }
            return item;
        }

        /// <summary>
        /// Obtiene un item de cache
        /// </summary>
        /// <typeparam name="T">Item type</typeparam>
        /// <param name="cacheID">ID en cache</param>
        /// <param name="getItemCallback">Función opcional para crear nuevo cache</param>
        /// <returns></returns>
        public T GetTimed<T>(string cacheID, int minutes, Func<T> getItemCallback) where T : class
        {
            T item = HttpRuntime.Cache.Get(cacheID) as T;
            if (item == null)
            {
                item = getItemCallback();
                if (item != null)
                {
                    HttpContext.Current.Cache.Insert(cacheID, item, null, DateTime.Now.AddMinutes(minutes), System.Web.Caching.Cache.NoSlidingExpiration);
                }
            }
            return item;
        }

        /// <summary>
        /// Create a new cache item
        /// </summary>
        /// <typeparam name="T">Item type</typeparam>
        /// <param name="cacheID">ID en cache</param>
        /// <param name="item">Item para guardar</param>
        public void Set<T>(string cacheID, T item, int minutes) where T : class
        {
            // A null item is ignored, which leaves any existing entry under that ID in place.
            if (item != null)
            {
                HttpContext.Current.Cache.Insert(cacheID, item, null, DateTime.Now.AddMinutes(minutes), System.Web.Caching.Cache.NoSlidingExpiration);
            }
        }
    }
}
