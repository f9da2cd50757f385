/*
 * Integration tests against a live MySQL/MariaDB database. One test builds tables from
 * tab-separated definitions through CodeBuilderLogic.CreateTable. The others generate a full
 * service solution from those tables with Frm02_CreateService.BuildCode and check the files it
 * writes. The generation test finishes by building the output with xbuild, so it needs that tool
 * on the path. Tables are dropped and recreated by name, so these tests depend on the shared
 * database and on running one at a time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using PelviRen.Common.Code;
using PelviRen.DBFactory;
using PRIVABEX.Tools.FormUI.Comm;
using PRIVABEX.Tools.FormUI.Frms;
using Xunit;

namespace PRIVABEX.Tests
{
    public class CodeBuilderTests : IDisposable
    {
        /// <summary>
        /// Uses the same database as DBHelperTests.
        /// </summary>
        private const string ConnString = DBHelperTests.ConnString;
        /// <summary>
        /// xUnit makes a new instance for each test, so every test writes to its own temp folder,
        /// and Dispose removes it afterwards.
        /// </summary>
        private readonly string outDir = Path.Combine(Path.GetTempPath(), "codegen_" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Each line is one tab-separated row: the table name and remark first, then one line per
        /// column.
        /// </summary>
        private static Result Create(bool drop, params string[] lines)
        {
            return CodeBuilderLogic.CreateTable(lines.ToList(), drop, ConnString, false);
        }

        private string Read(string path)
        {
            return File.ReadAllText(Path.Combine(outDir, path));
        }

        public void Dispose()
        {
            if (Directory.Exists(outDir))
                Directory.Delete(outDir, true);
        }

        [Fact]
        public void CreateTableFromDefinition()
        {
            // Starts from a missing table so the first create reports no earlier table.
            using (DBHelper db = new DBHelper(ConnString))
                db.DropTable("t_create");
            Result result = Create(false, "t_create\t建表测试", "id\tint\t\t\t1\t0\t1\t1\t主键", "name\tvarchar\t\t\t0\t1\t0\t0\t名称", "onsale\tbit\t\t0\t0\t0\t0\t0\t在售");
            Assert.True(result.IsSucceed, result.Message);
            // The later message after a drop begins with "表已存在,表已删除". Here the table was new, so
            // the text before the first comma is empty.
            Assert.Equal(",创建完成:结果True,共3个字段", result.Message);
            using (DBHelper db = new DBHelper(ConnString))
                Assert.Equal(new[] { "int", "varchar", "bit" }, db.GetTableColumns("t_create").Select(p => p.DATA_TYPE));

            // Without the drop flag, an existing table makes creation fail.
            Assert.False(Create(false, "t_create\t建表测试", "id\tint\t\t\t1\t0\t1\t1\t主键").IsSucceed);
            // With the last argument true, the header row is skipped, which is why the expected
            // count is one field, not two.
            result = CodeBuilderLogic.CreateTable(new List<string> { "t_create\t建表测试", "列名\t类型\t长度\t默认值\t主键\t可空\t无符号\t自增\t说明", "code\tvarchar\t20\tA\t1\t0\t0\t0\t编码" }, true, ConnString, true);
            Assert.Equal("表已存在,表已删除,创建完成:结果True,共1个字段", result.Message);

            // A column line with only three fields throws instead of returning a failed Result.
            Assert.Throws<IndexOutOfRangeException>(() => Create(true, "t_create\t建表测试", "id\tint\t11"));
        }

        private void CreateTables(params string[] names)
        {
            foreach (string name in names)
            {
                // The createtime remark marks the table ending in 202612 as dynamic. The
                // generation test then expects month-based lists for it.
                string dynamic = name.EndsWith("202612") ? "动态表唯一标识" : "创建时间";
                // Each table has an auto-increment id, a nullable name, a states column whose
                // remark lists coded values, and a createtime defaulting to CURRENT_TIMESTAMP.
                Result result = Create(true, name + "\t" + name + "表", "id\tint\t\t\t1\t0\t0\t1\t主键", "name\tvarchar\t50\t\t0\t1\t0\t0\t名称",
                    "states\tint\t\t0\t0\t0\t0\t0\t状态,0停用,1启用", "createtime\tdatetime\t\tCURRENT_TIMESTAMP\t0\t0\t0\t0\t" + dynamic);
                Assert.True(result.IsSucceed, result.Message);
            }
        }

        [Fact]
        public void FullThenIncrementalGeneration()
        {
            // gen_order is created now but only generated later in the incremental run.
            CreateTables("gen_user", "gen_log_202612", "gen_order");
            // Arguments here: the root namespace Acme.Crm, authentication on, and not incremental.
            // The service name Crm is the last part of the namespace, as with Shop giving
            // ShopService.
            Result result = Frm02_CreateService.BuildCode(ConnString, new List<string> { "gen_user", "gen_log_202612" }, outDir, "Acme.Crm", "tester", true, false);
            Assert.True(result.IsSucceed, result.Message);

            // Class and file names capitalise the first letter only, so gen_user becomes Gen_user.
            string model = Read(@"Acme.Crm.Service.Models/Data/Gen_user.cs");
            Assert.Contains("namespace Acme.Crm.Service.Models.Data", model);
            foreach (string property in new[] { "public int id", "public string name", "public int states", "public DateTime createtime" })
                Assert.Contains(property + " { get; set;}", model);
            Assert.Contains(@"<Compile Include=""Data\Gen_log_202612.cs"" />", Read("Acme.Crm.Service.Models/Acme.Crm.Service.Models.csproj"));
            Assert.Contains("public class Gen_userLogic", Read("Acme.Crm.Service.Logic/Gen_userLogic.cs"));
            // The dynamic table's logic takes a month, and its repository mentions the month of
            // createtime.
            Assert.Contains("GetList(DateTime month)", Read("Acme.Crm.Service.Logic/Gen_log_202612Logic.cs"));
            Assert.Contains("(createtime)所在月份", Read("Acme.Crm.Service.Repository/Gen_log_202612Repository.cs"));
            Assert.Contains("Query(\"Gen_user\")", Read("Acme.Crm.Service.Repository/Gen_userRepository.cs"));
            Assert.Contains(@"<Compile Include=""Gen_userRepository.cs"" />", Read("Acme.Crm.Service.Repository/Acme.Crm.Service.Repository.csproj"));

            Assert.Contains("public class Gen_userController : Controller", Read("Acme.Crm.WebUI/Controllers/Gen_userController.cs"));
            Assert.Contains("GetList(DateTime? month)", Read("Acme.Crm.WebUI/Controllers/Gen_log_202612Controller.cs"));
            string add = Read("Acme.Crm.WebUI/Views/Gen_user/Add.cshtml");
            Assert.Contains("name=\"name\"", add);
            // The auto-increment key id is expected to get no input on the Add form.
            Assert.DoesNotContain("name=\"id\"", add);
            Assert.Contains(">状态</label>", Read("Acme.Crm.WebUI/Views/Gen_user/Edit.cshtml"));
            string list = Read("Acme.Crm.WebUI/Views/Gen_user/List.cshtml");
            // The states column, whose remark lists coded values, gets a display template that the
            // list view both declares and references.
            Assert.Contains("templet: '#temp_Gen_user_States'", list);
            Assert.Contains("id=\"temp_Gen_user_States\"", list);
            Assert.Contains("/Gen_user/GetList", Read("Acme.Crm.WebUI/Content/Views/Gen_user.js"));
            Assert.Contains(@"<Content Include=""Views\Gen_user\List.cshtml"" />", Read("Acme.Crm.WebUI/Acme.Crm.WebUI.csproj"));
            // The menu link keeps the table name in lower case.
            Assert.Contains("lay-href=\"/gen_log_202612/List\"", Read("Acme.Crm.WebUI/Views/Home/Index.cshtml"));
            // The client config names the contract under the root namespace, and Web.config points
            // its client section at this file.
            Assert.Contains("contract=\"Acme.Crm.NetWork.IService.ICrmService\"", Read("Acme.Crm.WebUI/WCFConfig/CrmService.config"));
            Assert.Contains("<client configSource=\"WCFConfig\\CrmService.config\" />", Read("Acme.Crm.WebUI/Web.config"));

            string service = Read("Acme.Crm.Service.Service/CrmService.cs");
            Assert.Contains("public class CrmService : ICrmService", service);
            // With authentication on, the service contains the auth-failure text, and the helper
            // adds outgoing message headers.
            Assert.Contains("认证失败", service);
            Assert.Contains("GetGen_log_202612List(DateTime month)", service);
            Assert.Contains("List<Gen_user> GetGen_userList();", Read("Acme.Crm.NetWork.IService/ICrmService.cs"));
            Assert.Contains("OutgoingMessageHeaders", Read("Acme.Crm.NetWork.WcfHelper/CrmHelper.cs"));
            Assert.Contains("ServiceHost(typeof(CrmService))", Read("Acme.Crm.Service.Host/Program.cs"));
            // The host's App.config carries the connection string used for generation.
            Assert.Contains("<add key=\"ConnString\" value=\"" + ConnString + "\"/>", Read("Acme.Crm.Service.Host/App.config"));

            // The incremental run adds gen_order, while methods for the tables generated earlier
            // stay in the service and the helper.
            result = Frm02_CreateService.BuildCode(ConnString, new List<string> { "gen_order" }, outDir, "Acme.Crm", "tester", true, true);
            Assert.True(result.IsSucceed, result.Message);
            Assert.True(File.Exists(Path.Combine(outDir, "Acme.Crm.Service.Models/Data/Gen_order.cs")));
            service = Read("Acme.Crm.Service.Service/CrmService.cs");
            Assert.Contains("GetGen_userList()", service);
            Assert.Contains("GetGen_orderList()", service);
            Assert.Contains("GetGen_orderList()", Read("Acme.Crm.NetWork.WcfHelper/CrmHelper.cs"));
            Assert.Contains("Views\\Gen_order\\Add.cshtml", Read("Acme.Crm.WebUI/Acme.Crm.WebUI.csproj"));

            // Builds the generated solution with xbuild. The test passes only if the summary line
            // reports 0 errors.
            ProcessStartInfo xbuild = new ProcessStartInfo("xbuild", "Acme.Crm.sln") { WorkingDirectory = outDir, UseShellExecute = false, RedirectStandardOutput = true };
            using (Process process = Process.Start(xbuild))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.True(output.Contains("\t 0 Error(s)"), output);
            }
        }

        [Fact]
        public void NoAuthGenerationAndMissingInput()
        {
            // Runs generation with authentication off, then checks two inputs that should be
            // refused.
            CreateTables("gen_user");
            Assert.True(Frm02_CreateService.BuildCode(ConnString, new List<string> { "gen_user" }, outDir, "Shop", "tester", false, false).IsSucceed);
            string service = Read("Shop.Service.Service/ShopService.cs");
            Assert.Contains("GetGen_userList()", service);
            // Without authentication, neither the auth-failure text nor the outgoing headers
            // appear.
            Assert.DoesNotContain("认证失败", service);
            Assert.DoesNotContain("OutgoingMessageHeaders", Read("Shop.NetWork.WcfHelper/ShopHelper.cs"));

            // An empty table list fails, and so does a blank namespace. In both cases no output
            // folder may be created.
            Assert.False(Frm02_CreateService.BuildCode(ConnString, new List<string>(), outDir + "_none", "Shop", "", false, false).IsSucceed);
            Assert.False(Frm02_CreateService.BuildCode(ConnString, new List<string> { "gen_user" }, outDir + "_none", " ", "", false, false).IsSucceed);
            Assert.False(Directory.Exists(outDir + "_none"));
        }
    }
}
