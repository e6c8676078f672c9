using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IxreVio;
using IxreVio.Funcion;
using Xunit;
using static IxreVio.Tests.TestProject;

namespace IxreVio.Tests
{
    public class TrendTests
    {
        /// <summary>Paints a control's Paint handler into a bitmap, as a repaint of the window does.</summary>
        private static void Paint(object form, string handler, Control panel)
        {
            using (Bitmap bmp = new Bitmap(panel.Width, panel.Height))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                Call(form, handler, panel, new PaintEventArgs(g, panel.ClientRectangle));
            }
        }

        [Fact]
        public void TrendMenuItemOpensTheHistoryAndLiveValueOfItsPoints()
        {
            FrmMain main = TestProject.Start();
            ShowQSwin win = null;
            try
            {
                // POINT.QUS and the qushi.anc entry give the sampled points.
                Assert.Equal(new[] { "FIC101", "LI104", "TI102" },
                    main.m_lsdata.Tables["PointData"].Rows.Cast<DataRow>().Select(r => r["PointName"].ToString()));
                main.GetAllLsData();
                main.GetAllLsData();
                main.GetAllLsData();

                ToolStripMenuItem qushi = (ToolStripMenuItem)((ToolStripMenuItem)main.Tool_Strip.Items[1]).DropDownItems["qushi"];
                Assert.Equal("流量趋势", qushi.DropDownItems[0].Text);
                qushi.DropDownItems[0].PerformClick();
                win = Application.OpenForms.OfType<ShowQSwin>().Single();
                Assert.Equal("趋势 - FIC101,TI102", win.Text);

                Control panel = TestProject.Field<Control>(win, "panelQS");
                Paint(win, "panelQS_Paint", panel);
                CurveLine[] lines = TestProject.Field<CurveLine[]>(win, "m_lines");
                // Three samples and the live value; FIC101 is at 50 of 0..100, the middle.
                Assert.Equal(4, lines[0].Points.Count);
                float mid = (panel.ClientSize.Height - 1) / 2f;
                Assert.Equal(mid, lines[0].Points[3].Y, 1);

                // The live value moves the right end of the curve and the legend.
                main.m_pointlib.POss_real(Index(main, "FIC101"), 57, 75);
                Call(win, "timer1_Tick", null, EventArgs.Empty);
                Paint(win, "panelQS_Paint", panel);
                Assert.Equal(mid, lines[0].Points[2].Y, 1);
                Assert.Equal((panel.ClientSize.Height - 1) * 0.25f, lines[0].Points[3].Y, 1);
                Assert.Contains("75.00", TestProject.Field<Label[]>(win, "m_legend")[0].Text);
            }
            finally
            {
                if (win != null)
                    win.Close();
                TestProject.Stop(main);
            }
        }
    }
}
