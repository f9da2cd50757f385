/*
 * Builds the main window of a desktop code-generation tool, which hosts tool windows inside itself
 * as MDI children. The constructor first asks LoginLogic for version information and shows a modal
 * update dialog before any controls exist. InitializeComponent then lays out a toolbar and a
 * status bar and wires every toolbar button to a handler that opens its window. Closing the window
 * asks the user to confirm, and a confirmed close exits the whole application.
 */
namespace PRIVABEX.Tools.FormUI
{
    using PelviRen.Common.Extension;
    using System;
    using System.Windows.Forms;
    using GalviLio.Service.Models.View;
    using PRIVABEX.Tools.FormUI.Base;
    using PRIVABEX.Tools.FormUI.Comm;
    using PRIVABEX.Tools.FormUI.Frms;
    using PRIVABEX.Tools.Logic;

    public class FrmMain : AuthForm
    {
        private System.ComponentModel.IContainer components;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel tool_labinfo;
        private ToolStripButton menu_buidetable;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton menu_buidecodeall;
        private ToolStripButton menu_buidecode;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton menu_aboutme;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton toolbtnclose;
        private ToolStrip toolStrip2;
        private ToolStripButton menu_usercenter;
        private ToolStripButton menu_addconfig;
        private ToolStripButton menu_website;
        private ToolStripButton menu_pay;
        private ToolStripButton menu_viparea;

        public FrmMain()
        {
            // A null result skips the dialog. ShowDialog blocks, so the main window's controls are
            // not created until the update dialog is dismissed.
            VersionView version = LoginLogic.CheckVersion();
            if (version != null && version.HasNewVersion)
            {
                new FrmVerCheck(version).ShowDialog();
            }
            this.InitializeComponent();
        }

        private void FrmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Ends the application once the main window has closed, so no other open forms keep
            // the process alive.
            Application.Exit();
        }

        private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Setting Cancel to true keeps the window open. Application.Exit from the close button
            // also raises this event, so that path asks the same question.
            if (MessageBox.Show("确认退出吗?", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                e.Cancel = false;
            }
            else
            {
                e.Cancel = true;
            }
        }

        private void FrmMain_Load(object sender, EventArgs e)
        {
            // Replaces the designer's default status text when the form loads, adding the current
            // time as formatted by the ToMyString extension.
            this.tool_labinfo.Text = "欢迎登录云帆代码生成助手,当前日期:" + DateTime.Now.ToMyString();
        }

        private void menu_aboutme_Click(object sender, EventArgs e)
        {
            // Each click creates a new non-modal child inside this MDI container, so repeated
            // clicks open several copies.
            new FrmAbout { MdiParent = this }.Show();
        }

        private void menu_buidecode_Click(object sender, EventArgs e)
        {
            new Frm02_CreateService { MdiParent = this }.Show();
        }

        private void menu_buidecodeall_Click(object sender, EventArgs e)
        {
            new Frm02_CreateService { MdiParent = this }.Show();
        }

        private void menu_buidetable_Click(object sender, EventArgs e)
        {
            new Frm01_CreateTable { MdiParent = this }.Show();
        }

        private void menu_pay_Click(object sender, EventArgs e)
        {
            new FrmPay { MdiParent = this }.Show();
        }

        private void menu_usercenter_Click(object sender, EventArgs e)
        {
            new FrmUser { MdiParent = this }.Show();
        }

        private void menu_viparea_Click(object sender, EventArgs e)
        {
            new FrmAddVip { MdiParent = this }.Show();
        }

        private void toolbtnclose_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void menu_addconfig_Click(object sender, EventArgs e)
        {
            new FrmAddConfig { MdiParent = this }.Show();
        }

        private void menu_website_Click(object sender, EventArgs e)
        {
            // Hands the fixed site address to the browser-opening helper instead of opening a
            // child window.
            OpenUrlByBrower.OpenBrowserUrl("http://www.codegen-site.example/");
        }

