/*
 * Extension helpers used across the program: null checks that also treat DBNull as empty, loose
 * type conversion, text-to-bool parsing, capitalising, and JSON round trips through
 * Newtonsoft.Json. GetModelByJson on an object serialises it with ToJsonString and then parses the
 * text back, so it can reshape one object into another type whose property names match. Parse
 * failures from bad JSON return default(T) instead of throwing.
 */
using System;
using Newtonsoft.Json;

namespace PelviRen.Common.Extension
{
    public static class StringExtension
    {
        /// <summary>
        /// 是否为null或DBNull
        /// </summary>
        public static bool IsNull(this object obj)
        {
            return obj == null || obj is DBNull;
        }

        /// <summary>
        /// 转换成指定类型,空值返回该类型默认值
        /// </summary>
        public static object ConvertHelper(this object obj, Type type)
        {
            // Null and DBNull both count as empty here. For int the result is 0. For int?
            // Activator also gives null, because a boxed empty Nullable is null.
            if (obj.IsNull())
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            // Unwrapping Nullable lets "5" convert to int? by converting to int, since ChangeType
            // cannot target a Nullable type directly.
            Type coreType = Nullable.GetUnderlyingType(type) ?? type;
            if (coreType.IsInstanceOfType(obj))
            {
                return obj;
            }
            // Parses or casts through IConvertible: "12" to int gives 12, while unparsable text
            // makes ChangeType throw.
            return Convert.ChangeType(obj, coreType);
        }

        public static bool IsNullOrSpace(this string str)
        {
            return string.IsNullOrWhiteSpace(str);
        }

        /// <summary>
        /// "1"、"是"、"true" 为真,其余为假
        /// </summary>
        public static bool ConvertToBool(this string str)
        {
            if (str.IsNullOrSpace())
            {
                return false;
            }
            // Trimming lets " True " count as true. "1" and "是" must match exactly, "true" in any
            // case, and anything else such as "yes" is false.
            str = str.Trim();
            return str == "1" || str == "是" || str.Equals("true", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 仅首字母大写,其余小写
        /// </summary>
        public static string ToOnlyFirstUpper(this string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return str;
            }
            // For example, "hELLO" becomes "Hello". A one-character string gives just that
            // character in upper case.
            return str.Substring(0, 1).ToUpper() + str.Substring(1).ToLower();
        }

        /// <summary>
        /// JSON转实体,无法解析返回默认值
        /// </summary>
        public static T GetModelByJson<T>(this string json)
        {
            if (json.IsNullOrSpace())
            {
                return default(T);
            }
            try
            {
                return JsonConvert.DeserializeObject<T>(json);
            }
            catch (JsonException)
            {
                return default(T);
            }
        }

        /// <summary>
        /// Converts by serialising to JSON and parsing the text as T, so only values that survive
        /// the JSON form carry over.
        /// </summary>
        public static T GetModelByJson<T>(this object obj)
        {
            return obj.ToJsonString().GetModelByJson<T>();
        }

        public static string ToJsonString(this object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }
    }
}
