/*
 * Declares a generic Get that takes a cache id and a callback, restricted to reference types.
 */
using System;

namespace BelriTra.Core.Helpers
{
    public interface ICacheService
    {
        T Get<T>(string cacheID, Func<T> getItemCallback) where T : class;
    }
}
