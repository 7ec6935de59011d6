using System;
using System.ComponentModel.DataAnnotations;

namespace Ralrotix.User.Entities
{
    /// <summary>
    /// 用户标签表实体
    /// </summary>
    [Serializable]
    public class TagEntity
    {
        /// <summary>
        /// 自动编号
        /// </summary>
        public Int32 UserTagID { get; set; }

        /// <summary>
        /// 用户编号
        /// </summary>
        [Display(Name = "用户编号")]
        public Int32 UserID { get; set; }

        /// <summary>
        /// 标签编号
        /// </summary>
        [Display(Name = "标签编号")]
        public Int32 TagID { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreatedTime { get; set; }

        /// <summary>
        /// 标签内容
        /// </summary>
        [Display(Name = "标签内容")]
        public string Description { get; set; }
    }
}
