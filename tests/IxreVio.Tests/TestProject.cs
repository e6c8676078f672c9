using System;
using System.Collections.Concurrent;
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

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IxreVio.Tests
{
    /// <summary>The sample project, the start of the main window on it, and the helpers the tests share.</summary>
    public static class TestProject
    {
        private const BindingFlags All = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>The sample project folder of the repository.</summary>
        public static string Folder
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (!Directory.Exists(Path.Combine(dir, "project")))
                    dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
                return Path.Combine(dir, "project");
            }
        }

        /// <summary>A copy of the sample project in a new temp folder, for a test whose program writes
        /// into the project; the test deletes it.</summary>
        public static string Copy()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ixrevio-" + Guid.NewGuid().ToString("N"));
            foreach (string file in Directory.GetFiles(Folder, "*", SearchOption.AllDirectories))
            {
                string target = dir + file.Substring(Folder.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            return dir;
        }

        /// <summary>The command line for the sample process and training item in folder, then more
        /// (the run mode and the options after it).</summary>
        public static string[] Args(string folder, params string[] more)
        {
            return new[] { folder, "demo", "startup" }.Concat(more).ToArray();
        }

        /// <summary>Starts the main window on the sample project as Program.Main does.</summary>
        public static FrmMain Start(params string[] more)
        {
            return StartOn(Folder, more);
        }

        /// <summary>Starts the main window on the project in folder as Program.Main does.</summary>
        public static FrmMain StartOn(string folder, params string[] more)
        {
            GlobalClass.RunTimeModel = true;
            FrmMain main = Program.CreateMain(Args(folder, more));
            main.Show();
            return main;
        }

        public static void Stop(FrmMain main)
        {
            if (!main.IsDisposed)
            {
                main.m_bexamclose = true;
                main.Close();
            }
            // Windows the test opened outside the main window close with it.
            foreach (Form frm in Application.OpenForms.Cast<Form>().ToList())
                frm.Close();
        }

        public static T Field<T>(object obj, string name)
        {
            return (T)obj.GetType().GetField(name, All).GetValue(obj);
        }

        public static void Set(object obj, string name, object value)
        {
            obj.GetType().GetField(name, All).SetValue(obj, value);
        }

        /// <summary>Calls a method of obj that is not public, an event handler say.</summary>
        public static object Call(object obj, string name, params object[] args)
        {
            return obj.GetType().GetMethod(name, All).Invoke(obj, args);
        }

        /// <summary>One tick of a timer handler of obj, by default the main window's model step.</summary>
        public static void Tick(object obj, string handler = "mathtimer_Tick")
        {
            Call(obj, handler, null, EventArgs.Empty);
        }

        /// <summary>Lets the windows run until done, for 20 seconds at the most; gives done.</summary>
        public static bool Pump(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return done();
        }

        /// <summary>
        /// Closes the first open form that matches from a timer of the UI thread, which ticks inside
        /// the modal loop of a dialog; seen gets the form before it closes.
        /// </summary>
        public static void CloseWhenOpen(Func<Form, bool> match, Action<Form> seen)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (match(form))
                    {
                        timer.Stop();
                        timer.Dispose();
                        seen(form);
                        form.Close();
                        return;
                    }
                }
            };
            timer.Start();
        }

        public static ToolStripMenuItem MenuItem(FrmMain main, string menu, string item)
        {
            return (ToolStripMenuItem)((ToolStripMenuItem)main.Tool_Strip.Items[menu]).DropDownItems[item];
        }

        /// <summary>A message to the main window as the teacher station or a display raises it.</summary>
        public static void Send(FrmMain main, MSGTYPE type, string message)
        {
            ReceiveMessageEventArgs e = new ReceiveMessageEventArgs();
            e.MsgType = type;
            e.Message = message;
            e.Receiver_Station = -1;
            main.event_ReceiveMessage(null, e);
        }

        public static float Value(FrmMain main, string name)
        {
            float value = 0;
            main.m_pointlib.POgs_getrealnew(name, -1, ref value);
            return value;
        }

        /// <summary>Sets a point attribute and lets the scoring window and the model tick once.</summary>
        public static void Operate(FrmMain main, string point, float value)
        {
            main.m_pointlib.POgs_setreal(point, value, -1);
            Tick(main.m_pingfenfrm, "pftimer_Tick");
            Tick(main);
        }

        public static short Index(FrmMain main, string tag)
        {
            short index = -1;
            main.m_pointlib.PointIndex(tag, ref index);
            return index;
        }

        /// <summary>Shows a question window, pressing 开始考试 on the FrmGotoExam dialog it may open.</summary>
        public static void ShowQuestion(FrmMain main)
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
    }

    /// <summary>A test class whose program writes into the project: each test works on its own copy
    /// of the sample project, deleted after it.</summary>
    public abstract class OnProjectCopy : IDisposable
    {
        protected readonly string m_folder = TestProject.Copy();

        public void Dispose()
        {
            Directory.Delete(m_folder, true);
        }
    }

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

        /// <summary>
        /// The start as Program.Main runs it in an exam mode (args[3] 3 or 4): link, paper, first
        /// question; beforeShow runs on the question's window before it is shown.
        /// </summary>
        public FrmMain Open(string[] args, string paper, out MainInit init, Action<FrmMain> beforeShow = null)
        {
            GlobalClass.RunTimeModel = true;
            FrmMain start = Program.CreateMain(args);
            start.TeacherIP = Address;
            init = Program.Connect(start);
            Accept();
            Send(paper);
            MainInit i = init;
            TestProject.Pump(() => i.m_exampaer.m_bepaperok);
            FrmMain main = Program.NextExam(args, init);
            if (beforeShow != null) beforeShow(main);
            TestProject.ShowQuestion(main);
            return main;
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
            TestProject.Pump(() =>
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
}
