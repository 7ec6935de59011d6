/*
 * Tests UserInfoService, which keeps one value per user and key. It also tests the parts of
 * UserEntity that read those values: UserDetail, served through UserInfoCache, and Permission,
 * built from the user's tags.
 */
using System;
using Ralrotix.User.Caches;
using Ralrotix.User.Entities;
using Ralrotix.User.Services;
using Xunit;

namespace Ralrotix.User.Tests
{
    public class UserInfoTests
    {
        private readonly UserInfoService service = new UserInfoService();

        private int SetDistrict(int userID, string code)
        {
            return service.Insert(new UserInfoEntity { UserID = userID, UserInfoKey = UserInfoKeyEnum.District, UserInfoValue = code, CreatedTime = DateTime.Now });
        }

        [Fact]
        public void UserInfo_IsAdded_Read_And_Deleted()
        {
            var user = TestData.NewUser();
            // The first value stored for a key gets a positive id.
            Assert.True(SetDistrict(user.UserID, "440305") > 0);
            Assert.Equal("440305", service.GetEntity(user.UserID, UserInfoKeyEnum.District).UserInfoValue);
            Assert.Single(service.GetList(string.Format("UserID = {0}", user.UserID)));

            // Delete takes the user id here and removes that user's info rows, after which the
            // lookup returns null.
            Assert.True(service.Delete(user.UserID));
            Assert.Null(service.GetEntity(user.UserID, UserInfoKeyEnum.District));
        }

        [Fact]
        public void Rules_NoSecondValueForAKey_UserZero_CheckedWhere()
        {
            var user = TestData.NewUser();
            SetDistrict(user.UserID, "440305");
            // A second value for the same key returns 0 and leaves the first value in place, as
            // the next assertion shows.
            Assert.Equal(0, SetDistrict(user.UserID, "110105"));
            Assert.Equal("440305", service.GetEntity(user.UserID, UserInfoKeyEnum.District).UserInfoValue);
            // User 0 has no info rows, so the lookup gives null.
            Assert.Null(service.GetEntity(0, UserInfoKeyEnum.District));
            Assert.Empty(service.GetList(string.Format("UserID = {0} -- x", user.UserID)));
        }

        [Fact]
        public void UserDetail_IsServedFromTheCacheOnTheNextCall()
        {
            var user = TestData.NewUser();
            SetDistrict(user.UserID, "440305");
            Assert.Equal("440305", new UserEntity { UserID = user.UserID }.UserDetail["District"]);

            // After the row is deleted, UserDetail still reports 440305 and the cache holds one
            // entry for the user. So the first read stored the details in the cache, and the
            // second read was answered from it.
            service.Delete(user.UserID);
            Assert.Equal("440305", new UserEntity { UserID = user.UserID }.UserDetail["District"]);
            Assert.Single(new UserInfoCache().GetUserInfo(user.UserID));
        }

        [Fact]
        public void Permission_JoinsTheUsersIdentityTags()
        {
            var user = TestData.NewUser();
            // With no tags Permission is empty, and once tag 1 is added a new entity reports 管理员.
            // So Permission is read from the user's tags on each entity.
            Assert.Equal(string.Empty, new UserEntity { UserID = user.UserID }.Permission);

            new TagService().Insert(new TagEntity { UserID = user.UserID, TagID = 1, CreatedTime = DateTime.Now });
            Assert.Equal("管理员", new UserEntity { UserID = user.UserID }.Permission);
        }
    }
}
