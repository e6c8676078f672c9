using System;
using System.Collections.Concurrent;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using IxreVio;
using NetWorkingLib;
using Xunit;

namespace IxreVio.Tests
{
    /// <summary>The teacher station: a TcpListener on 127.0.0.1 that reads what the student sends.</summary>
    public sealed class Teacher : IDisposable
    {
        private readonly TcpListener m_listener = new TcpListener(IPAddress.Loopback, 0);
        private TcpClient m_client;
        private StreamWriter m_writer;
        private readonly ConcurrentQueue<string> m_lines = new ConcurrentQueue<string>();

        public Teacher()
        {
            m_listener.Start();
        }

        public string Address
        {
            get { return "127.0.0.1:" + ((IPEndPoint)m_listener.LocalEndpoint).Port; }
        }

        public void Accept()
        {
            m_client = m_listener.AcceptTcpClient();
            m_writer = new StreamWriter(m_client.GetStream(), new UTF8Encoding(false));
            m_writer.NewLine = "\n";
            m_writer.AutoFlush = true;
            StreamReader reader = new StreamReader(m_client.GetStream(), new UTF8Encoding(false));
            Thread t = new Thread(() =>
            {
                try
                {
                    string line;
                    while ((line = reader.ReadLine()) != null) m_lines.Enqueue(line);
                }
                catch (Exception) { }
            });
            t.IsBackground = true;
            t.Start();
        }

        public void Drop()
        {
            m_client.Close();
        }

        public void Send(string line)
        {
            m_writer.WriteLine(line);
        }

        /// <summary>The next line the student sent that starts with prefix (earlier lines are skipped).</summary>
        public string Expect(string prefix)
        {
            string found = null;
            Issue9Tests.Pump(() =>
            {
                string line;
                while (found == null && m_lines.TryDequeue(out line))
                    if (line.StartsWith(prefix)) found = line;
                return found != null;
            });
            Assert.True(found != null, "teacher did not get " + prefix);
            return found;
        }

        public void Dispose()
        {
            if (m_client != null) m_client.Close();
            m_listener.Stop();
        }
    }

    public class Issue9Tests
    {
        public static void Pump(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>A teacher line that carries a paper; each question is "工艺,项目,秒,类型".</summary>
        private static string Paper(string kind, params string[] questions)
        {
            StringBuilder xml = new StringBuilder("<NewDataSet>");
            for (int i = 0; i < questions.Length; i++)
            {
                string[] q = questions[i].Split(',');
                xml.AppendFormat("<paper><ID>{0}</ID><试卷ID>{0}</试卷ID><试题类型>{4}</试题类型><运行风格>1</运行风格><工艺>{1}</工艺>"
                    + "<项目>{2}</项目><路径></路径><权重>50</权重><完成时间>{3}</完成时间><试题名称>第{0}题</试题名称></paper>",
                    i + 1, q[0], q[1], q[2], q[3]);
            }
            xml.Append("</NewDataSet>");
            return kind + "||" + xml;
        }

        private static string[] Args(string mode)
        {
            return new[] { TestProject.Folder, "demo", "startup", mode };
        }

        /// <summary>The start as Program.Main runs it in an exam mode: link, paper, first question.</summary>
        private static FrmMain OpenFirst(Teacher teacher, string mode, string paper, out MainInit init, Action<MainInit> beforeShow = null)
        {
            GlobalClass.RunTimeModel = true;
            FrmMain start = Program.CreateMain(Args(mode));
            start.TeacherIP = teacher.Address;
            init = Program.Connect(start);
            teacher.Accept();
            teacher.Send(paper);
            MainInit i = init;
            Pump(() => i.m_exampaer.m_bepaperok);
            FrmMain main = Program.NextExam(Args(mode), init);
            if (beforeShow != null) beforeShow(init);
            Show(main);
            return main;
        }

        /// <summary>Shows a question window, pressing 开始考试 on the FrmGotoExam dialog it may open.</summary>
        private static void Show(FrmMain main)
        {
            System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer();
            closer.Interval = 100;
            closer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                    if (f is FrmGotoExam) f.Close();
            };
            closer.Start();
            main.Show();
            closer.Dispose();
        }

        private static void Tick(object form, string handler)
        {
            form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .Invoke(form, new object[] { null, EventArgs.Empty });
        }