        private void 撤消UToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new Frm01_CreateTable { MdiParent = this }.Show();
        }

        private void 自定义CToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new Frm02_CreateService { MdiParent = this }.Show();
        }

        /// <summary>
        /// Disposes the designer component container before the base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while the properties are set and resumed at the end, so the controls
        /// are arranged once rather than after every change. Click handlers and the form's Load,
        /// FormClosing and FormClosed handlers are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.statusStrip1 = new StatusStrip();
            this.tool_labinfo = new ToolStripStatusLabel();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.toolStrip2 = new ToolStrip();
            this.menu_buidetable = new ToolStripButton();
            this.menu_addconfig = new ToolStripButton();
            this.menu_buidecodeall = new ToolStripButton();
            this.menu_buidecode = new ToolStripButton();
            this.menu_usercenter = new ToolStripButton();
            this.menu_viparea = new ToolStripButton();
            this.menu_aboutme = new ToolStripButton();
            this.menu_website = new ToolStripButton();
            this.menu_pay = new ToolStripButton();
            this.toolbtnclose = new ToolStripButton();
            this.statusStrip1.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new ToolStripItem[] { this.tool_labinfo });
            this.statusStrip1.Location = new System.Drawing.Point(0, 742);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1575, 22);
            this.statusStrip1.TabIndex = 4;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // tool_labinfo
            // 
            this.tool_labinfo.Name = "tool_labinfo";
            this.tool_labinfo.Size = new System.Drawing.Size(152, 17);
            this.tool_labinfo.Text = "欢迎使用云帆代码生成助手";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 56);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 56);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 56);
            // 
            // toolStrip2
            // 
            this.toolStrip2.Items.AddRange(new ToolStripItem[] {
                this.menu_buidetable,
                this.menu_addconfig,
                this.toolStripSeparator1,
                this.menu_buidecodeall,
                this.menu_buidecode,
                this.toolStripSeparator2,
                this.menu_usercenter,
                this.menu_viparea,
                this.menu_aboutme,
                this.menu_website,
                this.toolStripSeparator4,
                this.menu_pay,
                this.toolbtnclose });
            this.toolStrip2.Location = new System.Drawing.Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(1575, 56);
            this.toolStrip2.TabIndex = 3;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // menu_buidetable
            // 
            this.menu_buidetable.Image = Properties.Resources.png_0060;
            this.menu_buidetable.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.menu_buidetable.ImageScaling = ToolStripItemImageScaling.None;
            this.menu_buidetable.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.menu_buidetable.Name = "menu_buidetable";
            this.menu_buidetable.Size = new System.Drawing.Size(48, 53);
            this.menu_buidetable.Text = "数据库";
            this.menu_buidetable.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.menu_buidetable.TextImageRelation = TextImageRelation.ImageAboveText;
            this.menu_buidetable.Click += new EventHandler(this.menu_buidetable_Click);
            // 
            // menu_addconfig
            // 
            this.menu_addconfig.Image = Properties.Resources.png_0056;
            this.menu_addconfig.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.menu_addconfig.ImageScaling = ToolStripItemImageScaling.None;
            this.menu_addconfig.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.menu_addconfig.Name = "menu_addconfig";
            this.menu_addconfig.Size = new System.Drawing.Size(60, 53);
            this.menu_addconfig.Text = "增加配置";
            this.menu_addconfig.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.menu_addconfig.TextImageRelation = TextImageRelation.ImageAboveText;
            this.menu_addconfig.Click += new EventHandler(this.menu_addconfig_Click);
            // 
            // menu_buidecodeall
            // 
            this.menu_buidecodeall.Image = Properties.Resources.favicon;
            this.menu_buidecodeall.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.menu_buidecodeall.ImageScaling = ToolStripItemImageScaling.None;
            this.menu_buidecodeall.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.menu_buidecodeall.Name = "menu_buidecodeall";
            this.menu_buidecodeall.Size = new System.Drawing.Size(60, 53);
            this.menu_buidecodeall.Text = "代码生成";
            this.menu_buidecodeall.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.menu_buidecodeall.TextImageRelation = TextImageRelation.ImageAboveText;
            this.menu_buidecodeall.Click += new EventHandler(this.menu_buidecodeall_Click);
            // 
            // menu_buidecode
            // 
            this.menu_buidecode.Image = Properties.Resources.png_0066;
            this.menu_buidecode.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.menu_buidecode.ImageScaling = ToolStripItemImageScaling.None;
            this.menu_buidecode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.menu_buidecode.Name = "menu_buidecode";
            this.menu_buidecode.Size = new System.Drawing.Size(60, 53);
            this.menu_buidecode.Text = "增量生成";
            this.menu_buidecode.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.menu_buidecode.TextImageRelation = TextImageRelation.ImageAboveText;
            this.menu_buidecode.Click += new EventHandler(this.menu_buidecode_Click);
            // 
            // menu_usercenter
            // 
            this.menu_usercenter.Image = Properties.Resources.png_0010;
            this.menu_usercenter.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.menu_usercenter.ImageScaling = ToolStripItemImageScaling.None;
            this.menu_usercenter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.menu_usercenter.Name = "menu_usercenter";
            this.menu_usercenter.Size = new System.Drawing.Size(60, 53);
            this.menu_usercenter.Text = "个人中心";
            this.menu_usercenter.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.menu_usercenter.TextImageRelation = TextImageRelation.ImageAboveText;
            this.menu_usercenter.Click += new EventHandler(this.menu_usercenter_Click);
            // 
            // menu_viparea
            // 
            this.menu_viparea.Image = Properties.Resources.png_0099;
            this.menu_viparea.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.menu_viparea.ImageScaling = ToolStripItemImageScaling.None;
            this.menu_viparea.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.menu_viparea.Name = "menu_viparea";
            this.menu_viparea.Size = new System.Drawing.Size(55, 53);
            this.menu_viparea.Text = "VIP专区";
            this.menu_viparea.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.menu_viparea.TextImageRelation = TextImageRelation.ImageAboveText;
            this.menu_viparea.Click += new EventHandler(this.menu_viparea_Click);
            // 
            // menu_aboutme
            // 
            this.menu_aboutme.Image = Properties.Resources.png_0023;
            this.menu_aboutme.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.menu_aboutme.ImageScaling = ToolStripItemImageScaling.None;
            this.menu_aboutme.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.menu_aboutme.Name = "menu_aboutme";
            this.menu_aboutme.Size = new System.Drawing.Size(60, 53);
            this.menu_aboutme.Text = "关于我们";
            this.menu_aboutme.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.menu_aboutme.TextImageRelation = TextImageRelation.ImageAboveText;
            this.menu_aboutme.Click += new EventHandler(this.menu_aboutme_Click);
            // 
            // menu_website
            // 
            this.menu_website.Image = Properties.Resources.png_0237;
            this.menu_website.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.menu_website.ImageScaling = ToolStripItemImageScaling.None;
            this.menu_website.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.menu_website.Name = "menu_website";
            this.menu_website.Size = new System.Drawing.Size(60, 53);
            this.menu_website.Text = "访问官网";
            this.menu_website.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.menu_website.TextImageRelation = TextImageRelation.ImageAboveText;
            this.menu_website.Click += new EventHandler(this.menu_website_Click);
            // 
            // menu_pay
            // 
            this.menu_pay.Image = Properties.Resources.png_0313;
            this.menu_pay.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.menu_pay.ImageScaling = ToolStripItemImageScaling.None;
            this.menu_pay.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.menu_pay.Name = "menu_pay";
            this.menu_pay.Size = new System.Drawing.Size(60, 53);
            this.menu_pay.Text = "友情支持";
            this.menu_pay.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.menu_pay.TextImageRelation = TextImageRelation.ImageAboveText;
            this.menu_pay.Click += new EventHandler(this.menu_pay_Click);
            // 
            // toolbtnclose
            // 
            this.toolbtnclose.Image = Properties.Resources.close;
            this.toolbtnclose.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.toolbtnclose.ImageScaling = ToolStripItemImageScaling.None;
            this.toolbtnclose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolbtnclose.Name = "toolbtnclose";
            this.toolbtnclose.Size = new System.Drawing.Size(60, 53);
            this.toolbtnclose.Text = "退出系统";
            this.toolbtnclose.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.toolbtnclose.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolbtnclose.Click += new EventHandler(this.toolbtnclose_Click);
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(1575, 764);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip2);
            this.IsMdiContainer = true;
            this.Name = "FrmMain";
            this.Text = "云帆代码生成助手-主页";
            this.WindowState = FormWindowState.Maximized;
            this.FormClosing += new FormClosingEventHandler(this.FrmMain_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.FrmMain_FormClosed);
            this.Load += new EventHandler(this.FrmMain_Load);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
