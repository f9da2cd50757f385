/*
 * Reads appSettings and locates the template folder. A missing key yields an empty string, not
 * null, and TempFilePath ends with a separator so a file name can be appended directly.
 */
using System;
using System.Configuration;
using System.IO;

namespace PelviRen.Configer
{
    public class ConfigHelper
    {
        /// <summary>
        /// 读取appSettings配置,不存在返回空字符串
        /// </summary>
        public static string GetConfigToString(string key)
        {
            return ConfigurationManager.AppSettings[key] ?? string.Empty;
        }

        /// <summary>
        /// 代码生成模板目录(程序目录下TempFile),以目录分隔符结尾
        /// </summary>
        public static string TempFilePath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TempFile") + Path.DirectorySeparatorChar; }
        }
    }
}
