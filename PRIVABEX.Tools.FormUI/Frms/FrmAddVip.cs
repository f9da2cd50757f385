/*
 * Shows the VIP status from UserData.IsRegister, read once when the form is constructed.
 */
namespace PRIVABEX.Tools.FormUI.Frms
{
    using System.Windows.Forms;
    using PRIVABEX.Tools.UserHelper;

    public class FrmAddVip : Form
    {
        private Label lab_info;

        public FrmAddVip()
        {
            this.InitializeComponent();
            this.lab_info.Text = "VIP状态:" + (UserData.IsRegister ? "已开通" : "未开通") + "\r\n\r\n开通VIP请联系客服。";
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
            // FrmAddVip
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(420, 200);
            this.Controls.Add(this.lab_info);
            this.Name = "FrmAddVip";
            this.Text = "VIP专区";
            this.ResumeLayout(false);
        }
    }
}
