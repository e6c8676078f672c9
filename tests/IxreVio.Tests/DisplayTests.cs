/*
 * Checks each way a display reaches the main window: a command word, a CMD line clicked on a
 * display, overview pages and their cells, a name typed into the input window, the navigator, and
 * page history. Shown removes the work path from the display window's argument, so assertions
 * compare paths such as g\main.sgd. The trend tests feed samples with GetAllLsData and check which
 * point each trend slot of a display takes. Tests that change project files work on a copy or a
 * temporary folder, which is deleted after Stop.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using IxreVio;
using NetWorkingLib;
using Xunit;
using static IxreVio.Tests.TestProject;

namespace IxreVio.Tests
{
    public class DisplayTests
    {
        private static string Shown(FrmMain main)
        {
            // Drops as many leading characters as the work path has. It does not check that m_args
            // actually begins with that path.
            return main.m_frmg.m_args.Substring(main.m_strWorkPath.Length);
        }

        [Fact]
        public void OnCommandOpensTheNamedDisplayInTheMainWindowAndRunsMenuWords()
        {
            FrmMain main = TestProject.Start();
            try
            {
                main.OnCommand("main");
                // A display name passed to OnCommand resolves to its .sgd file under g.
                Assert.Equal("g\\main.sgd", Shown(main));
                Assert.Same(main, main.m_frmg.MdiParent);
                Assert.True(main.m_frmg.Visible);

                // A menu word is run as its menu entry, here one that shows the m_frmvmlist
                // window.
                main.OnCommand("tool_mokuaijianshi");
                Assert.True(TestProject.Field<Form>(main, "m_frmvmlist").Visible);
            }
            finally
            {
                TestProject.Stop(main);
            }
        }

        [Fact]
        public void AClickOnADisplayCommandOpensItsDisplayTheTrendIsFedAndTheMainWindowCloses()
        {
            FrmMain main = TestProject.Start();
            try
            {
                // Samples are taken before the display opens, so its trend slot already finds
                // FIC101's column.
                main.GetAllLsData();
                main.OnCommand("main");
                // The page's trend slot (LS FIC101) takes FIC101's column of the samples; a new
                // sample goes to the page on the window's next tick.
                Assert.Equal("FIC101", TestProject.Field<string[]>(main.m_frmg, "m_lspointinlsbase")[0]);
                main.GetAllLsData();
                Tick(main.m_frmg, "timer1_Tick");
                // The next sample reaches the page only when the window's timer ticks, which sets
                // m_curlsflag to 1.
                Assert.Equal(1, TestProject.Field<int>(main.m_frmg, "m_curlsflag"));
                Control view = TestProject.Field<Control>(main.m_frmg, "GDEHuamian");

                // "CMD reactor" is the third line of g\main.sgd.
                int y = 10 + 2 * (view.Font.Height + 4) + 2;
                Call(view, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 20, y, 0));
                Assert.Equal("g\\reactor.sgd", Shown(main));
            }
            finally
            {
                TestProject.Stop(main);
            }
            // Reached only if the try block passed. By then Stop has disposed main.
            Assert.True(main.IsDisposed);
        }

        [Fact]
        public void ATrendSlotOfTheNextDisplayWithoutSamplesIsFedNothingOfTheLastDisplay()
        {
            FrmMain main = TestProject.Start();
            // A Guid in "N" form keeps parallel runs from sharing the folder.
            string folder = Path.Combine(Path.GetTempPath(), "ixrevio-" + Guid.NewGuid().ToString("N"));
            try
            {
                main.GetAllLsData();
                main.OnCommand("main");
                Assert.Equal("FIC101", TestProject.Field<string[]>(main.m_frmg, "m_lspointinlsbase")[0]);
                // XV103 is not sampled.
                Directory.CreateDirectory(folder);
                // A display with a single trend slot for XV103, which has no samples.
                File.WriteAllText(Path.Combine(folder, "valve.sgd"), "LS XV103\n");
                main.m_frmg.Change_GDE(folder + "\\valve.sgd");
                // Slot 0 must become null rather than keep FIC101 from the display shown before.
                Assert.Null(TestProject.Field<string[]>(main.m_frmg, "m_lspointinlsbase")[0]);
            }
            finally
            {
                TestProject.Stop(main);
                Directory.Delete(folder, true);
            }
        }

        /// <summary>Opens file for writing as another program would; the overview must hold it no more.</summary>
        private static void Writable(string file)
        {
            // Throws an IOException if a handle still open on the file does not allow writing.
            // Dispose releases the test's own handle at once.
            new FileStream(file, FileMode.Open, FileAccess.Write, FileShare.ReadWrite).Dispose();
        }

        [Fact]
        public void OverviewPagesReleaseTheirFilesAndEmptyTheCellsALaterPageLacks()
        {
            string project = TestProject.Copy();
            string eso = Path.Combine(project, "demo", "env", "eso");
            // Adds few.eso to bm.eso as a second overview page.
            File.AppendAllText(Path.Combine(eso, "bm.eso"), "few.eso\n");
            File.WriteAllText(Path.Combine(eso, "few.eso"), "1\nmain\nmain\n");
            FrmMain main = TestProject.StartOn(project);
            try
            {
                Send(main, MSGTYPE.MSGTYPE_SHOW_OVERVIEW, "overview");
                Form overview = TestProject.Field<Form>(main, "m_frmoverview");
                // Both files must be free as soon as the overview has loaded them.
                Writable(Path.Combine(eso, "bm.eso"));
                Writable(Path.Combine(eso, "overview.eso"));

                Control turn = TestProject.Field<Control>(overview, "PBoxTurnOver");
                // A press at x 450 on the turn-over bar pages forward; the press at x 20 below
                // pages back.
                Call(overview, "PBoxTurnOver_MouseDown", turn, new MouseEventArgs(MouseButtons.Left, 1, 450, 20, 0));
                Assert.Equal("few.eso", overview.Text);
                Writable(Path.Combine(eso, "bm.eso"));
                Writable(Path.Combine(eso, "few.eso"));
                // few.eso has one cell; the second cell of overview.eso (反应器) is gone.
                Assert.Equal("", TestProject.Field<CHotRect[]>(overview, "m_HotRect")[1].getName());

                Call(overview, "PBoxTurnOver_MouseDown", turn, new MouseEventArgs(MouseButtons.Left, 1, 20, 20, 0));
                Assert.Equal("overview.eso", overview.Text);
                // The page list is read again when paging back, and it must be released again too.
                Writable(Path.Combine(eso, "bm.eso"));
            }
            finally
            {
                TestProject.Stop(main);
                Directory.Delete(project, true);
            }
        }

        [Fact]
        public void OverviewPagesAndADoubleClickedCellOpensItsDisplay()
        {
            FrmMain main = TestProject.Start();
            try
            {
                Send(main, MSGTYPE.MSGTYPE_SHOW_OVERVIEW, "overview");
                Form overview = TestProject.Field<Form>(main, "m_frmoverview");
                Assert.Equal("overview.eso", overview.Text);

                // Forward past the only page of bm.eso keeps that page.
                Control turn = TestProject.Field<Control>(overview, "PBoxTurnOver");
                Call(overview, "PBoxTurnOver_MouseDown", turn, new MouseEventArgs(MouseButtons.Left, 1, 450, 20, 0));
                Assert.Equal("overview.eso", overview.Text);

                // Cell 1 (column 0, row 1) is 反应器 -> reactor.
                Cursor.Position = overview.PointToScreen(new Point(90, 107));
                Call(overview, "FrmOverview_DoubleClick", overview, EventArgs.Empty);
                Assert.Equal("g\\reactor.sgd", Shown(main));
            }
            finally
            {
                TestProject.Stop(main);
            }
        }

        [Fact]
        public void DisplayByNameReachesEachKindOfDisplay()
        {
            FrmMain main = TestProject.Start();
            try
            {
                main.ShowFrmInput();
                Form input = TestProject.Field<Form>(main, "m_frminput");
                ComboBox box = TestProject.Field<ComboBox>(input, "comboBox1");

                // A display title resolves to its file, just as the file name main does below. The
                // word overview opens the overview window instead.
                box.Text = "反应器";
                Call(input, "ShowWindow");
                Assert.Equal("g\\reactor.sgd", Shown(main));

                box.Text = "main";
                Call(input, "ShowWindow");
                Assert.Equal("g\\main.sgd", Shown(main));

                box.Text = "overview";
                Call(input, "ShowWindow");
                Assert.Equal("overview.eso", TestProject.Field<Form>(main, "m_frmoverview").Text);
            }
            finally
            {
                TestProject.Stop(main);
            }
        }

        [Fact]
        public void NavigatorOpensTheChosenDisplay()
        {
            FrmMain main = TestProject.Start();
            try
            {
                main.ShowFrmList();
                Navigator navigator = TestProject.Field<Navigator>(main, "m_navigator");
                ListBox list = TestProject.Field<ListBox>(navigator, "listPages");
                // The navigator lists titles, and item 1 is the reactor display.
                Assert.Equal(new object[] { "总貌流程", "反应器" }, new object[] { list.Items[0], list.Items[1] });

                list.SelectedIndex = 1;
                Call(navigator, "listPages_DoubleClick", list, EventArgs.Empty);
                Assert.Equal("g\\reactor.sgd", Shown(main));
                // Opening a display from the list also disposes the navigator.
                Assert.True(navigator.IsDisposed);
            }
            finally
            {
                TestProject.Stop(main);
            }
        }

        [Fact]
        public void PageHistoryMovesBackAndForthAndANewViewStartsFromTheTop()
        {
            FrmMain main = TestProject.Start();
            try
            {
                // History after these three: main, then overview, then reactor.
                Send(main, MSGTYPE.MSGTYPE_MENU_CMD, "main");
                Send(main, MSGTYPE.MSGTYPE_SHOW_OVERVIEW, "overview");
                Send(main, MSGTYPE.MSGTYPE_MENU_CMD, "reactor");

                Send(main, MSGTYPE.MSGTYPE_GOTO_PREVIEW, "");
                // Two steps back from reactor pass overview and land on main.
                Send(main, MSGTYPE.MSGTYPE_GOTO_PREVIEW, "");
                Assert.Equal("g\\main.sgd", Shown(main));
                Form overview = TestProject.Field<Form>(main, "m_frmoverview");
                Send(main, MSGTYPE.MSGTYPE_GOTO_NEXTVIEW, "");
                // Going forward to the overview builds a new window instead of showing the old one
                // again.
                Assert.NotSame(overview, TestProject.Field<Form>(main, "m_frmoverview"));
                Send(main, MSGTYPE.MSGTYPE_GOTO_UPVIEW, "");
                Assert.Equal("g\\reactor.sgd", Shown(main));

                // Back to main, then a new view: the history starts again from it.
                Send(main, MSGTYPE.MSGTYPE_GOTO_PREVIEW, "");
                Send(main, MSGTYPE.MSGTYPE_GOTO_PREVIEW, "");
                Send(main, MSGTYPE.MSGTYPE_MENU_CMD, "main");
                Send(main, MSGTYPE.MSGTYPE_GOTO_PREVIEW, "");
                Assert.Equal("g\\reactor.sgd", Shown(main));
            }
            finally
            {
                TestProject.Stop(main);
            }
        }
    }
}
