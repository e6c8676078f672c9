using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ATLIB32Lib;
using NetWorkingLib;
using IxreVio.Funcion;

namespace IxreVio
{
    /// <summary>
    /// 趋势窗口: the trend of a group of points. The left part of the plot is the sampled history
    /// (LS_Data of m_lsdata, one row per sample, the newest m_samples rows), the right end the
    /// live value read from the point library each second. Each curve is scaled to its point's
    /// range. Double-clicking a point's line in the legend asks the main window for its detail
    /// window.
    /// </summary>
    public class ShowQSwin : Form
    {
        private MyPanel panelQS;
        private Panel panelLegend;
        private System.Windows.Forms.Timer timer1;
        private System.ComponentModel.IContainer components = null;

        public event MessageReceiveHandler ReceiveMessage;
        public IATLib m_pointlib = null;
        public DataSet m_lsdata = null;

        private string[] m_points;
        private short[] m_index;
        private float[] m_value;
        private float[] m_hi;
        private float[] m_lo;
        private Label[] m_legend;
        private CurveLine[] m_lines;
        private C_QuShiCanvas m_canvas;
        private bool m_binit = false;

        /// <summary>
        /// History samples across the plot; the live value takes one more place at the right end.
        /// </summary>
        private int m_samples = 100;

        private static Color[] m_colors = new Color[] {
            Color.FromArgb(0, 255, 0), Color.FromArgb(85, 85, 255), Color.FromArgb(255, 85, 85),
            Color.FromArgb(255, 170, 85), Color.FromArgb(255, 0, 255), Color.FromArgb(0, 255, 255),
            Color.FromArgb(255, 255, 0), Color.FromArgb(200, 200, 200) };

