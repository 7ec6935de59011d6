using System.ComponentModel.DataAnnotations;
using System;

namespace Ralrotix.User.Entities
{
    /// <summary>
    /// 表实体类
    /// </summary>
    [Serializable()]
    public class ColumnEntity
    {
        /// <summary>
        /// 用户栏目编号
        /// </summary>	
        public int UserColumnID { get; set; }

        /// <summary>
        /// 用户编号
        /// </summary>	
        [Display(Name = "用户编号")]
        public int UserID { get; set; }

        /// <summary>
        /// 栏目编号
        /// </summary>	
        [Display(Name = "栏目编号")]
        public int ColumnID { get; set; }
    }
}
