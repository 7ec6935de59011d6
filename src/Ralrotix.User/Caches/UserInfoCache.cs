/*
 * Returns a user's info list from the shared cache under a per-user key. It loads the list from
 * UserInfoService only when that key is missing, and then caches the loaded list under the same
 * key.
 */
using System;
using System.Collections.Generic;
using Ralrotix.User.Entities;
using Ralrotix.Utility;
using Ralrotix.User.Services;

namespace Ralrotix.User.Caches
{
    /// <summary>
    /// 用户缓存
    /// </summary>
    public class UserInfoCache
    {
        private static UserInfoService userInfoService = new UserInfoService();

        /// <summary>
        /// 根据用户Id获取用户信息列表
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public IList<UserInfoEntity> GetUserInfo(Int32 UserID)
        {
            // One key per user, for example UserID 42 gives "UserInfo-42". The lookup delegate and
            // the store delegate both use this key.
            var cacheKey = "UserInfo-" + UserID;

            return CacheHelper.@get<IList<UserInfoEntity>>(
                (out IList<UserInfoEntity> data) =>
                {
                    var cache = CacheHelper.getCache(cacheKey);
                    data = cache == null ? null : (IList<UserInfoEntity>)cache;
                    return cache != null;
                },
                () => userInfoService.GetList(string.Format("UserID = {0}", UserID)),
                data => CacheHelper.InsertCache(cacheKey, data));
        }
    }
}
