/*
 * Fronts UserRepository for user records: it forwards inserts, updates, deletes and lookups. It
 * runs list and count filters through SecUtility.CheckParameter first and turns any exception from
 * that check into 0 or an empty list. Parameterless overloads call the filtered ones with
 * String.Empty. GetDataTable is the one method that reshapes data: it replaces the value in each
 * row's 所在地区 column with what DistrictInfoXML.getAddressInfo returns for it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Ralrotix.User.Entities;
using Ralrotix.Utility.Text;
using Ralrotix.User.Repositories;

namespace Ralrotix.User.Services
{
    public class UserService
    {
        /// <summary>
        /// A per-instance repository, created along with the service.
        /// </summary>
        readonly UserRepository _repository = new UserRepository();

        /// <summary>
        /// 判断邮箱是否被注册
        /// </summary>
        /// <param name="Email"></param>
        /// <returns></returns>
        public bool Exists(string Email)
        {
            // A null or empty email is reported as not registered without querying the repository.
            if (String.IsNullOrEmpty(Email))
                return false;
            return _repository.Exists(Email);
        }

        /// <summary>
        /// 添加新用户
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public int Insert(UserEntity entity)
        {
            return _repository.Insert(entity);
        }

        /// <summary>
        /// 删除用户信息
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public bool Delete(params int[] UserID)
        {
            // No ids means nothing to delete, so false is returned before the repository is
            // called.
            if (UserID.Length == 0)
                return false;
            return _repository.Delete(UserID);
        }

        /// <summary>
        /// 更新用户信息
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public bool Update(UserEntity entity)
        {
            return _repository.Update(entity);
        }

        /// <summary>
        /// 更新用户信息
        /// </summary>
        /// <param name="ColumnName"></param>
        /// <param name="ColumnValue"></param>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public bool Update(String ColumnName, String ColumnValue, params int[] UserID)
        {
            // The arguments go to UserRepository.Update unchanged, with no CheckParameter step and
            // no empty-id guard.
            return _repository.Update(ColumnName, ColumnValue, UserID);
        }

        /// <summary>
        /// 根据用户Id获取用户信息
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public UserEntity GetEntity(Int32 UserID)
        {
            return _repository.GetEntity(UserID);
        }

        /// <summary>
        /// 根据邮箱获取用户信息
        /// </summary>
        /// <param name="Email"></param>
        /// <returns></returns>
        public UserEntity GetEntity(String Email)
        {
            return _repository.GetEntity(Email);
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
                // strWhere is passed by ref, so any change CheckParameter makes to it is what the
                // repository counts with. If the check throws, the count is 0.
                SecUtility.CheckParameter(ref strWhere, false, false, false, true, 255, "strWhere");
            }
            catch
            {
                return 0;
            }
            return _repository.GetListCount(strWhere);
        }

        /// <summary>
        /// 获取用户列表
        /// </summary>
        /// <returns></returns>
        public IList<UserEntity> GetList()
        {
            return GetList(String.Empty);
        }

        /// <summary>
        /// 获取用户列表
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public IList<UserEntity> GetList(String strWhere)
        {
            try
            {
                SecUtility.CheckParameter(ref strWhere, false, false, false, true, 255, "strWhere");
            }
            catch
            {
                return new List<UserEntity>();
            }
            return _repository.GetList(strWhere);
        }

        /// <summary>
        /// 获取指定数量的用户列表
        /// </summary>
        /// <param name="Top"></param>
        /// <param name="strWhere"></param>
        /// <param name="filedOrder"></param>
        /// <returns></returns>
        public IList<UserEntity> GetList(Int32 Top, String strWhere, String filedOrder)
        {
            try
            {
                // A failure in either check returns an empty list, and filedOrder is checked only
                // once strWhere has passed.
                SecUtility.CheckParameter(ref strWhere, false, false, false, true, 255, "strWhere");
                SecUtility.CheckParameter(ref filedOrder, false, false, false, true, 255, "filedOrder");
            }
            catch
            {
                return new List<UserEntity>();
            }
            return _repository.GetList(Top, strWhere, filedOrder);
        }

        /// <summary>
        /// 获取分页用户列表
        /// </summary>
        /// <param name="filedOrder"></param>
        /// <param name="PageIndex"></param>
        /// <param name="PageSize"></param>
        /// <returns></returns>
        public IList<UserEntity> GetList(String filedOrder, Int32 PageIndex, Int32 PageSize)
        {
            // Unfiltered paged list that delegates with String.Empty as strWhere.
            return GetList(String.Empty, filedOrder, PageIndex, PageSize);
        }

        /// <summary>
        /// 获取分页用户列表
        /// </summary>
        /// <param name="strWhere"></param>
        /// <param name="filedOrder"></param>
        /// <param name="PageIndex"></param>
        /// <param name="PageSize"></param>
        /// <returns></returns>
        public IList<UserEntity> GetList(String strWhere, String filedOrder, Int32 PageIndex, Int32 PageSize)
        {
            try
            {
                SecUtility.CheckParameter(ref strWhere, false, false, false, true, 255, "strWhere");
                SecUtility.CheckParameter(ref filedOrder, false, false, false, true, 255, "filedOrder");
            }
            catch
            {
                return new List<UserEntity>();
            }
            return _repository.GetList(strWhere, filedOrder, PageIndex, PageSize);
        }

        /// <summary>
        /// Takes the DataTable from UserRepository.GetDataTable and rewrites the 所在地区 column of
        /// every row in place. The caller gets the converted text instead of the stored value.
        /// </summary>
        public DataTable GetDataTable()
        {
            var dt = _repository.GetDataTable();
            foreach (DataRow row in dt.Rows)
            {
                // The stored value is read through ToString, so a DBNull becomes an empty string,
                // and is then replaced by getAddressInfo's result. The table must have a column
                // with exactly this name or the indexer throws.
                row["所在地区"] = Ralrotix.Utility.DistrictSelect.DistrictInfoXML.getAddressInfo(row["所在地区"].ToString());
            }
            return dt;
        }
    }
}
