using System.Security.Permissions;

namespace Ralrotix.User.Entities
{  
    /// <summary>
    /// 用户登陆的状态
    /// </summary>
    public enum LoginUserStatuses
    {       
        /// <summary>
        /// 无效的凭据
        /// </summary>
        InvalidCredentials = 0,
        /// <summary>
        /// 登陆成功
        /// </summary>
        Success = 1,
        /// <summary>
        /// 账户未验证
        /// </summary>
        AccountNoVerify = 2,
        /// <summary>
        /// 账户密码待定
        /// </summary>
        AccountPasswordPending = 3,
        /// <summary>
        /// 账户标签待定
        /// </summary>
        AccountTagPending = 4,
        /// <summary>
        /// 账户已被禁用
        /// </summary>
        AccountBanned = 5,
        /// <summary>
        /// 未知的错误
        /// </summary>
        UnknownError = 100
    }
}
