/*
 * Exposes ColumnRepository's user-column operations and puts input checks in front of them. Each
 * count and list method first runs its strWhere, and filedOrder where present, through
 * SecUtility.CheckParameter. If that check throws, the method returns 0 or an empty list instead
 * of letting the exception out, so a caller cannot tell a rejected filter from no matches.
 * Overloads without a filter pass String.Empty on to the full overload, while Insert, Update and
 * GetEntity forward their arguments unchanged.
 */
using System;
using System.Collections.Generic;
using Ralrotix.User.Entities;
using Ralrotix.User.Repositories;
using Ralrotix.Utility.Text;

namespace Ralrotix.User.Services
{
    public class ColumnService
    {
        /// <summary>
        /// Each service instance creates its own repository. ColumnRepository holds no fields, so
        /// instances share nothing but the database.
        /// </summary>
        readonly ColumnRepository _repository = new ColumnRepository();

        /// <summary>
        /// 添加用户栏目
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public Int32 Insert(ColumnEntity entity)
        {
            // Returns the new UserColumnID from the repository, or 0 when the scalar came back
            // null.
            return _repository.Insert(entity);
        }
        /// <summary>
        /// 删除用户栏目
        /// </summary>
        /// <param name="UserColumnID"></param>
        /// <returns></returns>
        public bool Delete(params Int32[] UserColumnID)
        {
            // Guarded because the repository's IN list would be empty with no ids. Being params,
            // the method also accepts Delete(3) or Delete(3, 8).
            if (UserColumnID.Length == 0)
                return false;
            return _repository.Delete(UserColumnID);
        }

        /// <summary>
        /// 修改用户栏目
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public Boolean Update(ColumnEntity entity)
        {
            return _repository.Update(entity);
        }

        /// <summary>
        /// 根据编号获取用户栏目信息
        /// </summary>
        /// <param name="UserColumnID"></param>
        /// <returns></returns>
        public ColumnEntity GetEntity(Int32 UserColumnID)
        {
            // Null when no row has that id.
            return _repository.GetEntity(UserColumnID);
        }

        /// <summary>
        /// 获取符合条件的记录数
        /// </summary>
        /// <returns></returns>
        public Int32 GetListCount()
        {
            return GetListCount(String.Empty);
        }

        /// <summary>
        /// 获取符合条件的记录数
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public Int32 GetListCount(String strWhere)
        {
            try
            {
                // CheckParameter takes strWhere by ref, so whatever value it leaves there is what
                // reaches the query.
                SecUtility.CheckParameter(ref strWhere, false, false, false, true, 255, "strWhere");
            }
            catch
            {
                // Any exception from the check becomes a count of 0.
                return 0;
            }
            return _repository.GetListCount(strWhere);
        }

        /// <summary>
        /// 获取用户栏目列表
        /// </summary>
        /// <returns></returns>
        public IList<ColumnEntity> GetList()
        {
            return GetList(String.Empty);
        }

        /// <summary>
        /// 获取用户栏目列表
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public IList<ColumnEntity> GetList(String strWhere)
        {
            try
            {
                SecUtility.CheckParameter(ref strWhere, false, false, false, true, 255, "strWhere");
            }
            catch
            {
                return new List<ColumnEntity>();
            }
            return _repository.GetList(strWhere);
        }

        /// <summary>
        /// 获取指定条件指定数量的用户栏目列表
        /// </summary>
        /// <param name="Top"></param>
        /// <param name="strWhere"></param>
        /// <param name="filedOrder"></param>
        /// <returns></returns>
        public IList<ColumnEntity> GetList(Int32 Top, String strWhere, String filedOrder)
        {
            try
            {
                // Both strings must pass, and a failure in either returns an empty list.
                // filedOrder is checked only after strWhere has passed.
                SecUtility.CheckParameter(ref strWhere, false, false, false, true, 255, "strWhere");
                SecUtility.CheckParameter(ref filedOrder, false, false, false, true, 255, "filedOrder");
            }
            catch
            {
                return new List<ColumnEntity>();
            }
            return _repository.GetList(Top, strWhere, filedOrder);
        }

        /// <summary>
        /// 获取分页用户栏目列表
        /// </summary>
        /// <param name="filedOrder"></param>
        /// <param name="PageIndex"></param>
        /// <param name="PageSize"></param>
        /// <returns></returns>
        public IList<ColumnEntity> GetList(String filedOrder, Int32 PageIndex, Int32 PageSize)
        {
            // Paged list with no filter. PageIndex counts from 1, and a zero PageIndex or PageSize
            // returns all rows.
            return GetList(String.Empty, filedOrder, PageIndex, PageSize);
        }

        /// <summary>
        /// 获取分页用户栏目列表
        /// </summary>
        /// <param name="strWhere"></param>
        /// <param name="filedOrder"></param>
        /// <param name="PageIndex"></param>
        /// <param name="PageSize"></param>
        /// <returns></returns>
        public IList<ColumnEntity> GetList(String strWhere, String filedOrder, Int32 PageIndex, Int32 PageSize)
        {
            try
            {
                SecUtility.CheckParameter(ref strWhere, false, false, false, true, 255, "strWhere");
                SecUtility.CheckParameter(ref filedOrder, false, false, false, true, 255, "filedOrder");
            }
            catch
            {
                return new List<ColumnEntity>();
            }
            // The paged repository query does not join column_columns, unlike the other list and
            // count methods here.
            return _repository.GetList(strWhere, filedOrder, PageIndex, PageSize);
        }
    }
}
