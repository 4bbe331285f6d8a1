/*
 * Lets the user pick an administrative unit, point it at a workspace folder, choose an AHP model
 * file, an SUJ model file and a grade standard, and store those choices in a per-unit Access
 * database beside the executable. LoadCombox1 fills the unit list from a dictionary database. Each
 * selection or button then routes through showFace, which puts the controls into one of four
 * states: nothing chosen, unit not yet initialized, workspace chosen, or unit already initialized.
 * The grade thresholds live in listView1 and are edited in place through numericUpDown1. button2
 * checks them and writes the settings, while button3's Tag switches between viewing the stored
 * settings and redoing them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Data.OleDb;
using Microsoft.VisualBasic;

namespace daldenia
{
    public  partial class frmInitializtion : Form
    {
        /// <summary>
        /// Code of the unit picked in comboBox1. comboBox1_SelectedIndexChanged sets it, and it
        /// names the FarmLandAdd&lt;code&gt;.mdb file that showFace(4) reads and button2_Click
        /// writes.
        /// </summary>
        private string strCurrentCode;

        /// <summary>
        /// Workspace folder accepted by button1_Click. The model folders, Conserve\System.Config
        /// and DataTable\OriginalDB.mdb are all resolved beneath it, so showFace(3), the combo
        /// handlers and button2_Click need it set first.
        /// </summary>
        private string strWorkspacePath;


        public frmInitializtion()
        {
            this.InitializeComponent();
        }


        private void frmInitializtion_Load(object sender, System.EventArgs e)
        {
            // Filling the unit list ends in showFace(1), so the form opens with every input except
            // the unit choice disabled.
            this.LoadCombox1();
        }

        /// <summary>
        /// Rebuilds comboBox1 from the 县以上行政区划代码 table, limited by the current unit code, and marks
        /// each entry as initialized or not. It is called again after a successful initialization
        /// so those marks refresh.
        /// </summary>
        private void LoadCombox1()
        {
            this.UseWaitCursor = true;
            this.Cursor = Cursors.WaitCursor;

            string queryString="";
            string queryCode = null;
            //面临的一个问题就是初始化的时候无法进行查询判断，不存在这张表，解决办法首先copy一份基础数据字典表
            string sourceDBMDB = Path.Combine(Application.StartupPath, "DataDictionary.mdb");
            // The dictionary database is extracted from the embedded resource only when the file
            // is absent, so an existing copy next to the executable is reused as it is.
            if (!System.IO.File.Exists(sourceDBMDB))
            {
                PublicClass.CopyEmbeddedFile("daldenia.Resources.DataDictionary.mdb", sourceDBMDB);
            }

            string sourceDBConnstr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + sourceDBMDB + ";Jet OLEDB:Database Password=YOUR_DB_PASSWORD";

            OleDbConnection sourceDBConn = new OleDbConnection(sourceDBConnstr);//源数据库连接

            string strCode = PublicClass.getUnitCode();

            PublicClass.getUnitName();

            this.comboBox1.Items.Clear();

            // The scope comes from the code's trailing zeros, tested from widest to narrowest. For
            // example, 000000 lists every code, 370000 lists codes starting 37, 370200 lists codes
            // starting 3702, and 370203 lists only itself. A code of any other length builds no
            // query and leaves the list empty.
            if (strCode.Length == 6)
            {
                // 000000 must be tested first because it would also pass the 0000 and 00 tests
                // below.
                if (strCode.Substring(0, 6) == "000000")
                {
                    // RIGHT(...)<>'00' keeps only codes whose last two digits are not 00. The
                    // final branch needs no such filter because it is reached only for such a
                    // code.
                    queryString = "SELECT [行政代码],[行政单位名] FROM [县以上行政区划代码] WHERE RIGHT(行政代码,2)<>'00' ORDER BY [行政代码]";
                }
                else if (strCode.Substring(2, 4) == "0000")
                {
                    queryString = "SELECT [行政代码],[行政单位名] FROM [县以上行政区划代码] WHERE LEFT(行政代码,2)=? AND  RIGHT(行政代码,2)<>'00' ORDER BY [行政代码]";
                    queryCode = strCode.Substring(0, 2);
                }
                else if (strCode.Substring(4, 2) == "00")
                {
                    queryString = "SELECT [行政代码],[行政单位名] FROM [县以上行政区划代码] WHERE LEFT(行政代码,4)=? AND  RIGHT(行政代码,2)<>'00' ORDER BY [行政代码]";
                    queryCode = strCode.Substring(0, 4);
                }
                else
                {
                    queryString = "SELECT [行政代码],[行政单位名] FROM [县以上行政区划代码] WHERE 行政代码=? ORDER BY [行政代码]";
                    queryCode = strCode;
                }

                // The connection is opened only when a query was built, and it is closed again
                // after the rows are read.
                if (sourceDBConn.State == ConnectionState.Closed)
                {
                    sourceDBConn.Open();
                }
          
                OleDbCommand myCommand = new OleDbCommand(queryString, sourceDBConn);
                // The 000000 query has no placeholder, so a parameter is added only when a prefix
                // or code was chosen. OleDb matches ? placeholders by position, so the name @code
                // plays no part in matching.
                if (queryCode != null)
                {
                    myCommand.Parameters.AddWithValue("@code", queryCode);
                }
                OleDbDataReader myReader = myCommand.ExecuteReader();
                while (myReader.Read())
                {
                    string areaCode = Convert.ToString(myReader["行政代码"]);
                    string areaName = Convert.ToString(myReader["行政单位名"]);
                    // The display text is name(code) plus a status suffix chosen by
                    // PublicClass.BooSystemState. The same check later picks between showFace(2)
                    // and showFace(4), and later handlers read the selection back through Value()
                    // and Tag().
                    ComboxItem myItem= new ComboxItem(areaCode, areaName + "(" + areaCode + ")" + (PublicClass.BooSystemState(areaCode) ? "----已经初始化" : "----没有初始化"), areaName);
                    this.comboBox1.Items.Add(myItem);
                }

                if (sourceDBConn.State == ConnectionState.Open)
                {
                    sourceDBConn.Close();
                }
             
            }


            // Resets the other controls to the nothing-chosen state, with button3 hidden.
            this.showFace(1);
            this.UseWaitCursor = false;
            this.Cursor = Cursors.Default;


        }

        private void comboBox1_SelectedIndexChanged(object sender,System.EventArgs e)
        {
            // With no selection, for example after the list is cleared, the form falls back to the
            // empty state.
            if (this.comboBox1.SelectedIndex == -1)
            {
                this.showFace(1);
                return;
            }

            if (this.comboBox1.SelectedIndex > -1)
            {
                //选中当前选中的行政代码

                ComboxItem selectItem = (ComboxItem)comboBox1.SelectedItem;

                this.strCurrentCode = selectItem.Value();

                // A newly picked unit always starts in view mode, so a pending re-initialize from
                // the previous unit is dropped before showFace reads the Tag.
                this.button3.Tag = "again";

                // A unit not yet initialized goes to the workspace step. An initialized one shows
                // its stored settings read-only.
                if (!PublicClass.BooSystemState(this.strCurrentCode))
                {
                    this.showFace(2);
                }
                else
                {
                    this.showFace(4);
                }
            }
        }

        /// <summary>
        /// Checks that the chosen SUJ model and the chosen AHP model name the same indicators,
        /// compared lowercased and trimmed. If either side has a name the other lacks, the SUJ
        /// choice is cancelled with a message. Choosing an SUJ model before an AHP model just
        /// clears it.
        /// </summary>
        private void comboBox3_SelectedIndexChanged(object sender, System.EventArgs e)
        {

            if (this.comboBox2.SelectedIndex == -1)
            {
                // Setting -1 raises this handler again. That call stops here without raising
                // another event, because the index no longer changes.
                this.comboBox3.SelectedIndex = -1;
                return;
            }

            if (this.comboBox3.SelectedIndex == -1)
            {
                return;
            }

            int i;
            int k;
            // Both model files are read from the workspace's Model\AHP and Model\SUJ folders. A
            // missing or malformed file makes XDocument.Load throw.
            string xmlFile = PublicClass.customCombine(this.strWorkspacePath, @"Model\AHP", this.comboBox2.Text);
            XDocument doc = XDocument.Load(xmlFile);

            xmlFile = PublicClass.customCombine(this.strWorkspacePath, @"Model\SUJ", this.comboBox3.Text);
            XDocument doc2= XDocument.Load(xmlFile);

            string SujoutName;

            string AHPinName;

            string strMessageArrayOne = "";

            // First pass: each SUJ 评价指标 name is searched among the AHP 指标权重 names. k reaches the
            // count only when the inner loop found no match. For example, SUJ {ph, om} against AHP
            // {ph} puts 'om'、 into the first message.
            for (i = 0; i < (doc2.Element("ModelSUJ").Elements("评价指标").Count()); i++)
            {
                SujoutName = doc2.Element("ModelSUJ").Elements("评价指标").ElementAt(i).Attribute("name").Value.ToLower().Trim();

                for (k = 0; k < (doc.Element("ModelAHP").Elements("指标权重").Count()); k++)
                {
                    AHPinName = doc.Element("ModelAHP").Elements("指标权重").ElementAt(k).Attribute("name").Value.ToLower().Trim();
                    if (AHPinName == SujoutName)
                    {
                        break;
                    }
                }

                if (k == doc.Element("ModelAHP").Elements("指标权重").Count())
                {
                    //没找到
                    strMessageArrayOne = strMessageArrayOne+"'"+SujoutName + "'、";
                }
            }

            string strMessageArrayTwo = "";

            // Second pass, the reverse: AHP names that are missing from the SUJ model.
            for (k = 0; k < (doc.Element("ModelAHP").Elements("指标权重").Count()); k++)
            {
                AHPinName = doc.Element("ModelAHP").Elements("指标权重").ElementAt(k).Attribute("name").Value.ToLower().Trim();
                for (i = 0; i < (doc2.Element("ModelSUJ").Elements("评价指标").Count()); i++)
                {
                    SujoutName = doc2.Element("ModelSUJ").Elements("评价指标").ElementAt(i).Attribute("name").Value.ToLower().Trim();
                    if (SujoutName == AHPinName)
                    {
                        break;
                    }
                }

                if (i == doc2.Element("ModelSUJ").Elements("评价指标").Count())
                {
                    //没找到
                    strMessageArrayTwo = strMessageArrayTwo +"'"+ AHPinName + "'、";
                }
            }


            // The last character, the trailing 、 separator, is cut before the list is shown. This
            // first message takes precedence, and the second check is skipped after it.
            if (strMessageArrayOne.Length > 0)
            {
                strMessageArrayOne = strMessageArrayOne.Substring(0, strMessageArrayOne.Length - 1);
                MessageBox.Show("该隶属函数模型中的下列指标在层次分析中没有找到: \n" + strMessageArrayOne + "\n该隶属函数模型不能与当前层次分析模型配套使用！", "提示",
                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // Clearing the selection re-raises this handler, which returns at the -1 check, so
                // the user must pick another file.
                this.comboBox3.SelectedIndex = -1;
                return;
                
            }

            if (strMessageArrayTwo.Length > 0)
            {
                strMessageArrayTwo = strMessageArrayTwo.Substring(0, strMessageArrayTwo.Length - 1);
                MessageBox.Show("该隶属函数模型中不存在下列指标: \n" + strMessageArrayTwo + "\n该隶属函数模型不能与当前层次分析模型配套使用！", "提示",
                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.comboBox3.SelectedIndex = -1;
                return;
                
            }



        }

        /// <summary>
        /// Fills listView1 with the grade rows for the standard chosen in comboBox4. The nine
        /// &lt;自定义:等级数量N&gt; entries generate N evenly spaced rows through customlistView, and any
        /// other name is looked up as a record in the workspace's Conserve\System.Config.
        /// </summary>
        private void comboBox4_SelectedIndexChanged(object sender, System.EventArgs e)
        {

            this.UseWaitCursor = true;
            this.Cursor = Cursors.WaitCursor;


            //划分标准

            this.listView1.Items.Clear();

            // Each custom entry maps to its own count from 2 to 10, matching the nine items that
            // showFace(3) adds.
            if (this.comboBox4.Text == "<自定义:等级数量2>")
            {
                this.customlistView(2);
            }
            else if (this.comboBox4.Text == "<自定义:等级数量3>")
            {
                this.customlistView(3);
            }
            else if (this.comboBox4.Text == "<自定义:等级数量4>")
            {
                this.customlistView(4);
            }
            else if (this.comboBox4.Text == "<自定义:等级数量5>")
            {
                this.customlistView(5);
            }
            else if (this.comboBox4.Text == "<自定义:等级数量6>")
            {
                this.customlistView(6);
            }
            else if (this.comboBox4.Text == "<自定义:等级数量7>")
            {
                this.customlistView(7);
            }
            else if (this.comboBox4.Text == "<自定义:等级数量8>")
            {
                this.customlistView(8);
            }
            else if (this.comboBox4.Text == "<自定义:等级数量9>")
            {
                this.customlistView(9);
            }
            else if (this.comboBox4.Text == "<自定义:等级数量10>")
            {
                this.customlistView(10);
            }
            else
            {
                //从配置文件中加载
                string xmlFile = System.IO.Path.Combine(this.strWorkspacePath, @"Conserve\System.Config");
                //文件不存在就不执行了
                if (System.IO.File.Exists(xmlFile))
                {
                    // If the config file is missing, the list stays empty. Otherwise the record
                    // whose name attribute equals the combo text supplies one row per group
                    // element in file order, with name as the grade and minval as its threshold.
                    XDocument doc = XDocument.Load(xmlFile);

                    if (doc.Element("configuration").Element("productivity").Element("recordation").Descendants("record").Where(Xe => (string)Xe.Attribute("name") == this.comboBox4.Text).FirstOrDefault() != null)
                    {
                        //已经存在
                        //找到当前节点
                        XElement aNode = doc.Element("configuration").Element("productivity").Element("recordation").Descendants("record").Where(Xe => (string)Xe.Attribute("name") == this.comboBox4.Text).FirstOrDefault();

                        // minval is copied as raw text, not reformatted to four places like
                        // generated rows, so button2_Click later parses it with Conversion.Val.
                        for (int i = 0; i < aNode.Elements("group").Count(); i++)
                        {
                            ListViewItem listViewItem = new ListViewItem();
                            listViewItem.Text = aNode.Elements("group").ElementAt(i).Attribute("name").Value;
                            listViewItem.SubItems.Add(aNode.Elements("group").ElementAt(i).Attribute("minval").Value);
                            this.listView1.Items.Add(listViewItem);

                        }



                    }
                }

            }

            this.UseWaitCursor = false;
            this.Cursor = Cursors.Default;

        }

        /// <summary>
        /// Builds intRowNum rows named 1 to N with thresholds (N-i-1)/N to four places, so the
        /// values fall strictly and the last is always 0. For N=4 the scores are 0.7500, 0.5000,
        /// 0.2500 and 0.0000, which pass every check in button2_Click.
        /// </summary>
        private void customlistView(int intRowNum)
        {
            
            for (int i = 0; i < intRowNum; i++)
            {
                ListViewItem listViewItem = new ListViewItem();
                listViewItem.Text = Convert.ToString(i+1);
                // The 1f makes the division floating point. With integer division every threshold
                // would come out 0.
                listViewItem.SubItems.Add(string.Format("{0:F4}", (intRowNum - i - 1f) / intRowNum));
                this.listView1.Items.Add(listViewItem);
            }
        }

        //這個程序很重要
        private void showFace(int intType)
        {

            // Puts the form into one of four states: 1 nothing chosen, 2 unit chosen but not
            // initialized, 3 workspace chosen, 4 unit already initialized. In every state
            // button3's Tag decides its role. With 'again' it is shown only in state 4 as the
            // re-initialize button. With 'cancel' it is shown in states 2 to 4 as the cancel
            // button, and checkBox1 is enabled.
            switch (intType)
            {
                // State 1: the choices are cleared and every input except the unit list is
                // disabled. button3 stays hidden whatever its Tag.
                case 1:
                    {
                        //初始
                        this.textBox1.Text = "";

                        // DropDownList is restored because state 4 switches these combos to
                        // DropDown to show stored names.
                        this.comboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
                        this.comboBox3.DropDownStyle = ComboBoxStyle.DropDownList;
                        this.comboBox4.DropDownStyle = ComboBoxStyle.DropDownList;



                        // Selections and grade rows are cleared so no choice from an earlier unit
                        // or workspace carries over.
                        this.comboBox2.SelectedIndex = -1;
                        this.comboBox3.SelectedIndex = -1;
                        this.comboBox4.SelectedIndex = -1;
                        this.listView1.Items.Clear();


                        this.numericUpDown1.Visible = false;
                        this.checkBox1.Checked = false;
                        this.button1.Enabled = false;
                        this.comboBox2.Enabled = false;
                        this.comboBox3.Enabled = false;
                        this.comboBox4.Enabled = false;
                        this.listView1.Enabled = false;
                        this.checkBox1.Enabled = false;
                        this.button2.Enabled = false;


                        if (Convert.ToString(this.button3.Tag) == "again")
                        {
                            this.button3.Text = "重新初始化";
                            this.button3.Visible = false;
                            this.button3.Enabled = false;
                        }
                        else if (Convert.ToString(this.button3.Tag) == "cancel")
                        {
                            this.button3.Text = "取消重新初始化";
                            this.button3.Visible = false;
                            this.button3.Enabled = false;
                        }
                    }
                    break;
                // State 2: only the workspace browse button is enabled, so a workspace must be
                // chosen before the model choices open.
                case 2:
                    {
                        //选择了行政单位尚未初始化过
                        this.textBox1.Text = "";

                        this.comboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
                        this.comboBox3.DropDownStyle = ComboBoxStyle.DropDownList;
                        this.comboBox4.DropDownStyle = ComboBoxStyle.DropDownList;



                        this.comboBox2.SelectedIndex = -1;
                        this.comboBox3.SelectedIndex = -1;
                        this.comboBox4.SelectedIndex = -1;
                        this.listView1.Items.Clear();


                        this.numericUpDown1.Visible = false;
                        this.checkBox1.Checked = false;
                        this.button1.Enabled = true;
                        this.comboBox2.Enabled = false;
                        this.comboBox3.Enabled = false;
                        this.comboBox4.Enabled = false;
                        this.listView1.Enabled = false;
                        this.checkBox1.Enabled = false;
                        this.button2.Enabled = false;

                        // In re-initialize mode (Tag 'cancel') the cancel button stays available
                        // and the clear-results option is offered.
                        if (Convert.ToString(this.button3.Tag) == "again")
                        {
                            this.button3.Text = "重新初始化";
                            this.button3.Visible = false;
                            this.button3.Enabled = false;
                            this.checkBox1.Enabled = false;
                        }
                        else if (Convert.ToString(this.button3.Tag) == "cancel")
                        {
                            this.button3.Text = "取消重新初始化";
                            this.button3.Visible = true;
                            this.button3.Enabled = true;
                            this.checkBox1.Enabled = true;
                        }


                    }
                    break;
                // State 3: refills the AHP and SUJ lists with the *.ahp and *.suj file names from
                // the workspace Model folders. The standard list gets the nine custom counts
                // followed by every record name in Conserve\System.Config, and the inputs and the
                // initialize button are enabled.
                case 3:
                    {

                        //选择了工作空间
                        this.textBox1.Text = this.strWorkspacePath;

                        this.comboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
                        this.comboBox3.DropDownStyle = ComboBoxStyle.DropDownList;
                        this.comboBox4.DropDownStyle = ComboBoxStyle.DropDownList;

                        this.comboBox2.Items.Clear();

                        // Only file names are kept. The handlers rebuild the full paths from the
                        // workspace and the model folder when loading.
                        IEnumerable<string> ahplist = PublicClass.customGetFiles(Path.Combine(this.strWorkspacePath, @"Model\AHP"), "*.ahp", SearchOption.TopDirectoryOnly);
                        foreach (string fileName in ahplist)
                        {
                            this.comboBox2.Items.Add(Path.GetFileName(fileName));
                        }

                        this.comboBox3.Items.Clear();
                        IEnumerable<string> sujlist = PublicClass.customGetFiles(Path.Combine(this.strWorkspacePath, @"Model\SUJ"), "*.suj", SearchOption.TopDirectoryOnly);

                        foreach (string fileName in sujlist)
                        {
                            this.comboBox3.Items.Add(Path.GetFileName(fileName));
                        }


                        this.comboBox4.Items.Clear();

                        string xmlFile = Path.Combine(this.strWorkspacePath, @"Conserve\System.Config");


                        this.comboBox4.Items.Add("<自定义:等级数量2>");
                        this.comboBox4.Items.Add("<自定义:等级数量3>");
                        this.comboBox4.Items.Add("<自定义:等级数量4>");
                        this.comboBox4.Items.Add("<自定义:等级数量5>");
                        this.comboBox4.Items.Add("<自定义:等级数量6>");
                        this.comboBox4.Items.Add("<自定义:等级数量7>");
                        this.comboBox4.Items.Add("<自定义:等级数量8>");
                        this.comboBox4.Items.Add("<自定义:等级数量9>");
                        this.comboBox4.Items.Add("<自定义:等级数量10>");


                        // If the config file is missing, or lacks
                        // configuration/productivity/recordation, the list keeps only the custom
                        // entries.
                        if (System.IO.File.Exists(xmlFile))
                        {
                            XDocument doc = XDocument.Load(xmlFile);

                            if (doc.Element("configuration") != null && doc.Element("configuration").Element("productivity") != null && doc.Element("configuration").Element("productivity").Element("recordation") != null)
                            {
                                XElement aNode = doc.Element("configuration").Element("productivity").Element("recordation");
                                if (aNode != null)
                                {
                                    for (int i = 0; i < (aNode.Elements("record").Count()); i++)
                                    {
                                        this.comboBox4.Items.Add(aNode.Elements("record").ElementAt(i).Attribute("name").Value);
                                    }
                                }

                            }

                        }

                        this.listView1.Items.Clear();

                        this.numericUpDown1.Visible = false;
                        this.checkBox1.Checked = false;
                        this.button1.Enabled = true;
                        this.comboBox2.Enabled = true;
                        this.comboBox3.Enabled = true;
                        this.comboBox4.Enabled = true;
                        this.listView1.Enabled = true;
                        // checkBox1 is disabled here and enabled only in the 'cancel' branch
                        // below.
                        this.checkBox1.Enabled = false;
                        this.button2.Enabled = true;

                        if (Convert.ToString(this.button3.Tag) == "again")
                        {
                            this.button3.Text = "重新初始化";
                            this.button3.Visible = false;
                            this.button3.Enabled = false;
                            this.checkBox1.Enabled = false;
                        }
                        else if (Convert.ToString(this.button3.Tag) == "cancel")
                        {
                            this.button3.Text = "取消重新初始化";
                            this.button3.Visible = true;
                            this.button3.Enabled = true;
                            this.checkBox1.Enabled = true;
                        }

                    }
                    break;
                // State 4: reads the stored settings back from FarmLandAdd<code>.mdb and shows
                // them with every input disabled.
                case 4:
                    {
                        // DropDown lets Text be set to the stored names even when they are not in
                        // the Items lists.
                        this.comboBox2.DropDownStyle = ComboBoxStyle.DropDown;
                        this.comboBox3.DropDownStyle = ComboBoxStyle.DropDown;
                        this.comboBox4.DropDownStyle = ComboBoxStyle.DropDown;

                        //获取初始化数据
                        string strMdbFile = Path.Combine(Application.StartupPath, "FarmLandAdd" + this.strCurrentCode + ".mdb");
                        //表示连接
                        string connstr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + strMdbFile + ";Jet OLEDB:Database Password=YOUR_DB_PASSWORD";
                        OleDbConnection conn = new OleDbConnection(connstr);
                        if (conn.State == ConnectionState.Closed)
                        {
                            conn.Open();
                        }
                        string sql = "SELECT * FROM [初始化基础信息表]";

                        OleDbCommand cmd = new OleDbCommand(sql, conn);
                        OleDbDataReader myReader = cmd.ExecuteReader();
                        // Only the first row of 初始化基础信息表 is read. button2_Click empties that table
                        // before inserting, so it holds one row.
                        if (myReader.Read())
                        {
                            this.textBox1.Text = Convert.ToString(myReader["空间路径"]);//工作空间路径

                            this.comboBox2.Text = Convert.ToString(myReader["AHP名称"]);//层次分析模型名称

                            this.comboBox3.Text = Convert.ToString(myReader["SUJ名称"]);
                            this.comboBox4.Text = Convert.ToString(myReader["划分标准"]);//划分标准
                        }

                        sql = "SELECT * FROM [初始化划分标准表]";
                        cmd = new OleDbCommand(sql, conn);
                        myReader = cmd.ExecuteReader();

                        // Grades are listed in table order, with the score formatted to four
                        // places like generated rows.
                        this.listView1.Items.Clear();
                        //添加等级信息
                        while (myReader.Read())
                        {
                            ListViewItem listViewItem = new ListViewItem();
                            listViewItem.Text = Convert.ToString(myReader["等级名称"]);
                            listViewItem.SubItems.Add(string.Format("{0:F4}", myReader["最低得分"]));
                            this.listView1.Items.Add(listViewItem);

                        }

                        if (conn.State == ConnectionState.Open)
                        {
                            conn.Close();
                        }


                        // Every input stays read-only until button3 switches to re-initialize
                        // mode.
                        this.button1.Enabled = false;
                        this.comboBox2.Enabled = false;
                        this.comboBox3.Enabled = false;
                        this.comboBox4.Enabled = false;
                        this.listView1.Enabled = false;
                        this.checkBox1.Enabled = false;
                        this.button2.Enabled = false;

                        if (Convert.ToString(this.button3.Tag) == "again")
                        {
                            this.button3.Text = "重新初始化";
                            this.button3.Visible = true;
                            this.button3.Enabled = true;
                            this.checkBox1.Enabled = false;
                        }
                        else if (Convert.ToString(this.button3.Tag) == "cancel")
                        {
                            this.button3.Text = "取消重新初始化";
                            this.button3.Visible = true;
                            this.button3.Enabled = true;
                            this.checkBox1.Enabled = true;
                        }
                    }
                    break;
            }

        }


        /// <summary>
        /// Lets the user choose a workspace folder. Only a folder whose name ends in .cws and that
        /// contains DataTable\OriginalDB.mdb is accepted. Acceptance sets strWorkspacePath and
        /// moves the form to state 3.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            this.UseWaitCursor = true;
            this.Cursor = Cursors.WaitCursor;

            //重新设置工作空间
            if (this.folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                
                string strTemp = this.folderBrowserDialog1.SelectedPath;


                if (Path.GetExtension(strTemp) == ".cws" && File.Exists(strTemp + @"\DataTable\OriginalDB.mdb"))
                {
                    // A missing WorkSpace.wsx only produces a warning, and the folder is still
                    // accepted.
                    if (!System.IO.File.Exists(strTemp+@"\WorkSpace.wsx"))
                    {
                       MessageBox.Show("当前选择的工作空间不是最新版本的工作空间,可以继续使用但无法获取等级划分标准信息。\r\n当前版本工作空间在'县域系统'4.1版本下可以直接升级到最新版本。", "",
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }


                    this.strWorkspacePath = strTemp;
                    this.showFace(3);
                }
                else
                {
                    // A rejected folder resets the form to state 2 before the warning, which
                    // clears the workspace box and the model choices.
                    this.showFace(2);
                    MessageBox.Show("工作空间无效请重新选择。", "",
                  MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }


            this.UseWaitCursor = false;
            this.Cursor = Cursors.Default;

        }

        /// <summary>
        /// Checks the inputs, then overwrites the unit's stored settings in
        /// FarmLandAdd&lt;code&gt;.mdb and refreshes the unit list. Each failed check shows a
        /// message and returns before anything is written.
        /// </summary>
        private void button2_Click(object sender, System.EventArgs e)
        {

            //检查各项参数必须有

            if (this.textBox1.Text.Length == 0)
            {
                MessageBox.Show("没有选择工作空间,请选择！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            if (this.comboBox2.Text.Trim().Length == 0)
            {


                MessageBox.Show("没有选择层次分析模型,请选择！", "提示", 
                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }


            if (this.comboBox3.Text.Trim().Length == 0)
            {
                
                MessageBox.Show("没有选择隶属函数模型,请选择！", "提示",
                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            if (this.comboBox4.Text.Trim().Length == 0)
            {

                MessageBox.Show("没有选择等级划分标准,请选择！", "提示",
                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }



            // A standard needs at least two grades.
            if (this.listView1.Items.Count < 2)
            {

                MessageBox.Show("等级划分标准不符合规范,请重新设置！", "提示",
                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }


            // Each row must be named by its position, 1 to N, read with Conversion.Val, which
            // takes the leading number of the text. Thresholds must fall strictly from row to row,
            // and the last must be 0. For example, 0.75, 0.5, 0.25, 0 passes, while 0.5, 0.5, 0
            // fails on the first pair.
            for(int i=0;i<this.listView1.Items.Count;i++){

                if (Conversion.Val(this.listView1.Items[i].Text) != i + 1)
                {
                    MessageBox.Show("等级划分标准等级名称'" + this.listView1.Items[i].Text + "'不符合规范,请重新设置！", "提示",
              MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                if (i == this.listView1.Items.Count - 1)
                {
                    if (Conversion.Val(this.listView1.Items[i].SubItems[1].Text) != 0)
                    {
                        MessageBox.Show("等级划分标准等级名称'" + this.listView1.Items[i].Text + "'的分数线应该为'0'不符合规范,请重新设置！", "提示",
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                }
                else
                {
                    if (Conversion.Val(this.listView1.Items[i].SubItems[1].Text) <= Conversion.Val(this.listView1.Items[i + 1].SubItems[1].Text))
                    {
                        MessageBox.Show("等级划分标准分数线应该降序排序,请重新设置！", "提示",
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }


                }
            
            }


            // Clearing earlier results needs a second confirmation, and Cancel stops before any
            // change.
            if (this.checkBox1.Checked)
            {
                if (MessageBox.Show("系统将清空已经评定数据,是否确定?", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
                {
                    return;
                }
            }


            //准备初始化



            this.UseWaitCursor = true;
            this.Cursor = Cursors.WaitCursor;


            //插入数据

            string strMdbFile = Path.Combine(Application.StartupPath, "FarmLandAdd" + this.strCurrentCode + ".mdb");
            // On first initialization the per-unit database is created from the embedded template.
            // An existing file is kept with all its other tables.
            if (!System.IO.File.Exists(strMdbFile))
            {
                PublicClass.CopyEmbeddedFile("daldenia.Resources.FarmLandAdd.mdb", strMdbFile);
            }

            //表示连接
            string connstr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + strMdbFile + ";Jet OLEDB:Database Password=YOUR_DB_PASSWORD";

            OleDbConnection conn = new OleDbConnection(connstr);

            if (conn.State == ConnectionState.Closed)
            {
                conn.Open();
            }

            string sql;
            OleDbCommand cmd;

            // The settings table is emptied before the insert, so it holds only the latest
            // initialization.
            sql = "DELETE FROM [初始化基础信息表]";
            cmd = new OleDbCommand(sql, conn);
            cmd.ExecuteNonQuery();

            // Needs a unit selected in comboBox1. Its Value() and Tag() supply the stored code and
            // name.
            ComboxItem selectItem = (ComboxItem)comboBox1.SelectedItem;
            // The full text of both model files is stored together with their names.
            XDocument doc = XDocument.Load(PublicClass.customCombine(this.strWorkspacePath,@"Model\AHP",this.comboBox2.Text));
            XDocument doc1 = XDocument.Load(PublicClass.customCombine(this.strWorkspacePath, @"Model\SUJ", this.comboBox3.Text));
            


            // OleDb binds these parameters by position, so the Add calls must follow the column
            // order of the VALUES list.
            sql = "INSERT INTO [初始化基础信息表]([空间路径],[行政代码],[行政名称],[AHP名称],[AHP内容],[SUJ名称],[SUJ内容],[划分标准],[初始化时间]) VALUES (@WorkSpacePath,@RegionCode,@RegionName,@AHPName,@AHPContent,@SUJName,@SUJContent,@Score,@Time)";

            cmd = new OleDbCommand(sql, conn);
            cmd.Parameters.Add("@WorkSpacePath", OleDbType.VarChar).Value = this.textBox1.Text;
            cmd.Parameters.Add("@RegionCode", OleDbType.VarChar).Value = selectItem.Value();
            cmd.Parameters.Add("@RegionName", OleDbType.VarChar).Value = selectItem.Tag();
            cmd.Parameters.Add("@AHPName", OleDbType.VarChar).Value = this.comboBox2.Text;
            cmd.Parameters.Add("@AHPContent", OleDbType.VarChar).Value = doc.ToString();
            cmd.Parameters.Add("@SUJName", OleDbType.VarChar).Value = this.comboBox3.Text;
            cmd.Parameters.Add("@SUJContent", OleDbType.VarChar).Value = doc1.ToString();
            cmd.Parameters.Add("@Score", OleDbType.VarChar).Value = this.comboBox4.Text;
            cmd.Parameters.Add("@Time", OleDbType.Date).Value = DateTime.Now;
            cmd.ExecuteNonQuery();

            // The grade rows are replaced wholesale by the rows now in listView1, in display
            // order.
            sql = "DELETE FROM [初始化划分标准表]";
            cmd = new OleDbCommand(sql, conn);
            cmd.ExecuteNonQuery();

            for (int i = 0; i < this.listView1.Items.Count; i++)
            {

                ListViewItem node = this.listView1.Items[i];
                sql = "INSERT INTO [初始化划分标准表]([等级名称],[最低得分]) VALUES (@levelname,@score)";
                cmd = new OleDbCommand(sql, conn);
                cmd.Parameters.Add("@levelname", OleDbType.VarChar).Value = node.Text;
                // The score goes in as cell text under a Double parameter type, and the conversion
                // happens when the command runs.
                cmd.Parameters.Add("@score", OleDbType.Double).Value = node.SubItems[1].Text;

                cmd.ExecuteNonQuery();

            }


            // The county code table is rebuilt from the workspace data: it is emptied first, then
            // refilled below.
            sql = "DELETE FROM [县级行政区划代码表]";
            cmd = new OleDbCommand(sql, conn);
            cmd.ExecuteNonQuery();
            cmd.ExecuteNonQuery();

            // This file's existence was checked when button1_Click accepted the workspace.
            string originalDB = Path.Combine(this.strWorkspacePath, @"DataTable\OriginalDB.mdb");
            string tableName = PublicClass.GetMaxYearTable(originalDB);
            // PublicClass.GetMaxYearTable picks the source table. An empty name skips the copy,
            // and the code table stays empty.
            if (tableName.Length > 0)
            {
                // Jet's IN clause reads the source table directly from the workspace's
                // OriginalDB.mdb file inside this connection.
                sql = "INSERT INTO [县级行政区划代码表]([县内行政码],[行政单位名]) SELECT [县内行政码],[行政单位名]  FROM [" + tableName + "] IN \"" + originalDB + "\"";
                cmd = new OleDbCommand(sql, conn);
                cmd.ExecuteNonQuery();
            }



            // The temporary evaluation table is dropped whenever it exists, whether or not results
            // are cleared.
            if (PublicClass.ExistDataTable("耕地等级评定临时信息表", conn))
            {
                sql = "DROP TABLE [耕地等级评定临时信息表]";
                cmd = new OleDbCommand(sql, conn);
                cmd.ExecuteNonQuery();
            }

            // The result and indicator tables are emptied only when checkBox1 is set.
            if (this.checkBox1.Checked)
            {
                sql = "DELETE FROM [耕地等级评定结果数据表]";
                cmd = new OleDbCommand(sql, conn);
                cmd.ExecuteNonQuery();

                sql = "DELETE FROM  [耕地等级评定指标信息表]";
                cmd = new OleDbCommand(sql, conn);
                cmd.ExecuteNonQuery();


            }

            if (conn.State == ConnectionState.Open)
            {
                conn.Close();
            }

            // Re-listing the units refreshes their status suffixes and returns the form to state
            // 1.
            this.LoadCombox1();
            MessageBox.Show("系统初始化完成!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            this.UseWaitCursor = false;
            this.Cursor = Cursors.Default;



        }

        /// <summary>
        /// Switches between viewing and redoing the current unit's settings. 'again' becomes
        /// 'cancel' and opens state 2 for a fresh workspace. 'cancel' becomes 'again' and reloads
        /// the stored settings in state 4.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            if (Convert.ToString(this.button3.Tag) == "again")
            {
                this.button3.Tag = "cancel";
                this.showFace(2);
            }
            else if (Convert.ToString(this.button3.Tag) == "cancel")
            {
                this.button3.Tag = "again";
                this.showFace(4);
            }
        }

        private void listView1_MouseCaptureChanged(object sender, EventArgs e)
        {
            //改变后隐藏
            this.numericUpDown1.Visible = false;
            // Any change of mouse capture on the list hides the score editor and sends it behind
            // the rows.
            this.numericUpDown1.SendToBack();
        }

        /// <summary>
        /// Opens an in-place editor over a grade's score cell. Only a left click on the score
        /// column of an existing row does so.
        /// </summary>
        private void listView1_MouseClick(object sender, MouseEventArgs e)
        {


            if (e.Button != MouseButtons.Left)
            {

                return;
            }

            ListViewHitTestInfo lvi = listView1.HitTest(e.Location);
            if (lvi == null || lvi.Item == null)
            {
                return;
            }
            ListViewItem lvItem = lvi.Item;
            // Clicks on the grade name column return; only SubItems[1], the score, is editable.
            ListViewItem.ListViewSubItem subItem = lvi.SubItem;

            //点击分数行
            if (!lvItem.SubItems[1].Equals(subItem))
            {
                return;
            }


            //赋值
            this.numericUpDown1.Value = Convert.ToDecimal(lvItem.SubItems[1].Text);
            //设置位置
            this.numericUpDown1.Bounds = subItem.Bounds;
            // The editor first takes the score cell's bounds and is then widened to the full
            // column width.
            this.numericUpDown1.Width = this.listView1.Columns[1].Width;

            // Parenting the editor to the list puts it in the same coordinates as the sub-item
            // bounds, so it sits over the cell.
            this.numericUpDown1.Parent = this.listView1;

            this.numericUpDown1.BringToFront();

            this.numericUpDown1.Visible = true;
            // Focus lets typing and the arrow keys act on the editor at once.
            this.numericUpDown1.Focus();
        }

        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            // Writes each change back to the score cell of the first selected row, formatted to
            // four places. This relies on the clicked row being that selection, which the
            // single-select, full-row list provides.
            ListViewItem lvItem = this.listView1.SelectedItems[0];
            lvItem.SubItems[1].Text = string.Format("{0:F4}", this.numericUpDown1.Value);
        }

      
    }
}
