/*
 * Form that generates a layered C# project from chosen database tables. The user loads table names
 * from the connection, checks some, and picks an output folder, project name and author. BuildCode
 * then reads each checked table's columns through DBHelper and sets the output path, project name,
 * author and connection string as static fields on CodeBuilderLogic. After that it prepares the
 * project directory and runs the layer builders in a fixed order. Errors come back as a Result
 * message instead of an exception.
 */
namespace PRIVABEX.Tools.FormUI.Frms
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using PelviRen.Common.Code;
    using PelviRen.Common.Extension;
    using PelviRen.Configer;
    using PelviRen.DBFactory;
    using PRIVABEX.Tools.FormUI.Comm;
    using PRIVABEX.Tools.UserHelper;

    public class Frm02_CreateService : Form
    {
        private Label lab_conn;
        private TextBox txt_conn;
        private Button btn_loadtables;
        private CheckedListBox chk_tables;
        private Label lab_outpath;
        private TextBox txt_outpath;
        private Button btn_selectpath;
        private Label lab_proname;
        private TextBox txt_proname;
        private Label lab_author;
        private TextBox txt_author;
        private CheckBox chk_baseauth;
        private CheckBox chk_incre;
        private Button btn_build;

        public Frm02_CreateService()
        {
            this.InitializeComponent();
            this.txt_conn.Text = ConfigHelper.GetConfigToString("ConnString");
            // The author field defaults to the logged-in user's id and can be edited.
            this.txt_author.Text = UserData.OpenId;
        }

        /// <summary>
        /// 生成代码:读取勾选表的字段,初始化项目目录后依次构建各层
        /// </summary>
        /// <param name="tables">勾选的表,表名以_yyyymm结尾的按月分表生成</param>
        /// <param name="isIncre">增量生成:不解压项目框架,只在已生成的项目中加入这些表</param>
        public static Result BuildCode(string connString, List<string> tables, string outPath, string proName, string author, bool isBaseAuth, bool isIncre)
        {
            // Validation happens before any database access; a missing table selection, project
            // name or output path returns a Result with only its message set.
            if (tables.Count == 0 || proName.IsNullOrSpace() || outPath.IsNullOrSpace())
            {
                return new Result { Message = "请勾选表并填写输出目录和项目名称" };
            }
            try
            {
                // Keyed by table name; Dictionary.Add throws on a repeated name, and the catch
                // below turns that into a failure message.
                Dictionary<string, List<TableModel>> tableList = new Dictionary<string, List<TableModel>>();
                // One connection serves every column read and is disposed before any file
                // generation starts.
                using (DBHelper db = new DBHelper(connString))
                {
                    foreach (string table in tables)
                    {
                        tableList.Add(table, db.GetTableColumns(table));
                    }
                }
                // Names ending in an underscore and six digits, such as "order_202401", are also
                // passed separately to the builders; "order_20240" and "order_202401_bak" do not
                // match.
                List<string> table_yyyymm_list = tables.Where(p => Regex.IsMatch(p, @"_\d{6}$")).ToList();

                // These static values are set before InitProjectDir and the builders are called;
                // only the project name is trimmed here.
                CodeBuilderLogic.Code_FilePath = outPath;
                CodeBuilderLogic.Code_ProName = proName.Trim();
                CodeBuilderLogic.Code_Author = author;
                CodeBuilderLogic.DbConn = connString;
                CodeBuilderLogic.InitProjectDir(outPath, CodeBuilderLogic.Code_ProName, isBaseAuth, isIncre);
                // The models step runs first and is not given the monthly table list; BuilderHost
                // takes no table arguments.
                CodeBuilderLogic.BuilderModes(tableList);
                CodeBuilderLogic.BuilderLogic(tableList, table_yyyymm_list);
                CodeBuilderLogic.BuilderRepository(tableList, table_yyyymm_list);
                CodeBuilderLogic.BuilderHost();
                CodeBuilderLogic.BuilderService(tableList, table_yyyymm_list);
                CodeBuilderLogic.BuilderIService(tableList, table_yyyymm_list);
                CodeBuilderLogic.BuilderWcfHelper(tableList, table_yyyymm_list);
                CodeBuilderLogic.BuilderWebUI(tableList, table_yyyymm_list);
                // The count reported is the number of tables requested.
                return new Result { IsSucceed = true, Message = "生成完成,共" + tables.Count + "张表" };
            }
            catch (Exception ex)
            {
                return new Result { Message = "生成失败:" + ex.Message };
            }
        }

        /// <summary>
        /// Replaces the list with the table names read through the typed connection string. If
        /// connecting fails, the old entries stay, but a failure inside GetTableNames leaves the
        /// list empty because Clear has already run.
        /// </summary>
        private void btn_loadtables_Click(object sender, EventArgs e)
        {
            try
            {
                using (DBHelper db = new DBHelper(this.txt_conn.Text.Trim()))
                {
                    this.chk_tables.Items.Clear();
                    this.chk_tables.Items.AddRange(db.GetTableNames().ToArray());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("读取表失败:" + ex.Message, "错误");
            }
        }

        private void btn_selectpath_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    this.txt_outpath.Text = dialog.SelectedPath;
                }
            }
        }

        private void btn_build_Click(object sender, EventArgs e)
        {
            // The build runs on the UI thread, so the wait cursor is the only feedback and the
            // window does not respond until BuildCode returns.
            this.Cursor = Cursors.WaitCursor;
            // The project name is passed untrimmed because BuildCode trims it itself.
            Result result = BuildCode(this.txt_conn.Text.Trim(), this.chk_tables.CheckedItems.Cast<string>().ToList(), this.txt_outpath.Text.Trim(), this.txt_proname.Text, this.txt_author.Text, this.chk_baseauth.Checked, this.chk_incre.Checked);
            this.Cursor = Cursors.Default;
            MessageBox.Show(result.Message, "提示");
        }

        private void InitializeComponent()
        {
            this.lab_conn = new Label();
            this.txt_conn = new TextBox();
            this.btn_loadtables = new Button();
            this.chk_tables = new CheckedListBox();
            this.lab_outpath = new Label();
            this.txt_outpath = new TextBox();
            this.btn_selectpath = new Button();
            this.lab_proname = new Label();
            this.txt_proname = new TextBox();
            this.lab_author = new Label();
            this.txt_author = new TextBox();
            this.chk_baseauth = new CheckBox();
            this.chk_incre = new CheckBox();
            this.btn_build = new Button();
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
            this.txt_conn.Size = new System.Drawing.Size(590, 21);
            // 
            // btn_loadtables
            // 
            this.btn_loadtables.Location = new System.Drawing.Point(690, 9);
            this.btn_loadtables.Name = "btn_loadtables";
            this.btn_loadtables.Size = new System.Drawing.Size(80, 26);
            this.btn_loadtables.Text = "读取表";
            this.btn_loadtables.Click += new EventHandler(this.btn_loadtables_Click);
            // 
            // chk_tables
            // 
            this.chk_tables.CheckOnClick = true;
            this.chk_tables.Location = new System.Drawing.Point(12, 45);
            this.chk_tables.Name = "chk_tables";
            this.chk_tables.Size = new System.Drawing.Size(758, 260);
            // 
            // lab_outpath
            // 
            this.lab_outpath.Location = new System.Drawing.Point(12, 318);
            this.lab_outpath.Name = "lab_outpath";
            this.lab_outpath.Size = new System.Drawing.Size(70, 20);
            this.lab_outpath.Text = "输出目录:";
            // 
            // txt_outpath
            // 
            this.txt_outpath.Location = new System.Drawing.Point(90, 315);
            this.txt_outpath.Name = "txt_outpath";
            this.txt_outpath.Size = new System.Drawing.Size(590, 21);
            // 
            // btn_selectpath
            // 
            this.btn_selectpath.Location = new System.Drawing.Point(690, 312);
            this.btn_selectpath.Name = "btn_selectpath";
            this.btn_selectpath.Size = new System.Drawing.Size(80, 26);
            this.btn_selectpath.Text = "选择";
            this.btn_selectpath.Click += new EventHandler(this.btn_selectpath_Click);
            // 
            // lab_proname
            // 
            this.lab_proname.Location = new System.Drawing.Point(12, 351);
            this.lab_proname.Name = "lab_proname";
            this.lab_proname.Size = new System.Drawing.Size(70, 20);
            this.lab_proname.Text = "项目名称:";
            // 
            // txt_proname
            // 
            this.txt_proname.Location = new System.Drawing.Point(90, 348);
            this.txt_proname.Name = "txt_proname";
            this.txt_proname.Size = new System.Drawing.Size(250, 21);
            // 
            // lab_author
            // 
            this.lab_author.Location = new System.Drawing.Point(360, 351);
            this.lab_author.Name = "lab_author";
            this.lab_author.Size = new System.Drawing.Size(50, 20);
            this.lab_author.Text = "作者:";
            // 
            // txt_author
            // 
            this.txt_author.Location = new System.Drawing.Point(410, 348);
            this.txt_author.Name = "txt_author";
            this.txt_author.Size = new System.Drawing.Size(270, 21);
            // 
            // chk_baseauth
            // 
            this.chk_baseauth.Location = new System.Drawing.Point(90, 380);
            this.chk_baseauth.Name = "chk_baseauth";
            this.chk_baseauth.Size = new System.Drawing.Size(100, 24);
            this.chk_baseauth.Text = "基础认证";
            // 
            // chk_incre
            // 
            this.chk_incre.Location = new System.Drawing.Point(200, 380);
            this.chk_incre.Name = "chk_incre";
            this.chk_incre.Size = new System.Drawing.Size(100, 24);
            this.chk_incre.Text = "增量生成";
            // 
            // btn_build
            // 
            this.btn_build.Location = new System.Drawing.Point(310, 378);
            this.btn_build.Name = "btn_build";
            this.btn_build.Size = new System.Drawing.Size(80, 28);
            this.btn_build.Text = "生成代码";
            this.btn_build.Click += new EventHandler(this.btn_build_Click);
            // 
            // Frm02_CreateService
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(790, 420);
            this.Controls.Add(this.lab_conn);
            this.Controls.Add(this.txt_conn);
            this.Controls.Add(this.btn_loadtables);
            this.Controls.Add(this.chk_tables);
            this.Controls.Add(this.lab_outpath);
            this.Controls.Add(this.txt_outpath);
            this.Controls.Add(this.btn_selectpath);
            this.Controls.Add(this.lab_proname);
            this.Controls.Add(this.txt_proname);
            this.Controls.Add(this.lab_author);
            this.Controls.Add(this.txt_author);
            this.Controls.Add(this.chk_baseauth);
            this.Controls.Add(this.chk_incre);
            this.Controls.Add(this.btn_build);
            this.Name = "Frm02_CreateService";
            this.Text = "代码生成";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
