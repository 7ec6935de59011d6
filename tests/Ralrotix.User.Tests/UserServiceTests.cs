/*
 * Tests UserService: registration, reads by id and by email, full and single-column updates,
 * deletion, and listing in three forms. It also covers the checks on where and order text, and the
 * export from GetDataTable, which uses Chinese column headings and turns district codes into
 * addresses.
 */
using System;
using System.Data;
using System.Linq;
using Ralrotix.User.Entities;
using Ralrotix.User.Services;
using Xunit;

namespace Ralrotix.User.Tests
{
    public class UserServiceTests
    {
        private readonly UserService service = new UserService();

        [Fact]
        public void Account_IsRegistered_Read_Updated_And_Deleted()
        {
            var user = TestData.NewUser();
            Assert.True(user.UserID > 0);
            Assert.True(service.Exists(user.Email));
            Assert.Equal(user.Email, service.GetEntity(user.UserID).Email);

            var entity = service.GetEntity(user.Email);
            entity.RealName = "李四";
            entity.isVerify = true;
            Assert.True(service.Update(entity));
            Assert.True(service.GetEntity(user.UserID).isVerify);
            // This Update overload writes one column, named by the first argument, for the given
            // user. The value is passed as SQL text, here a quoted string literal.
            Assert.True(service.Update("RealName", "'王五'", user.UserID));
            Assert.Equal("王五", service.GetEntity(user.UserID).RealName);

            Assert.True(service.Delete(user.UserID));
            Assert.Null(service.GetEntity(user.UserID));
        }

        [Fact]
        public void Account_Rules_EmptyEmail_DuplicateEmail_CheckedWhereAndOrder_NoIds()
        {
            var user = TestData.NewUser();
            // An empty email is never reported as existing.
            Assert.False(service.Exists(string.Empty));
            // Inserting an entity whose email is already registered returns 0.
            Assert.Equal(0, service.Insert(user));
            Assert.Equal(1, service.GetListCount(string.Format("Email = '{0}'", user.Email)));
            var where = string.Format("Email = '{0}' -- x", user.Email);
            // The same condition with a trailing line comment counts 0, so the check looks at the
            // text itself and not at what it would match.
            Assert.Equal(0, service.GetListCount(where));
            Assert.Empty(service.GetList(where));
            Assert.Empty(service.GetList(5, where, "UserID"));
            Assert.Empty(service.GetList(string.Format("Email = '{0}'", user.Email), "UserID -- x", 1, 1));
            Assert.False(service.Delete());
        }

        [Fact]
        public void List_All_Top_And_Paged()
        {
            // A random domain keeps these three users apart from all others, so the LIKE pattern
            // matches exactly them.
            var domain = Guid.NewGuid().ToString("N") + ".test";
            var ids = Enumerable.Range(0, 3).Select(i => TestData.NewUser(domain).UserID).ToArray();
            var where = string.Format("Email LIKE '%@{0}'", domain);

            Assert.Equal(3, service.GetListCount(where));
            Assert.Equal(ids.OrderBy(id => id), service.GetList(where).Select(u => u.UserID).OrderBy(id => id));
            // The top-N overload returns the first 2 rows in the given order. With ids sorted
            // descending, those are the last two users, newest first.
            Assert.Equal(new[] { ids[2], ids[1] }, service.GetList(2, where, "UserID DESC").Select(u => u.UserID));
            // In the paged overload the third argument is the page and the fourth the page size.
            // Page 2 with size 1 in ascending id order is therefore the second user.
            Assert.Equal(new[] { ids[1] }, service.GetList(where, "UserID", 2, 1).Select(u => u.UserID));
        }

        [Fact]
        public void Export_TurnsDistrictCodeIntoAddress()
        {
            var infoService = new UserInfoService();
            var withDistrict = TestData.NewUser();
            var unknownDistrict = TestData.NewUser();
            var noDistrict = TestData.NewUser();
            infoService.Insert(new UserInfoEntity { UserID = withDistrict.UserID, UserInfoKey = UserInfoKeyEnum.District, UserInfoValue = "440305", CreatedTime = DateTime.Now });
            infoService.Insert(new UserInfoEntity { UserID = unknownDistrict.UserID, UserInfoKey = UserInfoKeyEnum.District, UserInfoValue = "999999", CreatedTime = DateTime.Now });

            // Rows are keyed by the 用户编号 column, so each test user can be found in the full
            // export.
            var rows = service.GetDataTable().Rows.Cast<DataRow>().ToDictionary(r => Convert.ToInt32(r["用户编号"]));
            Assert.Equal(withDistrict.Email, rows[withDistrict.UserID]["电子邮箱"]);
            // A known code becomes province, city and district joined by spaces, an unknown code
            // such as 999999 passes through unchanged, and a user with no District row gets an
            // empty string.
            Assert.Equal("广东省 深圳市 南山区", rows[withDistrict.UserID]["所在地区"]);
            Assert.Equal("999999", rows[unknownDistrict.UserID]["所在地区"]);
            Assert.Equal(string.Empty, rows[noDistrict.UserID]["所在地区"]);
        }
    }
}
