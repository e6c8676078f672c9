using System.Collections.Generic;
using System.Drawing;

namespace IxreVio.Funcion
{
    /// <summary>
    /// The plot area of a trend: a frame with scale marks for each grid division, and the curves
    /// of Ary_Line, drawn into m_G. The curves' points are already in plot pixels.
    /// </summary>
    public class C_QuShiCanvas
    {
        public List<CurveLine> Ary_Line = new List<CurveLine>();
        public Graphics m_G = null;

        /// <summary>
        /// Size of the plot area in pixels.
        /// </summary>
        public int GridW;
        public int GridH;

        /// <summary>
        /// Change of the plot size at the last resize (new size minus the previous GridW/GridH).
        /// </summary>
        public int widthChange = 0;
        public int heightChange = 0;

        /// <summary>
        /// Pixels between two vertical grid divisions.
        /// </summary>
        public float m_Xspace;
        private float m_Yspace;

        private Pen m_GridPen;
        private int m_XCount;
        private int m_YCount;

        /// <summary>
        /// xCount and yCount are the numbers of grid divisions across and up the plot. xRange and
        /// yRange are the spans of the two axes (time and value); the curves arrive already
        /// scaled to pixels, so the canvas does not use them.
        /// </summary>
        public C_QuShiCanvas(Pen gridPen, int xCount, int yCount, int w, int h, int xRange, int yRange)
        {
            m_GridPen = gridPen;
            m_XCount = xCount;
            m_YCount = yCount;
            GridW = w;
            GridH = h;
            m_Xspace = (float)GridW / m_XCount;
            m_Yspace = (float)GridH / m_YCount;
        }

        /// <summary>
        /// Draws the frame and its scale marks, then every curve over them.
        /// </summary>
        public void Draw()
        {
            m_Xspace = (float)GridW / m_XCount;
            m_Yspace = (float)GridH / m_YCount;

            m_G.DrawRectangle(m_GridPen, 0, 0, GridW - 1, GridH - 1);
            for (int i = 1; i < m_XCount; i++)
            {
                float x = i * m_Xspace;
                m_G.DrawLine(m_GridPen, x, GridH - 1, x, GridH - 7);
            }
            for (int j = 1; j < m_YCount; j++)
            {
                float y = j * m_Yspace;
                m_G.DrawLine(m_GridPen, 0, y, 6, y);
            }

            foreach (CurveLine line in Ary_Line)
            {
                line.Draw(m_G);
            }
        }
    }
}
