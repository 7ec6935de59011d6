/*
 * Maps rows of the user_users table to UserEntity objects and back, with each method building its
 * SQL in a StringBuilder and handing it, plus a MySqlParameter array where values are bound, to a
 * single MySQLPlus call. The entity-reading methods select the same eleven columns in the same
 * order, so each maps ordinals 0 to 10 identically: NULL text becomes string.Empty, NULL flags
 * become false and NULL times become DateTime.Now. Exists, Insert and GetEntity(string) match on
 * Email, while Update, Delete and GetEntity(int) match on UserID. The class keeps no fields, so
 * its methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Ralrotix.User.Entities;
using Ralrotix.Utility;
using MySql.Data.MySqlClient;

namespace Ralrotix.User.Repositories
{
    /// <summary>
    /// 用户帐号信息数据层
    /// </summary>
    internal sealed class UserRepository
    {

        /// <summary>
        /// 判断用户是否存在
        /// </summary>
        /// <param name="Email">Email</param>
        /// <returns>是否存在</returns>
        internal bool Exists(string Email)
        {
            // Counts the rows whose Email matches. The scalar is turned into text and parsed, so
            // any count above zero yields true, including a count of 2 if two rows share an
            // address.
            var strSql = new StringBuilder();
            strSql.Append(" SELECT");
            strSql.Append("     COUNT(1)");
            strSql.Append(" FROM");
            strSql.Append("     user_users");
            strSql.Append(" WHERE");
            strSql.Append("     Email = ?Email");
            var parameters = new[] {
                new MySqlParameter("?Email", MySqlDbType.VarChar,128) 
			   };
            // Parameters are filled by array index, so the index must match the position used in
            // the array above.
            parameters[0].Value = Email;
            return int.Parse(MySQLPlus.ExecuteScalar(strSql, parameters).ToString()) > 0;
        }

        /// <summary>
        /// 写入 User Entity
        /// </summary>
        internal int Insert(UserEntity entity)
        {
            // Inserts only when no row already has this Email: INSERT ... SELECT FROM DUAL WHERE
            // NOT EXISTS produces no row to insert when the address is taken. The trailing SELECT
            // LAST_INSERT_ID() runs in the same batch, so the generated UserID comes from the same
            // connection that did the insert.
            var strSql = new StringBuilder();
            strSql.Append(" INSERT INTO user_users(");
            strSql.Append(" Email, Password, PasswordQuestion, PasswordAnswer, RealName, isLock, isVerify, CreatedTime, LastLoginTime, LastActivityTime");
            strSql.Append(" ) SELECT");
            // ?Email is used twice, here and in the NOT EXISTS check. Parameters bind by name, so
            // the single ?Email parameter feeds both places.
            strSql.Append(" ?Email,?Password,?PasswordQuestion,?PasswordAnswer, ?RealName, ?isLock,?isVerify,?CreatedTime,?LastLoginTime,?LastActivityTime");
            strSql.Append(" FROM DUAL");
            strSql.Append(" WHERE NOT EXISTS (");
            strSql.Append(" SELECT *");
            strSql.Append(" FROM user_users");
            strSql.Append(" WHERE Email = ?Email");
            strSql.Append(" );");
            strSql.Append(" SELECT LAST_INSERT_ID();");
            // The position of each parameter in this array fixes the index used in the assignments
            // below. A new column needs its parameter added here and a matching index assignment.
            var parameters = new[] {
				new MySqlParameter("?Email", MySqlDbType.VarChar,128), 
				new MySqlParameter("?Password", MySqlDbType.VarChar,128), 
				new MySqlParameter("?PasswordQuestion", MySqlDbType.VarChar,256), 
				new MySqlParameter("?PasswordAnswer", MySqlDbType.VarChar,256), 
				new MySqlParameter("?RealName", MySqlDbType.VarChar,256), 
				new MySqlParameter("?isLock", MySqlDbType.Bit), 
				new MySqlParameter("?isVerify", MySqlDbType.Bit), 
				new MySqlParameter("?CreatedTime", MySqlDbType.DateTime), 
				new MySqlParameter("?LastLoginTime", MySqlDbType.DateTime), 
				new MySqlParameter("?LastActivityTime",MySqlDbType.DateTime)
			   };
            parameters[0].Value = entity.Email;
            parameters[1].Value = entity.Password;
            parameters[2].Value = entity.PasswordQuestion;
            parameters[3].Value = entity.PasswordAnswer;
            parameters[4].Value = entity.RealName;
            parameters[5].Value = entity.isLock;
            parameters[6].Value = entity.isVerify;
            parameters[7].Value = entity.CreatedTime;
            parameters[8].Value = entity.LastLoginTime;
            parameters[9].Value = entity.LastActivityTime;
            // The INSERT returns no result set, so ExecuteScalar reads the first column of the
            // LAST_INSERT_ID() result, which is then parsed as the new id.
            return int.Parse(MySQLPlus.ExecuteScalar(strSql, parameters).ToString());
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        ///<param name="UserID">用户编号</param>
        /// <returns>是否成功</returns>
        internal bool Delete(params int[] UserID)
        {
            // Builds a parenthesised id list for IN. For ids {4, 7} it grows to "(4,7," and then,
            // after the trailing comma is cut, becomes "(4,7)".
            var WhereIn = new StringBuilder("(");
            foreach (var item in UserID)
            {
                //构造查询的id列表
                WhereIn.AppendFormat("{0},", item.ToString());
            }
            //去除最后一个逗号.
            if (WhereIn.Length > 1)
            {
                // The Length > 1 guard means only a trailing comma is removed. With no ids the
                // opening parenthesis stays, giving "()".
                WhereIn.Length -= 1;
            }
            WhereIn.Append(")");
            var strSql = new StringBuilder();
            strSql.Append(" DELETE FROM user_users");
            // The ids are ints written straight into the SQL text, so this statement carries no
            // parameters.
            strSql.AppendFormat(" WHERE UserID IN {0}", WhereIn.ToString());
            // True when at least one row was deleted, and false when none of the given ids
            // matched.
            return MySQLPlus.ExecuteNonQuery(strSql) > 0;
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        internal bool Update(UserEntity entity)
        {
            // Writes every column except UserID and Email from the entity. The caller should pass
            // a fully loaded entity, for example one from GetEntity, because any field left unset
            // overwrites the stored value.
            var strSql = new StringBuilder();
            strSql.Append(" UPDATE user_users SET ");
            strSql.Append(" Password = ?Password,");
            strSql.Append(" PasswordQuestion = ?PasswordQuestion,");
            strSql.Append(" PasswordAnswer = ?PasswordAnswer,");
            strSql.Append(" RealName = ?RealName,");
            strSql.Append(" isLock = ?isLock,");
            strSql.Append(" isVerify = ?isVerify,");
            strSql.Append(" CreatedTime = ?CreatedTime,");
            strSql.Append(" LastLoginTime = ?LastLoginTime,");
            strSql.Append(" LastActivityTime = ?LastActivityTime");
            strSql.Append(" WHERE UserID = ?UserID ");
            var parameters = new[] {
				new MySqlParameter("?UserID", MySqlDbType.Int32), 
				new MySqlParameter("?Password", MySqlDbType.VarChar,128), 
				new MySqlParameter("?PasswordQuestion", MySqlDbType.VarChar,256), 
				new MySqlParameter("?PasswordAnswer", MySqlDbType.VarChar,256), 
				new MySqlParameter("?RealName", MySqlDbType.VarChar,256), 
				new MySqlParameter("?isLock", MySqlDbType.Bit), 				
				new MySqlParameter("?isVerify", MySqlDbType.Bit), 
				new MySqlParameter("?CreatedTime", MySqlDbType.DateTime), 
				new MySqlParameter("?LastLoginTime", MySqlDbType.DateTime), 
				new MySqlParameter("?LastActivityTime",MySqlDbType.DateTime)
			   };
            // ?UserID sits at index 0 although it appears last in the SQL. Binding is by name, so
            // the order inside the SQL text does not matter, only the order within this array.
            parameters[0].Value = entity.UserID;
            parameters[1].Value = entity.Password;
            parameters[2].Value = entity.PasswordQuestion;
            parameters[3].Value = entity.PasswordAnswer;
            parameters[4].Value = entity.RealName;
            parameters[5].Value = entity.isLock;
            parameters[6].Value = entity.isVerify;
            parameters[7].Value = entity.CreatedTime;
            parameters[8].Value = entity.LastLoginTime;
            parameters[9].Value = entity.LastActivityTime;
            return MySQLPlus.ExecuteNonQuery(strSql, parameters) > 0;
        }

        /// <summary>
        /// 根据指定字段更新
        /// </summary>
        /// <param name="ColumnName">列名</param>
        /// <param name="ColumnValue">列值</param>
        /// <param name="UserID">用户编号</param>               
        /// <returns>bool</returns>
        public bool Update(string ColumnName, string ColumnValue, params int[] UserID)
        {
            // Builds the same "(id,id,...)" list that Delete builds, for the IN clause below.
            var WhereIn = new StringBuilder("(");
            foreach (var item in UserID)
            {
                //构造查询的id列表
                WhereIn.AppendFormat("{0},", item.ToString());
            }
            //去除最后一个逗号.
            if (WhereIn.Length > 1)
            {
                WhereIn.Length -= 1;
            }
            WhereIn.Append(")");
            var strSql = new StringBuilder();
            strSql.Append(" UPDATE user_users SET ");
            // ColumnName and ColumnValue are copied into the SQL text exactly as given, so the
            // value must arrive in SQL form. For example, ("isLock", "1") produces "isLock = 1",
            // while a text column needs its value quoted, such as "'name'".
            strSql.AppendFormat(" {0} = {1}", ColumnName, ColumnValue);
            strSql.AppendFormat(" WHERE UserID IN {0}", WhereIn.ToString());
            // No parameters are passed, since every value is already part of the text. The result
            // is true when at least one listed user was updated.
            return MySQLPlus.ExecuteNonQuery(strSql) > 0;
        }


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        /// <param name="UserID">用户编号</param>
        /// <returns>实例</returns>
        internal UserEntity GetEntity(int UserID)
        {
            // Loads one user by id and returns null when no row matches.
            var strSql = new StringBuilder();
            strSql.Append(" SELECT");
            strSql.Append("     UserID, Email, Password, PasswordQuestion, PasswordAnswer, RealName, isLock, isVerify, CreatedTime, LastLoginTime, LastActivityTime");
            strSql.Append(" FROM user_users ");
            strSql.Append(" WHERE UserID = ?UserID");
            var parameters = new[] {
				new MySqlParameter("?UserID", MySqlDbType.Int32)			
			};
            parameters[0].Value = UserID;

            // Stays null unless the reader returns a row, so callers must check for null before
            // use.
            UserEntity entity = null;
            using (var reader = MySQLPlus.ExecuteReader(strSql, parameters))
            {
                // Only the first row is read, since one UserID identifies one user.
                if (reader.Read())
                {
                    // NULL columns get defaults: text becomes string.Empty, isLock and isVerify
                    // become false, and the three times become the current local time.
                    entity = new UserEntity
                    {
                        UserID = reader.IsDBNull(0) ? 0 : reader.GetInt32(0),
                        Email = reader.IsDBNull(1) ? string.Empty : reader.GetString(1),
                        Password = reader.IsDBNull(2) ? string.Empty : reader.GetString(2),
                        PasswordQuestion = reader.IsDBNull(3) ? string.Empty : reader.GetString(3),
                        PasswordAnswer = reader.IsDBNull(4) ? string.Empty : reader.GetString(4),
                        RealName = reader.IsDBNull(5) ? string.Empty : reader.GetString(5),
                        isLock = !reader.IsDBNull(6) && reader.GetBoolean(6),
                        isVerify = !reader.IsDBNull(7) && reader.GetBoolean(7),
                        CreatedTime = reader.IsDBNull(8) ? DateTime.Now : reader.GetDateTime(8),
                        LastLoginTime = reader.IsDBNull(9) ? DateTime.Now : reader.GetDateTime(9),
                        LastActivityTime = reader.IsDBNull(10) ? DateTime.Now : reader.GetDateTime(10)
                    };
                }
            }
            // Either the mapped entity or null.
            return entity;
        }

        /// <summary>
        /// 根据用户电子邮件获取用户实体
        /// </summary>
        /// <param name="Email">电子邮件</param>
        /// <returns>实例</returns>
        internal UserEntity GetEntity(string Email)
        {
            // Looks up a user by Email with the same column mapping as the id overload.
            var strSql = new StringBuilder();
            strSql.Append(" SELECT");
            strSql.Append("     UserID, Email, Password, PasswordQuestion, PasswordAnswer, RealName, isLock, isVerify, CreatedTime, LastLoginTime, LastActivityTime");
            strSql.Append(" FROM user_users ");
            strSql.Append(" WHERE Email = ?Email");
            var parameters = new[] {							 
                new MySqlParameter("?Email", MySqlDbType.VarChar,128 )
			};
            parameters[0].Value = Email;

            UserEntity entity = null;
            // If several rows shared an Email, only the first row returned would be read. Insert's
            // NOT EXISTS check keeps new rows from duplicating an address.
            using (var reader = MySQLPlus.ExecuteReader(strSql, parameters))
            {
                if (reader.Read())
                {
                    entity = new UserEntity
                    {
                        UserID = reader.IsDBNull(0) ? 0 : reader.GetInt32(0),
                        Email = reader.IsDBNull(1) ? string.Empty : reader.GetString(1),
                        Password = reader.IsDBNull(2) ? string.Empty : reader.GetString(2),
                        PasswordQuestion = reader.IsDBNull(3) ? string.Empty : reader.GetString(3),
                        PasswordAnswer = reader.IsDBNull(4) ? string.Empty : reader.GetString(4),
                        RealName = reader.IsDBNull(5) ? string.Empty : reader.GetString(5),
                        isLock = !reader.IsDBNull(6) && reader.GetBoolean(6),
                        isVerify = !reader.IsDBNull(7) && reader.GetBoolean(7),
                        CreatedTime = reader.IsDBNull(8) ? DateTime.Now : reader.GetDateTime(8),
                        LastLoginTime = reader.IsDBNull(9) ? DateTime.Now : reader.GetDateTime(9),
                        LastActivityTime = reader.IsDBNull(10) ? DateTime.Now : reader.GetDateTime(10)
                    };
                }
            }
            // Null when no row has this Email.
            return entity;
        }

        /// <summary>
        /// 获得数量
        /// </summary>
        /// <param name="strWhere">查询条件</param>
        /// <returns>数量</returns>
        internal int GetListCount(string strWhere)
        {
            // Counts users matching a raw SQL condition, using the same strWhere form that GetList
            // accepts.
            var strSql = new StringBuilder();
            strSql.Append(" SELECT");
            strSql.Append("     Count(*)");
            strSql.Append(" FROM");
            strSql.Append("     user_users");
            // Null or empty strWhere counts the whole table.
            if (!string.IsNullOrEmpty(strWhere))
            {
                // strWhere is appended as raw SQL after WHERE, so it must already be a valid
                // condition on user_users columns.
                strSql.Append(" WHERE " + strWhere); //查询条件
            }
            // The count comes back as an object and is parsed through its text form.
            return int.Parse(MySQLPlus.ExecuteScalar(strSql).ToString());
        }

        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="strWhere">表达式</param>
        /// <returns>列表</returns>
        internal IList<UserEntity> GetList(string strWhere)
        {
            // Returns every matching user, newest first, with the shared eleven-column mapping.
            var strSql = new StringBuilder();
            strSql.Append(" SELECT");
            strSql.Append("     UserID, Email, Password, PasswordQuestion, PasswordAnswer, RealName, isLock, isVerify, CreatedTime, LastLoginTime, LastActivityTime");
            strSql.Append(" FROM");
            strSql.Append("     user_users");
            // strWhere must not be null here, because Trim is called on it. Pass an empty or blank
            // string for no filter.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" WHERE " + strWhere); //查询条件
            }
            // A fixed sort on registration time, newest first.
            strSql.Append(" ORDER BY CreatedTime DESC");
            var list = new List<UserEntity>();
            using (var reader = MySQLPlus.ExecuteReader(strSql))
            {
                while (reader.Read())
                {
                    // Same NULL defaults as GetEntity.
                    var entity = new UserEntity
                    {
                        UserID = reader.IsDBNull(0) ? 0 : reader.GetInt32(0),
                        Email = reader.IsDBNull(1) ? string.Empty : reader.GetString(1),
                        Password = reader.IsDBNull(2) ? string.Empty : reader.GetString(2),
                        PasswordQuestion = reader.IsDBNull(3) ? string.Empty : reader.GetString(3),
                        PasswordAnswer = reader.IsDBNull(4) ? string.Empty : reader.GetString(4),
                        RealName = reader.IsDBNull(5) ? string.Empty : reader.GetString(5),
                        isLock = !reader.IsDBNull(6) && reader.GetBoolean(6),
                        isVerify = !reader.IsDBNull(7) && reader.GetBoolean(7),
                        CreatedTime = reader.IsDBNull(8) ? DateTime.Now : reader.GetDateTime(8),
                        LastLoginTime = reader.IsDBNull(9) ? DateTime.Now : reader.GetDateTime(9),
                        LastActivityTime = reader.IsDBNull(10) ? DateTime.Now : reader.GetDateTime(10)
                    };
                    list.Add(entity);
                }
            }
            // An empty list, not null, when nothing matches.
            return list;
        }

        /// <summary>
        /// 获得前几行数据
        /// </summary>
        /// <param name="Top">前几行</param>
        /// <param name="strWhere">表达式</param>
        /// <param name="filedOrder">排序字段</param>
        /// <returns>列表</returns>
        internal IList<UserEntity> GetList(int Top, string strWhere, string filedOrder)
        {
            // Returns at most Top users matching strWhere, in the given order or newest first.
            var strSql = new StringBuilder();
            strSql.Append(" SELECT ");
            strSql.Append("     UserID, Email, Password, PasswordQuestion, PasswordAnswer, RealName, isLock, isVerify, CreatedTime, LastLoginTime, LastActivityTime");
            strSql.Append(" FROM user_users ");
            // As in GetList(string), strWhere must be non-null, and a blank value means no WHERE.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" WHERE " + strWhere);
            }
            // filedOrder is appended raw after ORDER BY, for example "RealName ASC". Null or empty
            // falls back to CreatedTime DESC.
            if (!string.IsNullOrEmpty(filedOrder))
            {
                strSql.Append(" ORDER BY " + filedOrder);
            }
            else
            {
                strSql.Append(" ORDER BY CreatedTime DESC");
            }
            // Top of 0 or below means no LIMIT, so every matching row is returned. Top = 10
            // appends "LIMIT 0,10", the first ten rows of the chosen order.
            if (Top > 0)
            {
                strSql.AppendFormat("   LIMIT 0,{0}", Top);
            }
            // Rows are mapped in reader order, so the list keeps the ORDER BY sequence.
            var list = new List<UserEntity>();
            using (var reader = MySQLPlus.ExecuteReader(strSql))
            {
                while (reader.Read())
                {
                    var entity = new UserEntity
                    {
                        UserID = reader.IsDBNull(0) ? 0 : reader.GetInt32(0),
                        Email = reader.IsDBNull(1) ? string.Empty : reader.GetString(1),
                        Password = reader.IsDBNull(2) ? string.Empty : reader.GetString(2),
                        PasswordQuestion = reader.IsDBNull(3) ? string.Empty : reader.GetString(3),
                        PasswordAnswer = reader.IsDBNull(4) ? string.Empty : reader.GetString(4),
                        RealName = reader.IsDBNull(5) ? string.Empty : reader.GetString(5),
                        isLock = !reader.IsDBNull(6) && reader.GetBoolean(6),
                        isVerify = !reader.IsDBNull(7) && reader.GetBoolean(7),
                        CreatedTime = reader.IsDBNull(8) ? DateTime.Now : reader.GetDateTime(8),
                        LastLoginTime = reader.IsDBNull(9) ? DateTime.Now : reader.GetDateTime(9),
                        LastActivityTime = reader.IsDBNull(10) ? DateTime.Now : reader.GetDateTime(10)
                    };
                    list.Add(entity);
                }
            }
            return list;
        }

        /// <summary>
        /// 获得分页数据
        /// </summary>
        /// <param name="strWhere">表达式</param>
        /// <param name="filedOrder">排序字段</param>
        /// <param name="PageIndex">页码</param>
        /// <param name="PageSize">数量</param>
        /// <returns>列表</returns>
        internal IList<UserEntity> GetList(string strWhere, string filedOrder, int PageIndex, int PageSize)
        {
            // Page-based variant: filters, sorts, then slices one page with LIMIT offset,count.
            var strSql = new StringBuilder();
            strSql.Append(" SELECT");
            strSql.Append("     UserID, Email, Password, PasswordQuestion, PasswordAnswer, RealName, isLock, isVerify, CreatedTime, LastLoginTime, LastActivityTime");
            strSql.Append(" FROM");
            strSql.Append("     user_users ");
            // Here null strWhere is accepted, since IsNullOrEmpty guards it, unlike the other two
            // GetList overloads.
            if (!string.IsNullOrEmpty(strWhere))
            {
                strSql.Append(" WHERE " + strWhere);
            }
            if (!string.IsNullOrEmpty(filedOrder))
            {
                strSql.Append(" ORDER BY " + filedOrder);
            }
            else
            {
                strSql.Append(" ORDER BY CreatedTime DESC");
            }
            // PageIndex counts from 1. For PageIndex 3 and PageSize 20, the offset is (3 - 1) * 20
            // = 40, giving "LIMIT 40,20", which is rows 41 to 60. If either value is 0, no LIMIT
            // is added and all matching rows come back.
            if (PageIndex != 0 && PageSize != 0)
            {
                strSql.AppendFormat("   LIMIT {0},{1}", (PageIndex - 1) * PageSize, PageSize);
            }
            // A page past the last row yields an empty list.
            var list = new List<UserEntity>();
            using (var reader = MySQLPlus.ExecuteReader(strSql))
            {
                while (reader.Read())
                {
                    var entity = new UserEntity
                    {
                        UserID = reader.IsDBNull(0) ? 0 : reader.GetInt32(0),
                        Email = reader.IsDBNull(1) ? string.Empty : reader.GetString(1),
                        Password = reader.IsDBNull(2) ? string.Empty : reader.GetString(2),
                        PasswordQuestion = reader.IsDBNull(3) ? string.Empty : reader.GetString(3),
                        PasswordAnswer = reader.IsDBNull(4) ? string.Empty : reader.GetString(4),
                        RealName = reader.IsDBNull(5) ? string.Empty : reader.GetString(5),
                        isLock = !reader.IsDBNull(6) && reader.GetBoolean(6),
                        isVerify = !reader.IsDBNull(7) && reader.GetBoolean(7),
                        CreatedTime = reader.IsDBNull(8) ? DateTime.Now : reader.GetDateTime(8),
                        LastLoginTime = reader.IsDBNull(9) ? DateTime.Now : reader.GetDateTime(9),
                        LastActivityTime = reader.IsDBNull(10) ? DateTime.Now : reader.GetDateTime(10)
                    };
                    list.Add(entity);
                }
            }
            return list;
        }

        /// <summary>
        /// 获得结果数据集
        /// </summary>
        /// <returns>数据表</returns>
        internal DataTable GetDataTable()
        {
            // Builds a display table of all users with column headers aliased to readable names,
            // and adds each user's district from user_userinfo. Password is not selected.
            var strSql = new StringBuilder();
            strSql.Append(" SELECT");
            strSql.Append("     u.UserID AS '用户编号', u.Email AS '电子邮箱', u.PasswordQuestion AS '密码问题', u.PasswordAnswer AS '密码答案', u.RealName AS '真实姓名',");
            strSql.Append("     u.isLock AS '是否锁定', u.isVerify AS '是否验证',");
            strSql.Append("     u.CreatedTime AS '注册时间', u.LastLoginTime AS '最后登录时间', u.LastActivityTime AS '最后活动时间'");
            // The district value comes from the joined user_userinfo row.
            strSql.Append(",     ui.UserInfoValue AS '所在地区'");
            strSql.Append(" FROM");
            strSql.Append("     user_users AS u ");
            // LEFT JOIN keeps users who have no district row; their district column is NULL. The
            // enum is cast to int, so its numeric value is written into the SQL text.
            strSql.AppendFormat(" LEFT JOIN user_userinfo AS ui ON ui.UserID = u.UserID AND ui.UserInfoKey = {0}", (int)UserInfoKeyEnum.District);
            // Grouping by u.UserID gives one output row per user, even when several user_userinfo
            // rows match the join.
            strSql.Append(" GROUP BY u.UserID ");
            // The whole table is returned in one DataTable, with no filter or paging.
            return MySQLPlus.ExecuteDataTable(strSql);

        }

    }
}
