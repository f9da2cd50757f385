/*
 * Form that adds or updates one appSettings entry in the running executable's own configuration
 * file. The key is trimmed and must not be blank, while the value is stored exactly as typed, even
 * when empty.
 */
namespace PRIVABEX.Tools.FormUI.Frms
{
    using System;
    using System.Configuration;
    using System.Windows.Forms;
    using PelviRen.Common.Extension;

    public class FrmAddConfig : Form
    {
        private Label lab_key;
        private TextBox txt_key;
        private Label lab_value;
        private TextBox txt_value;
        private Button btn_save;

        public FrmAddConfig()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 增加或修改程序配置文件中的一项appSettings
        /// </summary>
        private static void SaveConfig(string key, string value)
        {
            // Opens the executable's shared .config file, not a per-user one, so saving needs
            // write access to the folder that file is in.
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // The indexer returns null for a missing key, and that decides between adding a new
            // entry and changing the existing value.
            if (config.AppSettings.Settings[key] == null)
            {
                config.AppSettings.Settings.Add(key, value);
            }
            else
            {
                config.AppSettings.Settings[key].Value = value;
            }
            // Modified mode writes only the settings that changed.
            config.Save(ConfigurationSaveMode.Modified);
            // Without this refresh, later ConfigurationManager.AppSettings reads in this process
            // would still return the values cached before the save.
            ConfigurationManager.RefreshSection("appSettings");
        }

        private void btn_save_Click(object sender, EventArgs e)
        {
            if (this.txt_key.Text.IsNullOrSpace())
            {
                MessageBox.Show("请输入配置名", "提示");
                return;
            }
            try
            {
                SaveConfig(this.txt_key.Text.Trim(), this.txt_value.Text);
                MessageBox.Show("保存成功", "提示");
            }
            catch (Exception ex)
            {
                // Save failures, such as being denied access to the file, are shown with their raw
                // message.
                MessageBox.Show(ex.Message, "错误");
            }
        }

        private void InitializeComponent()
        {
            this.lab_key = new Label();
            this.txt_key = new TextBox();
            this.lab_value = new Label();
            this.txt_value = new TextBox();
            this.btn_save = new Button();
            this.SuspendLayout();
            // 
            // lab_key
            // 
            this.lab_key.Location = new System.Drawing.Point(20, 23);
            this.lab_key.Name = "lab_key";
            this.lab_key.Size = new System.Drawing.Size(60, 20);
            this.lab_key.Text = "配置名:";
            // 
            // txt_key
            // 
            this.txt_key.Location = new System.Drawing.Point(90, 20);
            this.txt_key.Name = "txt_key";
            this.txt_key.Size = new System.Drawing.Size(400, 21);
            // 
            // lab_value
            // 
            this.lab_value.Location = new System.Drawing.Point(20, 58);
            this.lab_value.Name = "lab_value";
            this.lab_value.Size = new System.Drawing.Size(60, 20);
            this.lab_value.Text = "配置值:";
            // 
            // txt_value
            // 
            this.txt_value.Location = new System.Drawing.Point(90, 55);
            this.txt_value.Name = "txt_value";
            this.txt_value.Size = new System.Drawing.Size(400, 21);
            // 
            // btn_save
            // 
            this.btn_save.Location = new System.Drawing.Point(90, 90);
            this.btn_save.Name = "btn_save";
            this.btn_save.Size = new System.Drawing.Size(80, 28);
            this.btn_save.Text = "保存";
            this.btn_save.Click += new EventHandler(this.btn_save_Click);
            // 
            // FrmAddConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(520, 140);
            this.Controls.Add(this.lab_key);
            this.Controls.Add(this.txt_key);
            this.Controls.Add(this.lab_value);
            this.Controls.Add(this.txt_value);
            this.Controls.Add(this.btn_save);
            this.Name = "FrmAddConfig";
            this.Text = "增加配置";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
