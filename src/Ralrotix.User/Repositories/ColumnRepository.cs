/*
 * Reads and writes rows of the user_usercolumns table in MySQL through MySQLPlus, mapping each row
 * to a ColumnEntity. Single-row operations bind typed ?-prefixed parameters. The count and list
 * queries append caller-supplied WHERE and ORDER BY text verbatim, so callers such as
 * ColumnService pass those strings in already checked. The count query and two of the list queries
 * inner-join column_columns, so they return only links whose ColumnID exists there; the paged
 * query reads the table alone. NULL columns read back as 0.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Ralrotix.User.Entities;
using Ralrotix.Utility;
using MySql.Data.MySqlClient;
using System.Text;

namespace Ralrotix.User.Repositories
{
    internal sealed class ColumnRepository
    {
        /// <summary>
        /// 增加一条数据
        /// </summary>
        internal Int32 Insert(ColumnEntity entity)
        {
            // The INSERT … SELECT FROM DUAL WHERE NOT EXISTS form adds the row only when no row
            // already has the same UserID and ColumnID. Repeating the call therefore does not
            // create a duplicate pair.
            var strSql = new StringBuilder();
            strSql.Append(" INSERT INTO user_usercolumns(");
            strSql.Append(" UserID,ColumnID");
            strSql.Append(" ) SELECT");
            strSql.Append(" ?UserID,?ColumnID");
            strSql.Append(" FROM DUAL");
            strSql.Append(" WHERE NOT EXISTS (");
            strSql.Append(" SELECT *");
            strSql.Append(" FROM user_usercolumns");
            strSql.Append(" WHERE UserID = ?UserID AND ColumnID = ?ColumnID");
            strSql.Append(" );");
            // This second statement runs in the same command text and returns the auto-increment
            // id through ExecuteScalar.
            strSql.Append(" SELECT LAST_INSERT_ID();");

            MySqlParameter[] parameters = {
					new MySqlParameter("?UserID", MySqlDbType.Int32),
					new MySqlParameter("?ColumnID", MySqlDbType.Int32)};
            parameters[0].Value = entity.UserID;
            parameters[1].Value = entity.ColumnID;

            object obj = MySQLPlus.ExecuteScalar(strSql, parameters);
            // A null scalar yields 0; otherwise the value is turned into text and parsed as an
            // int.
            if (obj != null)
            {
                return int.Parse(obj.ToString());
            }
            return 0;
        }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        internal Boolean Delete(params Int32[] UserColumnID)
        {
            // Builds an IN list from the ids. For {4, 7} the loop gives "(4,7,", the trailing
            // comma is cut, and ")" is appended to give "(4,7)". With no ids the list is "()",
            // which is why ColumnService.Delete returns false before calling here.
            var where = new StringBuilder("(");
            foreach (var id in UserColumnID)
            {
                where.AppendFormat("{0},", id.ToString());
            }
            if (where.Length > 1)
                where.Length -= 1;
            where.Append(")");

            var strSql = new StringBuilder();
            strSql.Append(" DELETE FROM user_usercolumns");
            strSql.AppendFormat(" WHERE UserColumnID IN {0}", where.ToString());

            // True when at least one row was deleted, not necessarily every one of the given ids.
            return MySQLPlus.ExecuteNonQuery(strSql) > 0;
        }

        /// <summary>
        /// 修改一条数据
        /// </summary>
        internal Boolean Update(ColumnEntity entity)
        {
            var strSql = new StringBuilder();
            strSql.Append(" UPDATE user_usercolumns SET ");
            strSql.Append(" UserID = ?UserID,");
            strSql.Append(" ColumnID = ?ColumnID");
            strSql.Append(" WHERE UserColumnID = ?UserColumnID ");

            // Parameters are bound by name, so their order in the array need not match their order
            // in the statement.
            MySqlParameter[] parameters = {
					new MySqlParameter("?UserColumnID", MySqlDbType.Int32),
					new MySqlParameter("?UserID", MySqlDbType.Int32),
					new MySqlParameter("?ColumnID", MySqlDbType.Int32)};
            parameters[0].Value = entity.UserColumnID;
            parameters[1].Value = entity.UserID;
            parameters[2].Value = entity.ColumnID;

            return MySQLPlus.ExecuteNonQuery(strSql, parameters) > 0;
        }

        /// <summary>
        /// 获取实体
        /// </summary>
        internal ColumnEntity GetEntity(Int32 UserColumnID)
        {
            var strSql = new StringBuilder();
            strSql.Append(" SELECT UserColumnID, UserID, ColumnID");
            strSql.Append(" FROM user_usercolumns ");
            strSql.Append(" WHERE UserColumnID = ?UserColumnID");

            MySqlParameter[] parameters = {
					new MySqlParameter("?UserColumnID", MySqlDbType.Int32)			};
            parameters[0].Value = UserColumnID;

            // Stays null when no row matches, and callers receive that null as the result.
            ColumnEntity entity = null;
            using (MySqlDataReader reader = MySQLPlus.ExecuteReader(strSql, parameters))
            {
                if (reader.Read())
                {
                    entity = new ColumnEntity { UserColumnID = reader.IsDBNull(0) ? 0 : reader.GetInt32(0), UserID = reader.IsDBNull(1) ? 0 : reader.GetInt32(1), ColumnID = reader.IsDBNull(2) ? 0 : reader.GetInt32(2) };
                }
            }
            return entity;
        }

        /// <summary>
        /// 获取符合条件的记录数
        /// </summary>
        internal Int32 GetListCount(string strWhere)
        {
            // Counts through the same join as the first two GetList overloads. strWhere may
            // therefore refer to the aliases uc and c, and the count matches what those overloads
            // return for the same filter.
            var strSql = new StringBuilder();
            strSql.Append(" SELECT");
            strSql.Append("     Count(*)");
            strSql.Append(" FROM");
            strSql.Append("     user_usercolumns AS uc ");
            strSql.Append("     INNER JOIN column_columns AS c");
            strSql.Append("     ON c.ColumnID = uc.ColumnID");

            if (!string.IsNullOrEmpty(strWhere))
            {
                strSql.Append(" WHERE " + strWhere);
            }

            // COUNT(*) without GROUP BY always yields one row, so the parsed result is 0 when
            // nothing matches.
            return Int32.Parse(MySQLPlus.ExecuteScalar(strSql).ToString());
        }

        /// <summary>
        /// 获取指定查询条件的用户栏目列表
        /// </summary>
        internal IList<ColumnEntity> GetList(String strWhere)
        {
            var strSql = new StringBuilder();
            strSql.Append(" SELECT");
            strSql.Append("     uc.UserColumnID, uc.UserID, uc.ColumnID");
            strSql.Append(" FROM");
            strSql.Append("     user_usercolumns AS uc ");
            strSql.Append("     INNER JOIN column_columns AS c");
            strSql.Append("     ON c.ColumnID = uc.ColumnID");

            // strWhere is trimmed before the emptiness test, so it must not be null here. A blank
            // value adds no WHERE clause.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" WHERE " + strWhere);
            }

            List<ColumnEntity> tempList = new List<ColumnEntity>();
            using (MySqlDataReader reader = MySQLPlus.ExecuteReader(strSql))
            {
                while (reader.Read())
                {
                    ColumnEntity entity = new ColumnEntity { UserColumnID = reader.IsDBNull(0) ? 0 : reader.GetInt32(0), UserID = reader.IsDBNull(1) ? 0 : reader.GetInt32(1), ColumnID = reader.IsDBNull(2) ? 0 : reader.GetInt32(2) };
                    tempList.Add(entity);
                }
            }
            return tempList;
        }

        /// <summary>
        /// 获取指定查询条件排序的指定数量的用户栏目列表
        /// </summary>
        internal IList<ColumnEntity> GetList(Int32 Top, String strWhere, String filedOrder)
        {
            var strSql = new StringBuilder();
            strSql.Append(" SELECT");
            strSql.Append("     uc.UserColumnID, uc.UserID, uc.ColumnID");
            strSql.Append(" FROM");
            strSql.Append("     user_usercolumns AS uc ");
            strSql.Append("     INNER JOIN column_columns AS c");
            strSql.Append("     ON c.ColumnID = uc.ColumnID");

            if (strWhere.Trim() != "")
            {
                strSql.Append(" WHERE " + strWhere);
            }

            // ORDER BY is appended before LIMIT, the order MySQL requires.
            if (!string.IsNullOrEmpty(filedOrder))
            {
                strSql.Append(" ORDER BY " + filedOrder);
            }

            // A Top of 0 or less leaves out LIMIT and returns every matching row; Top 5 adds
            // "LIMIT 0,5".
            if (Top > 0)
            {
                strSql.AppendFormat("   LIMIT 0,{0}", Top);
            }

            List<ColumnEntity> tempList = new List<ColumnEntity>();
            using (MySqlDataReader reader = MySQLPlus.ExecuteReader(strSql))
            {
                while (reader.Read())
                {
                    ColumnEntity entity = new ColumnEntity { UserColumnID = reader.IsDBNull(0) ? 0 : reader.GetInt32(0), UserID = reader.IsDBNull(1) ? 0 : reader.GetInt32(1), ColumnID = reader.IsDBNull(2) ? 0 : reader.GetInt32(2) };
                    tempList.Add(entity);
                }
            }
            return tempList;
        }

        /// <summary>
        /// 获取分页用户栏目列表
        /// </summary>
        internal IList<ColumnEntity> GetList(String strWhere, String filedOrder, Int32 PageIndex, Int32 PageSize)
        {
            // Reads user_usercolumns without the column_columns join. strWhere and filedOrder must
            // use bare column names here, not the uc or c aliases.
            var strSql = new StringBuilder();
            strSql.Append(" SELECT");
            strSql.Append("     UserColumnID,UserID,ColumnID");
            strSql.Append(" FROM user_usercolumns ");
			if (!string.IsNullOrEmpty(strWhere))
			{
				strSql.Append(" WHERE " + strWhere);
			}
			if (!string.IsNullOrEmpty(filedOrder))
			{
				strSql.Append(" ORDER BY " + filedOrder);
			}
            // PageIndex counts from 1: PageIndex 3 with PageSize 10 gives "LIMIT 20,10", which is
            // rows 21 to 30. If either value is 0, no LIMIT is added and all matching rows are
            // returned.
            if (PageIndex != 0 && PageSize != 0)
            {
                strSql.AppendFormat("   LIMIT {0},{1}", (PageIndex - 1) * PageSize, PageSize);
            }

			List<ColumnEntity> tempList = new List<ColumnEntity>();
			using (MySqlDataReader reader = MySQLPlus.ExecuteReader(strSql))
			{
				while (reader.Read())
				{
					ColumnEntity entity = new ColumnEntity { UserColumnID = reader.IsDBNull(0) ? 0 : reader.GetInt32(0), UserID = reader.IsDBNull(1) ? 0 : reader.GetInt32(1), ColumnID = reader.IsDBNull(2) ? 0 : reader.GetInt32(2) };
					tempList.Add(entity);
				}
			}
			return tempList;
		}
    }
}
