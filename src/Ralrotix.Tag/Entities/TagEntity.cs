using System;

namespace Ralrotix.Tag.Entities
{
    /// <summary>
    /// 标签表实体
    /// </summary>
    [Serializable]
    public class TagEntity
    {
        /// <summary>
        /// 标签编号
        /// </summary>
        public Int32 TagID { get; set; }

        /// <summary>
        /// 标签内容
        /// </summary>
        public string Description { get; set; }
    }
}
