using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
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

        private static void Click(Control button)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(button, new object[] { EventArgs.Empty });
        }

        /// <summary>Right-clicks a pen button: the menu opens, then one of its items is clicked.</summary>
        private static void PenMenu(Trends_Faceplate tf, int pen, int item)
        {
            ContextMenuStrip menu = TestProject.Field<ContextMenuStrip>(tf, "conBtn" + pen);
            Call(tf, "conBtn" + pen + "_Opening", menu, new System.ComponentModel.CancelEventArgs());
            typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(menu, new object[] { new ToolStripItemClickedEventArgs(menu.Items[item]) });
        }

        [Fact]
        public void TrendPageSelectsClearsHidesPensAndScrollsItsSpan()
        {
            FrmMain main = TestProject.Start();
            Trends_Faceplate tf = null;
            try
            {
                // History as the page reads it: a date in column 0 ("Date"), one column a point;
                // a sample every minute, 30 s off the minute, for 20 minutes back.
                DataSet ls = new DataSet();
                DataTable table = ls.Tables.Add("LS_Data");
                table.Columns.Add("Date", typeof(DateTime));
                table.Columns.Add("FIC101", typeof(float));
                table.Columns.Add("TI102", typeof(float));
                DateTime now = DateTime.Now;
                for (int i = 0; i < 20; i++)
                    table.Rows.Add(now.AddSeconds(-(i * 60 + 30)), 40f + i, 70f);

                tf = new Trends_Faceplate(main.m_pointlib, new[] { "FIC101" });
                tf.m_lsData = ls;
                tf.Show();
                Control panel = TestProject.Field<Control>(tf, "panel10");
                CurveLine[] line = TestProject.Field<CurveLine[]>(tf, "Line");

                // 5-minute span: five samples and the live value.
                Paint(tf, "panel10_Paint", panel);
                Assert.Equal(6, line[0].Points.Count);
                Assert.Equal("FIC101 - 进料流量控制", TestProject.Field<Label>(tf, "lb1_Desc").Text);

                // Scrolling back one span, two more, then no further than the oldest sample.
                Click(TestProject.Field<Control>(tf, "citect_ImageButton17"));
                Paint(tf, "panel10_Paint", panel);
                Assert.Equal(5, line[0].Points.Count);
                Click(TestProject.Field<Control>(tf, "citect_ImageButton18"));
                Paint(tf, "panel10_Paint", panel);
                Assert.Equal(5, line[0].Points.Count);
                Click(TestProject.Field<Control>(tf, "citect_ImageButton17"));
                Assert.Equal(3, TestProject.Field<int>(tf, "Add"));
                Click(TestProject.Field<Control>(tf, "citect_ImageButton16"));
                Assert.Equal(2, TestProject.Field<int>(tf, "Add"));
                Click(TestProject.Field<Control>(tf, "citect_ImageButton14"));
                Assert.Equal(0, TestProject.Field<int>(tf, "Add"));

                // The 1-hour span holds all twenty samples and the live value.
                Click(TestProject.Field<Control>(tf, "C_Ibtn1h"));
                Paint(tf, "panel10_Paint", panel);
                Assert.Equal(21, line[0].Points.Count);

                // Pen 4: select TI102 in the selection dialog, then clear it.
                Timer pick = new Timer();
                pick.Interval = 50;
                pick.Tick += delegate
                {
                    Trend_Selection dlg = Application.OpenForms.OfType<Trend_Selection>().FirstOrDefault();
                    if (dlg == null || !dlg.Visible)
                        return;
                    pick.Stop();
                    TestProject.Field<TextBox>(dlg, "txtPointName").Text = "TI102";
                    TestProject.Field<Button>(dlg, "button1").PerformClick();
                };
                pick.Start();
                PenMenu(tf, 4, 0);
                Assert.Equal("TI102", TestProject.Field<string[]>(tf, "name")[3]);
                Paint(tf, "panel10_Paint", panel);
                Assert.Equal(21, line[3].Points.Count);
                PenMenu(tf, 4, 1);
                Assert.Null(TestProject.Field<string[]>(tf, "name")[3]);
                Assert.Equal(5, TestProject.Field<ContextMenuStrip>(tf, "conBtn4").Items.Count);
                Paint(tf, "panel10_Paint", panel);
                Assert.Empty(line[3].Points);

                // Pen 1: hide paints it black, the ticked item shows it again.
                Pen pen = TestProject.Field<Pen[]>(tf, "pen")[0];
                PenMenu(tf, 1, 2);
                Assert.Equal(Color.Black.ToArgb(), pen.Color.ToArgb());
                PenMenu(tf, 1, 2);
                Assert.Equal(Color.FromArgb(0, 170, 0), pen.Color);

                // Each second adds the live value.
                short index = -1;
                main.m_pointlib.PointIndex("FIC101", ref index);
                main.m_pointlib.POss_real(index, 57, 80);
                Call(tf, "timer1_Tick_1", null, EventArgs.Empty);
                Assert.Equal("80", TestProject.Field<Label>(tf, "lbLeft1").Text);
                Paint(tf, "panel10_Paint", panel);
                Assert.Equal(22, line[0].Points.Count);
            }
            finally
            {
                if (tf != null)
                    tf.Close();
                TestProject.Stop(main);
            }
        }
    }
}
