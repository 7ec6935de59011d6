/*
 * Supplies fresh rows for the database tests so that no test shares data with another. NewUser
 * registers a user with a unique email through UserService, and NewColumn adds a column row of
 * defaults.
 */
using System;
using System.Text;
using Ralrotix.User.Entities;
using Ralrotix.User.Services;
using Ralrotix.Utility;
using Xunit;

// INSERT … WHERE NOT EXISTS 在同一张表上并发执行时 InnoDB 会死锁，测试依次运行
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ralrotix.User.Tests
{
    /// <summary>
    /// 测试数据：每个测试用自己的用户，互不影响
    /// </summary>
    internal static class TestData
    {
        /// <summary>
        /// 注册一个新用户，邮箱以 domain 结尾
        /// </summary>
        internal static UserEntity NewUser(string domain = "user.test")
        {
            // A dashless GUID as the local part keeps each email unique, so the duplicate-email
            // rule never rejects a test user.
            var entity = new UserEntity
            {
                Email = Guid.NewGuid().ToString("N") + "@" + domain,
                Password = "secret",
                RealName = "测试",
                CreatedTime = DateTime.Now,
                LastLoginTime = DateTime.Now,
                LastActivityTime = DateTime.Now
            };
            // The new UserID is copied back, so callers can use the returned entity as a key for
            // further rows.
            entity.UserID = new UserService().Insert(entity);
            return entity;
        }

        /// <summary>
        /// 新增一个栏目，返回栏目编号
        /// </summary>
        internal static int NewColumn()
        {
            // The insert and LAST_INSERT_ID run in one batch, and the scalar result becomes the
            // new column id.
            return Convert.ToInt32(MySQLPlus.ExecuteScalar(new StringBuilder("INSERT INTO column_columns () VALUES (); SELECT LAST_INSERT_ID();")));
        }
    }
}
