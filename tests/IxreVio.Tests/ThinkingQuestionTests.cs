/*
 * Runs the thinking-question paths of the program against a project copy: a fake teacher opens the
 * main form in exam mode 3 with a generated paper line, and the tests tick answer boxes and read
 * back the score and the lines sent to the teacher. Paper builds that line, OpenQuestion feeds it
 * through the teacher, and Check and Card reach the question controls that both the paper's
 * question table and a sheet's answer card produce. Other tests start the program on the copy
 * directly to drive random question orders and the tool menu's grading form. Every test stops the
 * main form in a finally block so a failed assertion still shuts it down.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using IxreVio;
using Xunit;
using static IxreVio.Tests.TestProject;

namespace IxreVio.Tests
{
    /// <summary>The thinking questions; an exam writes the paper into the project.</summary>
    public class ThinkingQuestionTests : OnProjectCopy
    {
        /// <summary>
        /// A teacher line with one thinking question (第1题, item xiangmu) and its question table:
        /// question 1 wants A and C of four, question 2 wants B of three; path names the sheet.
        /// </summary>
        private static string Paper(string kind, string xiangmu, string path = "")
        {
            return kind + "||<NewDataSet><paper><ID>1</ID><试卷ID>1</试卷ID><试题类型>思考题</试题类型><运行风格>1</运行风格>"
                + "<工艺>demo</工艺><项目>" + xiangmu + "</项目><路径>" + path + "</路径><权重>50</权重><完成时间>600</完成时间><试题名称>第1题</试题名称></paper>"
                + "<第1题><id>1</id><question>下列哪些是流量回路的位号？</question><answer>AC</answer><selectcount>4</selectcount></第1题>"
                + "<第1题><id>2</id><question>液位过高时应先做什么？</question><answer>B</answer><selectcount>3</selectcount></第1题>"
                + "</NewDataSet>";
        }

        /// <summary>The start in exam mode 3 as Program.Main runs it: link, paper, the thinking question.</summary>
        private FrmMain OpenQuestion(Teacher teacher, string kind, string xiangmu, string path = "")
        {
            MainInit init;
            // The paper line carries both the kind prefix and the XML, so the kind decides how the
            // program reads the same question table; the init result is not needed here.
            return teacher.Open(TestProject.Args(m_folder, "3"), Paper(kind, xiangmu, path), out init);
        }

        /// <summary>
        /// Sets every box from the letter string, clearing any box whose text is not in it, so one
        /// call replaces the whole answer to a question instead of adding to it.
        /// </summary>
        private static void Check(CheckBox[] boxes, string letters)
        {
            foreach (CheckBox c in boxes) c.Checked = letters.Contains(c.Text);
        }

        /// <summary>The answer card of a FrmSikaoti: one row of check boxes per question shown.</summary>
        private static List<CheckBox[]> Card(FrmSikaoti frm)
        {
            // Reads the form's own m_boxes rows, so the test ticks exactly the boxes the form
            // grades.
            return TestProject.Field<List<CheckBox[]>>(frm, "m_boxes");
        }

        [Fact]
        public void ThinkingQuestionOpensInItsOwnWindowWithItsMenu()
        {
            using (Teacher teacher = new Teacher())
            {
                FrmMain main = OpenQuestion(teacher, "EWPAPERDATA", "阀门思考");
                try
                {
                    // In mode 3 a thinking question opens a FrmSikaoMain instead of the usual main
                    // form.
                    FrmSikaoMain sikao = Assert.IsType<FrmSikaoMain>(main);
                    Assert.StartsWith("阀门思考", sikao.Text);
                    // The next-question and hand-in menu items must be offered while the exit item
                    // is hidden.
                    Assert.True(TestProject.Field<ToolStripMenuItem>(sikao, "gongyi_xiayiti").Available);
                    Assert.True(TestProject.Field<ToolStripMenuItem>(sikao, "gongyi_jiaojuan").Available);
                    Assert.False(TestProject.Field<ToolStripMenuItem>(sikao, "gongyi_exit").Available);

                    TestProject.Field<ToolStripMenuItem>(sikao, "help_context").PerformClick();
                    // m_html is a non-public field declared on FrmMain, and GetField on the
                    // derived type does not return a base class's private fields, so it is looked
                    // up on FrmMain.
                    FrmHtml help = (FrmHtml)typeof(FrmMain).GetField("m_html", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(sikao);
                    Assert.True(help.Visible);
                    help.Close();

                    Assert.NotEmpty(sikao.MdiChildren);
                    sikao.Unload_MainFrm();
                    // The children close after the call returns, so the test pumps until none are
                    // left before asserting.
                    Pump(() => sikao.MdiChildren.Length == 0);
                    Assert.Empty(sikao.MdiChildren);
                }
                finally
                {
                    Stop(main);
                }
            }
        }

        [Fact]
        public void AnswersToTheQuestionTableGiveTheScoreSentToTheTeacher()
        {
            // Without a sheet in the work folder the question table is what the student answers.
            File.Delete(Path.Combine(m_folder, "demo", "sikaoti", "思考题.htm"));
            using (Teacher teacher = new Teacher())
            {
                FrmMain main = OpenQuestion(teacher, "EWPAPERDATA", "阀门思考");
                try
                {
                    // The controls are ordered by ID because their order in the collection is not
                    // fixed; questions[0] is question 1 with its four choices.
                    QuestionUC[] questions = main.m_examsikaoti.Controls.OfType<QuestionUC>().OrderBy(q => q.ID).ToArray();
                    Assert.Equal(2, questions.Length);
                    Assert.Equal(4, questions[0].Selections.Count);
                    Assert.Equal(0f, main.GetCurrentScore());

                    Check(questions[0].Selections.ToArray(), "AC");
                    Check(questions[1].Selections.ToArray(), "A");
                    // Question 1 is right (AC) and question 2 wrong (A, not B), so one of two
                    // questions scores 50 of 100.
                    Assert.Equal(50f, main.GetCurrentScore());

                    // Moving to the next exam is what sends the score lines to the teacher.
                    main.GotoNextExam();
                    Assert.Equal("SetStudentScore|思考题;阀门思考;50;1;50;25", teacher.Expect("SetStudentScore|"));
                    // Each question line gives its id, the student's letters, the key and 1 or 0
                    // for right or wrong.
                    Assert.Equal(@"SetStudentPFScore|1^思考题\r\n1;AC;AC;1\r\n2;A;B;0\r\n", teacher.Expect("SetStudentPFScore|"));
                }
                finally
                {
                    Stop(main);
                }
            }
        }

        /// <summary>
        /// The first two cases read the work folder's sheet and key; only the third names the sheet
        /// in the paper and gives the key in the item field.
        /// </summary>
        [Theory]
        [InlineData("PAPERDATA", false)]
        [InlineData("EWPAPERDATA", false)]
        [InlineData("EWPAPERDATA", true)]
        public void TheSheetShowsFullScreenAndItsAnswersGoToTheTeacher(string kind, bool paperNamesTheSheet)
        {
            string sheet = Path.Combine(m_folder, "demo", "sikaoti", "思考题.htm");
            using (Teacher teacher = new Teacher())
            {
                // A training (培训) or exam (考核) paper reads the work folder's sheet and its .bin
                // key; a paper that names a sheet gives its key (octal a question, '|' escaped on
                // the line): A+C of four, B of three.
                FrmMain main = paperNamesTheSheet ? OpenQuestion(teacher, kind, @"32\|12", sheet) : OpenQuestion(teacher, kind, "startup");
                try
                {
                    // The full-screen sheet form appears only after the sheet has loaded, so the
                    // test pumps until it is set.
                    Pump(() => main.m_fullsikaoti != null);
                    Assert.True(main.m_bCompleteDownSikaoti);
                    // A sheet named by the paper gives a URL with '/' separators, while the
                    // folder's sheet keeps the file path's '\'.
                    Assert.EndsWith("demo" + (paperNamesTheSheet ? "/" : "\\") + "sikaoti" + (paperNamesTheSheet ? "/" : "\\") + "思考题.htm", main.m_sSikaotiUrl);
                    Assert.Equal(new[] { main.m_fullsikaoti }, main.MdiChildren);
                    Assert.Equal(FormWindowState.Maximized, main.m_fullsikaoti.WindowState);

                    // The .bin key has a third question, D of four.
                    List<CheckBox[]> card = Card(main.m_fullsikaoti);
                    // Each card row has as many boxes as its question has choices.
                    Assert.Equal(paperNamesTheSheet ? new[] { 4, 3 } : new[] { 4, 3, 4 }, card.Select(r => r.Length));
                    Check(card[0], "AC");
                    // Only question 1 is answered right: 100 / 2 = 50 with the paper's key, 100 /
                    // 3 = 33.333 with the three-question .bin key, compared to three decimals.
                    Assert.Equal(100f / card.Count, main.GetCurrentScore(), 3);
                    main.GotoNextExam();
                    // Unanswered questions are still sent, with an empty answer and a 0.
                    Assert.Equal(@"SetStudentPFScore|1^思考题\r\n1;AC;AC;1\r\n2;;B;0\r\n" + (paperNamesTheSheet ? "" : @"3;;D;0\r\n"),
                        teacher.Expect("SetStudentPFScore|"));
                }
                finally
                {
                    Stop(main);
                }
            }
        }

        [Fact]
        public void RandomOrdersDrawFromTheWholeBankAndBuildNothingFromATooSmallRange()
        {
            FrmMain main = StartOn(m_folder);
            // s_nNums is a static on TkTest.Tk shared by the whole program, so its value is kept
            // and restored in finally.
            FieldInfo bank = typeof(FrmMain).Assembly.GetType("TkTest.Tk").GetField("s_nNums");
            object size = bank.GetValue(null);
            try
            {
                DataSet orders = new DataSet();
                DataTable order = orders.Tables.Add("SKTORDER");
                order.Columns.Add("ID");
                order.Columns.Add("评分点");
                order.Columns.Add("命令行");
                order.Rows.Add("1", "5,5", "A,2");
                order.Rows.Add("2", "5,5", "F2T3R2");
                DataTable drawn = orders.Tables.Add("SKTPINGFEN");
                foreach (string column in new[] { "OrderID", "SKTID", "PFPoints", "Value", "UsedCount" })
                    drawn.Columns.Add(column);
                // The order and drawn-question tables are put in place of the loaded point data,
                // so ParseOrder sees only these two orders.
                main.m_sikaoti_pointdata = orders;
                bank.SetValue(null, 2);
                Func<int, int[]> parse = id =>
                {
                    int[] ids = null;
                    // ParseOrder runs on a background thread joined for five seconds, so a draw
                    // that never ends fails the test instead of hanging the run and does not keep
                    // the process alive.
                    Thread t = new Thread(() => ids = main.ParseOrder(id, 1));
                    t.IsBackground = true;
                    t.Start();
                    Assert.True(t.Join(5000), "order " + id + " is still drawing");
                    return ids;
                };
                // Both questions of the bank of two; the range 2 <= id < 3 holds one only.
                Assert.Equal(new[] { 1, 2 }, parse(1).OrderBy(i => i));
                // An order whose range cannot supply its questions yields null.
                Assert.Null(parse(2));
            }
            finally
            {
                bank.SetValue(null, size);
                Stop(main);
            }
        }

        [Fact]
        public void ToolMenuGradesTheWholeSheetIntoTheScore()
        {
            // The sample's order file scores question 1 at 5 points and question 2 at 10.
            FrmMain main = StartOn(m_folder);
            try
            {
                ToolStripMenuItem gongju = (ToolStripMenuItem)main.Tool_Strip.Items["gongju"];
                gongju.DropDownItems["panfen"].PerformClick();
                FrmSikaoti first = TestProject.Field<FrmSikaoti>(main, "m_sikaotipanfen");
                // A second click replaces the grading form, and the first one is disposed.
                gongju.DropDownItems["panfen"].PerformClick();
                Assert.True(first.IsDisposed);

                FrmSikaoti frm = TestProject.Field<FrmSikaoti>(main, "m_sikaotipanfen");
                List<CheckBox[]> card = Card(frm);
                // The sheet has three questions though only two are answered, which gives the one
                // left undone in the result text.
                Assert.Equal(3, card.Count);
                Check(card[0], "AC");
                Check(card[1], "B");
                // The submit handler is called directly, as a click on the button would run it.
                Call(frm, "btnsubmit_Click", null, EventArgs.Empty);
                Label result = frm.Controls.Find("lblresult", true).OfType<Label>().Single();
                Assert.Equal("答对 2 题，未做 1 题，共 3 题", result.Text);
                // No step is done: the thinking question alone gives the score the chart draws.
                Assert.Equal("15", main.m_pingfenfrm.GetScore());
                // A tick of the main form adds the current score to the climbing chart's list.
                Tick(main);
                Assert.Equal(15f, IxreVio.Climbing.UC_Climbing.m_FenShuList.Last());
                // The grading form's own timer is what writes the score into lblscore.
                Tick(main.m_pingfenfrm, "pftimer_Tick");
                Assert.EndsWith("得分：15", main.m_pingfenfrm.Controls["lblscore"].Text);
                frm.Close();
            }
            finally
            {
                TestProject.Stop(main);
            }
        }
    }
}
