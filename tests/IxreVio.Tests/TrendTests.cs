/*
 * Checks the trend displays: the faceplate with four pens reading a history table and the live
 * point library, and the trend window opened from the main menu. Faceplate builds a one-row
 * history table and shows a faceplate on pens 1 and 4, Click drives a pen's context menu the way a
 * user would, and Paint runs a Paint handler into an off-screen bitmap so the curve points are
 * computed. The tests then read the faceplate's per-pen tables, curve lines and canvas, or the
 * window's lines and legend, after ticks and point changes.
 */
using System;
using System.ComponentModel;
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
    /// <summary>
    /// Each test starts its own program and stops it in finally, so no state passes between tests.
    /// </summary>
    public class TrendTests
    {
        /// <summary>Paints a control's Paint handler into a bitmap, as a repaint of the window does.</summary>
        private static void Paint(object form, string handler, Control panel)
        {
            // The bitmap has the panel's size so the handler draws into the same area as the
            // panel's client rectangle; both are disposed after the call.
            using (Bitmap bmp = new Bitmap(panel.Width, panel.Height))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                Call(form, handler, panel, new PaintEventArgs(g, panel.ClientRectangle));
            }
        }

        /// <summary>The trend faceplate on pens 1 and 4 (FIC101 and TI102) with one history sample a
        /// minute old, shown.</summary>
        private static Trends_Faceplate Faceplate(FrmMain main)
        {
            DataSet history = new DataSet();
            DataTable table = history.Tables.Add("LS");
            table.Columns.Add("Date");
            table.Columns.Add("FIC101");
            table.Columns.Add("TI102");
            table.Columns.Add("LI104");
            // The row is a minute old so it counts as a past sample; LI104 has a column though no
            // pen shows it, so a pen can switch to it later.
            table.Rows.Add(DateTime.Now.AddMinutes(-1).ToString(), "60", "75", "45");
            // Pens 2 and 3 get empty names and show nothing.
            Trends_Faceplate trend = new Trends_Faceplate(main.m_pointlib, new[] { "FIC101", "", "", "TI102" });
            trend.m_lsData = history;
            trend.Show();
            return trend;
        }

        /// <summary>Opens a pen's menu and clicks its item.</summary>
        private static void Click(Trends_Faceplate trend, string menu, int item)
        {
            ContextMenuStrip strip = TestProject.Field<ContextMenuStrip>(trend, menu);
            // The Opening handler runs before ItemClicked, in the order a user opening the menu
            // would cause.
            Call(trend, menu + "_Opening", strip, new CancelEventArgs());
            Call(trend, menu + "_ItemClicked", strip, new ToolStripItemClickedEventArgs(strip.Items[item]));
        }

        [Fact]
        public void ClearingATrendPenKeepsTheLiveSamplesOfTheOthers()
        {
            FrmMain main = TestProject.Start();
            try
            {
                Trends_Faceplate trend = Faceplate(main);
                Tick(trend, "timer1_Tick_1");
                Tick(trend, "timer1_Tick_1");
                DataTable[] tables = TestProject.Field<DataTable[]>(trend, "CurrentTable");
                // The history sample, the live value at opening and one a tick.
                Assert.Equal(4, tables[0].Rows.Count);

                // Item 1 of pen 4's menu clears that pen; only its table empties.
                Click(trend, "conBtn4", 1);
                Assert.Equal(0, tables[3].Rows.Count);
                Assert.Equal(4, tables[0].Rows.Count);
            }
            finally
            {
                TestProject.Stop(main);
            }
        }

        [Fact]
        public void ATrendPenChosenAgainDrawsOnlyItsNewCurve()
        {
            FrmMain main = TestProject.Start();
            try
            {
                Trends_Faceplate trend = Faceplate(main);
                // Item 1 of pen 1 opens the point selection, which the next line answers with
                // LI104 and closes.
                Click(trend, "conBtn1", 1);
                CloseWhenOpen(f => f is Trend_Selection, f => ((Trend_Selection)f).PointName[0] = "LI104");
                Click(trend, "conBtn1", 0);
                CurveLine[] lines = TestProject.Field<CurveLine[]>(trend, "Line");
                // After pen 1 is rechosen the canvas holds pen 4's line and then pen 1's, and pen
                // 1's only once.
                Assert.Equal(new[] { lines[3], lines[0] }, TestProject.Field<C_QuShiCanvas>(trend, "Canvas").Ary_Line);
            }
            finally
            {
                TestProject.Stop(main);
            }
        }

        [Fact]
        public void ATrendCurveIsScaledFromTheLowLimitOfItsPoint()
        {
            FrmMain main = TestProject.Start();
            try
            {
                // Raising FIC101's low limit to 20 makes the scale 20..100 instead of starting at
                // 0.
                main.m_pointlib.POgs_setreal("FIC101.PVEULO", 20, -1);
                Trends_Faceplate trend = Faceplate(main);
                Control panel = TestProject.Field<Control>(trend, "panel10");
                Paint(trend, "panel10_Paint", panel);
                // The history sample 60 is the middle of 20..100.
                float mid = Convert.ToInt32(panel.Height - panel.Height / 2f - 1);
                Assert.Contains(mid, TestProject.Field<CurveLine[]>(trend, "Line")[0].Points.Select(p => p.Y));
            }
            finally
            {
                TestProject.Stop(main);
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
                // Each call takes one history sample of the sampled points, giving three samples.
                main.GetAllLsData();
                main.GetAllLsData();
                main.GetAllLsData();

                // The second top menu holds the trend submenu, whose first entry is the flow
                // trend.
                ToolStripMenuItem qushi = (ToolStripMenuItem)((ToolStripMenuItem)main.Tool_Strip.Items[1]).DropDownItems["qushi"];
                Assert.Equal("流量趋势", qushi.DropDownItems[0].Text);
                qushi.DropDownItems[0].PerformClick();
                win = Application.OpenForms.OfType<ShowQSwin>().Single();
                // The window title lists the points of the chosen trend.
                Assert.Equal("趋势 - FIC101,TI102", win.Text);

                Control panel = TestProject.Field<Control>(win, "panelQS");
                Paint(win, "panelQS_Paint", panel);
                CurveLine[] lines = TestProject.Field<CurveLine[]>(win, "m_lines");
                // Three samples and the live value; FIC101 is at 50 of 0..100, the middle.
                Assert.Equal(4, lines[0].Points.Count);
                // Rows run 0..Height-1 from the top, so the middle of the scale is (Height - 1) /
                // 2.
                float mid = (panel.ClientSize.Height - 1) / 2f;
                Assert.Equal(mid, lines[0].Points[3].Y, 1);

                // The live value moves the right end of the curve and the legend.
                main.m_pointlib.POss_real(Index(main, "FIC101"), 57, 75);
                Call(win, "timer1_Tick", null, EventArgs.Empty);
                Paint(win, "panelQS_Paint", panel);
                // The old live value 50 moves to the third point and the new one takes the right
                // end.
                Assert.Equal(mid, lines[0].Points[2].Y, 1);
                // 75 is a quarter of the height from the top: with a client height of 101 that is
                // row 25.
                Assert.Equal((panel.ClientSize.Height - 1) * 0.25f, lines[0].Points[3].Y, 1);
                Assert.Contains("75.00", TestProject.Field<Label[]>(win, "m_legend")[0].Text);
            }
            finally
            {
                // The trend window is closed before the program stops.
                if (win != null)
                    win.Close();
                TestProject.Stop(main);
            }
        }
    }
}
