/*
 * Drives the program end to end against a teacher station that the test plays over a local TCP
 * link. Accidents arrive either as a data set sent live or inside an exam paper opened through
 * Program.NextExam. In each case the test stops the model's own timer, steps the model with Tick
 * and reads points with Value. It also checks that the student reports the loaded accidents back
 * as MSGTYPE_EXECUTE_XIMU data sets. Both tests read demo/accident.xml under TestProject.Folder.
 */
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using IxreVio;
using NetWorkingLib;
using Xunit;
using static IxreVio.Tests.TestProject;

namespace IxreVio.Tests
{
    public class AccidentScriptTests
    {
        // The sample accidents: 1 holds FIC101.PV at 95 from its load on; 2 sets TI102.PV to 130
        // once GetValue("FIC101.PV") is above 90.
        static DataSet Accidents()
        {
            DataSet ds = new DataSet();
            ds.ReadXml(Path.Combine(TestProject.Folder, "demo", "accident.xml"));
            return ds;
        }

        // Lets the scripts' one-second timers run once, then steps the model.
        static void WaitAndTick(FrmMain main)
        {
            // WinForms timers fire only while messages are dispatched on this thread, so DoEvents
            // runs for 1.1 s, a margin over the one-second period, before the model steps.
            DateTime end = DateTime.Now.AddMilliseconds(1100);
            while (DateTime.Now < end)
                Application.DoEvents();
            Tick(main);
        }

        [Fact]
        public void AccidentsFromTheTeacherAreReportedAndFireAtOnceOrOnTheirCondition()
        {
            // Port 0 lets the system choose a free port, which is read back from LocalEndpoint for
            // the client's connect string.
            TcpListener teacher = new TcpListener(IPAddress.Loopback, 0);
            teacher.Start();
            FrmMain main = TestProject.Start();
            try
            {
                // With mathtimer stopped, the model advances only on the test's Tick calls, so
                // each assertion follows a known number of steps.
                TestProject.Field<Timer>(main, "mathtimer").Stop();
                NetClient client = new NetClient();
                client.ReceiveMessage += new MessageReceiveHandler(main.event_ReceiveMessage);
                client.ConnectString = "127.0.0.1:" + ((IPEndPoint)teacher.LocalEndpoint).Port;
                main.m_client = client;
                using (TcpClient link = teacher.AcceptTcpClient())
                {
                    StreamWriter writer = new StreamWriter(link.GetStream(), new UTF8Encoding(false));
                    StreamReader reader = new StreamReader(link.GetStream(), new UTF8Encoding(false));
                    StringWriter xml = new StringWriter();
                    Accidents().WriteXml(xml, XmlWriteMode.WriteSchema);
                    // The message field stays empty and the data set goes in the third field,
                    // escaped the way NetClient.Escape does it. Backslashes are replaced first;
                    // otherwise the backslash added before a '|' would be doubled.
                    writer.Write("MSGTYPE_SENDREFTXTDATA||" + xml.ToString().Replace("\\", "\\\\").Replace("|", "\\|")
                        .Replace("\n", "\\n").Replace("\r", "\\r") + "\n");
                    writer.Flush();

                    // The student answers through SendDataSet, hence the empty field between the
                    // two bars of its report.
                    Assert.True(Pump(() => link.Available > 0));
                    string report = reader.ReadLine();
                    Assert.StartsWith("MSGTYPE_EXECUTE_XIMU||", report);
                    Assert.Contains("进料流量高", report);
                    Assert.Contains("反应器超温", report);

                    // Before any tick the point still holds its project value. One tick applies
                    // accident 1, while accident 2 still waits for its condition.
                    Assert.Equal(50f, Value(main, "FIC101.PV"));
                    Tick(main);
                    Assert.Equal(95f, Value(main, "FIC101.PV"));
                    Assert.Equal(75f, Value(main, "TI102.PV"));
                    // The condition reads FIC101.PV as the next tick brings it in; the script then sets
                    // TI102.PV, and keeps setting it after the trainee puts it back.
                    WaitAndTick(main);
                    WaitAndTick(main);
                    Assert.Equal(130f, Value(main, "TI102.PV"));
                    // Writing 75 straight into the point library stands for the trainee resetting
                    // the point; the next step shows 130 again.
                    main.m_pointlib.POgs_setreal("TI102.PV", 75f, -1);
                    WaitAndTick(main);
                    Assert.Equal(130f, Value(main, "TI102.PV"));
                }
            }
            finally
            {
                TestProject.Stop(main);
                teacher.Stop();
            }
        }

        [Fact]
        public void QuestionAccidentsRunWhenTheQuestionOpensAndTheRandomOneWithinItsTime()
        {
            // The teacher's paper: one question of 1 s and, in table accident, its faults
            // (ParentID): the sample ones and a random one (type 5) that writes a decimal; table
            // randomnum gives the question one random time, so the draw is its one second.
            DataSet paper = new DataSet();
            DataTable questions = paper.Tables.Add("paper");
            foreach (string c in new[] { "ID", "试卷ID", "试题类型", "运行风格", "工艺", "项目", "路径", "权重", "完成时间", "试题名称" })
                questions.Columns.Add(c);
            questions.Rows.Add("1", "1", "工艺题", "1", "demo", "startup", "", "100", "1", "第1题");
            // Copying the sample's info table keeps its columns and rows, so the sample accidents
            // become faults of question 1 beside the added random one.
            DataTable accident = Accidents().Tables["info"].Copy();
            accident.TableName = "accident";
            accident.Rows.Add("3", "1", "液位计漂移", "仪表故障", "", "", "SetValue(\"LI104.PV\",12.5);", "5", "");
            paper.Tables.Add(accident);
            DataTable random = paper.Tables.Add("randomnum");
            random.Columns.Add("num");
            random.Columns.Add("ParentID");
            random.Rows.Add("1", "1");
            using (Teacher teacher = new Teacher())
            {
                MainInit init = new MainInit();
                init.m_client = new NetClient();
                init.m_client.ConnectString = teacher.Address;
                teacher.Accept();
                init.m_exampaer.PaperData = paper;
                init.m_exampaer.m_curexam = 0;

                GlobalClass.RunTimeModel = true;
                // NextExam opens question 1 from the paper held by init, with init.m_client as its
                // link to the teacher.
                FrmMain main = Program.NextExam(new[] { TestProject.Folder, "demo", "startup", "1" }, init);
                main.Show();
                try
                {
                    TestProject.Field<Timer>(main, "mathtimer").Stop();
                    Tick(main);
                    Assert.Equal(95f, Value(main, "FIC101.PV"));
                    // Drawn at second 1, the random accident runs on the next tick.
                    Tick(main);
                    Assert.Equal(12.5f, Value(main, "LI104.PV"));
                    string report;
                    // Reports for the sample accidents can arrive first, so the loop reads until
                    // the one naming the random accident, which also names the question and its
                    // process condition.
                    do report = teacher.Expect("MSGTYPE_EXECUTE_XIMU||"); while (!report.Contains("液位计漂移"));
                    Assert.Contains("<试题名称>第1题</试题名称>", report);
                    Assert.Contains("<工艺工况>demo-startup</工艺工况>", report);
                }
                finally
                {
                    // Stop sits in finally so the form closes even when an assertion fails; the
                    // Teacher is disposed afterwards by the using block.
                    TestProject.Stop(main);
                }
            }
        }
    }
}
