/*
 * Lists tags by selecting TagID and Description from tag_tags, inner-joined to tag_categories on
 * CategoryID, with an optional caller-supplied condition. The rows are streamed through
 * MySQLPlus.ExecuteReader into TagEntity objects. NULL columns become 0 or an empty string.
 */
using System.Collections.Generic;
using System.Text;
using Ralrotix.Tag.Entities;
using Ralrotix.Utility;
using MySql.Data.MySqlClient;

namespace Ralrotix.Tag.Repositories
{
    /// <summary>
    /// 数据访问类:TagEntity
    /// </summary>
    internal sealed class TagRepository
    {
        /// <summary>
        /// 获得数据列表
        /// </summary>
        internal IList<TagEntity> GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" SELECT");
            strSql.Append("     t.TagID,t.Description");
            strSql.Append(" FROM");
            strSql.Append("     tag_tags AS t");
            strSql.Append("     INNER JOIN tag_categories AS c");
            strSql.Append("     ON c.CategoryID = t.CategoryID");
            // strWhere must not be null, because Trim is called on it; a blank string means no
            // filter. Any other text is appended verbatim, so it can refer to the aliases t and c.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" WHERE " + strWhere);
            }
            List<TagEntity> list = new List<TagEntity>();
            // Disposing the reader also closes its connection, because ExecuteReader runs with
            // CommandBehavior.CloseConnection.
            using (MySqlDataReader reader = MySQLPlus.ExecuteReader(strSql))
            {
                while (reader.Read())
                {
                    // Ordinals 0 and 1 follow the order of the SELECT list, so reordering those
                    // columns would swap the fields.
                    TagEntity model = new TagEntity
                    {
                        TagID = reader.IsDBNull(0) ? 0 : reader.GetInt32(0),
                        Description = reader.IsDBNull(1) ? string.Empty : reader.GetString(1)
                    };
                    list.Add(model);
                }
            }
            return list;
        }
    }
}
