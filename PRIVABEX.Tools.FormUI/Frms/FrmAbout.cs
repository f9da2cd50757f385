/*
 * Shows a fixed description of the tool with ConfigValue.AppVersion in one label that fills the
 * window.
 */
namespace PRIVABEX.Tools.FormUI.Frms
{
    using System.Windows.Forms;
    using PRIVABEX.Tools.Logic;

    public class FrmAbout : Form
    {
        private Label lab_info;

        public FrmAbout()
        {
            this.InitializeComponent();
            this.lab_info.Text = "云帆代码生成助手\r\n\r\n版本:" + ConfigValue.AppVersion + "\r\n\r\n根据MySQL数据库表生成分层C#项目代码。";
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
            // FrmAbout
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(420, 200);
            this.Controls.Add(this.lab_info);
            this.Name = "FrmAbout";
            this.Text = "关于我们";
            this.ResumeLayout(false);
        }
    }
}
