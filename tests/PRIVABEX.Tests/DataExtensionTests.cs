/*
 * Checks the DataExtension conversions between ADO.NET data objects and plain classes: mapping
 * DataTable, DataSet and IDataReader rows onto Row, turning a table into string dictionaries, and
 * building a DataTable from a list. The shared Table() fixture holds two rows with long ids, a
 * second row of DBNulls and an extra Other column that has no matching property, so each test also
 * covers type conversion, null handling and unmatched columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using PelviRen.Common.Extension;
using Xunit;

namespace PRIVABEX.Tests
{
    public class DataExtensionTests
    {
        public class Row
        {
            public int Id { get; set; }
            public string Name { get; set; }
            public decimal? Amount { get; set; }
            public DateTime Created { get; set; }
        }

        private static DataTable Table()
        {
            DataTable dt = new DataTable();
            // Id is stored as long while Row.Id is int, so mapping has to convert the value rather
            // than assign it directly.
            dt.Columns.Add("Id", typeof(long));
            dt.Columns.Add("Name", typeof(string));
            dt.Columns.Add("Amount", typeof(decimal));
            dt.Columns.Add("Created", typeof(DateTime));
            dt.Columns.Add("Other", typeof(string));
            dt.Rows.Add(1L, "a", 1.5m, new DateTime(2026, 1, 2, 3, 4, 5), "x");
            // Name and Amount hold DBNull here and must map to null, including for the nullable
            // decimal.
            dt.Rows.Add(2L, DBNull.Value, DBNull.Value, new DateTime(2026, 2, 3), "y");
            return dt;
        }

        [Fact]
        public void DataTableAndSetToListAndModel()
        {
            List<Row> rows = Table().ToList<Row>();
            Assert.Equal(2, rows.Count);
            Assert.Equal(1, rows[0].Id);
            Assert.Equal(1.5m, rows[0].Amount);
            Assert.Null(rows[1].Name);
            Assert.Null(rows[1].Amount);
            Assert.Equal("a", Table().ToModel<Row>().Name);
            // An empty table yields a default Row rather than null, so reading Id gives 0.
            Assert.Equal(0, new DataTable().ToModel<Row>().Id);

            DataSet ds = new DataSet();
            ds.Tables.Add(Table());
            Assert.Equal(2, ds.ToList<Row>().Count);
            Assert.Equal(1, ds.ToModel<Row>().Id);
        }

        [Fact]
        public void DataReaderToListAndModelClosesTheReader()
        {
            IDataReader reader = Table().CreateDataReader();
            List<Row> rows = reader.ToList<Row>();
            Assert.Equal(new[] { 1, 2 }, rows.ConvertAll(p => p.Id));
            // ToList closes the reader itself once it has read every row.
            Assert.True(reader.IsClosed);
            // On a reader, ToModel ends up with the last row read (Id 2), whereas on the table
            // above it gives the first row.
            Assert.Equal(2, Table().CreateDataReader().ToModel<Row>().Id);
        }

        [Fact]
        public void ToDictionaryGivesTextAndNulls()
        {
            var dic = Table().ToDictionary();
            Assert.Equal("1", dic[0]["Id"]);
            // DateTime values become text in year-month-day hour:minute:second form on a 24-hour
            // clock, and DBNull becomes null rather than empty text.
            Assert.Equal("2026-01-02 03:04:05", dic[0]["Created"]);
            Assert.Null(dic[1]["Name"]);
        }

        [Fact]
        public void ToDataTableUnwrapsNullable()
        {
            // Amount is decimal?, so the column type is unwrapped to decimal and the unset value
            // is stored as DBNull.
            DataTable dt = DataExtension.ToDataTable(new List<Row> { new Row { Id = 3, Name = "c" } });
            Assert.Equal(typeof(decimal), dt.Columns["Amount"].DataType);
            Assert.Equal(DBNull.Value, dt.Rows[0]["Amount"]);
            Assert.Equal("c", dt.Rows[0]["Name"]);
        }
    }
}
