/*
 * Tests group operation: choosing server, stand-alone or workstation through the FrmUnion dialog,
 * joining a group from an exam paper at start, and the link to a 3D scene over TCP. Choose drives
 * the modal dialog with a timer that fires while OnCommand is blocked. Steps tells whether a
 * mathtimer tick applies a queued setinfo write. Drop pulls the private connection-drop handler
 * off the peer control so a test can raise it. Each test starts a FrmMain and stops it in finally,
 * and a test that changes the project deletes its copy there too.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using AxEsCStudentLib;
using IxreVio;
using NetWorkingLib;
using Xunit;
using static IxreVio.Tests.TestProject;

namespace IxreVio.Tests
{
    public class GroupOperationTests
    {
        /// <summary>Opens 联合操作模式 through its text command and presses 确定 with the given choice.</summary>
        private static void Choose(FrmMain main, string choice, string name)
        {
            // The timer is started before OnCommand because the dialog is modal: its ticks run
            // inside the dialog's message loop, and pressing bu_ok there is what lets OnCommand
            // return.
            Timer ok = new Timer();
            ok.Interval = 50;
            ok.Tick += delegate
            {
                // ToArray takes a snapshot because pressing bu_ok closes the form, which changes
                // Application.OpenForms during the loop.
                foreach (FrmUnion f in Application.OpenForms.OfType<FrmUnion>().ToArray())
                {
                    TestProject.Field<RadioButton>(f, choice).Checked = true;
                    TestProject.Field<TextBox>(f, "text_name").Text = name;
                    TestProject.Field<Button>(f, "bu_ok").PerformClick();
                }
            };
            ok.Start();
            main.OnCommand("gongyi_lianhecaozuo");
            // Disposed once OnCommand returns, so the timer cannot press a dialog opened by a
            // later call.
            ok.Dispose();
        }

        /// <summary>Whether one model tick steps the model: only a stepping tick applies the script engine's writes.</summary>
        private static bool Steps(FrmMain main)
        {
            // The setpoint starts at 50, so reading 61 afterwards can only come from the queued
            // write.
            main.m_pointlib.POgs_setreal("FIC101.SP", 50f, -1);
            DataTable setinfo = TestProject.Field<DataSet>(main, "m_ac_dataset").Tables["setinfo"];
            // A row holds the point name, then the value as text.
            setinfo.Rows.Add("FIC101.SP", "61");
            Tick(main, "mathtimer_Tick");
            // Clearing keeps a row that a non-stepping tick left behind from being applied by a
            // later tick.
            setinfo.Clear();
            float sp = 0;
            main.m_pointlib.POgs_getrealnew("FIC101.SP", -1, ref sp);
            // A tick that does not step leaves 50, so the result is false.
            return sp == 61f;
        }

        private static EventHandler Drop(AxEsCStudent peer)
        {
            // Returns the delegate held in the private field behind OnConnectionDrop, with all its
            // subscribed handlers, or null when none is subscribed.
            return (EventHandler)typeof(AxEsCStudent).GetField("OnConnectionDrop", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(peer);
        }

        [Fact]
        public void GroupDialogStartsAServerJoinsAsWorkstationAndRejoinsOnDrop()
        {
            FrmMain main = TestProject.Start();
            try
            {
                AxEsCStudent peer = TestProject.Field<AxEsCStudent>(main, "EsCStudent1");
                // Each later Choose switches from the mode set before it, so the order server,
                // stand-alone, workstation is part of the test.
                Choose(main, "rb_server", "组一");
                Assert.Equal(UNIONMODE.SERVER, main.m_unionmode);
                Assert.Equal("组一", main.m_unionservername);
                Assert.True(Steps(main), "the group server steps the model");

                Choose(main, "rb_individual", "");
                Assert.Equal(UNIONMODE.NONE, main.m_unionmode);
                Assert.True(Steps(main), "stand-alone steps the model");

                Choose(main, "rb_client", "组二");
                Assert.Equal(UNIONMODE.CLIENT, main.m_unionmode);
                Assert.Equal("组二", main.m_unionservername);
                Assert.False(Steps(main), "a workstation takes the model from its server");

                // Raises the handler with the peer as sender; afterwards m_unionstring must name
                // 组二, the group chosen last.
                Drop(peer)(peer, EventArgs.Empty);
                Assert.Equal("正在连接操作组：组二", main.m_unionstring);
            }
            finally
            {
                TestProject.Stop(main);
            }
        }

        [Fact]
        public void GroupPaperJoinsTheGroupAtStartWithOneHandlerPerEvent()
        {
            // The exam writes the paper into the project: the test works on a copy.
            string dir = TestProject.Copy();
            using (Teacher teacher = new Teacher())
            {
                MainInit init;
                // The paper is a single question; the callback runs while that question is open
                // and must leave it in workstation mode.
                FrmMain main = teacher.Open(TestProject.Args(dir, "3"), "PFPAPERDATA||<NewDataSet><paper><ID>1</ID><试卷ID>1</试卷ID><试题类型>工艺题</试题类型><运行风格>1</运行风格>"
                    + "<工艺>demo</工艺><项目>startup</项目><路径></路径><权重>100</权重><完成时间>600</完成时间><试题名称>第1题</试题名称></paper></NewDataSet>", out init,
                    question =>
                    {
                        // The group name is sent before the mode; the wait that follows expects
                        // FALSE to end in UNIONMODE.CLIENT.
                        teacher.Send("MSGTYPE_SENDGROUPSERVERNAME|组一");
                        teacher.Send("MSGTYPE_SENDGROUPMODE|FALSE");
                        Pump(() => question.m_unionmode == UNIONMODE.CLIENT);
                    });
                try
                {
                    AxEsCStudent peer = TestProject.Field<AxEsCStudent>(main, "EsCStudent1");
                    Assert.Equal("组一", main.m_unionservername);
                    Assert.Equal("正在连接操作组：组一", main.m_unionstring);
                    // Exactly one handler on the drop event means joining at start subscribed it
                    // once; a second subscription would make one drop run the handler twice.
                    Assert.Single(Drop(peer).GetInvocationList());
                    Assert.False(Steps(main), "a workstation takes the model from its server");
                }
                finally
                {
                    TestProject.Stop(main);
                    Directory.Delete(dir, true);
                }
            }
        }

        [Fact]
        public void ThreeDServerExchangesPointsCommandsAndChat()
        {
            string root = TestProject.Copy();
            // Binding to port 0 lets the system pick a free port, which is read and released so
            // the program can listen on it.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            string g3d = Path.Combine(root, "demo", "G3D");
            Directory.CreateDirectory(Path.Combine(g3d, "config"));
            // The first line is the port and each following line names a scene point; here
            // FIC101.PV is the only one.
            File.WriteAllText(Path.Combine(g3d, "ServerConfig.dat"), port + "\nFIC101.PV\n");
            File.WriteAllText(Path.Combine(root, "scene.ini"), "[project]\nname=demo\n");
            string ids = Path.Combine(Application.StartupPath, "p3d_id.txt");
            // Lives in the startup folder outside the copy, so it is deleted separately in
            // finally; the chat test expects its first line as the recipient.
            File.WriteAllText(ids, "现场操作员\r\n", Encoding.GetEncoding("GB2312"));
            FrmMain main = StartOn(root, "1", "p3d=3", "panda=0", "p3dini=" + Path.Combine(root, "scene.ini"));
            try
            {
                Assert.Equal("[project]\nname=demo\n", File.ReadAllText(Path.Combine(g3d, "config", "Project.ini")));
                using (TcpClient scene = new TcpClient("127.0.0.1", port))
                {
                    // With a 5 s timeout, a server that sends nothing ends the test with an
                    // exception rather than a hang.
                    scene.ReceiveTimeout = 5000;
                    StreamReader from = new StreamReader(scene.GetStream(), new UTF8Encoding(false));
                    // Newline "\n" and AutoFlush send each WriteLine to the server at once,
                    // without a BOM.
                    StreamWriter to = new StreamWriter(scene.GetStream(), new UTF8Encoding(false));
                    to.NewLine = "\n";
                    to.AutoFlush = true;
                    Func<string, string> next = prefix =>
                    {
                        string line;
                        // Lines with other prefixes, such as point updates during a command, are
                        // skipped.
                        while (!(line = from.ReadLine()).StartsWith(prefix)) { }
                        return line;
                    };
                    object panda = TestProject.Field<object>(main, "axPandaServerAcx1");
                    // Until the server holds a writer for this connection, nothing it sends can
                    // reach the scene.
                    Pump(() => TestProject.Field<StreamWriter>(panda, "m_writer") != null);

                    // DCS -> scene: every scene point goes out once, then on change.
                    float pv = 0;
                    main.m_pointlib.POgs_getrealnew("FIC101.PV", -1, ref pv);
                    Tick(main, "timer_PandaServer_Tick");
                    // The expected text uses the invariant culture, so the decimal mark is always
                    // a dot.
                    Assert.Equal("POINT|FIC101.PV|" + pv.ToString(System.Globalization.CultureInfo.InvariantCulture), next("POINT|"));

                    // scene -> DCS: the value goes into the point library on the next tick.
                    to.WriteLine("POINT|FIC101.PV|42.5");
                    // The received value is only stored in m_PandaServer_Point here; the next tick
                    // writes it to the point library.
                    Pump(() => main.m_PandaServer_Point["FIC101.PV"].value == 42.5f);
                    Tick(main, "timer_PandaServer_Tick");
                    main.m_pointlib.POgs_getrealnew("FIC101.PV", -1, ref pv);
                    Assert.Equal(42.5f, pv);
                    // The same value again changes nothing; the model's next change goes out.
                    to.WriteLine("POINT|FIC101.PV|42.5");
                    Pump(() => main.m_PandaServer_Point["FIC101.PV"].refresh);
                    Tick(main, "timer_PandaServer_Tick");
                    main.m_pointlib.POgs_setreal("FIC101.PV", 50f, -1);
                    Tick(main, "timer_PandaServer_Tick");
                    // 50f formats as "50", with no decimal part.
                    Assert.Equal("POINT|FIC101.PV|50", next("POINT|"));

                    // A scene command reaches OnCommand: the freeze is told back to the scene.
                    to.WriteLine("CMD|0|gongyi_block");
                    // gongyi_block stops mathtimer, so its Enabled flag shows the command reached
                    // OnCommand.
                    Pump(() => !TestProject.Field<Timer>(main, "mathtimer").Enabled);
                    Assert.Equal("CMD|0|1||gongyi_block", next("CMD|"));

                    // Chat both ways through Frm3DMessage, to the recipient of p3d_id.txt.
                    Frm3DMessage chat = main.f_3d_message;
                    TestProject.Field<TextBox>(chat, "text_input").Text = "收到";
                    TestProject.Field<Button>(chat, "bu_send").PerformClick();
                    // The format is MSG|sender|recipient|text; the recipient comes from
                    // p3d_id.txt.
                    Assert.Equal("MSG|中控室操作员|现场操作员|收到", next("MSG|"));
                    to.WriteLine("MSG|现场操作员|中控室操作员|阀门已开");
                    TextBox history = TestProject.Field<TextBox>(chat, "text_history");
                    Pump(() => history.Text.Contains("现场操作员->中控室操作员：阀门已开"));
                    Assert.Contains("现场操作员->中控室操作员：阀门已开", history.Text);
                }
            }
            finally
            {
                TestProject.Stop(main);
                File.Delete(ids);
                Directory.Delete(root, true);
            }
        }
    }
}
