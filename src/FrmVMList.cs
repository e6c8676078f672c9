/*
 * Shows the points held by a shared point-library object in a read-only grid, refreshes the rows
 * on screen every three seconds, and offers menu commands that load and save point, model and ESD
 * files or open query and training-file dialogs. The owner must set m_pointlib, and usually
 * m_projectpath, before the form loads, because Load fills the grid from the library straight
 * away. Each row comes from a '|'-separated record fetched by a 1-based index; that index is kept
 * in the ID column, and the timer uses it later to fetch the record again. The hardware commands
 * call back into delegates supplied by the owner.
 */
using System;
using System.Windows.Forms;
using ATLIB32Lib;

namespace IxreVio
{
    public partial class FrmVMList : FrmParent
    {
        /// <summary>
        /// Holds timer1; the Dispose override in the designer half releases it when the form is
        /// disposed.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Callbacks supplied by the owner; the hardware menu handlers call them only when they are
        /// non-null, so leaving them unset makes those menu items do nothing.
        /// </summary>
        public CheckConfigureInfoDelegate CheckConfigure = null;
        public StartStateMonitorDelegate StartStateMonitor = null;

        /// <summary>
        /// Project root prefix; the file dialogs append "Data_1\\new\\" directly to it, so it needs
        /// a trailing separator to form the intended folder.
        /// </summary>
        public string m_projectpath;

        #region 页面属性
        /// <summary>
        /// Library shared with the query and training-file dialogs; Load reads from it at once, and
        /// the timer tick is the only handler that checks it for null first.
        /// </summary>
        public ATLIB32Lib.IATLib m_pointlib = null;

        private string _gongyiname = "";
        public string GongyiName
        {
            set { _gongyiname = value; }
            get { return _gongyiname; }
        }
        private string _peixunname = "";
        public string PeixunName
        {
            set { _peixunname = value; }
            get { return _peixunname; }
        }

        private string _inifilename = "";
        public string IniFileName
        {
            set { _inifilename = value; }
            get { return _inifilename; }
        }

        private bool _showhardware = false;
        /// <summary>
        /// When true, Load reveals the hardware menu, which the designer creates hidden.
        /// </summary>
        public bool ShowHardWare
        {
            set { _showhardware = value; }
            get { return _showhardware; }
        }

        /// <summary>
        /// Mode value passed unchanged to NM_LOAD_POINT_NEW when a point file is loaded.
        /// </summary>
        public int PointRunMode = 0;
        /// <summary>
        /// Gates both ESD commands; while it is false they only show a message box.
        /// </summary>
        public bool m_bloadesd = false;

        #endregion

        public FrmVMList()
        {
            InitializeComponent();
        }

        private void Menu_File_Exit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The column names also serve as cell keys in timer1_Tick, so renaming a column here
        /// requires the same change there.
        /// </summary>
        private void FrmVMList_Load(object sender, EventArgs e)
        {
            this.CenterToScreen();
            
            this.dataGridView1.Columns.Add("ID", "ID");
            this.dataGridView1.Columns.Add("点名", "点名");
            this.dataGridView1.Columns.Add("描述", "描述");
            this.dataGridView1.Columns.Add("当前点值", "当前点值");
            this.dataGridView1.Columns.Add("当前变量值", "当前变量值");
            this.dataGridView1.Columns.Add("点值上限", "点值上限");
            this.dataGridView1.Columns.Add("点值下限", "点值下限");

            if (_showhardware) Menu_HandWare.Visible = true;

            GetAllPointdatas();

            // The timer starts only after the grid is filled, so the first tick already has rows
            // to refresh.
            timer1.Enabled = true;
        }

