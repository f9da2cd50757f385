/*
 * Opens a URL with the system's default handler through Process.Start and shows any failure in a
 * message box instead of throwing.
 */
namespace PRIVABEX.Tools.FormUI.Comm
{
    using System;
    using System.Diagnostics;
    using System.Windows.Forms;

    public class OpenUrlByBrower
    {
        /// <summary>
        /// 用系统默认浏览器打开地址
        /// </summary>
        public static void OpenBrowserUrl(string url)
        {
            try
            {
                Process.Start(url);
            }
            catch (Exception ex)
            {
                // Callers get no error signal; a failure is only shown to the user.
                MessageBox.Show("无法打开浏览器:" + ex.Message, "提示");
            }
        }
    }
}
