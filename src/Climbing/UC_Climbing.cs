/*
 * Draws a line of score against time inside a user control. The static m_FenShuList holds one
 * score per timer tick. On each tick, Ref calls OnRef so a caller can add scores, then turns the
 * list into screen points, moves the pictureBox2 marker to the last point and picks pictureBox1's
 * image by the latest score. The Paint handler draws the line and a minute ruler along the bottom
 * edge.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
namespace IxreVio.Climbing
{
    // 爬坡图类
    public partial class UC_Climbing:UserControl
    {
        /// <summary>
        /// 每一秒，分数的横坐标对应的长度
        /// </summary>
        private float Xstep;
        /// <summary>
        /// 每一分的高度
        /// </summary>
        private float Ystep;

        private float m_Score = 0;
        /// <summary>
        /// Static, so all instances share it. The constructor adds a 0 when it is empty, which Ref
        /// needs because it reads the last element.
        /// </summary>
        public static List<float> m_FenShuList = new List<float>();
        private List<PointF> m_Plist = new List<PointF>();

        private Pen m_DonePen = new Pen(Color.Red);
        private Pen m_TimePen = new Pen(Color.Blue);
        private Pen m_BadPen = new Pen(Color.Red);
        private Pen m_CPen = null;

        private Graphics G = null;

        /// <summary>
        /// Seconds covered by the full width: 2700 s is 45 minutes.
        /// </summary>
        public static float MaxTime = 2700;
        private DateTime m_BeginTime;

        public DG_Ref OnRef = null;

        public UC_Climbing()
        {
            InitializeComponent();
            if (m_FenShuList.Count == 0)
            {
                m_FenShuList.Add(0);
            }
            m_DonePen.Width = 3;
            Init();
            Ref();
        }
        /// <summary>
        /// 初始化变量步骤
        /// </summary>
        public void Init()
        {
            // A score of 100 fills the height above the marker image. For example, height 361
            // minus marker 79 gives 2.82 px per point. Steps come from the current size, so Init
            // must run again after a resize.
            Ystep = (Height - pictureBox2.Height) / 100.0f;
            Xstep = Width / MaxTime;
            BackgroundImage = Properties.Resources.山;
        }

        /// <summary>
        /// 刷新
        /// </summary>
        public void timer1_Tick(object sender, EventArgs e)
        {
            Ref();
            Invalidate();
        }
        /// <summary>
        /// 刷新参数 画点
        /// </summary>
        public void Ref()
        {
            m_Plist.Clear();

            float x = 0;
            float y = 0; 
            
            if (OnRef != null)
                OnRef();

            for (int i = 0; i < m_FenShuList.Count; i++)
            {
                // y counts up from the bottom edge. x is index × Xstep × tick seconds; with a 1000
                // ms interval and width 778, Xstep is about 0.288, so point 600 lands near x =
                // 173.
                y = Height - m_FenShuList[i] * Ystep-1;
                x = i * Xstep*timer1.Interval/1000.0f;
                m_Plist.Add(new PointF(x, y));
            }
            // Lifts the marker so its bottom edge sits on the last point.
            y -= pictureBox2.Height;
            pictureBox2.Left = (int)x;
            pictureBox2.Top = (int)(y);

            // 换背景
            float f = m_FenShuList[m_FenShuList.Count - 1];
            // Image bands by latest score: below 60, 60–80, 80–90, 90–95, and 95 or more.
            if (f <60)
            {
                pictureBox1.Image = Properties.Resources.Climbing_BK_50;
            }
            if (f >= 60 && f < 80)
            {
                pictureBox1.Image = Properties.Resources.Climbing_BK_60;
            }
            if (f >= 80 && f < 90)
            {
                pictureBox1.Image = Properties.Resources.Climbing_BK_80;
            }
            if (f >= 90 && f < 95)
            {
                pictureBox1.Image = Properties.Resources.Climbing_BK_90;
            }
            if (f >= 95)
            {
                pictureBox1.Image = Properties.Resources.Climbing_BK_100;
            }
        }
        /// <summary>
        /// 画时间刻度
        /// </summary>
        /// <param name="G"></param>
        private void DrawTimeRuler(Graphics G)
        {
            // Len is 45 minutes. At width 778, buf is 17 px per minute and num is 45, so ticks are
            // drawn for i = 1 to 44. Every tenth tick is 3 px wide and 5 px taller.
            int Len = (int)MaxTime / 60;
            // A control narrower than one pixel a minute gets a tick every pixel.
            int buf = Math.Max(1, Width / Len);
            int num = Width / buf;
            int a = 5;
            
            
            for (int i = 1; i < num; i++)
            {
                Point p1 = new Point(buf * i,Height - 1);

                // 整十分钟加粗
                if (i % 10 == 0)
                {
                    m_TimePen.Width = 3;
                    G.DrawLine(m_TimePen, p1, new Point(p1.X, p1.Y - a-5));
                    m_TimePen.Width = 1;
                }
                else
                {
                    G.DrawLine(m_TimePen, p1, new Point(p1.X, p1.Y - a));
                }

            }

        }
        /// <summary>
        /// 画爬坡线
        /// </summary>
        private void UC_Climbing_Paint(object sender, PaintEventArgs e)
        {
            // DrawLines needs at least two points, so a single score draws no line.
            if (m_Plist.Count >1)
            {
                PointF[] p = m_Plist.ToArray();
                e.Graphics.DrawLines(m_DonePen,p);
            }

            //画时间刻度
            DrawTimeRuler(e.Graphics);


        }
    }
}
