/*
 * Wraps one open MySqlConnector connection and does schema work against the connection's current
 * database. It checks for, drops and creates tables, and reads table names and column details from
 * information_schema. The connection opens in the constructor and stays open until Dispose, so one
 * instance serves a series of calls and must be disposed. CreateTable turns a TableStructure into
 * a single CREATE TABLE statement, quoting identifiers with backticks and passing comments and
 * most defaults as parameters. Lookups bind the table name as a parameter, while DROP and CREATE
 * embed the quoted name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MySqlConnector;
using PelviRen.Common.Extension;

namespace PelviRen.DBFactory
{
    /// <summary>
    /// MySQL/MariaDB 表操作
    /// </summary>
    public class DBHelper : IDisposable
    {
        private readonly MySqlConnection conn;

        /// <summary>
        /// Opening here means a bad connection string or an unreachable server throws from the
        /// constructor.
        /// </summary>
        public DBHelper(string connString)
        {
            conn = new MySqlConnection(connString);
            conn.Open();
        }

        public bool IsExistTable(string tableName)
        {
            // database() limits the match to the schema the connection currently uses, so a table
            // of the same name in another schema does not count.
            MySqlCommand cmd = Command("select count(*) from information_schema.TABLES where TABLE_SCHEMA = database() and TABLE_NAME = @name");
            cmd.Parameters.AddWithValue("@name", tableName);
            return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
        }

        public void DropTable(string tableName)
        {
            // With "if exists", dropping a table that is not there is not an error.
            Command("drop table if exists " + QuoteName(tableName)).ExecuteNonQuery();
        }

        public void CreateTable(TableStructure table)
        {
            // The command is made before the SQL so parameters can be added while each column
            // clause is built. The text is set once the statement is complete.
            MySqlCommand cmd = Command(null);
            StringBuilder sql = new StringBuilder("create table " + QuoteName(table.TableName) + " (");
            for (int i = 0; i < table.TableColumns.Count; i++)
            {
                TableColumn col = table.TableColumns[i];
                // Each column becomes a clause. For example, id int, primary key, not nullable,
                // unsigned, auto-increment, gives "`id` int unsigned not null auto_increment
                // comment @comment0".
                sql.Append(i == 0 ? "" : ", ").Append(QuoteName(col.ColName)).Append(' ').Append(col.FieldType);
                // A length of 0 or less leaves the type bare, as in "int" rather than "int(11)".
                if (col.DataLength > 0)
                    sql.Append("(" + col.DataLength + ")");
                if (col.Unsigned)
                    sql.Append(" unsigned");
                sql.Append(col.CanNull ? " null" : " not null");
                // Auto-increment wins over any default. CURRENT_TIMESTAMP is written as a literal
                // because a parameter would turn it into a quoted string. Any other non-blank
                // default is sent as a parameter.
                if (col.IsAutoAdd)
                    sql.Append(" auto_increment");
                else if (col.DefaultValue.Equals("CURRENT_TIMESTAMP", StringComparison.OrdinalIgnoreCase))
                    sql.Append(" default CURRENT_TIMESTAMP");
                else if (!col.DefaultValue.IsNullOrSpace())
                {
                    // Parameter names carry the column index so each column's default and comment
                    // stay distinct within the one command.
                    sql.Append(" default @default" + i);
                    // A bit column takes its default as a number: MariaDB refuses the string '0' there.
                    cmd.Parameters.AddWithValue("@default" + i, col.FieldType.Equals("bit", StringComparison.OrdinalIgnoreCase) ? (object)Convert.ToUInt64(col.DefaultValue) : col.DefaultValue);
                }
                // Every column gets a comment clause; a null remark is sent as an empty string.
                sql.Append(" comment @comment" + i);
                cmd.Parameters.AddWithValue("@comment" + i, col.ColRemark ?? "");
            }
            // All flagged columns form one key in column order, so two flagged columns give a
            // composite key, such as "primary key (`a`, `b`)".
            List<string> keys = table.TableColumns.Where(p => p.IsPriKey).Select(p => QuoteName(p.ColName)).ToList();
            if (keys.Count > 0)
                sql.Append(", primary key (" + string.Join(", ", keys) + ")");
            sql.Append(") comment @remark");
            cmd.Parameters.AddWithValue("@remark", table.TableRemark ?? "");
            cmd.CommandText = sql.ToString();
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// 当前库的所有表名
        /// </summary>
        public List<string> GetTableNames()
        {
            List<string> names = new List<string>();
            using (MySqlDataReader reader = Command("select TABLE_NAME from information_schema.TABLES where TABLE_SCHEMA = database() order by TABLE_NAME").ExecuteReader())
            {
                while (reader.Read())
                    names.Add(reader.GetString(0));
            }
            return names;
        }

        /// <summary>
        /// 表的字段信息,按字段顺序
        /// </summary>
        public List<TableModel> GetTableColumns(string tableName)
        {
            MySqlCommand cmd = Command("select c.TABLE_NAME, c.COLUMN_NAME, c.DATA_TYPE, c.COLUMN_COMMENT, t.TABLE_COMMENT from information_schema.COLUMNS c "
                + "join information_schema.TABLES t on t.TABLE_SCHEMA = c.TABLE_SCHEMA and t.TABLE_NAME = c.TABLE_NAME "
                + "where c.TABLE_SCHEMA = database() and c.TABLE_NAME = @name order by c.ORDINAL_POSITION");
            cmd.Parameters.AddWithValue("@name", tableName);
            // The selected column names match TableModel's property names, and ORDINAL_POSITION
            // keeps the rows in the table's column order.
            return cmd.ExecuteReader().ToList<TableModel>();
        }

        private MySqlCommand Command(string sql)
        {
            return new MySqlCommand(sql, conn);
        }

        private static string QuoteName(string name)
        {
            // A backtick inside a name is doubled, so a`b becomes `a``b`.
            return "`" + name.Replace("`", "``") + "`";
        }

        public void Dispose()
        {
            conn.Dispose();
        }
    }
}
