/*
 * Notice dialog built from a VersionView that shows its NewVersion beside the running
 * ConfigValue.AppVersion and has a button that only closes it.
 */
namespace PRIVABEX.Tools.FormUI.Frms
{
    using System;
    using System.Windows.Forms;
    using GalviLio.Service.Models.View;
    using PRIVABEX.Tools.Logic;

    public class FrmVerCheck : Form
    {
        private Label lab_info;
        private Button btn_ok;

        /// <summary>
        /// The constructor reads version.NewVersion, so the argument must not be null.
        /// </summary>
        public FrmVerCheck(VersionView version)
        {
            this.InitializeComponent();
            this.lab_info.Text = "发现新版本:" + version.NewVersion + ",当前版本:" + ConfigValue.AppVersion + ",请及时更新。";
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.lab_info = new Label();
            this.btn_ok = new Button();
            this.SuspendLayout();
            // 
            // lab_info
            // 
            this.lab_info.Location = new System.Drawing.Point(12, 20);
            this.lab_info.Name = "lab_info";
            this.lab_info.Size = new System.Drawing.Size(316, 50);
            // 
            // btn_ok
            // 
            this.btn_ok.Location = new System.Drawing.Point(130, 80);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(80, 28);
            this.btn_ok.Text = "确定";
            this.btn_ok.Click += new EventHandler(this.btn_ok_Click);
            // 
            // FrmVerCheck
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(340, 120);
            this.Controls.Add(this.lab_info);
            this.Controls.Add(this.btn_ok);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "FrmVerCheck";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "版本更新";
            this.ResumeLayout(false);
        }
    }
}
