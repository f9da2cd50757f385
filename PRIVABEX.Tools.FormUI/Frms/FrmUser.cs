/*
 * Shows the current account id from UserData.OpenId, read once when the form is constructed.
 */
namespace PRIVABEX.Tools.FormUI.Frms
{
    using System.Windows.Forms;
    using PRIVABEX.Tools.UserHelper;

    public class FrmUser : Form
    {
        private Label lab_info;

        public FrmUser()
        {
            this.InitializeComponent();
            this.lab_info.Text = "当前账号:" + UserData.OpenId;
        }

        private void InitializeComponent()
        {
            this.lab_info = new Label();
            this.SuspendLayout();
            // 
            // lab_info
            // 
            this.lab_info.Dock = DockStyle.Fill;
            this.lab_info.Name = "lab_info";
            this.lab_info.Padding = new Padding(20);
            // 
            // FrmUser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(420, 200);
            this.Controls.Add(this.lab_info);
            this.Name = "FrmUser";
            this.Text = "个人中心";
            this.ResumeLayout(false);
        }
    }
}
