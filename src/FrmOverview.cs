/*
 * Shows one page of a process overview as a 4-by-8 grid of labelled cells, and turns a
 * double-click on a labelled cell into an access message raised through ReceiveMessage. On load,
 * the form derives the project's work folder and the page name from the path it was given. It then
 * finds that page's position in the eso\bm.eso list and fills the cells from the page file through
 * ReadFile. Clicks on the left or right end of the bottom picture step backwards or forwards
 * through the list and reload the cells. Paint redraws the grid from m_HotRect.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using NetWorkingLib;
using IxreVio.Properties;

#endregion

namespace IxreVio
{
    public class FrmOverview : FrmParent
    {
        public event MessageReceiveHandler ReceiveMessage;
        /// <summary>
        /// Full path of a project file; both the work folder and the page name are derived from it.
        /// </summary>
        private string m_Path;
        /// <summary>
        /// Created in Load with 32 cells, where cell i*8+j is column i, row j.
        /// </summary>
        private CHotRect[] m_HotRect;
        /// <summary>
        /// Zero-based line index, within eso\bm.eso, of the page being shown.
        /// </summary>
        private int m_nCurrently;

        #region Windows 窗体设计器生成的代码

        public FrmOverview(string path)
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
            m_Path = path;
        }


        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private Container components = null;

        private ToolBar toolBar1;
        private StatusBar statusBar1;
        private StatusBarPanel statusBarPanel1;
        private ToolBarButton toolBarButton1;
        private ToolBarButton Separator1;
        private ToolBarButton toolBarButton3;
        private ToolBarButton toolBarButton4;
        private ToolBarButton toolBarButton5;
        private ToolBarButton Separator2;
        private PictureBox PBoxTurnOver;
        private ColorDialog colorDialog1;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器 
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.toolBar1 = new System.Windows.Forms.ToolBar();
            this.Separator2 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
            this.Separator1 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
            this.statusBar1 = new System.Windows.Forms.StatusBar();
            this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
            this.PBoxTurnOver = new System.Windows.Forms.PictureBox();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PBoxTurnOver)).BeginInit();
            this.SuspendLayout();
            // 
            // toolBar1
            // 
            this.toolBar1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.Separator2,
            this.toolBarButton1,
            this.Separator1,
            this.toolBarButton3,
            this.toolBarButton4,
            this.toolBarButton5});
            this.toolBar1.DropDownArrows = true;
            this.toolBar1.Location = new System.Drawing.Point(0, 0);
            this.toolBar1.Name = "toolBar1";
            this.toolBar1.ShowToolTips = true;
            this.toolBar1.Size = new System.Drawing.Size(632, 29);
            this.toolBar1.TabIndex = 0;
            this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
            // 
            // Separator2
            // 
            this.Separator2.Name = "Separator2";
            this.Separator2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButton1
            // 
            this.toolBarButton1.ImageIndex = 0;
            this.toolBarButton1.Name = "toolBarButton1";
            this.toolBarButton1.ToolTipText = "zhb";
            // 
            // Separator1
            // 
            this.Separator1.Name = "Separator1";
            this.Separator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButton3
            // 
            this.toolBarButton3.ImageIndex = 1;
            this.toolBarButton3.Name = "toolBarButton3";
            // 
            // toolBarButton4
            // 
            this.toolBarButton4.Name = "toolBarButton4";
            // 
            // toolBarButton5
            // 
            this.toolBarButton5.Name = "toolBarButton5";
            // 
            // statusBar1
            // 
            this.statusBar1.Location = new System.Drawing.Point(0, 453);
            this.statusBar1.Name = "statusBar1";
            this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.statusBarPanel1});
            this.statusBar1.ShowPanels = true;
            this.statusBar1.Size = new System.Drawing.Size(632, 24);
            this.statusBar1.TabIndex = 1;
            this.statusBar1.Text = "statusBar1";
            // 
            // statusBarPanel1
            // 
            this.statusBarPanel1.Name = "statusBarPanel1";
            this.statusBarPanel1.Text = "Ready";
            // 
            // PBoxTurnOver
            // 
            this.PBoxTurnOver.Image = global::IxreVio.Properties.Resources.overview;
            this.PBoxTurnOver.Location = new System.Drawing.Point(48, 392);
            this.PBoxTurnOver.Name = "PBoxTurnOver";
            this.PBoxTurnOver.Size = new System.Drawing.Size(520, 48);
            this.PBoxTurnOver.TabIndex = 2;
            this.PBoxTurnOver.TabStop = false;
            this.PBoxTurnOver.Click += new System.EventHandler(this.PBoxTurnOver_Click);
            this.PBoxTurnOver.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PBoxTurnOver_MouseDown);
            // 
            // FrmOverview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(632, 477);
            this.Controls.Add(this.PBoxTurnOver);
            this.Controls.Add(this.statusBar1);
            this.Controls.Add(this.toolBar1);
            this.MaximizeBox = false;
            this.Name = "FrmOverview";
            this.Text = "main";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FrmOverview_Paint);
            this.DoubleClick += new System.EventHandler(this.FrmOverview_DoubleClick);
            this.Load += new System.EventHandler(this.FrmOverview_Load);
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PBoxTurnOver)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void FrmOverview_Paint(object sender, PaintEventArgs e)
        {
            // When the inherited m_bbeginclose flag is set, nothing is drawn.
            if (m_bbeginclose) return;
            e.Graphics.Clear(Color.Black);

            //清流程示意图
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    // Positions are reapplied before each draw with the same formula as Load:
                    // column i at x=30+150i, row j at y=50+40j, each cell 120 by 35. For example,
                    // cell 13 (i=1, j=5) lands at (180, 250).
                    m_HotRect[i * 8 + j].setSize(30 + 150 * i, 50 + 40 * j, 120, 35);
                    m_HotRect[i * 8 + j].Draw(e.Graphics);
                }
            }
        }

        private void FrmOverview_Load(object sender, EventArgs e)
        {
            Location = new Point(0, 100);
            // User painting with double buffering lets FrmOverview_Paint draw the whole client
            // area itself without flicker.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            MaximizeBox = false;
            // Paint indexes m_HotRect, so all 32 cells must exist before the first Paint.
            m_HotRect = new CHotRect[32];
            for (int i = 0; i < 32; i++)
            {
                m_HotRect[i] = new CHotRect();
            }

            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    m_HotRect[i * 8 + j].setSize(30 + 150 * i, 50 + 40 * j, 120, 35);
                }
            }

            // Returns an empty string when m_Path does not exist, in which case the list file is
            // looked up relative to the current directory.
            string path = FindWorkPath(m_Path);
            if (File.Exists(path + @"eso\bm.eso"))
            {
                //根据项目文件找到所有的流程示意图文件
                var f = new FileStream(path + @"eso\bm.eso", FileMode.Open, FileAccess.Read);
                var sr = new StreamReader(f);

                //根据项目文件找到当前这张流程示意图是第几张图
                string filename = FindFileName(m_Path);
                m_nCurrently = 0;
                string line;
                // Counts lines until one equals the page name. If no line matches, m_nCurrently
                // ends equal to the number of lines in the list.
                while ((line = sr.ReadLine()) != null && filename != line)
                {
                    m_nCurrently++;
                }
                sr.Close();

                Text = filename;
                filename = path + @"eso\" + filename;
                ReadFile(filename);
            }
        }

        /// <summary>
        /// Returns the prefix of path up to and including its second-to-last backslash; for
        /// example, C:\proj\pages\p1.x gives C:\proj\. Returns an empty string when the file does
        /// not exist or when fewer than two backslashes lie after index 0.
        /// </summary>
        private string FindWorkPath(string path)
        {
            string temp = "";
            if (File.Exists(path))
            {
                int i = 0;
                for (int p = path.Length - 1; p > 0; p--)
                {
                    char cTemp = path[p];
                    if (cTemp == '\\')
                    {
                        i++;
                    }
                    if (i == 2)
                    {
                        // i is reused here to hold the prefix length, p+1, so the backslash itself
                        // is kept.
                        i = p + 1;
                        for (int j = 0; j < i; j++)
                        {
                            temp += path[j];
                        }
                        break;
                    }
                }
            }

            return temp;
        }

        /// <summary>
        /// Returns the text after the last backslash; for example, C:\proj\pages\p1.x gives p1.x.
        /// Returns an empty string when the file does not exist or no backslash lies after index 0.
        /// </summary>
        private string FindFileName(string path)
        {
            string temp = "";
            if (File.Exists(path))
            {
                for (int p = path.Length - 1; p > 0; p--)
                {
                    char cTemp = path[p];
                    if (cTemp == '\\')
                    {
                        int i = p + 1;
                        for (int j = i; j < path.Length; j++)
                        {
                            temp += path[j];
                        }
                        break;
                    }
                }
            }

            return temp;
        }

        /// <summary>
        /// Page files are read in groups of three lines. The first line of each group is read by
        /// the loop test and discarded, the second becomes a cell's name and the third its command,
        /// so cells fill in file order from index 0.
        /// </summary>
        private void ReadFile(string filename)
        {
            if (File.Exists(filename))
            {
                var f = new FileStream(filename, FileMode.Open, FileAccess.Read);
                var sr = new StreamReader(f);

                int i = 0;
                string name = "";
                string command = "";
                // A page with fewer entries than the last one leaves the rest of the cells empty.
                foreach (CHotRect rect in m_HotRect)
                {
                    rect.setName("");
                    rect.setCommand("");
                }

                while ((name = sr.ReadLine()) != null)
                {
                    name = sr.ReadLine();
                    command = sr.ReadLine();

                    m_HotRect[i].setName(name);
                    m_HotRect[i].setCommand(command);
                    i++;
                }
                sr.Close();

                // Queues a repaint so the new names appear.
                Invalidate();
            }
        }

        private void toolBar1_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
        }

        private void PBoxTurnOver_Click(object sender, EventArgs e)
        {
        }

        private void PBoxTurnOver_MouseDown(object sender, MouseEventArgs e)
        {
            // Left end of the picture steps back one page. At the first page, the index is clamped
            // to 0 and nothing is reloaded.
            if (e.X > 3 && e.X < 83 && e.Y > 0 && e.Y < 40)
            {
                m_nCurrently--;
                if (m_nCurrently < 0)
                {
                    m_nCurrently = 0;
                }
                else
                {
                    string filename = FindWorkPath(m_Path);
                    filename = filename + @"eso\bm.eso";
                    if (File.Exists(filename))
                    {
                        var f = new FileStream(filename, FileMode.Open, FileAccess.Read);
                        var sr = new StreamReader(f);
                        int i = 0;

                        string temp = "";
                        while (i <= m_nCurrently && (temp = sr.ReadLine()) != null)
                        {
                            i++;
                        }
                        sr.Close();
                        Text = temp;
                        temp = FindWorkPath(m_Path) + @"eso\" + temp;
                        ReadFile(temp);
                    }
                }
            }
            // Right end of the picture steps forward one page.
            if (e.X > 433 && e.X < 513 && e.Y > 0 && e.Y < 40)
            {
                m_nCurrently++;
                string filename = FindWorkPath(m_Path);
                filename = filename + @"eso\bm.eso";
                if (File.Exists(filename))
                {
                    var f = new FileStream(filename, FileMode.Open, FileAccess.Read);
                    var sr = new StreamReader(f);
                    int i = 0;

                    string temp = "";
                    while (i <= m_nCurrently && (temp = sr.ReadLine()) != null)
                    {
                        i++;
                    }
                    sr.Close();
                    // If the list ran out before index m_nCurrently, i equals the number of lines
                    // read and the index is clamped to the last line. For example, with three
                    // lines and m_nCurrently 3, i becomes 3 and m_nCurrently becomes 2.
                    if (m_nCurrently >= i)
                    {
                        m_nCurrently = i - 1;
                    }
                    // temp is null when the list ran out. The title then stays unchanged, and the
                    // path built below names the eso folder itself, so ReadFile finds no file and
                    // the page stays as it was.
                    if (temp != null)
                    {
                        Text = temp;
                    }
                    temp = FindWorkPath(m_Path) + @"eso\" + temp;
                    ReadFile(temp);
                }
            }
        }

        private void FrmOverview_DoubleClick(object sender, EventArgs e)
        {
            // MousePosition is in screen coordinates, so it is converted to client coordinates
            // before the hit test against cell rectangles.
            Point opos = MousePosition;
            Point cpos = PointToClient(opos);
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    // Only cells with both a name and a command respond. The hit test uses strict
                    // inequalities, so a point exactly on a cell's border does not count.
                    if (m_HotRect[i * 8 + j].getName() != "" && m_HotRect[i * 8 + j].getCommand() != "")
                    {
                        Rectangle tRect = m_HotRect[i * 8 + j].getSize();
                        if (cpos.X > tRect.X && cpos.X < tRect.X + tRect.Width && cpos.Y > tRect.Y &&
                            cpos.Y < tRect.Y + tRect.Height)
                        {
                            if (ReceiveMessage != null)
                            {
                                // The cell's command is sent as the message text with a null
                                // sender; Send_Station 0 and Receiver_Station -1 are the same for
                                // every double-click.
                                var msg = new ReceiveMessageEventArgs();
                                msg.MsgType = MSGTYPE.Net_Send_ACCESS;
                                msg.Message = m_HotRect[i * 8 + j].getCommand();
                                msg.Send_Station = 0;
                                msg.Receiver_Station = -1;
                                ReceiveMessage(null, msg);
                            }
                        }
                    }
                }
            }
        }
    }
}
