/*
 * Tests scoring against the steps of startup.pf: the score and missed steps as points are
 * operated, unreadable lines of the file, the step window with its knowledge button and scrolling,
 * the hint window and the climbing chart. PFStepSingleton.PFSingleton outlives each main window,
 * so every test hides it in finally and the next test finds it hidden.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IxreVio;
using IxreVio.Climbing;
using Xunit;
using static IxreVio.Tests.TestProject;

namespace IxreVio.Tests
{
    public class ScoringTests
    {
        [Fact]
        public void StepsOnThePointsScoreAndMissedStepsAreErrors()
        {
            FrmMain main = TestProject.Start();
            try
            {
                FrmPingfen pf = main.m_pingfenfrm;
                Assert.Equal("no score", pf.GetScore());

                // Frozen: no scoring.
                pf.PausePF();
                // While paused, this operation is not scored; the same value after resuming scores
                // 30, so the paused operation left nothing behind.
                Operate(main, "XV103.OP", 1);
                Assert.Equal("no score", pf.GetScore());
                pf.ResumePF();
                Operate(main, "XV103.OP", 1);
                Assert.Equal("30", pf.GetScore());

                // TI102 before FIC101: FIC101's step is missed.
                Operate(main, "TI102.PV", 90);
                Assert.Equal("70", pf.GetScore());
                // The Err flags follow the steps in file order: only the second, FIC101, is an
                // error.
                Assert.Equal(new[] { false, true, false }, main.m_pfinfolist.m_PFinfoList.Select(i => i.Err));
                // Each entry reads description, score gained, score possible: FIC101 got 0 of 30,
                // TI102 40 of 40.
                Assert.Contains("FIC101设定值提到50以上;0;30", pf.GetPFScores());
                Assert.Contains("TI102温度升到80℃以上;40;40", pf.GetPFScores());
            }
            finally
            {
                PFStepSingleton.PFSingleton.Hide();
                TestProject.Stop(main);
            }
        }

        [Fact]
        public void LinesOfTheScoringFileThatCannotBeReadArePassedOver()
        {
            string dir = TestProject.Copy();
            string file = Path.Combine(dir, "demo", "TEACHSYS", "startup.pf");
            System.Text.Encoding gb2312 = System.Text.Encoding.GetEncoding("GB2312");
            // Three lines go before the file's own: one with no comparison, one with too few
            // fields, one whose score is not a number; all are written back in GB2312.
            File.WriteAllLines(file, new[] { "没有比较;XV103.OP;10", "字段不足;XV103.OP>0.5", "分值不是数;XV103.OP>0.5;十" }
                .Concat(File.ReadAllLines(file, gb2312)).ToArray(), gb2312);
            FrmMain main = StartOn(dir);
            try
            {
                Operate(main, "XV103.OP", 1);
                // Still 30, so none of the three lines added a step for XV103.OP.
                Assert.Equal("30", main.m_pingfenfrm.GetScore());
            }
            finally
            {
                PFStepSingleton.PFSingleton.Hide();
                TestProject.Stop(main);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void StepMessagesShowInTheStepWindowWhoseKnowledgeButtonRunsOnCommand()
        {
            FrmMain main = TestProject.Start();
            FrmPFStepInfo win = PFStepSingleton.PFSingleton;
            try
            {
                Assert.False(win.Visible);
                Operate(main, "XV103.OP", 1);
                Assert.True(win.Visible);
                // The flag is cleared once the message has been shown in the window.
                Assert.False(main.m_pfinfolist.bNewFlag);
                Assert.Equal("  完成：打开进料阀XV103（30分）", TestProject.Field<Label>(win, "label1").Text);

                // The entry's knowledge command goes to the main window's OnCommand.
                Control btncmd = TestProject.Field<Control>(win, "btncmd");
                Assert.True(btncmd.Visible);
                // The button's Tag holds the entry's knowledge command, and its handle delegate
                // targets the main window's OnCommand.
                Assert.Equal("main", btncmd.Tag);
                Assert.Same(main, win.handle.Target);
                Assert.Equal("OnCommand", win.handle.Method.Name);

                // A second message lands in the first row.
                Operate(main, "FIC101.SP", 60);
                Assert.Equal("  完成：FIC101设定值提到50以上（30分）", TestProject.Field<Label>(win, "label1").Text);
                Assert.Equal("  完成：打开进料阀XV103（30分）", TestProject.Field<Label>(win, "label2").Text);
            }
            finally
            {
                win.Hide();
                TestProject.Stop(main);
            }
        }

        [Fact]
        public void StepWindowOpenedOnMoreThanFiveMessagesScrollsDownToTheOldestAfterMoreCome()
        {
            FrmMain main = TestProject.Start();
            FrmPFStepInfo win = PFStepSingleton.PFSingleton;
            try
            {
                // Six messages came while the window was not shown; two more follow once it is.
                for (int i = 0; i < 8; i++)
                {
                    // Messages 0 to 5 arrive before the window is shown, 6 and 7 after it.
                    if (i == 6) main.ShowPFStepInfo();
                    Call(main, "OnPFInfoMessage", "步骤" + i, "", 1);
                }
                VScrollBar bar = TestProject.Field<VScrollBar>(win, "myscrollbar");
                // Maximum - LargeChange + 1 is the highest position a scroll bar can reach by
                // scrolling.
                Call(win, "myscrollbar_Scroll", bar, new ScrollEventArgs(ScrollEventType.Last, bar.Maximum - bar.LargeChange + 1));
                // Five rows show the newest message first, so at the bottom they show messages 4
                // down to 0.
                Assert.Equal("  步骤4", TestProject.Field<Label>(win, "label1").Text);
                Assert.Equal("  步骤0", TestProject.Field<Label>(win, "label5").Text);
            }
            finally
            {
                win.Hide();
                TestProject.Stop(main);
            }
        }

        [Fact]
        public void HintWindowSitsTopRightShowsTheMessagesAndTheToolsMenuTogglesIt()
        {
            FrmMain main = TestProject.Start();
            try
            {
                TransForm.TransForm tf = main.TF;
                Assert.True(tf.Visible);
                // The right edge sits 10 pixels inside the main window's right edge, and the top
                // 50 pixels below its top.
                Assert.Equal(new Point(main.Location.X + main.Width - tf.Width - 10, main.Location.Y + 50), tf.Location);

                Operate(main, "XV103.OP", 1);
                Assert.Contains("完成：打开进料阀XV103", TestProject.Field<TextBox>(tf, "text_info").Text);

                ToolStripMenuItem tishi = MenuItem(main, "gongju", "tishi");
                tishi.PerformClick();
                Assert.False(tf.Visible);
                tishi.PerformClick();
                Assert.True(tf.Visible);
            }
            finally
            {
                PFStepSingleton.PFSingleton.Hide();
                TestProject.Stop(main);
            }
            // Stopping the main window clears its TF reference.
            Assert.Null(main.TF);
        }

        [Fact]
        public void AuxiliaryDisplayOpensTheClimbingChartFedWithTheScore()
        {
            FrmMain main = TestProject.Start();
            try
            {
                MenuItem(main, "huamian", "fuzhu").PerformClick();
                Assert.True(main.Frm_Climb.Visible);
                Assert.True(main.Frm_Climb.uC_Climbing1.timer1.Enabled);

                Operate(main, "XV103.OP", 1);
                // m_FenShuList is static and its last entry is the score after the XV103 step.
                Assert.Equal(30f, UC_Climbing.m_FenShuList.Last());

                // Narrower than a pixel a minute, the chart still paints its time ruler.
                UC_Climbing chart = main.Frm_Climb.uC_Climbing1;
                // Painting into a 40-pixel bitmap through the private paint handler passes if no
                // exception is thrown.
                chart.Width = 40;
                using (Bitmap bmp = new Bitmap(40, chart.Height))
                using (Graphics g = Graphics.FromImage(bmp))
                    Call(chart, "UC_Climbing_Paint", chart, new PaintEventArgs(g, chart.ClientRectangle));
            }
            finally
            {
                PFStepSingleton.PFSingleton.Hide();
                TestProject.Stop(main);
            }
            // Stopping the main window clears Frm_Climb.
            Assert.Null(main.Frm_Climb);
        }
    }
}
