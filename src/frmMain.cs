/*
 * Main form: the menu item click opens frmInitializtion as a modal dialog owned by this form,
 * blocking it until the dialog closes.
 */
using System;
using System.Windows.Forms;

namespace daldenia
{
    public partial class frmMain : Form
    {
        public frmMain()
        {
            this.InitializeComponent();
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            frmInitializtion frm = new frmInitializtion();
            frm.ShowDialog(this);
        }
    }
}
