/*
 * Generates a layered solution from templates and table metadata. CreateTable creates one database
 * table from tab-separated rows. InitProjectDir unpacks a template solution zip and renames
 * PelviRenFrame to the project name in folder names, file names and contents. The Builder methods
 * copy per-table templates into the Models, Logic, Repository, Host, Service, IService, WcfHelper
 * and WebUI projects and register them in each .csproj. All state is static: Code_FilePath and
 * Code_ProName must be set first, and InitProjectDir sets IsIncreBuilder and BaseAuthSign, which
 * the Service, IService and WcfHelper builders read. ReplaceString fills template placeholders,
 * and generated blocks are spliced in at the code_AutoBuilderFlag marker line.
 */
using PelviRen.Common.Code;
using PelviRen.Common.Extension;
using PelviRen.DBFactory;
using PelviRen.String;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace PRIVABEX.Tools.FormUI.Comm
{
    /// <summary>
    /// Every member is static, so settings made by one call (output folder, project name,
    /// incremental flag, auth suffix) carry over to every later call in the process.
    /// </summary>
    public class CodeBuilderLogic
    {
        /// <summary>
        /// Substituted for {UserName} by ReplaceString.
        /// </summary>
        public static string Code_Author = "CodeAuthor";
        /// <summary>
        /// Marker line that templates carry where generated code belongs. Builders look for it as a
        /// whole trimmed line or as text, and several of them write it back after the inserted code
        /// so that a later run can insert again.
        /// </summary>
        private static string code_AutoBuilderFlag = @"/*BC47A26EB9A59406057DDDD62D0898F4*/";
        /// <summary>
        /// Substituted for {CompanyName} by ReplaceString.
        /// </summary>
        private static string code_Company = "SampleCompany";
        /// <summary>
        /// Text searched for inside the column comments of tables listed in table_yyyymm_list. The
        /// first column whose comment contains it supplies {TableDynamicField} and
        /// {TableDynamicFieldComment}.
        /// </summary>
        private static string DynamicFieldCommentSign = "动态表唯一标识";
        /// <summary>
        /// Suffix chosen by InitProjectDir that selects the base template variant, for example
        /// ServiceTemp.tmp or ServiceTemp_NoAuth.tmp. It is read only when a builder copies its
        /// base template.
        /// </summary>
        private static string BaseAuthSign = "";
        /// <summary>
        /// Set by InitProjectDir. When true, the Service, IService and WcfHelper builders skip
        /// copying their base template and only splice new table blocks into the existing file.
        /// </summary>
        private static bool IsIncreBuilder = false;
        /// <summary>
        /// Lowercased, comma-split OutDirEndChar setting, read once when the type initialises.
        /// UpdateFile neither renames nor descends into a directory from its own listing whose
        /// lowercased path ends with one of these entries; with "bin,obj", for example, both build
        /// folders are passed over.
        /// </summary>
        private static List<string> lstOutDirChar = PelviRen.Configer.ConfigHelper.GetConfigToString("OutDirEndChar").ToLower().Split(',').ToList();
        /// <summary>
        /// Same test for files: UpdateFile leaves a file lying directly in the folder it was given
        /// untouched when its lowercased path ends with one of these entries.
        /// </summary>
        private static List<string> lstOutFileChar = PelviRen.Configer.ConfigHelper.GetConfigToString("OutFileEndChar").ToLower().Split(',').ToList();

        /// <summary>
        /// BuilderHost writes this value as the ConnString setting of the generated host
        /// App.config. It starts as the ConnString setting of this program's config.
        /// </summary>
        public static string DbConn = PelviRen.Configer.ConfigHelper.GetConfigToString("ConnString");

        #region 创建表

        /// <summary>
        /// 创建表
        /// </summary>
        /// <param name="lstline">第一行当前表,第二行表说明,之后列行 列名 列类型 长度 默认值 主键标识 可空 无符号 自增标识 说明</param>
        public static Result CreateTable(List<string> lstline, bool droptable, string dbConnString, bool filterTwoRow)
        {
            Result result = new Result();
            TableStructure tableStructure = new TableStructure() { TableColumns = new List<TableColumn>() };

            // Row counter: row 1 holds the table name and remark, row 2 is ignored when
            // filterTwoRow is set, and every other row describes one column.
            int line = 0;
            foreach (var item in lstline)
            {
                // Parsing runs before the try block, so a row with too few tab-separated fields
                // throws to the caller instead of producing a failed Result. Row 1 needs two
                // fields and column rows need nine.
                string[] fields = item.Split('\t');
                line++;
                if (line == 1)
                {
                    // Only the first two fields of row 1 are read; any further fields are ignored.
                    tableStructure.TableName = fields[0];//表名
                    tableStructure.TableRemark = fields[1];//表说明
                }
                else if (line == 2 && filterTwoRow)
                { }
                else
                {
                    // Column fields are, in order: name, type, length, default, primary key,
                    // nullable, unsigned, auto-increment and remark. Length is kept only for
                    // varchar (compared case-insensitively) and defaults to 512 when blank, so
                    // type varchar with a blank length gives 512, and type int with length 11
                    // gives 0. The four flags go through ConvertToBool.
                    tableStructure.TableColumns.Add(new TableColumn()
                    {
                        ColName = fields[0],
                        FieldType = fields[1],
                        DataLength = fields[1].ToLower() != "varchar" ? 0 : Convert.ToInt32(fields[2].IsNullOrSpace() ? "512" : fields[2]),
                        DefaultValue = fields[3] ?? "",
                        IsPriKey = fields[4].ConvertToBool(),
                        CanNull = fields[5].ConvertToBool(),
                        Unsigned = fields[6].ConvertToBool(),
                        IsAutoAdd = fields[7].ConvertToBool(),
                        ColRemark = fields[8],
                    });
                }
            }
            // Database work is wrapped so that any exception yields IsSucceed false, with Message
            // replaced by the exception text and the notes built so far discarded.
            try
            {
                bool isCreate = false;
                using (DBHelper dbHelper = new DBHelper(dbConnString))
                {
                    // An existing table only adds a note to Message; it does not stop the drop or
                    // create steps that follow.
                    if (dbHelper.IsExistTable(tableStructure.TableName))
                    {
                        result.Message = "表已存在";
                    }
                    if (droptable)
                    {
                        // Drops whenever droptable is set, whether or not the table existed, and
                        // records that in the message.
                        dbHelper.DropTable(tableStructure.TableName);
                        result.Message += ",表已删除";
                    }
                    dbHelper.CreateTable(tableStructure);
                    // Success of the create is checked by asking again whether the table exists.
                    // That flag only appears in the message; IsSucceed stays true whenever no
                    // exception was thrown.
                    isCreate = dbHelper.IsExistTable(tableStructure.TableName);
                }
                // Message pieces start with commas, so when the table did not exist and droptable
                // is false the text begins with a comma, e.g. ",创建完成:结果True,共3个字段" for three
                // columns.
                result.Message += ",创建完成:结果" + isCreate + ",共" + tableStructure.TableColumns.Count() + "个字段";
                result.IsSucceed = true;
            }
            catch (Exception ex)
            {
                result.Message = ex.Message;
                result.IsSucceed = false;
            }
            return result;
        }

        /// <summary>
        /// Root output folder shared by every builder. Most builders add a directory separator
        /// after it; AutoCreateDir does not.
        /// </summary>
        public static string Code_FilePath;

        /// <summary>
        /// Solution root namespace such as Acme.Crm. It feeds project folder names, {ProjectName},
        /// {NameSpace} and ProjectSmallName, and must be set before any call that reaches
        /// ReplaceString, because ReplaceString reads it on every call.
        /// </summary>
        public static string Code_ProName;

        /// <summary>
        /// 自动创建目录
        /// </summary>
        private static string AutoCreateDir(string typeName)
        {
            // Path pieces are joined without a separator, so with Code_FilePath "C:\out\" and
            // typeName "Web" under Acme.Crm the folder is C:\out\Acme.Crm.Web.
            string path = Code_FilePath + FolderName(typeName);
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            return path;
        }

        /// <summary>
        /// 命名空间
        /// </summary>
        private static string FolderName(string typeName)
        {
            return Code_ProName + "." + typeName;
        }

        /// <summary>
        /// 项目小名
        /// </summary>
        private static string ProjectSmallName
        {
            get
            {
                // Takes the last dot-separated segment with empty segments dropped: "Acme.Crm"
                // gives "Crm" and "Acme" gives "Acme". A name with no segments leaves arry empty,
                // and arry[0] throws.
                var arry = Code_ProName.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
                if (arry.Length > 1)
                    return arry.Last();
                return arry[0];
            }
        }

        /// <summary>
        /// 获取数据类型
        /// </summary>
        private static string GetTypeByDBType(string colType)
        {
            // Maps column type names exactly as given, case-sensitively, to C# property types;
            // anything unlisted, including "INT" in upper case, becomes string. For example bigint
            // gives long, tinyint gives int and timestamp gives DateTime.
            switch (colType)
            {
                case "datetime":
                    return "DateTime";
                case "int":
                    return "int";
                case "varchar":
                    return "string";
                case "timestamp":
                    return "DateTime";
                case "tinyint":
                    return "int";
                case "bit":
                    return "bool";
                case "bigint":
                    return "long";
                case "boolean":
                    return "bool";
                case "decimal":
                    return "decimal";
                default:
                    return "string";
            }
        }

        /// <summary>
        /// 临时引用压缩文件及项目命名空间名字
        /// </summary>
        private static string FrameTempZipAndNameSpaceName
        { get { return "PelviRenFrame"; } }

        /// <summary>
        /// 初始化项目目录
        /// </summary>
        /// <param name="proPath">指定项目目录</param>
        /// <param name="proName">项目的命名空间根</param>
        public static bool InitProjectDir(string proPath, string proName, bool isConBaseAuth, bool isIncreBuilder)
        {
            // Stored statically because BuilderService, BuilderIService and BuilderWcfHelper read
            // it later.
            IsIncreBuilder = isIncreBuilder;
            if (!IsIncreBuilder)
            {
                // With isConBaseAuth true the plain base templates are used; otherwise the _NoAuth
                // variants are used.
                BaseAuthSign = (isConBaseAuth ? "" : "_NoAuth");
                // UpdateFile appends child names straight onto this path, so it must end with a
                // separator.
                if (!proPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    proPath = proPath + Path.DirectorySeparatorChar;
                }
                string srcKey = FrameTempZipAndNameSpaceName;
                // Unpacks {TempFilePath}PelviRenFrame.zip into the project folder. UpdateFile then
                // replaces PelviRenFrame with proName throughout the unpacked tree.
                PelviRen.Zip.SharpZip.UnpackFiles(PelviRen.Configer.ConfigHelper.TempFilePath + srcKey + ".zip", proPath, "");
                Thread.Sleep(2000);
                UpdateFile(proPath, srcKey, proName);
            }
            else
            {
                // Incremental runs leave the existing solution in place. No base template is
                // copied in this mode, so the shown builders never read this value.
                BaseAuthSign = "_NoAuth";
            }
            // Returns true on every path; failures surface as exceptions from unpacking or file
            // operations.
            return true;
        }
        /// <summary>
        /// Renames and rewrites the unpacked tree. For each non-excluded subdirectory of filepath
        /// it renames the folder, recurses into that folder's own subdirectories and rewrites the
        /// folder's files, then handles the files lying directly in filepath. A recursive call
        /// renames the children of the path it receives, not that path itself.
        /// </summary>
        private static void UpdateFile(string filepath, string srcKey, string toKey)
        {
            foreach (var path in Directory.GetDirectories(filepath))
            {
                bool isOut = false;
                foreach (var endChar in lstOutDirChar)
                {
                    if (path.ToLower().EndsWith(endChar))
                    {
                        isOut = true;
                        break;
                    }
                }
                if (!isOut)
                {
                    // Only the last path segment is rewritten: a folder named
                    // PelviRenFrame.Service.Logic becomes filepath + "Acme.Crm.Service.Logic" when
                    // toKey is Acme.Crm.
                    var lastPath = path.Split(Path.DirectorySeparatorChar);
                    string newPath = filepath + lastPath[lastPath.Length - 1].Replace(srcKey, toKey);
                    // Directory.Move to the same path would throw, so folders whose names lack
                    // srcKey are left where they are.
                    if (path != newPath)
                    {
                        Directory.Move(path, newPath);
                    }
                    // Recursion uses the new path, because the old one no longer exists after the
                    // move.
                    foreach (var subpath in Directory.GetDirectories(newPath))
                    {
                        UpdateFile(subpath + Path.DirectorySeparatorChar, srcKey, toKey);
                    }
                    foreach (var file in Directory.GetFiles(newPath))
                    {
                        // Service and Helper file names take only the last segment of toKey, so
                        // with "Acme.Crm" the file "PelviRenFrameService.cs" becomes
                        // "CrmService.cs".
                        string toKey2 = toKey;
                        //IService.Service 名字特殊处理   ,Helper命名空间特殊处理
                        if (Path.GetFileName(file).Contains(srcKey + "Service") || Path.GetFileName(file).Contains(srcKey + "Helper"))
                            toKey2 = toKey.Split('.').Last();
                        // Both the rename check above and the content check below test file, the
                        // name before renaming, which still contains srcKey.
                        string newfile = Path.GetDirectoryName(file) + Path.DirectorySeparatorChar + Path.GetFileName(file).Replace(srcKey, toKey2);
                        if (file != newfile)
                        {
                            File.Move(file, newfile);
                        }

                        // Placeholders are filled with no table and no type, so {ClassName},
                        // {TableName} and {TypeName} become empty and {NameSpace} becomes
                        // Code_ProName alone.
                        string text = File.ReadAllText(newfile, Encoding.UTF8);
                        text = ReplaceString(text, string.Empty, string.Empty, "", "");
                        // Reset to the full key. Only the interface, service, WCF helper and
                        // Program.cs files below use the last segment for the plain srcKey
                        // replacement.
                        toKey2 = toKey;
                        //接口文件和wcf帮助类特殊处理  program.cs特殊处理   ,Helper命名空间特殊处理
                        if (Path.GetFileName(file).Contains(srcKey + ".NetWork.IService") || Path.GetFileName(file).Contains(srcKey + ".Service.Service") || Path.GetFileName(file).Contains(srcKey + ".NetWork.WcfHelper") || Path.GetFileName(file).Contains("Program.cs"))
                            toKey2 = toKey.Split('.').Last();

                        // The specific replacements must run before the plain srcKey replace at
                        // the end, which would otherwise consume every occurrence first. With
                        // srcKey "PelviRenFrame" and toKey "Acme.Crm",
                        // "<RootNamespace>PelviRenFrame" becomes "<RootNamespace>Acme.Crm" and
                        // "PelviRenFrameHelper" becomes "CrmHelper".
                        string text2 = text.Replace("<RootNamespace>" + srcKey, "<RootNamespace>" + toKey);
                        // Include="PelviRenFrame..." entries follow toKey2, so in the special
                        // files listed above they take only the last segment.
                        text2 = text2.Replace("Include=\"" + srcKey, "Include=\"" + toKey2);
                        text2 = text2.Replace("Include=\"WCFConfig\\" + srcKey, "Include=\"WCFConfig\\" + toKey.Split('.').Last());//WCFConfig特殊处理
                        // Turns project reference paths such as ..\PelviRenFrame.Service.Models\
                        // into ..\Acme.Crm.Service.Models\.
                        text2 = text2.Replace("\\" + srcKey + ".", "\\" + toKey + ".");//项目引用路径特殊处理
                        text2 = text2.Replace(srcKey + "Helper", toKey.Split('.').Last() + "Helper");//Helper命名空间特殊处理
                        // Catches every remaining occurrence: namespace PelviRenFrame.Service
                        // becomes Acme.Crm.Service, or Crm.Service in the special files.
                        text2 = text2.Replace(srcKey, toKey2);
                        // Encoding.UTF8 makes WriteAllText emit a byte-order mark.
                        File.WriteAllText(newfile, text2, Encoding.UTF8);
                    }
                }
            }
            // Loose files directly in filepath get the same renaming and content rules, but only
            // when their lowercased path does not end with a lstOutFileChar entry. Placeholder
            // filling and the reference-path rule are not applied here.
            foreach (var file in Directory.GetFiles(filepath))
            {
                bool isOut = false;
                foreach (var endChar in lstOutFileChar)
                {
                    if (file.ToLower().EndsWith(endChar))
                    {
                        isOut = true;
                        break;
                    }
                }
                if (!isOut)
                {
                    string toKey2 = toKey;
                    if (Path.GetFileName(file).Contains(srcKey + "Service") || Path.GetFileName(file).Contains(srcKey + "Helper"))
                        toKey2 = toKey.Split('.').Last();
                    string newfile = Path.GetDirectoryName(file) + Path.DirectorySeparatorChar + Path.GetFileName(file).Replace(srcKey, toKey2);
                    if (file != newfile)
                    {
                        File.Move(file, newfile);
                    }
                    string text = File.ReadAllText(newfile, Encoding.UTF8);
                    //接口文件和wcf帮助类特殊处理  program.cs特殊处理 config 特殊处理
                    if (Path.GetFileName(file).Contains(srcKey + ".NetWork.IService") || Path.GetFileName(file).Contains(srcKey + ".Service.Service") || Path.GetFileName(file).Contains(srcKey + ".NetWork.WcfHelper") || Path.GetFileName(file).Contains("Program.cs"))
                        toKey2 = toKey.Split('.').Last();
                    string text2 = text.Replace("<RootNamespace>" + srcKey, "<RootNamespace>" + toKey);
                    text2 = text2.Replace("Include=\"" + srcKey, "Include=\"" + toKey2);
                    text2 = text2.Replace("Include=\"WCFConfig\\" + srcKey, "Include=\"WCFConfig\\" + toKey.Split('.').Last());//WCFConfig特殊处理
                    text2 = text2.Replace(srcKey + "Helper", toKey.Split('.').Last() + "Helper");//Helper命名空间特殊处理
                    text2 = text2.Replace(srcKey, toKey2);
                    File.WriteAllText(newfile, text2, Encoding.UTF8);
                }
            }
        }

        #endregion

        #region 构建层

        /// <summary>
        /// 构建Model
        /// </summary>
        public static void BuilderModes(Dictionary<string, List<TableModel>> tableList)
        {
            // Each table gets a copy of ModelsTemp.tmp under {Code_ProName}.Service.Models\Data.
            // The Data and View folders are created when missing.
            string tempPath = PelviRen.Configer.ConfigHelper.TempFilePath + "ModelsTemp.tmp";
            string filePath = Code_FilePath + Path.DirectorySeparatorChar + Code_ProName + ".Service.Models" + Path.DirectorySeparatorChar;

            string path = filePath + @"Data" + Path.DirectorySeparatorChar;
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            string viewFilepath = filePath + @"View";
            if (!Directory.Exists(viewFilepath))
            {
                Directory.CreateDirectory(viewFilepath);
            }
            // Each dictionary entry is one table: the key is the table name and the value is its
            // column rows.
            foreach (var tabelItem in tableList)
            {
                string tableName = tabelItem.Key.ToOnlyFirstUpper();//表名
                string filepath = path + tableName + ".cs";
                // File.Copy without overwrite throws IOException when Data\{Table}.cs already
                // exists, so a table can be generated into the same output only once.
                File.Copy(tempPath, filepath);
                var arry = File.ReadAllLines(filepath).ToList();

                StringPlus column = new StringPlus();
                //生成
                for (int i = 0; i < arry.Count; i++)
                {
                    var line = arry[i];
                    // TypeName is Models and the namespace suffix is .Service.Models.Data, so for
                    // Acme.Crm {NameSpace} becomes Acme.Crm.Service.Models.Data.
                    string newline = ReplaceString(line, tableName, "Models", ".Service.Models.Data");
                    column.AppendLine(newline);
                }
                File.WriteAllText(filepath, column.ToString(), Encoding.UTF8);

                //遍历每个字段生产实体类属性字符串
                column = new StringPlus();
                // One property per column, in row order, typed through GetTypeByDBType. A bigint
                // column Id yields "public long Id { get; set;}" under a summary holding the
                // column comment and a [DataMember] attribute.
                foreach (TableModel col in tabelItem.Value)
                {
                    column.AppendLine();
                    column.AppendSpaceLine(2, "/// <summary>");
                    column.AppendSpaceLine(2, string.Format("/// {0}", col.COLUMN_COMMENT));
                    column.AppendSpaceLine(2, "/// </summary>");
                    column.AppendSpaceLine(2, "[DataMember]");
                    column.AppendSpaceLine(2, string.Format("public {0} {1} {{ get; set;}}", GetTypeByDBType(col.DATA_TYPE), col.COLUMN_NAME));
                }

                //生成文件
                string[] arryFile = File.ReadAllLines(filepath, Encoding.UTF8);
                StringPlus sb = new StringPlus();
                foreach (string line in arryFile)
                {
                    // Matches only a line that holds the marker alone after trimming. The marker
                    // is replaced by the properties and then written again after a blank line, so
                    // the file keeps its insertion point.
                    if (line.Trim() == code_AutoBuilderFlag)
                    {
                        sb.AppendLine(line.Replace(code_AutoBuilderFlag, column.ToString()));
                        sb.AppendLine();
                        sb.AppendLine(line);
                    }
                    else
                    {
                        sb.AppendLine(line);
                    }
                }
                File.WriteAllText(filepath, sb.ToString(), Encoding.UTF8);

                ///加入csproj文件
                string filepathcsproj = filePath + Path.DirectorySeparatorChar + Code_ProName + ".Service.Models.csproj";
                sb = new StringPlus();
                // Registers the new file by emitting a Compile entry right after the
                // AssemblyInfo.cs entry; if no line matches that entry exactly, nothing is added.
                // Each table inserts at that same spot, so later tables appear above earlier ones.
                var arry1 = File.ReadAllLines(filepathcsproj, Encoding.UTF8);
                foreach (string line in arry1)
                {
                    if (line.Trim() == "<Compile Include=\"Properties\\AssemblyInfo.cs\" />")
                    {
                        sb.AppendSpaceLine(1, "<Compile Include=\"Properties\\AssemblyInfo.cs\" />");
                        sb.AppendSpaceLine(1, string.Format("<Compile Include=\"Data\\{0}.cs\" />", tableName));
                    }
                    else
                    {
                        sb.AppendLine(line);
                    }
                }
                File.WriteAllText(filepathcsproj, sb.ToString(), Encoding.UTF8);
            }
        }

        /// <summary>
        /// 构建BLL文件
        /// </summary>
        public static void BuilderLogic(Dictionary<string, List<TableModel>> tableList, List<string> table_yyyymm_list)
        {
            // Tables whose key is in table_yyyymm_list use LogicTemp_Dynamic.tmp and the rest use
            // LogicTemp.tmp. The output is {Table}Logic.cs in the .Service.Logic project.
            string tempPath = PelviRen.Configer.ConfigHelper.TempFilePath + "LogicTemp.tmp";
            string tempPath_Dynamic = PelviRen.Configer.ConfigHelper.TempFilePath + "LogicTemp_Dynamic.tmp";
            string filePath = Code_FilePath + Path.DirectorySeparatorChar + Code_ProName + ".Service.Logic" + Path.DirectorySeparatorChar;
            foreach (var tabelItem in tableList)
            {
                string tableName = tabelItem.Key.ToOnlyFirstUpper();//表名
                string filepath = filePath + tableName + "Logic.cs";

                #region 复制模板
                string TableDynamicField = string.Empty;
                string TableDynamicFieldComment = string.Empty;
                // Membership is tested with the raw dictionary key, not the converted tableName,
                // so table_yyyymm_list must hold keys exactly as they appear in tableList.
                if (table_yyyymm_list.Contains(tabelItem.Key))
                {
                    // The dynamic column is the first row whose comment contains
                    // DynamicFieldCommentSign. When no row matches, both dynamic placeholders are
                    // filled with empty text.
                    var dynamicField = tabelItem.Value.FirstOrDefault(p => p.COLUMN_COMMENT.Contains(DynamicFieldCommentSign));
                    if (dynamicField != null)
                    {
                        TableDynamicField = dynamicField.COLUMN_NAME;
                        TableDynamicFieldComment = dynamicField.COLUMN_COMMENT;
                    }
                    // As in BuilderModes, the copy does not overwrite, so an existing
                    // {Table}Logic.cs makes it throw.
                    File.Copy(tempPath_Dynamic, filepath);
                }
                else
                {
                    File.Copy(tempPath, filepath);
                }
                #endregion

                var lines = File.ReadAllLines(filepath).ToList();
                //生成
                StringPlus text = new StringPlus();
                for (int i = 0; i < lines.Count; i++)
                {
                    var line = lines[i];
                    // For a key converted to Order, {ClassName} and {TableName} become Order and
                    // {TypeName} becomes Logic.
                    string newline = ReplaceString(line, tableName, "Logic", ".Service.Logic", "", TableDynamicField, TableDynamicFieldComment);
                    text.AppendLine(newline);
                }
                File.WriteAllText(filepath, text.ToString(), Encoding.UTF8);

                ///加入csproj文件
                string filepathcsproj = filePath + Path.DirectorySeparatorChar + Code_ProName + ".Service.Logic.csproj";
                text = new StringPlus();
                // Adds {Table}Logic.cs right after the AssemblyInfo.cs Compile entry, in the same
                // way BuilderModes does.
                var arry = File.ReadAllLines(filepathcsproj, Encoding.UTF8);
                foreach (string line in arry)
                {
                    if (line.Trim() == "<Compile Include=\"Properties\\AssemblyInfo.cs\" />")
                    {
                        text.AppendSpaceLine(1, "<Compile Include=\"Properties\\AssemblyInfo.cs\" />");
                        text.AppendSpaceLine(1, string.Format("<Compile Include=\"{0}Logic.cs\" />", tableName));
                    }
                    else
                    {
                        text.AppendLine(line);
                    }
                }
                File.WriteAllText(filepathcsproj, text.ToString(), Encoding.UTF8);
            }
        }
        /// <summary>
        /// Follows the same flow as BuilderLogic with the Repository templates. It picks the
        /// dynamic or plain template per table, writes {Table}Repository.cs into the
        /// .Service.Repository project with its placeholders filled, and lists the file in that
        /// project's csproj after the AssemblyInfo.cs entry.
        /// </summary>
        public static void BuilderRepository(Dictionary<string, List<TableModel>> tableList, List<string> table_yyyymm_list)
        {
            string tempPath = PelviRen.Configer.ConfigHelper.TempFilePath + "RepositoryTemp.tmp";
            string tempPath_Dynamic = PelviRen.Configer.ConfigHelper.TempFilePath + "RepositoryTemp_Dynamic.tmp";
            string filePath = Code_FilePath + Path.DirectorySeparatorChar + Code_ProName + ".Service.Repository" + Path.DirectorySeparatorChar;
            foreach (var tabelItem in tableList)
            {
                string tableName = tabelItem.Key.ToOnlyFirstUpper();//表名
                string filepath = filePath + tableName + "Repository.cs";

                #region 复制模板
                string TableDynamicField = string.Empty;
                string TableDynamicFieldComment = string.Empty;
                if (table_yyyymm_list.Contains(tabelItem.Key))
                {
                    var dynamicField = tabelItem.Value.FirstOrDefault(p => p.COLUMN_COMMENT.Contains(DynamicFieldCommentSign));
                    if (dynamicField != null)
                    {
                        TableDynamicField = dynamicField.COLUMN_NAME;
                        TableDynamicFieldComment = dynamicField.COLUMN_COMMENT;
                    }
                    File.Copy(tempPath_Dynamic, filepath);
                }
                else
                {
                    File.Copy(tempPath, filepath);
                }
                #endregion

                var lines = File.ReadAllLines(filepath).ToList();
                //生成
                StringPlus text = new StringPlus();
                for (int i = 0; i < lines.Count; i++)
                {
                    var line = lines[i];
                    // TypeName is Repository. The dynamic field values stay empty for tables not
                    // in table_yyyymm_list.
                    string newline = ReplaceString(line, tableName, "Repository", ".Service.Repository", "", TableDynamicField, TableDynamicFieldComment);
                    text.AppendLine(newline);
                }
                File.WriteAllText(filepath, text.ToString(), Encoding.UTF8);


                ///加入csproj文件
                string filepathcsproj = filePath + Path.DirectorySeparatorChar + Code_ProName + ".Service.Repository.csproj";
                text = new StringPlus();
                var arry = File.ReadAllLines(filepathcsproj, Encoding.UTF8);
                foreach (string line in arry)
                {
                    if (line.Trim() == "<Compile Include=\"Properties\\AssemblyInfo.cs\" />")
                    {
                        text.AppendSpaceLine(1, "<Compile Include=\"Properties\\AssemblyInfo.cs\" />");
                        text.AppendSpaceLine(1, string.Format("<Compile Include=\"{0}Repository.cs\" />", tableName));
                    }
                    else
                    {
                        text.AppendLine(line);
                    }
                }
                File.WriteAllText(filepathcsproj, text.ToString(), Encoding.UTF8);
            }
        }

        /// <summary>
        /// 构建Host
        /// </summary>
        public static void BuilderHost()
        {
            // Only Program.cs and App.config are produced. No table data is involved, so
            // {ClassName} and {TableName} become empty.
            string tempPath = PelviRen.Configer.ConfigHelper.TempFilePath + "HostTemp.tmp";
            string tempAppConfigPath = PelviRen.Configer.ConfigHelper.TempFilePath + "HostTemp_Appconfig.tmp";
            string filePath = Code_FilePath + Path.DirectorySeparatorChar + Code_ProName + ".Service.Host" + Path.DirectorySeparatorChar;
            string filepath = filePath + "Program.cs";

            //复制代码端
            var arry = File.ReadAllLines(tempPath).ToList();
            //生成
            StringPlus column = new StringPlus();
            for (int i = 0; i < arry.Count; i++)
            {
                var line = arry[i];
                string newline = ReplaceString(line, string.Empty, "Host", ".Service.Host");
                column.AppendLine(newline);
            }
            // Written with WriteAllText, so an existing Program.cs is replaced rather than refused
            // as in the table builders.
            File.WriteAllText(filepath, column.ToString(), Encoding.UTF8);
            //复制项目配置文件
            if (File.Exists(tempAppConfigPath))
            {
                // With Code_ProName "Acme.Crm", "PelviRenFrame.Service" becomes "Acme.Crm.Service"
                // and "PelviRenFrameService" becomes "CrmService".
                string appcont = File.ReadAllText(tempAppConfigPath, Encoding.UTF8).Replace(FrameTempZipAndNameSpaceName + ".", Code_ProName + ".");
                appcont = appcont.Replace(FrameTempZipAndNameSpaceName + "Service", Code_ProName.Split('.').Last() + "Service");
                // Replaces the App.config that came from the unpacked solution. When
                // HostTemp_Appconfig.tmp is missing, the App.config already in the Host folder is
                // used as is, and it must exist for the next step.
                File.WriteAllText(filePath + @"App.config", appcont, Encoding.UTF8);
            }
            //创建config文件
            string appconfigfile = Code_FilePath + Path.DirectorySeparatorChar + Code_ProName + ".Service.Host" + Path.DirectorySeparatorChar + @"App.config";
            StringPlus sp = new StringPlus();
            // Any line containing the ConnString add key is replaced whole by a new element
            // carrying DbConn, so its indentation and any other attributes are dropped. With
            // DbConn "server=db;uid=app" it becomes <add key="ConnString"
            // value="server=db;uid=app"/>.
            foreach (string line in File.ReadAllLines(appconfigfile, Encoding.UTF8))
            {
                if (line.Trim().Contains("<add key=\"ConnString\""))
                {
                    sp.AppendLine("<add key=\"ConnString\" value=\"" + DbConn + "\"/>");
                }
                else
                {
                    sp.AppendLine(line);
                }
            }
            File.WriteAllText(appconfigfile, sp.ToString(), Encoding.UTF8);
        }

        /// <summary>
        /// 构建SERVICE文件
        /// </summary>
        public static void BuilderService(Dictionary<string, List<TableModel>> tableList, List<string> table_yyyymm_list)
        {
            // Per-table snippets come from ServiceTemp_SubTable.tmp or its _Dynamic variant, and
            // all of them go into the single file {ProjectSmallName}Service.cs, for example
            // CrmService.cs for Acme.Crm.
            string tempPath = PelviRen.Configer.ConfigHelper.TempFilePath + "ServiceTemp_SubTable.tmp";
            string tempPath_Dynamic = PelviRen.Configer.ConfigHelper.TempFilePath + "ServiceTemp_SubTable_Dynamic.tmp";
            string filePath = Code_FilePath + Path.DirectorySeparatorChar + Code_ProName + ".Service.Service" + Path.DirectorySeparatorChar + ProjectSmallName + "Service.cs";

            // On a full run the base file is recreated from ServiceTemp{BaseAuthSign}.tmp with
            // overwrite. On an incremental run the existing file and its marker are reused, so new
            // table blocks join those from earlier runs.
            if (!IsIncreBuilder)/*是否增量构生成Service*/
            {
                File.Copy(PelviRen.Configer.ConfigHelper.TempFilePath + $"ServiceTemp{BaseAuthSign}.tmp", filePath, true);
                //生成基础代码
                var lines = File.ReadAllLines(filePath).ToList();
                StringPlus text = new StringPlus();
                for (int i = 0; i < lines.Count; i++)
                {
                    var line = lines[i];
                    string newline = ReplaceString(line, string.Empty, "Service", ".Service.Service");
                    text.AppendLine(newline);
                }
                // WriteAllText without an encoding writes UTF-8 without a byte-order mark, unlike
                // the calls that pass Encoding.UTF8.
                File.WriteAllText(filePath, text.ToString());
            }
            // Collects each table's snippet in dictionary order, each one followed by two line
            // breaks.
            StringPlus column = new StringPlus();
            //每张表生成一段代码
            foreach (var tabelItem in tableList)
            {
                string tableName = tabelItem.Key.ToOnlyFirstUpper();

                string TableDynamicField = string.Empty;
                string TableDynamicFieldComment = string.Empty;
                string builderTableSubCode = string.Empty;
                if (table_yyyymm_list.Contains(tabelItem.Key))
                {
                    var dynamicField = tabelItem.Value.FirstOrDefault(p => p.COLUMN_COMMENT.Contains(DynamicFieldCommentSign));
                    if (dynamicField != null)
                    {
                        TableDynamicField = dynamicField.COLUMN_NAME;
                        TableDynamicFieldComment = dynamicField.COLUMN_COMMENT;
                    }
                    builderTableSubCode = File.ReadAllText(tempPath_Dynamic, Encoding.UTF8);
                }
                else
                {
                    builderTableSubCode = File.ReadAllText(tempPath, Encoding.UTF8);
                }

                // The whole snippet is filled in one call, so multi-line templates are handled
                // here. TypeName is Service and {NameSpace} ends in .Service.Service.
                builderTableSubCode = ReplaceString(builderTableSubCode, tableName, "Service", ".Service.Service", "", TableDynamicField, TableDynamicFieldComment);
                column.Append(builderTableSubCode);
                column.AppendLine();
                column.AppendLine();
            }
            // The marker goes back after the new blocks, so replacing it in the file inserts the
            // tables ahead of a fresh marker. Every occurrence of the marker is replaced, and a
            // file without the marker is written back unchanged.
            column.AppendLine(code_AutoBuilderFlag);
            column.AppendLine();
            string text2 = File.ReadAllText(filePath, Encoding.UTF8);
            File.WriteAllText(filePath, text2.Replace(code_AutoBuilderFlag, column.ToString()));
        }

        /// <summary>
        /// 构建IService
        /// </summary>
        public static void BuilderIService(Dictionary<string, List<TableModel>> tableList, List<string> table_yyyymm_list)
        {
            // Mirrors BuilderService for the interface file I{ProjectSmallName}Service.cs in the
            // .NetWork.IService project, for example ICrmService.cs, using the IService templates.
            string tempPath = PelviRen.Configer.ConfigHelper.TempFilePath + "IServiceTemp_SubTable.tmp";
            string tempPath_Dynamic = PelviRen.Configer.ConfigHelper.TempFilePath + "IServiceTemp_SubTable_Dynamic.tmp";
            string filePath = Code_FilePath + Path.DirectorySeparatorChar + Code_ProName + ".NetWork.IService" + Path.DirectorySeparatorChar + "I" + ProjectSmallName + "Service.cs";

            // Full runs rebuild the interface from IServiceTemp{BaseAuthSign}.tmp; incremental
            // runs only add table blocks at the marker.
            if (!IsIncreBuilder)/*是否增量构生成Service*/
            {
                File.Copy(PelviRen.Configer.ConfigHelper.TempFilePath + $"IServiceTemp{BaseAuthSign}.tmp", filePath, true);
                //生成基础代码
                var lines = File.ReadAllLines(filePath).ToList();
                StringPlus text = new StringPlus();
                for (int i = 0; i < lines.Count; i++)
                {
                    var line = lines[i];
                    string newline = ReplaceString(line, string.Empty, "IService", ".NetWork.IService");
                    text.AppendLine(newline);
                }
                File.WriteAllText(filePath, text.ToString());
            }
            StringPlus column = new StringPlus();
            //每张表生成一段代码
            foreach (var tabelItem in tableList)
            {
                string tableName = tabelItem.Key.ToOnlyFirstUpper();

                string TableDynamicField = string.Empty;
                string TableDynamicFieldComment = string.Empty;
                string builderTableSubCode = string.Empty;
                if (table_yyyymm_list.Contains(tabelItem.Key))
                {
                    var dynamicField = tabelItem.Value.FirstOrDefault(p => p.COLUMN_COMMENT.Contains(DynamicFieldCommentSign));
                    if (dynamicField != null)
                    {
                        TableDynamicField = dynamicField.COLUMN_NAME;
                        TableDynamicFieldComment = dynamicField.COLUMN_COMMENT;
                    }
                    builderTableSubCode = File.ReadAllText(tempPath_Dynamic, Encoding.UTF8);
                }
                else
                {
                    builderTableSubCode = File.ReadAllText(tempPath, Encoding.UTF8);
                }

                builderTableSubCode = ReplaceString(builderTableSubCode, tableName, "IService", ".NetWork.IService", "", TableDynamicField, TableDynamicFieldComment);
                column.Append(builderTableSubCode);
                column.AppendLine();
                column.AppendLine();
            }
            // The marker is kept after the inserted blocks, as in BuilderService, so each run
            // inserts ahead of it.
            column.AppendLine(code_AutoBuilderFlag);
            column.AppendLine();
            string text2 = File.ReadAllText(filePath, Encoding.UTF8);
            File.WriteAllText(filePath, text2.Replace(code_AutoBuilderFlag, column.ToString()));
        }

        /// <summary>
        /// 构建WcfHelper
        /// </summary>
        public static void BuilderWcfHelper(Dictionary<string, List<TableModel>> tableList, List<string> table_yyyymm_list)
        {
            // Writes table blocks into {ProjectSmallName}Helper.cs, then rewrites the project's
            // csproj and writes the WCF config file. The base template variant follows
            // BaseAuthSign, as in the other service builders.
            string tempPath = PelviRen.Configer.ConfigHelper.TempFilePath + "WcfHelperTemp_SubTable.tmp";
            string tempPath_Dynamic = PelviRen.Configer.ConfigHelper.TempFilePath + "WcfHelperTemp_SubTable_Dynamic.tmp";
            string filePath = Code_FilePath + Path.DirectorySeparatorChar + Code_ProName + ".NetWork.WcfHelper" + Path.DirectorySeparatorChar;
            string filepath = filePath + ProjectSmallName + "Helper.cs";
            if (!IsIncreBuilder)/*是否增量构生成Service*/
            {
                File.Copy(PelviRen.Configer.ConfigHelper.TempFilePath + $"WcfHelperTemp{BaseAuthSign}.tmp", filepath, true);
                //生成基础代码
                var lines = File.ReadAllLines(filepath).ToList();
                StringPlus text = new StringPlus();
                for (int i = 0; i < lines.Count; i++)
                {
                    var line = lines[i];
                    // The base file uses TypeName Helper, while the per-table blocks below use
                    // WcfHelper.
                    string newline = ReplaceString(line, string.Empty, "Helper", ".NetWork.WcfHelper");
                    text.AppendLine(newline);
                }
                File.WriteAllText(filepath, text.ToString());
            }
            StringPlus column = new StringPlus();
            //每张表生成一段代码
            foreach (var tabelItem in tableList)
            {
                string tableName = tabelItem.Key.ToOnlyFirstUpper();

                string TableDynamicField = string.Empty;
                string TableDynamicFieldComment = string.Empty;
                string builderTableSubCode = string.Empty;
                if (table_yyyymm_list.Contains(tabelItem.Key))
                {
                    var dynamicField = tabelItem.Value.FirstOrDefault(p => p.COLUMN_COMMENT.Contains(DynamicFieldCommentSign));
                    if (dynamicField != null)
                    {
                        TableDynamicField = dynamicField.COLUMN_NAME;
                        TableDynamicFieldComment = dynamicField.COLUMN_COMMENT;
                    }
                    builderTableSubCode = File.ReadAllText(tempPath_Dynamic, Encoding.UTF8);
                }
                else
                {
                    builderTableSubCode = File.ReadAllText(tempPath, Encoding.UTF8);
                }

                builderTableSubCode = ReplaceString(builderTableSubCode, tableName, "WcfHelper", ".NetWork.WcfHelper", "", TableDynamicField, TableDynamicFieldComment);
                column.Append(builderTableSubCode);
                column.AppendLine();
                column.AppendLine();
            }
            // Same marker handling as BuilderService: new blocks go in ahead of a re-added marker.
            column.AppendLine(code_AutoBuilderFlag);
            column.AppendLine();
            string text2 = File.ReadAllText(filepath, Encoding.UTF8);
            File.WriteAllText(filepath, text2.Replace(code_AutoBuilderFlag, column.ToString()));

            ///加入csproj文件
            string filepathcsproj = filePath + Code_ProName + ".NetWork.WcfHelper.csproj";
            // The csproj is rewritten line by line through ReplaceString, so any placeholders left
            // in it, such as {ProjectSmallName}, get filled. The path rebuilt below points to the
            // same file.
            var csprojMatch = File.ReadAllLines(filepathcsproj, Encoding.UTF8);
            StringPlus csp = new StringPlus();
            foreach (string line in csprojMatch)
            {
                csp.AppendLine(ReplaceString(line, string.Empty, string.Empty, ".NetWork.WcfHelper"));
            }
            filepathcsproj = Code_FilePath + Path.DirectorySeparatorChar + Code_ProName + ".NetWork.WcfHelper" + Path.DirectorySeparatorChar + Code_ProName + ".NetWork.WcfHelper.csproj";
            File.WriteAllText(filepathcsproj, csp.ToString(), Encoding.UTF8);

            //复制config配置文件
            string tempConfig = PelviRen.Configer.ConfigHelper.TempFilePath + "WCFConfigService.config.tmp";
            var arrycfg = File.ReadAllLines(tempConfig, Encoding.UTF8);
            StringPlus config = new StringPlus();
            foreach (string line in arrycfg)
            {
                config.AppendLine(ReplaceString(line, string.Empty, string.Empty, ".NetWork.WcfHelper"));
            }
            string filepathconfig = Code_FilePath + Path.DirectorySeparatorChar + Code_ProName + ".NetWork.WcfHelper" + Path.DirectorySeparatorChar + @"WCFConfig\" + ProjectSmallName + "Service.config";
            File.WriteAllText(filepathconfig, config.ToString(), Encoding.UTF8);
        }

        /// <summary>
        /// 构建Http api
        /// </summary>
        public static void BuilderHttpApi(Dictionary<string, List<TableModel>> tableList)
        {

        }

        /// <summary>
        /// 构建webUI文件
        /// </summary>
        public static void BuilderWebUI(Dictionary<string, List<TableModel>> tableList, List<string> table_yyyymm_list)
        {
            //controller
            string filePath = Code_FilePath + Path.DirectorySeparatorChar + Code_ProName + ".WebUI" + Path.DirectorySeparatorChar;
            // For each table, the controller, the script file and the Add, Edit and List views are
            // copied from WebUI templates, filled and registered in {Code_ProName}.WebUI.csproj.
            // After the loop, the WCF config and the home page menu are written.
            foreach (var tabelItem in tableList)
            {
                string tableName = tabelItem.Key.ToOnlyFirstUpper();

                string controllerTemp = PelviRen.Configer.ConfigHelper.TempFilePath + "WebUI\\Controllers.tmp";
                string controllerTemp_Dynamic = PelviRen.Configer.ConfigHelper.TempFilePath + "WebUI\\Controllers_Dynamic.tmp";
                string filepath = filePath + $@"Controllers\{tableName}Controller.cs";
                // Only the controller has a dynamic template; the script and view templates are
                // the same for every table.
                if (table_yyyymm_list.Contains(tabelItem.Key))
                {
                    // Copies without overwrite, so rerunning for a table whose controller already
                    // exists throws before anything else for that table is written.
                    File.Copy(controllerTemp_Dynamic, filepath);
                }
                else
                {
                    File.Copy(controllerTemp, filepath);
                }

                #region 复制模板
                string TableDynamicField = string.Empty;
                string TableDynamicFieldComment = string.Empty;
                if (table_yyyymm_list.Contains(tabelItem.Key))
                {
                    var dynamicField = tabelItem.Value.FirstOrDefault(p => p.COLUMN_COMMENT.Contains(DynamicFieldCommentSign));
                    if (dynamicField != null)
                    {
                        TableDynamicField = dynamicField.COLUMN_NAME;
                        TableDynamicFieldComment = dynamicField.COLUMN_COMMENT;
                    }
                }
                #endregion

                var text = File.ReadAllText(filepath, Encoding.UTF8);

                // TypeName here is the full class name, for example OrderController, and
                // {NameSpace} ends in .WebUI.Controllers.
                text = ReplaceString(text, tableName, $"{tableName}Controller", ".WebUI.Controllers", "", TableDynamicField, TableDynamicFieldComment);

                File.WriteAllText(filepath, text, Encoding.UTF8);

                //加入csproj文件
                string filepathcsproj = filePath + Path.DirectorySeparatorChar + Code_ProName + ".WebUI.csproj";
                StringPlus sb = new StringPlus();
                var arry = File.ReadAllLines(filepathcsproj, Encoding.UTF8);
                // Anchored on the RouteConfig.cs Compile entry; the controller entry is written
                // right after it.
                foreach (string line in arry)
                {
                    if (line.Trim() == "<Compile Include=\"App_Start\\RouteConfig.cs\" />")
                    {
                        sb.AppendSpaceLine(1, "<Compile Include=\"App_Start\\RouteConfig.cs\" />");
                        sb.AppendSpaceLine(1, string.Format("<Compile Include=\"Controllers\\{0}Controller.cs\" />", tableName));
                    }
                    else
                    {
                        sb.AppendLine(line);
                    }
                }
                File.WriteAllText(filepathcsproj, sb.ToString(), Encoding.UTF8);

                //Content\\js
                string jsTemp = PelviRen.Configer.ConfigHelper.TempFilePath + "WebUI\\jstmp.tmp";
                string filepathjs = filePath + $@"Content\Views\{tableName}.js";
                File.Copy(jsTemp, filepathjs);

                text = File.ReadAllText(filepathjs, Encoding.UTF8);

                text = ReplaceString(text, tableName, $"{tableName}Js", ".WebUI", "", "", "");

                File.WriteAllText(filepathjs, text, Encoding.UTF8);

                //加入csproj文件
                filepathcsproj = filePath + Path.DirectorySeparatorChar + Code_ProName + ".WebUI.csproj";
                sb = new StringPlus();
                arry = File.ReadAllLines(filepathcsproj, Encoding.UTF8);
                foreach (string line in arry)
                {
                    if (line.Trim() == "<Content Include=\"Content\\Views\\common.js\" />")
                    {
                        sb.AppendSpaceLine(1, "<Content Include=\"Content\\Views\\common.js\" />");
                        sb.AppendSpaceLine(1, string.Format("<Content Include=\"Content\\Views\\{0}.js\" />", tableName));
                    }
                    else
                    {
                        sb.AppendLine(line);
                    }
                }
                File.WriteAllText(filepathcsproj, sb.ToString(), Encoding.UTF8);

                //edit
                #region Add方法
                string addTemp = PelviRen.Configer.ConfigHelper.TempFilePath + "WebUI\\Add.tmp";
                // CreateDirectory does nothing when the folder exists, so repeating it before Edit
                // has no effect.
                Directory.CreateDirectory(filePath + $@"Views\{tableName}");
                filepathjs = filePath + $@"Views\{tableName}\Add.cshtml";
                File.Copy(addTemp, filepathjs);
                //处理末尾替换值
                text = File.ReadAllText(filepathjs, Encoding.UTF8);
                text = ReplaceString(text, tableName, $"{tableName}Add", ".WebUI.Controllers", "", "", "");
                StringPlus builderAdd_Content = new StringPlus();
                // Add_Content.tmp holds the markup for one field. It is repeated for each column
                // that NeedBuilderCode accepts, with {TableColumsComment} set to the comment up to
                // its first comma and {TableColumsName} set to the column name. A column Status
                // with comment "Status,1=on,0=off" gets the label Status.
                var add_Content_Text = File.ReadAllText(PelviRen.Configer.ConfigHelper.TempFilePath + "WebUI\\Add_Content.tmp");
                foreach (TableModel item in tabelItem.Value)
                {
                    if (NeedBuilderCode(item))//某些备用字段不加入
                    {
                        builderAdd_Content.AppendLine(add_Content_Text.Replace("{TableColumsComment}", item.COLUMN_COMMENT.Split(',')[0]).Replace("{TableColumsName}", item.COLUMN_NAME));
                    }
                }
                // The marker is replaced by the field markup and not written back, so the
                // generated Add view has no insertion point left.
                text = text.Replace(code_AutoBuilderFlag, builderAdd_Content.ToString());
                File.WriteAllText(filepathjs, text, Encoding.UTF8);

                //加入csproj文件
                filepathcsproj = filePath + Path.DirectorySeparatorChar + Code_ProName + ".WebUI.csproj";
                sb = new StringPlus();
                arry = File.ReadAllLines(filepathcsproj, Encoding.UTF8);
                // All three views are registered after the _Layout.cshtml entry, each directly
                // below it, so after Add, Edit and List the order below _Layout is List, Edit,
                // Add.
                foreach (string line in arry)
                {
                    if (line.Trim() == "<Content Include=\"Views\\Shared\\_Layout.cshtml\" />")
                    {
                        sb.AppendSpaceLine(1, "<Content Include=\"Views\\Shared\\_Layout.cshtml\" />");
                        sb.AppendSpaceLine(1, string.Format("<Content Include=\"Views\\{0}\\Add.cshtml\" />", tableName));
                    }
                    else
                    {
                        sb.AppendLine(line);
                    }
                }
                File.WriteAllText(filepathcsproj, sb.ToString(), Encoding.UTF8);
                #endregion Add方法

                #region  Edit方法
                string editTemp = PelviRen.Configer.ConfigHelper.TempFilePath + "WebUI\\Edit.tmp";
                Directory.CreateDirectory(filePath + $@"Views\{tableName}");
                filepathjs = filePath + $@"Views\{tableName}\Edit.cshtml";
                File.Copy(editTemp, filepathjs);
                //处理末尾替换值
                text = File.ReadAllText(filepathjs, Encoding.UTF8);
                text = ReplaceString(text, tableName, $"{tableName}Edit", ".WebUI.Controllers", "", "", "");
                StringPlus builderEdit_Content = new StringPlus();
                // Same field expansion as Add, using Edit_Content.tmp.
                var Edit_Content_Text = File.ReadAllText(PelviRen.Configer.ConfigHelper.TempFilePath + "WebUI\\Edit_Content.tmp");
                foreach (TableModel item in tabelItem.Value)
                {
                    if (NeedBuilderCode(item))//某些备用字段不加入
                    {
                        builderEdit_Content.AppendLine(Edit_Content_Text.Replace("{TableColumsComment}", item.COLUMN_COMMENT.Split(',')[0]).Replace("{TableColumsName}", item.COLUMN_NAME));
                    }
                }
                text = text.Replace(code_AutoBuilderFlag, builderEdit_Content.ToString());
                File.WriteAllText(filepathjs, text, Encoding.UTF8);

                //加入csproj文件
                filepathcsproj = filePath + Path.DirectorySeparatorChar + Code_ProName + ".WebUI.csproj";
                sb = new StringPlus();
                arry = File.ReadAllLines(filepathcsproj, Encoding.UTF8);
                foreach (string line in arry)
                {
                    if (line.Trim() == "<Content Include=\"Views\\Shared\\_Layout.cshtml\" />")
                    {
                        sb.AppendSpaceLine(1, "<Content Include=\"Views\\Shared\\_Layout.cshtml\" />");
                        sb.AppendSpaceLine(1, string.Format("<Content Include=\"Views\\{0}\\Edit.cshtml\" />", tableName));
                    }
                    else
                    {
                        sb.AppendLine(line);
                    }
                }
                File.WriteAllText(filepathcsproj, sb.ToString(), Encoding.UTF8);
                #endregion

                #region List方法
                string listTemp = PelviRen.Configer.ConfigHelper.TempFilePath + "WebUI\\List.tmp";
                // The Views\{Table} folder this needs was created above for Add.
                filepathjs = filePath + $@"Views\{tableName}\List.cshtml";
                File.Copy(listTemp, filepathjs);
                //处理末尾替换值
                text = File.ReadAllText(filepathjs, Encoding.UTF8);
                text = ReplaceString(text, tableName, $"{tableName}List", ".WebUI.Controllers", "", "", "");

                File.WriteAllText(filepathjs, text, Encoding.UTF8);

                //替换标记
                StringPlus listTemp1 = new StringPlus();
                // The marker line expands into one lay-data table header per listed column. The
                // marker is then kept inside a Razor comment, so it stays in the file without
                // rendering.
                foreach (string line in File.ReadAllLines(filepathjs, Encoding.UTF8))
                {
                    if (line.Trim() == code_AutoBuilderFlag)
                    {
                        foreach (var col in tabelItem.Value)
                        {
                            // NotBuilderCodeByList returns true for columns that should appear.
                            if (NotBuilderCodeByList(col))
                            {
                                // A column named states in any letter case gets a templet
                                // reference #temp_{Table}_States; for table Order that is
                                // #temp_Order_States.
                                if (col.COLUMN_NAME.ToLower() == "states")//状态字段单独处理
                                {
                                    listTemp1.AppendSpaceLine(5, "<th lay-data=\"{ field: '" + col.COLUMN_NAME + "'" + GetTdWidth(col.COLUMN_NAME) + ", templet: '#temp_" + tableName + "_States' }\">" + col.COLUMN_COMMENT?.Split(',')[0] + "</th>");
                                }
                                else
                                {
                                    // Unlike NotBuilderCodeByList, which tests comment prefixes,
                                    // this drops columns whose comment contains 备用字段 or 扩展字段
                                    // anywhere.
                                    if (!col.COLUMN_COMMENT.Contains("备用字段") && !col.COLUMN_COMMENT.Contains("扩展字段"))
                                    {
                                        // The header text is the column name when the comment is
                                        // blank, otherwise the comment up to its first comma.
                                        if (string.IsNullOrWhiteSpace(col.COLUMN_COMMENT))
                                        {
                                            listTemp1.AppendSpaceLine(5, "<th lay-data=\"{ field: '" + col.COLUMN_NAME + "'" + GetTdWidth(col.COLUMN_NAME) + " }\">" + col.COLUMN_NAME + "</th>");
                                        }
                                        else
                                        {
                                            listTemp1.AppendSpaceLine(5, "<th lay-data=\"{ field: '" + col.COLUMN_NAME + "'" + GetTdWidth(col.COLUMN_NAME) + " }\">" + col.COLUMN_COMMENT.Split(',')[0] + "</th>");
                                        }
                                    }
                                }
                            }
                        }
                        listTemp1.AppendLine(line.Replace(code_AutoBuilderFlag, "@*" + code_AutoBuilderFlag + "*@"));
                    }
                    else
                    {
                        listTemp1.AppendLine(line);
                    }
                }

                File.WriteAllText(filepathjs, listTemp1.ToString(), Encoding.UTF8);

                //加入csproj文件
                filepathcsproj = filePath + Path.DirectorySeparatorChar + Code_ProName + ".WebUI.csproj";
                sb = new StringPlus();
                arry = File.ReadAllLines(filepathcsproj, Encoding.UTF8);
                foreach (string line in arry)
                {
                    if (line.Trim() == "<Content Include=\"Views\\Shared\\_Layout.cshtml\" />")
                    {
                        sb.AppendSpaceLine(1, "<Content Include=\"Views\\Shared\\_Layout.cshtml\" />");
                        sb.AppendSpaceLine(1, string.Format("<Content Include=\"Views\\{0}\\List.cshtml\" />", tableName));
                    }
                    else
                    {
                        sb.AppendLine(line);
                    }
                }
                File.WriteAllText(filepathcsproj, sb.ToString(), Encoding.UTF8);
                #endregion

            }

            //创建config文件
            string wcfconfigFile = Code_FilePath + Path.DirectorySeparatorChar + Code_ProName + ".WebUI" + Path.DirectorySeparatorChar + @"WCFConfig" + Path.DirectorySeparatorChar + ProjectSmallName + "Service.config";
            // Writes the same WCF config template into the WebUI project with an empty namespace
            // suffix, so {NameSpace} becomes just Code_ProName.
            StringPlus sp = new StringPlus();
            foreach (string line in File.ReadAllLines(PelviRen.Configer.ConfigHelper.TempFilePath + "WCFConfigService.config.tmp", Encoding.UTF8))
            {
                sp.AppendLine(ReplaceString(line, string.Empty, string.Empty, ""));
            }
            File.WriteAllText(wcfconfigFile, sp.ToString(), Encoding.UTF8);

            //主页修改
            var indexFile = Code_FilePath + Path.DirectorySeparatorChar + Code_ProName + ".WebUI" + Path.DirectorySeparatorChar + @"Views\Home\Index.cshtml";
            StringPlus indexCsHtml = new StringPlus();
            // The menu marker is matched inside an HTML comment line and replaced by a navigation
            // group with one link per table. The marker is not written back, so a second run adds
            // no menu.
            foreach (string line in File.ReadAllLines(indexFile, Encoding.UTF8))
            {
                if (line.Trim() == "<!--" + code_AutoBuilderFlag + "-->")
                {
                    indexCsHtml.AppendSpaceLine(6, "<li data-name=\"user\" class=\"layui-nav-item\">");
                    indexCsHtml.AppendSpaceLine(7, "<a href=\"javascript:; \" lay-tips=\"代码生成页面\" lay-direction=\"2\">");
                    indexCsHtml.AppendSpaceLine(8, "<i class=\"layui-icon layui-icon-user\"></i>");
                    indexCsHtml.AppendSpaceLine(8, "<cite>代码生成页面</cite>");
                    indexCsHtml.AppendSpaceLine(7, "</a>");
                    indexCsHtml.AppendSpaceLine(7, "<dl class=\"layui-nav-child\">");
                    foreach (var tabelItem in tableList)
                    {
                        // Link text is the first comma segment of TABLE_COMMENT from the table's
                        // first column row, falling back to the dictionary key when that is blank.
                        // The link targets /{key}/List with the raw key.
                        var TableComment = tabelItem.Value.FirstOrDefault().TABLE_COMMENT.Split(',')[0];
                        var TableCName = TableComment.IsNullOrSpace() ? tabelItem.Key : TableComment;
                        indexCsHtml.AppendSpaceLine(8, $"<dd><a lay-href=\"/{tabelItem.Key}/List\" title=\"{TableComment}\">{TableCName}</a></dd>");
                    }
                    indexCsHtml.AppendSpaceLine(7, "</dl>");
                    indexCsHtml.AppendSpaceLine(6, "</li>");
                }
                else
                {
                    indexCsHtml.AppendLine(line);
                }
            }
            File.WriteAllText(indexFile, indexCsHtml.ToString(), Encoding.UTF8);
        }
        #endregion

        /// <summary>
        /// 替换字符串
        /// </summary>
        private static string ReplaceString(string linestr, string tableName, string TypeName, string namespaceEndFlag, string tableName_CN = "", string dynamicField = "", string dynamicFieldComment = "")
        {
            // Applies every placeholder to one string, whether a single line or a whole file, in a
            // fixed order. Placeholders absent from the text are left alone, and any left without
            // a value become empty. {ClassName} and {TableName} both take tableName, and
            // {DateTime} takes the local time as yyyy-MM-dd HH:mm:ss.
            linestr = linestr.Replace(@"{ClassName}", tableName);
            linestr = linestr.Replace(@"{UserName}", Code_Author);
            linestr = linestr.Replace(@"{DateTime}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            linestr = linestr.Replace(@"{TypeName}", TypeName);
            linestr = linestr.Replace(@"{TableName}", tableName);
            linestr = linestr.Replace(@"{ProjectName}", Code_ProName);
            // Reading ProjectSmallName here makes every call depend on Code_ProName being set.
            linestr = linestr.Replace(@"{ProjectSmallName}", ProjectSmallName);
            // {NameSpace} is Code_ProName plus the suffix passed in: Acme.Crm with .Service.Logic
            // gives Acme.Crm.Service.Logic.
            linestr = linestr.Replace(@"{NameSpace}", Code_ProName + namespaceEndFlag);
            linestr = linestr.Replace(@"{CompanyName}", code_Company);
            linestr = linestr.Replace(@"{TableName_CN}", tableName_CN);
            linestr = linestr.Replace(@"{TableDynamicField}", dynamicField);
            linestr = linestr.Replace(@"{TableDynamicFieldComment}", dynamicFieldComment);
            return linestr;
        }

        /// <summary>
        /// 是否是构建代码字段
        /// </summary>
        private static bool NeedBuilderCode(TableModel dr)
        {
            // Reads NotBuilderWebUIAddFileds from configuration on every call, lowercased and
            // comma-split. A column is skipped when its comment starts with 备用字段 or 扩展字段 or its
            // lowercased name is in the list; the setting "createtime,updatetime" hides
            // CreateTime.
            List<string> notBuilderWebAddFileds = PelviRen.Configer.ConfigHelper.GetConfigToString("NotBuilderWebUIAddFileds").ToLower().Split(',').ToList();
            if (dr.COLUMN_COMMENT.StartsWith("备用字段") || dr.COLUMN_COMMENT.StartsWith("扩展字段"))
            {
                return false;
            }
            if (notBuilderWebAddFileds.Contains(dr.COLUMN_NAME.ToLower()))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 是否是构建代码字段
        /// </summary>
        private static bool NotBuilderCodeByList(TableModel dr)
        {
            // Same rule for the List view using NotBuilderWebUIListFileds; true means the column
            // is shown.
            List<string> notBuilderWebList = PelviRen.Configer.ConfigHelper.GetConfigToString("NotBuilderWebUIListFileds").ToLower().Split(',').ToList();
            if (dr.COLUMN_COMMENT.StartsWith("备用字段") || dr.COLUMN_COMMENT.StartsWith("扩展字段"))
            {
                return false;
            }
            if (notBuilderWebList.Contains(dr.COLUMN_NAME.ToLower()))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 处理不同类型宽度不同
        /// </summary>
        private static string GetTdWidth(string colName)
        {
            return string.Empty;
        }
    }
}