        /// <summary>
        /// Clears the grid, asks the library for the point count, and fetches records 1 to pnum.
        /// For example, a record "a|P1|desc|1.5|1.5|100|0" at index 3 becomes the row [3, P1, desc,
        /// 1.5, 1.5, 100, 0]: field 0 is dropped and replaced by the index.
        /// </summary>
        private void GetAllPointdatas()
        {
            int pnum = 0;
            this.dataGridView1.Rows.Clear();
            this.m_pointlib.NM_MathGetPointNum(ref pnum);
            string vStr = null;
            for (int i = 1; i <= pnum; i++)
            {
                this.m_pointlib.MathGetComm2(i, ref vStr);
                string[] vStrs = vStr.Split('|');
                // Records with fewer than seven fields are skipped, so the grid can hold fewer
                // rows than pnum.
                if (vStrs.Length < 7) continue;
                object[] objs =new object[7];
                objs[0] = i;
                objs[1] = vStrs[1];
                objs[2] = vStrs[2];
                objs[3] = vStrs[3];
                objs[4] = vStrs[4];
                objs[5] = vStrs[5];
                objs[6] = vStrs[6];
                this.dataGridView1.Rows.Add(objs);
            }
        }

        /// <summary>
        /// Uses the same scan but keeps only records whose field 1 matches the name, compared
        /// case-insensitively through ToUpper. Several matching records all appear. A null or empty
        /// name returns before the grid is cleared, so the current listing stays.
        /// </summary>
        private void ListAllQueryByPointName(string pointname)
        {
            int pnum = 0;
            if (pointname == null) return;
            if (pointname == string.Empty) return;
            this.dataGridView1.Rows.Clear();
            this.m_pointlib.NM_MathGetPointNum(ref pnum);
            string vStr = null;
            for (int i = 1; i <= pnum; i++)
            {
                this.m_pointlib.MathGetComm2(i, ref vStr);
                string[] vStrs = vStr.Split('|');
                if (vStrs.Length >= 7)
                {
                    if (vStrs[1].ToUpper() == pointname.ToUpper())
                    {
                        object[] objs = new object[7];
                        objs[0] = i;
                        objs[1] = vStrs[1];
                        objs[2] = vStrs[2];
                        objs[3] = vStrs[3];
                        objs[4] = vStrs[4];
                        objs[5] = vStrs[5];
                        objs[6] = vStrs[6];
                        this.dataGridView1.Rows.Add(objs);
                    }
                }
            }
        }

        private void ListAllQueryByVMName(string vmname)
        {
            int pnum = 0;
            this.dataGridView1.Rows.Clear();
            this.m_pointlib.NM_MathGetPointNum(ref pnum);
            string vStr = null;
            for (int i = 1; i <= pnum; i++)
            {
                this.m_pointlib.MathGetComm2(i, ref vStr);
                string[] vStrs = vStr.Split('|');
                // As in the full listing, records with fewer than seven fields are skipped.
                if (vStrs.Length < 7) continue;
                object[] objs = new object[7]; 
                objs[0] = i;
                objs[1] = vStrs[1];
                objs[2] = vStrs[2];
                objs[3] = vStrs[3];
                objs[4] = vStrs[4];
                objs[5] = vStrs[5];
                objs[6] = vStrs[6];
                this.dataGridView1.Rows.Add(objs);
            }
        }

