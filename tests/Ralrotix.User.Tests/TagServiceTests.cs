/*
 * Covers TagService, which stores user-tag rows, with the same pattern: a fresh user per test and
 * inserts through the Tag helper. The tests then check existence, reads, updates, counting, the
 * three listing forms, and the rules on duplicate tags and on where and order text.
 */
using System;
using System.Linq;
using Ralrotix.User.Entities;
using Ralrotix.User.Services;
using Xunit;

namespace Ralrotix.User.Tests
{
    public class TagServiceTests
    {
        private readonly TagService service = new TagService();

        /// <summary>
        /// Gives the user tag 1, which the listing test expects to read back with the description
        /// 管理员. It returns the id from Insert, or 0 when the user already has that tag.
        /// </summary>
        private int Tag(int userID)
        {
            return service.Insert(new TagEntity { UserID = userID, TagID = 1, CreatedTime = DateTime.Now });
        }

        [Fact]
        public void UserTag_IsAdded_Read_Updated_And_Deleted()
        {
            var user = TestData.NewUser();
            var id = Tag(user.UserID);
            Assert.True(service.Exists(id));

            var entity = service.GetEntity(id);
            Assert.Equal(1, entity.TagID);
            // Moving the row to another fresh user checks that Update writes UserID and not only
            // TagID.
            entity.UserID = TestData.NewUser().UserID;
            Assert.True(service.Update(entity));
            Assert.Equal(entity.UserID, service.GetEntity(id).UserID);

            Assert.True(service.Delete(id));
            Assert.False(service.Exists(id));
        }

        [Fact]
        public void List_Count_All_Top_And_Paged()
        {
            var user = TestData.NewUser();
            var id = Tag(user.UserID);
            var where = string.Format("ut.UserID = {0}", user.UserID);

            Assert.Equal(1, service.GetListCount(where));
            // Description is never set on insert, so this checks that the listing fills it in from
            // tag 1.
            Assert.Equal("管理员", service.GetList(where).Single().Description);
            Assert.Equal(id, service.GetList(5, where, "ut.UserTagID").Single().UserTagID);
            Assert.Equal(id, service.GetList(string.Format("UserID = {0}", user.UserID), "UserTagID", 1, 10).Single().UserTagID);
        }

        [Fact]
        public void Rules_NoSecondTag_CheckedWhereAndOrder_NoIds()
        {
            var user = TestData.NewUser();
            Tag(user.UserID);
            Assert.Equal(0, Tag(user.UserID));
            var where = string.Format("ut.UserID = {0}", user.UserID);
            Assert.Equal(1, service.GetListCount(where));

            // Each variant adds a statement separator or a line comment to the where or order
            // text, and the service returns 0 or an empty list instead of running it.
            Assert.Equal(0, service.GetListCount(where + "; DELETE FROM user_usertags"));
            Assert.Empty(service.GetList(where + " -- x"));
            Assert.Empty(service.GetList(5, where + " -- x", "ut.UserTagID"));
            Assert.Empty(service.GetList(string.Format("UserID = {0}", user.UserID), "UserTagID -- x", 1, 10));
            Assert.Empty(service.GetList(string.Format("UserID = {0} -- x", user.UserID), "UserTagID", 1, 10));
            // An order list of thirty repeated columns is refused too, even with no comment marker
            // in it.
            Assert.Empty(service.GetList(string.Format("UserID = {0}", user.UserID), string.Join(",", Enumerable.Repeat("UserTagID", 30)), 1, 10));
            // Delete called with no ids returns false.
            Assert.False(service.Delete());
        }
    }
}
