/*
 * Exercises ColumnService against a live database. Each test registers its own user through
 * TestData and inserts user-column rows, then checks the service's insert, read, update and
 * delete, its counting and three listing forms, and its rules on duplicate rows and on where and
 * order text.
 */
using System.Linq;
using Ralrotix.User.Entities;
using Ralrotix.User.Services;
using Xunit;

namespace Ralrotix.User.Tests
{
    public class ColumnServiceTests
    {
        private readonly ColumnService service = new ColumnService();

        [Fact]
        public void UserColumn_IsAdded_Read_Updated_And_Deleted()
        {
            var user = TestData.NewUser();
            // Insert returns the new UserColumnID, and a positive value means the row was written.
            var id = service.Insert(new ColumnEntity { UserID = user.UserID, ColumnID = TestData.NewColumn() });
            Assert.True(id > 0);

            var entity = service.GetEntity(id);
            entity.ColumnID = TestData.NewColumn();
            Assert.True(service.Update(entity));
            // Reading again from the service confirms that Update stored the change, not only the
            // local entity.
            Assert.Equal(entity.ColumnID, service.GetEntity(id).ColumnID);

            Assert.True(service.Delete(id));
            Assert.Null(service.GetEntity(id));
        }

        [Fact]
        public void List_Count_All_Top_And_Paged_SkipMissingColumns()
        {
            var user = TestData.NewUser();
            var id = service.Insert(new ColumnEntity { UserID = user.UserID, ColumnID = TestData.NewColumn() });
            // ColumnID -1 matches no column row, so the count and lists below are expected to
            // leave this row out and report just the first one.
            service.Insert(new ColumnEntity { UserID = user.UserID, ColumnID = -1 });
            var where = string.Format("uc.UserID = {0}", user.UserID);

            Assert.Equal(1, service.GetListCount(where));
            Assert.Equal(id, service.GetList(where).Single().UserColumnID);
            Assert.Equal(id, service.GetList(5, where, "uc.UserColumnID").Single().UserColumnID);
            // The paged overload takes where and order text without the uc prefix, then page 1
            // with page size 1.
            Assert.Equal(id, service.GetList(string.Format("UserID = {0}", user.UserID), "UserColumnID", 1, 1).Single().UserColumnID);
        }

        [Fact]
        public void Rules_NoSecondColumn_CheckedWhereAndOrder_NoIds()
        {
            var entity = new ColumnEntity { UserID = TestData.NewUser().UserID, ColumnID = TestData.NewColumn() };
            service.Insert(entity);
            // Inserting the same user and column a second time returns 0 instead of a new id.
            Assert.Equal(0, service.Insert(entity));
            // A where fragment that carries a second statement is refused, so the count is 0
            // although the user has one row.
            Assert.Equal(0, service.GetListCount(string.Format("uc.UserID = {0}; DELETE FROM user_usercolumns", entity.UserID)));
            Assert.Empty(service.GetList(string.Format("UserID = {0} -- x", entity.UserID), "UserColumnID", 1, 1));
            Assert.Empty(service.GetList(string.Format("UserID = {0}", entity.UserID), "UserColumnID -- x", 1, 1));
            var where = string.Format("uc.UserID = {0} -- x", entity.UserID);
            Assert.Empty(service.GetList(where));
            Assert.Empty(service.GetList(5, where, "uc.UserColumnID"));
            // Delete called with no ids returns false.
            Assert.False(service.Delete());
        }
    }
}
