/*
 * Checks that the main window's "系统初始化" menu item opens a modal form with that title; the form is
 * answered with Cancel and is the only modal recorded.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace daldenia.Tests
{
    public class StartTests : FormTest
    {
        [Fact]
        public void MainWindowMenuOpensInitializationDialog()
        {
            using (frmMain main = new frmMain())
            {
                main.Show();
                ToolStripMenuItem item = main.MainMenuStrip.Items.Cast<ToolStripMenuItem>().Single(i => i.Text == "系统初始化");
                this.Answer(() => item.PerformClick(), DialogResult.Cancel);
                Assert.Equal(new[] { "系统初始化" }, this.Messages);
            }
        }
    }
}
