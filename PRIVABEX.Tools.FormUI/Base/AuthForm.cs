/*
 * Form base class that only opens for a logged-in user: if UserData.OpenId is null or empty,
 * loading shows a prompt and closes the form.
 */
namespace PRIVABEX.Tools.FormUI.Base
{
    using System;
    using System.Windows.Forms;
    using PRIVABEX.Tools.UserHelper;

    /// <summary>
    /// 登录用户才能打开的窗体
    /// </summary>
    public class AuthForm : Form
    {
        protected override void OnLoad(EventArgs e)
        {
            // The check runs before base.OnLoad, so a subclass's Load handlers never run for a
            // user who is not logged in.
            if (string.IsNullOrEmpty(UserData.OpenId))
            {
                MessageBox.Show("请先登录", "提示");
                this.Close();
                return;
            }
            base.OnLoad(e);
        }
    }
}
