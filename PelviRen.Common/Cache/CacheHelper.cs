/*
 * Thin wrapper over MemoryCache.Default, so every caller in the AppDomain shares one cache. Add
 * uses Set, so it replaces any entry already stored under the key. The entry then expires either a
 * fixed number of minutes from now, or after that many minutes without being read.
 */
using System;
using System.Runtime.Caching;

namespace PelviRen.Common.Cache
{
    public class CacheHelper
    {
        /// <summary>
        /// 获取缓存,不存在返回null
        /// </summary>
        public static object Get(string key)
        {
            return MemoryCache.Default.Get(key);
        }

        /// <summary>
        /// 加入缓存
        /// </summary>
        /// <param name="minutes">过期分钟数</param>
        /// <param name="isSliding">是否滑动过期</param>
        public static void Add(string key, object value, int minutes, bool isSliding)
        {
            CacheItemPolicy policy = new CacheItemPolicy();
            if (isSliding)
            {
                policy.SlidingExpiration = TimeSpan.FromMinutes(minutes);
            }
            else
            {
                policy.AbsoluteExpiration = DateTimeOffset.Now.AddMinutes(minutes);
            }
            MemoryCache.Default.Set(key, value, policy);
        }
    }
}
