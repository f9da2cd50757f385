/*
 * Exercises DBHelper against a live MariaDB database. A single test drops any leftover table,
 * creates it from a TableStructure, checks it through the existence, table-name and
 * column-metadata queries, and then drops it again, so the test needs the server named by
 * ConnString to be reachable.
 */
using System.Collections.Generic;
using PelviRen.DBFactory;
using Xunit;

namespace PRIVABEX.Tests
{
    public class DBHelperTests
    {
        /// <summary>
        /// The MariaDB database that .ci/run makes for the tests.
        /// </summary>
        public const string ConnString = "server=127.0.0.1;port=3306;user id=codegen;password=codegen;database=codegen_test;CharSet=utf8mb4";

        [Fact]
        public void CreateReadAndDropTable()
        {
            using (DBHelper db = new DBHelper(ConnString))
            {
                // Dropping first clears a table left behind by an earlier failed run. The test
                // relies on this call succeeding when the table does not exist yet.
                db.DropTable("t_dbhelper");
                db.CreateTable(new TableStructure
                {
                    TableName = "t_dbhelper",
                    TableRemark = "测试表",
                    TableColumns = new List<TableColumn>
                    {
                        new TableColumn { ColName = "id", FieldType = "int", IsPriKey = true, IsAutoAdd = true, Unsigned = true, DefaultValue = "", ColRemark = "主键" },
                        new TableColumn { ColName = "name", FieldType = "varchar", DataLength = 20, DefaultValue = "it's", CanNull = true, ColRemark = "名称" },
                        new TableColumn { ColName = "created", FieldType = "datetime", DefaultValue = "CURRENT_TIMESTAMP", ColRemark = "" },
                    }
                });
                Assert.True(db.IsExistTable("t_dbhelper"));
                Assert.Contains("t_dbhelper", db.GetTableNames());

                List<TableModel> cols = db.GetTableColumns("t_dbhelper");
                // Columns come back in declaration order, and the table remark is repeated on
                // every column row, which is why cols[0] carries it.
                Assert.Equal(new[] { "id", "name", "created" }, cols.ConvertAll(p => p.COLUMN_NAME));
                Assert.Equal("varchar", cols[1].DATA_TYPE);
                Assert.Equal("名称", cols[1].COLUMN_COMMENT);
                Assert.Equal("测试表", cols[0].TABLE_COMMENT);

                // Checking existence after the drop confirms that DropTable really removes the
                // table rather than only succeeding.
                db.DropTable("t_dbhelper");
                Assert.False(db.IsExistTable("t_dbhelper"));
            }
        }
    }
}
