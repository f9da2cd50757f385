/*
 * Static window that shows a support message in one label filling the form.
 */
namespace PRIVABEX.Tools.FormUI.Frms
{
    using System.Windows.Forms;

    public class FrmPay : Form
    {
        private Label lab_info;

        public FrmPay()
        {
            this.InitializeComponent();
            this.lab_info.Text = "如果本工具对您有帮助,欢迎友情支持,您的支持是我们持续改进的动力。";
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
            // FrmPay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(420, 200);
            this.Controls.Add(this.lab_info);
            this.Name = "FrmPay";
            this.Text = "友情支持";
            this.ResumeLayout(false);
        }
    }
}
