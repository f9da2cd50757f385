/*
 * Shapes used for table work. TableStructure and TableColumn describe a table to create and are
 * read by DBHelper.CreateTable. TableModel receives one row of column details per column from
 * DBHelper.GetTableColumns.
 */
using System.Collections.Generic;

namespace PelviRen.DBFactory
{
    /// <summary>
    /// 建表结构
    /// </summary>
    public class TableStructure
    {
        public string TableName { get; set; }
        public string TableRemark { get; set; }
        public List<TableColumn> TableColumns { get; set; }
    }

    /// <summary>
    /// 建表列
    /// </summary>
    public class TableColumn
    {
        public string ColName { get; set; }
        public string FieldType { get; set; }
        public int DataLength { get; set; }
        /// <summary>
        /// "CURRENT_TIMESTAMP", in any case, is written literally. For a bit column, any other
        /// value must convert to an unsigned number, and blank means no default.
        /// </summary>
        public string DefaultValue { get; set; }
        public bool IsPriKey { get; set; }
        public bool CanNull { get; set; }
        public bool Unsigned { get; set; }
        /// <summary>
        /// When set, any DefaultValue is ignored.
        /// </summary>
        public bool IsAutoAdd { get; set; }
        /// <summary>
        /// Sent as the column comment; null becomes an empty comment.
        /// </summary>
        public string ColRemark { get; set; }
    }

    /// <summary>
    /// 表字段信息,属性名与information_schema列名一致
    /// </summary>
    public class TableModel
    {
        public string TABLE_NAME { get; set; }
        public string COLUMN_NAME { get; set; }
        public string DATA_TYPE { get; set; }
        public string COLUMN_COMMENT { get; set; }
        public string TABLE_COMMENT { get; set; }
    }
}
