/*
 * Wraps one repository with thin pass-through methods to insert, delete, fetch and list user info
 * records, which are keyed by user number plus info key. GetEntity treats user number 0 as absent
 * and returns null without querying. The parameterless GetList sends an empty filter to the
 * filtered overload. That overload checks the filter with SecUtility.CheckParameter and returns an
 * empty list, skipping the query, whenever the check throws.
 */
using System.Collections.Generic;
using Ralrotix.User.Entities;
using Ralrotix.User.Repositories;
using Ralrotix.Utility.Text;

namespace Ralrotix.User.Services
{
    /// <summary>
    /// 用户信息管理服务层
    /// </summary>
    public class UserInfoService
    {
        /// <summary>
        /// Each service instance creates its own repository when it is constructed.
        /// </summary>
        private readonly UserInfoRepository _repository = new UserInfoRepository();

        #region 基础方法

        /// <summary>
        /// 写入 UserInfo Entity
        /// </summary>
        public int Insert(UserInfoEntity model)
        {
            return _repository.Insert(model);
        }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        ///<param name="UserID">用户编号</param>
        /// <returns>是否成功</returns>
        public bool Delete(params int[] UserID)
        {
            return _repository.Delete(UserID);
        }
        #endregion

        #region 查询方法

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        /// <param name="UserID">用户编号</param>
        /// <param name="UserInfoKey">用户信息键</param>
        /// <returns>UserInfo实体类</returns>
        public UserInfoEntity GetEntity(int UserID, UserInfoKeyEnum UserInfoKey)
        {            
            // A user number of 0 returns null without a repository call.
            if (UserID == 0)
            {
                return null;
            }
            return _repository.GetEntity(UserID, UserInfoKey);
        }

        /// <summary>
        /// 获得列表
        /// </summary>
        /// <returns>列表</returns>
        public IList<UserInfoEntity> GetList()
        {
            // The empty filter still goes through the same check as any caller-supplied filter.
            return GetList(string.Empty);
        }
        /// <summary>
        /// 获得列表
        /// </summary>
        /// <param name="strWhere">表达式</param>
        /// <returns>列表</returns>
        public IList<UserInfoEntity> GetList(string strWhere)
        {
            try
            {
                // strWhere is passed by ref, so the repository receives whatever value
                // CheckParameter leaves in it.
                SecUtility.CheckParameter(ref strWhere, false, false, false, true, 255, "strWhere");
            }
            catch
            {
                // An exception of any type ends up here, so callers cannot tell a rejected filter
                // from a query with no rows.
                return new List<UserInfoEntity>();
            }
            return _repository.GetList(strWhere);
        }
        #endregion
    }
}
