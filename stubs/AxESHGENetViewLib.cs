// Stand-in for the AxESHGENetViewLib ActiveX wrapper (ESHGENetView, the renderer of the
// process pages). The page files are not rendered: the control remembers the page it was
// asked to load and shows its name, holds the point library it was handed, and reports no
// trend panels on the page. Nothing raises Command.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ATLIB32Lib;

namespace AxESHGENetViewLib
{
    public class _DESHGENetViewEvents_CommandEvent
    {
        public string scommand;

        public _DESHGENetViewEvents_CommandEvent(string scommand)
        {
            this.scommand = scommand;
        }
    }

    public delegate void _DESHGENetViewEvents_CommandEventHandler(object sender, _DESHGENetViewEvents_CommandEvent e);

    public class AxESHGENetView : Control, ISupportInitialize
    {
        public event _DESHGENetViewEvents_CommandEventHandler Command;

        private IATLib m_pointlib = null;
        private string m_filepath = "";
        private string m_filename = "";
        private short m_scalemode = 0;

        public AxHost.State OcxState { get; set; }

        public AxESHGENetView()
        {
            BackColor = Color.Black;
            ForeColor = Color.White;
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public void SetScaleMode(short mode)
        {
            m_scalemode = mode;
        }

        public void SetFilepath(string path)
        {
            m_filepath = path;
        }

        public void LoadFile(string filename)
        {
            m_filename = filename;
            Invalidate();
        }

        public void UnLoadFile()
        {
            m_filename = "";
            Invalidate();
        }

        public void BeginUnloadFile()
        {
            UnLoadFile();
        }

        public void GetATlib(IATLib pointlib)
        {
            m_pointlib = pointlib;
        }

        public void StartHge()
        {
        }

        public void SetConfirmAlarm()
        {
        }

        //页面上的趋势点：不解析页面，所以没有
        public int GetLsPointNum()
        {
            return 0;
        }

        public int GetLsPointIndex(short lsindex)
        {
            return -1;
        }

        public void SetLsValue(short lsindex, int time, float value)
        {
        }

        public void SetCurLsTime(int time)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_filename == "") return;
            using (Brush br = new SolidBrush(ForeColor))
            {
                e.Graphics.DrawString(m_filepath + m_filename, Font, br, 10, 10);
            }
        }
    }
}
