/*
 * Shows up to 16 configured points as eight screen-wide columns, each with a top slot j and a
 * bottom slot j+8. On load, the point names and types listed for this form's file name are read
 * from the project's CG data XML, and each name is resolved to an index through m_pointlib. Each
 * paint, driven by the timer or by mouse presses, reconfigures six shared drawing helpers and
 * hands them any pending click position. Messages raised by four of the helpers are marshalled to
 * the UI thread, where they open value or status forms or start a vertical-drag setpoint
 * adjustment. m_pointlib must be assigned before the form loads, because loading already calls
 * PointIndex on it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Media;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

using ATLIB32Lib;
namespace IxreVio
{
    public partial class FrmCGWin : FrmParent
    {
        /// <summary>
        /// Needed before Load whenever a configured name exists. While it is null, DrawWindow
        /// paints nothing beyond the black background.
        /// </summary>
        public IATLib m_pointlib = null;
        private string strProjectPath;
        private string strFileName;
        private Rectangle screenrt;
        /// <summary>
        /// ptName, ptType and ptIndex are parallel by slot: slots 0–7 are the top of columns 0–7
        /// and slots 8–15 the bottom. A slot without a name or type stays null.
        /// </summary>
        private string[] ptName = new string[16];
        private string[] ptType = new string[16];
        /// <summary>
        /// Only filled for named slots, so unnamed slots keep 0 or whatever an earlier load left.
        /// </summary>
        private Int16[] ptIndex = new Int16[16];
        private Point ptClient = new Point();
        private string m_strPtName;
        private float m_fPtSPValue;
        /// <summary>
        /// Position of the last mouse press, waiting to be delivered to the helpers by the next
        /// paint. (-1, -1) means no pending click.
        /// </summary>
        private Point m_PtSetValue = new Point(-1, -1);
        /// <summary>
        /// Drag-adjust mode. It is switched on only by an NW_MSG_MMSPUPDATE message and switched
        /// off by any mouse release.
        /// </summary>
        private bool m_bMouseDown = false;
        /// <summary>
        /// Y of the previous drag event. Each move measures its delta from here.
        /// </summary>
        private Point m_PtMoveValue = new Point(-1, -1);

        /// <summary>
        /// Passed only to rw1, and only when rw1 draws a top slot.
        /// </summary>
        public int m_brunmode = 0;
        /// <summary>
        /// One helper per window type is shared by every slot of that type. Its point, rectangle
        /// and index are overwritten just before each draw, so per-slot settings do not persist
        /// between calls. rw5 and rw6 share a class but are separate instances.
        /// </summary>
        private CGWindows.RegCtrlWin rw1 = new CGWindows.RegCtrlWin();
        private CGWindows.RegDinWin rw2 = new CGWindows.RegDinWin();
        private CGWindows.RegDoutWin rw3 = new CGWindows.RegDoutWin();
        private CGWindows.RegSmallDWin rw4 = new CGWindows.RegSmallDWin();
        private CGWindows.RegSmallOnOFFWin rw5 = new CGWindows.RegSmallOnOFFWin();
        private CGWindows.RegSmallOnOFFWin rw6 = new CGWindows.RegSmallOnOFFWin();

        public FrmCGWin()
        {
            InitializeComponent();
        }
        public FrmCGWin(string strPPath, string strFname)
        {
            InitializeComponent();
            strProjectPath = strPPath;
            strFileName = strFname;
        }

        private void FrmCGWin_Load(object sender, EventArgs e)
        {
            // rw2 and rw4 are not subscribed, so any messages they raise never reach this form.
            rw1.ReceiveMessage += new NetWorkingLib.MessageReceiveHandler(this.event_ReceiveMessage);
            rw3.ReceiveMessage += new NetWorkingLib.MessageReceiveHandler(this.event_ReceiveMessage);
            rw5.ReceiveMessage += new NetWorkingLib.MessageReceiveHandler(this.event_ReceiveMessage);
            rw6.ReceiveMessage += new NetWorkingLib.MessageReceiveHandler(this.event_ReceiveMessage);
            this.Location = new Point(0, 67);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            Point ptCorner = new Point(0, 0);
            // Working area of the screen containing (0, 0). Column widths and heights in
            // DrawWindow come from this, not from the client size.
            screenrt = new Rectangle(Screen.GetWorkingArea(ptCorner).Left, Screen.GetWorkingArea(ptCorner).Top, Screen.GetWorkingArea(ptCorner).Width, Screen.GetWorkingArea(ptCorner).Height);
            // Parses the XML and resolves indices, so m_pointlib has to be set before Show
            // triggers Load.
            PassArgs(strProjectPath, strFileName);
            ClientSize = new Size(screenrt.Width - 20, screenrt.Height - 100);
        }

        private void PassArgs(string strPPath, string strFname)
        {
            // The project path is concatenated directly and must end with a separator.
            String path = strPPath + "env\\cg\\CGData.xml";
            if (File.Exists(path))
            {
                string attrib_ptName, value_ptName;
                string value_ptType;
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(path);
                XmlNode root = xmlDoc.DocumentElement;
                XmlNode firstchild = root.FirstChild;
                // Takes the first child element whose name equals the file name; the break below
                // ignores later duplicates. If none matches, every slot stays null and paints
                // nothing.
                for (; firstchild != null; firstchild = firstchild.NextSibling)
                {
                    string attrname = firstchild.LocalName;
                    if (attrname == strFname)
                    {
                        attrib_ptName = "";//16个点名
                        value_ptType = "";//16个点类型
                        // Both attributes must exist on the matching element, otherwise Value is
                        // read from null and Load fails.
                        // A closing comma ends the last field too, so a list without one stops
                        // there as well.
                        attrib_ptName = firstchild.Attributes["xmlPointName"].Value + ",";
                        value_ptType = firstchild.Attributes["xmlPointType"].Value + ",";
                        // Running cursors into the two comma lists; each resumes just after the
                        // comma that ended the previous field.
                        int s1 = 0;
                        int s2 = 0;
                        // Example: "A,,B" becomes "A,,B,". Slot 0 gets "A" (s1 = 2). Slot 1 meets
                        // a comma at once and stays null (s1 = 3). Slot 2 gets "B". Slots 3–15
                        // find no characters left and stay null. Fields past the sixteenth are
                        // ignored.
                        for (int j = 0; j < 16; j++)
                        {
                            ptName[j] = null;
                            for (int i = s1; i < attrib_ptName.Length; i++)
                            {
                                //判断没有遇到逗号  
                                if (Convert.ToString(attrib_ptName[i]) != ",")
                                {
                                    ptName[j] += attrib_ptName[i];
                                }
                                else
                                {
                                    s1 = i + 1;
                                    break;
                                }

                            }
                            #region 取得点索引号
                            // Empty or missing names skip the index lookup.
                            if (ptName[j] != null)
                            {
                                Int16 myindex = new Int16();
                                m_pointlib.PointIndex(ptName[j], ref myindex);
                                ptIndex[j] = myindex;
                            }
                            #endregion

                            // Parsed the same way as the names but independently, so an empty type
                            // field does not shift later names.
                            ptType[j] = null;
                            for (int i = s2; i < value_ptType.Length; i++)
                            {
                                if (Convert.ToString(value_ptType[i]) != ",")
                                {
                                    ptType[j] += value_ptType[i];
                                }
                                else
                                {
                                    s2 = i + 1;
                                    break;
                                }
                            }
                        }
                        break;
                    }
                }
            }
            else
            {
                // The arrays keep their previous contents, so the form still opens but draws no
                // configured slots.
                System.Windows.Forms.MessageBox.Show("数据文件不存在！", "警告");
            }
        }

        private void FrmCGWin_Paint(object sender, PaintEventArgs e)
        {
            // Clears the invalidated area to black before the helpers draw over it.
            SolidBrush myBrush = new SolidBrush(Color.FromArgb(00, 00, 00));
            e.Graphics.FillRectangle(myBrush, e.ClipRectangle);
            myBrush.Dispose();
            DrawWindow(e.Graphics);
        }

        private void DrawWindow(Graphics dc)
        {
            if (m_pointlib == null) { return; }
            Rectangle rect = new Rectangle(this.ClientRectangle.Left, this.ClientRectangle.Top + 5, ClientSize.Width, ClientSize.Height - 25);//客户区的矩形范围
            ptClient.X = this.ClientRectangle.Left;
            ptClient.Y = this.ClientRectangle.Top + 25;
            SolidBrush mybrush = new SolidBrush(Color.FromArgb(00, 00, 00));
            Pen mypenR = new Pen(Color.FromArgb(00, 255, 00), 2);//实线
            Pen mypenY = new Pen(Color.FromArgb(255, 255, 00), 1);//虚线
            mypenY.DashStyle = DashStyle.Dash;
            mybrush.Color = Color.FromArgb(00, 255, 00);
            Font fnt = new Font("宋体", 12);
            StringFormat strfmt = new StringFormat();
            strfmt.Alignment = StringAlignment.Center;
            strfmt.LineAlignment = StringAlignment.Center;
            strfmt.FormatFlags = StringFormatFlags.DirectionVertical;//垂直输出文字

            int i = 0;
            for (; i < 8; i++)
            {
                //队列左上角左边:x*col+2,row*行高
                //队列的高度：队列格数*行高
                //行：rect.Width/Col  >  控件的最小宽度
                int col = screenrt.Width / 8;
                int WinHeight = screenrt.Height - 80;
                Rectangle r1 = new Rectangle(rect.Left + 2 + i * col, rect.Top, col - 4, WinHeight - 60);
                Rectangle r2 = new Rectangle(rect.Left + 2 + i * col, rect.Top, col - 4, WinHeight / 2 - 32);
                Rectangle r3 = new Rectangle(rect.Left + 2 + i * col, rect.Top + WinHeight / 2 - 28, col - 4, WinHeight / 2 - 32);
                // Convert.ToInt32 turns a null type into 0. A non-numeric type throws during
                // paint. Values matching no case leave the column empty.
                switch (Convert.ToInt32(ptType[i]))
                {
                    case (int)RegWin.REG_CTRL_WIN:
                        rw1.m_pointlib = m_pointlib;
                        rw1.WinRect = r1;
                        rw1.PointName = ptName[i];
                        rw1.m_pointindex = ptIndex[i];
                        // In the top row, every window type receives the pending click.
                        rw1.DrawWindow(dc, m_brunmode);
                        rw1.MyMouseClick(m_PtSetValue);
                        break;
                    case (int)RegWin.REG_DIN_WIN:
                        rw2.m_pointlib = m_pointlib;
                        rw2.WinRect = r1;
                        rw2.PointName = ptName[i];
                        rw2.m_pointindex = ptIndex[i];
                        rw2.DrawWindow(dc);
                        rw2.MyMouseClick(m_PtSetValue);
                        break;
                    case (int)RegWin.REG_DOUT_WIN:
                        rw3.m_pointlib = m_pointlib;
                        rw3.WinRect = r1;
                        rw3.PointName = ptName[i];
                        rw3.m_pointindex = ptIndex[i];
                        rw3.DrawWindow(dc);
                        rw3.MyMouseClick(m_PtSetValue);
                        break;
                    case (int)RegWin.REG_SMALLD_WIN:
                        rw4.m_pointlib = m_pointlib;
                        rw4.WinRect = r2;
                        rw4.PointName = ptName[i];
                        rw4.m_pointindex = ptIndex[i];
                        rw4.DrawWindow(dc);
                        rw4.MyMouseClick(m_PtSetValue);
                        break;
                    case (int)RegWin.REG_SMALL_ON_WIN:
                        rw5.m_pointlib = m_pointlib;
                        rw5.WinRect = r2;
                        rw5.PointName = ptName[i];
                        rw5.m_pointindex = ptIndex[i];
                        rw5.DrawWindow(dc);
                        rw5.MyMouseClick(m_PtSetValue);
                        break;
                    case (int)RegWin.REG_SMALL_OFF_WIN:
                        rw6.m_pointlib = m_pointlib;
                        rw6.WinRect = r2;
                        rw6.PointName = ptName[i];
                        rw6.m_pointindex = ptIndex[i];
                        rw6.DrawWindow(dc);
                        rw6.MyMouseClick(m_PtSetValue);
                        break;

                }
                // Bottom slot of the same column. Full-height types reuse r1, overlapping the top
                // slot, and small types take the lower half r3. Here only the small types receive
                // the click, and rw1 is drawn without the run mode.
                switch (Convert.ToInt32(ptType[i + 8]))
                {
                    case (int)RegWin.REG_CTRL_WIN:
                        rw1.m_pointlib = m_pointlib;
                        rw1.WinRect = r1;
                        rw1.PointName = ptName[i + 8];
                        rw1.m_pointindex = ptIndex[i + 8];
                        rw1.DrawWindow(dc);
                        break;
                    case (int)RegWin.REG_DIN_WIN:
                        rw2.m_pointlib = m_pointlib;
                        rw2.WinRect = r1;
                        rw2.PointName = ptName[i + 8];
                        rw2.m_pointindex = ptIndex[i + 8];
                        rw2.DrawWindow(dc);
                        break;
                    case (int)RegWin.REG_DOUT_WIN:
                        rw3.m_pointlib = m_pointlib;
                        rw3.WinRect = r1;
                        rw3.PointName = ptName[i + 8];
                        rw3.m_pointindex = ptIndex[i + 8];
                        rw3.DrawWindow(dc);
                        break;
                    case (int)RegWin.REG_SMALLD_WIN:
                        rw4.m_pointlib = m_pointlib;
                        rw4.WinRect = r3;
                        rw4.PointName = ptName[i + 8];
                        rw4.m_pointindex = ptIndex[i + 8];
                        rw4.DrawWindow(dc);
                        rw4.MyMouseClick(m_PtSetValue);
                        break;
                    case (int)RegWin.REG_SMALL_ON_WIN:
                        rw5.m_pointlib = m_pointlib;
                        rw5.WinRect = r3;
                        rw5.PointName = ptName[i + 8];
                        rw5.m_pointindex = ptIndex[i + 8];
                        rw5.DrawWindow(dc);
                        rw5.MyMouseClick(m_PtSetValue);
                        break;
                    case (int)RegWin.REG_SMALL_OFF_WIN:
                        rw6.m_pointlib = m_pointlib;
                        rw6.WinRect = r3;
                        rw6.PointName = ptName[i + 8];
                        rw6.m_pointindex = ptIndex[i + 8];
                        rw6.DrawWindow(dc);
                        rw6.MyMouseClick(m_PtSetValue);
                        break;

                }
            }
            // Clearing after one paint delivers each press to the helpers only once. Timer
            // repaints that follow see no click.
            m_PtSetValue.X = -1;
            m_PtSetValue.Y = -1;
            mybrush.Dispose();
            mypenR.Dispose();
            mypenY.Dispose();
            fnt.Dispose();
            strfmt.Dispose();
        }

        private void timerDraw_Tick(object sender, EventArgs e)
        {
            // Periodic full repaint, so the helpers redraw point values read through m_pointlib.
            Invalidate();
        }
        /// <summary>
        /// 处理来自其他组件发来的消息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private int event_ReceiveMessage(object sender, NetWorkingLib.ReceiveMessageEventArgs e)
        {
            //处理来自NetWork通讯的消息
            if (this.InvokeRequired)
            {
                // Invoke blocks until the UI thread has handled the message, because the handler
                // creates forms and changes drag state.
                this.Invoke(new NetWorkingLib.MessageReceiveHandler(this.RefreshHistory), sender, e);
            }
            else
            {
                RefreshHistory(sender, e);
            }
            // The receiver station is passed back unchanged.
            return e.Receiver_Station;
        }
        private int RefreshHistory(object sender, NetWorkingLib.ReceiveMessageEventArgs e)
        {
            if (e.MsgType == NetWorkingLib.MSGTYPE.NW_MSG_MMINT)
            {
                // A new non-modal form opens for every such message, so several may be open at
                // once.
                ShowSetValueFrm(e.Message);
            }
            else if (e.MsgType == NetWorkingLib.MSGTYPE.NW_MSG_MMDWR)
            {
                ShowSetStatusFrm(e.Message);
            }
            else if (e.MsgType == NetWorkingLib.MSGTYPE.NW_MSG_MMSPUPDATE)
            {
                // The message text is a point name. Drag mode starts only when it is non-null, but
                // SetMMValue runs either way.
                m_strPtName = e.Message;
                if (m_strPtName != null) m_bMouseDown = true;
                SetMMValue();
            }
            return e.Receiver_Station;
        }
        private void ShowSetValueFrm(string strptName)
        {
            FrmSetValue frmsetvalue = new FrmSetValue();
            frmsetvalue.m_pointlib = m_pointlib;
            frmsetvalue.m_strPtName = strptName;
            frmsetvalue.Show();
        }
        private void ShowSetStatusFrm(string strptName)
        {
            FrmSetStatus frmsetstatus = new FrmSetStatus();
            frmsetstatus.m_pointlib = m_pointlib;
            frmsetstatus.m_strPtName = strptName;
            frmsetstatus.Show();
        }
        private void FrmCGWin_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_bMouseDown)
            {
                try
                {
                    // The index is looked up again on every move from the stored name.
                    Int16 index = -1; float fsetvalue = 0f;
                    m_pointlib.PointIndex(m_strPtName, ref index);
                    // Each event adds the offset from the previous one. Pressing at y = 200 and
                    // moving to 198 adds 200, and then moving to 197 adds another 100. Moving up
                    // raises the setpoint.
                    int dy = (m_PtMoveValue.Y - e.Y) * 100;
                    m_PtMoveValue.Y = e.Y;
                    // The accumulated setpoint changes before the write. If PointIndex or
                    // POss_realSP throws, the catch below discards the error, and the in-memory
                    // value keeps the change without it having been written.
                    m_fPtSPValue += dy;
                    fsetvalue = m_fPtSPValue;
                    m_pointlib.POss_realSP(index, fsetvalue);
                    // Refresh repaints synchronously, so the new setpoint shows while the mouse is
                    // still moving.
                    Refresh();
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Loads the point's current setpoint into m_fPtSPValue, so a following drag starts from
        /// the live value instead of a stale one.
        /// </summary>
        private void SetMMValue()
        {
            Int16 index = -1;
            m_pointlib.PointIndex(m_strPtName, ref index);
            m_pointlib.POgs_realSP(index, ref m_fPtSPValue);
        }

        private void FrmCGWin_MouseUp(object sender, MouseEventArgs e)
        {
            // Any button release ends drag mode, even when no drag was active.
            m_bMouseDown = false;
        }

        private void FrmCGWin_MouseDown(object sender, MouseEventArgs e)
        {
            // The press is stored twice: as the drag baseline and as the pending click. If a
            // helper's click leads to an MMSPUPDATE message, drag deltas are then measured from
            // this press point.
            m_PtMoveValue.X = e.X;
            m_PtMoveValue.Y = e.Y;
            m_PtSetValue.X = e.X;
            m_PtSetValue.Y = e.Y;
            // Paints immediately, so the click reaches the helpers without waiting for the next
            // timer tick.
            Refresh();
        }

        private void FrmCGWin_Move(object sender, EventArgs e)
        {
        }

        private void FrmCGWin_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Stops further Invalidate calls on a closed form.
            timerDraw.Enabled = false;
        }

        public override void BeginClose()
        {
            // The timer is stopped before the base close sequence runs, so no repaint starts
            // during shutdown.
            timerDraw.Enabled = false;
            base.BeginClose();
        }
    }
}
