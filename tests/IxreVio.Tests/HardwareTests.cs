/*
 * Tests the hardware side: serial keyboard and keypad, the hardware, OPC and ModBus menu, the
 * operation report, the TCP point server and a plugin window loaded from a DLL. Ask and AskOnce
 * form the point server's client: AskOnce packs an IxreVio.Message, sends it and reads until the
 * server closes, pumping the window thread meanwhile, and Ask retries it after a reset. The plugin
 * test compiles a MainFrm subclass at run time and opens it through OnCommand.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using IxreVio;
using Microsoft.CSharp;
using Xunit;
using static IxreVio.Tests.TestProject;

namespace IxreVio.Tests
{
    public class HardwareTests
    {
        [Fact]
        public void SerialKeyboardFromTheCommandLineAcknowledgesOnBeepAndRunsItsButtonCommand()
        {
            FrmMain main = Start("1", "com=ttyIX0", "key=1");
            try
            {
                // keydefines-cs3000.xml is loaded at start; codes are frame bytes 4-5.
                Assert.Equal(13, TestProject.Field<Hashtable>(main, "m_keydefines").Count);
                Assert.Equal(0f, Value(main, "PI105.PVALDB"));
                // Before the key PI105.PVALDB is 0; the key code 0x0102 raises it to 1.
                main.SerialKeyDown(0x0102);
                Assert.Equal(1f, Value(main, "PI105.PVALDB"));
                // BUTTON1: row 1 of Env\serialdefine.xml opens the display "main".
                main.SerialKeyDown(0x0201);
                // The window shown through m_frmg takes the display name as its caption.
                Assert.Equal("main", main.m_frmg.Text);
            }
            finally
            {
                TestProject.Stop(main);
            }
        }

        [Fact]
        public void SerialKeyboardKeyDoesNotWaitForTheWindowWhileItClosesThePort()
        {
            FrmMain main = Start("1", "com=ttyIX0", "key=1");
            try
            {
                // The port's thread raises a key while the window waits for that thread, as
                // closing the port does.
                Thread serial = new Thread(() => main.SerialKeyDown(0x0102));
                // A background thread cannot keep the test process alive if it stays blocked.
                serial.IsBackground = true;
                serial.Start();
                bool done = serial.Join(5000);
                // Only now does the window thread pump, so work that SerialKeyDown queued for the
                // window runs here.
                Pump(() => Value(main, "PI105.PVALDB") == 1f);
                Assert.True(done, "the serial thread waits for the window");
                Assert.Equal(1f, Value(main, "PI105.PVALDB"));
            }
            finally
            {
                TestProject.Stop(main);
            }
        }

        [Fact]
        public void SerialKeypadTakesItsDigitKeys()
        {
            FrmMain main = Start("1", "com=ttyIX0", "key=3");
            try
            {
                // keydefines-ia.xml: the digit 0 is code 288; it is typed where the focus is (an X
                // server without a window manager has no window to type into).
                Assert.Null(Record.Exception(() => main.SerialKeyDown(288)));
            }
            finally
            {
                TestProject.Stop(main);
            }
        }

        [Fact]
        public void HardwarePanelOpcAndModbusConnectAndDisconnectFromTheMenu()
        {
            FrmMain main = Start();
            try
            {
                // demo\hardware.txt names the hardware panel.
                ToolStripMenuItem menu = (ToolStripMenuItem)main.Tool_Strip.Items["yingjiantongxun"];
                Assert.Equal("硬件通讯", menu.Text);
                // The first drop-down item toggles the link, and its text switches between the
                // connect and disconnect labels.
                ToolStripItem link = menu.DropDownItems[0];
                link.PerformClick();
                Assert.Equal("断开连接", link.Text);
                Assert.True(main.m_hasHandWare);
                // A model tick runs while the hardware link is on, before the link is closed
                // again.
                Call(main, "mathtimer_Tick", main, EventArgs.Empty);
                link.PerformClick();
                Assert.Equal("连接到硬件", link.Text);
                Assert.False(main.m_hasHandWare);

                ToolStripMenuItem opc = new ToolStripMenuItem("连接到OPC Server");
                // OnTongXun_Click acts on the clicked item's text and rewrites that same item's
                // text, so a second click on it disconnects.
                Call(main, "OnTongXun_Click", opc, EventArgs.Empty);
                Assert.True(main.m_connectopc);
                Assert.Equal("断开同OPC Server的连接", opc.Text);
                Call(main, "OnTongXun_Click", opc, EventArgs.Empty);
                Assert.False(main.m_connectopc);

                ToolStripMenuItem modbus = new ToolStripMenuItem("连接到ModBus");
                Call(main, "OnTongXun_Click", modbus, EventArgs.Empty);
                Assert.True(main.m_modbus);
                // The ModBus label is checked after a model tick has run with ModBus on.
                Call(main, "mathtimer_Tick", main, EventArgs.Empty);
                Assert.Equal("断开ModBus连接", modbus.Text);
                Call(main, "OnTongXun_Click", modbus, EventArgs.Empty);
                Assert.False(main.m_modbus);
            }
            finally
            {
                TestProject.Stop(main);
            }
        }

        [Fact]
        public void OperationReportListsTheOperatedPointsWithTheirValues()
        {
            // The report is written into the project: the test works on a copy.
            string dir = TestProject.Copy();
            FrmMain main = StartOn(dir, "1");
            string rpt = Path.Combine(dir, "PISPReport.rpt");
            try
            {
                ToolStripMenuItem menu = (ToolStripMenuItem)main.Tool_Strip.Items["yingjiantongxun"];
                // The second drop-down item writes PISPReport.rpt in GB2312 into the project
                // folder.
                menu.DropDownItems[1].PerformClick();
                string[] lines = File.ReadAllLines(rpt, Encoding.GetEncoding("GB2312"));
                // Each description is followed by the text command of its value.
                int at = Array.IndexOf(lines, "反应器温度");
                // IndexOf returns -1 when the line is missing; at > 0 also rules out the first
                // line.
                Assert.True(at > 0);
                // The value is found on the line after the first "#txt_l" that follows the
                // description, formatted with the default ToString.
                Assert.Equal(Value(main, "TI102").ToString(), lines[Array.IndexOf(lines, "#txt_l", at) + 1]);
                Assert.Contains("分离器液位", lines);
            }
            finally
            {
                TestProject.Stop(main);
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// Up to seven attempts are made: the IOException on the seventh is rethrown, and any other
        /// exception ends the call at once.
        /// </summary>
        private static IxreVio.Message Ask(int port, string header, string body1, string body2)
        {
            // The server listens for one connection at a time and stops its listener after it:
            // a connection that lands just before that stop is reset, and is asked again.
            for (int i = 0; ; i++)
            {
                try
                {
                    return AskOnce(port, header, body1, body2);
                }
                catch (System.IO.IOException)
                {
                    if (i > 5)
                        throw;
                }
            }
        }

        private static IxreVio.Message AskOnce(int port, string header, string body1, string body2)
        {
            IxreVio.Message msg = new IxreVio.Message();
            msg.SetHeader(header);
            msg.SetBody1(body1);
            msg.SetBody2(body2);
            // MessagetoBuf fills MsgData and nMessageLength; the split write below needs a length
            // of at least 10.
            msg.MessagetoBuf();
            TcpClient client = null;
            // The server may not be listening yet: up to 202 connects, 10 ms apart, roughly 2 s,
            // before the SocketException is rethrown.
            for (int i = 0; client == null; i++)
            {
                try
                {
                    client = new TcpClient("127.0.0.1", port);
                }
                catch (SocketException)
                {
                    if (i > 200)
                        throw;
                    Thread.Sleep(10);
                }
            }
            NetworkStream stream = client.GetStream();
            // The request goes in two chunks, and the client waits for the reply with its side open.
            stream.Write(msg.MsgData, 0, 10);
            Thread.Sleep(50);
            stream.Write(msg.MsgData, 10, msg.nMessageLength - 10);
            // The server may hand a write to the window's thread, so that thread keeps pumping.
            IxreVio.Message reply = new IxreVio.Message();
            int read = 0;
            // Each read appends at offset read; a read of 0 bytes means the server closed the
            // connection, which ends the reply.
            IAsyncResult r = stream.BeginRead(reply.MsgData, 0, reply.MsgData.Length, null, null);
            while (true)
            {
                // Pump returns false when the read does not complete in time, which fails the test
                // instead of blocking.
                Assert.True(Pump(() => r.IsCompleted), "the point server did not answer");
                int n = stream.EndRead(r);
                if (n == 0)
                    break;
                read += n;
                r = stream.BeginRead(reply.MsgData, read, reply.MsgData.Length - read, null, null);
            }
            client.Close();
            // A GETBUF reply is a raw point buffer, not a message frame, so it is not parsed, and
            // neither is an empty reply.
            if (read > 0 && header != "GETBUF")
                reply.BuftoMessage();
            return reply;
        }

        [Fact]
        public void PointServerOnThePortGivenReadsAndWritesPoints()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            FrmMain main = Start("1", "port=" + port);
            try
            {
                IxreVio.Message reply = Ask(port, "GETVALUE", "FIC101", "");
                Assert.Equal("POINTVALUE", reply.GetHeader());
                Assert.Equal("FIC101", reply.GetBody1());
                Assert.Equal(Value(main, "FIC101").ToString(), reply.GetBody2());

                Ask(port, "SETVALUE", "FIC101.OP", "33");
                Assert.Equal(33f, Value(main, "FIC101.OP"));

                short index = -1, tail = -1;
                main.m_pointlib.PointIndex2("TI102.SP", ref index, ref tail);
                // The index and its tail returned by PointIndex2 go joined by "&" as body 1.
                Ask(port, "SETVALUEBYINDEX", index + "&" + tail, "12");
                Assert.Equal(12f, Value(main, "TI102.SP"));

                reply = Ask(port, "GETWORKPATH", "", "");
                Assert.Equal("WORKPATH", reply.GetHeader());
                Assert.Equal(main.m_strWorkPath, reply.GetBody1());
                Assert.Equal(main.m_strWorkPath + "Data_1\\new\\cdt051.asc", reply.GetBody2());

                // The point buffer: point count, size, then the current PV of every point.
                Ask(port, "SETVALUE", "FIC101.PV", "44");
                reply = Ask(port, "GETBUF", "", "");
                // Bytes 0-3 hold the point count, 6; bytes 4-7 the size; at byte 8 the first PV,
                // which must be FIC101.PV's 44.
                Assert.Equal(6, BitConverter.ToInt32(reply.MsgData, 0));
                Assert.Equal(44f, BitConverter.ToSingle(reply.MsgData, 8));
            }
            finally
            {
                TestProject.Stop(main);
            }
        }

        [Fact]
        public void PluginScreenNamedByACommandOpensWithTheHostCallbacksAndUnloads()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ixrevio-plugin-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string dll = Path.Combine(dir, "Plugin.dll");
            // MainFrm's own assembly is referenced so the source can derive from it and call its
            // callbacks.
            CompilerParameters options = new CompilerParameters(new[] {
                "System.dll", "System.Drawing.dll", "System.Windows.Forms.dll", typeof(DLLWinLib.MainFrm).Assembly.Location });
            options.OutputAssembly = dll;
            CompilerResults built = new CSharpCodeProvider().CompileAssemblyFromSource(options, @"
namespace Demo
{
    public class Screen : DLLWinLib.MainFrm
    {
        public string LastEvent = """";
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            DLLWin_SetPointValue(""FIC101.OP"", 33f);
            Text = StudentName + ""|"" + WorkPath;
        }
        public override void OnEvent(string name)
        {
            LastEvent = name;
        }
    }
}");
            Assert.Empty(built.Errors);
            FrmMain main = Start();
            try
            {
                // The command is the DLL path, a comma, then the full type name.
                main.OnCommand(dll + ",Demo.Screen");
                DLLWinLib.MainFrm screen = main.m_dllwindow;
                Assert.Equal("Demo.Screen", screen.GetType().FullName);
                Assert.Equal(33f, Value(main, "FIC101.OP"));
                Assert.Equal(main.StudentName + "|" + main.m_strWorkPath, screen.Text);
                main.DLLWin_RaiseEvent("LoadKM");
                // LastEvent is read through reflection because the screen is held as a MainFrm.
                Assert.Equal("LoadKM", screen.GetType().GetField("LastEvent").GetValue(screen));

                main.Unload_MainFrm();
                Assert.True(screen.IsDisposed);
                Assert.Null(main.m_dllwindow);
            }
            finally
            {
                TestProject.Stop(main);
                Directory.Delete(dir, true);
            }
        }
    }
}
