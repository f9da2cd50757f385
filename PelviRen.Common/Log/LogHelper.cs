/*
 * Appends timestamped entries to a daily file, Log/yyyyMMdd.log, under the application base
 * directory, and creates the folder when it is missing. The static lock makes concurrent writers
 * in this process take turns, so entries do not interleave. Error is the only level.
 */
using System;
using System.IO;

namespace PelviRen.Log
{
    public enum LogLevel
    {
        Error
    }

    public class LogHelper
    {
        private static readonly object objlock = new object();

        /// <summary>
        /// 写日志到程序目录Log下的当天文件
        /// </summary>
        public static void WriteLog(Exception ex, string message, LogLevel level)
        {
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
            string text = string.Format("{0} [{1}] {2} {3}{4}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), level, message, ex, Environment.NewLine);
            lock (objlock)
            {
                Directory.CreateDirectory(dir);
                File.AppendAllText(Path.Combine(dir, DateTime.Now.ToString("yyyyMMdd") + ".log"), text);
            }
        }
    }
}
