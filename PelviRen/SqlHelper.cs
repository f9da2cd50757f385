/*
 * Turns a dictionary of filters into a SQL WHERE fragment with "?" placeholders, plus the list of
 * values to bind to them in the same order. Each key holds a field name, an optional operator code
 * and an optional group name, separated by '|'. The generic GetSqlByDic keeps only keys whose
 * field names a property of T, then calls the non-generic one. That method groups the keys with
 * DicGroupByWhere, resolves each key with GetLogic, ANDs conditions within a group and ORs the
 * groups together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using PelviRen.Common.Extension;

namespace PelviRen
{
    public class SqlHelper
    {
        /// <summary>
        /// One or more identifiers joined by dots, such as "t.name". A key whose field part fails
        /// this is left out of the SQL and adds no value.
        /// </summary>
        private static readonly Regex FieldNamePattern = new Regex(@"^[A-Za-z_][A-Za-z0-9_]*(\.[A-Za-z_][A-Za-z0-9_]*)*$");

        /// <summary>
        /// Operators that GetLogic's default branch keeps as written. The set ignores case, so
        /// "LIKE" is kept as given.
        /// </summary>
        private static readonly HashSet<string> SqlOperators = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            ">", ">=", "<", "<=", "=", "like", "<>", "in"
        };

        /// <summary>
        /// Example: with keys "Name|l" and "Foo", and T having only a Name property, just "Name|l"
        /// is passed on. The whole key is kept, so its operator and group still apply.
        /// </summary>
        public static string GetSqlByDic<T>(Dictionary<string, object> fieldValues,out List<object> values ) where T : new()
        {
            if (fieldValues != null)
            {
                Dictionary<string, object> matched = new Dictionary<string, object>();
                PropertyInfo[] properties=typeof(T).GetProperties();
                foreach (var item in fieldValues)
                {
                    // Only the part before the first '|' is compared, and case is ignored on both
                    // sides.
                    string fieldName = item.Key.Split('|')[0].ToLower();
                    if (properties.Count(p=>p.Name.ToLower()==fieldName)>0)
                    {
                        matched.Add(item.Key,item.Value);
                    }
                }
                // If no key matched, the call gets an empty dictionary and returns "" with an
                // empty values list.
                return GetSqlByDic(matched,out values);
            }
            else
            {
                values = new List<object>();
                return "";
            }
            
        }

        /// <summary>
        /// Example: "age|be"=18 and "name|l|g1"="bo" give "( age &gt;=  ?  ) or (name like  ?  )"
        /// with values "18" and "%bo%".
        /// </summary>
        public static string GetSqlByDic(Dictionary<string,object> fieldValues,out List<object> values)
        {
            if (fieldValues == null)
            {
                values = new List<object>();
                return "";
            }
            values = new List<object>();
            StringBuilder sb = new StringBuilder();
           var groups= DicGroupByWhere(fieldValues);
            // The first group opens with "( ", later ones are joined with " or (".
            bool isFirst = true;
            foreach (var item in groups)
            {
                // A group with no condition to write, such as the default group when every key
                // names a group, is left out, so no empty "( )" is joined.
                if (!item.Value.Any(p => !p.Value.IsNull() && FieldNamePattern.IsMatch(GetLogic(p.Key)[0])))
                    continue;
                if (isFirst)
                {
                    sb.Append("( ");
                    isFirst = false;
                }
                else
                {
                    sb.Append(" or (");
                }
                // Conditions within one group are joined with AND.
                bool isFirstCondition = true;
                foreach (var p in item.Value)
                {
                    if (p.Value.IsNull())
                        continue;
                    string[] logic = GetLogic(p.Key);
                    if (!FieldNamePattern.IsMatch(logic[0]))
                        continue;
                    if (!isFirstCondition)
                        sb.Append(" AND ");
                    isFirstCondition = false;

                    // For "in", MySQL's FIND_IN_SET tests whether the field's value is one item of
                    // the comma-separated string bound to the placeholder.
                    sb.Append(logic[1]=="in"? $" FIND_IN_SET({logic[0]}, ?) > 0":$"{logic[0]} {logic[1]}  ? ");

                    if (logic[1] == "like")
                    {
                        // The code is read from the key's second segment, so "name|bl" and
                        // "name|bl|g1" yield "value%" (starts with) and "name|el" yields "%value"
                        // (ends with); plain "l" wraps both sides.
                        string likeCode = p.Key.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries)[1].ToLower();
                        if (likeCode == "bl")
                        {
                            values.Add($"{p.Value.ToString().Trim()}%");
                        }
                        else if (likeCode == "el")
                        {
                            values.Add($"%{p.Value.ToString().Trim()}");
                        }
                        else
                        {
                            values.Add($"%{p.Value.ToString().Trim()}%");
                        }
                    }
                    else
                    {
                        // Every value is bound as its trimmed ToString() text, not as its original
                        // type.
                        values.Add($"{p.Value.ToString().Trim()}");
                    }
                    
                }
                sb.Append(" )");
            }
            // When every filter was null or rejected, no group was written and the condition is
            // empty.
            if (values.Count() == 0)
                sb.Clear();
            // Returns "" when nothing was written, so callers must check before adding "WHERE".
            return sb.ToString();
        }

        /// <summary>
        /// Returns the key's segments with the operator code at index 1 swapped for a SQL operator,
        /// and "=" when there is none. "age|be" gives ["age", "&gt;="], while "age" and "age|" give
        /// ["age", "="]. For "|x", the '|' is at index 0, so the whole text stays the field and
        /// later fails FieldNamePattern. Because "bl", "el" and "l" all become "like", GetSqlByDic
        /// reads the original key again to place the '%'. Any group name stays at index 2.
        /// </summary>
        public static string[] GetLogic(string fieldName)
        {
            if(fieldName.IndexOf('|') > 0)
            {
                string[] vals = fieldName.Split(new char[]{'|'}, StringSplitOptions.RemoveEmptyEntries);
                if (vals.Length >= 2)
                {
                    switch (vals[1].ToLower())
                    {
                        case "b":
                            vals[1] = ">";
                            break;
                        case "be":
                            vals[1] =  ">=";
                            break;
                        case "s":
                            vals[1] =  "<";
                            break;
                        case "se":
                            vals[1] =  "<=";
                            break;
                        case "e":
                            vals[1] =  "=";
                            break;
                        case "bl":
                            vals[1] = "like";
                            break;
                        case "el":
                            vals[1] =  "like";
                            break;
                        case "l":
                            vals[1] =  "like";
                            break;
                        case "ne":
                            vals[1] = "<>";
                            break;
                        case "i":
                            vals[1] = "in";
                            break;
                        default:
                            // A raw operator such as "age|<>" is kept. An unknown code such as
                            // "age|zz" becomes "=".
                            if (!SqlOperators.Contains(vals[1]))
                                vals[1] = "=";
                            break;
                    }
                    return vals;
                }
                else
                {
                    return new string[] { vals[0], "=" };
                }
            }
            return new string[] { fieldName, "="};
        }

        /// <summary>
        /// 按照where条件的逻辑进行分组
        /// </summary>
        public static Dictionary<string, Dictionary<string, object>> DicGroupByWhere(Dictionary<string, object> fieldValues)
        {
            // Keys with fewer than three segments go to "default", which is always present, even
            // if empty. Otherwise the third segment, lowercased, names the group, so "G1" and "g1"
            // share one group. The split keeps empty segments, so "a||g" falls into group "g".
            Dictionary<string, Dictionary<string, object>> groups = new Dictionary<string, Dictionary<string, object>>();
            groups.Add("default", new Dictionary<string, object>());
            foreach (var item in fieldValues)
            {
                string[] vals = item.Key.Split('|');
                if (vals.Length < 3)
                {
                    groups["default"].Add(item.Key, item.Value);
                }
                else
                {
                    string whereKey = vals[2].ToLower();
                    if (!groups.ContainsKey(whereKey))
                        groups.Add(whereKey, new Dictionary<string, object>());
                    groups[whereKey].Add(item.Key, item.Value);
                }
            }
            return groups;
        }
    }
}
