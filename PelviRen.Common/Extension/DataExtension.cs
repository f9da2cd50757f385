using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using PelviRen.Common.Code;
namespace PelviRen.Common.Extension
{
    public static class DataExtension
    {
        #region datareader
        /// <summary>
        /// 转成List
        /// </summary>
        public static List<T> ToList<T>(this IDataReader reader) where T : class ,new()
        {
            List<T> list = new List<T>();
            // The schema table has one row per result column with the column name in its first
            // field, which is used to look up a matching public property.
            DataTable dt = reader.GetSchemaTable();
            try
            {
                while (reader.Read())
                {
                    T entity = new T();
                    if (dt != null)
                    {
                        foreach (DataRow r in dt.Rows)
                        {
                            string columnName = r[0].ToString();

                            PropertyInfo pi = typeof(T).GetProperty(columnName);
                            if (pi == null)
                                continue;

                            if (!pi.CanWrite)
                                continue;

                            // Columns without a writable property of the same name are skipped;
                            // names are matched case-sensitively.
                            pi.SetValue(entity, reader[columnName].ConvertHelper(pi.PropertyType), null);
                        }
                    }
                    list.Add(entity);
                }
                return list;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The reader is always closed here, even on success, so the caller cannot read
                // further result sets from it afterwards.
                if (!reader.IsClosed)
                {
                    reader.Dispose();
                    reader.Close();
                }
            }
        }
         #endregion

        #region datatable
        /// <summary>
        /// 转成List
        /// </summary>
        public static List<T> ToList<T>(this DataTable dt) where T : class, new()
        {
            List<T> list = new List<T>();
            // An empty table gives an empty list rather than null.
            foreach (DataRow row in dt.Rows)
            {
                T entity = new T();
                try
                {
                    foreach (DataColumn dataColumn in dt.Columns)
                    {
                        string columnName = dataColumn.ColumnName;
                        PropertyInfo pi = typeof(T).GetProperty(columnName);
                        if (pi == null)
                            continue;
                        if (!pi.CanWrite)
                            continue;
                        pi.SetValue(entity, row[columnName].ConvertHelper(pi.PropertyType), null);
                    }
                }
                catch(Exception ex)
                {
                    throw ex;
                }
                list.Add(entity);
            }
            return list;
        }

        /// <summary>
        /// 转成List
        /// </summary>
        public static List<T> ToList<T>(this DataSet  ds) where T : class, new()
        {
            // Only the first table is mapped; a DataSet with no tables throws on the index.
            return ToList<T>(ds.Tables[0]);
        }

        /// <summary>
        /// 转成List
        /// </summary>
        public static List<T> ToList<T>(this DataSet ds,int dataTableIndex) where T : class, new()
        {
            return ToList<T>(ds.Tables[dataTableIndex]);
        }
        #endregion

        #region datareader
        /// <summary>
        /// 转成实体
        /// </summary>
        public static T ToModel<T>(this IDataReader reader) where T : class ,new()
        {
            T entity = new T();
            DataTable dt = reader.GetSchemaTable();
            try
            {
                // Every row is read and written into the same object, so the values of the last
                // row win; with no rows the object keeps its defaults.
                while (reader.Read())
                {
                    if (dt != null)
                    {
                        foreach (DataRow r in dt.Rows)
                        {
                            string columnName = r[0].ToString();

                            PropertyInfo pi = typeof(T).GetProperty(columnName);
                            if (pi == null)
                                continue;

                            if (!pi.CanWrite)
                                continue;

                            pi.SetValue(entity, reader[columnName].ConvertHelper(pi.PropertyType), null);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (!reader.IsClosed)
                {
                    reader.Dispose();
                    reader.Close();
                }
            }
            return entity;
        }
        #endregion

        #region datatable

        /// <summary>
        /// 转成实体
        /// </summary>
        public static T ToModel<T>(this DataTable dt) where T : class ,new()
        {
            T entity = new T();
            // With no rows the returned object keeps its default values, so callers cannot tell
            // "not found" from an empty record by null.
            if (dt.Rows.Count == 0) return entity;
            try
            {
                foreach (DataColumn dataColumn in dt.Columns)
                {
                    string columnName = dataColumn.ColumnName;

                    PropertyInfo pi = typeof(T).GetProperty(columnName);
                    if (pi == null)
                        continue;
                    if (!pi.CanWrite)
                        continue;
                    // Only the first row is mapped; any further rows are ignored.
                    pi.SetValue(entity, dt.Rows[0][columnName].ConvertHelper(pi.PropertyType), null);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return entity;
        }
        public static T ToModel<T>(this DataSet ds,int dataTableIndex = 0) where T : class, new()
        {
            return ToModel<T>(ds.Tables[dataTableIndex]);
        }

        public static List<Dictionary<string, object>> ToDictionary(this DataTable dt)
        {
            List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
            foreach (DataRow dr in dt.Rows)
            {
                Dictionary<string, object> dic = new Dictionary<string, object>();
                foreach (DataColumn item in dt.Columns)
                {
                    // Every value becomes a string or null, so numeric and boolean columns lose
                    // their types in the result.
                    dic.Add(item.ColumnName, ConvertValueByType(item, dr[item]));
                }
                list.Add(dic);
            }
            return list;
        }
        public static object ConvertValueByType(DataColumn item, object obj)
        {
            // Null and database null values map to null; DateTime columns use the "yyyy-MM-dd
            // HH:mm:ss" text form.
            if (StringExtension.IsNull(obj))
                return null;
            else if (item.DataType.Name == "DateTime")
                return Convert.ToDateTime(obj).ToStr();
            else
                return obj.ToString();
        }


        public static DataTable ToDataTable<T>(List<T> items)
        {
            var tb = new DataTable(typeof(T).Name);

            PropertyInfo[] props = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);

            foreach (var prop in props)
            {
                // Nullable property types are unwrapped because DataTable columns cannot take
                // Nullable<T>; an int? property becomes an int column that accepts DBNull.
                Type t = GetCoreType(prop.PropertyType);
                tb.Columns.Add(prop.Name, t);
            }

            foreach (T item in items)
            {
                // Values are placed in the same order as props, which is also the column order, so
                // both loops must use the same array.
                var values = new object[props.Length];
                for (var i = 0; i < props.Length; i++)
                {
                    values[i] = props[i].GetValue(item, null);
                }
                tb.Rows.Add(values);
            }
            return tb;
        }

        public static bool IsNullable(Type t)
        {
            // Reference types count as nullable here as well as Nullable<T>, so GetCoreType only
            // unwraps the latter.
            return !t.IsValueType || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Nullable<>));
        }
        public static Type GetCoreType(Type t)
        {
            if (t != null && IsNullable(t))
            {
                if (!t.IsValueType)
                {
                    return t;
                }
                else
                {
                    return Nullable.GetUnderlyingType(t);
                }
            }
            else
            {
                return t;
            }
        }

        #endregion

    }
}
