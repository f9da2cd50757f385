using PelviRen.Log;
using System;

namespace PelviRen.Common
{
    public class StringHelper
    {
        /// <summary>
        /// 指定字符串截取指定长度
        /// </summary>
        /// <param name="oldStr"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        public static string GetShortStr(string oldStr, int len)
        {
            if (oldStr != null)
            {
                // Only text longer than len is cut, so a string of exactly len characters comes
                // back unchanged and without the ellipsis.
                if (oldStr.Length > len)
                {
                    // The "..." is added after cutting, so the result is len + 3 characters long;
                    // "abcdef" with len 4 gives "abcd...".
                    return oldStr.Substring(0, len) + "...";
                }
            }
            return oldStr;
        }
        /// <summary>
        /// 版本比对
        /// </summary>
        /// <param name="srcString"></param>
        /// <param name="toString"></param>
        /// <returns></returns>
        public static int VersionCompare(string srcString, string toString)
        {
            // Equal strings return 0 before any parsing, so two identical non-numeric strings, or
            // two nulls, compare as equal without throwing.
            if (srcString == toString)
            {
                return 0;
            }
            try
            {
                int flag = 0;
                string[] versArray1 = srcString.Trim().Split('.');
                string[] versArray2 = toString.Trim().Split('.');
                // Segments are compared by position, so both strings must have the same number of
                // parts; "1.0" against "1.0.0" throws instead of comparing.
                if (versArray1.Length != versArray2.Length)
                {
                    throw new Exception("版本号长度规则不统一,无法比对.如 1.0.0 和 1.0.0.0 ");
                }
                for (int i = 0; i < versArray1.Length; i++)
                {
                    // Segments are parsed as integers, so "1.10" is newer than "1.9"; a
                    // non-numeric or out-of-range segment throws and is logged below.
                    int srcValue = Convert.ToInt32(versArray1[i]);
                    int desValue = Convert.ToInt32(versArray2[i]);
                    if (srcValue == desValue)
                    {
                        continue;
                    }
                    else if (srcValue < desValue)
                    {
                        flag = -1;
                        // The first differing segment decides the result and later segments are
                        // ignored, so "2.0.0" beats "1.9.9".
                        break;
                    }
                    else
                    {
                        flag = 1; break;
                    }
                }
                return flag;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(ex, "版本比对出现错误", LogLevel.Error);
                throw ex;
            }
        }

        /// <summary>
        /// 将大小转换成 kb mb gb
        /// </summary>
        /// <param name="byteValue"></param>
        /// <returns></returns>
        public static string SizeConvertByByte(long byteValue)
        {
            // Each unit is tried from largest to smallest and picked once its value reaches 0.5,
            // so 600 MB prints as "0.59GB" rather than in MB.
            float TBVal = (byteValue / 1024f / 1024f / 1024f / 1024f);

            if (TBVal >= 0.5)
            {
                return string.Format("{0}TB", TBVal.ToString("f2"));
            }
            else
            {
                float GBVal = (byteValue / 1024f / 1024f / 1024f);
                if (GBVal >= 0.5)
                {
                    return string.Format("{0}GB", GBVal.ToString("f2"));
                }
                else
                {
                    float MBVal = (byteValue / 1024f / 1024f);
                    if (MBVal >= 0.5)
                    {
                        return string.Format("{0}MB", MBVal.ToString("f2"));
                    }
                    else
                    {
                        float KBVal = (byteValue / 1024f);
                        if (KBVal >= 0.5)
                        {
                            return string.Format("{0}KB", KBVal.ToString("f2"));
                        }
                        else
                        {
                            // Below 512 bytes the raw count is printed with two decimals and no
                            // unit suffix, so 100 gives "100.00".
                            return byteValue.ToString("f2");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 获取客户端浏览器类型
        /// </summary>
        /// <returns></returns>
        public static string GetBrowserType(string userAgent)
        {
            // Order of checks matters: Edge and Opera user agents also contain "chrome" and
            // Chrome's contains "safari", so the more specific names are tested first.
            string agent = userAgent.ToLower();
            if (agent.IndexOf("firefox") > -1) return "Firefox";
            else if (agent.IndexOf("edge") > -1) return "Edge";
            else if (agent.IndexOf("opera") > -1 || agent.IndexOf("opr") > -1) return "Opera";
            else if (agent.IndexOf("chrome") > -1) return "Chrome";
            else if (agent.IndexOf("safari") > -1) return "Safari";
            else if (agent.IndexOf("msie") > -1 || agent.IndexOf("trident") > -1) return "IE";
            else return "其他";
        }
    }
}
