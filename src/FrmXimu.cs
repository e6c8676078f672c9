/*
 * Shows one process point on a form with four live areas: a trend in panelIn drawn by showXimu, a
 * table of point properties in PointXIMU, a mode and alarm strip in panel3, and a faceplate in
 * panel2 chosen by point type. m_pointlib must be assigned by the caller; without it the paint
 * handlers return early or swallow the exception, and Load leaves label4 unchanged. timerXimu
 * drives the refresh: each tick fetches trend values and invalidates all four areas, and each
 * Paint handler reads current values from m_pointlib. Mouse down on the table selects a row and
 * double-click opens an editor for it. Faceplate network messages open modeless set forms, which
 * are closed when the form begins to close.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using QSWindows;
using CGWindows;
using NetWorkingLib;

namespace IxreVio
{
    public partial class FrmXimu : FrmParent
    {
        /// <summary>
        /// Point shown by the faceplate, the strip and the property table. It starts as the first
        /// array element and can be changed later by SetPointName.
        /// </summary>
        public string m_PointName;
        /// <summary>
        /// Full point-name array. It is handed to showXimu for the trend, while the other areas
        /// only use m_PointName.
        /// </summary>
        private string[] pointNam;
        public double M;
        public ATLIB32Lib.IATLib m_pointlib = null;
        private string[] PointName = new string[8];

        private Rectangle rectSt = new Rectangle();
        private SolidBrush[] brush = new SolidBrush[8];
        /// <summary>
        /// Count handed to showXimu for both fetching and drawing. toolStripButton5 steps it
        /// 1→2→4→8 and toolStripButton6 steps it back down.
        /// </summary>
        public int n = 1;
        /// <summary>
        /// Height multiplier for panelIn, stepped through 1, 2, 5 and 10. The panel height is
        /// always 230 * H, so 10 gives 2300 pixels inside the scrolling panelOut.
        /// </summary>
        private int H = 1;
        /// <summary>
        /// Clickable rectangles of the property table, each tied to a property suffix such as
        /// ".PVHHTP". They are built on the first successful paint of PointXIMU.
        /// </summary>
        private HotRectS m_hotlist = new HotRectS();
        /// <summary>
        /// Becomes true after the first full paint of PointXIMU, so later paints reuse the same hot
        /// list and keep each row's selection.
        /// </summary>
        private bool m_bhasaddhotlist = false;
        private RegCtrlSmallQSWin showXimu = new RegCtrlSmallQSWin();
        /// <summary>
        /// Pending faceplate click. (-1,-1) means no click; DrawInstrument passes it on once and
        /// then resets it.
        /// </summary>
        Point m_pMouseClick = new Point(-1, -1);
        /// <summary>
        /// The four faceplate controls, one per point-type group in DrawInstrument. Load subscribes
        /// event_ReceiveMessage to all of them.
        /// </summary>
        CGWindows.RegCtrlWin rcw = new RegCtrlWin();
        CGWindows.RegDoutWin rdw = new RegDoutWin();
        CGWindows.RegSmallOnOFFWin rofw = new RegSmallOnOFFWin();
        CGWindows.RegDinWin rdiw = new RegDinWin();
        /// <summary>
        /// Open child set forms, keyed by the m_childrenflag counter. Each key is new, so
        /// Hashtable.Add never meets a duplicate key.
        /// </summary>
        private Hashtable m_childrenfrm = new Hashtable();
        private int m_childrenflag = 0;
        public System.Data.DataSet m_lsdata = null;
        /// <summary>
        /// The array must have at least one element. An empty array throws IndexOutOfRangeException
        /// and a null one throws NullReferenceException.
        /// </summary>
        public FrmXimu(string[] pointName)
        {
            InitializeComponent();
            pointNam = pointName;
            m_PointName = pointNam[0];
        }
        /// <summary>
        /// Same as the first constructor, but also passes the DataSet to showXimu.
        /// </summary>
        public FrmXimu(string[] pointName, System.Data.DataSet lsdata)
        {
            InitializeComponent();
            pointNam = pointName;
            m_PointName = pointNam[0];
            m_lsdata = lsdata;
            showXimu.m_lsdata = m_lsdata;
        }
        /// <summary>
        /// Changes the displayed point only when the library is set; otherwise the call does
        /// nothing. The next paints pick up the new name.
        /// </summary>
        public void SetPointName(string pointname)
        {
            if (m_pointlib == null)
                return;
            m_PointName = pointname;
            short index = 0;
            m_pointlib.PointIndex(pointname, ref index);
            short ptype = 0;
            m_pointlib.PointType(index, ref ptype);
        }

        /// <summary>
        /// Sizes the layout from the primary screen's working area. Example with 1920×1040:
        /// ClientSize 1870×890, panel1 1440×286 at y 108, panelOut at y 424 with height 389, and
        /// the PV/SV/MV labels at y 823.
        /// </summary>
        private void FrmXimu_Load(object sender, EventArgs e)
        {

            this.Location = new Point(0, 100);
            // H and n start at their minimum of 1, so both "decrease" buttons start disabled.
            toolStripButton7.Enabled = false;
            toolStripButton6.Enabled = false;
            Rectangle rectWorkingArea = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;
            ClientSize = new Size(rectWorkingArea.Width - 50, rectWorkingArea.Height - 150);
            panel1.Location = new Point(0, 108);
            int panelwidth = (int)(rectWorkingArea.Width * 0.75);
            int panelheight = (int)((rectWorkingArea.Height - 150) * 0.4 - 70);
            panel1.BackColor = Color.Black;
            // panel1 has AutoScroll set. PointXIMU is placed inside it at 400 pixels tall, more
            // than this height in the example, so it scrolls.
            panel1.ClientSize = new Size(panelwidth, panelheight);

            panel3.Location = new Point(0, 78);
            panelwidth = (int)(rectWorkingArea.Width * 0.75);
            panelheight = 30;
            panel3.BackColor = Color.Black;
            panel3.ClientSize = new Size(panelwidth, panelheight);

            PointXIMU.Location = new Point(0, 0);
            // Property-table width is 70% of the screen but never under 800. The table's two
            // columns need x up to 46 + 2 * 450 = 946.
            panelwidth = (int)(rectWorkingArea.Width * 0.7);
            if (panelwidth < 800)
                panelwidth = 800;
            PointXIMU.ClientSize = new Size(panelwidth, 400);
            // Placed 30 pixels below panel1's bottom edge.
            panelOut.Location = new Point(5, panel1.Location.Y + panel1.ClientSize.Height + 30);
            panelwidth = (int)(rectWorkingArea.Width * 0.75);
            panelheight = (int)((rectWorkingArea.Height - 150) * 0.55 - 100);
            panelOut.ClientSize = new Size(panelwidth, panelheight);

            // ClientRectangle is relative to panel1, so Right equals its width; 1440 + 50 gives x
            // 1490 in the example.
            panel2.Location = new Point(panel1.ClientRectangle.Right + 50, 78);
            panel2.BackColor = this.BackColor;

            label1.Location = new Point(46, panelOut.Location.Y + panelOut.ClientSize.Height + 10);
            label2.Location = new Point(77, panelOut.Location.Y + panelOut.ClientSize.Height + 10);
            label3.Location = new Point(108, panelOut.Location.Y + panelOut.ClientSize.Height + 10);

            // The trend drawing area starts as panelIn's bounds. The H buttons later rebuild it
            // with y 0 when they change the height.
            showXimu.QSRect = new Rectangle(0, panelIn.Top, panelIn.Width, panelIn.Height);
            panelIn.BackColor = Color.FromArgb(255, 255, 255);

            short index = 0;
            string des = null;
            // If the point is found, the header label shows its upper-cased name and description,
            // and the window title copies that label.
            if (m_pointlib != null)
            {
                m_pointlib.PointIndex(pointNam[0], ref index);
                if (index != -1)
                {
                    m_pointlib.POgs_stringPTDESC(index, ref des);
                    this.label4.Text = pointNam[0].ToUpper() + "  " + des;
                }
            }
            // All four faceplates share one handler, which opens set-value or set-status forms.
            rcw.ReceiveMessage += new NetWorkingLib.MessageReceiveHandler(event_ReceiveMessage);
            rdw.ReceiveMessage += new MessageReceiveHandler(event_ReceiveMessage);
            rofw.ReceiveMessage += new MessageReceiveHandler(event_ReceiveMessage);
            rdiw.ReceiveMessage += new MessageReceiveHandler(event_ReceiveMessage);
            this.Text = this.label4.Text;
        }

        /******************************
         * 绘制趋势图
         * dc--绘图DC，n--点个数，从1,或2,4,8,M--表示时间（M）如0.2M,不用传这个参数，M有赋值
         * pointNam---点名数组
         * *******************************/
        private void QSDrawWindowXimu(Graphics dc, int n, double M, string[] pointNam)
        {
            // Fetches fresh values before drawing, so a paint outside a timer tick still shows
            // current data.
            GetPointValue(pointNam, n);
            showXimu.m_pointlib = m_pointlib;
            // The whole surface is cleared to a dark teal before showXimu draws on it.
            dc.Clear(Color.FromArgb(0, 70, 70));
            showXimu.QSDrawWindowXimu(dc, n, pointNam);
            dc.Flush();
        }
        private void GetPointValue(string[] point_name, int n)
        {
            // The library is handed over again on each call, so a later assignment to m_pointlib
            // reaches showXimu.
            showXimu.m_pointlib = m_pointlib;
            showXimu.GetPointValueBys(point_name, n);
        }

        private void panelIn_Paint(object sender, PaintEventArgs e)
        {
            QSDrawWindowXimu(e.Graphics, n, M, pointNam);
        }

        /// <summary>
        /// The designer leaves Interval at the WinForms default of 100 ms. When m_bbeginclose is
        /// set, the tick closes the child forms and stops the timer for good.
        /// </summary>
        private void timerXimu_Tick(object sender, EventArgs e)
        {
            if (m_bbeginclose)
            {
                CloseChildrenFrm();
                timerXimu.Enabled = false;
            }
            else
            {
                // Any failure during fetch or invalidation is swallowed, so a bad point cannot
                // stop the timer; the next tick tries again.
                try
                {
                    GetPointValue(pointNam, n);
                    panelIn.Invalidate();
                    panel2.Invalidate();
                    panel3.Invalidate();
                    PointXIMU.Invalidate();

                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// The button has CheckOnClick set, so its checked look follows this pause toggle. While
        /// paused, the areas are repainted only when Windows asks.
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            if (timerXimu.Enabled)
            {
                timerXimu.Enabled = false;
            }
            else
            {
                timerXimu.Enabled = true;
            }

        }

        /// <summary>
        /// Doubles n up to 8. At n = 4 it moves to 8 and disables itself. The new count shows on
        /// the next tick.
        /// </summary>
        private void toolStripButton5_Click(object sender, EventArgs e)//放大
        {
            toolStripButton6.Enabled = true;
            if (n == 1 || n == 2)
            {
                n = 2 * n;
            }
            else if (n == 4)
            {
                n = 2 * n;
                this.toolStripButton5.Enabled = false;
            }
        }

        /// <summary>
        /// Halves n down to 1. At n = 2 it moves to 1 and disables itself.
        /// </summary>
        private void toolStripButton6_Click(object sender, EventArgs e)//缩小
        {
            this.toolStripButton5.Enabled = true;
            if (n == 8)
            {
                n = n / 2;
            }
            else if (n == 4)
            {
                n = n / 2;
            }
            else if (n == 2)
            {
                n = n / 2;
                this.toolStripButton6.Enabled = false;
            }
        }

        /// <summary>
        /// Steps H down 10→5→2→1. The 5→2 step uses 5 * 2 / 5 = 2 in integer arithmetic.
        /// </summary>
        private void toolStripButton7_Click(object sender, EventArgs e)
        {
            toolStripButton8.Enabled = true;
            if (H == 10)
            {
                H = H / 2;
            }
            else if (H == 5)
            {
                H = H * 2 / 5;
            }
            else if (H == 2)
            {
                H = H / 2;
                this.toolStripButton7.Enabled = false;
            }
            // Resizing panelIn changes the scroll range of panelOut. The drawing rectangle is
            // rebuilt from the new size.
            panelIn.Size = new Size(panelIn.Width, 230 * H);
            showXimu.QSRect = new Rectangle(0, 0, panelIn.Width, panelIn.Height);
        }

        /// <summary>
        /// Steps H up 1→2→5→10. The 2→5 step is 2 * 5 / 2 = 5, and 10 disables this button.
        /// </summary>
        private void toolStripButton8_Click(object sender, EventArgs e)
        {
            toolStripButton7.Enabled = true;
            if (H == 1)
            {
                H = 2 * H;
            }
            else if (H == 2)
            {
                H = H * 5 / 2;
            }
            else if (H == 5)
            {
                H = 2 * H;
                this.toolStripButton8.Enabled = false;
            }
            panelIn.Size = new Size(panelIn.Width, 230 * H);
            showXimu.QSRect = new Rectangle(0, 0, panelIn.Width, panelIn.Height);
        }

        /// <summary>
        /// Any exception from the faceplate drawing, for example a null m_pointlib, is swallowed
        /// and that paint is skipped.
        /// </summary>
        private void panel2_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                DrawInstrument(e.Graphics, m_PointName);
            }
            catch
            {
                return;
            }
        }
        /// <summary>
        /// Chooses a faceplate by point type: 1 uses rcw, 3 uses rdiw, 4 uses rdw, and 6 or 7 use
        /// rofw; other types draw nothing. Each faceplate gets its rectangle, the library, the
        /// point name and the pending click before it draws.
        /// </summary>
        private void DrawInstrument(Graphics dc, string strpointname)
        {
            short ptype = 0;
            short pindex = -1;
            m_pointlib.PointIndex(strpointname, ref pindex);
            m_pointlib.PointType(pindex, ref ptype);
            Rectangle rect;
            if (ptype == 1)
            {
                rect = new Rectangle(0, 0, 130, 520);
                // panel2 is resized to the faceplate plus 9 by 28 pixels, giving 139×548 here and
                // 139×308 for types 6 and 7.
                panel2.Width = rect.Width + 9;
                panel2.Height = rect.Height + 28;
                rcw.WinRect = rect;
                rcw.m_pointlib = m_pointlib;
                rcw.PointName = m_PointName;
                rcw.MyMouseClick(m_pMouseClick);
                rcw.DrawWindow(dc);
                // The click is cleared after it is handed on, so it is passed on once and not
                // repeated on every timer repaint.
                m_pMouseClick.X = -1;
                m_pMouseClick.Y = -1;
            }
            else if (ptype == 3)
            {
                rect = new Rectangle(0, 0, 130, 520);
                panel2.Width = rect.Width + 9;
                panel2.Height = rect.Height + 28;
                rdiw.WinRect = rect;
                rdiw.m_pointlib = m_pointlib;
                rdiw.PointName = m_PointName;
                rdiw.MyMouseClick(m_pMouseClick);
                rdiw.DrawWindow(dc);
                m_pMouseClick.X = -1;
                m_pMouseClick.Y = -1;
            }
            else if (ptype == 4)
            {
                rect = new Rectangle(0, 0, 130, 520);
                panel2.Width = rect.Width + 9;
                panel2.Height = rect.Height + 28;
                rdw.WinRect = rect;
                rdw.m_pointlib = m_pointlib;
                rdw.PointName = m_PointName;
                rdw.MyMouseClick(m_pMouseClick);
                rdw.DrawWindow(dc);
                m_pMouseClick.X = -1;
                m_pMouseClick.Y = -1;
            }
            else if (ptype == 6 || ptype == 7)
            {
                rect = new Rectangle(0, 0, 130, 280);
                panel2.Width = rect.Width + 9;
                panel2.Height = rect.Height + 28;
                rofw.WinRect = rect;
                rofw.m_pointlib = m_pointlib;
                rofw.PointName = m_PointName;
                rofw.MyMouseClick(m_pMouseClick);
                rofw.DrawWindow(dc);
                m_pMouseClick.X = -1;
                m_pMouseClick.Y = -1;
            }
        }

        /// <summary>
        /// Stores the click and invalidates panel2; DrawInstrument delivers it on the next paint.
        /// </summary>
        private void panel2_MouseClick(object sender, MouseEventArgs e)
        {
            m_pMouseClick.X = e.X;
            m_pMouseClick.Y = e.Y;
            panel2.Invalidate();
        }

        /// <summary>
        /// Faceplate messages may come from another thread. Invoke runs RefreshHistory on the UI
        /// thread and waits, so the forms it opens belong to the UI thread. The receiver station is
        /// returned to the sender.
        /// </summary>
        private int event_ReceiveMessage(object sender, NetWorkingLib.ReceiveMessageEventArgs e)
        {
            if (this.InvokeRequired)
            {
                MessageReceiveHandler d = new MessageReceiveHandler(RefreshHistory);
                this.Invoke(d, new object[] { sender, e });
            }
            else
            {
                RefreshHistory(sender, e);
            }
            return e.Receiver_Station;
        }
        /// <summary>
        /// Opens a set-value form or a set-status form for the point named in the message; other
        /// message types do nothing.
        /// </summary>
        private int RefreshHistory(object sender, NetWorkingLib.ReceiveMessageEventArgs e)
        {
            if (e.MsgType == MSGTYPE.SETPOINTVALUE)
            {
                ShowSetValueFrm(e.Message);
            }
            else if (e.MsgType == MSGTYPE.SETPOINTSTATUS)
            {
                ShowSetStatusFrm(e.Message);
            }
            return e.Receiver_Station;
        }
        /// <summary>
        /// The form is shown modeless and stored under the next counter value, so CloseChildrenFrm
        /// can close it later.
        /// </summary>
        private void ShowSetValueFrm(string strptName)
        {
            FrmSetValue frm = new FrmSetValue();
            frm.m_pointlib = m_pointlib;
            frm.m_strPtName = strptName;
            frm.Show();
            m_childrenflag += 1;
            m_childrenfrm.Add(m_childrenflag, frm);
        }
        private void ShowSetStatusFrm(string strptName)
        {
            FrmSetStatus frm = new FrmSetStatus();
            frm.m_pointlib = m_pointlib;
            frm.m_strPtName = strptName;
            frm.Show();
            m_childrenflag += 1;
            m_childrenfrm.Add(m_childrenflag, frm);
        }

        /// <summary>
        /// Draws the mode text and the alarm state for the current point, and colours picbox_alam
        /// green for NR or red otherwise.
        /// </summary>
        private void panel3_Paint(object sender, PaintEventArgs e)
        {
            if (m_pointlib == null)
                return;
            if (m_PointName == string.Empty)
                return;

            short pindex = 0;
            m_pointlib.PointIndex(m_PointName, ref pindex);
            if (pindex == -1)
                return;
            /********画模式*********/
            string smd = "MAN";
            short md = 0;
            string md_str = "MODE=     ";
            // Mode codes map as follows: 0 MAN, 1 AUTO, 2 CAS, 3 BCAS, and 4 or more NORMAL. A
            // negative code keeps the default MAN.
            m_pointlib.POgs_intMODE(pindex, ref md);
            if (md == 0) smd = "MAN";
            if (md == 1) smd = "AUTO";
            if (md == 2) smd = "CAS";
            if (md == 3) smd = "BCAS";
            if (md >= 4) smd = "NORMAL";
            md_str += smd;
            SolidBrush br = new SolidBrush(Color.White);
            Rectangle rect = new Rectangle(46, 5, 500, 20);
            drawlefttext(e.Graphics, rect, md_str, br);

            /********画报警*********/
            string alam_str = "ALAM:     ";
            float m_float = 0;
            string salam = "NR";
            short ptindex = pindex;
            m_pointlib.POgs_realPV(ptindex, ref m_float); float pv = m_float;//pv
            m_pointlib.POgs_realSP(ptindex, ref m_float); float sv = m_float;//sv
            m_pointlib.POgs_realOP(ptindex, ref m_float); float op = m_float;//op
            m_pointlib.POgs_realPVEULO(ptindex, ref m_float); float pvlo = m_float;//pvlo
            m_pointlib.POgs_realPVEUHI(ptindex, ref m_float); float pvhi = m_float;//pvhi
            if (pvhi == pvlo)
                pvhi = pvlo + 1;
            // Thresholds are read by name with the point name plus a suffix. The index -1 is
            // passed as the second argument.
            m_pointlib.POgs_getrealnew(m_PointName + ".PVLLTP", -1, ref m_float); float llalam = m_float;//llalam
            m_pointlib.POgs_getrealnew(m_PointName + ".PVHHTP", -1, ref m_float); float hhalam = m_float;//hhalam
            m_pointlib.POgs_getrealnew(m_PointName + ".PVLOTP", -1, ref m_float); float loalam = m_float;//loalam
            m_pointlib.POgs_getrealnew(m_PointName + ".PVHITP", -1, ref m_float); float hialam = m_float;//hialam
            // Later tests override earlier ones, so the order matters. Example with limits
            // 10/20/80/90: pv 15 gives LO, 85 gives HI and 95 gives HH. A NaN pv fails every
            // comparison and stays NR.
            if (pv < llalam) salam = "LL";
            if (pv >= llalam && pv < loalam) salam = "LO";
            if (pv >= loalam && pv < hialam) salam = "NR";
            if (pv >= hialam && pv < hhalam) salam = "HI";
            if (pv >= hhalam) salam = "HH";
            alam_str += salam;

            if (salam == "NR")
            {
                picbox_alam.BackColor = Color.FromArgb(0, 255, 0);
            }
            else
            {
                picbox_alam.BackColor = Color.FromArgb(255, 0, 0);
            }
            br = new SolidBrush(Color.White);
            rect = new Rectangle(346, 5, 500, 20);
            drawlefttext(e.Graphics, rect, alam_str, br);

        }

        /// <summary>
        /// Draws left-aligned and vertically centred text in Arial 10. The font is disposed after
        /// each call.
        /// </summary>
        private void drawlefttext(Graphics dc, Rectangle rect, String str, Brush br)
        {
            Font fnt = new Font("Arial", 10);
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Near;
            format.LineAlignment = StringAlignment.Center;
            dc.DrawString(str, fnt, br, rect, format);
            fnt.Dispose();
        }

        /// <summary>
        /// Same as drawlefttext but centred in both directions, in Arial 12.
        /// </summary>
        private void drawcentertext(Graphics dc, Rectangle rect, String str, Brush br)
        {
            Font fnt = new Font("Arial", 12);
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            dc.DrawString(str, fnt, br, rect, format);
            fnt.Dispose();
        }

        /// <summary>
        /// The label and the value share one rectangle: the label sits at its left edge and the
        /// value at its centre.
        /// </summary>
        private void DrawProperty(Graphics dc, Rectangle rect, string propertyname, string property)
        {
            SolidBrush brush = new SolidBrush(Color.White);
            drawlefttext(dc, rect, propertyname, brush);
            drawcentertext(dc, rect, property, brush);
        }

        /// <summary>
        /// Draws a two-column property table. Each cell is 450×30, the columns are at x 46 and 496,
        /// and rows start at y = 10 + 30 * step. On the first paint it also records a hot rectangle
        /// for each editable cell with its property suffix. Values use the point's PVFORMAT
        /// decimals.
        /// </summary>
        private void PointXIMU_Paint(object sender, PaintEventArgs e)
        {
            if (m_pointlib == null)
                return;
            if (m_PointName == string.Empty)
                return;

            short pindex = 0;
            m_pointlib.PointIndex(m_PointName, ref pindex);
            if (pindex == -1)
                return;
            short pformat = 0;
            m_pointlib.POgs_intPVFORMAT(pindex, ref pformat);
            // A negative format is clamped to 0, so the "N" format string stays valid. For
            // example, pformat 2 turns 12345.678 into "12,345.68" with culture grouping.
            if (pformat < 0)
            {
                pformat = 0;
            }
            string pvunit = "";
            string propertyvalue = "";
            int x = 46;
            int y = 10;
            int w = 450;
            int h = 30;
            int step = 0;            
            float retvalue = 0;
            // Only the first paint clears and refills the hot list. The cell rectangles depend
            // only on constants, so they stay valid.
            if (!m_bhasaddhotlist)
            {
                m_hotlist.Clear();
            }
            HotRect ht;
            //---------------------1
            Rectangle elem = new Rectangle(x, y + h * step, w, h);
            // Cells with fixed text (SH, SL, DV, SUM) get no hot rectangle, so they cannot be
            // selected or edited.
            pvunit = "SH  =";
            propertyvalue = "1.0";
            DrawProperty(e.Graphics, elem, pvunit, propertyvalue);
            elem = new Rectangle(x + w, y + h * step, w, h);
            pvunit = "HH  =";
            m_pointlib.POgs_getrealnew(m_PointName + ".PVHHTP", -1, ref retvalue);
            propertyvalue = retvalue.ToString("N" + pformat);
            DrawProperty(e.Graphics, elem, pvunit, propertyvalue);
            if (!m_bhasaddhotlist)
            {
                ht = new HotRect();
                ht.m_rect = elem;
                ht.m_sproperty = ".PVHHTP";
                ht.m_spropertyname = "HH";
                m_hotlist.Add(ht);
            }
            step++;
            //---------------------2
            elem = new Rectangle(x, y + h * step, w, h);
            pvunit = "SL  =";
            propertyvalue = "0.0";
            DrawProperty(e.Graphics, elem, pvunit, propertyvalue);
            elem = new Rectangle(x + w, y + h * step, w, h);
            pvunit = "PH  =";
            m_pointlib.POgs_getrealnew(m_PointName + ".PVHITP", -1, ref retvalue);
            propertyvalue = retvalue.ToString("N" + pformat);
            DrawProperty(e.Graphics, elem, pvunit, propertyvalue);
            if (!m_bhasaddhotlist)
            {
                ht = new HotRect();
                ht.m_rect = elem;
                ht.m_sproperty = ".PVHITP";
                ht.m_spropertyname = "PH";
                m_hotlist.Add(ht);
            }
            step++;
            //---------------------3
            string des = "";
            m_pointlib.POgs_stringEUDESC(pindex, ref des);
            elem = new Rectangle(x, y + h * step, w, h);
            pvunit = "PV  =";
            m_pointlib.POgs_getrealnew(m_PointName + ".PV", -1, ref retvalue);
            propertyvalue = retvalue.ToString("N" + pformat) + des;
            DrawProperty(e.Graphics, elem, pvunit, propertyvalue);
            if (!m_bhasaddhotlist)
            {
                ht = new HotRect();
                ht.m_rect = elem;
                ht.m_sproperty = ".PV";
                ht.m_spropertyname = "PV";
                m_hotlist.Add(ht);
            }  
            elem = new Rectangle(x + w, y + h * step, w, h);
            pvunit = "PL  =";
            m_pointlib.POgs_getrealnew(m_PointName + ".PVLOTP", -1, ref retvalue);
            propertyvalue = retvalue.ToString("N" + pformat);
            DrawProperty(e.Graphics, elem, pvunit, propertyvalue);
            if (!m_bhasaddhotlist)
            {
                ht = new HotRect();
                ht.m_rect = elem;
                ht.m_sproperty = ".PVLOTP";
                ht.m_spropertyname = "PL";
                m_hotlist.Add(ht);
            }
            step++;
            //---------------------4
            des = "";
            m_pointlib.POgs_stringEUDESC(pindex, ref des);
            elem = new Rectangle(x, y + h * step, w, h);
            pvunit = "SV  =";
            m_pointlib.POgs_getrealnew(m_PointName + ".SP", -1, ref retvalue);
            propertyvalue = retvalue.ToString("N" + pformat) + des;
            DrawProperty(e.Graphics, elem, pvunit, propertyvalue);
            if (!m_bhasaddhotlist)
            {
                ht = new HotRect();
                ht.m_rect = elem;
                ht.m_sproperty = ".SP";
                ht.m_spropertyname = "SV";
                m_hotlist.Add(ht);
            }  
            elem = new Rectangle(x + w, y + h * step, w, h);
            pvunit = "LL  =";
            m_pointlib.POgs_getrealnew(m_PointName + ".PVLLTP", -1, ref retvalue);
            propertyvalue = retvalue.ToString("N" + pformat);
            DrawProperty(e.Graphics, elem, pvunit, propertyvalue);
            if (!m_bhasaddhotlist)
            {
                ht = new HotRect();
                ht.m_rect = elem;
                ht.m_sproperty = ".PVLLTP";
                ht.m_spropertyname = "LL";
                m_hotlist.Add(ht);
            }
            step++;
            //---------------------5
            elem = new Rectangle(x, y + h * step, w, h);
            pvunit = "MV  =";
            m_pointlib.POgs_getrealnew(m_PointName + ".OP", -1, ref retvalue);
            propertyvalue = retvalue.ToString("N" + pformat) + "%";
            DrawProperty(e.Graphics, elem, pvunit, propertyvalue);
            if (!m_bhasaddhotlist)
            {
                ht = new HotRect();
                ht.m_rect = elem;
                ht.m_sproperty = ".OP";
                ht.m_spropertyname = "MV";
                m_hotlist.Add(ht);
            }
            elem = new Rectangle(x + w, y + h * step, w, h);
            pvunit = "VL  =";
            m_pointlib.POgs_getrealnew(m_PointName + ".PVROCPTP", -1, ref retvalue);
            propertyvalue = retvalue.ToString("N" + pformat);
            DrawProperty(e.Graphics, elem, pvunit, propertyvalue);
            if (!m_bhasaddhotlist)
            {
                ht = new HotRect();
                ht.m_rect = elem;
                ht.m_sproperty = ".PVROCPTP";
                ht.m_spropertyname = "VL";
                m_hotlist.Add(ht);
            }
            step++;
            //---------------------6
            elem = new Rectangle(x, y + h * step, w, h);
            pvunit = "DV  =";
            retvalue = 1.0f;
            propertyvalue = retvalue.ToString("N" + pformat);
            DrawProperty(e.Graphics, elem, pvunit, propertyvalue);
            elem = new Rectangle(x + w, y + h * step, w, h);
            pvunit = "DL  =";
            m_pointlib.POgs_getrealnew(m_PointName + ".ADVDEVTP", -1, ref retvalue);
            propertyvalue = retvalue.ToString("N" + pformat);
            DrawProperty(e.Graphics, elem, pvunit, propertyvalue);
            if (!m_bhasaddhotlist)
            {
                ht = new HotRect();
                ht.m_rect = elem;
                ht.m_sproperty = ".ADVDEVTP";
                ht.m_spropertyname = "DL";
                m_hotlist.Add(ht);
            }
            step++;
            //---------------------7
            elem = new Rectangle(x, y + h * step, w, h);
            pvunit = "SUM  =";
            propertyvalue = "";
            DrawProperty(e.Graphics, elem, pvunit, propertyvalue);
            elem = new Rectangle(x + w, y + h * step, w, h);
            pvunit = "SVH  =";
            m_pointlib.POgs_getrealnew(m_PointName + ".SPHILM", -1, ref retvalue);
            propertyvalue = retvalue.ToString("N" + pformat);
            DrawProperty(e.Graphics, elem, pvunit, propertyvalue);
            if (!m_bhasaddhotlist)
            {
                ht = new HotRect();
                ht.m_rect = elem;
                ht.m_sproperty = ".SPHILM";
                ht.m_spropertyname = "SVH";
                m_hotlist.Add(ht);
            }
            step++;
            //---------------------8
            elem = new Rectangle(x, y + h * step, w, h);
            pvunit = "OPHI  =";
            m_pointlib.POgs_getrealnew(m_PointName + ".OPHITP", -1, ref retvalue);
            propertyvalue = retvalue.ToString("N" + pformat);
            DrawProperty(e.Graphics, elem, pvunit, propertyvalue);
            if (!m_bhasaddhotlist)
            {
                ht = new HotRect();
                ht.m_rect = elem;
                ht.m_sproperty = ".OPHITP";
                ht.m_spropertyname = "OPHI";
                m_hotlist.Add(ht);
            }
            elem = new Rectangle(x + w, y + h * step, w, h);
            pvunit = "SVL  =";
            m_pointlib.POgs_getrealnew(m_PointName + ".SPLOLM", -1, ref retvalue);
            propertyvalue = retvalue.ToString("N" + pformat);
            DrawProperty(e.Graphics, elem, pvunit, propertyvalue);
            if (!m_bhasaddhotlist)
            {
                ht = new HotRect();
                ht.m_rect = elem;
                ht.m_sproperty = ".SPLOLM";
                ht.m_spropertyname = "SVL";
                m_hotlist.Add(ht);
            }
            step++;
            //---------------------9
            elem = new Rectangle(x, y + h * step, w, h);
            pvunit = "OPLO  =";
            m_pointlib.POgs_getrealnew(m_PointName + ".OPLOTP", -1, ref retvalue);
            propertyvalue = retvalue.ToString("N" + pformat);
            DrawProperty(e.Graphics, elem, pvunit, propertyvalue);
            if (!m_bhasaddhotlist)
            {
                ht = new HotRect();
                ht.m_rect = elem;
                ht.m_sproperty = ".OPLOTP";
                ht.m_spropertyname = "OPLO";
                m_hotlist.Add(ht);
            }
            step++;
            //---------------------10
            elem = new Rectangle(x, y + h * step, w, h);
            pvunit = "MSH  =";
            m_pointlib.POgs_getrealnew(m_PointName + ".OPHITP", -1, ref retvalue);
            propertyvalue = retvalue.ToString("N" + pformat);
            DrawProperty(e.Graphics, elem, pvunit, propertyvalue);
            if (!m_bhasaddhotlist)
            {
                ht = new HotRect();
                ht.m_rect = elem;
                ht.m_sproperty = ".OPHITP";
                ht.m_spropertyname = "MSH";
                m_hotlist.Add(ht);
            }
            step++;
            //---------------------11
            elem = new Rectangle(x, y + h * step, w, h);
            pvunit = "MSL  =";
            m_pointlib.POgs_getrealnew(m_PointName + ".OPLOTP", -1, ref retvalue);
            propertyvalue = retvalue.ToString("N" + pformat);
            DrawProperty(e.Graphics, elem, pvunit, propertyvalue);
            if (!m_bhasaddhotlist)
            {
                ht = new HotRect();
                ht.m_rect = elem;
                ht.m_sproperty = ".OPLOTP";
                ht.m_spropertyname = "MSL";
                m_hotlist.Add(ht);
            }
            step++;
            //---------------------画热点选中标记
            DrawSelectItem(e.Graphics);
            // Set only when the paint runs this far. A paint that returns early, for example with
            // no library, leaves the hot list to be built on a later paint.
            m_bhasaddhotlist = true;
        }

        private void PointXIMU_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Both edges are inclusive, unlike Rectangle.Contains. A point on y = 40 lies in both row
        /// 0 (10..40) and row 1 (40..70).
        /// </summary>
        private bool IsPtInRect(Point pt, Rectangle rect)
        {
            bool bPtInRect = true;
            if (pt.X < rect.Left || pt.X > rect.Right)
                bPtInRect = false;
            if (pt.Y < rect.Top || pt.Y > rect.Bottom)
                bPtInRect = false;
            return bPtInRect;
        }

        /// <summary>
        /// Marks the first selected cell with a green arrow to its left. Example for the right
        /// column's first row (x 496, y 10..40): a 10×6 bar at (476, 22) and a triangle
        /// (486,19)-(496,25)-(486,31), so the tip touches the cell.
        /// </summary>
        private void DrawSelectItem(Graphics dc)
        {
            foreach (HotRect ht in m_hotlist)
            {
                if (ht.m_bselected)
                {
                    int triwidth = 10;
                    int triheight = 6;
                    int triposx = ht.m_rect.Left - triwidth * 2;
                    int triposy = (ht.m_rect.Bottom + ht.m_rect.Top) / 2 - triheight / 2;
                    SolidBrush brush = new SolidBrush(Color.FromArgb(0, 255, 0));
                    dc.FillRectangle(brush, triposx, triposy, triwidth, triheight);
                    Point pt1 = new Point(triposx + triwidth, triposy - triheight / 2);
                    Point pt2 = new Point(triposx + 2 * triwidth, triposy + triheight / 2);
                    Point pt3 = new Point(triposx + triwidth, triposy + triheight * 3 / 2);
                    Point[] pts = { pt1, pt2, pt3 };
                    dc.FillPolygon(brush, pts);
                    // Only one marker is drawn, even when a boundary click selected two cells.
                    break;
                }
            }
        }

        /// <summary>
        /// Every cell containing the point is selected and all others are cleared, so clicking
        /// empty space clears the selection.
        /// </summary>
        private void CheckHotList(Point pt)
        {
            foreach (HotRect ht in m_hotlist)
            {
                if (IsPtInRect(pt, ht.m_rect))
                {
                    ht.m_bselected = true;
                }
                else
                {
                    ht.m_bselected = false;
                }
            }
        }

        /// <summary>
        /// Closes every stored child form and empties the table. If a Close throws, the rest are
        /// skipped and the table is not cleared.
        /// </summary>
        private void CloseChildrenFrm()
        {
            try
            {
                foreach (DictionaryEntry de in m_childrenfrm)
                {
                    Form frm = (Form)de.Value;
                    frm.Close();
                }
                m_childrenfrm.Clear();
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// The selection changes on mouse down. The marker appears on the next repaint, normally
        /// the next timer tick.
        /// </summary>
        private void PointXIMU_MouseDown(object sender, MouseEventArgs e)
        {
            CheckHotList(e.Location);
        }

        /// <summary>
        /// Opens a modal property editor for the first selected cell. It passes the cell's suffix
        /// and label and the point's decimal count, clamped to 0 as in the paint.
        /// </summary>
        private void PointXIMU_DoubleClick(object sender, EventArgs e)
        {
            foreach (HotRect ht in m_hotlist)
            {
                if (ht.m_bselected)
                {
                    short pindex = 0;
                    m_pointlib.PointIndex(m_PointName, ref pindex);
                    if (pindex == -1)
                        return;
                    short pformat = 0;
                    m_pointlib.POgs_intPVFORMAT(pindex, ref pformat);
                    if (pformat < 0)
                        pformat = 0;
                    FrmXimu_Property frmproperty = new FrmXimu_Property();
                    frmproperty.m_pointlib = m_pointlib;
                    frmproperty.m_PointName = m_PointName;
                    frmproperty.m_Property = ht.m_sproperty;
                    frmproperty.m_Propertyname = ht.m_spropertyname;
                    frmproperty.m_dotnumber = pformat;
                    frmproperty.ShowDialog();
                    break;
                }
            }
        }
        private void FrmXimu_FormClosed(object sender, FormClosedEventArgs e)
        {
            timerXimu.Enabled = false;
        }
        /// <summary>
        /// Closes the child dialogs and stops the refresh before the base close logic runs, so no
        /// tick refreshes while the window is closing.
        /// </summary>
        public override void BeginClose()
        {
            CloseChildrenFrm();
            timerXimu.Enabled = false;
            base.BeginClose();
        }
    }
}
