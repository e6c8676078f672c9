using System.Drawing;

namespace IxreVio
{
    /// <summary>
    /// One cell of the overview grid: a caption and the page command that a double-click on it
    /// sends. Cells without a caption stay blank.
    /// </summary>
    public class CHotRect
    {
        private Rectangle m_rect;
        private string m_name = "";
        private string m_command = "";

        public void setSize(int x, int y, int width, int height)
        {
            m_rect = new Rectangle(x, y, width, height);
        }

        public Rectangle getSize()
        {
            return m_rect;
        }

        public void setName(string name)
        {
            m_name = name;
        }

        public string getName()
        {
            return m_name;
        }

        public void setCommand(string command)
        {
            m_command = command;
        }

        public string getCommand()
        {
            return m_command;
        }

        /// <summary>
        /// Draws the cell as a framed button with its caption centred, on the black overview.
        /// </summary>
        public void Draw(Graphics g)
        {
            if (string.IsNullOrEmpty(m_name))
            {
                return;
            }
            using (SolidBrush back = new SolidBrush(Color.FromArgb(0, 64, 96)))
            using (Pen frame = new Pen(Color.Cyan))
            using (Font font = new Font("宋体", 10f))
            {
                g.FillRectangle(back, m_rect);
                g.DrawRectangle(frame, m_rect);
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                g.DrawString(m_name, font, Brushes.White, m_rect, sf);
            }
        }
    }
}
