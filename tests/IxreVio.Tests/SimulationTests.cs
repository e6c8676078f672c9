/*
 * Exercises the running simulation by starting the main window on the sample project with
 * TestProject.Start, then clicking its menu items, calling its methods and private timer handlers
 * by reflection, and checking its fields afterwards. Each test owns one FrmMain and closes it in
 * finally with TestProject.Stop, which also closes any other open form. Test parallelization is
 * turned off for the assembly, because every test uses the same UI thread and
 * Application.OpenForms. Modal dialogs are driven by WhenShown. It is called before the click that
 * opens the dialog, and it queues the driving code to run inside that dialog's message loop.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IxreVio;
using Xunit;
using static IxreVio.Tests.TestProject;

namespace IxreVio.Tests
{
    /// <summary>
    /// The running simulation (model tick, alarms, freeze, clock, restart, exit, status, about,
    /// help and the sound player), driven through the main window's own code.
    /// </summary>
    public class SimulationTests
    {
        // Runs on the modal dialog's own message loop: drives the open dialog of type T.
        private static void WhenShown<T>(FrmMain main, Action<T> drive) where T : Form
        {
            // BeginInvoke only posts the delegate to the main window's queue, so it runs once a
            // message loop pumps, which here is the open dialog's loop. Queued after the click
            // would be too late, since the click does not return until the dialog closes.
            main.BeginInvoke(new MethodInvoker(delegate
            {
                // Single throws when no form of type T is open, or when more than one is, so the
                // test fails instead of driving the wrong window.
                drive(Application.OpenForms.OfType<T>().Single());
            }));
        }

        [Fact]
        public void ModelTickRunsScriptDataSamplesTrendsAndAutoSaves()
        {
            FrmMain main = TestProject.Start();
            try
            {
                // m_ac_dataset is private and read by reflection. The getinfo row asks for TI102
                // with an empty value to be filled, and the setinfo row asks for 60 to be written
                // into LI104.
                DataSet ac = TestProject.Field<DataSet>(main, "m_ac_dataset");
                ac.Tables["getinfo"].Rows.Add("TI102", "");
                ac.Tables["setinfo"].Rows.Add("LI104", "60");
                long start = main.m_lmathtime;
                // begin is taken a second early, so the file check below accepts any .sav written
                // from that moment on.
                DateTime begin = DateTime.Now.AddSeconds(-1);
                for (int i = 0; i < 9; i++)
                    Call(main, "mathtimer_Tick", main, EventArgs.Empty);

                // Whatever m_lmathtime held after start, nine ticks must add exactly nine.
                Assert.Equal(start + 9, main.m_lmathtime);
                // The ninth tick saves a snapshot into AutoKM\KM of the application folder.
                Assert.Contains(new DirectoryInfo(main.m_autokm.m_kmpath + "KM").GetFiles("*.sav"), f => f.LastWriteTime >= begin);
                // The empty getinfo cell is filled with TI102's value of 75, and the applied
                // setinfo row is removed.
                Assert.Equal("75", ac.Tables["getinfo"].Rows[0][1].ToString());
                Assert.Equal(0, ac.Tables["setinfo"].Rows.Count);
                DataTable ls = main.m_lsdata.Tables["LS_Data"];
                // Nine ticks leave exactly one row in the LS_Data trend table.
                Assert.Equal(1, ls.Rows.Count);
                // run\POINT.QUS gives FIC101 and LI104, env\qushi.anc adds TI102.
                Assert.Equal("50", ls.Rows[0]["FIC101"].ToString());
                // The sampled LI104 is the 60 that the setinfo row asked for.
                Assert.Equal("60", ls.Rows[0]["LI104"].ToString());
                Assert.Equal("75", ls.Rows[0]["TI102"].ToString());
            }
            finally
            {
                TestProject.Stop(main);
            }
        }

        [Fact]
        public void AlarmWindowListsTheStandingAlarmAndConfirmAcknowledgesIt()
        {
            FrmMain main = TestProject.Start();
            try
            {
                // The alarm window is opened from the menu, and PI105 must be its only item, read
                // from the second column.
                MenuItem(main, "huamian", "baojing").PerformClick();
                FrmAlarm frm = TestProject.Field<FrmAlarm>(main, "m_frmalam");
                ListView list = TestProject.Field<ListView>(frm, "listAlarm");
                Assert.Equal("PI105", list.Items.Cast<ListViewItem>().Single().SubItems[1].Text);

                // The m_curalamstate codes this test pins: 1 while an unacknowledged alarm stands,
                // 3 once it is confirmed, and 0 when no alarm stands.
                main.GetCurAlamState();
                Assert.Equal(1, TestProject.Field<int>(main, "m_curalamstate"));
                main.GetAllAlam();
                // GetAllAlam fills m_curalamstring, and the expected entry is tag, description and
                // limit, separated by four spaces.
                Assert.Contains("PI105    反应器压力    HI", main.m_curalamstring);
                main.ConfirmCurAlams();
                main.GetCurAlamState();
                Assert.Equal(3, TestProject.Field<int>(main, "m_curalamstate"));
                // Writing 2 into PI105.PV takes the pressure out of its HI alarm, so the state
                // drops to 0.
                main.m_pointlib.POgs_setreal("PI105.PV", 2f, -1);
                main.GetCurAlamState();
                Assert.Equal(0, TestProject.Field<int>(main, "m_curalamstate"));
            }
            finally
            {
                TestProject.Stop(main);
            }
        }

        [Fact]
        public void FreezeStopsTheModelAndThawRestartsIt()
        {
            FrmMain main = TestProject.Start();
            try
            {
                // The model timer is a private field, and its Enabled flag is what freezing turns
                // off.
                Timer mathtimer = TestProject.Field<Timer>(main, "mathtimer");
                ToolStripMenuItem block = MenuItem(main, "gongyi", "block");
                // One menu item both freezes and thaws. Its caption swaps on each click, so a
                // second click undoes the first.
                block.PerformClick();
                Assert.False(mathtimer.Enabled);
                Assert.Equal("系统解冻", block.Text);
                block.PerformClick();
                Assert.True(mathtimer.Enabled);
                Assert.Equal("系统冻结", block.Text);
            }
            finally
            {
                TestProject.Stop(main);
            }
        }

        [Fact]
        public void ClockDialogShowsTheStepAndTheNewStepRunsMoreModelSteps()
        {
            FrmMain main = TestProject.Start();
            try
            {
                // shown is filled inside the dialog's loop before bu_ok_Click closes the dialog,
                // and it is read after PerformClick returns.
                string shown = null;
                WhenShown<FrmSetClock>(main, delegate (FrmSetClock frm)
                {
                    shown = TestProject.Field<Label>(frm, "label_cur").Text;
                    // SelectedItem is matched against the combo's items, so the string must equal
                    // an item exactly.
                    TestProject.Field<ComboBox>(frm, "combo_dt").SelectedItem = "0.5";
                    Call(frm, "bu_ok_Click", frm, EventArgs.Empty);
                });
                MenuItem(main, "gongju", "settimer").PerformClick();
                // The label reports the starting rate of 1 before the change.
                Assert.Equal("当前仿真时钟：1 倍速", shown);
                // OK stores the chosen rate in m_curmathdt.
                Assert.Equal(0.5f, TestProject.Field<float>(main, "m_curmathdt"));

                // At 0.5 the model steps on every second tick.
                Call(main, "mathtimer_Tick", main, EventArgs.Empty);
                // Over two ticks m_clockflag goes to 1 and then back to 0.
                Assert.Equal(1, TestProject.Field<int>(main, "m_clockflag"));
                Call(main, "mathtimer_Tick", main, EventArgs.Empty);
                Assert.Equal(0, TestProject.Field<int>(main, "m_clockflag"));
            }
            finally
            {
                TestProject.Stop(main);
            }
        }

        [Fact]
        public void RestartReloadsThePointFileUnderTheOpenWindows()
        {
            FrmMain main = TestProject.Start();
            try
            {
                // The CG1 control group window keeps its own m_pointlib reference, which is read
                // again after the restart.
                main.ShowCGWin(main.m_strWorkPath, "CG1");
                FrmCGWin cg = TestProject.Field<FrmCGWin>(main, "m_frmcg");
                main.m_pointlib.POgs_setreal("FIC101.PV", 70f, -1);
                // The restart message reloads the point file: FIC101.PV goes from the 70 written
                // above back to the file's 50, and the model timer runs again.
                main.OnMenuMessage("gongyi_restart");
                Assert.Equal(50f, Value(main, "FIC101.PV"));
                Assert.True(TestProject.Field<Timer>(main, "mathtimer").Enabled);
                // The open control group shows the reloaded value and what it sets reaches the run.
                float value = 0;
                cg.m_pointlib.POgs_getrealnew("FIC101.PV", -1, ref value);
                Assert.Equal(50f, value);
                // A write through the window's library must show in main's library, so both must
                // refer to the same reloaded points.
                cg.m_pointlib.POgs_setreal("FIC101.SP", 60f, -1);
                Assert.Equal(60f, Value(main, "FIC101.SP"));
            }
            finally
            {
                TestProject.Stop(main);
            }
        }

        [Fact]
        public void ExitClosesTheMainWindow()
        {
            FrmMain main = TestProject.Start();
            // m_bexamclose is set before exit, as Stop does. There is no finally here because the
            // test closes the window itself, and IsDisposed confirms that it did.
            main.m_bexamclose = true;
            MenuItem(main, "gongyi", "exit").PerformClick();
            Assert.True(main.IsDisposed);
        }

        [Fact]
        public void StatusShowsProcessTrainingAndMode()
        {
            FrmMain main = TestProject.Start();
            try
            {
                // The status window is opened without blocking, so Visible can be checked right
                // after the click. Its labels carry demo and startup from Args.
                MenuItem(main, "gongyi", "zongLan").PerformClick();
                FrmViewProjectInfo frm = TestProject.Field<FrmViewProjectInfo>(main, "dlg_ViewProjectInfo");
                Assert.True(frm.Visible);
                Assert.Equal("当前工艺：demo", TestProject.Field<Label>(frm, "label_gongyi").Text);
                Assert.Equal("当前培训：startup", TestProject.Field<Label>(frm, "label_peixun").Text);
                // StartsWith is used because the mode label has more text after the mode name.
                Assert.StartsWith("操作模式：单机运行", TestProject.Field<Label>(frm, "label_mode").Text);
            }
            finally
            {
                TestProject.Stop(main);
            }
        }

        [Fact]
        public void ModelCheckFeedsItsPointsFromOneThreadHoweverOftenItIsStarted()
        {
            FrmMain main = TestProject.Start();
            try
            {
                // run\point2.reg lists XV103 as its one P04 point: the feeder writes its output at
                // once, then every 10 seconds.
                main.m_pointlib.POgs_setreal("XV103.OP", -5f, -1);
                main.AutoCheck_Model();
                // Pump keeps the UI loop running for up to 20 seconds until the first write lands.
                Assert.True(Pump(() => Value(main, "XV103.OP") != -5f));
                // The output is marked again and the check is started a second time. If no new
                // feeder starts, the running one waits out its 10-second interval and the value
                // stays -5.
                main.m_pointlib.POgs_setreal("XV103.OP", -5f, -1);
                main.AutoCheck_Model();
                DateTime end = DateTime.Now.AddSeconds(2);
                // The result of Pump is ignored because the wait ends on a change or after 2
                // seconds, and the assert that follows decides.
                Pump(() => Value(main, "XV103.OP") != -5f || DateTime.Now > end);
                Assert.Equal(-5f, Value(main, "XV103.OP"));
            }
            finally
            {
                TestProject.Stop(main);
            }
        }

        [Fact]
        public void AboutShowsTheCompanyAndHelpOpensTheHelpPage()
        {
            FrmMain main = TestProject.Start();
            try
            {
                // Company_Name is set before the dialog opens, so the about text can be checked
                // for it.
                main.Company_Name = "示例公司";
                string info = null;
                WhenShown<FrmAbout>(main, delegate (FrmAbout frm)
                {
                    info = TestProject.Field<TextBox>(frm, "text_info").Text;
                    // Closing the about dialog from inside its own loop lets PerformClick below
                    // return.
                    frm.Close();
                });
                MenuItem(main, "bangzhu", "guanyu").PerformClick();
                Assert.Contains("示例公司", info);

                MenuItem(main, "bangzhu", "zhuti").PerformClick();
                FrmHtml html = TestProject.Field<FrmHtml>(main, "m_html");
                // The help item opens m_html on help\index.htm under the project work path.
                Assert.Equal(main.m_strWorkPath + "help\\index.htm", html.str_url);
            }
            finally
            {
                TestProject.Stop(main);
            }
        }
    }
}
