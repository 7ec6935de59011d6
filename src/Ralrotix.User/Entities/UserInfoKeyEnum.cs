namespace Ralrotix.User.Entities
{
    /// <summary>
    /// 用户信息键
    /// </summary>
    public enum UserInfoKeyEnum
    {
        /// <summary>
        /// 所在地区（六位行政区划代码）
        /// </summary>
        District = 1
    }
}
