// Stand-in for the CGWindows faceplate drawing library (the control-group faceplates of the
// DCS operator screens). Each faceplate draws plainly into WinRect, with rectangles and text,
// the point's tag, description, values and mode or digital state, read from the point library
// by the point's name (or m_pointindex when no name is given). A click inside a faceplate
// raises ReceiveMessage with the point name as Message: on a value the set-value request, on
// the mode the set-status request, on the setpoint of a control faceplate the setpoint-drag
// request, on a switch the pole-control request. Display-only faceplates (digital input, small
// display) raise nothing.
using System;
using System.Drawing;
using NetWorkingLib;
using ATLIB32Lib;

namespace CGWindows
{
    /// <summary>
    /// Faceplates built on CGWin draw a black box with a grey border, the tag and description in
    /// the top two 20-pixel rows, then type-specific values read from the point library. The point
    /// index comes from PointName through PointIndex, or from m_pointindex when PointName is null;
    /// a subclass stops after the header when that index is -1. Rows are counted from the top or
    /// the bottom of WinRect, and MiddleArea(n) lies between the header and n bottom rows: for a
    /// 200-pixel box at top 0, MiddleArea(4) spans 44 to 116. MyMouseClick tests the same
    /// rectangles the drawing uses, and a hit raises ReceiveMessage through SendMessage with
    /// PointName as Message; nothing is raised when there is no handler.
    /// </summary>
    public class CGWin
    {
        public event MessageReceiveHandler ReceiveMessage;
        public Rectangle WinRect;
        public IATLib m_pointlib = null;
        public string PointName = null;
        public short m_pointindex = -1;

        protected const int RowHeight = 20;
        protected Font m_font = new Font("宋体", 9);
        protected Color m_textcolor = Color.FromArgb(0, 255, 0);

        //从上往下数第i行
        protected Rectangle TopRow(int i)
        {
            return new Rectangle(WinRect.Left, WinRect.Top + i * RowHeight, WinRect.Width, RowHeight);
        }

        //从下往上数第i行
        protected Rectangle BottomRow(int i)
        {
            return new Rectangle(WinRect.Left, WinRect.Bottom - (i + 1) * RowHeight, WinRect.Width, RowHeight);
        }

        //上两行(位号、描述)和下面n行之间的区域
        protected Rectangle MiddleArea(int bottomrows)
        {
            int top = WinRect.Top + 2 * RowHeight + 4;
            int bottom = WinRect.Bottom - bottomrows * RowHeight - 4;
            return new Rectangle(WinRect.Left + 4, top, WinRect.Width - 8, bottom - top);
        }

        protected short GetIndex()
        {
            short index = m_pointindex;
            if (PointName != null)
            {
                m_pointlib.PointIndex(PointName, ref index);
            }
            return index;
        }

        protected string FormatValue(short index, float value)
        {
            short pformat = 0;
            m_pointlib.POgs_intPVFORMAT(index, ref pformat);
            if (pformat < 0) pformat = 0;
            return value.ToString("F" + pformat);
        }

        protected static string ModeName(short md)
        {
            string smd = "MAN";
            if (md == 1) smd = "AUTO";
            if (md == 2) smd = "CAS";
            if (md == 3) smd = "BCAS";
            if (md >= 4) smd = "NORMAL";
            return smd;
        }

        protected void DrawText(Graphics dc, Rectangle rect, string str, Color color)
        {
            StringFormat fmt = new StringFormat();
            fmt.Alignment = StringAlignment.Center;
            fmt.LineAlignment = StringAlignment.Center;
            fmt.Trimming = StringTrimming.Character;
            fmt.FormatFlags = StringFormatFlags.NoWrap;
            using (SolidBrush br = new SolidBrush(color))
            {
                dc.DrawString(str, m_font, br, rect, fmt);
            }
        }

        //背景、边框、位号和描述，返回点的内码
        protected short DrawHead(Graphics dc)
        {
            using (SolidBrush br = new SolidBrush(Color.Black))
            {
                dc.FillRectangle(br, WinRect);
            }
            using (Pen pen = new Pen(Color.Gray))
            {
                dc.DrawRectangle(pen, WinRect.Left, WinRect.Top, WinRect.Width - 1, WinRect.Height - 1);
            }
            short index = GetIndex();
            string desc = "";
            if (index != -1)
            {
                m_pointlib.POgs_stringPTDESC(index, ref desc);
            }
            DrawText(dc, TopRow(0), PointName, Color.White);
            DrawText(dc, TopRow(1), desc, Color.White);
            return index;
        }

