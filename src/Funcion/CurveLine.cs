using System;
using System.Collections.Generic;
using System.Drawing;

namespace IxreVio.Funcion
{
    /// <summary>
    /// One curve of a trend plot: its pen and its points in plot pixels. The pen is kept by
    /// reference, so a change of its colour (the trend page hides a pen by painting it black)
    /// shows at the next paint.
    /// </summary>
    public class CurveLine
    {
        public Pen m_Pen;
        public List<PointF> Points = new List<PointF>();
        public List<float> Values = new List<float>();

        /// <summary>
        /// The pen is given the curve's line width.
        /// </summary>
        public CurveLine(Pen pen, int width)
        {
            m_Pen = pen;
            m_Pen.Width = width;
        }

        /// <summary>
        /// Joins the points from left to right. The callers add them in table order (newest live
        /// values first, then the history), so they are ordered by X before drawing.
        /// </summary>
        public void Draw(Graphics g)
        {
            if (Points.Count < 2)
            {
                return;
            }
            PointF[] pts = Points.ToArray();
            Array.Sort(pts, delegate (PointF a, PointF b) { return a.X.CompareTo(b.X); });
            g.DrawLines(m_Pen, pts);
        }
    }
}
