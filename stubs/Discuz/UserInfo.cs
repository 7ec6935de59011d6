// Discuz!NT 论坛的替身：论坛用户实体，只有 UserHelper 调用方需要的用户编号。
namespace Discuz.Entity
{
    /// <summary>
    /// 论坛用户（Discuz!NT 替身）
    /// </summary>
    public class UserInfo
    {
        /// <summary>
        /// 用户编号
        /// </summary>
        public int Uid { get; set; }
    }
}