        //开关量状态框：非0为ON(红)，0为OFF(绿)
        protected void DrawState(Graphics dc, Rectangle rect, float value)
        {
            bool on = value != 0;
            using (SolidBrush br = new SolidBrush(on ? Color.Red : Color.FromArgb(0, 160, 0)))
            {
                dc.FillRectangle(br, rect);
            }
            DrawText(dc, rect, on ? "ON" : "OFF", Color.White);
        }

        protected void DrawButton(Graphics dc, Rectangle rect, string str)
        {
            using (Pen pen = new Pen(Color.Gray))
            {
                dc.DrawRectangle(pen, rect.Left + 1, rect.Top + 1, rect.Width - 3, rect.Height - 3);
            }
            DrawText(dc, rect, str, m_textcolor);
        }

        protected void SendMessage(MSGTYPE msgtype)
        {
            if (ReceiveMessage == null) return;
            ReceiveMessageEventArgs e = new ReceiveMessageEventArgs();
            e.MsgType = msgtype;
            e.Message = PointName;
            e.Send_Station = 0;
            e.Receiver_Station = -1;
            ReceiveMessage(this, e);
        }

        public virtual void MyMouseClick(Point pt)
        {
        }

        public virtual void DrawWindow(Graphics dc)
        {
            DrawHead(dc);
        }
    }

    /// <summary>
    /// 调节回路：PV/SP/OP 棒图和数值，模式
    /// </summary>
    public class RegCtrlWin : CGWin
    {
        public short m_pointtype = -1;

        public override void MyMouseClick(Point pt)
        {
            if (BottomRow(0).Contains(pt))
            {
                SendMessage(MSGTYPE.NW_MSG_MMDWR);
            }
            else if (MiddleArea(4).Contains(pt))
            {
                SendMessage(MSGTYPE.NW_MSG_MMSPUPDATE);
            }
            else if (BottomRow(1).Contains(pt) || BottomRow(2).Contains(pt) || BottomRow(3).Contains(pt))
            {
                SendMessage(MSGTYPE.NW_MSG_MMINT);
            }
        }

        public override void DrawWindow(Graphics dc)
        {
            DrawWindow(dc, 0);
        }

        public void DrawWindow(Graphics dc, int runmode)
        {
            short index = DrawHead(dc);
            if (index == -1) return;
            float pv = 0, sp = 0, op = 0, pvhi = 0, pvlo = 0, ophi = 0, oplo = 0;
            short md = 0;
            string eu = "";
            m_pointlib.POgs_realPV(index, ref pv);
            m_pointlib.POgs_realSP(index, ref sp);
            m_pointlib.POgs_realOP(index, ref op);
            m_pointlib.POgs_realPVEUHI(index, ref pvhi);
            m_pointlib.POgs_realPVEULO(index, ref pvlo);
            m_pointlib.POgs_realOPEUHI(index, ref ophi);
            m_pointlib.POgs_realOPEULO(index, ref oplo);
            m_pointlib.POgs_intMODE(index, ref md);
            m_pointlib.POgs_stringEUDESC(index, ref eu);
            if (pvhi == pvlo) pvhi = pvlo + 1;
            if (ophi == oplo) ophi = oplo + 1;

            //棒图：左PV(青)，SP(黄线)，右OP(白)
            Rectangle area = MiddleArea(4);
            Rectangle pvbar = new Rectangle(area.Left + area.Width / 4, area.Top, area.Width / 4, area.Height);
            Rectangle opbar = new Rectangle(area.Left + area.Width * 5 / 8, area.Top, area.Width / 8, area.Height);
            using (Pen pen = new Pen(Color.Gray))
            {
                dc.DrawRectangle(pen, pvbar);
                dc.DrawRectangle(pen, opbar);
            }
            int h = BarHeight(pv, pvlo, pvhi, pvbar.Height);
            using (SolidBrush br = new SolidBrush(Color.Cyan))
            {
                dc.FillRectangle(br, pvbar.Left + 1, pvbar.Bottom - h, pvbar.Width - 1, h);
            }
            h = BarHeight(op, oplo, ophi, opbar.Height);
            using (SolidBrush br = new SolidBrush(Color.White))
            {
                dc.FillRectangle(br, opbar.Left + 1, opbar.Bottom - h, opbar.Width - 1, h);
            }
            int y = pvbar.Bottom - BarHeight(sp, pvlo, pvhi, pvbar.Height);
            using (Pen pen = new Pen(Color.Yellow, 2))
            {
                dc.DrawLine(pen, pvbar.Left - 6, y, pvbar.Right + 6, y);
            }
            DrawText(dc, new Rectangle(area.Left, area.Top, area.Width, RowHeight), pvhi.ToString(), Color.Gray);
            DrawText(dc, new Rectangle(area.Left, area.Bottom - RowHeight, area.Width, RowHeight), pvlo.ToString(), Color.Gray);

            DrawText(dc, BottomRow(3), "PV " + FormatValue(index, pv) + " " + eu, Color.Cyan);
            DrawButton(dc, BottomRow(2), "SP " + FormatValue(index, sp));
            DrawButton(dc, BottomRow(1), "OP " + op.ToString("F1"));
            DrawButton(dc, BottomRow(0), ModeName(md));
        }

