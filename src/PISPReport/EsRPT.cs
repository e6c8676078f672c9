/*
 * Writes a report as a text file of commands with one value per line: each call emits a "#tag"
 * line followed by its argument lines. Caller coordinates are multiplied by XScale or YScale
 * before writing. Font, colour and fill settings are separate records in the stream. A typical
 * order is PageBegin, optionally SetPageName, drawing and text calls, then PageEnd, repeated per
 * page, and finally EndDoc to close the file. All output goes through TmpPrint, which writes
 * nothing if the file could not be opened.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace PISPReport
{
    public class EsRPT
    {
        private StreamWriter m_sw = null;
        /// <summary>
        /// Callers work in units that these scales multiply. PageBegin's left margin is MM / XScale
        /// = 567 / 13 = 43 after integer division, and it is written as 43 * 13 = 559, just under
        /// 567.
        /// </summary>
        private int XScale = 13;		//横轴比例
        private int YScale = 16;		//纵轴比例
        private int MM = 567;			//567twip对应一个CM

        public EsRPT(String filename)
        {
            //开始输出
            try
            {
                // The file is overwritten, not appended. If opening throws IOException, a message
                // box is shown and m_sw stays null, so every later call writes nothing; other
                // exception types are not caught here.
                m_sw = new StreamWriter(filename, false, System.Text.Encoding.GetEncoding("GB2312"));
            }
            catch (System.IO.IOException)
            {
                MessageBox.Show("报表正在被使用，请先关闭", "提示", MessageBoxButtons.OK);
            }
        }

        //结束
        public void EndDoc()
        {
            // Closing flushes the buffered writer; without EndDoc the end of the output may never
            // reach the file.
            if (m_sw != null)
            {
                m_sw.Close();
            }
        }

        public void PageBegin()
        {

            TmpPrint("#startpage");
            SetColor(0, 0, 0);
            // Header rule from 1 cm to 20 cm across, 1 cm down: x runs from 43 to 20 * 567 / 13 =
            // 872 and y is 567 / 16 = 35, written as 559, 11336 and 560.
            PrintLine(MM / XScale, MM / YScale, 20 * MM / XScale, MM / YScale);
            // Convert.ToInt32 rounds to the nearest integer: 0.55 * 567 / 16 = 19.49 becomes 19,
            // so the header text sits at 19 * 16 = 304.
            PrintTextInLeft("成绩报表", MM / XScale, Convert.ToInt32((0.55) * MM / YScale), "Arial", 8, false);
            PrintTextInRight("教学系统ES", 20 * MM / XScale, Convert.ToInt32((0.55) * MM / YScale), "Arial", 8, false);
            // The header text set 8 pt, so the body font records are written again for what
            // follows.
            SetFontSize(12);
            SetFontName("Arial");
            SetFontBold(false);
        }
        public void SetPageName(String PageName)
        {
            TmpPrint("#pagename");
            TmpPrint(PageName);
        }
        public void PageEnd(int pagecode)
        {
            SetColor(0, 0, 0);
            // Footer rule at 28 cm: 28 * 567 / 16 = 992.25 truncates to 992. The footer text at
            // 28.1 cm is 995.79, which rounds to 996.
            PrintLine(MM / XScale, 28 * MM / YScale, 20 * MM / XScale, 28 * MM / YScale);
            PrintTextInLeft("http://www.report.example", MM / XScale, Convert.ToInt32(28.1 * MM / YScale), "Arial", 8, false);
            // Page number at 10 cm: 10 * 567 / 13 = 436.
            PrintTextInLeft("第" + Convert.ToString(pagecode) + "页", (10) * MM / XScale, Convert.ToInt32(28.1 * MM / YScale), "Arial", 8, false);
            PrintTextInRight("000-00000000", 20 * MM / XScale, Convert.ToInt32(28.1 * MM / YScale), "Arial", 8, false);
            // Closes the block opened by PageBegin's #startpage, so each page needs its own
            // PageBegin and PageEnd.
            TmpPrint("#endpage");
        }
        #region 画图
        public void PrintCircle(int x, int y, int r)
        {
            TmpPrint("#circle");
            int nx = (x * XScale);
            int ny = (y * YScale);
            // The radius is scaled by YScale, not XScale.
            int nr = (r * YScale);

            TmpPrint(nx.ToString());
            TmpPrint(ny.ToString());
            TmpPrint(nr.ToString());
        }
        public void PrintCircle(float x, float y, float r)
        {
            TmpPrint("#circle");
            float nx = (x * XScale);
            float ny = (y * YScale);
            float nr = (r * YScale);

            // Written with float.ToString, so the number format follows the current culture, as in
            // every float overload.
            TmpPrint(nx.ToString());
            TmpPrint(ny.ToString());
            TmpPrint(nr.ToString());
        }

        public void PrintBox(int x, int y, int x1, int y1)
        {
            TmpPrint("#line");
            int nx = (x * XScale);
            int ny = (y * YScale);
            int nx1 = (x1 * XScale);
            int ny1 = (y1 * YScale);
            TmpPrint(nx.ToString());
            TmpPrint(ny.ToString());
            TmpPrint(nx1.ToString());
            TmpPrint(ny1.ToString());

            // A blank line and "B" follow the four corners; PrintLine's #line1 record has neither.
            TmpPrint("");
            TmpPrint("B");

        }
        public void PrintFillBox(int x, int y, int x1, int y1)
        {
            // The same #line record as PrintBox, placed between a #fill 0 record and a #fill 1
            // record.
            TmpPrint("#fill");
            TmpPrint("0");
            TmpPrint("#line");
            int nx = (x * XScale);
            int ny = (y * YScale);
            int nx1 = (x1 * XScale);
            int ny1 = (y1 * YScale);
            TmpPrint(nx.ToString());
            TmpPrint(ny.ToString());
            TmpPrint(nx1.ToString());
            TmpPrint(ny1.ToString());

            TmpPrint("");
            TmpPrint("B");
            TmpPrint("#fill");
            TmpPrint("1");
        }
        #endregion
        
        #region 输出文本
        public void PrintTextInLeft(String txt, int x, int y, String fontname, int fontsize, Boolean bBold)
        {
            //以Left为基准
            SetFontName(fontname);
            // Each font argument writes its own record on every call, even if unchanged. Overloads
            // with fewer parameters write fewer of these, so their text follows the last font
            // records written earlier.
            SetFontSize(fontsize);
            SetFontBold(bBold);
            int nx = (x * XScale);
            int ny = (y * YScale);
            TmpPrint("#x");
            TmpPrint(nx.ToString());
            TmpPrint("#y");
            TmpPrint(ny.ToString());

            // Position records come first, then the alignment tag, then the text line.
            TmpPrint("#txt_l");
            TmpPrint(txt);
        }
        public void PrintTextInLeft(String txt, int x, int y, String fontname, int fontsize)
        {
            //以Left为基准
            SetFontName(fontname);
            SetFontSize(fontsize);
            int nx = (x * XScale);
            int ny = (y * YScale);
            TmpPrint("#x");
            TmpPrint(nx.ToString());
            TmpPrint("#y");
            TmpPrint(ny.ToString());
            TmpPrint("#txt_l");
            TmpPrint(txt);
        }
        public void PrintTextInLeft(String txt, int x, int y, String fontname)
        {
            //以Left为基准
            SetFontName(fontname);
            int nx = (x * XScale);
            int ny = (y * YScale);
            TmpPrint("#x");
            TmpPrint(nx.ToString());
            TmpPrint("#y");
            TmpPrint(ny.ToString());
            TmpPrint("#txt_l");
            TmpPrint(txt);
        }
        public void PrintTextInLeft(String txt, int x, int y)
        {
            //以Left为基准
            int nx = (x * XScale);
            // Writes no font records at all; the text follows whatever the stream last set.
            int ny = (y * YScale);
            TmpPrint("#x");
            TmpPrint(nx.ToString());
            TmpPrint("#y");
            TmpPrint(ny.ToString());
            TmpPrint("#txt_l");
            TmpPrint(txt);
        }
        public void PrintTextInLeft(String txt, float x, float y)
        {
            //以Left为基准
            float nx = (x * XScale);
            float ny = (y * YScale);
            TmpPrint("#x");
            TmpPrint(nx.ToString());
            TmpPrint("#y");
            TmpPrint(ny.ToString());
            TmpPrint("#txt_l");
            TmpPrint(txt);
        }
        public void PrintTextInRight(String txt, int x, int y, String fontname, int fontsize, Boolean bBold)
        {
            //以Right为基准
            SetFontName(fontname);
            SetFontSize(fontsize);
            SetFontBold(bBold);
            int nx = (x * XScale);
            int ny = (y * YScale);
            TmpPrint("#x");
            TmpPrint(nx.ToString());
            TmpPrint("#y");
            TmpPrint(ny.ToString());

            TmpPrint("#txt_r");
            TmpPrint(txt);

        }
        public void PrintTextInRight(String txt, int x, int y, String fontname, int fontsize)
        {
            //以Right为基准
            SetFontName(fontname);
            SetFontSize(fontsize);
            int nx = (x * XScale);
            int ny = (y * YScale);
            TmpPrint("#x");
            TmpPrint(nx.ToString());
            TmpPrint("#y");
            TmpPrint(ny.ToString());
            TmpPrint("#txt_r");
            TmpPrint(txt);
        }
        public void PrintTextInRight(String txt, int x, int y, String fontname)
        {
            //以Right为基准
            SetFontName(fontname);
            int nx = (x * XScale);
            int ny = (y * YScale);
            TmpPrint("#x");
            TmpPrint(nx.ToString());
            TmpPrint("#y");
            TmpPrint(ny.ToString());
            TmpPrint("#txt_r");
            TmpPrint(txt);
        }
        public void PrintTextInRight(String txt, int x, int y)
        {
            //以Right为基准
            int nx = (x * XScale);
            int ny = (y * YScale);
            TmpPrint("#x");
            TmpPrint(nx.ToString());
            TmpPrint("#y");
            TmpPrint(ny.ToString());
            TmpPrint("#txt_r");
            TmpPrint(txt);
        }
        #endregion

        #region 画线
        public void PrintLine(int x, int y, int x1, int y1)
        {
            // #line1 takes only the two end points and no trailing lines.
            TmpPrint("#line1");
            int nx = (x * XScale);
            int ny = (y * YScale);
            int nx1 = (x1 * XScale);
            int ny1 = (y1 * YScale);
            TmpPrint(nx.ToString());
            TmpPrint(ny.ToString());
            TmpPrint(nx1.ToString());
            TmpPrint(ny1.ToString());

        }
        public void PrintLine(float x, float y, float x1, float y1)
        {
            TmpPrint("#line1");
            float nx = (x * XScale);
            float ny = (y * YScale);
            float nx1 = (x1 * XScale);
            float ny1 = (y1 * YScale);
            TmpPrint(nx.ToString());
            TmpPrint(ny.ToString());
            TmpPrint(nx1.ToString());
            TmpPrint(ny1.ToString());

        }
        #endregion



        public void SetColor(int R, int G, int B)
        {
            TmpPrint("#setcolor");
            // Colour components are written as given, with no scaling or range check.
            TmpPrint(R.ToString());
            TmpPrint(G.ToString());
            TmpPrint(B.ToString());
        }

        public void SetFontSize(int size)
        {
            TmpPrint("#fontsize");
            TmpPrint(size.ToString());
        }

        public void SetFontName(String fontname)
        {
            TmpPrint("#fontname");
            TmpPrint(fontname);
        }

        public void SetFontBold(Boolean bbold)
        {
            TmpPrint("#fontbold");
            // Bold is written as 1 or 0.
            if (bbold == true)
            {
                TmpPrint("1");
            }
            else
            {
                TmpPrint("0");
            }
        }

        private void TmpPrint(String value)
        {

            // When the constructor could not open the file, m_sw is null and every record is
            // silently dropped.
            if (m_sw != null)
            {
                m_sw.WriteLine(value);
            }
        }

    }
}
