/*
 * Public entry point for tag lists; it passes the where clause unchanged to the TagRepository
 * instance created with each service.
 */
using System.Collections.Generic;
using Ralrotix.Tag.Entities;
using Ralrotix.Tag.Repositories;

namespace Ralrotix.Tag.Services
{
    /// <summary>
    /// 业务操作类:TagEntity
    /// </summary>
    public class TagService
    {
        private readonly TagRepository _repository = new TagRepository();

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public IList<TagEntity> GetList(string strWhere)
        {
            return _repository.GetList(strWhere);
        }
    }
}