        /// <summary>
        /// Updates only rows on screen, fetching each one by the ID in its first cell rather than
        /// by its position in the grid, so a filtered listing still maps each row to the right
        /// record. The loop stops after as many successful updates as DisplayedRowCount(true)
        /// reports, which counts partly visible rows too. For example, 25 rows on screen stop the
        /// loop after 25 refreshes.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            int showndata = 0;
            string vStr = null;
            if (m_pointlib != null)
            {
                int DisplayedRowNum = this.dataGridView1.DisplayedRowCount(true);
                for (int i = 0; i < this.dataGridView1.Rows.Count; i++)
                {
                    if (this.dataGridView1.Rows[i].Displayed == true)
                    {
                        // The ID cell holds the 1-based library index written when the row was
                        // built.
                        string sid = this.dataGridView1.Rows[i].Cells["ID"].Value.ToString();
                        int id = System.Convert.ToInt32(sid);
                       
                        this.m_pointlib.MathGetComm2(id, ref vStr);
                        string[] vStrs = vStr.Split('|');
                        // If a record is now shorter than seven fields, the row keeps its old
                        // values and does not count toward the stop limit.
                        if (vStrs.Length >= 7)
                        {
                            this.dataGridView1.Rows[i].Cells["点名"].Value = vStrs[1];
                            this.dataGridView1.Rows[i].Cells["描述"].Value = vStrs[2];
                            this.dataGridView1.Rows[i].Cells["当前点值"].Value = vStrs[3];
                            this.dataGridView1.Rows[i].Cells["当前变量值"].Value = vStrs[4];
                            this.dataGridView1.Rows[i].Cells["点值上限"].Value = vStrs[5];
                            this.dataGridView1.Rows[i].Cells["点值下限"].Value = vStrs[6];

                            showndata++;
                            if (showndata >= DisplayedRowNum) break;
                        }
                    }
                }
            }
        }

        private void Menu_Qurey_ListAll_Click(object sender, EventArgs e)
        {
            GetAllPointdatas();
        }

        /// <summary>
        /// FrmQuery is shown modally; the grid is filtered only when it returns a non-empty name,
        /// otherwise the current listing stays.
        /// </summary>
        private void Menu_Qurey_Point_Click(object sender, EventArgs e)
        {
            FrmQuery m_query = new FrmQuery();

            m_query.ShowDialog();
            if (m_query.m_queryname != string.Empty)
            {
                ListAllQueryByPointName(m_query.m_queryname);
            }
        }

        private void Menu_Qurey_VM_Click(object sender, EventArgs e)
        {
            FrmQuery m_query = new FrmQuery();

            m_query.ShowDialog();
            // Whitespace-only input counts as empty here because the name is trimmed before the
            // check.
            if (m_query.m_queryname.Trim() != string.Empty)
            {
                ListAllQueryByVMName(m_query.m_queryname.Trim());
            }
        }

        private void Menu_File_ReadPoint_Click(object sender, EventArgs e)
        {
            OpenFileDialog m_dialog = new OpenFileDialog();
            m_dialog.InitialDirectory = m_projectpath + "Data_1\\new\\";
            m_dialog.Filter = "点库数据文件 (*.asc)|*.asc";
            if (m_dialog.ShowDialog() == DialogResult.OK)
            {
                string fname = m_dialog.FileName;
                // The chosen file path and PointRunMode go to the library; nothing in the grid
                // changes until a query or List All runs again.
                m_pointlib.NM_LOAD_POINT_NEW(fname, PointRunMode);
            }
        }

        private void Menu_File_SavePoint_Click(object sender, EventArgs e)
        {
            SaveFileDialog m_dialog = new SaveFileDialog();
            m_dialog.InitialDirectory = m_projectpath + "Data_1\\new\\";
            m_dialog.Filter = "点库数据文件 (*.asc)|*.asc";
            if (m_dialog.ShowDialog() == DialogResult.OK)
            {
                string fname = m_dialog.FileName;
                m_pointlib.NM_SAVE_POINT(fname);
            }
        }

        private void Menu_File_ReadModel_Click(object sender, EventArgs e)
        {
            OpenFileDialog m_dialog = new OpenFileDialog();
            m_dialog.InitialDirectory = m_projectpath + "Data_1\\new\\";
            m_dialog.Filter = "数学模型数据文件 (*.gds)|*.gds";
            if (m_dialog.ShowDialog() == DialogResult.OK)
            {
                string fname = m_dialog.FileName;
                // The grid is not rebuilt after the model file is loaded.
                m_pointlib.NM_MDC_READDATA(fname);
            }
        }

