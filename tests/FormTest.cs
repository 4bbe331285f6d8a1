/*
 * Base class for the xUnit form tests. Its constructor gives each test a fresh temp folder and
 * clears the unit databases, Setting.ini and DataDictionary.mdb out of the startup folder, and
 * Dispose undoes both. Helpers build SQLite files and workspace folders on disk, then open
 * frmInitializtion with a chosen unit code. Tests find its controls by name, and Answer closes
 * every modal form that pops up while recording its text. Parallel runs are turned off because
 * every test shares Application.StartupPath and the process-wide list of open forms.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace daldenia.Tests
{
    /// <summary>
    /// 测试助手：程序旁的文件、测试做的工作空间、打开的窗体，以及应答对话框
    /// </summary>
    public abstract class FormTest : IDisposable
    {
        /// <summary>
        /// The GUID in "N" format gives 32 hex digits with no dashes, so each test instance gets
        /// its own folder and workspaces with the same name never clash. Dispose deletes the folder
        /// recursively.
        /// </summary>
        protected readonly string strTempPath = Path.Combine(Path.GetTempPath(), "daldenia" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// 应答过的对话框的文字
        /// </summary>
        protected readonly List<string> Messages = new List<string>();

        /// <summary>
        /// Set by Open and disposed both before a reopen and in Dispose, so at most one dialog from
        /// this helper is alive at a time.
        /// </summary>
        protected frmInitializtion form;

        protected FormTest()
        {
            Directory.CreateDirectory(this.strTempPath);
            // Leftover unit databases would make units show as already initialized, so the cleanup
            // runs before each test as well as after it.
            this.CleanStartupPath();
        }

        public void Dispose()
        {
            if (this.form != null)
            {
                this.form.Dispose();
            }
            this.CleanStartupPath();
            Directory.Delete(this.strTempPath, true);
        }

        private void CleanStartupPath()
        {
            // GetFiles returns full paths and the two fixed names are relative, but Path.Combine
            // returns its second argument when that argument is absolute, so one loop handles both
            // kinds. File.Delete does nothing for a file that does not exist.
            foreach (string strFile in Directory.GetFiles(Application.StartupPath, "FarmLandAdd*.mdb").Concat(new[] { "Setting.ini", "DataDictionary.mdb" }))
            {
                File.Delete(Path.Combine(Application.StartupPath, strFile));
            }
        }

        /// <summary>
        /// Statements run in order on one connection, without a transaction, so a failing statement
        /// leaves the earlier ones applied. Workspace relies on the connection creating a missing
        /// file to produce OriginalDB.mdb.
        /// </summary>
        protected static void Sql(string strFile, params string[] sqls)
        {
            using (SqliteConnection conn = new SqliteConnection("Data Source=" + strFile))
            {
                conn.Open();
                foreach (string sql in sqls)
                {
                    new SqliteCommand(sql, conn).ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Returns the first column of the first row. SQLite integers come back as long, which is
        /// why the tests compare counts with 1L and 0L.
        /// </summary>
        protected static object Scalar(string strFile, string sql)
        {
            using (SqliteConnection conn = new SqliteConnection("Data Source=" + strFile))
            {
                conn.Open();
                return new SqliteCommand(sql, conn).ExecuteScalar();
            }
        }

        protected static string UnitDatabase(string strCode)
        {
            // For example, code "110101" gives FarmLandAdd110101.mdb, which matches the pattern
            // that CleanStartupPath deletes.
            return Path.Combine(Application.StartupPath, "FarmLandAdd" + strCode + ".mdb");
        }

        /// <summary>
        /// 已经初始化的行政单位：程序的空库加上基础信息与两个等级
        /// </summary>
        protected static void SavedUnit(string strCode, string strWorkspace)
        {
            // The strings are pasted into the SQL, so strWorkspace and strCode must not contain a
            // single quote. The two level rows (1 at 0.5, 2 at 0) match the two-level custom
            // standard that is stored.
            PublicClass.CopyEmbeddedFile("daldenia.Resources.FarmLandAdd.mdb", UnitDatabase(strCode));
            Sql(UnitDatabase(strCode),
                "INSERT INTO [初始化基础信息表]([空间路径],[行政代码],[AHP名称],[SUJ名称],[划分标准]) VALUES ('" + strWorkspace + "','" + strCode + "','模型.ahp','模型.suj','<自定义:等级数量2>')",
                "INSERT INTO [初始化划分标准表] VALUES ('1', 0.5), ('2', 0)");
        }

        /// <summary>
        /// 做一个工作空间 X.cws：AHP、SUJ 模型的指标，System.Config 的各标准（名称 → 各级 名称:最低分）
        /// </summary>
        protected string Workspace(string strName, string[] ahp, string[] suj, Dictionary<string, string[]> records = null, bool booWsx = true)
        {
            string strPath = Path.Combine(this.strTempPath, strName);
            foreach (string strDir in new[] { "DataTable", "Model/AHP", "Model/SUJ", "Conserve" })
            {
                Directory.CreateDirectory(Path.Combine(strPath, strDir));
            }
            // Two dated county tables with different rows let a test check which year
            // initialization copies; only the 2015 table holds 城关镇 and 新安镇.
            Sql(Path.Combine(strPath, "DataTable/OriginalDB.mdb"),
                "CREATE TABLE [县级行政区划代码表2009]([县内行政码] TEXT, [行政单位名] TEXT)",
                "INSERT INTO [县级行政区划代码表2009] VALUES ('01', '旧镇')",
                "CREATE TABLE [县级行政区划代码表2015]([县内行政码] TEXT, [行政单位名] TEXT)",
                "INSERT INTO [县级行政区划代码表2015] VALUES ('01', '城关镇'), ('02', '新安镇')");
            if (booWsx)
            {
                // Leaving out this empty marker file (booWsx false) builds a workspace that the
                // dialog warns about but still accepts.
                File.WriteAllText(Path.Combine(strPath, "WorkSpace.wsx"), "");
            }
            File.WriteAllText(Path.Combine(strPath, "Model/AHP/模型.ahp"), "<ModelAHP>" + string.Concat(ahp.Select(s => "<指标权重 name=\"" + s + "\"/>")) + "</ModelAHP>");
            File.WriteAllText(Path.Combine(strPath, "Model/SUJ/模型.suj"), "<ModelSUJ>" + string.Concat(suj.Select(s => "<评价指标 name=\"" + s + "\"/>")) + "</ModelSUJ>");
            // Each "name:min" entry is split on ':', so "一等:0.85" becomes a group named 一等 with
            // minval 0.85. Passing null records writes an empty recordation.
            File.WriteAllText(Path.Combine(strPath, "Conserve/System.Config"), "<configuration><productivity><recordation>"
                + string.Concat((records ?? new Dictionary<string, string[]>()).Select(r => "<record name=\"" + r.Key + "\">"
                + string.Concat(r.Value.Select(g => "<group name=\"" + g.Split(':')[0] + "\" minval=\"" + g.Split(':')[1] + "\"/>")) + "</record>"))
                + "</recordation></productivity></configuration>");
            return strPath;
        }

        /// <summary>
        /// 以 strCode 为 Setting.ini 的行政代码，像程序那样打开初始化对话框
        /// </summary>
        protected void Open(string strCode)
        {
            if (this.form != null)
            {
                // UnitListFollowsSettingCode reopens the dialog several times, so the old form is
                // disposed first.
                this.form.Dispose();
            }
            // The code is saved before the form is constructed, so the form's unit list is built
            // from it.
            PublicClass.SaveUnitInfo(strCode, "测试单位");
            this.form = new frmInitializtion();
            this.form.Show();
            // DoEvents lets the form finish loading and handle pending messages before the test
            // reads its controls.
            Application.DoEvents();
        }

        protected T Get<T>(string strName) where T : Control
        {
            // Find searches nested controls too. Indexing [0] throws if no control has that name.
            return (T)this.form.Controls.Find(strName, true)[0];
        }

        protected string[] Items(string strName)
        {
            return this.Get<ComboBox>(strName).Items.Cast<object>().Select(o => o.ToString()).ToArray();
        }

        protected string[][] Levels()
        {
            return this.Get<ListView>("listView1").Items.Cast<ListViewItem>().Select(i => new[] { i.Text, i.SubItems[1].Text }).ToArray();
        }

        /// <summary>
        /// 执行 action，其间出现的每个模态窗体（消息框、文件夹对话框）都记下文字并以 result 关闭
        /// </summary>
        protected void Answer(Action action, DialogResult result = DialogResult.OK)
        {
            // A Windows Forms timer ticks on the UI thread. The modal loop inside ShowDialog or a
            // message box keeps handling messages, so the ticks still arrive while the action
            // blocks.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    // ToList takes a snapshot first, because setting DialogResult closes the form
                    // and changes Application.OpenForms during the loop.
                    foreach (Form modal in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                    {
                        // Message box forms that have a private msgbox_text field record that
                        // text; any other modal form records its title.
                        FieldInfo text = modal.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        this.Messages.Add(text != null ? (string)text.GetValue(modal) : modal.Text);
                        // Setting DialogResult on a modal form ends its modal loop, and the
                        // blocked call returns result.
                        modal.DialogResult = result;
                    }
                };
                timer.Start();
                // The action runs synchronously. The timer is disposed as soon as the action
                // returns, so later dialogs get no answer.
                action();
            }
        }

        /// <summary>
        /// 按“浏览”，在文件夹对话框中选 strPath，之后只留下消息框的文字
        /// </summary>
        protected void Browse(string strPath)
        {
            // The form's private folder dialog is reached by reflection and given the path before
            // the click, so when the dialog is answered with OK the form reads strPath.
            FolderBrowserDialog dialog = (FolderBrowserDialog)typeof(frmInitializtion).GetField("folderBrowserDialog1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this.form);
            dialog.SelectedPath = strPath;
            int intCount = this.Messages.Count;
            this.Answer(() => this.Get<Button>("button1").PerformClick());
            // The folder dialog is the first modal form recorded during the click, so its entry
            // sits at intCount. This assumes the click really shows that dialog.
            this.Messages.RemoveAt(intCount);
        }
    }
}
