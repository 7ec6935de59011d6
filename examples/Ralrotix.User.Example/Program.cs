/*
 * Example console program that registers a user, attaches data to it, and reads it back. It builds
 * a user entity whose email is made unique by the current tick count and inserts it through the
 * user service. It then inserts a district info record and a tag record keyed by the returned ID.
 * Finally it loads the user by email, printing its ID, email, Permission and each UserDetail pair,
 * and prints three columns of every row in the exported table.
 */
using System;
using System.Data;
using Ralrotix.User.Entities;
using Ralrotix.User.Services;

namespace Ralrotix.User.Example
{
    /// <summary>
    /// 示例：注册用户、设置所在地区、授予身份标签，再读回身份、用户信息和导出数据
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            var userService = new UserService();
            // The email embeds DateTime.Now.Ticks, so each run gets a new address; GetEntity later
            // finds the user by this same email.
            var user = new UserEntity
            {
                Email = string.Format("user{0}@example.com", DateTime.Now.Ticks),
                Password = "secret",
                RealName = "张三",
                CreatedTime = DateTime.Now,
                LastLoginTime = DateTime.Now,
                LastActivityTime = DateTime.Now
            };
            // The ID returned by Insert is stored on the entity before the next two inserts,
            // because they use it as their UserID.
            user.UserID = userService.Insert(user);
            new UserInfoService().Insert(new UserInfoEntity { UserID = user.UserID, UserInfoKey = UserInfoKeyEnum.District, UserInfoValue = "440305", CreatedTime = DateTime.Now });
            new TagService().Insert(new TagEntity { UserID = user.UserID, TagID = 1, CreatedTime = DateTime.Now });

            var saved = userService.GetEntity(user.Email);
            Console.WriteLine("用户 {0}：{1}", saved.UserID, saved.Email);
            Console.WriteLine("身份标识：{0}", saved.Permission);
            foreach (var detail in saved.UserDetail)
            {
                Console.WriteLine("用户信息 {0} = {1}", detail.Key, detail.Value);
            }
            // Rows are read by column name, so the table from GetDataTable must contain all three
            // columns, or the DataRow indexer throws.
            foreach (DataRow row in userService.GetDataTable().Rows)
            {
                Console.WriteLine("导出：{0} {1} {2}", row["用户编号"], row["电子邮箱"], row["所在地区"]);
            }
        }
    }
}
