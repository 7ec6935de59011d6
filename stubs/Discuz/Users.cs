// Discuz!NT 论坛的替身：按编号取论坛用户，不连接论坛数据库。
using Discuz.Entity;

namespace Discuz.Forum
{
    /// <summary>
    /// 论坛用户操作（Discuz!NT 替身）
    /// </summary>
    public class Users
    {
        /// <summary>
        /// 获取指定编号的论坛用户
        /// </summary>
        public static UserInfo GetUserInfo(int uid)
        {
            // Any uid gives a user holding only that Uid, with no forum lookup.
            return new UserInfo { Uid = uid };
        }
    }
}
