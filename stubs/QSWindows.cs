// Stand-in for the QSWindows trend drawing library (the small trend strip of the point detail
// window). It draws, plainly, into QSRect the recent history of the given points from the
// program's trend data set (table LS_Data, one column per point name, one row per sample) on a
// grid, each point scaled to its PV range, with the point's current value in a legend.
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using ATLIB32Lib;

namespace QSWindows
{
    public class RegCtrlSmallQSWin
    {
        public DataSet m_lsdata = null;
        public Rectangle QSRect;
        public IATLib m_pointlib = null;

        private string[] m_names = new string[0];
        private float[] m_values = new float[0];
        private static Color[] m_colors = new Color[] { Color.Red, Color.Yellow, Color.Cyan, Color.Lime, Color.Magenta, Color.White, Color.Orange, Color.DeepSkyBlue };

        //取前n个点的当前值(与趋势采样相同的尾码57)
        public void GetPointValueBys(string[] pointnames, int n)
        {
            int count = Math.Min(n, pointnames.Length);
            string[] names = new string[count];
            float[] values = new float[count];
            for (int i = 0; i < count; i++)
            {
                names[i] = pointnames[i];
                short index = -1;
                m_pointlib.PointIndex(pointnames[i], ref index);
                if (index != -1)
                {
                    m_pointlib.POgs_real(index, 57, ref values[i]);
                }
            }
            m_names = names;
            m_values = values;
        }

        //画前n个点的趋势
        public void QSDrawWindowXimu(Graphics dc, int n, string[] pointnames)
        {
            Rectangle rect = new Rectangle(QSRect.Left + 50, QSRect.Top + 10, QSRect.Width - 60, QSRect.Height - 20);
            using (Pen pen = new Pen(Color.Gray))
            {
                pen.DashStyle = DashStyle.Dot;
                for (int i = 1; i < 10; i++)
                {
                    int x = rect.Left + rect.Width * i / 10;
                    dc.DrawLine(pen, x, rect.Top, x, rect.Bottom);
                }
                for (int i = 1; i < 5; i++)
                {
                    int y = rect.Top + rect.Height * i / 5;
                    dc.DrawLine(pen, rect.Left, y, rect.Right, y);
                }
                pen.DashStyle = DashStyle.Solid;
                dc.DrawRectangle(pen, rect);
            }

            Font fnt = new Font("Arial", 9);
            int count = Math.Min(n, pointnames.Length);
            for (int i = 0; i < count; i++)
            {
                short index = -1;
                m_pointlib.PointIndex(pointnames[i], ref index);
                if (index == -1) continue;
                float pvhi = 0, pvlo = 0;
                m_pointlib.POgs_realPVEUHI(index, ref pvhi);
                m_pointlib.POgs_realPVEULO(index, ref pvlo);
                if (pvhi == pvlo) pvhi = pvlo + 1;
                Color color = m_colors[i % m_colors.Length];
                if (i == 0)
                {
                    using (SolidBrush br = new SolidBrush(Color.White))
                    {
                        dc.DrawString(pvhi.ToString(), fnt, br, QSRect.Left, rect.Top);
                        dc.DrawString(pvlo.ToString(), fnt, br, QSRect.Left, rect.Bottom - 14);
                    }
                }
                DrawCurve(dc, rect, pointnames[i], pvlo, pvhi, color);

                string legend = pointnames[i];
                if (i < m_names.Length && m_names[i] == pointnames[i])
                {
                    legend += " = " + m_values[i].ToString();
                }
                using (SolidBrush br = new SolidBrush(color))
                {
                    dc.DrawString(legend, fnt, br, rect.Left + 4, rect.Top + 2 + i * 14);
                }
            }
        }

        //最新的样本在右端，每个样本一个像素
        private void DrawCurve(Graphics dc, Rectangle rect, string pointname, float lo, float hi, Color color)
        {
            if (m_lsdata == null) return;
            DataTable table = m_lsdata.Tables["LS_Data"];
            if (!table.Columns.Contains(pointname)) return;
            int rows = table.Rows.Count;
            int samples = Math.Min(rows, rect.Width);
            if (samples < 2) return;
            PointF[] pts = new PointF[samples];
            for (int k = 0; k < samples; k++)
            {
                float value = Convert.ToSingle(table.Rows[rows - samples + k][pointname]);
                float rate = (value - lo) / (hi - lo);
                if (rate < 0) rate = 0;
                if (rate > 1) rate = 1;
                pts[k] = new PointF(rect.Right - samples + 1 + k, rect.Bottom - rate * rect.Height);
            }
            using (Pen pen = new Pen(color))
            {
                dc.DrawLines(pen, pts);
            }
        }
    }
}
