/*
 * Login dialog that shows a QR code image from LoginLogic and polls LoginLogic.CheckIsFollow every
 * two seconds. On the first successful check it stores the returned message as UserData.OpenId and
 * closes with DialogResult.OK, which Program waits for. Any exception stops the polling and shows
 * the error in the tip label.
 */
namespace PRIVABEX.Tools.FormUI.Frms
{
    using System;
    using System.Windows.Forms;
    using PelviRen.Common.Code;
    using PRIVABEX.Tools.Logic;
    using PRIVABEX.Tools.UserHelper;

    public class FrmLogin : Form
    {
        private System.ComponentModel.IContainer components;
        private PictureBox pic_qrcode;
        private Label lab_tip;
        private Timer timer_check;

        public FrmLogin()
        {
            this.InitializeComponent();
        }

        private void FrmLogin_Load(object sender, EventArgs e)
        {
            try
            {
                // The timer starts only after the image loads, so if loading fails the dialog
                // stays open without polling.
                this.pic_qrcode.Load(LoginLogic.GetLoginQrCodeUrl());
                this.timer_check.Start();
            }
            catch (Exception ex)
            {
                this.lab_tip.Text = "获取登录二维码失败:" + ex.Message;
            }
        }

        private void timer_check_Tick(object sender, EventArgs e)
        {
            try
            {
                // The check runs synchronously on the UI thread at every tick.
                Result result = LoginLogic.CheckIsFollow();
                if (result.IsSucceed)
                {
                    this.timer_check.Stop();
                    // In a successful Result, the Message field carries the user's id.
                    UserData.OpenId = result.Message;
                    // Setting DialogResult on a modal form closes it and ends ShowDialog.
                    this.DialogResult = DialogResult.OK;
                }
            }
            catch (Exception ex)
            {
                // Polling stops after a single failed check and is not restarted.
                this.timer_check.Stop();
                this.lab_tip.Text = "检查登录状态失败:" + ex.Message;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pic_qrcode = new PictureBox();
            this.lab_tip = new Label();
            this.timer_check = new Timer(this.components);
            this.SuspendLayout();
            // 
            // pic_qrcode
            // 
            this.pic_qrcode.Location = new System.Drawing.Point(40, 20);
            this.pic_qrcode.Name = "pic_qrcode";
            this.pic_qrcode.Size = new System.Drawing.Size(200, 200);
            this.pic_qrcode.SizeMode = PictureBoxSizeMode.Zoom;
            // 
            // lab_tip
            // 
            this.lab_tip.Location = new System.Drawing.Point(12, 230);
            this.lab_tip.Name = "lab_tip";
            this.lab_tip.Size = new System.Drawing.Size(256, 40);
            this.lab_tip.Text = "请使用微信扫码登录";
            this.lab_tip.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // timer_check
            // 
            this.timer_check.Interval = 2000;
            this.timer_check.Tick += new EventHandler(this.timer_check_Tick);
            // 
            // FrmLogin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(280, 280);
            this.Controls.Add(this.pic_qrcode);
            this.Controls.Add(this.lab_tip);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "FrmLogin";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "云帆代码生成助手-扫码登录";
            this.Load += new EventHandler(this.FrmLogin_Load);
            this.ResumeLayout(false);
        }
    }
}
