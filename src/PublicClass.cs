/*
 * Static helpers for the forms: file listing and path joining, copying an embedded resource to
 * disk, and Jet (.mdb) checks that read OLE DB table schemas or row counts. A ComboBox key filter
 * limits typed text to numbers. Values are read from and written to an INI file in the startup
 * folder through kernel32. Most database helpers open their connection only around the schema read
 * or query and close it again afterwards. ExistDataTable differs: it puts a caller's connection
 * back into the state it arrived in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;

using System.Runtime.InteropServices;

using System.Data.OleDb;
using System.Data;
using System.Reflection;

using System.Data.SqlClient;//加载sql驱动程序
namespace daldenia
{
    static class PublicClass
    {
        #region 字符串操作

        /// <summary>
        /// 指定要返回的文件类型
        /// </summary>
        /// <param name="path">文件目录</param>
        /// <param name="searchPattern">查询模式</param>
        /// <param name="searchOption">是否扫描子目录</param>
        /// <returns></returns>
        public static string[] customGetFiles(string path, string searchPattern, SearchOption searchOption = SearchOption.TopDirectoryOnly)
        {
            // Several patterns can be given in one string, split on '|', e.g. "*.mdb|*.xls" runs
            // two separate searches; a file matching two patterns is listed twice because the
            // results are not de-duplicated.
            string[] strPatternArray = searchPattern.Split('|');
            List<string> allFile = new List<string>();
            foreach (string strPattern in strPatternArray)
            {
                allFile.AddRange(Directory.GetFiles(path, strPattern, searchOption));
            }
            // Sorting after all searches merges the per-pattern results into one ordered list
            // instead of grouping them by pattern.
            allFile.Sort();
            return allFile.ToArray();
        }

        /// <summary>
        ///  将路径操作分拆为两次进行，以进行处理
        /// </summary>
        /// <param name="path1"></param>
        /// <param name="path2"></param>
        /// <param name="path3"></param>
        /// <returns></returns>
        public static string customCombine(string path1, string path2, string path3)
        {
            // Path.Combine drops earlier parts when a later one is rooted, so a rooted path3 makes
            // the result just path3.
            return Path.Combine(Path.Combine(path1, path2), path3);
        }

        #endregion

        #region 工具操作
        /// <summary>
        /// 程序启动时文件复制
        /// </summary>
        public static void CopyEmbeddedFile(string iFileName, string iFilePath)
        {
            Stream inData = null;
            BinaryReader readerEmb = null;
            FileStream outline = null;
            BinaryWriter writerOut = null;
            {
                // The name must match the assembly's manifest resource name exactly.
                inData = Assembly.GetExecutingAssembly().GetManifestResourceStream(iFileName);
                // The encoding only affects character reads; ReadBytes copies the raw bytes
                // unchanged.
                readerEmb = new BinaryReader(inData, Encoding.Unicode);

                // FileMode.Create overwrites any existing file at iFilePath.
                outline = new FileStream(iFilePath, FileMode.Create);
                writerOut = new BinaryWriter(outline, Encoding.Unicode);

                // The whole resource is read into memory in one call, so its length must fit in an
                // int.
                writerOut.Write(readerEmb.ReadBytes((int)inData.Length));

                writerOut.Close();
                writerOut = null;
                outline.Close();
                outline = null;
                readerEmb.Close();
                readerEmb = null;
                inData.Close();
                inData = null;
            }
        }

        /// <summary>
        /// 得到指定 mdb的行政区划表表名 
        /// </summary>
        /// <param name="strSourceFile">mdb 文件全路径</param>
        /// <returns>针对历史有多个版本代码表取年限最大的一个</returns>
        public static string GetMaxYearTable(string strSourceFile)
        {
            int I; int intYear;
            string strResult;
            string strTableName;
            DataTable dtTable;
            OleDbConnection dbSourceConn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + strSourceFile);
            if (dbSourceConn.State == ConnectionState.Closed)
            {
                dbSourceConn.Open();
            }
            // Restricting to "TABLE" leaves views and system tables out of the schema rows.
            dtTable = dbSourceConn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
            if (dbSourceConn.State == ConnectionState.Open)
            {
                dbSourceConn.Close();
            }

            intYear = 0;
            strResult = "";
            for (I = 0; I < dtTable.Rows.Count; I++)
            {
                // Column 2 of the Tables schema row is TABLE_NAME.
                strTableName = dtTable.Rows[I].ItemArray[2].ToString();

                // The length check comes first so that Substring(0, 9) cannot run past a shorter
                // name.
                if (strTableName.Length >= 9)
                {
                    if (strTableName.Substring(0, 9) == "县级行政区划代码表")
                    {
                        // Only a name of exactly 13 characters, the 9-character prefix plus a
                        // 4-digit year between 1901 and 2099, counts as dated. Those four
                        // characters must parse as an integer, or Convert.ToInt32 throws. For
                        // example, prefix+"2015" then prefix+"2019" leaves intYear 2019 and
                        // returns the 2019 name.
                        if (strTableName.Length == 13 && Convert.ToInt32(strTableName.Substring(9, 4)) > 1900 && Convert.ToInt32(strTableName.Substring(9, 4)) < 2100)
                        {
                            if (Convert.ToInt32(strTableName.Substring(9, 4)) > intYear)
                            {
                                intYear = Convert.ToInt32(strTableName.Substring(9, 4));
                                strResult = strTableName;
                            }
                        }
                        else
                        {
                            // An undated name, or a dated one out of range, is kept only when
                            // nothing has been chosen yet. A later valid dated name still replaces
                            // it, because intYear is still 0. With no matching table at all, the
                            // result is "".
                            if (strResult.Length == 0)
                            {
                                strResult = strTableName;
                            }
                        }
                    }
                }
            }
            return strResult;
        }

        /// <summary>
        ///验证数据库中是否存在指定表
        /// </summary>
        /// <param name="strtable">数据表名称</param>
        /// <param name="dbconn">数据连接</param>
        /// <returns>存在返回 true 否则 返回 false</returns>
        public static bool ExistDataTable(string strtable, OleDbConnection dbconn)
        {
            int I;
            DataTable dtresult;
            ConnectionState intstatus;
            // The starting state is saved so that the caller's connection can be put back to it
            // after the schema read.
            intstatus = dbconn.State;
            if (dbconn.State == ConnectionState.Closed)
            {
                dbconn.Open();
            }
            dtresult = dbconn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
            if (dbconn.State != intstatus)
            {
                if (dbconn.State == ConnectionState.Closed)
                {
                    dbconn.Open();
                }
                if (dbconn.State == ConnectionState.Open)
                {
                    dbconn.Close();
                }
            }
            // Restores the saved state: a connection passed in open stays open and one passed in
            // closed ends closed.
            switch (intstatus)
            {
                case ConnectionState.Open:
                    if (dbconn.State != ConnectionState.Open)
                    {
                        dbconn.Open();
                    }
                    break;
                case ConnectionState.Closed:
                    if (dbconn.State != ConnectionState.Closed)
                    {
                        dbconn.Close();
                    }
                    break;
            }
            for (I = 0; I < dtresult.Rows.Count; I++)
            {
                // Names are compared ignoring case and surrounding spaces, e.g. " tablea" matches
                // "TableA".
                if (dtresult.Rows[I].ItemArray[2].ToString().ToUpper().Trim() == strtable.ToUpper().Trim())
                {
                    break;
                }
            }
            // The loop only reaches Rows.Count when no row matched, so that value means "not
            // found"; an empty table list also gives false.
            if (I == dtresult.Rows.Count)
            {
                return false;
            }
            else
            {
                return true;
            }

        }
        #endregion

        #region 限制输入文本
        /// <summary>
        /// 按键验证控制
        /// </summary>
        /// <param name="TargetTextBox">目标备文本框</param>
        /// <param name="e">事件</param>
        /// <param name="Minus">是否允许输入负号</param>
        /// <param name="DecimalCount">小数点后保留位数</param>
        public static void CheckKeyPress(System.Windows.Forms.ComboBox TargetTextBox, System.Windows.Forms.KeyPressEventArgs e, bool Minus = false, int DecimalCount = 0)
        {
            // Setting e.Handled to true stops the character reaching the control, so every branch
            // only decides whether to refuse the key.
            bool handled = false;
            switch (e.KeyChar)
            {
                case '-':
                    {
                        // A minus sign is accepted only when Minus is true and the caret is at
                        // position 0.
                        if (TargetTextBox.SelectionStart != 0 || Minus == false)
                        {
                            handled = true;
                        }
                        break;
                    }
                case '.':
                    {
                        if (DecimalCount <= 0)
                        {
                            handled = true;
                        }
                        else
                        {
                            // A dot is refused when decimals are off, or when the text already has
                            // a dot after its first character and the caret is within DecimalCount
                            // characters of the end.
                            if (TargetTextBox.Text.IndexOf('.') > 0 && TargetTextBox.Text.Length - TargetTextBox.SelectionStart <= DecimalCount)
                            {
                                handled = true;
                            }
                        }
                        break;
                    }
                case '0':
                case '1':
                case '2':
                case '3':
                case '4':
                case '5':
                case '6':
                case '7':
                case '8':
                case '9':
                    {
                        // Past 20 characters every digit is refused, whatever the caret position.
                        if (TargetTextBox.Text.Length > 20)
                        {
                            handled = true;
                        }
                        else
                        {
                            // Limits digits after an existing dot. The length minus the dot's
                            // index counts the dot too: with "12.3" and DecimalCount 2, 4 - 2 = 2
                            // is not greater than 2, so a fourth digit is allowed. With "12.34", 5
                            // - 2 = 3 is greater, so a further digit is refused.
                            if (TargetTextBox.Text.IndexOf('.') > 0 && TargetTextBox.SelectionStart > TargetTextBox.Text.IndexOf('.') && TargetTextBox.Text.Length - TargetTextBox.Text.IndexOf('.') - TargetTextBox.SelectionLength > DecimalCount)
                            {
                                handled = true;
                            }
                        }
                        break;
                    }
                // Allow control characters.
                // The control character is allow to type for everywhere
                case (char)Keys.Back: //(char)8:
                case (char)Keys.Enter: //(char)13:
                    {
                        break;
                    }
                // Non-allow characters
                default:
                    {
                        // Any other key is refused, including letters and control characters other
                        // than Backspace and Enter.
                        handled = true;
                        break;
                    }
            }
            e.Handled = handled;
        }

        #endregion

        #region INI取值存值操作
        /// <summary>
        /// 加载INI配置文件数据
        /// </summary>
        /// <param name="Field"></param>
        /// <param name="Key"></param>
        /// <param name="FilePath"></param>
        /// <returns></returns>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string lpApplicationName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, int nSize, string lpFileName);

        public static string LoadINI(string Field, string Key, string FilePath)
        {
            StringBuilder Sb = new StringBuilder(1024);
            // The empty default means a missing key or section reads back as nothing, which gives
            // i = 0 and an empty result.
            int i = GetPrivateProfileString(Field, Key, "", Sb, 255, FilePath);
            if (i > 0)
            {
                // Leading and trailing spaces of the stored value are trimmed.
                return Sb.ToString().Trim();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 保存INI配置文件数据
        /// </summary>
        /// <param name="Field"></param>
        /// <param name="Key"></param>
        /// <param name="FilePath"></param>
        [DllImport("kernel32")]
        private static extern int WritePrivateProfileString(string lpApplicationName, string lpKeyName, string lpString, string lpFileName);
        public static void SaveINI(string Field, string Key, string Value, string FilePath)
        {
            // The return value of the Win32 call is ignored, so a failed write is not reported to
            // the caller.
            WritePrivateProfileString(Field, Key, Value, FilePath);
        }


        /// <summary>
        /// 获取单位的代码
        /// </summary>
        /// <returns></returns>
        public static string getUnitCode()
        {
            // Setting.ini is always taken from the application's startup folder, not the current
            // directory.
            string startpath = Path.Combine(Application.StartupPath, "Setting.ini");
            if (File.Exists(startpath))
            {
                return LoadINI("配置信息", "行政代码", startpath);
            }
            else
            {
                // A missing Setting.ini gives an empty code instead of an error.
                return "";
            }

        }
        /// <summary>
        /// 获取单位的名称
        /// </summary>
        /// <returns></returns>
        public static string getUnitName()
        {
            string startpath = Path.Combine(Application.StartupPath, "Setting.ini");
            if (File.Exists(startpath))
            {
                // Reads the unit name from the same section as the code, keyed separately.
                return LoadINI("配置信息", "单位名称", startpath);
            }
            else
            {
                return "";
            }

        }

        /// <summary>
        /// 保存单位的信息
        /// </summary>
        /// <param name="strUnitCode"></param>
        /// <param name="strUnitName"></param>
        public static void SaveUnitInfo(string strUnitCode, string strUnitName)
        {
            // Both keys go into the same section that getUnitCode and getUnitName read. The file
            // is created if it does not exist yet.
            string startpath = Path.Combine(Application.StartupPath, "Setting.ini");
            SaveINI("配置信息", "行政代码", strUnitCode, startpath);
            SaveINI("配置信息", "单位名称", strUnitName, startpath);
        }


        /// <summary>
        /// 基础数据的检查
        /// </summary>
        /// <param name="strregioncode"></param>
        /// <returns></returns>
        public static Boolean BooSystemState(string strregioncode)
        {
            int intfield;
            string strsql;
            // The database file name carries the region code, e.g. "110101" gives
            // FarmLandAdd110101.mdb in the startup folder.
            string strMdbFile = Path.Combine(Application.StartupPath, "FarmLandAdd" + strregioncode + ".mdb");
            if (!File.Exists(strMdbFile))
            {
                return false;
            }
            OleDbConnection dbconn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + strMdbFile + ";Jet OLEDB:Database Password=YOUR_DB_PASSWORD");
            if (dbconn.State == ConnectionState.Closed)
            {
                // The connection is opened and closed around each count query rather than kept
                // open between them.
                dbconn.Open();
            }
            strsql = "SELECT COUNT(*) FROM [初始化基础信息表]";
            OleDbCommand dbcmd = new OleDbCommand(strsql, dbconn);
            // COUNT(*) returns one scalar. A missing table makes ExecuteScalar throw instead of
            // returning 0.
            intfield = Convert.ToInt32(dbcmd.ExecuteScalar());
            if (dbconn.State == ConnectionState.Open)
            {
                dbconn.Close();
            }
            // An empty basic-information table makes the check fail at once, so the second table
            // is not queried.
            if (intfield == 0)
            {
                return false;
            }
            if (dbconn.State == ConnectionState.Closed)
            {
                dbconn.Open();
            }
            strsql = "SELECT COUNT(*) FROM [初始化划分标准表]";
            dbcmd = new OleDbCommand(strsql, dbconn);
            intfield = Convert.ToInt32(dbcmd.ExecuteScalar());
            if (dbconn.State == ConnectionState.Open)
            {
                dbconn.Close();
            }
            if (intfield == 0)
            {
                return false;
            }
            // True only when the file exists and both initialization tables hold at least one row.
            return true;
        }
        #endregion
    }
}
