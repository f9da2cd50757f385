/*
 * Extracts a whole zip archive into a folder with SharpZipLib's FastZip, keeping empty folders. A
 * password is applied only when one is given.
 */
using ICSharpCode.SharpZipLib.Zip;

namespace PelviRen.Zip
{
    public class SharpZip
    {
        /// <summary>
        /// 解压文件到指定目录
        /// </summary>
        public static void UnpackFiles(string zipFile, string toDir, string password)
        {
            FastZip fastZip = new FastZip { CreateEmptyDirectories = true };
            if (!string.IsNullOrEmpty(password))
            {
                fastZip.Password = password;
            }
            fastZip.ExtractZip(zipFile, toDir, null);
        }
    }
}
