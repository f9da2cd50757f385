/*
 * Entry point that runs the login dialog modally and starts the main form only if the dialog
 * returns OK.
 */
namespace PRIVABEX.Tools.FormUI
{
    using System;
    using System.Windows.Forms;
    using PRIVABEX.Tools.FormUI.Frms;

    internal static class Program
    {
        /// <summary>
        /// 先扫码登录,成功后打开主页
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The using block disposes the login form before the main message loop starts.
            using (FrmLogin login = new FrmLogin())
            {
                // Closing the login window any other way ends the program without showing FrmMain.
                if (login.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
            }
            Application.Run(new FrmMain());
        }
    }
}
