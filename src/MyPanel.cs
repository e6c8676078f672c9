using System.Windows.Forms;

namespace IxreVio
{
    /// <summary>
    /// A panel that the faceplate and trend windows repaint on a timer; double buffering keeps
    /// those repaints from flickering.
    /// </summary>
    public class MyPanel : Panel
    {
        public MyPanel()
        {
            DoubleBuffered = true;
        }
    }
}
