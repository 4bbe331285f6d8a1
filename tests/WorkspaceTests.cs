/*
 * Workspace tests: browsing for a workspace folder, checking that the AHP and SUJ models match,
 * filling levels from a standard, and editing a score in place. Each test opens the dialog for
 * 110100 with the second, uninitialized unit selected, so browsing is enabled.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace daldenia.Tests
{
    /// <summary>
    /// 选择工作空间、检查模型配套、选择划分标准、修改分数线
    /// </summary>
    public class WorkspaceTests : FormTest
    {
        public WorkspaceTests()
        {
            this.Open("110100");
            this.Get<ComboBox>("comboBox1").SelectedIndex = 1;
        }

        private string Workspace(string strName)
        {
            // One indicator per model and a single three-level config standard named 省标准.
            return this.Workspace(strName, new[] { "pH" }, new[] { "pH" }, new Dictionary<string, string[]> { { "省标准", new[] { "一等:0.85", "二等:0.6", "三等:0" } } });
        }

        [Fact]
        public void BrowseListsModelsAndStandards()
        {
            string strWorkspace = this.Workspace("X.cws");
            this.Browse(strWorkspace);
            Assert.Empty(this.Messages);
            Assert.Equal(strWorkspace, this.Get<TextBox>("textBox1").Text);
            Assert.Equal(new[] { "模型.ahp" }, this.Items("comboBox2"));
            Assert.Equal(new[] { "模型.suj" }, this.Items("comboBox3"));
            // Nine custom entries for 2 to 10 levels come first, then one entry per config record.
            Assert.Equal(Enumerable.Range(2, 9).Select(n => "<自定义:等级数量" + n + ">").Concat(new[] { "省标准" }), this.Items("comboBox4"));

            //没有 WorkSpace.wsx：提示，仍可使用
            strWorkspace = this.Workspace("Old.cws", new[] { "pH" }, new[] { "pH" }, null, false);
            this.Browse(strWorkspace);
            // The missing WorkSpace.wsx only triggers a warning; the path is kept and the model
            // boxes stay enabled.
            Assert.StartsWith("当前选择的工作空间不是最新版本的工作空间", this.Messages.Single());
            Assert.Equal(strWorkspace, this.Get<TextBox>("textBox1").Text);
            Assert.True(this.Get<ComboBox>("comboBox2").Enabled);

            //不是 .cws，或者没有 DataTable\OriginalDB.mdb
            this.Browse(this.strTempPath);
            Directory.CreateDirectory(Path.Combine(this.strTempPath, "Empty.cws"));
            this.Browse(Path.Combine(this.strTempPath, "Empty.cws"));
            // A folder without the .cws suffix and a .cws folder without DataTable/OriginalDB.mdb
            // are both refused. Skip(1) passes over the earlier warning, and a refusal clears the
            // path and disables the models.
            Assert.Equal(new[] { "工作空间无效请重新选择。", "工作空间无效请重新选择。" }, this.Messages.Skip(1));
            Assert.Equal("", this.Get<TextBox>("textBox1").Text);
            Assert.False(this.Get<ComboBox>("comboBox2").Enabled);
        }

        [Fact]
        public void MismatchedSujModelIsRefused()
        {
            // Case C pairs pH with PH and is accepted with no message, so indicator names match
            // without regard to case.
            string[][] models = { new[] { "pH" }, new[] { "pH", "有机质" }, new[] { "PH", "有机质" } };
            this.Browse(this.Workspace("A.cws", models[0], models[1]));
            this.Get<ComboBox>("comboBox2").SelectedIndex = 0;
            this.Answer(() => this.Get<ComboBox>("comboBox3").SelectedIndex = 0);
            // A SUJ indicator that is missing from the AHP model resets the selection to -1. Case
            // B refuses the reverse gap with the second message.
            Assert.Equal(-1, this.Get<ComboBox>("comboBox3").SelectedIndex);

            this.Browse(this.Workspace("B.cws", models[1], models[0]));
            this.Get<ComboBox>("comboBox2").SelectedIndex = 0;
            this.Answer(() => this.Get<ComboBox>("comboBox3").SelectedIndex = 0);
            Assert.Equal(-1, this.Get<ComboBox>("comboBox3").SelectedIndex);

            this.Browse(this.Workspace("C.cws", models[1], models[2]));
            this.Get<ComboBox>("comboBox2").SelectedIndex = 0;
            this.Answer(() => this.Get<ComboBox>("comboBox3").SelectedIndex = 0);
            Assert.Equal(0, this.Get<ComboBox>("comboBox3").SelectedIndex);

            Assert.Equal(new[]
            {
                "该隶属函数模型中的下列指标在层次分析中没有找到: \n'有机质'\n该隶属函数模型不能与当前层次分析模型配套使用！",
                "该隶属函数模型中不存在下列指标: \n'有机质'\n该隶属函数模型不能与当前层次分析模型配套使用！"
            }, this.Messages);
        }

        [Fact]
        public void StandardFillsLevels()
        {
            this.Browse(this.Workspace("X.cws"));
            this.Get<ComboBox>("comboBox4").SelectedIndex = 2;
            Assert.Equal(new[] { new[] { "1", "0.7500" }, new[] { "2", "0.5000" }, new[] { "3", "0.2500" }, new[] { "4", "0.0000" } }, this.Levels());

            // A config standard shows its scores as written ("0.85", "0") rather than with four
            // decimals.
            this.Get<ComboBox>("comboBox4").SelectedIndex = 9;
            Assert.Equal(new[] { new[] { "一等", "0.85" }, new[] { "二等", "0.6" }, new[] { "三等", "0" } }, this.Levels());
        }

        [Fact]
        public void ClickOnScoreOpensNumberBox()
        {
            this.Browse(this.Workspace("X.cws"));
            this.Get<ComboBox>("comboBox4").SelectedIndex = 2;
            ListView listView = this.Get<ListView>("listView1");
            ListViewItem item = listView.Items[1];
            item.Selected = true;
            // OnMouseClick is protected, so reflection calls it with chosen coordinates to stand
            // in for a real click.
            MethodInfo click = typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance);
            NumericUpDown number = this.Get<NumericUpDown>("numericUpDown1");

            //点击等级名称列：不打开
            click.Invoke(listView, new object[] { new MouseEventArgs(MouseButtons.Left, 1, item.Bounds.X + 2, item.Bounds.Y + 2, 0) });
            // A click inside the name column does not show the editor.
            Assert.False(number.Visible);

            ListViewItem.ListViewSubItem score = item.SubItems[1];
            click.Invoke(listView, new object[] { new MouseEventArgs(MouseButtons.Left, 1, score.Bounds.X + 2, score.Bounds.Y + 2, 0) });
            Assert.True(number.Visible);
            Assert.Same(listView, number.Parent);
            // A click on the score cell puts the number box inside the list, over that cell,
            // holding the cell's value.
            Assert.Equal(score.Bounds.Location, number.Location);
            Assert.Equal(0.5m, number.Value);

            number.Value = 0.45m;
            // Changing the box writes the score back with four decimals.
            Assert.Equal("0.4500", this.Levels()[1][1]);
        }
    }
}