        /// <summary>Removes what the program writes into project/ during an exam.</summary>
        private static void Clean(FrmMain main)
        {
            File.Delete(Path.Combine(TestProject.Folder, "currentexam.xml"));
            string savekm = Path.Combine(TestProject.Folder, "demo", "savekm");
            if (!Directory.Exists(savekm)) return;
            foreach (string f in Directory.GetFiles(savekm, main.StudentNumber + "_*")) File.Delete(f);
            if (Directory.GetFileSystemEntries(savekm).Length == 0) Directory.Delete(savekm);
        }

        private static void Stop(FrmMain main)
        {
            if (!main.IsDisposed) TestProject.Stop(main);
        }

        [Fact]
        public void ExamModeStartTakesThePaperAndOpensEachQuestion()
        {
            using (Teacher teacher = new Teacher())
            {
                MainInit init;
                FrmMain main = OpenFirst(teacher, "3", Paper("EWPAPERDATA", "demo,startup,120,工艺题", "demo,startup,60,思考题"), out init);
                try
                {
                    Assert.Same(init.m_exampaer, main.m_exampaer);
                    Assert.Same(init.m_client, main.m_client);
                    Assert.Equal(1, main.m_exampaer.m_examflag);
                    Assert.Equal(1, main.m_exampaer.m_curexam);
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
                FrmMain second = Program.NextExam(Args("3"), init);
                Assert.IsType<FrmSikaoMain>(second);
                Assert.Equal(1, second.m_nExamType);
                second.Dispose();
                Assert.Null(Program.NextExam(Args("3"), init));
                Clean(second);
            }
        }

        [Fact]
        public void TeacherPausesAndResumesAndTheQuestionClosesWhenTimeIsUp()
        {
            using (Teacher teacher = new Teacher())
            {
                MainInit init;
                FrmMain main = OpenFirst(teacher, "3", Paper("EWPAPERDATA", "demo,startup,120,工艺题"), out init);
                try
                {
                    System.Windows.Forms.Timer examtimer = TestProject.Field<System.Windows.Forms.Timer>(main, "examtimer");
                    teacher.Send("MSGTYPE_UP_VIEWSTUTIS|");
                    teacher.Expect("MSG_PLCERRSTR|暂停");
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
                    Assert.InRange(main.m_exampaer.m_curlefttime, 118, 120);
                    main.m_exampaer.m_begintime = DateTime.Now.AddSeconds(-140);
                    Tick(main, "examtimer_Tick");
                    Tick(main, "examtimer_Tick");
                    Tick(main, "examtimer_Tick");
                    Assert.True(main.IsDisposed, "time up");
                }
                finally
                {
                    Stop(main);
                    Clean(main);
                }
            }
        }

        [Fact]
        public void TeacherMovesToTheNextQuestionThenEndsTheExam()
        {
            using (Teacher teacher = new Teacher())
            {
                MainInit init;
                FrmMain main = OpenFirst(teacher, "3", Paper("EWPAPERDATA", "demo,startup,120,工艺题", "demo,startup,60,工艺题"), out init);
                try
                {
                    teacher.Send("911|");
                    Pump(() => main.IsDisposed);
                    Assert.True(main.IsDisposed);
                    teacher.Expect("SetStudentPFScore|1^");

                    main = Program.NextExam(Args("3"), init);
                    Show(main);
                    Assert.Equal(2, main.m_exampaer.m_curexam);
                    teacher.Send("MSGTYPE_APP_EXIT|");
                    Pump(() => main.IsDisposed);
                    Assert.True(main.IsDisposed);
                    Assert.True(main.b_teacher_out);
                    teacher.Expect("SetStudentPFScore|2^");
                    Assert.Null(Program.NextExam(Args("3"), init));
                }
                finally
                {
                    Stop(main);
                    Clean(main);
                }
            }
        }

        [Fact]
        public void TeacherMessagesDoTheirJobs()
        {
            using (Teacher teacher = new Teacher())
            {
                MainInit init;
                FrmMain main = OpenFirst(teacher, "3", Paper("PAPERDATA", "demo,startup,600,工艺题"), out init);
                try
                {
                    teacher.Send("MSGTYPE_GOTO_SENDSHIBIAO|2");
                    teacher.Send("MSGTYPE_SENDGROUPSERVERNAME|组一");
                    teacher.Send("MSGTYPE_SENDGROUPMODE|FALSE");
                    teacher.Send("MSGTYPE_STOPOTHEREDIT|00111111111111");
                    teacher.Send("MSGTYPE_SHOWALARM|");
                    Pump(() => TestProject.Field<Form>(main, "m_frmalam") != null);
                    Assert.Equal(2f, main.ShiBiao);
                    Assert.Equal("组一", main.m_unionservername);
                    Assert.Equal(UNIONMODE.UNIONMODE_UNION, main.m_unionmode);
                    Assert.False(((ToolStripMenuItem)main.Tool_Strip.Items["gongyi"]).DropDownItems["savekm"].Available);
                    Assert.NotNull(TestProject.Field<Form>(main, "m_frmalam"));

                    teacher.Send("MSGTYPE_GETPOINTDATA|");
                    Assert.Contains("FIC101", teacher.Expect("MSG_BLJS||"));
                    teacher.Send("MSGTYPE_GETTXTLIST|");
                    teacher.Expect("MSG_KMLIST||");

                    DataSet points = new DataSet();
                    points.Tables.Add("pointdata").Columns.AddRange(new[] { new DataColumn("valuename"), new DataColumn("valuetype"), new DataColumn("valuefloat") });
                    points.Tables[0].Rows.Add("FIC101.SP", "0", "");
                    main.event_ReceiveMessage(this, new ReceiveMessageEventArgs { MsgType = MSGTYPE.MSGTYPE_MDC_LIB_POINTDATA, Data = points });
                    Assert.Equal("50", points.Tables[0].Rows[0]["valuefloat"]);

                    // The exam snapshot the teacher asks for comes back with the exam clock.
                    teacher.Send("MSGTYPE_SAVEEXAMPAPER|");
                    Pump(() => File.Exists(Path.Combine(TestProject.Folder, "demo", "savekm", main.StudentNumber + "_1.sav")));
                    main.m_pointlib.POgs_setreal("FIC101.SP", 70f, -1);
                    teacher.Send("MSGTYPE_EXAM_PAPER|" + main.StudentNumber + "_1.sav,3725,5");
                    Pump(() => main.m_exampaer.m_pausesections == 5);
                    float sp = 0;
                    main.m_pointlib.POgs_getrealnew("FIC101.SP", -1, ref sp);
                    Assert.Equal(50f, sp);
                    Assert.InRange((DateTime.Now - main.m_exampaer.m_begintime).TotalSeconds, 3724, 3730);
                }
                finally
                {
                    Stop(main);
                    Clean(main);
                }
            }
        }

        [Fact]
        public void StudentDetailsScoresAndFiredAccidentsGoToTheTeacher()
        {
            using (Teacher teacher = new Teacher())
            {
                MainInit init;
                FrmMain main = OpenFirst(teacher, "3", Paper("EWPAPERDATA", "demo,startup,120,工艺题", "demo,startup,60,工艺题"), out init);
                try
                {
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
                    Assert.Equal("SetStudentScore|demo;startup;30;1;50;15", teacher.Expect("SetStudentScore|"));
                    Assert.Equal("15", main.CurrentExamData.Tables["TotalState"].Rows[0]["TotalScore"]);

                    // The teacher station drops the link; the server check links again and the
                    // details and scores are sent once more.
                    main = Program.NextExam(Args("3"), init);
                    Show(main);
                    teacher.Drop();
                    Thread.Sleep(200);
                    Tick(main, "CheckServerTimer_Tick");
                    teacher.Accept();
                    teacher.Expect("SetStudentName|");
                    teacher.Expect("SetStudentScore|demo;startup;30;1;50;15");
                }
                finally
                {
                    Stop(main);
                    Clean(main);
                }
            }
        }

        [Fact]
        public void DemoLicenceKeepsItsLimitsInRunMode4()
        {
            using (Teacher teacher = new Teacher())
            {
                MainInit init;
                FrmMain main = OpenFirst(teacher, "4", Paper("PAPERDATA", "demo,startup,600,工艺题"), out init);
                try
                {
                    Assert.Equal("0", main.m_client.sWT_PayType);
                    Assert.True(TestProject.Field<System.Windows.Forms.Timer>(main, "dogTimer").Enabled);
                    System.Windows.Forms.Timer pay = TestProject.Field<System.Windows.Forms.Timer>(main, "Pay_Timer");
                    Assert.True(pay.Enabled);
                    Tick(main, "Pay_Timer_Tick");
                    Assert.False(pay.Enabled);
                    Assert.False(main.force_out);
                }
                finally
                {
                    Stop(main);
                    Clean(main);
                }
            }
        }
    }
}
