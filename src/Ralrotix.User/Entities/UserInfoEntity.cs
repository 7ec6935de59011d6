using System;

namespace Ralrotix.User.Entities
{
    /// <summary>
    /// 用户信息实体
    /// 此文件请不要进行修改！
    /// </summary>
    [Serializable]
    public class UserInfoEntity
    {
        /// <summary>
        /// 用户编号
        /// </summary>
        public int UserID { get; set; }

        /// <summary>
        /// 用户信息键
        /// </summary>
        public UserInfoKeyEnum UserInfoKey { get; set; }

        /// <summary>
        /// 用户信息值
        /// </summary>
        public string UserInfoValue { get; set; }

        /// <summary>
        /// 设置时间
        /// </summary>
        public DateTime CreatedTime { get; set; }
    }
}
