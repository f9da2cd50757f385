/*
 * Form that takes a connection string and a tab-separated table definition, then passes the
 * non-blank lines and the two checkbox options to CodeBuilderLogic.CreateTable and shows the
 * message it returns.
 */
namespace PRIVABEX.Tools.FormUI.Frms
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using PelviRen.Common.Code;
    using PelviRen.Common.Extension;
    using PelviRen.Configer;
    using PRIVABEX.Tools.FormUI.Comm;

    public class Frm01_CreateTable : Form
    {
        private Label lab_conn;
        private TextBox txt_conn;
        private Label lab_define;
        private TextBox txt_define;
        private CheckBox chk_droptable;
        private CheckBox chk_filtertworow;
        private Button btn_create;

        public Frm01_CreateTable()
        {
            this.InitializeComponent();
            // Filled from the ConnString config entry; the user may edit it before creating the
            // table.
            this.txt_conn.Text = ConfigHelper.GetConfigToString("ConnString");
        }

        private void btn_create_Click(object sender, EventArgs e)
        {
            // Blank and whitespace-only lines are dropped before the count check, so a box holding
            // only empty lines counts as no definition.
            var lines = this.txt_define.Lines.Where(p => !p.IsNullOrSpace()).ToList();
            if (lines.Count == 0)
            {
                MessageBox.Show("请输入表定义", "提示");
                return;
            }
            try
            {
                Result result = CodeBuilderLogic.CreateTable(lines, this.chk_droptable.Checked, this.txt_conn.Text.Trim(), this.chk_filtertworow.Checked);
                MessageBox.Show(result.Message, "提示");
            }
            catch (Exception ex)
            {
                // Any exception from CreateTable is reported as a definition format error,
                // whatever its actual cause.
                MessageBox.Show("表定义格式错误:" + ex.Message, "错误");
            }
        }

        private void InitializeComponent()
        {
            this.lab_conn = new Label();
            this.txt_conn = new TextBox();
            this.lab_define = new Label();
            this.txt_define = new TextBox();
            this.chk_droptable = new CheckBox();
            this.chk_filtertworow = new CheckBox();
            this.btn_create = new Button();
            this.SuspendLayout();
            // 
            // lab_conn
            // 
            this.lab_conn.Location = new System.Drawing.Point(12, 15);
            this.lab_conn.Name = "lab_conn";
            this.lab_conn.Size = new System.Drawing.Size(70, 20);
            this.lab_conn.Text = "连接字符串:";
            // 
            // txt_conn
            // 
            this.txt_conn.Location = new System.Drawing.Point(90, 12);
            this.txt_conn.Name = "txt_conn";
            this.txt_conn.Size = new System.Drawing.Size(680, 21);
            // 
            // lab_define
            // 
            this.lab_define.Location = new System.Drawing.Point(12, 42);
            this.lab_define.Name = "lab_define";
            this.lab_define.Size = new System.Drawing.Size(760, 20);
            this.lab_define.Text = "表定义(Tab分隔):第一行 表名 表说明,之后每行 列名 类型 长度 默认值 主键 可空 无符号 自增 说明";
            // 
            // txt_define
            // 
            this.txt_define.AcceptsReturn = true;
            this.txt_define.AcceptsTab = true;
            this.txt_define.Location = new System.Drawing.Point(12, 65);
            this.txt_define.Multiline = true;
            this.txt_define.Name = "txt_define";
            this.txt_define.ScrollBars = ScrollBars.Both;
            this.txt_define.Size = new System.Drawing.Size(760, 320);
            this.txt_define.WordWrap = false;
            // 
            // chk_droptable
            // 
            this.chk_droptable.Location = new System.Drawing.Point(12, 395);
            this.chk_droptable.Name = "chk_droptable";
            this.chk_droptable.Size = new System.Drawing.Size(120, 24);
            this.chk_droptable.Text = "存在则删除表";
            // 
            // chk_filtertworow
            // 
            this.chk_filtertworow.Location = new System.Drawing.Point(140, 395);
            this.chk_filtertworow.Name = "chk_filtertworow";
            this.chk_filtertworow.Size = new System.Drawing.Size(120, 24);
            this.chk_filtertworow.Text = "跳过第二行";
            // 
            // btn_create
            // 
            this.btn_create.Location = new System.Drawing.Point(270, 393);
            this.btn_create.Name = "btn_create";
            this.btn_create.Size = new System.Drawing.Size(80, 28);
            this.btn_create.Text = "创建表";
            this.btn_create.Click += new EventHandler(this.btn_create_Click);
            // 
            // Frm01_CreateTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(790, 435);
            this.Controls.Add(this.lab_conn);
            this.Controls.Add(this.txt_conn);
            this.Controls.Add(this.lab_define);
            this.Controls.Add(this.txt_define);
            this.Controls.Add(this.chk_droptable);
            this.Controls.Add(this.chk_filtertworow);
            this.Controls.Add(this.btn_create);
            this.Name = "Frm01_CreateTable";
            this.Text = "数据库-创建表";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
