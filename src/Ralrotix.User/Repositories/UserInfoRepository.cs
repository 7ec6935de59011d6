/*
 * Stores per-user key/value details in user_userinfo, one row per UserID and UserInfoKey pair,
 * with the enum key saved as its integer value. Insert adds a pair only when it is absent, and
 * Delete removes every detail of the given users. The two readers turn rows back into entities,
 * casting the stored integer to UserInfoKeyEnum and mapping nulls to 0, an empty string or the
 * current time.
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
    /// 数据访问类:UserInfoEntity
    /// </summary>
    internal sealed class UserInfoRepository
    {
        #region 基本方法

        /// <summary>
        /// 增加一条数据
        /// </summary>
        internal int Insert(UserInfoEntity model)
        {
            // The NOT EXISTS guard makes a repeated UserID and key pair insert nothing, so calling
            // Insert again does not replace an existing value; LAST_INSERT_ID() then reports the
            // connection's last generated id, not a new one.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" INSERT INTO user_userinfo(");
            strSql.Append(" UserID,UserInfoKey,UserInfoValue,CreatedTime");
            strSql.Append(" ) SELECT");
            strSql.Append(" ?UserID,?UserInfoKey,?UserInfoValue,?CreatedTime");
            strSql.Append(" FROM DUAL");
            strSql.Append(" WHERE NOT EXISTS (");
            strSql.Append(" SELECT *");
            strSql.Append(" FROM user_userinfo");
            strSql.Append(" WHERE UserID = ?UserID AND UserInfoKey = ?UserInfoKey");
            strSql.Append(" );");
            strSql.Append(" SELECT LAST_INSERT_ID();");
            MySqlParameter[] parameters = {
					new MySqlParameter("?UserID", MySqlDbType.Int32),
					new MySqlParameter("?UserInfoKey", MySqlDbType.Int32),
					new MySqlParameter("?UserInfoValue", MySqlDbType.LongText),
					new MySqlParameter("?CreatedTime", MySqlDbType.DateTime)};
            parameters[0].Value = model.UserID;
            // The enum goes in as its underlying int, matching the Int32 parameter type and the
            // cast back to the enum in the readers.
            parameters[1].Value = (int)model.UserInfoKey;
            parameters[2].Value = model.UserInfoValue;
            parameters[3].Value = model.CreatedTime;

            object obj = MySQLPlus.ExecuteScalar(strSql, parameters);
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
        internal bool Delete(params int[] UserID)
        {
            // Keys on UserID rather than a row id, so each listed user loses all stored details;
            // ids 5 and 9 yield 'WHERE UserID IN (5,9)'.
            StringBuilder where = new StringBuilder("(");
            foreach (int id in UserID)
            {
                where.AppendFormat("{0},", id.ToString());
            }
            if (where.Length > 1)
                where.Length -= 1;
            where.Append(")");
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" DELETE FROM user_userinfo");
            strSql.AppendFormat(" WHERE UserID IN {0}", where.ToString());
            // True if any row was removed, so a user with no stored details gives false.
            return MySQLPlus.ExecuteNonQuery(strSql) > 0;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        internal UserInfoEntity GetEntity(int UserID, UserInfoKeyEnum UserInfoKey)
        {
            // Fetches the single detail for a user and key, or null when that pair is not stored.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" SELECT");
            strSql.Append("     UserID,UserInfoKey,UserInfoValue,CreatedTime");
            strSql.Append(" FROM user_userinfo ");
            strSql.Append(" WHERE");
            strSql.Append("     UserID = ?UserID");
            strSql.Append("     AND UserInfoKey = ?UserInfoKey");
            MySqlParameter[] parameters = {
					new MySqlParameter("?UserID", MySqlDbType.Int32),
					new MySqlParameter("?UserInfoKey", MySqlDbType.Int32)};
            parameters[0].Value = UserID;
            parameters[1].Value = (int)UserInfoKey;

            UserInfoEntity model = null;
            using (MySqlDataReader reader = MySQLPlus.ExecuteReader(strSql, parameters))
            {
                if (reader.Read())
                {
                    // A null key becomes 0 before the cast, so it maps to whichever enum member
                    // has value 0, or to an unnamed 0 value if none does.
                    model = new UserInfoEntity
                    {
                        UserID = reader.IsDBNull(0) ? 0 : reader.GetInt32(0),
                        UserInfoKey = (UserInfoKeyEnum)(reader.IsDBNull(1) ? 0 : reader.GetInt32(1)),
                        UserInfoValue = reader.IsDBNull(2) ? string.Empty : reader.GetString(2),
                        CreatedTime = reader.IsDBNull(3) ? DateTime.Now : reader.GetDateTime(3)
                        
                    };
                }
            }
            return model;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        internal IList<UserInfoEntity> GetList(string strWhere)
        {
            // No ORDER BY is added, so rows come in database order. strWhere is trimmed, so it
            // must be non-null, and a blank one returns every user's details.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" SELECT");
            strSql.Append("     UserID,UserInfoKey,UserInfoValue,CreatedTime");
            strSql.Append(" FROM user_userinfo ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" WHERE " + strWhere);
            }
            List<UserInfoEntity> list = new List<UserInfoEntity>();
            using (MySqlDataReader reader = MySQLPlus.ExecuteReader(strSql))
            {
                while (reader.Read())
                {
                    UserInfoEntity model = new UserInfoEntity
                    {
                        UserID = reader.IsDBNull(0) ? 0 : reader.GetInt32(0),
                        UserInfoKey = (UserInfoKeyEnum)(reader.IsDBNull(1) ? 0 : reader.GetInt32(1)),
                        UserInfoValue = reader.IsDBNull(2) ? string.Empty : reader.GetString(2),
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
