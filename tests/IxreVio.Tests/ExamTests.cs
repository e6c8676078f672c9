/*
 * Runs the program against a fake teacher station in the run modes an exam or linked station uses.
 * Papers are built as teacher lines, and the tests check the messages and scores that go back.
 * Each test works in the project copy from OnProjectCopy (m_folder), and Teacher.Open starts the
 * main form with the given mode and paper. When a question ends, Program.NextExam builds the next
 * one from the shared MainInit, and returns null after the last. Timers are ticked by hand and
 * Pump runs messages until a condition holds, so teacher messages are handled on the UI thread.
 * Every test stops the current main form in finally.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using IxreVio;
using NetWorkingLib;
using Xunit;
using static IxreVio.Tests.TestProject;

namespace IxreVio.Tests
{
    /// <summary>The teacher station, the network modes and the exams; an exam writes the paper
    /// and its snapshots into the project.</summary>
    public class ExamTests : OnProjectCopy
    {
        /// <summary>A teacher line that carries a paper; each question is "工艺,项目,秒,类型".</summary>
        private static string Paper(string kind, params string[] questions)
        {
            // Each question is split on commas into four parts. A question with fewer than four
            // parts throws when q[3] is read.
            StringBuilder xml = new StringBuilder("<NewDataSet>");
            for (int i = 0; i < questions.Length; i++)
            {
                string[] q = questions[i].Split(',');
                // {0} is the 1-based question number, used as the ID, the paper ID and in the
                // title. The weight is fixed at 50 and the path is left empty. Example: the first
                // question "demo,startup,120,工艺题" gives ID 1, process demo, project startup, time
                // 120 and type 工艺题.
                xml.AppendFormat("<paper><ID>{0}</ID><试卷ID>{0}</试卷ID><试题类型>{4}</试题类型><运行风格>1</运行风格><工艺>{1}</工艺>"
                    + "<项目>{2}</项目><路径></路径><权重>50</权重><完成时间>{3}</完成时间><试题名称>第{0}题</试题名称></paper>",
                    i + 1, q[0], q[1], q[2], q[3]);
            }
            xml.Append("</NewDataSet>");
            // The kind and the XML are joined by two bars, for example EWPAPERDATA||<NewDataSet>…
            return kind + "||" + xml;
        }

        private string[] Args(string mode)
        {
            // Points the command-line arguments at this test's project copy, with the given run
            // mode.
            return TestProject.Args(m_folder, mode);
        }

        [Fact]
        public void ExamModeStartTakesThePaperAndOpensEachQuestion()
        {
            using (Teacher teacher = new Teacher())
            {
                MainInit init;
                // Run mode 3 with two questions; the second has the other type, 思考题.
                FrmMain main = teacher.Open(Args("3"), Paper("EWPAPERDATA", "demo,startup,120,工艺题", "demo,startup,60,思考题"), out init);
                try
                {
                    // The main form takes the same paper and client objects that the start-up set
                    // up, not copies.
                    Assert.Same(init.m_exampaer, main.m_exampaer);
                    Assert.Same(init.m_client, main.m_client);
                    Assert.Equal(1, main.m_exampaer.m_examflag);
                    Assert.Equal(1, main.m_exampaer.m_curexam);
                    // The time the first question requires, 120, comes from its seconds field.
                    Assert.Equal(120, main.m_exampaer.m_curtimerequire);
                    Assert.Equal("第1题", main.m_sShitiName);
                    Assert.NotNull(main.m_pointlib);
                    Assert.True(TestProject.Field<System.Windows.Forms.Timer>(main, "examtimer").Enabled);
                    Assert.True(TestProject.Field<System.Windows.Forms.Timer>(main, "mathtimer").Enabled);
                    teacher.Expect("REBIND_MSGTYPE|正常");
                }
                finally
                {
                    Stop(main);
                }
                // The second question's type makes NextExam build a FrmSikaoMain with exam type 1.
                FrmMain second = Program.NextExam(Args("3"), init);
                Assert.IsType<FrmSikaoMain>(second);
                Assert.Equal(1, second.m_nExamType);
                second.Dispose();
                // After the last question there is no form to build.
                Assert.Null(Program.NextExam(Args("3"), init));
            }
        }

        [Fact]
        public void TeacherPausesAndResumesAndTheQuestionClosesWhenTimeIsUp()
        {
            using (Teacher teacher = new Teacher())
            {
                MainInit init;
                FrmMain main = teacher.Open(Args("3"), Paper("EWPAPERDATA", "demo,startup,120,工艺题"), out init);
                try
                {
                    System.Windows.Forms.Timer examtimer = TestProject.Field<System.Windows.Forms.Timer>(main, "examtimer");
                    teacher.Send("MSGTYPE_UP_VIEWSTUTIS|");
                    teacher.Expect("MSG_PLCERRSTR|暂停");
                    // Pausing stops the exam clock and blocks the student from opening windows
                    // until the resume below.
                    Assert.False(examtimer.Enabled);
                    Assert.False(main.CanUserOpenWindows());
                    teacher.Send("MSGTYPE_DOWN_VIEWSTUTIS|");
                    teacher.Expect("MSG_PLCERRSTR|正常");
                    Assert.True(examtimer.Enabled, "resumed");

                    main.OnMenuMessage("gongyi_viewinfo");
                    FrmViewExamInfo info = Application.OpenForms.OfType<FrmViewExamInfo>().Single();
                    Assert.Equal("1", info.m_curexamnum);
                    info.Close();

                    Tick(main, "examtimer_Tick");
                    // Two seconds of slack let one tick land just after a second boundary.
                    Assert.InRange(main.m_exampaer.m_curlefttime, 118, 120);
                    // Moves the start back 140 s against a 120 s limit, so the next ticks find the
                    // time used up.
                    main.m_exampaer.m_begintime = DateTime.Now.AddSeconds(-140);
                    Tick(main, "examtimer_Tick");
                    Tick(main, "examtimer_Tick");
                    Tick(main, "examtimer_Tick");
                    Assert.True(main.IsDisposed, "time up");
                }
                finally
                {
                    Stop(main);
                }
            }
        }

        [Fact]
        public void TeacherMovesToTheNextQuestionThenEndsTheExam()
        {
            using (Teacher teacher = new Teacher())
            {
                MainInit init;
                FrmMain main = teacher.Open(Args("3"), Paper("EWPAPERDATA", "demo,startup,120,工艺题", "demo,startup,60,工艺题"), out init);
                try
                {
                    // 911 ends the current question. The window closes and score 1^ is reported.
                    teacher.Send("911|");
                    Pump(() => main.IsDisposed);
                    Assert.True(main.IsDisposed);
                    teacher.Expect("SetStudentPFScore|1^");

                    main = Program.NextExam(Args("3"), init);
                    ShowQuestion(main);
                    Assert.Equal(2, main.m_exampaer.m_curexam);
                    teacher.Send("MSGTYPE_APP_EXIT|");
                    Pump(() => main.IsDisposed);
                    Assert.True(main.IsDisposed);
                    // b_teacher_out records that the teacher closed the exam. No further question
                    // is built after it.
                    Assert.True(main.b_teacher_out);
                    teacher.Expect("SetStudentPFScore|2^");
                    Assert.Null(Program.NextExam(Args("3"), init));
                }
                finally
                {
                    Stop(main);
                }
            }
        }

        [Fact]
        public void TeacherMessagesDoTheirJobs()
        {
            using (Teacher teacher = new Teacher())
            {
                MainInit init;
                FrmMain main = teacher.Open(Args("3"), Paper("PAPERDATA", "demo,startup,600,工艺题"), out init);
                try
                {
                    teacher.Send("MSGTYPE_GOTO_SENDSHIBIAO|2");
                    teacher.Send("MSGTYPE_SENDGROUPSERVERNAME|组一");
                    teacher.Send("MSGTYPE_SENDGROUPMODE|FALSE");
                    teacher.Send("MSGTYPE_STOPOTHEREDIT|00111111111111");
                    teacher.Send("MSGTYPE_SHOWALARM|");
                    // The messages are handled during the pump. Waiting for the alarm window, the
                    // last one, lets all the asserts below see their effects.
                    Pump(() => TestProject.Field<Form>(main, "m_frmalam") != null);
                    Assert.Equal(2f, main.ShiBiao);
                    Assert.Equal("组一", main.m_unionservername);
                    Assert.Equal(UNIONMODE.UNIONMODE_UNION, main.m_unionmode);
                    // After the edit-stop message, the savekm menu entry is no longer available.
                    Assert.False(((ToolStripMenuItem)main.Tool_Strip.Items["gongyi"]).DropDownItems["savekm"].Available);
                    Assert.NotNull(TestProject.Field<Form>(main, "m_frmalam"));

                    teacher.Send("MSGTYPE_GETPOINTDATA|");
                    Assert.Contains("FIC101", teacher.Expect("MSG_BLJS||"));

                    DataSet points = new DataSet();
                    points.Tables.Add("pointdata").Columns.AddRange(new[] { new DataColumn("valuename"), new DataColumn("valuetype"), new DataColumn("valuefloat") });
                    points.Tables[0].Rows.Add("FIC101.SP", "0", "");
                    main.event_ReceiveMessage(this, new ReceiveMessageEventArgs { MsgType = MSGTYPE.MSGTYPE_MDC_LIB_POINTDATA, Data = points });
                    // The row is filled in place: FIC101.SP's current value goes into its
                    // valuefloat column as the text 50.
                    Assert.Equal("50", points.Tables[0].Rows[0]["valuefloat"]);

                    // The exam snapshot the teacher asks for comes back with the exam clock.
                    teacher.Send("MSGTYPE_SAVEEXAMPAPER|");
                    // Waits until the snapshot file, named from the student number and question 1,
                    // has been written to savekm.
                    Pump(() => File.Exists(Path.Combine(m_folder, "demo", "savekm", main.StudentNumber + "_1.sav")));
                    // SP is changed after saving so the load below can be seen to restore 50.
                    main.m_pointlib.POgs_setreal("FIC101.SP", 70f, -1);
                    teacher.Send("MSGTYPE_EXAM_PAPER|" + main.StudentNumber + "_1.sav,3725,5");
                    Pump(() => main.m_exampaer.m_pausesections == 5);
                    float sp = 0;
                    main.m_pointlib.POgs_getrealnew("FIC101.SP", -1, ref sp);
                    Assert.Equal(50f, sp);
                    // Per the assertions, 3725 sets how long ago the exam began and 5 sets the
                    // pause count. The range allows for the delay before this check.
                    Assert.InRange((DateTime.Now - main.m_exampaer.m_begintime).TotalSeconds, 3724, 3730);
                }
                finally
                {
                    Stop(main);
                }
            }
        }

        [Fact]
        public void StudentDetailsScoresAndFiredAccidentsGoToTheTeacher()
        {
            using (Teacher teacher = new Teacher())
            {
                MainInit init;
                FrmMain main = teacher.Open(Args("3"), Paper("EWPAPERDATA", "demo,startup,120,工艺题", "demo,startup,60,工艺题"), out init);
                try
                {
                    // Sent by the student station on its own when the exam opens.
                    teacher.Expect("SetStudentName|");
                    teacher.Expect("SetStudentIPStr|");

                    DataSet fired = new DataSet();
                    fired.Tables.Add("info").Columns.Add("事故名称");
                    fired.Tables[0].Rows.Add("进料中断");
                    main.m_ac_scrip.SendAccident(fired);
                    Assert.Contains("进料中断", teacher.Expect("MSGTYPE_EXECUTE_XIMU||"));

                    // One scoring step reached, then the student moves on: the score goes out.
                    main.m_pointlib.POgs_setreal("XV103.OP", 1f, -1);
                    Tick(main.m_pingfenfrm, "pftimer_Tick");
                    main.GotoNextExam();
                    // The last field, 15, is the same score kept as TotalScore in the exam data.
                    Assert.Equal("SetStudentScore|demo;startup;30;1;50;15", teacher.Expect("SetStudentScore|"));
                    Assert.Equal("15", main.CurrentExamData.Tables["TotalState"].Rows[0]["TotalScore"]);

                    // The teacher station drops the link; the server check links again and the
                    // details and scores are sent once more.
                    main = Program.NextExam(Args("3"), init);
                    ShowQuestion(main);
                    teacher.Drop();
                    // Gives the program time to see the link drop before the server check ticks.
                    Thread.Sleep(200);
                    Tick(main, "CheckServerTimer_Tick");
                    // The check links again, and the teacher accepts the new connection before
                    // expecting the resent name and score.
                    teacher.Accept();
                    teacher.Expect("SetStudentName|");
                    teacher.Expect("SetStudentScore|demo;startup;30;1;50;15");
                }
                finally
                {
                    Stop(main);
                }
            }
        }

        [Fact]
        public void TeacherExitEndsALinkedTrainingStation()
        {
            using (Teacher teacher = new Teacher())
            {
                // Run mode 2 as Program.Main starts it: linked to the teacher, with no paper.
                GlobalClass.RunTimeModel = true;
                // Builds the form for run mode 2 with no paper, as the comment above says.
                FrmMain main = Program.CreateMain(Args("2"));
                main.TeacherIP = teacher.Address;
                MainInit init = Program.Connect(main);
                teacher.Accept();
                // Join is private and static, so it is called by reflection with the form and its
                // start-up data.
                typeof(Program).GetMethod("Join", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { main, init });
                main.Show();
                try
                {
                    teacher.Send("MSGTYPE_APP_EXIT|");
                    // Pump returns whether the condition held, so a timeout fails here.
                    Assert.True(Pump(() => main.IsDisposed));
                }
                finally
                {
                    Stop(main);
                }
            }
        }

        [Fact]
        public void DemoLicenceKeepsItsLimitsInRunMode4()
        {
            using (Teacher teacher = new Teacher())
            {
                MainInit init;
                FrmMain main = teacher.Open(Args("4"), Paper("PAPERDATA", "demo,startup,600,工艺题"), out init);
                try
                {
                    // Pay type 0 is the demo licence that run mode 4 checks.
                    Assert.Equal("0", main.m_client.sWT_PayType);
                    Assert.True(TestProject.Field<System.Windows.Forms.Timer>(main, "dogTimer").Enabled);
                    System.Windows.Forms.Timer pay = TestProject.Field<System.Windows.Forms.Timer>(main, "Pay_Timer");
                    Assert.True(pay.Enabled);
                    Tick(main, "Pay_Timer_Tick");
                    // One tick of Pay_Timer stops it without forcing the student out.
                    Assert.False(pay.Enabled);
                    Assert.False(main.force_out);
                }
                finally
                {
                    Stop(main);
                }
            }
        }
    }
}