        private static int BarHeight(float value, float lo, float hi, int height)
        {
            float rate = (value - lo) / (hi - lo);
            if (rate < 0) rate = 0;
            if (rate > 1) rate = 1;
            return (int)(rate * height);
        }
    }

    /// <summary>
    /// 开关量输入：只显示状态
    /// </summary>
    public class RegDinWin : CGWin
    {
        public override void DrawWindow(Graphics dc)
        {
            short index = DrawHead(dc);
            if (index == -1) return;
            float pv = 0;
            m_pointlib.POgs_realPV(index, ref pv);
            Rectangle area = MiddleArea(1);
            DrawState(dc, new Rectangle(area.Left, area.Top, area.Width, 3 * RowHeight), pv);
            DrawText(dc, BottomRow(0), "PV " + pv.ToString(), m_textcolor);
        }
    }

    /// <summary>
    /// 开关量输出：反馈状态、输出值和模式
    /// </summary>
    public class RegDoutWin : CGWin
    {
        private Rectangle StateRect()
        {
            Rectangle area = MiddleArea(2);
            return new Rectangle(area.Left, area.Top, area.Width, 3 * RowHeight);
        }

        public override void MyMouseClick(Point pt)
        {
            if (BottomRow(0).Contains(pt))
            {
                SendMessage(MSGTYPE.NW_MSG_MMDWR);
            }
            else if (BottomRow(1).Contains(pt) || StateRect().Contains(pt))
            {
                SendMessage(MSGTYPE.NW_MSG_MMINT);
            }
        }

        public override void DrawWindow(Graphics dc)
        {
            short index = DrawHead(dc);
            if (index == -1) return;
            float pv = 0, op = 0;
            short md = 0;
            m_pointlib.POgs_realPV(index, ref pv);
            m_pointlib.POgs_realOP(index, ref op);
            m_pointlib.POgs_intMODE(index, ref md);
            DrawState(dc, StateRect(), pv);
            DrawButton(dc, BottomRow(1), "OP " + op.ToString());
            DrawButton(dc, BottomRow(0), ModeName(md));
        }
    }

    /// <summary>
    /// 小显示窗：位号、描述、数值
    /// </summary>
    public class RegSmallDWin : CGWin
    {
        public override void DrawWindow(Graphics dc)
        {
            short index = DrawHead(dc);
            if (index == -1) return;
            float pv = 0;
            string eu = "";
            m_pointlib.POgs_realPV(index, ref pv);
            m_pointlib.POgs_stringEUDESC(index, ref eu);
            DrawText(dc, TopRow(2), FormatValue(index, pv) + " " + eu, Color.Cyan);
        }
    }

    /// <summary>
    /// 小开关窗：状态，点击设值
    /// </summary>
    public class RegSmallOnOFFWin : CGWin
    {
        public override void MyMouseClick(Point pt)
        {
            if (TopRow(2).Contains(pt) || TopRow(3).Contains(pt))
            {
                SendMessage(MSGTYPE.NW_MSG_MMINT);
            }
        }

        public override void DrawWindow(Graphics dc)
        {
            short index = DrawHead(dc);
            if (index == -1) return;
            float pv = 0;
            m_pointlib.POgs_realPV(index, ref pv);
            DrawState(dc, TopRow(2), pv);
            DrawButton(dc, TopRow(3), FormatValue(index, pv));
        }
    }

    /// <summary>
    /// 阀杆开关：状态，点击发杆控制请求
    /// </summary>
    public class RegSwitch : CGWin
    {
        private Rectangle StateRect()
        {
            Rectangle area = MiddleArea(1);
            return new Rectangle(area.Left, area.Top, area.Width, 3 * RowHeight);
        }

        public override void MyMouseClick(Point pt)
        {
            if (StateRect().Contains(pt) || BottomRow(0).Contains(pt))
            {
                SendMessage(MSGTYPE.SET_POLE_CONTROL);
            }
        }

        public override void DrawWindow(Graphics dc)
        {
            short index = DrawHead(dc);
            if (index == -1) return;
            float op = 0;
            m_pointlib.POgs_realOP(index, ref op);
            DrawState(dc, StateRect(), op);
            DrawButton(dc, BottomRow(0), "OP " + op.ToString());
        }
    }
}
