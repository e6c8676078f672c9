using System.Data;
using System.Windows.Forms;
using IxreVio;
using IxreVio.History_Review;
using Xunit;
using static IxreVio.Tests.TestProject;

namespace IxreVio.Tests
{
    public class HistoryReplayTests
    {
        [Fact]
        public void HistoryReplayPanelPlaysTheSheetIntoThePoints()
        {
            FrmMain main = TestProject.Start();
            try
            {
                MenuItem(main, "gongju", "duqu").PerformClick();
                HR_control_panel panel = main.hr_panel;
                Assert.True(panel.Visible);
                // Jet OLE DB (C_HistoryData.LoadHistoryData) does not exist under Mono, and its
                // connection can't even be made there, so the sheet is handed over as Jet reads it.
                Assert.Equal(0, panel.i_state);
                panel.hr_date = new C_HistoryData(main.m_pointlib);
                // The panel's end of playback, as its start button subscribes it.
                panel.hr_date.OnEnd += (System.EventHandler)System.Delegate.CreateDelegate(typeof(System.EventHandler), panel, "OnEnd");
                // What Jet gives for the sheet: a time column, then one column a point.
                DataSet sheet = new DataSet();
                DataTable table = sheet.Tables.Add("sheet1");
                table.Columns.Add("时间");
                table.Columns.Add("TI102");
                table.Rows.Add("2020-1-1 08:00:00", "70");
                table.Rows.Add("2020-1-1 08:00:01", "71.5");
                table.Rows.Add("2020-1-1 08:00:02", "73");
                Set(panel.hr_date, "HistoryDS", sheet);
                Call(panel.hr_date, "InitHistoryData", main.m_pointlib);
                panel.i_state = 1;
                // Every row plays, the first and the last one included.
                Tick(main);
                Assert.Equal(70f, Value(main, "TI102.PV"));
                Assert.Equal("08:00:00", TestProject.Field<Label>(panel, "la_time").Text);
                Tick(main);
                Tick(main);
                Assert.Equal(73f, Value(main, "TI102.PV"));
                Assert.Equal("08:00:02", TestProject.Field<Label>(panel, "la_time").Text);
                // The next tick ends the playback, and the points keep the last row.
                CloseWhenOpen(f => f.GetType().FullName.Contains("MessageBox"), f => { });
                Tick(main);
                Assert.Equal(73f, Value(main, "TI102.PV"));
                Assert.Equal(0, panel.i_state);
                panel.Close();
                Tick(main);
                Assert.Null(main.hr_panel);
            }
            finally
            {
                Stop(main);
            }
        }
    }
}
