/*
 * Tests for the dialog's unit list, for choosing a unit, and for initializing and reinitializing a
 * unit. Unit codes and names come from the program's own unit data. A unit counts as initialized
 * when its FarmLandAdd database exists in the startup folder. The last test calls
 * PublicClass.GetMaxYearTable directly.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace daldenia.Tests
{
    /// <summary>
    /// 行政单位列表、选择单位、初始化与重新初始化
    /// </summary>
    public class UnitTests : FormTest
    {
        [Fact]
        public void UnitListMarksInitializedUnits()
        {
            // Only 110101 gets a database, so the first entry reads initialized and the second
            // does not.
            SavedUnit("110101", "/ws/X.cws");
            this.Open("110100");
            Assert.Equal("东城区(110101)----已经初始化", this.Items("comboBox1")[0]);
            Assert.Equal("西城区(110102)----没有初始化", this.Items("comboBox1")[1]);
        }

        [Fact]
        public void UnitListFollowsSettingCode()
        {
            // Code 000000 lists units from several provinces and leaves out every code ending in
            // 00.
            this.Open("000000");
            string[] units = this.Items("comboBox1");
            Assert.Contains("东城区(110101)----没有初始化", units);
            Assert.Contains("长安区(130102)----没有初始化", units);
            Assert.DoesNotContain(units, u => u.Contains("00)"));

            // A province code such as 130000 keeps only codes starting with 13 that do not end in
            // 00. The city code 130100 narrows this to 1301xx.
            this.Open("130000");
            Assert.Contains("长安区(130102)----没有初始化", this.Items("comboBox1"));
            Assert.All(this.Items("comboBox1"), u => Assert.Matches(@"\(13\d\d(?!00)\d\d\)", u));

            this.Open("130100");
            Assert.Contains("正定县(130123)----没有初始化", this.Items("comboBox1"));
            Assert.All(this.Items("comboBox1"), u => Assert.Matches(@"\(1301(?!00)\d\d\)", u));

            // A code that does not end in 00 lists only that unit, and an empty code lists
            // nothing.
            this.Open("130102");
            Assert.Equal(new[] { "长安区(130102)----没有初始化" }, this.Items("comboBox1"));

            this.Open("");
            Assert.Empty(this.Items("comboBox1"));
        }

        [Fact]
        public void ChoosingUnitShowsItsState()
        {
            SavedUnit("110101", "/ws/X.cws");
            this.Open("110100");

            this.Get<ComboBox>("comboBox1").SelectedIndex = 1;
            Assert.True(this.Get<Button>("button1").Enabled);
            // With an uninitialized unit, browsing is the only step open; the model boxes,
            // standard box, level list and action buttons are all disabled or hidden.
            Assert.DoesNotContain(new Control[] { this.Get<ComboBox>("comboBox2"), this.Get<ComboBox>("comboBox3"), this.Get<ComboBox>("comboBox4"), this.Get<ListView>("listView1"), this.Get<Button>("button2"), this.Get<Button>("button3") }, c => c.Enabled && c.Visible);

            this.Get<ComboBox>("comboBox1").SelectedIndex = 0;
            // An initialized unit is loaded from its database. Scores are shown with four
            // decimals, so 0.5 becomes "0.5000", and editing stays locked until reinitialization.
            Assert.Equal("/ws/X.cws", this.Get<TextBox>("textBox1").Text);
            Assert.Equal(new[] { "模型.ahp", "模型.suj", "<自定义:等级数量2>" }, new[] { "comboBox2", "comboBox3", "comboBox4" }.Select(c => this.Get<ComboBox>(c).Text));
            Assert.Equal(new[] { new[] { "1", "0.5000" }, new[] { "2", "0.0000" } }, this.Levels());
            Assert.False(this.Get<Button>("button1").Enabled || this.Get<Button>("button2").Enabled);
            Assert.True(this.Get<Button>("button3").Visible);
            Assert.Equal("重新初始化", this.Get<Button>("button3").Text);
        }

        /// <summary>
        /// Index n below 9 in comboBox4 is the custom standard with n+2 levels: 0 gives 2 levels
        /// and 2 gives 4.
        /// </summary>
        private void ChooseWorkspace(string strWorkspace, int intStandard)
        {
            this.Browse(strWorkspace);
            this.Get<ComboBox>("comboBox2").SelectedIndex = 0;
            this.Get<ComboBox>("comboBox3").SelectedIndex = 0;
            this.Get<ComboBox>("comboBox4").SelectedIndex = intStandard;
        }

        [Fact]
        public void InitializeWritesUnitDatabase()
        {
            // The two models hold the same indicators in a different order, so they still count as
            // matching.
            string strWorkspace = this.Workspace("X.cws", new[] { "有机质", "pH" }, new[] { "pH", "有机质" });
            string db = UnitDatabase("110102");
            PublicClass.CopyEmbeddedFile("daldenia.Resources.FarmLandAdd.mdb", db);
            // One row is seeded in each results table and a temporary table is created, to see
            // what initialization keeps and what it drops.
            Sql(db, "INSERT INTO [耕地等级评定结果数据表] VALUES (1)", "INSERT INTO [耕地等级评定指标信息表] VALUES (1)", "CREATE TABLE [耕地等级评定临时信息表]([ID] INTEGER)");
            this.Open("110100");
            this.Get<ComboBox>("comboBox1").SelectedIndex = 1;
            this.ChooseWorkspace(strWorkspace, 2);

            this.Answer(() => this.Get<Button>("button2").PerformClick());
            Assert.Equal(new[] { "系统初始化完成!" }, this.Messages);
            Assert.Equal("西城区(110102)----已经初始化", this.Items("comboBox1")[1]);
            // The unit name 西城区 is taken from the list. Four custom levels are spaced evenly at
            // 1/4: 0.75, 0.5, 0.25 and 0.0.
            Assert.Equal(strWorkspace + "|110102|西城区|模型.ahp|模型.suj|<自定义:等级数量4>", Scalar(db, "SELECT [空间路径]||'|'||[行政代码]||'|'||[行政名称]||'|'||[AHP名称]||'|'||[SUJ名称]||'|'||[划分标准] FROM [初始化基础信息表]"));
            Assert.Contains("<指标权重 name=\"有机质\" />", (string)Scalar(db, "SELECT [AHP内容] FROM [初始化基础信息表]"));
            Assert.Contains("<评价指标 name=\"有机质\" />", (string)Scalar(db, "SELECT [SUJ内容] FROM [初始化基础信息表]"));
            Assert.Equal(1L, Scalar(db, "SELECT COUNT(*) FROM [初始化基础信息表] WHERE julianday('now') - julianday([初始化时间]) < 1"));
            Assert.Equal("1:0.75,2:0.5,3:0.25,4:0.0", Scalar(db, "SELECT group_concat([等级名称]||':'||[最低得分]) FROM [初始化划分标准表]"));
            // The county table is filled from the 2015 table, the newest year in OriginalDB.mdb,
            // and not from the 2009 one.
            Assert.Equal("01城关镇,02新安镇", Scalar(db, "SELECT group_concat([县内行政码]||[行政单位名]) FROM [县级行政区划代码表]"));
            Assert.Equal(0L, Scalar(db, "SELECT COUNT(*) FROM sqlite_master WHERE name='耕地等级评定临时信息表'"));
            // A plain initialization drops the temporary table but keeps the two assessed rows.
            Assert.Equal(2L, Scalar(db, "SELECT (SELECT COUNT(*) FROM [耕地等级评定结果数据表]) + (SELECT COUNT(*) FROM [耕地等级评定指标信息表])"));

            //重新初始化并清空已经评定数据
            this.Get<ComboBox>("comboBox1").SelectedIndex = 1;
            this.Get<Button>("button3").PerformClick();
            this.ChooseWorkspace(strWorkspace, 0);
            // Ticking checkBox1 makes the dialog ask for confirmation. Answer replies OK, so index
            // 0 stores two levels (0.5 and 0.0) and both results tables are emptied.
            this.Get<CheckBox>("checkBox1").Checked = true;
            this.Answer(() => this.Get<Button>("button2").PerformClick());
            Assert.Equal("系统将清空已经评定数据,是否确定?", this.Messages[1]);
            Assert.Equal("1:0.5,2:0.0", Scalar(db, "SELECT group_concat([等级名称]||':'||[最低得分]) FROM [初始化划分标准表]"));
            Assert.Equal(0L, Scalar(db, "SELECT (SELECT COUNT(*) FROM [耕地等级评定结果数据表]) + (SELECT COUNT(*) FROM [耕地等级评定指标信息表])"));
        }

        [Fact]
        public void InitializeRefusesMalformedChoices()
        {
            this.Open("110100");
            this.Get<ComboBox>("comboBox1").SelectedIndex = 1;
            this.Browse(this.Workspace("X.cws", new[] { "pH" }, new[] { "pH" }, new System.Collections.Generic.Dictionary<string, string[]>
            {
                { "单级", new[] { "1:0" } },
                { "名称不符", new[] { "一级:0.5", "二级:0" } },
                { "末级非零", new[] { "1:0.6", "2:0.3" } },
                { "非降序", new[] { "1:0.3", "2:0.6", "3:0" } }
            }));
            // The first click comes before a model is chosen and gets the AHP message.
            this.Answer(() => this.Get<Button>("button2").PerformClick());
            this.Get<ComboBox>("comboBox2").SelectedIndex = 0;
            this.Get<ComboBox>("comboBox3").SelectedIndex = 0;
            // Indexes 9 to 12 are the four config records, in insertion order after the nine
            // custom entries. They are refused for having one level, non-numeric names, a last
            // level above 0, and rising scores.
            for (int i = 9; i < 13; i++)
            {
                this.Get<ComboBox>("comboBox4").SelectedIndex = i;
                this.Answer(() => this.Get<Button>("button2").PerformClick());
            }
            this.Get<TextBox>("textBox1").Text = "";
            this.Answer(() => this.Get<Button>("button2").PerformClick());

            Assert.Equal(new[]
            {
                "没有选择层次分析模型,请选择！",
                "等级划分标准不符合规范,请重新设置！",
                "等级划分标准等级名称'一级'不符合规范,请重新设置！",
                "等级划分标准等级名称'2'的分数线应该为'0'不符合规范,请重新设置！",
                "等级划分标准分数线应该降序排序,请重新设置！",
                "没有选择工作空间,请选择！"
            }, this.Messages);
            // No attempt gets past validation, so the unit database is never created.
            Assert.False(File.Exists(UnitDatabase("110102")));
        }

        [Fact]
        public void ReinitializeAndCancel()
        {
            SavedUnit("110101", "/ws/X.cws");
            this.Open("110100");
            this.Get<ComboBox>("comboBox1").SelectedIndex = 0;

            this.Get<Button>("button3").PerformClick();
            Assert.Equal("取消重新初始化", this.Get<Button>("button3").Text);
            Assert.Equal("", this.Get<TextBox>("textBox1").Text);
            Assert.True(this.Get<Button>("button1").Enabled && this.Get<CheckBox>("checkBox1").Enabled);

            this.Get<Button>("button3").PerformClick();
            Assert.Equal("重新初始化", this.Get<Button>("button3").Text);
            Assert.Equal("/ws/X.cws", this.Get<TextBox>("textBox1").Text);
            Assert.Equal(2, this.Levels().Length);
            Assert.False(this.Get<Button>("button1").Enabled || this.Get<CheckBox>("checkBox1").Enabled);
        }

        [Fact]
        public void MaxYearTableIsNewestDatedOrPlain()
        {
            string db = Path.Combine(this.strTempPath, "a.mdb");
            Sql(db, "CREATE TABLE [县级行政区划代码表](a)", "CREATE TABLE [县级行政区划代码表2019](a)", "CREATE TABLE [县级行政区划代码表2021](a)", "CREATE TABLE [县级行政区划代码表2008](a)", "CREATE TABLE [其他表](a)");
            // The highest year wins over lower years and over the undated name, and tables with
            // other names are ignored.
            Assert.Equal("县级行政区划代码表2021", PublicClass.GetMaxYearTable(db));

            Sql(db, "DROP TABLE [县级行政区划代码表2019]", "DROP TABLE [县级行政区划代码表2021]", "DROP TABLE [县级行政区划代码表2008]");
            // When no dated table remains, the plain undated name is returned.
            Assert.Equal("县级行政区划代码表", PublicClass.GetMaxYearTable(db));
        }
    }
}