        public ShowQSwin(string[] points, DataSet lsdata)
        {
            m_lsdata = lsdata;
            // Names are trimmed and empty entries dropped, since trend tags are comma lists
            // written by hand.
            System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
            foreach (string p in points)
            {
                if (p.Trim() != string.Empty)
                {
                    names.Add(p.Trim());
                }
            }
            m_points = names.ToArray();
            InitializeComponent();
            Text = "趋势 - " + string.Join(",", m_points);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelQS = new MyPanel();
            this.panelLegend = new System.Windows.Forms.Panel();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // panelQS
            // 
            this.panelQS.BackColor = System.Drawing.Color.Black;
            this.panelQS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelQS.Name = "panelQS";
            this.panelQS.Paint += new System.Windows.Forms.PaintEventHandler(this.panelQS_Paint);
            this.panelQS.Resize += new System.EventHandler(this.panelQS_Resize);
            // 
            // panelLegend
            // 
            this.panelLegend.BackColor = System.Drawing.Color.Black;
            this.panelLegend.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelLegend.Name = "panelLegend";
            this.panelLegend.Height = 18 * m_points.Length + 4;
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // ShowQSwin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(640, 400);
            this.Controls.Add(this.panelQS);
            this.Controls.Add(this.panelLegend);
            this.Name = "ShowQSwin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.ShowQSwin_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ShowQSwin_FormClosed);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// m_pointlib is set after construction, so the points are looked up here.
        /// </summary>
        private void ShowQSwin_Load(object sender, EventArgs e)
        {
            int n = m_points.Length;
            m_index = new short[n];
            m_value = new float[n];
            m_hi = new float[n];
            m_lo = new float[n];
            m_legend = new Label[n];
            m_lines = new CurveLine[n];

            Pen gridPen = new Pen(Color.Gray);
            m_canvas = new C_QuShiCanvas(gridPen, 10, 4, panelQS.ClientSize.Width, panelQS.ClientSize.Height, m_samples, 100);

            for (int i = 0; i < n; i++)
            {
                short index = -1;
                m_pointlib.PointIndex(m_points[i], ref index);
                m_index[i] = index;
                // A point the library does not know keeps the 0..100 scale and no live value.
                m_hi[i] = 100;
                m_lo[i] = 0;
                string desc = "";
                if (index != -1)
                {
                    m_pointlib.POgs_realPVEUHI(index, ref m_hi[i]);
                    m_pointlib.POgs_realPVEULO(index, ref m_lo[i]);
                    m_pointlib.POgs_stringPTDESC(index, ref desc);
                    // A point without a range would divide by zero; it is drawn on a span of 1.
                    if (m_hi[i] <= m_lo[i])
                    {
                        m_hi[i] = m_lo[i] + 1;
                    }
                }

                Color color = m_colors[i % m_colors.Length];
                m_lines[i] = new CurveLine(new Pen(color), 2);
                m_canvas.Ary_Line.Add(m_lines[i]);

                Label label = new Label();
                label.AutoSize = false;
                label.ForeColor = color;
                label.Font = new Font("宋体", 9f);
                label.Location = new Point(4, 2 + 18 * i);
                label.Size = new Size(620, 18);
                label.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                label.Tag = desc;
                label.DoubleClick += new EventHandler(legend_DoubleClick);
                panelLegend.Controls.Add(label);
                m_legend[i] = label;
            }
            m_binit = true;
            RefreshValues();
            timer1.Enabled = true;
        }

        private void ShowQSwin_FormClosed(object sender, FormClosedEventArgs e)
        {
            timer1.Enabled = false;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            RefreshValues();
        }

        /// <summary>
        /// Reads the live values (with the same attribute that the history sampling uses), shows
        /// them in the legend and repaints the plot, which rereads the history.
        /// </summary>
        private void RefreshValues()
        {
            for (int i = 0; i < m_points.Length; i++)
            {
                if (m_index[i] != -1)
                {
                    m_pointlib.POgs_real(m_index[i], 57, ref m_value[i]);
                }
                m_legend[i].Text = m_points[i] + "  " + m_legend[i].Tag + "    " + m_value[i].ToString("0.00")
                    + "    [" + m_lo[i].ToString("0.##") + " - " + m_hi[i].ToString("0.##") + "]";
            }
            panelQS.Invalidate();
        }

        private void panelQS_Resize(object sender, EventArgs e)
        {
            panelQS.Invalidate();
        }

        private void panelQS_Paint(object sender, PaintEventArgs e)
        {
            if (!m_binit)
            {
                return;
            }
            int w = panelQS.ClientSize.Width;
            int h = panelQS.ClientSize.Height;
            m_canvas.GridW = w;
            m_canvas.GridH = h;
            m_canvas.m_G = e.Graphics;

            // The newest m_samples rows of LS_Data fill the places up to the last but one, ending
            // at the right; the live value is the last place.
            DataTable table = null;
            if (m_lsdata != null && m_lsdata.Tables.Contains("LS_Data"))
            {
                table = m_lsdata.Tables["LS_Data"];
            }
            int rows = table == null ? 0 : table.Rows.Count;
            int first = rows > m_samples ? rows - m_samples : 0;
            float xstep = (float)(w - 1) / m_samples;

            for (int i = 0; i < m_points.Length; i++)
            {
                CurveLine line = m_lines[i];
                line.Points.Clear();
                line.Values.Clear();
                if (table != null && table.Columns.Contains(m_points[i]))
                {
                    for (int r = first; r < rows; r++)
                    {
                        object v = table.Rows[r][m_points[i]];
                        if (v == DBNull.Value)
                        {
                            continue;
                        }
                        float value = Convert.ToSingle(v);
                        line.Values.Add(value);
                        line.Points.Add(new PointF(xstep * (m_samples - (rows - r)), ToY(value, i, h)));
                    }
                }
                if (m_index[i] != -1)
                {
                    line.Values.Add(m_value[i]);
                    line.Points.Add(new PointF(xstep * m_samples, ToY(m_value[i], i, h)));
                }
            }
            m_canvas.Draw();
        }

        /// <summary>
        /// Low limit at the bottom edge, high limit at the top; values outside are clipped.
        /// </summary>
        private float ToY(float value, int i, int h)
        {
            float y = (h - 1) - (value - m_lo[i]) / (m_hi[i] - m_lo[i]) * (h - 1);
            if (y < 0) y = 0;
            if (y > h - 1) y = h - 1;
            return y;
        }

        private void legend_DoubleClick(object sender, EventArgs e)
        {
            int i = Array.IndexOf(m_legend, sender);
            if (ReceiveMessage != null)
            {
                ReceiveMessageEventArgs msg = new ReceiveMessageEventArgs();
                msg.MsgType = MSGTYPE.MSGTYPE_SHOW_XIMU;
                msg.Message = m_points[i];
                msg.Send_Station = 0;
                msg.Receiver_Station = -1;
                ReceiveMessage(null, msg);
            }
        }
    }
}
