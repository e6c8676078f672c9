// Stand-in for the AxESHGENetViewLib ActiveX wrapper (ESHGENetView, the renderer of the
// process pages). The real page graphics are not rebuilt: the control loads a plain display
// file, draws its lines, raises Command when a command line is clicked, and shows the newest
// value of each trend slot that the page's window feeds it. PlainDisplayView, below, is that
// plain renderer; AxESGDENetViewLib.AxESGDENetView uses it too.
//
// Display file (LoadFile(<name>) after SetFilepath(<folder>)), GB2312 text, one drawn line a
// line, top to bottom:
//   CMD <command>   a command line, drawn as "> <command>"; a left click on it raises Command
//                   with <command> (a display name or a menu word for FrmMain.OnCommand)
//   LS <TAG>        a trend slot: GetLsPointNum counts them, GetLsPointIndex gives the tag's
//                   point index in the point library (-1 if unknown); drawn as "<TAG>: <value>"
//                   with the newest value given by SetLsValue
//   anything else   drawn as text
// A missing file draws nothing.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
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

    public class AxESHGENetView : PlainDisplayView
    {
        public event _DESHGENetViewEvents_CommandEventHandler Command;

        public void StartHge()
        {
        }

        protected override void OnDisplayCommand(string command)
        {
            if (Command != null)
                Command(this, new _DESHGENetViewEvents_CommandEvent(command));
        }
    }

    /// <summary>
    /// The plain renderer of a display file (format at the top of this file).
    /// </summary>
    public abstract class PlainDisplayView : Control, ISupportInitialize
    {
        private IATLib m_pointlib = null;
        private string m_filepath = "";
        private string m_filename = "";
        private short m_scalemode = 0;
        private List<string> m_lines = new List<string>();
        private List<string> m_lspoints = new List<string>();
        private float[] m_lsvalues = new float[0];

        public AxHost.State OcxState { get; set; }

        protected PlainDisplayView()
        {
            BackColor = Color.Black;
            ForeColor = Color.White;
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        protected abstract void OnDisplayCommand(string command);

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
            m_lines.Clear();
            m_lspoints.Clear();
            if (File.Exists(m_filepath + filename))
            {
                m_lines.AddRange(File.ReadAllLines(m_filepath + filename, Encoding.GetEncoding("GB2312")));
            }
            foreach (string line in m_lines)
            {
                if (line.StartsWith("LS "))
                    m_lspoints.Add(line.Substring(3).Trim());
            }
            m_lsvalues = new float[m_lspoints.Count];
            Invalidate();
        }

        public void UnLoadFile()
        {
            LoadFile("");
        }

        public void BeginUnloadFile()
        {
            UnLoadFile();
        }

        public void GetATlib(IATLib pointlib)
        {
            m_pointlib = pointlib;
        }

        public void SetConfirmAlarm()
        {
        }

        public int GetLsPointNum()
        {
            return m_lspoints.Count;
        }

        public int GetLsPointIndex(short lsindex)
        {
            short index = -1;
            m_pointlib.PointIndex(m_lspoints[lsindex], ref index);
            return index;
        }

        //样本按时间顺序送来，显示最新一个
        public void SetLsValue(short lsindex, int time, float value)
        {
            m_lsvalues[lsindex] = value;
        }

        public void SetCurLsTime(int time)
        {
            Invalidate();
        }

        private int LineHeight
        {
            get { return Font.Height + 4; }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            int i = (e.Y - 10) / LineHeight;
            if (e.Button == MouseButtons.Left && e.Y >= 10 && i < m_lines.Count && m_lines[i].StartsWith("CMD "))
                OnDisplayCommand(m_lines[i].Substring(4).Trim());
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Brush br = new SolidBrush(ForeColor))
            {
                int ls = 0;
                for (int i = 0; i < m_lines.Count; i++)
                {
                    string text = m_lines[i];
                    if (text.StartsWith("CMD "))
                        text = "> " + text.Substring(4).Trim();
                    else if (text.StartsWith("LS "))
                        text = m_lspoints[ls] + ": " + m_lsvalues[ls++];
                    e.Graphics.DrawString(text, Font, br, 10, 10 + i * LineHeight);
                }
            }
        }
    }
}
