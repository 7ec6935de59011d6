using System;
using System.Runtime.Caching;

namespace Ralrotix.Utility
{
    /// <summary>
    /// 从缓存中读取数据的委托
    /// </summary>
    /// <typeparam name="T">数据类型</typeparam>
    /// <param name="data">读到的数据</param>
    /// <returns>缓存中是否有该数据</returns>
    public delegate bool TryGetCache<T>(out T data);

    /// <summary>
    /// 缓存帮助类
    /// </summary>
    public static class CacheHelper
    {
        /// <summary>
        /// 先从缓存读取；缓存中没有时加载数据，保存后返回
        /// </summary>
        /// <param name="tryGet">从缓存读取</param>
        /// <param name="load">加载数据</param>
        /// <param name="save">保存到缓存</param>
        public static T @get<T>(TryGetCache<T> tryGet, Func<T> load, Action<T> save)
        {
            T data;
            if (tryGet(out data))
            {
                return data;
            }
            data = load();
            save(data);
            return data;
        }

        /// <summary>
        /// 获取缓存，不存在时返回 null
        /// </summary>
        public static object getCache(string key)
        {
            return MemoryCache.Default.Get(key);
        }

        /// <summary>
        /// 写入缓存
        /// </summary>
        public static void InsertCache(string key, object value)
        {
            MemoryCache.Default.Set(key, value, new CacheItemPolicy());
        }
    }
}
