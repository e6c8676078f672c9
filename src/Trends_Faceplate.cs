/*
 * Shows up to eight trend pens of plant points on one plotting panel. Each pen has a point name, a
 * colour and a table of timed values. History rows come from the public DataSet m_lsData, which
 * the caller must fill before the form loads, and live values come from the point library. Load
 * builds the tables; then a one-second timer prepends a live row per pen and repaints, and each
 * paint turns the rows inside the visible window into pixel points. The window is Formvalue
 * minutes long and ends Formvalue times Add minutes before now, so the span buttons set Formvalue
 * and the scroll buttons move Add.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using ATLIB32Lib;
using IxreVio.Funcion;

namespace IxreVio
{
    /// <summary>
    /// The handlers below share the eight-slot arrays, which are indexed by pen: pen n on screen is
    /// index n-1, pens 1 to 4 sit on the left and pens 5 to 8 on the right.
    /// </summary>
    public class Trends_Faceplate : FrmParent
    {
        Graphics G = null;
        IATLib m_pointlib = null;
        /// <summary>
        /// Curve drawing surface. It is created in Load, so handlers that can run earlier, such as
        /// Resize, test it for null, and each paint gives it the current Graphics.
        /// </summary>
        C_QuShiCanvas Canvas = null;
        private int Count = 0;

        #region 4条曲线
        /// <summary>
        /// Drawing pen per slot. Its colour also serves as the hidden flag: Hide sets it to black
        /// and the Opening handlers test for black.
        /// </summary>
        private Pen[] pen = new Pen[8];

        /// <summary>
        /// Curve per slot, built only for named pens. AddValue writes into Line[j] for every named
        /// pen, so each named slot needs a curve here first.
        /// </summary>
        private CurveLine[] Line = new CurveLine[8];

        /// <summary>
        /// Point name per slot, with null meaning the slot is empty. Every loop over the pens tests
        /// this, and GetCurrentTable empties a table whose rows carry a different name.
        /// </summary>
        private string[] name = new string[8];
        #endregion

        /// <summary>
        /// Axis range used only by the scale labels. GetMaxPv replaces it with one pen's clamped
        /// engineering range.
        /// </summary>
        private float Maxpv = 100;
        private float MinPv = 0;

        /// <summary>
        /// Rows of PointName, PointValue and ValueTime per pen. Every row carries the pen's point
        /// name, which is what GetCurrentTable compares to detect a changed selection.
        /// </summary>
        private DataTable[] CurrentTable = new DataTable[8];

        /// <summary>
        /// Every column name of the history table, given to the selection dialog as the choices.
        /// </summary>
        private string[] AllPointName = null;
        /// <summary>
        /// Visible window length in minutes, set by the span buttons to a value from 1 to 10080.
        /// </summary>
        private int Formvalue = 0;
        /// <summary>
        /// End of the visible window. Each paint recomputes it as now minus Formvalue times Add
        /// minutes, and the scroll buttons test against the value from the last paint.
        /// </summary>
        private DateTime FormTime;
        /// <summary>
        /// Latest live value per pen for the value labels. Unnamed pens hold 0.
        /// </summary>
        private float[] currentValue = new float[8];

        /// <summary>
        /// Scroll offset in whole windows back from now. 0 shows the live window, and every span
        /// change resets it.
        /// </summary>
        private int Add = 0;

        /// <summary>
        /// History source the caller must set before Load. Tables[0] needs a Date column and one
        /// column per point name.
        /// </summary>
        public System.Data.DataSet m_lsData = null;

        /// <summary>
        /// Last selection dialog, disposed before the next one is created.
        /// </summary>
        private Trend_Selection trend = null;

        public Trends_Faceplate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Keeps the names at indices 0 to 7 and skips empty strings, leaving those slots null, so
        /// a ninth name or later is ignored. Curves are built in Load, not here.
        /// </summary>
        public Trends_Faceplate(IATLib pointlib, string[] pointname)
        {
            InitializeComponent();
            for (int i = 0; i < pointname.Length; i++)
            {
                if (i <= 7 && pointname[i] != "")
                {
                    name[i] = pointname[i];
                }
            }

            m_pointlib = pointlib;
        }

        /// <summary>
        /// Starts with all eight pens empty; pens are then chosen through the context menus.
        /// </summary>
        public Trends_Faceplate(IATLib pointlib)
        {
            InitializeComponent();
            m_pointlib = pointlib;
        }

        /// <summary>
        /// Order matters here. The drawing pens must exist before curves are built from them, and
        /// AddColumns must run before GetCurrentTable, which reads each table's rows. GetMaxPv(0)
        /// scales the axis to pen 1 when it is named and otherwise keeps the 0 to 100 default.
        /// </summary>
        private void Trends_Faceplate_Load(object sender, EventArgs e)
        {
            Pen DashGrid = new Pen(Color.Red, 2);
            DashGrid.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            // The last argument is (int)(Maxpv - MinPv), which is 100 here because Load runs
            // before any rescale.
            Canvas = new C_QuShiCanvas(DashGrid, 10, 10, panel10.Width, panel10.Height, 100, (int)(Maxpv - MinPv));

            // One fixed colour per pen index. The Clear and unhide menu cases restore these same
            // colours, so a change here must be copied there.
            pen[0] = new Pen(Color.FromArgb(0, 170, 0));
            pen[1] = new Pen(Color.FromArgb(85, 85, 255));
            pen[2] = new Pen(Color.FromArgb(255, 85, 85));
            pen[3] = new Pen(Color.FromArgb(255, 170, 85));
            pen[4] = new Pen(Color.FromArgb(255, 0, 255));
            pen[5] = new Pen(Color.FromArgb(114, 144, 144));
            pen[6] = new Pen(Color.FromArgb(0, 170, 170));
            pen[7] = new Pen(Color.FromArgb(170, 170, 0));

            // Sized to the column count, so GetAllPointName copies every column name, including
            // the Date column that GetCurrentTable reads times from.
            AllPointName = new string[m_lsData.Tables[0].Columns.Count];
            AllPointName = GetAllPointName(AllPointName, m_lsData.Tables[0]);

            // Only pens that already have a name get a curve on the canvas. The others get one
            // later through their Select menu item.
            for (int i = 0; i < name.Length; i++)
            {
                if (name[i] != null)
                {
                    Line[i] = new CurveLine(pen[i], 2);
                    Canvas.Ary_Line.Add(Line[i]);
                }
            }

            // The default window is 5 minutes and, with Add at 0, it ends now.
            Formvalue = 5;
            FormTime = DateTime.Now.AddMinutes(-Formvalue * Add);

            AddColumns();
            GetCurrentTable();
            GetCurrentValue();
            GetMaxPv(0);

            // Stores the panel size as the canvas grid size and passes the change since the last
            // stored size as heightChange and widthChange, the same step Resize performs.
            if (Canvas != null)
            {
                Canvas.heightChange = panel10.Height - Canvas.GridH;
                Canvas.widthChange = panel10.Width - Canvas.GridW;
                Canvas.GridH = panel10.Height;
                Canvas.GridW = panel10.Width;
            }
            UpdateValues();
        }

        /// <summary>
        /// 添加table的列
        /// </summary>
        private void AddColumns()
        {
            // Builds all eight tables, named pens or not, so any index can be read without a null
            // check. Columns added by name are of type string, so values and times are stored as
            // text and converted back on read. Calling this again would drop every row.
            for (int i = 0; i < 8; i++)
            {
                CurrentTable[i] = new DataTable();
                CurrentTable[i].Columns.Add("PointName");
                CurrentTable[i].Columns.Add("PointValue");
                CurrentTable[i].Columns.Add("ValueTime");
            }
        }

        /// <summary>
        /// 得到当前曲线对应值的table
        /// </summary>
        private void GetCurrentTable()
        {
            // A table is cleared and rebuilt only when its pen's point changed, so choosing or
            // clearing a pen never leaves old rows from the previous point name behind, and the
            // live rows of the other pens stay.
            for (int i = 0; i < 8; i++)
            {
                // A pen cleared to null also matches here, because no stored name equals null, so
                // its rows are dropped.
                if (CurrentTable[i].Rows.Count > 0 && CurrentTable[i].Rows[0]["PointName"].ToString() != name[i])
                {
                    CurrentTable[i].Rows.Clear();
                }
            }

            int iPt = 0;
            float value = 0;

            DateTime now = DateTime.Now;

            //切换趋势点，最新历史数据显示BUG。2013-12-03
            if (m_lsData.Tables[0].Rows.Count > 0)
            {
                double lsTime = 0.0;
                for (int i = 0; i < m_lsData.Tables[0].Rows.Count; i++)
                {
                    DateTime tempT = Convert.ToDateTime(m_lsData.Tables[0].Rows[i].ItemArray[0]);
                    TimeSpan ts = now.Subtract(tempT);
                    if (lsTime < ts.TotalSeconds)
                    {
                        lsTime = ts.TotalSeconds;
                    }
                }//计算与当前时间最大的秒数
                now = now.AddSeconds(lsTime * (-1));
            }

            for (int i = 0; i < 8; i++)
            {
                // Only pens with an empty table are filled. A pen whose name did not change keeps
                // its rows, including the live rows added since load.
                if (name[i] != null && CurrentTable[i].Rows.Count == 0)
                {
                    // The pen's history is the column named after its point. A point with no such
                    // column gets only the live row added below.
                    foreach (DataColumn col in m_lsData.Tables[0].Columns)
                    {
                        if (col.ColumnName == name[i])
                        {
                            //解决趋势曲线上某一段趋势曲线丢失的问题 2014-9-17
                            for (int j = 0; j < m_lsData.Tables[0].Rows.Count; j++)
                            {
                                // Each copied row takes its time from the history table's Date
                                // column.
                                DateTime tempt = Convert.ToDateTime(m_lsData.Tables[0].Rows[j]["Date"]);
                                DataRow dataRow = CurrentTable[i].NewRow();
                                dataRow["PointName"] = name[i];
                                dataRow["PointValue"] = m_lsData.Tables[0].Rows[j][name[i]];
                                dataRow["ValueTime"] = tempt;//按数据库里保存的时间来画图
                                CurrentTable[i].Rows.Add(dataRow);
                            }
                        }
                    }
                    // A live row read from the point library goes ahead of the history rows, so a
                    // newly selected pen shows its current value at once.
                    DataRow dRow = CurrentTable[i].NewRow();
                    dRow["PointName"] = name[i];
                    // The point index is looked up by name and narrowed to short for the PV read.
                    m_pointlib.Pogs_GetPointIndex(name[i], ref iPt);
                    m_pointlib.POgs_realPV((short)iPt, ref value);
                    dRow["PointValue"] = value.ToString();//显示的时间如果不对，要检查下服务器和本地的时间同步。
                    dRow["ValueTime"] = DateTime.Now.ToString();
                    // Insert at index 0 so the newest sample comes first, matching the rows
                    // AddPointValue adds on each tick.
                    CurrentTable[i].Rows.InsertAt(dRow, 0);
                }
            }
        }

        /// <summary>
        /// 得到当前PV值，显示在左上
        /// </summary>
        private void GetCurrentValue()
        {
            short iPoint = 0;
            float ftemp=0f;
            string str = "";
            float f1 = 0;
            float f2 = 0;
            // For each named pen, reads the live PV, the point description and the engineering
            // limits. The limits are only displayed here; the axis range comes from GetMaxPv.
            for (int i = 0; i < 8; i++)
            {
                if (name[i] != null)
                {
                    m_pointlib.PointIndex(name[i], ref iPoint);
                    m_pointlib.POgs_realPV(iPoint, ref ftemp);//实时值
                    currentValue[i] = ftemp;
                    m_pointlib.POgs_stringPTDESC(iPoint, ref str);//点描述
                    m_pointlib.POgs_realPVEUHI(iPoint, ref f1);
                    m_pointlib.POgs_realPVEULO(iPoint, ref f2);
                    
                    //解决某些位号因为没有设置量程导致曲线看不到的问题 2014-9-16
                    if (f1 < 1)
                    {
                        // Limits are clamped before display: a high limit below 1 becomes 1 and a
                        // low limit below 0 becomes 0. For example, 0.5 and -10 are shown as 1.00
                        // - 0.00. Translate and GetMaxPv apply the same clamps, so the labels
                        // agree with the drawn curve.
                        f1 = 1;
                    }
                    if (f2 < 0)
                    {
                        f2 = 0;
                    }
                    // j is the 1-based pen number built into the label names. The labels lb1_Desc
                    // through lb8_Max must keep these exact names for the lookup to find them.
                    int j = i + 1;
                    panel8.Controls["lb" + j + "_Desc"].Text = name[i] + " - " + str;
                    // Shown as high then low with two decimals, for example 100.00 - 0.00.
                    panel8.Controls["lb" + j + "_Max"].Text = f1.ToString("#0.00") + " - " + f2.ToString("#0.00");
                }
                else
                {
                    // Unnamed pens read 0, so their value label below shows 0.
                    currentValue[i] = 0;
                }
            }

            // Pens 1 to 4 feed the left-hand value labels and pens 5 to 8 the right-hand ones. A
            // value of exactly -1 blanks the label instead.
            if (currentValue[0] != -1)
            {
                lbLeft1.Text = currentValue[0].ToString();
            }
            else
            {
                lbLeft1.Text = "";
            }
            if (currentValue[1] != -1)
            {
                lbLeft2.Text = currentValue[1].ToString();
            }
            else
            {
                lbLeft2.Text = "";
            }
            if (currentValue[2] != -1)
            {
                lbLeft3.Text = currentValue[2].ToString();
            }
            else
            {
                lbLeft3.Text = "";
            }
            if (currentValue[3] != -1)
            {
                lbLeft4.Text = currentValue[3].ToString();
            }
            else
            {
                lbLeft4.Text = "";
            }
            if (currentValue[4] != -1)
            {
                lbRight1.Text = currentValue[4].ToString();
            }
            else
            {
                lbRight1.Text = "";
            }
            if (currentValue[5] != -1)
            {
                lbRight2.Text = currentValue[5].ToString();
            }
            else
            {
                lbRight2.Text =  "";
            }
            if (currentValue[6] != -1)
            {
                lbRight3.Text = currentValue[6].ToString();
            }
            else
            {
                lbRight3.Text = "";
            }
            if (currentValue[7] != -1)
            {
                lbRight4.Text = currentValue[7].ToString();
            }
            else
            {
                lbRight4.Text = "";
            }
        }

        /// <summary>
        /// 添加最新现场值
        /// </summary>
        /// <param name="CurrentTable"></param>
        private void AddPointValue(DataTable[] CurrentTable)
        {
            short type = 0;
            short index = 0;
            float temf = 0;

            // The timer calls this once per tick, so each named pen's table gains one row per
            // second. Tables only grow while a pen keeps its point and are emptied when
            // GetCurrentTable sees a different name.
            for (int i = 0; i < 8; i++)
            {
                if (name[i] == null)
                {
                    continue;
                }

                // The row is stamped with the local clock, not with a time from the point library.
                DateTime time = DateTime.Now;
                DataRow row = CurrentTable[i].NewRow();
                row["PointName"] = name[i];
                m_pointlib.PointIndex(name[i], ref index);
                m_pointlib.PointType(index, ref type);
                // Point types 4 and 7 are sampled from their output value. Every other type,
                // listed or not, is sampled from PV.
                switch (type)
                {
                    case 3:
                    case 6:
                    case 1://：按钮点
                    case 2://2：选择器点
                    case 5://5：累积器点
                        {
                            m_pointlib.POgs_realPV(index, ref temf);
                            break;
                        }
                    case 4://4：算法点
                    case 7://7：批量控制算法点
                        {
                            m_pointlib.POgs_realOP(index, ref temf);
                            break;
                        }
                    default:
                        {
                            m_pointlib.POgs_realPV(index, ref temf);
                            break;
                        }
                }
                row["PointValue"] = temf.ToString();
                row["ValueTime"] = time.ToString();
                // Insert at index 0 so the newest row comes first, ahead of the history rows.
                CurrentTable[i].Rows.InsertAt(row, 0);
            }
        }

        /// <summary>
        /// 添加数据进曲线
        /// </summary>
        private void AddValue(DataTable[] table, int value, DateTime time)
        {
            // value is the window length in minutes and time is the window end. A row is plotted
            // when its time is from 7 seconds before the window start up to, but not including,
            // the end, or from 7 to 15 seconds past the end. For example, a 5-minute window ending
            // 12:00:00 takes 11:54:53 up to 12:00:00 and also 12:00:07 to 12:00:15. Points are
            // added in table order, newest first.
            for (int j = 0; j < 8; j++)
            {
                if (name[j] == null)
                {
                    continue;
                }
                foreach (DataRow row in table[j].Rows)
                {
                    if (time.AddSeconds(7) > Convert.ToDateTime(row["ValueTime"]))
                    {
                        if (Convert.ToDateTime(row["ValueTime"]) >= time.AddSeconds(-value * 60 - 7) &&
                            Convert.ToDateTime(row["ValueTime"]) < time)
                        {
                            // Line[j] must already exist for every named pen; Load and the Select
                            // cases create it.
                            Line[j].Points.Add(Translate(row, value, time));
                        }
                    }
                    else
                    {
                        if (Convert.ToDateTime(row["ValueTime"]) >= time.AddSeconds(-value * 60 - 7) &&
                            Convert.ToDateTime(row["ValueTime"]) <= time.AddSeconds(15))
                        {
                            Line[j].Points.Add(Translate(row, value, time));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 转化曲线格式
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        private PointF Translate(DataRow row, int value, DateTime time)
        {
            float f1 = 0f, f2 = 0f;
            short index = 0;
            // row[0] is the PointName column. The range is looked up again for every plotted row,
            // with the same clamps as GetCurrentValue.
            m_pointlib.PointIndex(row[0].ToString(), ref index);
            m_pointlib.POgs_realPVEUHI(index, ref f1);
            m_pointlib.POgs_realPVEULO(index, ref f2);

            //解决某些位号因为没有设置量程导致曲线看不到的问题 2014-9-16
            if (f1 < 1)
            {
                f1 = 1;
            }
            if (f2 < 0)
            {
                f2 = 0;
            }

            PointF _value = new PointF();
            TimeSpan ts = new TimeSpan();
            DateTime ago = time.AddMinutes(-value);
            ts = Convert.ToDateTime(row["ValueTime"]) - ago;
            // X is the seconds since the window start, scaled to the panel width. Example: width
            // 1249, a 5-minute window and a row 150 s after the start give 1249 / 300 * 150 =
            // 624.5, which Convert.ToInt32 rounds to even as 624. Rows in the 7 s before the start
            // get a small negative X, down to about -29 here.
            _value.X = Convert.ToInt32((float)panel10.Width / (value * 60) * ts.TotalSeconds);

            //解决某些位号因为没有量程导致曲线为直线的问题 2014-9-16
            if (f1 - f2 != 0)
            {
                // Y scales the value above the low limit f2 by panel height over the range width
                // (f1 - f2), then flips it because screen Y grows downward. Example: height 440,
                // range 0..100, value 25 gives 440 - 110 - 1 = 329.
                _value.Y = Convert.ToInt32(panel10.Height - (float)panel10.Height / (f1 - f2) * (Convert.ToSingle(row["PointValue"]) - f2)-1);
            }
            else//如果某些位号没有量程就画到画图面板的底部。这样就可以按照数据的大小看到了。 2014-9-16
            {
                // Given the clamps above, this branch runs only when the high and low limits are
                // equal and at least 1, for example both 5. All such points then sit one pixel
                // above the panel's bottom edge.
                _value.Y = Convert.ToInt32(panel10.Height-1);
            }

            return _value;
        }

        /// <summary>
        /// 获取点名对应的最大和最小值
        /// </summary>
        /// <param name="index_a"></param>
        private void GetMaxPv(int index_a)
        {
            short iPoint = 0 ;
            float f1 = 0;
            float f2 = 0;

            // An index outside 0 to 7, or a pen with no name, keeps the current range. The scale
            // labels are redrawn either way.
            if (index_a < name.Length && index_a >= 0)
            {
                if (name[index_a] != null && name[index_a] != "")
                {
                    m_pointlib.PointIndex(name[index_a], ref iPoint);
                    m_pointlib.POgs_realPVEUHI(iPoint, ref f1);
                    m_pointlib.POgs_realPVEULO(iPoint, ref f2);

                    //解决某些位号因为没有设置量程导致曲线看不到的问题 2014-9-16
                    if (f1 < 1)
                    {
                        f1 = 1;
                    }
                    if (f2 < 0)
                    {
                        f2 = 0;
                    }

                    // Only the scale labels read Maxpv and MinPv. Translate scales each pen to its
                    // own range, so the curves do not move when the axis is rescaled.
                    Maxpv = f1;
                    MinPv = f2;
                }
            }

            UpdateValues();
        }
  
        private string[] GetAllPointName(string[] name, DataTable table)
        {
            // Copies column names in column order into the array passed in, stops when the array
            // is full, and returns that same array. A shorter array keeps only the first names.
            int i = 0;
            foreach (DataColumn col in table.Columns)
            {
                if (i < name.Length)
                {
                    name[i] = col.ColumnName;
                    i++;
                }
            }
            return name;
        }

        /// <summary>
        /// 更新文本
        /// </summary>
        private void UpdateValues()
        {
            // Scale labels sit at quarter steps of the plot height, using integer division. For a
            // height of 440 the tops are 0, 110, 220 and 330, and the bottom pair sits at 440 - 12
            // + 2 = 430 when label8 is 12 high. AddTimeLine draws its horizontal lines at these
            // same tops.
            label1.Top = 0;
            label2.Top = label1.Top;
            label3.Top = label2.Top + panel10.Height / 4;
            label4.Top = label3.Top;
            label5.Top = label3.Top + panel10.Height / 4;
            label6.Top = label5.Top;
            label7.Top = label5.Top + panel10.Height / 4;
            label10.Top = label7.Top;
            label8.Top = label7.Top + panel10.Height/4 - label8.Height + 2;
            label9.Top = label8.Top;
            // Texts step down from Maxpv to MinPv in quarters. For 0 to 100 they read 100.00,
            // 75.00, 50.00, 25.00 and 0.00.
            label2.Text = Maxpv.ToString("#0.00");
            label3.Text = (Maxpv - (Maxpv - MinPv) / 4).ToString("#0.00");
            label5.Text = (Maxpv - (Maxpv - MinPv)/2).ToString("#0.00");
            label7.Text = (MinPv + (Maxpv - MinPv) / 4).ToString("#0.00");
            label9.Text = MinPv.ToString("#0.00");
        }


        /// <summary>
        /// 添加辅助时间线
        /// </summary>
        /// <param name="G"></param>
        private void AddTimeLine(Graphics G)
        {
            #region 
            //虚线的设置
            Pen DashGrid = new Pen(Color.White,0.25f);
            // Draws three horizontal dashed lines at the tops of label3, label5 and label7, and
            // three vertical ones at quarter widths. The label tops are panel9 coordinates used on
            // panel10; they line up because both panels are docked side by side with the same top
            // and height.
            DashGrid.DashPattern = new float[] { 3, 4 };

            Point beginhor1 = new Point(0, label3.Top);
            Point endhor1 = new Point(panel10.Width, label3.Top);
            G.DrawLine(DashGrid, beginhor1, endhor1);
            Point beginhor2 = new Point(0, label5.Top);
            Point endhor2 = new Point(panel10.Width, label5.Top);
            G.DrawLine(DashGrid, beginhor2, endhor2);
            Point beginhor3 = new Point(0, label7.Top);
            Point endhor3 = new Point(panel10.Width, label7.Top);
            G.DrawLine(DashGrid, beginhor3, endhor3);

            Point beginver1 = new Point(panel10.Width / 4, 0);
            Point endver1 = new Point(panel10.Width / 4, panel10.Height);
            G.DrawLine(DashGrid, endver1, beginver1);
            Point beginver2 = new Point(panel10.Width / 2, 0);
            Point endver2 = new Point(panel10.Width / 2, panel10.Height);
            G.DrawLine(DashGrid, beginver2, endver2);
            Point beginver3 = new Point(panel10.Width * 3 / 4, 0);
            Point endver3 = new Point(panel10.Width * 3 / 4, panel10.Height);
            G.DrawLine(DashGrid, beginver3, endver3); 
            DashGrid.Dispose();
            #endregion
        }

        private void panel10_Paint(object sender, PaintEventArgs e)
        {
            // Grid lines are drawn first so the curves paint over them.
            AddTimeLine(e.Graphics);
            // The canvas gets this paint's Graphics every time, because that object is valid only
            // while the handler runs.
            Canvas.m_G = e.Graphics;
            // Point lists are emptied before they are refilled, otherwise each paint would append
            // a second copy of every point.
            foreach (CurveLine Curve in Line)
            {
                if (Curve != null)
                {
                    if (Curve.Points.Count > 0)
                    {
                        Curve.Values.Clear();
                        Curve.Points.Clear();
                    }
                }
            }

            // FormTime is rebuilt here, so a change to Formvalue or Add shows at the next paint,
            // which at the latest is the next timer tick's refresh.
            FormTime = DateTime.Now.AddMinutes(-Formvalue * Add);
            AddValue(CurrentTable, Formvalue, FormTime);
            Canvas.Draw();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
        }

        private void Trends_Faceplate_Resize(object sender, EventArgs e)
        {
            // Moves the scale labels to the new panel height.
            UpdateValues();
            if (Canvas != null)
            {
                // heightChange and widthChange hold the size change since the last stored grid
                // size; for example, a grid height of 440 and a new panel height of 500 give 60.
                // Canvas is null until Load, so a resize before then only moves the labels.
                Canvas.heightChange = panel10.Height - Canvas.GridH;
                Canvas.widthChange = panel10.Width - Canvas.GridW;
                Canvas.GridH = panel10.Height;
                Canvas.GridW = panel10.Width;
            }
        }

        private void conBtn1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Cases match the exact menu texts, two leading spaces included, so a text changed in
            // the designer or in the Opening handler must be changed here too. The point-name item
            // falls through to default and does nothing.
            switch (e.ClickedItem.Text)
            {
                case "  Select Trend Pen 1":
                    if (trend != null)
                    {
                        trend.Dispose();
                    }
                    // Each Select builds a new dialog and gives it the whole name array plus this
                    // pen's index. The chosen name is read back from PointName at that index after
                    // the modal dialog closes.
                    trend = new Trend_Selection();
                    trend.StartPosition = FormStartPosition.CenterScreen;
                    trend.PointName = name;
                    trend.AllName = AllPointName;
                    trend.Index = 0;
                    trend.ShowDialog();
                    name[0] = trend.PointName[0];
                    // Rebuilds this pen's table only if its name changed; a selection that leaves
                    // the pen empty drops its rows.
                    GetCurrentTable();
                    // If the dialog leaves the pen unnamed, the old curve stays on the canvas, but
                    // paint clears its points and AddValue never refills them.
                    if (name[0] != null)
                    {
                        Canvas.Ary_Line.Remove(Line[0]);
                        Line[0] = new CurveLine(pen[0], 2);
                        // Each selection takes the pen's old curve out of the canvas list and
                        // appends the new one.
                        Canvas.Ary_Line.Add(Line[0]);
                    }
                    break;
                case "  Clear Trend Pen 1":
                    // Setting the name to null and calling GetCurrentTable empties this pen's
                    // table.
                    name[0] = null;
                    GetCurrentTable();
                    lbLeft1.Text = "0.00";
                    // Index 6 is the point-name item appended by the Opening handler. Clear is
                    // enabled only while that item exists.
                    conBtn1.Items.RemoveAt(6);
                    // Restores the pen's colour so that a later selection is not drawn hidden.
                    pen[0].Color = Color.FromArgb(0, 170, 0);
                    break;
                case "  Hide Trend Pen 1":
                    // Black on the black plot panel hides the curve, and the Opening handler reads
                    // black as the hidden state when it adds the check mark.
                    pen[0].Color = Color.Black;
                    pen[0].Width = 0;
                    break;
                case "  Hide Trend Pen 1 √":
                    // The check-marked text means the pen is hidden; clicking it restores the
                    // colour.
                    pen[0].Color = Color.FromArgb(0, 170, 0);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Same steps as the pen 1 handler for index 1; the texts must match conBtn2's items and
        /// the colour must match pen[1] in Load.
        /// </summary>
        private void conBtn2_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            switch (e.ClickedItem.Text)
            {
                case "  Select Trend Pen 2":
                    if (trend != null)
                    {
                        trend.Dispose();
                    }
                    trend = new Trend_Selection();
                    trend.StartPosition = FormStartPosition.CenterScreen;
                    trend.PointName = name;
                    trend.AllName = AllPointName;
                    trend.Index = 1;
                    trend.ShowDialog();
                    name[1] = trend.PointName[1];
                    GetCurrentTable();
                    if (name[1] != null)
                    {
                        Canvas.Ary_Line.Remove(Line[1]);
                        Line[1] = new CurveLine(pen[1], 2);
                        Canvas.Ary_Line.Add(Line[1]);
                    }
                    break;
                case "  Clear Trend Pen 2":
                    name[1] = null;
                    GetCurrentTable();
                    lbLeft2.Text = "0.00";
                    conBtn2.Items.RemoveAt(6);
                    pen[1].Color = Color.FromArgb(85, 85, 255);
                    break;
                case "  Hide Trend Pen 2":
                    pen[1].Color = Color.Black;
                    pen[1].Width = 0;
                    break;
                case "  Hide Trend Pen 2 √":
                    pen[1].Color = Color.FromArgb(85, 85, 255);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Pen 3, index 2, writes lbLeft3 when cleared.
        /// </summary>
        private void conBtn3_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            switch (e.ClickedItem.Text)
            {
                case "  Select Trend Pen 3":
                    if (trend != null)
                    {
                        trend.Dispose();
                    }
                    trend = new Trend_Selection();
                    trend.StartPosition = FormStartPosition.CenterScreen;
                    trend.PointName = name;
                    trend.AllName = AllPointName;
                    trend.Index = 2;
                    trend.ShowDialog();
                    name[2] = trend.PointName[2];
                    GetCurrentTable();
                    if (name[2] != null)
                    {
                        Canvas.Ary_Line.Remove(Line[2]);
                        Line[2] = new CurveLine(pen[2], 2);
                        Canvas.Ary_Line.Add(Line[2]);
                    }
                    break;
                case "  Clear Trend Pen 3":
                    name[2] = null;
                    GetCurrentTable();
                    lbLeft3.Text = "0.00";
                    conBtn3.Items.RemoveAt(6);
                    pen[2].Color = Color.FromArgb(255, 85, 85);
                    break;
                case "  Hide Trend Pen 3":
                    pen[2].Color = Color.Black;
                    pen[2].Width = 0;
                    break;
                case "  Hide Trend Pen 3 √":
                    pen[2].Color = Color.FromArgb(255, 85, 85);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Pen 4, index 3. Its menu is one item shorter than the others, which changes the index
        /// that Clear removes.
        /// </summary>
        private void conBtn4_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            switch (e.ClickedItem.Text)
            {
                case "  Select Trend Pen 4":
                    if (trend != null)
                    {
                        trend.Dispose();
                    }
                    trend = new Trend_Selection();
                    trend.StartPosition = FormStartPosition.CenterScreen;
                    trend.PointName = name;
                    trend.AllName = AllPointName;
                    trend.Index = 3;
                    trend.ShowDialog();
                    name[3] = trend.PointName[3];
                    GetCurrentTable();
                    if (name[3] != null)
                    {
                        Canvas.Ary_Line.Remove(Line[3]);
                        Line[3] = new CurveLine(pen[3], 2);
                        Canvas.Ary_Line.Add(Line[3]);
                    }
                    break;
                case "  Clear Trend Pen 4":
                    name[3] = null;
                    GetCurrentTable();
                    lbLeft4.Text = "0.00";
                    // conBtn4 has five designer items (no separator), so its point-name item is
                    // at index 5.
                    conBtn4.Items.RemoveAt(5);
                    pen[3].Color = Color.FromArgb(255, 170, 85);
                    break;
                case "  Hide Trend Pen 4":
                    pen[3].Color = Color.Black;
                    pen[3].Width = 0;
                    break;
                case "  Hide Trend Pen 4 √":
                    pen[3].Color = Color.FromArgb(255, 170, 85);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Pen 5, index 4, is the first right-hand pen and writes lbRight1 when cleared.
        /// </summary>
        private void conBtn5_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            switch (e.ClickedItem.Text)
            {
                case "  Select Trend Pen 5":
                    if (trend != null)
                    {
                        trend.Dispose();
                    }
                    trend = new Trend_Selection();
                    trend.StartPosition = FormStartPosition.CenterScreen;
                    trend.PointName = name;
                    trend.AllName = AllPointName;
                    trend.Index = 4;
                    trend.ShowDialog();
                    name[4] = trend.PointName[4];
                    GetCurrentTable();
                    if (name[4] != null)
                    {
                        Canvas.Ary_Line.Remove(Line[4]);
                        Line[4] = new CurveLine(pen[4], 2);
                        Canvas.Ary_Line.Add(Line[4]);
                    }
                    break;
                case "  Clear Trend Pen 5":
                    name[4] = null;
                    GetCurrentTable();
                    lbRight1.Text = "0.00";
                    conBtn5.Items.RemoveAt(6);
                    pen[4].Color = Color.FromArgb(255, 0, 255);
                    break;
                case "  Hide Trend Pen 5":
                    pen[4].Color = Color.Black;
                    pen[4].Width = 0;
                    break;
                case "  Hide Trend Pen 5 √":
                    pen[4].Color = Color.FromArgb(255, 0, 255);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Pen 6, index 5, writes lbRight2 when cleared.
        /// </summary>
        private void conBtn6_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            switch (e.ClickedItem.Text)
            {
                case "  Select Trend Pen 6":
                    if (trend != null)
                    {
                        trend.Dispose();
                    }
                    trend = new Trend_Selection();
                    trend.StartPosition = FormStartPosition.CenterScreen;
                    trend.PointName = name;
                    trend.AllName = AllPointName;
                    trend.Index = 5;
                    trend.ShowDialog();
                    name[5] = trend.PointName[5];
                    GetCurrentTable();
                    if (name[5] != null)
                    {
                        Canvas.Ary_Line.Remove(Line[5]);
                        Line[5] = new CurveLine(pen[5], 2);
                        Canvas.Ary_Line.Add(Line[5]);
                    }
                    break;
                case "  Clear Trend Pen 6":
                    name[5] = null;
                    GetCurrentTable();
                    lbRight2.Text = "0.00";
                    conBtn6.Items.RemoveAt(6);
                    pen[5].Color = Color.FromArgb(114, 144, 144);
                    break;
                case "  Hide Trend Pen 6":
                    pen[5].Color = Color.Black;
                    pen[5].Width = 0;
                    break;
                case "  Hide Trend Pen 6 √":
                    pen[5].Color = Color.FromArgb(114, 144, 144);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Pen 7, index 6, writes lbRight3 when cleared.
        /// </summary>
        private void conBtn7_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            switch (e.ClickedItem.Text)
            {
                case "  Select Trend Pen 7":
                    if (trend != null)
                    {
                        trend.Dispose();
                    }
                    trend = new Trend_Selection();
                    trend.StartPosition = FormStartPosition.CenterScreen;
                    trend.PointName = name;
                    trend.AllName = AllPointName;
                    trend.Index = 6;
                    trend.ShowDialog();
                    name[6] = trend.PointName[6];
                    GetCurrentTable();
                    if (name[6] != null)
                    {
                        Canvas.Ary_Line.Remove(Line[6]);
                        Line[6] = new CurveLine(pen[6], 2);
                        Canvas.Ary_Line.Add(Line[6]);
                    }
                    break;
                case "  Clear Trend Pen 7":
                    name[6] = null;
                    GetCurrentTable();
                    lbRight3.Text = "0.00";
                    conBtn7.Items.RemoveAt(6);
                    pen[6].Color = Color.FromArgb(0, 170, 170);
                    break;
                case "  Hide Trend Pen 7":
                    pen[6].Color = Color.Black;
                    pen[6].Width = 0;
                    break;
                case "  Hide Trend Pen 7 √":
                    pen[6].Color = Color.FromArgb(0, 170, 170);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Pen 8, index 7, writes lbRight4 when cleared.
        /// </summary>
        private void conBtn8_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            switch (e.ClickedItem.Text)
            {
                case "  Select Trend Pen 8":
                    if (trend != null)
                    {
                        trend.Dispose();
                    }
                    trend = new Trend_Selection();
                    trend.StartPosition = FormStartPosition.CenterScreen;
                    trend.PointName = name;
                    trend.AllName = AllPointName;
                    trend.Index = 7;
                    trend.ShowDialog();
                    name[7] = trend.PointName[7];
                    GetCurrentTable();
                    if (name[7] != null)
                    {
                        Canvas.Ary_Line.Remove(Line[7]);
                        Line[7] = new CurveLine(pen[7], 2);
                        Canvas.Ary_Line.Add(Line[7]);
                    }
                    break;
                case "  Clear Trend Pen 8":
                    name[7] = null;
                    GetCurrentTable();
                    lbRight4.Text = "0.00";
                    conBtn8.Items.RemoveAt(6);
                    pen[7].Color = Color.FromArgb(170, 170, 0);
                    break;
                case "  Hide Trend Pen 8":
                    pen[7].Color = Color.Black;
                    pen[7].Width = 0;
                    break;
                case "  Hide Trend Pen 8 √":
                    pen[7].Color = Color.FromArgb(170, 170, 0);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Runs before pen 1's menu shows. An empty pen enables only Select. A named pen appends
        /// its point name once as a seventh item, enables only Clear, and marks Hide with a check
        /// when the pen is black.
        /// </summary>
        private void conBtn1_Opening(object sender, CancelEventArgs e)
        {
            //增加右键菜单的功能。 2014-09-16
            if (name[0] == null)
            {
                conBtn1.Items[0].Enabled = true;
                conBtn1.Items[1].Enabled = false;
                conBtn1.Items[2].Text = "  Hide Trend Pen 1";
            }
            else
            {
                // Select is disabled while the pen is named, so the name changes only after Clear,
                // which removes this item. That keeps the item in step with name[0].
                if (conBtn1.Items.Count < 7)
                {
                    conBtn1.Items.Add("  " + name[0]);
                }
                conBtn1.Items[0].Enabled = false;
                conBtn1.Items[1].Enabled = true;

                if (pen[0].Color == Color.Black)
                {
                    conBtn1.Items[2].Text = "  Hide Trend Pen 1 √";
                }
                else
                {
                    conBtn1.Items[2].Text = "  Hide Trend Pen 1";
                }
            }
        }

        /// <summary>
        /// Same as pen 1's Opening handler, for index 1 and conBtn2.
        /// </summary>
        private void conBtn2_Opening(object sender, CancelEventArgs e)
        {
            if (name[1] == null)
            {
                conBtn2.Items[0].Enabled = true;
                conBtn2.Items[1].Enabled = false;
                conBtn2.Items[2].Text = "  Hide Trend Pen 2";
            }
            else
            {
                if (conBtn2.Items.Count < 7)
                {
                    conBtn2.Items.Add("  " + name[1]);
                }
                conBtn2.Items[0].Enabled = false;
                conBtn2.Items[1].Enabled = true;

                if (pen[1].Color == Color.Black)
                {
                    conBtn2.Items[2].Text = "  Hide Trend Pen 2 √";
                }
                else
                {
                    conBtn2.Items[2].Text = "  Hide Trend Pen 2";
                }
            }
        }

        private void conBtn3_Opening(object sender, CancelEventArgs e)
        {
            if (name[2] == null)
            {
                conBtn3.Items[0].Enabled = true;
                conBtn3.Items[1].Enabled = false;
                conBtn3.Items[2].Text = "  Hide Trend Pen 3";
            }
            else
            {
                if (conBtn3.Items.Count < 7)
                {
                    conBtn3.Items.Add("  " + name[2]);
                }
                conBtn3.Items[0].Enabled = false;
                conBtn3.Items[1].Enabled = true;

                if (pen[2].Color == Color.Black)
                {
                    conBtn3.Items[2].Text = "  Hide Trend Pen 3 √";
                }
                else
                {
                    conBtn3.Items[2].Text = "  Hide Trend Pen 3";
                }
            }
        }

        /// <summary>
        /// conBtn4 has five designer items, so its name item is the sixth and the test is below 6
        /// instead of 7.
        /// </summary>
        private void conBtn4_Opening(object sender, CancelEventArgs e)
        {
            if (name[3] == null)
            {
                conBtn4.Items[0].Enabled = true;
                conBtn4.Items[1].Enabled = false;
                conBtn4.Items[2].Text = "  Hide Trend Pen 4";
            }
            else
            {
                if (conBtn4.Items.Count < 6)
                {
                    conBtn4.Items.Add("  " + name[3]);
                }
                conBtn4.Items[0].Enabled = false;
                conBtn4.Items[1].Enabled = true;

                if (pen[3].Color == Color.Black)
                {
                    conBtn4.Items[2].Text = "  Hide Trend Pen 4 √";
                }
                else
                {
                    conBtn4.Items[2].Text = "  Hide Trend Pen 4";
                }
            }
        }

        /// <summary>
        /// Pen 5's menu, conBtn5, opened from btnRight1.
        /// </summary>
        private void conBtn5_Opening(object sender, CancelEventArgs e)
        {
            if (name[4] == null)
            {
                conBtn5.Items[0].Enabled = true;
                conBtn5.Items[1].Enabled = false;
                conBtn5.Items[2].Text = "  Hide Trend Pen 5";
            }
            else
            {
                if (conBtn5.Items.Count < 7)
                {
                    conBtn5.Items.Add("  " + name[4]);
                }
                conBtn5.Items[0].Enabled = false;
                conBtn5.Items[1].Enabled = true;

                if (pen[4].Color == Color.Black)
                {
                    conBtn5.Items[2].Text = "  Hide Trend Pen 5 √";
                }
                else
                {
                    conBtn5.Items[2].Text = "  Hide Trend Pen 5";
                }
            }
        }

        private void conBtn6_Opening(object sender, CancelEventArgs e)
        {
            if (name[5] == null)
            {
                conBtn6.Items[0].Enabled = true;
                conBtn6.Items[1].Enabled = false;
                conBtn6.Items[2].Text = "  Hide Trend Pen 6";
            }
            else
            {
                if (conBtn6.Items.Count < 7)
                {
                    conBtn6.Items.Add("  "+name[5]);
                }
                conBtn6.Items[0].Enabled = false;
                conBtn6.Items[1].Enabled = true;

                if (pen[5].Color == Color.Black)
                {
                    conBtn6.Items[2].Text = "  Hide Trend Pen 6 √";
                }
                else
                {
                    conBtn6.Items[2].Text = "  Hide Trend Pen 6";
                }
            }
        }

        private void conBtn7_Opening(object sender, CancelEventArgs e)
        {
            if (name[6] == null)
            {
                conBtn7.Items[0].Enabled = true;
                conBtn7.Items[1].Enabled = false;
                conBtn7.Items[2].Text = "  Hide Trend Pen 7";
            }
            else
            {
                if (conBtn7.Items.Count < 7)
                {
                    conBtn7.Items.Add("  " + name[6]);
                }
                conBtn7.Items[0].Enabled = false;
                conBtn7.Items[1].Enabled = true;

                if (pen[6].Color == Color.Black)
                {
                    conBtn7.Items[2].Text = "  Hide Trend Pen 7 √";
                }
                else
                {
                    conBtn7.Items[2].Text = "  Hide Trend Pen 7";
                }
            }
        }

        /// <summary>
        /// Pen 8's menu, conBtn8, opened from btnRight4.
        /// </summary>
        private void conBtn8_Opening(object sender, CancelEventArgs e)
        {
            if (name[7] == null)
            {
                conBtn8.Items[0].Enabled = true;
                conBtn8.Items[1].Enabled = false;
                conBtn8.Items[2].Text = "  Hide Trend Pen 8";
            }
            else
            {
                if (conBtn8.Items.Count < 7)
                {
                    conBtn8.Items.Add("  " + name[7]);
                }
                conBtn8.Items[0].Enabled = false;
                conBtn8.Items[1].Enabled = true;

                if (pen[7].Color == Color.Black)
                {
                    conBtn8.Items[2].Text = "  Hide Trend Pen 8 √";
                }
                else
                {
                    conBtn8.Items[2].Text = "  Hide Trend Pen 8";
                }
            }
        }

        /// <summary>
        /// Runs every 1000 ms. It updates the clock and window-start labels in invariant-culture
        /// formats, samples one live row per pen, refreshes the value and scale labels, and
        /// repaints the plot. For example, with a 5-minute window and Add at 2, the window-start
        /// label shows 15 minutes ago.
        /// </summary>
        private void timer1_Tick_1(object sender, EventArgs e)
        {
            //添加label上趋势显示时间
            lbCurrent.Text = DateTime.Now.ToString(@"HH:mm:ss tt", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "\n" +
                DateTime.Now.Date.ToString(@"MMM d yyyy", System.Globalization.DateTimeFormatInfo.InvariantInfo);

            int value = (int)(Canvas.GridW / Canvas.m_Xspace * 5);

            // The history label shows the start of the window on display, scroll offset included.
            lbHistory.Text = DateTime.Now.AddMinutes(-Formvalue * (Add + 1)).ToString(@"HH:mm:ss tt", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "\n" +
                DateTime.Now.AddMinutes(-Formvalue * (Add + 1)).Date.ToString(@"MMM d yyyy", System.Globalization.DateTimeFormatInfo.InvariantInfo);

            // New rows go into the tables before the repaint below, so the paint plots them in the
            // same tick.
            AddPointValue(CurrentTable);
            GetCurrentValue();
            UpdateValues();
            GetCurrentValue();

            // Refresh paints at once, so panel10_Paint rebuilds the curves from the tables updated
            // just above.
            panel10.Refresh();
        }

        private void citect_ImageButton18_Click(object sender, EventArgs e)
        {
            // Steps two windows back only when some non-empty table's last row is earlier than
            // FormTime minus two windows. For example, with 5-minute windows and FormTime 12:00, a
            // row before 11:50 is needed. One matching table is enough.
            foreach (DataTable tab in CurrentTable)
            {
                if (tab.Rows.Count < 1)
                {
                    continue;
                }
                if (tab.Rows.Count > 0 && Convert.ToDateTime(tab.Rows[tab.Rows.Count - 1]["ValueTime"]) < FormTime.AddMinutes(-2 * Formvalue))
                {
                    Add += 2;
                    break;
                }
            }
        }

        private void citect_ImageButton17_Click(object sender, EventArgs e)
        {
            // Steps one window back under the same test with a single window. With 5-minute
            // windows and FormTime 12:00, a last row before 11:55 is needed.
            foreach (DataTable tab in CurrentTable)
            {
                if (tab.Rows.Count < 1)
                {
                    continue;
                }
                if (tab.Rows.Count > 0 && Convert.ToDateTime(tab.Rows[tab.Rows.Count - 1]["ValueTime"]) < FormTime.AddMinutes(-1 * Formvalue))
                {
                    Add += 1;
                    break;
                }
            }
        }

        private void citect_ImageButton16_Click(object sender, EventArgs e)
        {
            // Steps one window toward now, never below 0.
            if (Add >= 1)
            {
                Add--;
            }
        }

        private void citect_ImageButton15_Click(object sender, EventArgs e)
        {
            // Steps two windows toward now only when both are there; at Add 1 it does nothing.
            if (Add >= 2)
            {
                Add -= 2;
            }
        }

        private void citect_ImageButton14_Click(object sender, EventArgs e)
        {
            // Returns to the live window that ends now.
            Add = 0;
        }

        private void C_Ibtn1m_Click(object sender, EventArgs e)
        {
            // Each span button sets the window length in minutes and returns to the live window.
            // Clicking the span already shown keeps the scroll offset.
            if (Formvalue != 1)
            {
                Formvalue = 1;
                Add = 0;
            }
        }

        private void C_Ibtn5m_Click(object sender, EventArgs e)
        {
            if (Formvalue != 5)
            {
                Formvalue = 5;
                Add = 0;
                
            }
        }

        private void C_Ibtn10m_Click(object sender, EventArgs e)
        {
            if (Formvalue != 10)
            {
                Formvalue = 10;
                Add = 0;
            }
        }

        private void C_Ibtn30m_Click(object sender, EventArgs e)
        {
            if (Formvalue != 30)
            {
                Formvalue = 30;
                Add = 0;
            }
        }

        private void C_Ibtn1h_Click(object sender, EventArgs e)
        {
            if (Formvalue != 60)
            {
                // 60, 240 and 720 minutes are 1, 4 and 12 hours.
                Formvalue = 60;
                Add = 0;
            }
        }

        private void C_Ibtn4h_Click(object sender, EventArgs e)
        {
            if (Formvalue != 240)
            {
                Formvalue = 240;
                Add = 0;
            }
        }

        private void C_Ibtn12h_Click(object sender, EventArgs e)
        {
            if (Formvalue != 720)
            {
                Formvalue = 720;
                Add = 0;
            }
        }

        private void C_Ibtn1d_Click(object sender, EventArgs e)
        {
            if (Formvalue != 1440)
            {
                // 1440 minutes is one day, and the next two buttons use 2880 for two days and
                // 10080 for seven.
                Formvalue = 1440;
                Add = 0;
            }
        }

        private void C_Ibtn2d_Click(object sender, EventArgs e)
        {
            if (Formvalue != 2880)
            {
                Formvalue = 2880;
                Add = 0;
            }
        }

        private void C_Ibtn1w_Click(object sender, EventArgs e)
        {
            if (Formvalue != 10080)
            {
                Formvalue = 10080;
                Add = 0;
            }
        }

        private void C_IbtnAdd_Click(object sender, EventArgs e)
        {
        }

        private void C_IbtnBy_Click(object sender, EventArgs e)
        {

        }

        private void btnLeft1_Click(object sender, EventArgs e)
        {
            // Shared by all eight pen buttons; the pen comes from the button's name. Substring(3,
            // 4) gives Left for btnLeft1 and Righ for btnRight1, and the last character is the
            // button number.
            Button button = (Button)sender;
            int _index;
            if (button.Name.Substring(3, 4) == "Left")
            {
                _index = Convert.ToInt32(button.Name.Substring(button.Name.Length - 1, 1));
                // Left buttons 1 to 4 map to indices 0 to 3.
                GetMaxPv(_index - 1);
            }
            else
            {
                _index = Convert.ToInt32(button.Name.Substring(button.Name.Length - 1, 1));
                // Right buttons map to indices 4 to 7; for example, btnRight2 gives 2 + 4 - 1 = 5,
                // which is pen 6.
                GetMaxPv(_index + 4 - 1);
            }
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer container that holds the context menus and timer1, then lets the
        /// base form dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. btnLeft1 to btnLeft4 open conBtn1 to conBtn4, btnRight1 to btnRight4
        /// open conBtn5 to conBtn8, and all eight buttons click into btnLeft1_Click. timer1 starts
        /// enabled at 1000 ms. Menu item field names do not follow the pen numbers, so the item
        /// texts, not the names, tie each menu to its handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.conBtn2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.selectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.teToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hideTrendPen2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.usePen2SavedScaleRangeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveThisScaleRangeForPen2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveThisScaleRangeForPen2ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.hideTrendPen2ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.usePen2SavedScaleRangeToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.conBtn4 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.selectTrendPen3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearTrendPen3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hideTrendPen3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.usePen3SavedScaleRangeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveThisScaleRangeForPen3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.usePen4SavedScaleRangeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveThisScaleRangeForPen4ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.conBtn3 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.selectTrendPen2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearTrendPen2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.aaaaaaaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hideTrendPen1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.conBtn1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.aaaaaaaaaaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.usePen1SavedScaleRangeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveThisScacleRangeForPen1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.conBtn8 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.selectTrendPen7ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearTrendPen7ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hideTrendPen7ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.usePen7SavedScaleRangeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveThisScaleRangeForPen7ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.conBtn7 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.selectTrendPen6ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearTrendPen6ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hideTrendPen6ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.usePen6SavedScaleRangeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveThisScaleRangeForPen6ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.conBtn6 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.selectTrendPen5ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearTrendPen5ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hideTrendPen5ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.usePen5SavedScaleRangeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveThisScaleRangeForPen5ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.conBtn5 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.selectTrendPen4ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearTrendPen4ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hideTrendPen4ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.label9 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.panel6 = new System.Windows.Forms.Panel();
            this.panel10 = new MyPanel();
            this.panel9 = new System.Windows.Forms.Panel();
            this.label8 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.panel8 = new System.Windows.Forms.Panel();
            this.lb8_Max = new System.Windows.Forms.Label();
            this.lb8_Desc = new System.Windows.Forms.Label();
            this.lb7_Max = new System.Windows.Forms.Label();
            this.lb7_Desc = new System.Windows.Forms.Label();
            this.lb6_Max = new System.Windows.Forms.Label();
            this.lb6_Desc = new System.Windows.Forms.Label();
            this.lb5_Max = new System.Windows.Forms.Label();
            this.lb5_Desc = new System.Windows.Forms.Label();
            this.lb4_Max = new System.Windows.Forms.Label();
            this.lb4_Desc = new System.Windows.Forms.Label();
            this.lb3_Max = new System.Windows.Forms.Label();
            this.lb3_Desc = new System.Windows.Forms.Label();
            this.lb2_Max = new System.Windows.Forms.Label();
            this.lb2_Desc = new System.Windows.Forms.Label();
            this.lb1_Max = new System.Windows.Forms.Label();
            this.lb1_Desc = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.lbRight4 = new System.Windows.Forms.Label();
            this.lbRight3 = new System.Windows.Forms.Label();
            this.lbRight2 = new System.Windows.Forms.Label();
            this.lbRight1 = new System.Windows.Forms.Label();
            this.lbLeft4 = new System.Windows.Forms.Label();
            this.lbLeft3 = new System.Windows.Forms.Label();
            this.lbLeft2 = new System.Windows.Forms.Label();
            this.lbLeft1 = new System.Windows.Forms.Label();
            this.btnRight4 = new System.Windows.Forms.Button();
            this.btnRight3 = new System.Windows.Forms.Button();
            this.btnRight2 = new System.Windows.Forms.Button();
            this.btnRight1 = new System.Windows.Forms.Button();
            this.btnLeft4 = new System.Windows.Forms.Button();
            this.btnLeft3 = new System.Windows.Forms.Button();
            this.btnLeft2 = new System.Windows.Forms.Button();
            this.lbCurrent = new System.Windows.Forms.Label();
            this.lbHistory = new System.Windows.Forms.Label();
            this.C_IbtnAdd = new ImageButton.Citect_ImageButton();
            this.C_IbtnBy = new ImageButton.Citect_ImageButton();
            this.C_Ibtn1m = new ImageButton.Citect_ImageButton();
            this.C_Ibtn1w = new ImageButton.Citect_ImageButton();
            this.C_Ibtn2d = new ImageButton.Citect_ImageButton();
            this.C_Ibtn1d = new ImageButton.Citect_ImageButton();
            this.C_Ibtn12h = new ImageButton.Citect_ImageButton();
            this.C_Ibtn4h = new ImageButton.Citect_ImageButton();
            this.C_Ibtn1h = new ImageButton.Citect_ImageButton();
            this.C_Ibtn30m = new ImageButton.Citect_ImageButton();
            this.C_Ibtn10m = new ImageButton.Citect_ImageButton();
            this.C_Ibtn5m = new ImageButton.Citect_ImageButton();
            this.citect_ImageButton14 = new ImageButton.Citect_ImageButton();
            this.citect_ImageButton16 = new ImageButton.Citect_ImageButton();
            this.citect_ImageButton15 = new ImageButton.Citect_ImageButton();
            this.citect_ImageButton18 = new ImageButton.Citect_ImageButton();
            this.citect_ImageButton17 = new ImageButton.Citect_ImageButton();
            this.btnLeft1 = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.conBtn2.SuspendLayout();
            this.conBtn4.SuspendLayout();
            this.conBtn3.SuspendLayout();
            this.conBtn1.SuspendLayout();
            this.conBtn8.SuspendLayout();
            this.conBtn7.SuspendLayout();
            this.conBtn6.SuspendLayout();
            this.conBtn5.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel9.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // conBtn2
            // 
            this.conBtn2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectToolStripMenuItem,
            this.teToolStripMenuItem,
            this.hideTrendPen2ToolStripMenuItem,
            this.toolStripSeparator2,
            this.usePen2SavedScaleRangeToolStripMenuItem,
            this.saveThisScaleRangeForPen2ToolStripMenuItem});
            this.conBtn2.Name = "conBtn2";
            this.conBtn2.Size = new System.Drawing.Size(269, 120);
            this.conBtn2.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.conBtn2_ItemClicked);
            this.conBtn2.Opening += new System.ComponentModel.CancelEventHandler(this.conBtn2_Opening);
            // 
            // selectToolStripMenuItem
            // 
            this.selectToolStripMenuItem.Name = "selectToolStripMenuItem";
            this.selectToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.selectToolStripMenuItem.Text = "  Select Trend Pen 2";
            // 
            // teToolStripMenuItem
            // 
            this.teToolStripMenuItem.AccessibleRole = System.Windows.Forms.AccessibleRole.Clock;
            this.teToolStripMenuItem.Name = "teToolStripMenuItem";
            this.teToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.teToolStripMenuItem.Text = "  Clear Trend Pen 2";
            // 
            // hideTrendPen2ToolStripMenuItem
            // 
            this.hideTrendPen2ToolStripMenuItem.Name = "hideTrendPen2ToolStripMenuItem";
            this.hideTrendPen2ToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.hideTrendPen2ToolStripMenuItem.Text = "  Hide Trend Pen 2";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(265, 6);
            // 
            // usePen2SavedScaleRangeToolStripMenuItem
            // 
            this.usePen2SavedScaleRangeToolStripMenuItem.Name = "usePen2SavedScaleRangeToolStripMenuItem";
            this.usePen2SavedScaleRangeToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.usePen2SavedScaleRangeToolStripMenuItem.Text = "  Use Pen 2 Saved Scale Range";
            // 
            // saveThisScaleRangeForPen2ToolStripMenuItem
            // 
            this.saveThisScaleRangeForPen2ToolStripMenuItem.Name = "saveThisScaleRangeForPen2ToolStripMenuItem";
            this.saveThisScaleRangeForPen2ToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.saveThisScaleRangeForPen2ToolStripMenuItem.Text = "  Save this Scale Range for Pen 2";
            // 
            // saveThisScaleRangeForPen2ToolStripMenuItem1
            // 
            this.saveThisScaleRangeForPen2ToolStripMenuItem1.Name = "saveThisScaleRangeForPen2ToolStripMenuItem1";
            this.saveThisScaleRangeForPen2ToolStripMenuItem1.Size = new System.Drawing.Size(268, 22);
            this.saveThisScaleRangeForPen2ToolStripMenuItem1.Text = "  Save this Scale Range for Pen 3";
            // 
            // hideTrendPen2ToolStripMenuItem1
            // 
            this.hideTrendPen2ToolStripMenuItem1.Name = "hideTrendPen2ToolStripMenuItem1";
            this.hideTrendPen2ToolStripMenuItem1.Size = new System.Drawing.Size(268, 22);
            this.hideTrendPen2ToolStripMenuItem1.Text = "  Hide Trend Pen 3";
            // 
            // usePen2SavedScaleRangeToolStripMenuItem1
            // 
            this.usePen2SavedScaleRangeToolStripMenuItem1.Name = "usePen2SavedScaleRangeToolStripMenuItem1";
            this.usePen2SavedScaleRangeToolStripMenuItem1.Size = new System.Drawing.Size(268, 22);
            this.usePen2SavedScaleRangeToolStripMenuItem1.Text = "  Use Pen 3 Saved Scale Range";
            // 
            // conBtn4
            // 
            this.conBtn4.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectTrendPen3ToolStripMenuItem,
            this.clearTrendPen3ToolStripMenuItem,
            this.hideTrendPen3ToolStripMenuItem,
            this.usePen3SavedScaleRangeToolStripMenuItem,
            this.saveThisScaleRangeForPen3ToolStripMenuItem});
            this.conBtn4.Name = "conBtn4";
            this.conBtn4.Size = new System.Drawing.Size(269, 114);
            this.conBtn4.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.conBtn4_ItemClicked);
            this.conBtn4.Opening += new System.ComponentModel.CancelEventHandler(this.conBtn4_Opening);
            // 
            // selectTrendPen3ToolStripMenuItem
            // 
            this.selectTrendPen3ToolStripMenuItem.Name = "selectTrendPen3ToolStripMenuItem";
            this.selectTrendPen3ToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.selectTrendPen3ToolStripMenuItem.Text = "  Select Trend Pen 4";
            // 
            // clearTrendPen3ToolStripMenuItem
            // 
            this.clearTrendPen3ToolStripMenuItem.Name = "clearTrendPen3ToolStripMenuItem";
            this.clearTrendPen3ToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.clearTrendPen3ToolStripMenuItem.Text = "  Clear Trend Pen 4";
            // 
            // hideTrendPen3ToolStripMenuItem
            // 
            this.hideTrendPen3ToolStripMenuItem.Name = "hideTrendPen3ToolStripMenuItem";
            this.hideTrendPen3ToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.hideTrendPen3ToolStripMenuItem.Text = "  Hide Trend Pen 4";
            // 
            // usePen3SavedScaleRangeToolStripMenuItem
            // 
            this.usePen3SavedScaleRangeToolStripMenuItem.Name = "usePen3SavedScaleRangeToolStripMenuItem";
            this.usePen3SavedScaleRangeToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.usePen3SavedScaleRangeToolStripMenuItem.Text = "  Use Pen 4 Saved Scale Range";
            // 
            // saveThisScaleRangeForPen3ToolStripMenuItem
            // 
            this.saveThisScaleRangeForPen3ToolStripMenuItem.Name = "saveThisScaleRangeForPen3ToolStripMenuItem";
            this.saveThisScaleRangeForPen3ToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.saveThisScaleRangeForPen3ToolStripMenuItem.Text = "  Save this Scale Range for Pen 4";
            // 
            // usePen4SavedScaleRangeToolStripMenuItem
            // 
            this.usePen4SavedScaleRangeToolStripMenuItem.Name = "usePen4SavedScaleRangeToolStripMenuItem";
            this.usePen4SavedScaleRangeToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.usePen4SavedScaleRangeToolStripMenuItem.Text = "  Use Pen 5 Saved Scale Range";
            // 
            // saveThisScaleRangeForPen4ToolStripMenuItem
            // 
            this.saveThisScaleRangeForPen4ToolStripMenuItem.Name = "saveThisScaleRangeForPen4ToolStripMenuItem";
            this.saveThisScaleRangeForPen4ToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.saveThisScaleRangeForPen4ToolStripMenuItem.Text = "  Save this Scale Range for Pen 5";
            // 
            // conBtn3
            // 
            this.conBtn3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectTrendPen2ToolStripMenuItem,
            this.clearTrendPen2ToolStripMenuItem,
            this.hideTrendPen2ToolStripMenuItem1,
            this.toolStripSeparator7,
            this.usePen2SavedScaleRangeToolStripMenuItem1,
            this.saveThisScaleRangeForPen2ToolStripMenuItem1});
            this.conBtn3.Name = "conBtn3";
            this.conBtn3.Size = new System.Drawing.Size(269, 120);
            this.conBtn3.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.conBtn3_ItemClicked);
            this.conBtn3.Opening += new System.ComponentModel.CancelEventHandler(this.conBtn3_Opening);
            // 
            // selectTrendPen2ToolStripMenuItem
            // 
            this.selectTrendPen2ToolStripMenuItem.Name = "selectTrendPen2ToolStripMenuItem";
            this.selectTrendPen2ToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.selectTrendPen2ToolStripMenuItem.Text = "  Select Trend Pen 3";
            // 
            // clearTrendPen2ToolStripMenuItem
            // 
            this.clearTrendPen2ToolStripMenuItem.Name = "clearTrendPen2ToolStripMenuItem";
            this.clearTrendPen2ToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.clearTrendPen2ToolStripMenuItem.Text = "  Clear Trend Pen 3";
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(265, 6);
            // 
            // aaaaaaaToolStripMenuItem
            // 
            this.aaaaaaaToolStripMenuItem.Name = "aaaaaaaToolStripMenuItem";
            this.aaaaaaaToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.aaaaaaaToolStripMenuItem.Text = "  Clear Trend Pen 1";
            // 
            // hideTrendPen1ToolStripMenuItem
            // 
            this.hideTrendPen1ToolStripMenuItem.Name = "hideTrendPen1ToolStripMenuItem";
            this.hideTrendPen1ToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.hideTrendPen1ToolStripMenuItem.Text = "  Hide Trend Pen 1";
            // 
            // conBtn1
            // 
            this.conBtn1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aaaaaaaaaaToolStripMenuItem,
            this.aaaaaaaToolStripMenuItem,
            this.hideTrendPen1ToolStripMenuItem,
            this.toolStripSeparator1,
            this.usePen1SavedScaleRangeToolStripMenuItem,
            this.saveThisScacleRangeForPen1ToolStripMenuItem});
            this.conBtn1.Name = "contextMenuStrip1";
            this.conBtn1.ShowImageMargin = false;
            this.conBtn1.ShowItemToolTips = false;
            this.conBtn1.Size = new System.Drawing.Size(250, 120);
            this.conBtn1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.conBtn1_ItemClicked);
            this.conBtn1.Opening += new System.ComponentModel.CancelEventHandler(this.conBtn1_Opening);
            // 
            // aaaaaaaaaaToolStripMenuItem
            // 
            this.aaaaaaaaaaToolStripMenuItem.Name = "aaaaaaaaaaToolStripMenuItem";
            this.aaaaaaaaaaToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.aaaaaaaaaaToolStripMenuItem.Text = "  Select Trend Pen 1";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(246, 6);
            // 
            // usePen1SavedScaleRangeToolStripMenuItem
            // 
            this.usePen1SavedScaleRangeToolStripMenuItem.Name = "usePen1SavedScaleRangeToolStripMenuItem";
            this.usePen1SavedScaleRangeToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.usePen1SavedScaleRangeToolStripMenuItem.Text = "  Use Pen 1  Saved Scale Range";
            // 
            // saveThisScacleRangeForPen1ToolStripMenuItem
            // 
            this.saveThisScacleRangeForPen1ToolStripMenuItem.Name = "saveThisScacleRangeForPen1ToolStripMenuItem";
            this.saveThisScacleRangeForPen1ToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.saveThisScacleRangeForPen1ToolStripMenuItem.Text = "  Save this Scacle Range for pen 1";
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
            this.label2.Location = new System.Drawing.Point(9, 1);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "label2";
            // 
            // label1
            // 
            this.label1.Image = IxreVio.Properties.Resources.Trends_Page_Help_Title;
            this.label1.Location = new System.Drawing.Point(0, 1);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(10, 12);
            this.label1.TabIndex = 0;
            // 
            // conBtn8
            // 
            this.conBtn8.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectTrendPen7ToolStripMenuItem,
            this.clearTrendPen7ToolStripMenuItem,
            this.hideTrendPen7ToolStripMenuItem,
            this.toolStripSeparator5,
            this.usePen7SavedScaleRangeToolStripMenuItem,
            this.saveThisScaleRangeForPen7ToolStripMenuItem});
            this.conBtn8.Name = "conBtn8";
            this.conBtn8.Size = new System.Drawing.Size(269, 120);
            this.conBtn8.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.conBtn8_ItemClicked);
            this.conBtn8.Opening += new System.ComponentModel.CancelEventHandler(this.conBtn8_Opening);
            // 
            // selectTrendPen7ToolStripMenuItem
            // 
            this.selectTrendPen7ToolStripMenuItem.Name = "selectTrendPen7ToolStripMenuItem";
            this.selectTrendPen7ToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.selectTrendPen7ToolStripMenuItem.Text = "  Select Trend Pen 8";
            // 
            // clearTrendPen7ToolStripMenuItem
            // 
            this.clearTrendPen7ToolStripMenuItem.Name = "clearTrendPen7ToolStripMenuItem";
            this.clearTrendPen7ToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.clearTrendPen7ToolStripMenuItem.Text = "  Clear Trend Pen 8";
            // 
            // hideTrendPen7ToolStripMenuItem
            // 
            this.hideTrendPen7ToolStripMenuItem.Name = "hideTrendPen7ToolStripMenuItem";
            this.hideTrendPen7ToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.hideTrendPen7ToolStripMenuItem.Text = "  Hide Trend Pen 8";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(265, 6);
            // 
            // usePen7SavedScaleRangeToolStripMenuItem
            // 
            this.usePen7SavedScaleRangeToolStripMenuItem.Name = "usePen7SavedScaleRangeToolStripMenuItem";
            this.usePen7SavedScaleRangeToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.usePen7SavedScaleRangeToolStripMenuItem.Text = "  Use Pen 8 Saved Scale Range";
            // 
            // saveThisScaleRangeForPen7ToolStripMenuItem
            // 
            this.saveThisScaleRangeForPen7ToolStripMenuItem.Name = "saveThisScaleRangeForPen7ToolStripMenuItem";
            this.saveThisScaleRangeForPen7ToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.saveThisScaleRangeForPen7ToolStripMenuItem.Text = "  Save this Scale Range for Pen 8";
            // 
            // conBtn7
            // 
            this.conBtn7.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectTrendPen6ToolStripMenuItem,
            this.clearTrendPen6ToolStripMenuItem,
            this.hideTrendPen6ToolStripMenuItem,
            this.toolStripSeparator4,
            this.usePen6SavedScaleRangeToolStripMenuItem,
            this.saveThisScaleRangeForPen6ToolStripMenuItem});
            this.conBtn7.Name = "conBtn7";
            this.conBtn7.Size = new System.Drawing.Size(269, 120);
            this.conBtn7.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.conBtn7_ItemClicked);
            this.conBtn7.Opening += new System.ComponentModel.CancelEventHandler(this.conBtn7_Opening);
            // 
            // selectTrendPen6ToolStripMenuItem
            // 
            this.selectTrendPen6ToolStripMenuItem.Name = "selectTrendPen6ToolStripMenuItem";
            this.selectTrendPen6ToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.selectTrendPen6ToolStripMenuItem.Text = "  Select Trend Pen 7";
            // 
            // clearTrendPen6ToolStripMenuItem
            // 
            this.clearTrendPen6ToolStripMenuItem.Name = "clearTrendPen6ToolStripMenuItem";
            this.clearTrendPen6ToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.clearTrendPen6ToolStripMenuItem.Text = "  Clear Trend Pen 7";
            // 
            // hideTrendPen6ToolStripMenuItem
            // 
            this.hideTrendPen6ToolStripMenuItem.Name = "hideTrendPen6ToolStripMenuItem";
            this.hideTrendPen6ToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.hideTrendPen6ToolStripMenuItem.Text = "  Hide Trend Pen 7";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(265, 6);
            // 
            // usePen6SavedScaleRangeToolStripMenuItem
            // 
            this.usePen6SavedScaleRangeToolStripMenuItem.Name = "usePen6SavedScaleRangeToolStripMenuItem";
            this.usePen6SavedScaleRangeToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.usePen6SavedScaleRangeToolStripMenuItem.Text = "  Use Pen 7 Saved Scale Range";
            // 
            // saveThisScaleRangeForPen6ToolStripMenuItem
            // 
            this.saveThisScaleRangeForPen6ToolStripMenuItem.Name = "saveThisScaleRangeForPen6ToolStripMenuItem";
            this.saveThisScaleRangeForPen6ToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.saveThisScaleRangeForPen6ToolStripMenuItem.Text = "  Save this Scale Range for Pen 7";
            // 
            // conBtn6
            // 
            this.conBtn6.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectTrendPen5ToolStripMenuItem,
            this.clearTrendPen5ToolStripMenuItem,
            this.hideTrendPen5ToolStripMenuItem,
            this.toolStripSeparator3,
            this.usePen5SavedScaleRangeToolStripMenuItem,
            this.saveThisScaleRangeForPen5ToolStripMenuItem});
            this.conBtn6.Name = "conBtn6";
            this.conBtn6.Size = new System.Drawing.Size(269, 120);
            this.conBtn6.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.conBtn6_ItemClicked);
            this.conBtn6.Opening += new System.ComponentModel.CancelEventHandler(this.conBtn6_Opening);
            // 
            // selectTrendPen5ToolStripMenuItem
            // 
            this.selectTrendPen5ToolStripMenuItem.Name = "selectTrendPen5ToolStripMenuItem";
            this.selectTrendPen5ToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.selectTrendPen5ToolStripMenuItem.Text = "  Select Trend Pen 6";
            // 
            // clearTrendPen5ToolStripMenuItem
            // 
            this.clearTrendPen5ToolStripMenuItem.Name = "clearTrendPen5ToolStripMenuItem";
            this.clearTrendPen5ToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.clearTrendPen5ToolStripMenuItem.Text = "  Clear Trend Pen 6";
            // 
            // hideTrendPen5ToolStripMenuItem
            // 
            this.hideTrendPen5ToolStripMenuItem.Name = "hideTrendPen5ToolStripMenuItem";
            this.hideTrendPen5ToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.hideTrendPen5ToolStripMenuItem.Text = "  Hide Trend Pen 6";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(265, 6);
            // 
            // usePen5SavedScaleRangeToolStripMenuItem
            // 
            this.usePen5SavedScaleRangeToolStripMenuItem.Name = "usePen5SavedScaleRangeToolStripMenuItem";
            this.usePen5SavedScaleRangeToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.usePen5SavedScaleRangeToolStripMenuItem.Text = "  Use Pen 6 Saved Scale Range";
            // 
            // saveThisScaleRangeForPen5ToolStripMenuItem
            // 
            this.saveThisScaleRangeForPen5ToolStripMenuItem.Name = "saveThisScaleRangeForPen5ToolStripMenuItem";
            this.saveThisScaleRangeForPen5ToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.saveThisScaleRangeForPen5ToolStripMenuItem.Text = "  Save this Scale Range for Pen 6";
            // 
            // conBtn5
            // 
            this.conBtn5.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectTrendPen4ToolStripMenuItem,
            this.clearTrendPen4ToolStripMenuItem,
            this.hideTrendPen4ToolStripMenuItem,
            this.toolStripSeparator6,
            this.usePen4SavedScaleRangeToolStripMenuItem,
            this.saveThisScaleRangeForPen4ToolStripMenuItem});
            this.conBtn5.Name = "conBtn5";
            this.conBtn5.Size = new System.Drawing.Size(269, 120);
            this.conBtn5.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.conBtn5_ItemClicked);
            this.conBtn5.Opening += new System.ComponentModel.CancelEventHandler(this.conBtn5_Opening);
            // 
            // selectTrendPen4ToolStripMenuItem
            // 
            this.selectTrendPen4ToolStripMenuItem.Name = "selectTrendPen4ToolStripMenuItem";
            this.selectTrendPen4ToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.selectTrendPen4ToolStripMenuItem.Text = "  Select Trend Pen 5";
            // 
            // clearTrendPen4ToolStripMenuItem
            // 
            this.clearTrendPen4ToolStripMenuItem.Name = "clearTrendPen4ToolStripMenuItem";
            this.clearTrendPen4ToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.clearTrendPen4ToolStripMenuItem.Text = "  Clear Trend Pen 5";
            // 
            // hideTrendPen4ToolStripMenuItem
            // 
            this.hideTrendPen4ToolStripMenuItem.Name = "hideTrendPen4ToolStripMenuItem";
            this.hideTrendPen4ToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.hideTrendPen4ToolStripMenuItem.Text = "  Hide Trend Pen 5";
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(265, 6);
            // 
            // label9
            // 
            this.label9.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
            this.label9.Location = new System.Drawing.Point(9, 427);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(80, 12);
            this.label9.TabIndex = 9;
            this.label9.Text = "label9";
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
            this.label7.Location = new System.Drawing.Point(8, 327);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(80, 12);
            this.label7.TabIndex = 7;
            this.label7.Text = "label7";
            // 
            // label10
            // 
            this.label10.Image = IxreVio.Properties.Resources.Trends_Page_Help_Title;
            this.label10.Location = new System.Drawing.Point(0, 327);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(8, 12);
            this.label10.TabIndex = 10;
            // 
            // panel6
            // 
            this.panel6.BackColor = System.Drawing.Color.Black;
            this.panel6.Controls.Add(this.panel10);
            this.panel6.Controls.Add(this.panel9);
            this.panel6.Controls.Add(this.panel8);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(0, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(1340, 594);
            this.panel6.TabIndex = 1;
            // 
            // panel10
            // 
            this.panel10.BackColor = System.Drawing.Color.Black;
            this.panel10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel10.Location = new System.Drawing.Point(0, 0);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(1249, 440);
            this.panel10.TabIndex = 3;
            this.panel10.Paint += new System.Windows.Forms.PaintEventHandler(this.panel10_Paint);
            // 
            // panel9
            // 
            this.panel9.BackColor = System.Drawing.Color.FromArgb(191, 191, 191);
            this.panel9.Controls.Add(this.label10);
            this.panel9.Controls.Add(this.label9);
            this.panel9.Controls.Add(this.label7);
            this.panel9.Controls.Add(this.label8);
            this.panel9.Controls.Add(this.label5);
            this.panel9.Controls.Add(this.label6);
            this.panel9.Controls.Add(this.label3);
            this.panel9.Controls.Add(this.label4);
            this.panel9.Controls.Add(this.label2);
            this.panel9.Controls.Add(this.label1);
            this.panel9.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel9.Location = new System.Drawing.Point(1249, 0);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(91, 440);
            this.panel9.TabIndex = 2;
            // 
            // label8
            // 
            this.label8.Image = IxreVio.Properties.Resources.Trends_Page_Help_Low_Title;
            this.label8.Location = new System.Drawing.Point(0, 427);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(10, 12);
            this.label8.TabIndex = 6;
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
            this.label5.Location = new System.Drawing.Point(10, 246);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(80, 12);
            this.label5.TabIndex = 5;
            this.label5.Text = "label5";
            // 
            // label6
            // 
            this.label6.Image = IxreVio.Properties.Resources.Trends_Page_Help_Title;
            this.label6.Location = new System.Drawing.Point(1, 246);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(10, 12);
            this.label6.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
            this.label3.Location = new System.Drawing.Point(10, 131);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(80, 12);
            this.label3.TabIndex = 3;
            this.label3.Text = "label3";
            // 
            // label4
            // 
            this.label4.Image = IxreVio.Properties.Resources.Trends_Page_Help_Title;
            this.label4.Location = new System.Drawing.Point(1, 131);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(10, 12);
            this.label4.TabIndex = 2;
            // 
            // panel8
            // 
            this.panel8.AutoScroll = true;
            this.panel8.BackColor = System.Drawing.Color.FromArgb(191, 191, 191);
            this.panel8.BackgroundImage = IxreVio.Properties.Resources.Trends_Page_Buttom;
            this.panel8.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panel8.Controls.Add(this.lb8_Max);
            this.panel8.Controls.Add(this.lb8_Desc);
            this.panel8.Controls.Add(this.lb7_Max);
            this.panel8.Controls.Add(this.lb7_Desc);
            this.panel8.Controls.Add(this.lb6_Max);
            this.panel8.Controls.Add(this.lb6_Desc);
            this.panel8.Controls.Add(this.lb5_Max);
            this.panel8.Controls.Add(this.lb5_Desc);
            this.panel8.Controls.Add(this.lb4_Max);
            this.panel8.Controls.Add(this.lb4_Desc);
            this.panel8.Controls.Add(this.lb3_Max);
            this.panel8.Controls.Add(this.lb3_Desc);
            this.panel8.Controls.Add(this.lb2_Max);
            this.panel8.Controls.Add(this.lb2_Desc);
            this.panel8.Controls.Add(this.lb1_Max);
            this.panel8.Controls.Add(this.lb1_Desc);
            this.panel8.Controls.Add(this.label13);
            this.panel8.Controls.Add(this.label12);
            this.panel8.Controls.Add(this.lbRight4);
            this.panel8.Controls.Add(this.lbRight3);
            this.panel8.Controls.Add(this.lbRight2);
            this.panel8.Controls.Add(this.lbRight1);
            this.panel8.Controls.Add(this.lbLeft4);
            this.panel8.Controls.Add(this.lbLeft3);
            this.panel8.Controls.Add(this.lbLeft2);
            this.panel8.Controls.Add(this.lbLeft1);
            this.panel8.Controls.Add(this.btnRight4);
            this.panel8.Controls.Add(this.btnRight3);
            this.panel8.Controls.Add(this.btnRight2);
            this.panel8.Controls.Add(this.btnRight1);
            this.panel8.Controls.Add(this.btnLeft4);
            this.panel8.Controls.Add(this.btnLeft3);
            this.panel8.Controls.Add(this.btnLeft2);
            this.panel8.Controls.Add(this.lbCurrent);
            this.panel8.Controls.Add(this.lbHistory);
            this.panel8.Controls.Add(this.C_IbtnAdd);
            this.panel8.Controls.Add(this.C_IbtnBy);
            this.panel8.Controls.Add(this.C_Ibtn1m);
            this.panel8.Controls.Add(this.C_Ibtn1w);
            this.panel8.Controls.Add(this.C_Ibtn2d);
            this.panel8.Controls.Add(this.C_Ibtn1d);
            this.panel8.Controls.Add(this.C_Ibtn12h);
            this.panel8.Controls.Add(this.C_Ibtn4h);
            this.panel8.Controls.Add(this.C_Ibtn1h);
            this.panel8.Controls.Add(this.C_Ibtn30m);
            this.panel8.Controls.Add(this.C_Ibtn10m);
            this.panel8.Controls.Add(this.C_Ibtn5m);
            this.panel8.Controls.Add(this.citect_ImageButton14);
            this.panel8.Controls.Add(this.citect_ImageButton16);
            this.panel8.Controls.Add(this.citect_ImageButton15);
            this.panel8.Controls.Add(this.citect_ImageButton18);
            this.panel8.Controls.Add(this.citect_ImageButton17);
            this.panel8.Controls.Add(this.btnLeft1);
            this.panel8.Controls.Add(this.label11);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel8.Location = new System.Drawing.Point(0, 440);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(1340, 154);
            this.panel8.TabIndex = 1;
            // 
            // lb8_Max
            // 
            this.lb8_Max.BackColor = System.Drawing.Color.FromArgb(255, 255, 170);
            this.lb8_Max.Location = new System.Drawing.Point(1067, 136);
            this.lb8_Max.Name = "lb8_Max";
            this.lb8_Max.Size = new System.Drawing.Size(125, 13);
            this.lb8_Max.TabIndex = 149;
            this.lb8_Max.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lb8_Desc
            // 
            this.lb8_Desc.BackColor = System.Drawing.Color.FromArgb(255, 255, 170);
            this.lb8_Desc.Location = new System.Drawing.Point(635, 135);
            this.lb8_Desc.Name = "lb8_Desc";
            this.lb8_Desc.Size = new System.Drawing.Size(142, 13);
            this.lb8_Desc.TabIndex = 148;
            // 
            // lb7_Max
            // 
            this.lb7_Max.BackColor = System.Drawing.Color.FromArgb(170, 255, 255);
            this.lb7_Max.Location = new System.Drawing.Point(1066, 113);
            this.lb7_Max.Name = "lb7_Max";
            this.lb7_Max.Size = new System.Drawing.Size(125, 13);
            this.lb7_Max.TabIndex = 147;
            this.lb7_Max.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lb7_Desc
            // 
            this.lb7_Desc.BackColor = System.Drawing.Color.FromArgb(170, 255, 255);
            this.lb7_Desc.Location = new System.Drawing.Point(634, 112);
            this.lb7_Desc.Name = "lb7_Desc";
            this.lb7_Desc.Size = new System.Drawing.Size(142, 13);
            this.lb7_Desc.TabIndex = 146;
            // 
            // lb6_Max
            // 
            this.lb6_Max.BackColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.lb6_Max.Location = new System.Drawing.Point(1068, 91);
            this.lb6_Max.Name = "lb6_Max";
            this.lb6_Max.Size = new System.Drawing.Size(125, 13);
            this.lb6_Max.TabIndex = 145;
            this.lb6_Max.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lb6_Desc
            // 
            this.lb6_Desc.BackColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.lb6_Desc.Location = new System.Drawing.Point(636, 91);
            this.lb6_Desc.Name = "lb6_Desc";
            this.lb6_Desc.Size = new System.Drawing.Size(142, 13);
            this.lb6_Desc.TabIndex = 144;
            // 
            // lb5_Max
            // 
            this.lb5_Max.BackColor = System.Drawing.Color.FromArgb(255, 170, 255);
            this.lb5_Max.Location = new System.Drawing.Point(1068, 69);
            this.lb5_Max.Name = "lb5_Max";
            this.lb5_Max.Size = new System.Drawing.Size(125, 13);
            this.lb5_Max.TabIndex = 143;
            this.lb5_Max.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lb5_Desc
            // 
            this.lb5_Desc.BackColor = System.Drawing.Color.FromArgb(255, 170, 255);
            this.lb5_Desc.Location = new System.Drawing.Point(636, 68);
            this.lb5_Desc.Name = "lb5_Desc";
            this.lb5_Desc.Size = new System.Drawing.Size(142, 13);
            this.lb5_Desc.TabIndex = 142;
            // 
            // lb4_Max
            // 
            this.lb4_Max.BackColor = System.Drawing.Color.FromArgb(255, 213, 170);
            this.lb4_Max.Location = new System.Drawing.Point(464, 136);
            this.lb4_Max.Name = "lb4_Max";
            this.lb4_Max.Size = new System.Drawing.Size(125, 13);
            this.lb4_Max.TabIndex = 141;
            this.lb4_Max.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lb4_Desc
            // 
            this.lb4_Desc.BackColor = System.Drawing.Color.FromArgb(255, 213, 170);
            this.lb4_Desc.Location = new System.Drawing.Point(32, 135);
            this.lb4_Desc.Name = "lb4_Desc";
            this.lb4_Desc.Size = new System.Drawing.Size(142, 13);
            this.lb4_Desc.TabIndex = 140;
            // 
            // lb3_Max
            // 
            this.lb3_Max.BackColor = System.Drawing.Color.FromArgb(255, 170, 170);
            this.lb3_Max.Location = new System.Drawing.Point(465, 113);
            this.lb3_Max.Name = "lb3_Max";
            this.lb3_Max.Size = new System.Drawing.Size(125, 13);
            this.lb3_Max.TabIndex = 139;
            this.lb3_Max.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lb3_Desc
            // 
            this.lb3_Desc.BackColor = System.Drawing.Color.FromArgb(255, 170, 170);
            this.lb3_Desc.Location = new System.Drawing.Point(33, 112);
            this.lb3_Desc.Name = "lb3_Desc";
            this.lb3_Desc.Size = new System.Drawing.Size(142, 13);
            this.lb3_Desc.TabIndex = 138;
            // 
            // lb2_Max
            // 
            this.lb2_Max.BackColor = System.Drawing.Color.FromArgb(170, 170, 255);
            this.lb2_Max.Location = new System.Drawing.Point(465, 91);
            this.lb2_Max.Name = "lb2_Max";
            this.lb2_Max.Size = new System.Drawing.Size(125, 13);
            this.lb2_Max.TabIndex = 137;
            this.lb2_Max.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lb2_Desc
            // 
            this.lb2_Desc.BackColor = System.Drawing.Color.FromArgb(170, 170, 255);
            this.lb2_Desc.Location = new System.Drawing.Point(33, 90);
            this.lb2_Desc.Name = "lb2_Desc";
            this.lb2_Desc.Size = new System.Drawing.Size(142, 13);
            this.lb2_Desc.TabIndex = 136;
            // 
            // lb1_Max
            // 
            this.lb1_Max.BackColor = System.Drawing.Color.FromArgb(213, 234, 191);
            this.lb1_Max.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lb1_Max.Location = new System.Drawing.Point(465, 69);
            this.lb1_Max.Name = "lb1_Max";
            this.lb1_Max.Size = new System.Drawing.Size(125, 13);
            this.lb1_Max.TabIndex = 135;
            this.lb1_Max.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lb1_Desc
            // 
            this.lb1_Desc.BackColor = System.Drawing.Color.FromArgb(213, 234, 191);
            this.lb1_Desc.Location = new System.Drawing.Point(33, 68);
            this.lb1_Desc.Name = "lb1_Desc";
            this.lb1_Desc.Size = new System.Drawing.Size(142, 13);
            this.lb1_Desc.TabIndex = 134;
            // 
            // label13
            // 
            this.label13.BackColor = System.Drawing.Color.FromArgb(191, 191, 191);
            this.label13.Location = new System.Drawing.Point(330, 12);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(171, 27);
            this.label13.TabIndex = 119;
            // 
            // label12
            // 
            this.label12.BackColor = System.Drawing.Color.FromArgb(191, 191, 191);
            this.label12.Location = new System.Drawing.Point(801, 12);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(307, 27);
            this.label12.TabIndex = 118;
            // 
            // lbRight4
            // 
            this.lbRight4.Location = new System.Drawing.Point(965, 134);
            this.lbRight4.Name = "lbRight4";
            this.lbRight4.Size = new System.Drawing.Size(85, 13);
            this.lbRight4.TabIndex = 117;
            // 
            // lbRight3
            // 
            this.lbRight3.Location = new System.Drawing.Point(965, 112);
            this.lbRight3.Name = "lbRight3";
            this.lbRight3.Size = new System.Drawing.Size(85, 13);
            this.lbRight3.TabIndex = 116;
            // 
            // lbRight2
            // 
            this.lbRight2.Location = new System.Drawing.Point(966, 91);
            this.lbRight2.Name = "lbRight2";
            this.lbRight2.Size = new System.Drawing.Size(85, 13);
            this.lbRight2.TabIndex = 115;
            // 
            // lbRight1
            // 
            this.lbRight1.Location = new System.Drawing.Point(966, 68);
            this.lbRight1.Name = "lbRight1";
            this.lbRight1.Size = new System.Drawing.Size(85, 13);
            this.lbRight1.TabIndex = 114;
            // 
            // lbLeft4
            // 
            this.lbLeft4.Location = new System.Drawing.Point(361, 136);
            this.lbLeft4.Name = "lbLeft4";
            this.lbLeft4.Size = new System.Drawing.Size(85, 13);
            this.lbLeft4.TabIndex = 113;
            // 
            // lbLeft3
            // 
            this.lbLeft3.Location = new System.Drawing.Point(361, 112);
            this.lbLeft3.Name = "lbLeft3";
            this.lbLeft3.Size = new System.Drawing.Size(85, 13);
            this.lbLeft3.TabIndex = 112;
            // 
            // lbLeft2
            // 
            this.lbLeft2.Location = new System.Drawing.Point(361, 91);
            this.lbLeft2.Name = "lbLeft2";
            this.lbLeft2.Size = new System.Drawing.Size(85, 13);
            this.lbLeft2.TabIndex = 111;
            // 
            // lbLeft1
            // 
            this.lbLeft1.Location = new System.Drawing.Point(360, 67);
            this.lbLeft1.Name = "lbLeft1";
            this.lbLeft1.Size = new System.Drawing.Size(85, 13);
            this.lbLeft1.TabIndex = 110;
            // 
            // btnRight4
            // 
            this.btnRight4.BackColor = System.Drawing.Color.FromArgb(76, 76, 76);
            this.btnRight4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnRight4.ContextMenuStrip = this.conBtn8;
            this.btnRight4.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnRight4.Image = IxreVio.Properties.Resources.Trend_Page_Buton8;
            this.btnRight4.Location = new System.Drawing.Point(610, 129);
            this.btnRight4.Name = "btnRight4";
            this.btnRight4.Size = new System.Drawing.Size(594, 24);
            this.btnRight4.TabIndex = 109;
            this.btnRight4.UseVisualStyleBackColor = false;
            this.btnRight4.Click += new System.EventHandler(this.btnLeft1_Click);
            // 
            // btnRight3
            // 
            this.btnRight3.BackColor = System.Drawing.Color.FromArgb(76, 76, 76);
            this.btnRight3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnRight3.ContextMenuStrip = this.conBtn7;
            this.btnRight3.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnRight3.Image = IxreVio.Properties.Resources.Trend_Page_Buton7;
            this.btnRight3.Location = new System.Drawing.Point(610, 106);
            this.btnRight3.Name = "btnRight3";
            this.btnRight3.Size = new System.Drawing.Size(594, 24);
            this.btnRight3.TabIndex = 108;
            this.btnRight3.UseVisualStyleBackColor = false;
            this.btnRight3.Click += new System.EventHandler(this.btnLeft1_Click);
            // 
            // btnRight2
            // 
            this.btnRight2.BackColor = System.Drawing.Color.FromArgb(76, 76, 76);
            this.btnRight2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnRight2.ContextMenuStrip = this.conBtn6;
            this.btnRight2.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnRight2.Image = IxreVio.Properties.Resources.Trend_Page_Buton6;
            this.btnRight2.Location = new System.Drawing.Point(610, 84);
            this.btnRight2.Name = "btnRight2";
            this.btnRight2.Size = new System.Drawing.Size(594, 24);
            this.btnRight2.TabIndex = 107;
            this.btnRight2.UseVisualStyleBackColor = false;
            this.btnRight2.Click += new System.EventHandler(this.btnLeft1_Click);
            // 
            // btnRight1
            // 
            this.btnRight1.BackColor = System.Drawing.Color.FromArgb(76, 76, 76);
            this.btnRight1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnRight1.ContextMenuStrip = this.conBtn5;
            this.btnRight1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnRight1.Image = IxreVio.Properties.Resources.Trend_Page_Buton5;
            this.btnRight1.Location = new System.Drawing.Point(610, 62);
            this.btnRight1.Name = "btnRight1";
            this.btnRight1.Size = new System.Drawing.Size(594, 24);
            this.btnRight1.TabIndex = 106;
            this.btnRight1.UseVisualStyleBackColor = false;
            this.btnRight1.Click += new System.EventHandler(this.btnLeft1_Click);
            // 
            // btnLeft4
            // 
            this.btnLeft4.BackColor = System.Drawing.Color.FromArgb(76, 76, 76);
            this.btnLeft4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnLeft4.ContextMenuStrip = this.conBtn4;
            this.btnLeft4.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnLeft4.Image = IxreVio.Properties.Resources.Trend_Page_Buton4;
            this.btnLeft4.Location = new System.Drawing.Point(5, 129);
            this.btnLeft4.Name = "btnLeft4";
            this.btnLeft4.Size = new System.Drawing.Size(594, 24);
            this.btnLeft4.TabIndex = 106;
            this.btnLeft4.UseVisualStyleBackColor = false;
            this.btnLeft4.Click += new System.EventHandler(this.btnLeft1_Click);
            // 
            // btnLeft3
            // 
            this.btnLeft3.BackColor = System.Drawing.Color.FromArgb(76, 76, 76);
            this.btnLeft3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnLeft3.ContextMenuStrip = this.conBtn3;
            this.btnLeft3.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnLeft3.Image = IxreVio.Properties.Resources.Trend_Page_Buton3;
            this.btnLeft3.Location = new System.Drawing.Point(5, 106);
            this.btnLeft3.Name = "btnLeft3";
            this.btnLeft3.Size = new System.Drawing.Size(594, 24);
            this.btnLeft3.TabIndex = 105;
            this.btnLeft3.UseVisualStyleBackColor = false;
            this.btnLeft3.Click += new System.EventHandler(this.btnLeft1_Click);
            // 
            // btnLeft2
            // 
            this.btnLeft2.BackColor = System.Drawing.Color.FromArgb(76, 76, 76);
            this.btnLeft2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnLeft2.ContextMenuStrip = this.conBtn2;
            this.btnLeft2.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnLeft2.Image = IxreVio.Properties.Resources.Trend_Page_Buton2;
            this.btnLeft2.Location = new System.Drawing.Point(5, 84);
            this.btnLeft2.Name = "btnLeft2";
            this.btnLeft2.Size = new System.Drawing.Size(594, 24);
            this.btnLeft2.TabIndex = 104;
            this.btnLeft2.UseVisualStyleBackColor = false;
            this.btnLeft2.Click += new System.EventHandler(this.btnLeft1_Click);
            // 
            // lbCurrent
            // 
            this.lbCurrent.Font = new System.Drawing.Font("Dotum", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbCurrent.Location = new System.Drawing.Point(1134, 11);
            this.lbCurrent.Name = "lbCurrent";
            this.lbCurrent.Size = new System.Drawing.Size(77, 27);
            this.lbCurrent.TabIndex = 101;
            this.lbCurrent.Text = "08:42:15 AM\r\nFeb 22 2008";
            this.lbCurrent.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbHistory
            // 
            this.lbHistory.Font = new System.Drawing.Font("Dotum", 9F);
            this.lbHistory.Location = new System.Drawing.Point(6, 11);
            this.lbHistory.Name = "lbHistory";
            this.lbHistory.Size = new System.Drawing.Size(73, 27);
            this.lbHistory.TabIndex = 100;
            this.lbHistory.Text = "04:42:15 AM\r\nFed 22 2008";
            this.lbHistory.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // C_IbtnAdd
            // 
            this.C_IbtnAdd.BackColor = System.Drawing.Color.FromArgb(191, 191, 191);
            this.C_IbtnAdd.BackgroundImage = IxreVio.Properties.Resources.Add_Normal;
            this.C_IbtnAdd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.C_IbtnAdd.FocusImage = IxreVio.Properties.Resources.Add_Focus;
            this.C_IbtnAdd.ForeColor = System.Drawing.Color.Coral;
            this.C_IbtnAdd.Location = new System.Drawing.Point(802, 12);
            this.C_IbtnAdd.MouseDownImage = IxreVio.Properties.Resources.Add_Enter;
            this.C_IbtnAdd.MouseOverImage = IxreVio.Properties.Resources.Add_Enter;
            this.C_IbtnAdd.Name = "C_IbtnAdd";
            this.C_IbtnAdd.NormalImage = IxreVio.Properties.Resources.Add_Normal;
            this.C_IbtnAdd.Size = new System.Drawing.Size(27, 25);
            this.C_IbtnAdd.TabIndex = 99;
            this.C_IbtnAdd.Click += new System.EventHandler(this.C_IbtnAdd_Click);
            // 
            // C_IbtnBy
            // 
            this.C_IbtnBy.BackColor = System.Drawing.Color.FromArgb(191, 191, 191);
            this.C_IbtnBy.BackgroundImage = IxreVio.Properties.Resources.By_Normal;
            this.C_IbtnBy.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.C_IbtnBy.FocusImage = IxreVio.Properties.Resources.By_Focus;
            this.C_IbtnBy.ForeColor = System.Drawing.Color.Coral;
            this.C_IbtnBy.Location = new System.Drawing.Point(836, 12);
            this.C_IbtnBy.MouseDownImage = IxreVio.Properties.Resources.By_Enter;
            this.C_IbtnBy.MouseOverImage = IxreVio.Properties.Resources.By_Enter;
            this.C_IbtnBy.Name = "C_IbtnBy";
            this.C_IbtnBy.NormalImage = IxreVio.Properties.Resources.By_Normal;
            this.C_IbtnBy.Size = new System.Drawing.Size(27, 26);
            this.C_IbtnBy.TabIndex = 98;
            this.C_IbtnBy.Click += new System.EventHandler(this.C_IbtnBy_Click);
            // 
            // C_Ibtn1m
            // 
            this.C_Ibtn1m.BackColor = System.Drawing.Color.FromArgb(191, 191, 191);
            this.C_Ibtn1m.BackgroundImage = IxreVio.Properties.Resources._1m_Normal;
            this.C_Ibtn1m.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.C_Ibtn1m.FocusImage = IxreVio.Properties.Resources._1m_Focus;
            this.C_Ibtn1m.ForeColor = System.Drawing.Color.Coral;
            this.C_Ibtn1m.Location = new System.Drawing.Point(474, 13);
            this.C_Ibtn1m.MouseDownImage = IxreVio.Properties.Resources._1m_Enter;
            this.C_Ibtn1m.MouseOverImage = IxreVio.Properties.Resources._1m_Enter;
            this.C_Ibtn1m.Name = "C_Ibtn1m";
            this.C_Ibtn1m.NormalImage = IxreVio.Properties.Resources._1m_Normal;
            this.C_Ibtn1m.Size = new System.Drawing.Size(27, 25);
            this.C_Ibtn1m.TabIndex = 97;
            this.C_Ibtn1m.Click += new System.EventHandler(this.C_Ibtn1m_Click);
            // 
            // C_Ibtn1w
            // 
            this.C_Ibtn1w.BackColor = System.Drawing.Color.FromArgb(191, 191, 191);
            this.C_Ibtn1w.BackgroundImage = IxreVio.Properties.Resources._1w_Normal;
            this.C_Ibtn1w.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.C_Ibtn1w.FocusImage = IxreVio.Properties.Resources._1m_Focus1;
            this.C_Ibtn1w.ForeColor = System.Drawing.Color.Coral;
            this.C_Ibtn1w.Location = new System.Drawing.Point(763, 11);
            this.C_Ibtn1w.MouseDownImage = IxreVio.Properties.Resources._1w_Enter;
            this.C_Ibtn1w.MouseOverImage = IxreVio.Properties.Resources._1w_Enter;
            this.C_Ibtn1w.Name = "C_Ibtn1w";
            this.C_Ibtn1w.NormalImage = IxreVio.Properties.Resources._1w_Normal;
            this.C_Ibtn1w.Size = new System.Drawing.Size(27, 27);
            this.C_Ibtn1w.TabIndex = 96;
            this.C_Ibtn1w.Click += new System.EventHandler(this.C_Ibtn1w_Click);
            // 
            // C_Ibtn2d
            // 
            this.C_Ibtn2d.BackColor = System.Drawing.Color.FromArgb(191, 191, 191);
            this.C_Ibtn2d.BackgroundImage = IxreVio.Properties.Resources._2d_Normal;
            this.C_Ibtn2d.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.C_Ibtn2d.FocusImage = IxreVio.Properties.Resources._2d_Focus;
            this.C_Ibtn2d.ForeColor = System.Drawing.Color.Coral;
            this.C_Ibtn2d.Location = new System.Drawing.Point(732, 12);
            this.C_Ibtn2d.MouseDownImage = IxreVio.Properties.Resources._2d_Enter;
            this.C_Ibtn2d.MouseOverImage = IxreVio.Properties.Resources._2d_Enter;
            this.C_Ibtn2d.Name = "C_Ibtn2d";
            this.C_Ibtn2d.NormalImage = IxreVio.Properties.Resources._2d_Normal;
            this.C_Ibtn2d.Size = new System.Drawing.Size(27, 27);
            this.C_Ibtn2d.TabIndex = 95;
            this.C_Ibtn2d.Click += new System.EventHandler(this.C_Ibtn2d_Click);
            // 
            // C_Ibtn1d
            // 
            this.C_Ibtn1d.BackColor = System.Drawing.Color.FromArgb(191, 191, 191);
            this.C_Ibtn1d.BackgroundImage = IxreVio.Properties.Resources._1d_Normal;
            this.C_Ibtn1d.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.C_Ibtn1d.FocusImage = IxreVio.Properties.Resources._1d_Focus;
            this.C_Ibtn1d.ForeColor = System.Drawing.Color.Coral;
            this.C_Ibtn1d.Location = new System.Drawing.Point(699, 12);
            this.C_Ibtn1d.MouseDownImage = IxreVio.Properties.Resources._1d_Enter;
            this.C_Ibtn1d.MouseOverImage = IxreVio.Properties.Resources._1d_Enter;
            this.C_Ibtn1d.Name = "C_Ibtn1d";
            this.C_Ibtn1d.NormalImage = IxreVio.Properties.Resources._1d_Normal;
            this.C_Ibtn1d.Size = new System.Drawing.Size(27, 27);
            this.C_Ibtn1d.TabIndex = 94;
            this.C_Ibtn1d.Click += new System.EventHandler(this.C_Ibtn1d_Click);
            // 
            // C_Ibtn12h
            // 
            this.C_Ibtn12h.BackColor = System.Drawing.Color.FromArgb(191, 191, 191);
            this.C_Ibtn12h.BackgroundImage = IxreVio.Properties.Resources._12h_Normal;
            this.C_Ibtn12h.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.C_Ibtn12h.FocusImage = IxreVio.Properties.Resources._12h_Focus;
            this.C_Ibtn12h.ForeColor = System.Drawing.Color.Coral;
            this.C_Ibtn12h.Location = new System.Drawing.Point(667, 12);
            this.C_Ibtn12h.MouseDownImage = IxreVio.Properties.Resources._12h_Enter;
            this.C_Ibtn12h.MouseOverImage = IxreVio.Properties.Resources._12h_Enter;
            this.C_Ibtn12h.Name = "C_Ibtn12h";
            this.C_Ibtn12h.NormalImage = IxreVio.Properties.Resources._12h_Normal;
            this.C_Ibtn12h.Size = new System.Drawing.Size(27, 27);
            this.C_Ibtn12h.TabIndex = 93;
            this.C_Ibtn12h.Click += new System.EventHandler(this.C_Ibtn12h_Click);
            // 
            // C_Ibtn4h
            // 
            this.C_Ibtn4h.BackColor = System.Drawing.Color.FromArgb(191, 191, 191);
            this.C_Ibtn4h.BackgroundImage = IxreVio.Properties.Resources._4h_Normal;
            this.C_Ibtn4h.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.C_Ibtn4h.FocusImage = IxreVio.Properties.Resources._4h_Focus;
            this.C_Ibtn4h.ForeColor = System.Drawing.Color.Coral;
            this.C_Ibtn4h.Location = new System.Drawing.Point(635, 12);
            this.C_Ibtn4h.MouseDownImage = IxreVio.Properties.Resources._4h_Enter;
            this.C_Ibtn4h.MouseOverImage = IxreVio.Properties.Resources._4h_Enter;
            this.C_Ibtn4h.Name = "C_Ibtn4h";
            this.C_Ibtn4h.NormalImage = IxreVio.Properties.Resources._4h_Normal;
            this.C_Ibtn4h.Size = new System.Drawing.Size(27, 27);
            this.C_Ibtn4h.TabIndex = 92;
            this.C_Ibtn4h.Click += new System.EventHandler(this.C_Ibtn4h_Click);
            // 
            // C_Ibtn1h
            // 
            this.C_Ibtn1h.BackColor = System.Drawing.Color.FromArgb(191, 191, 191);
            this.C_Ibtn1h.BackgroundImage = IxreVio.Properties.Resources._1h_Normal;
            this.C_Ibtn1h.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.C_Ibtn1h.FocusImage = IxreVio.Properties.Resources._1h_Focus;
            this.C_Ibtn1h.ForeColor = System.Drawing.Color.Coral;
            this.C_Ibtn1h.Location = new System.Drawing.Point(604, 12);
            this.C_Ibtn1h.MouseDownImage = IxreVio.Properties.Resources._1h_Enter;
            this.C_Ibtn1h.MouseOverImage = IxreVio.Properties.Resources._1h_Enter;
            this.C_Ibtn1h.Name = "C_Ibtn1h";
            this.C_Ibtn1h.NormalImage = IxreVio.Properties.Resources._1h_Normal;
            this.C_Ibtn1h.Size = new System.Drawing.Size(27, 27);
            this.C_Ibtn1h.TabIndex = 91;
            this.C_Ibtn1h.Click += new System.EventHandler(this.C_Ibtn1h_Click);
            // 
            // C_Ibtn30m
            // 
            this.C_Ibtn30m.BackColor = System.Drawing.Color.FromArgb(191, 191, 191);
            this.C_Ibtn30m.BackgroundImage = IxreVio.Properties.Resources._30m_Normal;
            this.C_Ibtn30m.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.C_Ibtn30m.FocusImage = IxreVio.Properties.Resources._30m_Focus;
            this.C_Ibtn30m.ForeColor = System.Drawing.Color.Coral;
            this.C_Ibtn30m.Location = new System.Drawing.Point(570, 12);
            this.C_Ibtn30m.MouseDownImage = IxreVio.Properties.Resources._30m_Enter;
            this.C_Ibtn30m.MouseOverImage = IxreVio.Properties.Resources._30m_Enter;
            this.C_Ibtn30m.Name = "C_Ibtn30m";
            this.C_Ibtn30m.NormalImage = IxreVio.Properties.Resources._30m_Normal;
            this.C_Ibtn30m.Size = new System.Drawing.Size(27, 27);
            this.C_Ibtn30m.TabIndex = 90;
            this.C_Ibtn30m.Click += new System.EventHandler(this.C_Ibtn30m_Click);
            // 
            // C_Ibtn10m
            // 
            this.C_Ibtn10m.BackColor = System.Drawing.Color.FromArgb(191, 191, 191);
            this.C_Ibtn10m.BackgroundImage = IxreVio.Properties.Resources._10m_Normal;
            this.C_Ibtn10m.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.C_Ibtn10m.FocusImage = IxreVio.Properties.Resources._10m_Focus;
            this.C_Ibtn10m.ForeColor = System.Drawing.Color.Coral;
            this.C_Ibtn10m.Location = new System.Drawing.Point(538, 12);
            this.C_Ibtn10m.MouseDownImage = IxreVio.Properties.Resources._10m_Enter;
            this.C_Ibtn10m.MouseOverImage = IxreVio.Properties.Resources._10m_Enter;
            this.C_Ibtn10m.Name = "C_Ibtn10m";
            this.C_Ibtn10m.NormalImage = IxreVio.Properties.Resources._10m_Normal;
            this.C_Ibtn10m.Size = new System.Drawing.Size(27, 27);
            this.C_Ibtn10m.TabIndex = 89;
            this.C_Ibtn10m.Click += new System.EventHandler(this.C_Ibtn10m_Click);
            // 
            // C_Ibtn5m
            // 
            this.C_Ibtn5m.BackColor = System.Drawing.Color.FromArgb(191, 191, 191);
            this.C_Ibtn5m.BackgroundImage = IxreVio.Properties.Resources._5m_Normal;
            this.C_Ibtn5m.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.C_Ibtn5m.FocusImage = IxreVio.Properties.Resources._5m_Focus;
            this.C_Ibtn5m.ForeColor = System.Drawing.Color.Coral;
            this.C_Ibtn5m.Location = new System.Drawing.Point(507, 12);
            this.C_Ibtn5m.MouseDownImage = IxreVio.Properties.Resources._5m_Enter;
            this.C_Ibtn5m.MouseOverImage = IxreVio.Properties.Resources._5m_Enter;
            this.C_Ibtn5m.Name = "C_Ibtn5m";
            this.C_Ibtn5m.NormalImage = IxreVio.Properties.Resources._5m_Normal;
            this.C_Ibtn5m.Size = new System.Drawing.Size(27, 27);
            this.C_Ibtn5m.TabIndex = 88;
            this.C_Ibtn5m.Click += new System.EventHandler(this.C_Ibtn5m_Click);
            // 
            // citect_ImageButton14
            // 
            this.citect_ImageButton14.BackColor = System.Drawing.Color.FromArgb(191, 191, 191);
            this.citect_ImageButton14.BackgroundImage = IxreVio.Properties.Resources.rrr_Normal;
            this.citect_ImageButton14.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.citect_ImageButton14.FocusImage = IxreVio.Properties.Resources.rrr_Focus;
            this.citect_ImageButton14.ForeColor = System.Drawing.Color.Coral;
            this.citect_ImageButton14.Location = new System.Drawing.Point(288, 16);
            this.citect_ImageButton14.MouseDownImage = IxreVio.Properties.Resources.rrr_Enter;
            this.citect_ImageButton14.MouseOverImage = IxreVio.Properties.Resources.rrr_Enter;
            this.citect_ImageButton14.Name = "citect_ImageButton14";
            this.citect_ImageButton14.NormalImage = IxreVio.Properties.Resources.rrr_Normal;
            this.citect_ImageButton14.Size = new System.Drawing.Size(28, 21);
            this.citect_ImageButton14.TabIndex = 80;
            this.citect_ImageButton14.Click += new System.EventHandler(this.citect_ImageButton14_Click);
            // 
            // citect_ImageButton16
            // 
            this.citect_ImageButton16.BackColor = System.Drawing.Color.FromArgb(191, 191, 191);
            this.citect_ImageButton16.BackgroundImage = IxreVio.Properties.Resources.r_Normal;
            this.citect_ImageButton16.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.citect_ImageButton16.FocusImage = IxreVio.Properties.Resources.r_Focus;
            this.citect_ImageButton16.ForeColor = System.Drawing.Color.Coral;
            this.citect_ImageButton16.Location = new System.Drawing.Point(218, 17);
            this.citect_ImageButton16.MouseDownImage = IxreVio.Properties.Resources.r_Enter;
            this.citect_ImageButton16.MouseOverImage = IxreVio.Properties.Resources.r_Enter;
            this.citect_ImageButton16.Name = "citect_ImageButton16";
            this.citect_ImageButton16.NormalImage = IxreVio.Properties.Resources.r_Normal;
            this.citect_ImageButton16.Size = new System.Drawing.Size(27, 19);
            this.citect_ImageButton16.TabIndex = 78;
            this.citect_ImageButton16.Click += new System.EventHandler(this.citect_ImageButton16_Click);
            // 
            // citect_ImageButton15
            // 
            this.citect_ImageButton15.BackColor = System.Drawing.Color.FromArgb(191, 191, 191);
            this.citect_ImageButton15.BackgroundImage = IxreVio.Properties.Resources.rr_Normal;
            this.citect_ImageButton15.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.citect_ImageButton15.FocusImage = IxreVio.Properties.Resources.rr_Focus;
            this.citect_ImageButton15.ForeColor = System.Drawing.Color.Coral;
            this.citect_ImageButton15.Location = new System.Drawing.Point(252, 17);
            this.citect_ImageButton15.MouseDownImage = IxreVio.Properties.Resources.rr_Enter;
            this.citect_ImageButton15.MouseOverImage = IxreVio.Properties.Resources.rr_Enter;
            this.citect_ImageButton15.Name = "citect_ImageButton15";
            this.citect_ImageButton15.NormalImage = IxreVio.Properties.Resources.rr_Normal;
            this.citect_ImageButton15.Size = new System.Drawing.Size(26, 19);
            this.citect_ImageButton15.TabIndex = 79;
            this.citect_ImageButton15.Click += new System.EventHandler(this.citect_ImageButton15_Click);
            // 
            // citect_ImageButton18
            // 
            this.citect_ImageButton18.BackColor = System.Drawing.Color.FromArgb(191, 191, 191);
            this.citect_ImageButton18.BackgroundImage = IxreVio.Properties.Resources.ll_Normal;
            this.citect_ImageButton18.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.citect_ImageButton18.FocusImage = IxreVio.Properties.Resources.ll_Focus;
            this.citect_ImageButton18.ForeColor = System.Drawing.Color.Coral;
            this.citect_ImageButton18.Location = new System.Drawing.Point(147, 17);
            this.citect_ImageButton18.MouseDownImage = IxreVio.Properties.Resources.ll_Enter;
            this.citect_ImageButton18.MouseOverImage = IxreVio.Properties.Resources.ll_Enter;
            this.citect_ImageButton18.Name = "citect_ImageButton18";
            this.citect_ImageButton18.NormalImage = IxreVio.Properties.Resources.ll_Normal;
            this.citect_ImageButton18.Size = new System.Drawing.Size(27, 19);
            this.citect_ImageButton18.TabIndex = 76;
            this.citect_ImageButton18.Click += new System.EventHandler(this.citect_ImageButton18_Click);
            // 
            // citect_ImageButton17
            // 
            this.citect_ImageButton17.BackColor = System.Drawing.Color.FromArgb(191, 191, 191);
            this.citect_ImageButton17.BackgroundImage = IxreVio.Properties.Resources.l_Normal;
            this.citect_ImageButton17.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.citect_ImageButton17.FocusImage = IxreVio.Properties.Resources.l_Focus;
            this.citect_ImageButton17.ForeColor = System.Drawing.Color.Coral;
            this.citect_ImageButton17.Location = new System.Drawing.Point(180, 17);
            this.citect_ImageButton17.MouseDownImage = IxreVio.Properties.Resources.l_Enter;
            this.citect_ImageButton17.MouseOverImage = IxreVio.Properties.Resources.l_Enter;
            this.citect_ImageButton17.Name = "citect_ImageButton17";
            this.citect_ImageButton17.NormalImage = IxreVio.Properties.Resources.l_Normal;
            this.citect_ImageButton17.Size = new System.Drawing.Size(28, 19);
            this.citect_ImageButton17.TabIndex = 77;
            this.citect_ImageButton17.Click += new System.EventHandler(this.citect_ImageButton17_Click);
            // 
            // btnLeft1
            // 
            this.btnLeft1.BackColor = System.Drawing.Color.FromArgb(76, 76, 76);
            this.btnLeft1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnLeft1.ContextMenuStrip = this.conBtn1;
            this.btnLeft1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnLeft1.Image = IxreVio.Properties.Resources.Trend_page_Buton1;
            this.btnLeft1.Location = new System.Drawing.Point(5, 62);
            this.btnLeft1.Name = "btnLeft1";
            this.btnLeft1.Size = new System.Drawing.Size(594, 24);
            this.btnLeft1.TabIndex = 103;
            this.btnLeft1.UseVisualStyleBackColor = false;
            this.btnLeft1.Click += new System.EventHandler(this.btnLeft1_Click);
            // 
            // label11
            // 
            this.label11.BackColor = System.Drawing.Color.FromArgb(191, 191, 191);
            this.label11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label11.Image = IxreVio.Properties.Resources.Trend_Page_Help;
            this.label11.Location = new System.Drawing.Point(3, 42);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(1265, 111);
            this.label11.TabIndex = 102;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.White;
            this.panel4.Controls.Add(this.panel6);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(1340, 594);
            this.panel4.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1340, 594);
            this.panel2.TabIndex = 8;
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick_1);
            // 
            // Trends_Faceplate
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(191, 191, 191);
            this.ClientSize = new System.Drawing.Size(1340, 594);
            this.Controls.Add(this.panel2);
            this.Name = "Trends_Faceplate";
            this.Text = "Trends_Faceplate";
            this.Load += new System.EventHandler(this.Trends_Faceplate_Load);
            this.Resize += new System.EventHandler(this.Trends_Faceplate_Resize);
            this.conBtn2.ResumeLayout(false);
            this.conBtn4.ResumeLayout(false);
            this.conBtn3.ResumeLayout(false);
            this.conBtn1.ResumeLayout(false);
            this.conBtn8.ResumeLayout(false);
            this.conBtn7.ResumeLayout(false);
            this.conBtn6.ResumeLayout(false);
            this.conBtn5.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel9.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnLeft2;
        private System.Windows.Forms.ContextMenuStrip conBtn2;
        private System.Windows.Forms.ToolStripMenuItem selectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem teToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hideTrendPen2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem usePen2SavedScaleRangeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveThisScaleRangeForPen2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveThisScaleRangeForPen2ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem hideTrendPen2ToolStripMenuItem1;
        /// <summary>
        /// Clock label, rewritten on each tick.
        /// </summary>
        private System.Windows.Forms.Label lbCurrent;
        private System.Windows.Forms.ToolStripMenuItem usePen2SavedScaleRangeToolStripMenuItem1;
        /// <summary>
        /// Window-start label, rewritten on each tick from Formvalue and Add.
        /// </summary>
        private System.Windows.Forms.Label lbHistory;
        private System.Windows.Forms.ContextMenuStrip conBtn4;
        private System.Windows.Forms.ToolStripMenuItem selectTrendPen3ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearTrendPen3ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hideTrendPen3ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem usePen3SavedScaleRangeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveThisScaleRangeForPen3ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem usePen4SavedScaleRangeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveThisScaleRangeForPen4ToolStripMenuItem;
        private System.Windows.Forms.Button btnLeft4;
        private System.Windows.Forms.ContextMenuStrip conBtn3;
        private System.Windows.Forms.ToolStripMenuItem selectTrendPen2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearTrendPen2ToolStripMenuItem;
        private System.Windows.Forms.Button btnLeft3;
        private ImageButton.Citect_ImageButton C_IbtnAdd;
        private System.Windows.Forms.ToolStripMenuItem aaaaaaaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hideTrendPen1ToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip conBtn1;
        private System.Windows.Forms.ToolStripMenuItem aaaaaaaaaaToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem usePen1SavedScaleRangeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveThisScacleRangeForPen1ToolStripMenuItem;
        private ImageButton.Citect_ImageButton C_IbtnBy;
        private ImageButton.Citect_ImageButton C_Ibtn1m;
        private ImageButton.Citect_ImageButton C_Ibtn1w;
        private ImageButton.Citect_ImageButton C_Ibtn2d;
        private ImageButton.Citect_ImageButton C_Ibtn1d;
        private ImageButton.Citect_ImageButton C_Ibtn12h;
        private ImageButton.Citect_ImageButton C_Ibtn4h;
        private ImageButton.Citect_ImageButton C_Ibtn1h;
        private ImageButton.Citect_ImageButton C_Ibtn30m;
        private ImageButton.Citect_ImageButton C_Ibtn10m;
        private ImageButton.Citect_ImageButton C_Ibtn5m;
        /// <summary>
        /// Returns to the live window by setting Add to 0.
        /// </summary>
        private ImageButton.Citect_ImageButton citect_ImageButton14;
        /// <summary>
        /// Steps one window toward now.
        /// </summary>
        private ImageButton.Citect_ImageButton citect_ImageButton16;
        /// <summary>
        /// Steps two windows toward now.
        /// </summary>
        private ImageButton.Citect_ImageButton citect_ImageButton15;
        /// <summary>
        /// Steps two windows back, if the history reaches that far.
        /// </summary>
        private ImageButton.Citect_ImageButton citect_ImageButton18;
        /// <summary>
        /// Steps one window back, if the history reaches that far.
        /// </summary>
        private ImageButton.Citect_ImageButton citect_ImageButton17;
        private System.Windows.Forms.Button btnLeft1;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label lbRight4;
        private System.Windows.Forms.Label lbRight3;
        private System.Windows.Forms.Label lbRight2;
        /// <summary>
        /// Top scale value, Maxpv. label3, label5, label7 and label9 carry the lower quarter steps.
        /// </summary>
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Label lbRight1;
        private System.Windows.Forms.Label lbLeft4;
        private System.Windows.Forms.Label lbLeft3;
        private System.Windows.Forms.Label lbLeft2;
        /// <summary>
        /// Live value labels: lbLeft1 to lbLeft4 show pens 1 to 4, and lbRight1 to lbRight4 show
        /// pens 5 to 8.
        /// </summary>
        private System.Windows.Forms.Label lbLeft1;
        private System.Windows.Forms.Button btnRight4;
        private System.Windows.Forms.ContextMenuStrip conBtn8;
        private System.Windows.Forms.ToolStripMenuItem selectTrendPen7ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearTrendPen7ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hideTrendPen7ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem usePen7SavedScaleRangeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveThisScaleRangeForPen7ToolStripMenuItem;
        private System.Windows.Forms.Button btnRight3;
        private System.Windows.Forms.ContextMenuStrip conBtn7;
        private System.Windows.Forms.ToolStripMenuItem selectTrendPen6ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearTrendPen6ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hideTrendPen6ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem usePen6SavedScaleRangeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveThisScaleRangeForPen6ToolStripMenuItem;
        private System.Windows.Forms.Button btnRight2;
        private System.Windows.Forms.ContextMenuStrip conBtn6;
        private System.Windows.Forms.ToolStripMenuItem selectTrendPen5ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearTrendPen5ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hideTrendPen5ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem usePen5SavedScaleRangeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveThisScaleRangeForPen5ToolStripMenuItem;
        private System.Windows.Forms.Button btnRight1;
        private System.Windows.Forms.ContextMenuStrip conBtn5;
        private System.Windows.Forms.ToolStripMenuItem selectTrendPen4ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearTrendPen4ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hideTrendPen4ToolStripMenuItem;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Panel panel6;
        /// <summary>
        /// Plot surface. Its Paint handler draws the grid and the curves, and its size sets the
        /// pixel scale in Translate.
        /// </summary>
        private MyPanel panel10;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// Drives the once-per-second sampling and repaint.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        /// <summary>
        /// GetCurrentValue finds the range and description labels by name as lb{n}_Max and
        /// lb{n}_Desc, so their names must keep this pattern.
        /// </summary>
        private System.Windows.Forms.Label lb8_Max;
        private System.Windows.Forms.Label lb8_Desc;
        private System.Windows.Forms.Label lb7_Max;
        private System.Windows.Forms.Label lb7_Desc;
        private System.Windows.Forms.Label lb6_Max;
        private System.Windows.Forms.Label lb6_Desc;
        private System.Windows.Forms.Label lb5_Max;
        private System.Windows.Forms.Label lb5_Desc;
        private System.Windows.Forms.Label lb4_Max;
        private System.Windows.Forms.Label lb4_Desc;
        private System.Windows.Forms.Label lb3_Max;
        private System.Windows.Forms.Label lb3_Desc;
        private System.Windows.Forms.Label lb2_Max;
        private System.Windows.Forms.Label lb2_Desc;
        private System.Windows.Forms.Label lb1_Max;
        private System.Windows.Forms.Label lb1_Desc;
    }
}