        private void Menu_File_SaveModel_Click(object sender, EventArgs e)
        {
            SaveFileDialog m_dialog = new SaveFileDialog();
            m_dialog.InitialDirectory = m_projectpath + "Data_1\\new\\";
            m_dialog.Filter = "数学模型数据文件 (*.gds)|*.gds";
            if (m_dialog.ShowDialog() == DialogResult.OK)
            {
                string fname = m_dialog.FileName;
                m_pointlib.NM_MDC_SAVEDATA("", fname);
            }
        }

        /// <summary>
        /// Copies this form's process name, training name, ini file name, project path and library
        /// into the training-file dialog, then waits for that dialog to close.
        /// </summary>
        private void Menu_File_SavePeixun_Click(object sender, EventArgs e)
        {
            FrmSavePeixun m_frm = new FrmSavePeixun();
            m_frm.GongyiName = GongyiName;
            m_frm.PeixunName = PeixunName;
            m_frm.IniFileName = IniFileName;
            m_frm.m_projectpath = m_projectpath;
            m_frm.m_pointlib = m_pointlib;
            m_frm.ShowDialog();
        }

        /// <summary>
        /// The point-value query dialog works on the same library instance as this form.
        /// </summary>
        private void Menu_Qurey_PointValue_Click(object sender, EventArgs e)
        {
            FrmQueryPointVlaue m_pvlaueq = new FrmQueryPointVlaue();
            m_pvlaueq.m_pointlib = m_pointlib;
            m_pvlaueq.ShowDialog();
        }

        private void Menu_HandWare_CheckConfigure_Click(object sender, EventArgs e)
        {
            if (this.CheckConfigure != null) this.CheckConfigure();
        }

        private void Menu_HandWare_StateMonitor_Click(object sender, EventArgs e)
        {
            if (this.StartStateMonitor != null) this.StartStateMonitor();
        }

        private void Menu_File_readESD_Click(object sender, EventArgs e)
        {
            if (this.m_bloadesd)
            {
                OpenFileDialog m_dialog = new OpenFileDialog();
                m_dialog.InitialDirectory = m_projectpath + "Data_1\\new\\";
                m_dialog.Filter = "ESD数据文件 (*.esd)|*.esd";
                if (m_dialog.ShowDialog() == DialogResult.OK)
                {
                    string fname = m_dialog.FileName;
                    // The library reads the file only if it exists when the dialog returns.
                    if (System.IO.File.Exists(fname) == true)
                    {
                        m_pointlib.NM_ESD_READDATA(fname);
                    }
                }
            }
            else
            {
                MessageBox.Show("没有加载ESD模型");
            }
        }

        private void Menu_File_writeESD_Click(object sender, EventArgs e)
        {
            if (this.m_bloadesd)
            {
                SaveFileDialog m_dialog = new SaveFileDialog();
                m_dialog.InitialDirectory = m_projectpath + "Data_1\\new\\";
                m_dialog.Filter = "ESD数据文件 (*.esd)|*.esd";
                if (m_dialog.ShowDialog() == DialogResult.OK)
                {
                    string fname = m_dialog.FileName;
                    // Any existing file at the chosen path is deleted first, so the library writes
                    // a new file rather than meeting an old one.
                    if (System.IO.File.Exists(fname) == true)
                    {
                        System.IO.File.Delete(fname);
                    }
                    m_pointlib.NM_ESD_SAVEDATA(string.Empty, fname);
                    
                }
            }
            else
            {
                MessageBox.Show("没有加载ESD模型");
            }
        }

        private void Menu_File_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Stops the timer so that no tick touches the grid after the form has closed.
        /// </summary>
        private void FrmVMList_FormClosed(object sender, FormClosedEventArgs e)
        {
            timer1.Enabled = false;
        }

        /// <summary>
        /// Stops the timer before FrmParent's close sequence runs, for the same reason as
        /// FormClosed.
        /// </summary>
        public override void BeginClose()
        {
            timer1.Enabled = false;
            base.BeginClose();
        }
    }
}
