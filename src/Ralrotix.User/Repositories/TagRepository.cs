/*
 * Reads and writes rows of user_usertags, which link users to tags, through MySQLPlus helper
 * calls. Single-row methods bind values as MySQL parameters, while Delete and the list methods
 * splice id lists, caller-supplied WHERE text and ORDER BY text into the SQL string. The count
 * query and the first two list queries join tag_tags (alias t) and tag_categories (alias c) onto
 * user_usertags (alias ut), so their filters can test tag and category columns. The paged list
 * reads user_usertags alone. Null columns in every reader become 0, an empty string or the current
 * time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Ralrotix.Utility;
using Ralrotix.Utility.Text;
using Ralrotix.User.Entities;
using MySql.Data.MySqlClient;

namespace Ralrotix.User.Repositories
{
    /// <summary>
    /// 数据访问类:TagEntity
    /// </summary>
    internal sealed class TagRepository
    {
        #region 基本方法
        
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        internal bool Exists(int UserTagID)
        {
            // COUNT(1) returns one row even when nothing matches, so the scalar's text always
            // parses as an int and the result is true when at least one row has this UserTagID.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" SELECT");
            strSql.Append("     COUNT(1)");
            strSql.Append(" FROM");
            strSql.Append("     user_usertags");
            strSql.Append(" WHERE");
            strSql.Append("     UserTagID = ?UserTagID");
            MySqlParameter[] parameters = {
					new MySqlParameter("?UserTagID", MySqlDbType.Int32)			};
            parameters[0].Value = UserTagID;
            return int.Parse( MySQLPlus.ExecuteScalar(strSql, parameters).ToString() ) > 0;
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        internal int Insert(TagEntity entity)
        {
            // Adds the link only when this UserID and TagID pair is not already stored: SELECT
            // FROM DUAL yields one row when NOT EXISTS holds and none otherwise, so a duplicate
            // pair inserts nothing.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" INSERT INTO user_usertags(");
            strSql.Append(" UserID,TagID,CreatedTime");
            strSql.Append(" ) SELECT");
            strSql.Append(" ?UserID,?TagID,?CreatedTime");
            strSql.Append(" FROM DUAL");
            strSql.Append(" WHERE NOT EXISTS (");
            strSql.Append(" SELECT *");
            strSql.Append(" FROM user_usertags");
            strSql.Append(" WHERE UserID = ?UserID AND TagID = ?TagID");
            strSql.Append(" );");
            // Returns the id generated by the insert; when nothing was inserted, LAST_INSERT_ID()
            // keeps the value the connection last generated, which is 0 if it has inserted nothing
            // before.
            strSql.Append(" SELECT LAST_INSERT_ID();");
            MySqlParameter[] parameters = {
					new MySqlParameter("?UserID", MySqlDbType.Int32),
					new MySqlParameter("?TagID", MySqlDbType.Int32),
					new MySqlParameter("?CreatedTime", MySqlDbType.DateTime)};
            parameters[0].Value = entity.UserID;
            parameters[1].Value = entity.TagID;
            parameters[2].Value = entity.CreatedTime;

            object obj = MySQLPlus.ExecuteScalar(strSql, parameters);
            // A null scalar maps to 0; otherwise the scalar's text is parsed as the id.
            if (obj != null)
            {
                return int.Parse(obj.ToString());
            }
            else
            {
                return 0;
            }
            
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        internal bool Delete(params int[] UserTagID)
        {
            // Builds a parenthesised id list for IN: ids 3 and 8 give '(3,8,' and the trailing
            // comma is cut to '(3,8)'. The Length > 1 test keeps the opening '(' when no ids are
            // passed. Ints format as digits with an optional minus sign, so the ids are spliced in
            // without parameters.
            StringBuilder where = new StringBuilder("(");
            foreach (int id in UserTagID)
            {
                where.AppendFormat("{0},", id.ToString()); 
            }
            if (where.Length > 1)
                where.Length -= 1;
            where.Append(")");
            StringBuilder strSql=new StringBuilder();
            strSql.Append(" DELETE FROM user_usertags");
            strSql.AppendFormat(" WHERE UserTagID IN {0}", where.ToString());
            // True when at least one of the listed rows was deleted, not necessarily all of them.
            return MySQLPlus.ExecuteNonQuery(strSql) > 0;
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        internal bool Update(TagEntity entity)
        {
            // Overwrites UserID, TagID and CreatedTime of the row matched by entity.UserTagID;
            // unlike Insert, it does not check whether the new pair already exists on another row.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" UPDATE user_usertags SET ");
            strSql.Append(" UserID = ?UserID,");
            strSql.Append(" TagID = ?TagID,");
            strSql.Append(" CreatedTime = ?CreatedTime");
            strSql.Append(" WHERE UserTagID = ?UserTagID ");
            MySqlParameter[] parameters = {
					new MySqlParameter("?UserTagID", MySqlDbType.Int32),
					new MySqlParameter("?UserID", MySqlDbType.Int32),
					new MySqlParameter("?TagID", MySqlDbType.Int32),
					new MySqlParameter("?CreatedTime", MySqlDbType.DateTime)};
            // Parameters bind by name, so their order in the array need not match their order in
            // the SQL.
            parameters[0].Value = entity.UserTagID;
            parameters[1].Value = entity.UserID;
            parameters[2].Value = entity.TagID;
            parameters[3].Value = entity.CreatedTime;

            return MySQLPlus.ExecuteNonQuery(strSql, parameters) > 0;          
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        internal TagEntity GetEntity(int UserTagID)
        {
            // Looks up one link by its key and returns null when no row matches; Description is
            // not selected, so it is not set here.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" SELECT UserTagID, UserID, TagID, CreatedTime");
            strSql.Append(" FROM user_usertags ");
            strSql.Append(" WHERE UserTagID = ?UserTagID");
            MySqlParameter[] parameters = {
					new MySqlParameter("?UserTagID", MySqlDbType.Int32)			};
            parameters[0].Value = UserTagID;

            TagEntity model = null;
            using (MySqlDataReader reader = MySQLPlus.ExecuteReader(strSql, parameters))
            {
                if (reader.Read())
                {                    
                    // Null id columns become 0 and a null CreatedTime becomes the current time.
                    model = new TagEntity
                    {
                        UserTagID = reader.IsDBNull(0) ? 0 : reader.GetInt32(0),
                        UserID = reader.IsDBNull(1) ? 0 : reader.GetInt32(1),
                        TagID = reader.IsDBNull(2) ? 0 : reader.GetInt32(2),
                        CreatedTime = reader.IsDBNull(3) ? DateTime.Now : reader.GetDateTime(3)
                        
                    };
                }
            }
            return model; 
        }

        /// <summary>
        /// 获得总记录数
        /// </summary>
        internal int GetListCount(string strWhere)
        {
            // Counts only links that survive both inner joins, so a link whose tag row or category
            // row is missing is not counted. strWhere may test columns through the aliases ut, t
            // and c, and a null or empty filter counts every joined row.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" SELECT");
            strSql.Append("     Count(*)");
            strSql.Append(" FROM");
            strSql.Append("     user_usertags AS ut ");
            strSql.Append("     INNER JOIN tag_tags AS t");
            strSql.Append("     ON t.TagID = ut.TagID");
            strSql.Append("     INNER JOIN tag_categories AS c");
            strSql.Append("     ON c.CategoryID = t.CategoryID");
            if (!string.IsNullOrEmpty(strWhere))
            {
                strSql.Append(" WHERE " + strWhere);
            }
            return int.Parse( MySQLPlus.ExecuteScalar(strSql).ToString()  );
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        internal IList<TagEntity> GetList(string strWhere)
        {
            // Only this overload selects t.Description and fills it on each entity. Trim is called
            // on strWhere, so it must be non-null; a blank filter lists every joined row.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" SELECT");
            strSql.Append("     ut.UserTagID,ut.UserID,ut.TagID,ut.CreatedTime,t.Description");
            strSql.Append(" FROM");
            strSql.Append("     user_usertags AS ut ");
            strSql.Append("     INNER JOIN tag_tags AS t");
            strSql.Append("     ON t.TagID = ut.TagID");
            strSql.Append("     INNER JOIN tag_categories AS c");
            strSql.Append("     ON c.CategoryID = t.CategoryID");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" WHERE " + strWhere);
            }
            // Newest links come first.
            strSql.Append(" ORDER BY CreatedTime DESC");
            List<TagEntity> list = new List<TagEntity>();
            using (MySqlDataReader reader = MySQLPlus.ExecuteReader(strSql))
            {
                while (reader.Read())
                {
                    TagEntity model = new TagEntity
                    {
                        UserTagID = reader.IsDBNull(0) ? 0 : reader.GetInt32(0),
                        UserID = reader.IsDBNull(1) ? 0 : reader.GetInt32(1),
                        TagID = reader.IsDBNull(2) ? 0 : reader.GetInt32(2),
                        CreatedTime = reader.IsDBNull(3) ? DateTime.Now : reader.GetDateTime(3),
                        Description = reader.IsDBNull(4) ? string.Empty : reader.GetString(4)
                    };
                    list.Add(model);
                }
            }
            return list;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        internal IList<TagEntity> GetList(int Top, string strWhere, string filedOrder)
        {
            // Uses the same joins as GetListCount but does not fill Description; a non-empty
            // filedOrder replaces the default newest-first order verbatim and must name columns
            // through the aliases.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" SELECT");
            strSql.Append("     ut.UserTagID,ut.UserID,ut.TagID,ut.CreatedTime");
            strSql.Append(" FROM");
            strSql.Append("     user_usertags AS ut ");
            strSql.Append("     INNER JOIN tag_tags AS t");
            strSql.Append("     ON t.TagID = ut.TagID");
            strSql.Append("     INNER JOIN tag_categories AS c");
            strSql.Append("     ON c.CategoryID = t.CategoryID");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" WHERE " + strWhere);
            }
            if (!string.IsNullOrEmpty(filedOrder))
            {
                strSql.Append(" ORDER BY " + filedOrder);
            }
            else
            {
                strSql.Append(" ORDER BY ut.CreatedTime DESC");
            }
            // A Top of 0 or less returns every match; Top 10 appends LIMIT 0,10, the first ten
            // rows after ordering.
            if (Top > 0)
            {
                strSql.AppendFormat("   LIMIT 0,{0}", Top);
            }
            List<TagEntity> list = new List<TagEntity>();
            using (MySqlDataReader reader = MySQLPlus.ExecuteReader(strSql))
            {
                while (reader.Read())
                {
                    TagEntity model = new TagEntity
                    {
                        UserTagID = reader.IsDBNull(0) ? 0 : reader.GetInt32(0),
                        UserID = reader.IsDBNull(1) ? 0 : reader.GetInt32(1),
                        TagID = reader.IsDBNull(2) ? 0 : reader.GetInt32(2),
                        CreatedTime = reader.IsDBNull(3) ? DateTime.Now : reader.GetDateTime(3)

                    };
                    list.Add(model);
                }
            }
            return list;
        }

        /// <summary>
        /// 获得列表(分页)
        /// </summary>
        internal IList<TagEntity> GetList(string strWhere, string filedOrder, int PageIndex, int PageSize)
        {
            // Reads user_usertags without joins, so strWhere and filedOrder must use its bare
            // column names and cannot reach tag or category data.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" SELECT");
            strSql.Append("     UserTagID,UserID,TagID,CreatedTime");
            strSql.Append(" FROM user_usertags ");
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
            // PageIndex is 1-based: index 3 with size 20 gives LIMIT 40,20, rows 41 to 60, and
            // index 1 gives offset 0. If either value is 0, no LIMIT is added and all matching
            // rows return.
            if (PageIndex != 0 && PageSize != 0)
            {
                strSql.AppendFormat("   LIMIT {0},{1}", (PageIndex - 1) * PageSize, PageSize);
            }
            MySqlParameter[] parameters = {
					new MySqlParameter("?pagenum", MySqlDbType.Int32),
					new MySqlParameter("?pagesize", MySqlDbType.Int32)};
            parameters[0].Value = PageIndex;
            parameters[1].Value = PageSize;
            List<TagEntity> list = new List<TagEntity>();
            using (MySqlDataReader reader = MySQLPlus.ExecuteReader(strSql, parameters))
            {
                while (reader.Read())
                {
                    TagEntity model = new TagEntity
                    {
                        UserTagID = reader.IsDBNull(0) ? 0 : reader.GetInt32(0),
                        UserID = reader.IsDBNull(1) ? 0 : reader.GetInt32(1),
                        TagID = reader.IsDBNull(2) ? 0 : reader.GetInt32(2),
                        CreatedTime = reader.IsDBNull(3) ? DateTime.Now : reader.GetDateTime(3)

                    };
                    list.Add(model);
                }
            }
            return list;
        }

        #endregion  基本方法        
    }
}
