/*
 * Forwards create, read, update, delete, count and list operations for TagEntity to one
 * TagRepository instance. Filter and sort strings first go through SecUtility.CheckParameter, and
 * any exception it throws becomes a result of 0 or an empty list instead of reaching the caller.
 * The overloads with fewer arguments call the fuller ones with string.Empty as the filter.
 */
using System.Collections;
using System.Collections.Generic;
using Ralrotix.Utility.Text;
using Ralrotix.User.Entities;
using Ralrotix.User.Repositories;

namespace Ralrotix.User.Services
{
    /// <summary>
    /// 业务操作类:TagEntity
    /// </summary>
    public class TagService
    {
        /// <summary>
        /// Each TagService creates its own repository when it is constructed, and every method
        /// below calls that instance, so the service holds no other state.
        /// </summary>
        private readonly Ralrotix.User.Repositories.TagRepository _repository=new Ralrotix.User.Repositories.TagRepository();

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int UserTagID)
        {
            return _repository.Exists(UserTagID);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Insert(TagEntity entity)
        {
            return _repository.Insert(entity);
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        public bool Delete(params int[] UserTagID)
        {
            // Calling Delete() with no ids returns false without reaching the repository.
            if (UserTagID.Length == 0)
                return false;
            return _repository.Delete(UserTagID);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(TagEntity entity)
        {
            return _repository.Update(entity);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public TagEntity GetEntity(int UserTagID)
        {
            return _repository.GetEntity(UserTagID);
        }

        /// <summary>
        /// 获得总记录数
        /// </summary>
        public int GetListCount()
        {
            // Passes an empty filter, so the count goes through the same check as a filter
            // supplied by the caller.
            return GetListCount(string.Empty);
        }

        /// <summary>
        /// 获得总记录数
        /// </summary> 
        public int GetListCount(string strWhere)
        {
            try
            {
                // The filter is passed by ref, so the repository receives whatever value the check
                // leaves in it. Any exception yields 0, so callers cannot tell a rejected filter
                // from an empty result.
                SecUtility.CheckParameter(ref strWhere, false, false, false, true, 255, "strWhere");
            }
            catch
            {
                return 0;
            }

            return _repository.GetListCount(strWhere);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public IList<TagEntity> GetList()
        {
            return GetList(string.Empty);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public IList<TagEntity> GetList(string strWhere)
        {
            try
            {
                // If the check fails, the caller gets a new empty list rather than an exception.
                SecUtility.CheckParameter(ref strWhere, false, false, false, true, 255, "strWhere");
            }
            catch
            {
                return new List<TagEntity>();
            }

            return _repository.GetList(strWhere);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public IList<TagEntity> GetList(int Top, string strWhere, string filedOrder)
        {
            try
            {
                SecUtility.CheckParameter(ref strWhere, false, false, false, true, 255, "strWhere");
                // Both strings are checked in turn, and a failure in either returns an empty list.
                // Top is passed on without any check.
                SecUtility.CheckParameter(ref filedOrder, false, false, false, true, 255, "filedOrder");
            }
            catch
            {
                return new List<TagEntity>();
            }

            return _repository.GetList(Top, strWhere, filedOrder);
        }

        /// <summary>
        /// 获得列表(分页)
        /// </summary>
        public IList<TagEntity> GetList(string filedOrder, int PageIndex, int PageSize)
        {
            // Paging without a condition calls the paged overload with an empty filter.
            return GetList(string.Empty, filedOrder, PageIndex, PageSize);
        }

        /// <summary>
        /// 获得列表(分页)
        /// </summary>
        public IList<TagEntity> GetList(string strWhere, string filedOrder, int PageIndex, int PageSize)
        {
            try
            {
                SecUtility.CheckParameter(ref strWhere, false, false, false, true, 255, "strWhere");
                // PageIndex and PageSize are passed on as given; only the two strings are checked.
                SecUtility.CheckParameter(ref filedOrder, false, false, false, true, 255, "filedOrder");
            }
            catch
            {
                return new List<TagEntity>();
            }
            
            return _repository.GetList(strWhere, filedOrder, PageIndex, PageSize);
        }
    }
}
