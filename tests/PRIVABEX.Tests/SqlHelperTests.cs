/*
 * Pins down the WHERE-clause text that SqlHelper.GetSqlByDic builds from a dictionary whose keys
 * encode field, operator code and an optional group as Field|op|group. Each condition becomes a
 * placeholder whose value is appended to the out list, so the tests check both the exact SQL
 * spacing and the parameter order.
 */
using System.Collections.Generic;
using PelviRen;
using Xunit;

namespace PRIVABEX.Tests
{
    public class SqlHelperTests
    {
        public class Model
        {
            public string Name { get; set; }
        }

        private static string Sql(Dictionary<string, object> dic, out List<object> values)
        {
            return SqlHelper.GetSqlByDic(dic, out values);
        }

        [Fact]
        public void GroupsAreJoinedWithOr()
        {
            string sql = Sql(new Dictionary<string, object> { { "Name|l", "a" }, { "Age|b|G1", 3 }, { "Id|e|g1", 5 } }, out var values);
            // Ungrouped conditions form one parenthesised block and each group forms its own.
            // Blocks join with or, and conditions inside a group join with AND. G1 and g1 share a
            // block, so group names match case-insensitively, and values come out as text, with 3
            // becoming "3".
            Assert.Equal("( Name like  ?  ) or (Age >  ?  AND Id =  ?  )", sql);
            Assert.Equal(new object[] { "%a%", "3", "5" }, values);
            // Groups g1 and g2 stay separate blocks, even when no ungrouped condition exists.
            Assert.Equal("( Age >  ?  ) or (Id =  ?  )", Sql(new Dictionary<string, object> { { "Age|b|g1", 3 }, { "Id|e|g2", 5 } }, out _));
        }

        [Theory]
        [InlineData("b", ">")]
        [InlineData("be", ">=")]
        [InlineData("s", "<")]
        [InlineData("se", "<=")]
        [InlineData("ne", "<>")]
        [InlineData(">=", ">=")]
        [InlineData("zz", "=")]
        public void OperatorCodes(string code, string op)
        {
            // An unknown code such as zz falls back to =, while a literal operator such as >=
            // passes through unchanged.
            Assert.Equal($"( Age {op}  ?  )", Sql(new Dictionary<string, object> { { "Age|" + code, 1 } }, out _));
        }

        [Fact]
        public void LikeFormsAndIn()
        {
            Sql(new Dictionary<string, object> { { "Name|bl", " a " }, { "Code|el|g1", "b" }, { "Memo|l", "c" } }, out var values);
            // bl gives a prefix match, el a suffix match and l a contains match, and " a " is
            // trimmed first. Ungrouped values come before grouped ones, which is why %b is last.
            Assert.Equal(new object[] { "a%", "%c%", "%b" }, values);
            // The code i becomes FIND_IN_SET, with the whole comma list passed as one parameter.
            Assert.Equal("(  FIND_IN_SET(Id, ?) > 0 )", Sql(new Dictionary<string, object> { { "Id|i", "1,3" } }, out values));
            Assert.Equal(new object[] { "1,3" }, values);
        }

        [Fact]
        public void NullValuesAndBadNamesAreSkipped()
        {
            // A null value drops its condition, and a key without an operator code defaults to =.
            Assert.Equal("( Age =  ?  )", Sql(new Dictionary<string, object> { { "Name|e", null }, { "Age", 2 } }, out _));
            // A field name containing characters such as ; or spaces drops the condition, leaving
            // empty SQL and no values.
            Assert.Equal("", Sql(new Dictionary<string, object> { { "Name;drop table t|e", "x" } }, out var values));
            Assert.Empty(values);
        }

        [Fact]
        public void GenericFormDropsUnknownFields()
        {
            // The generic form keeps only keys whose field matches a property of Model
            // case-insensitively (name against Name) and drops Other.
            string sql = SqlHelper.GetSqlByDic<Model>(new Dictionary<string, object> { { "name|e", "x" }, { "Other|e", "y" } }, out var values);
            Assert.Equal("( name =  ?  )", sql);
            Assert.Equal(new object[] { "x" }, values);
            // A null dictionary gives empty SQL.
            Assert.Equal("", SqlHelper.GetSqlByDic<Model>(null, out values));
        }
    }
}
