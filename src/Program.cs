using System;
using System.Configuration;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using NetWorkingLib;

namespace IxreVio
{
    /// <summary>
    /// The start: IxreVio.exe &lt;project folder&gt; &lt;process&gt; &lt;training item&gt; [run mode].
    /// The project folder holds the control file project.ini; the student and teacher come from
    /// the exe.config sections that the main window writes on close.
    /// Run mode 2 (联机培训) links the window to the teacher station; run modes 3 and 4 wait for
    /// the teacher's paper and open the main window once per question until the paper ends.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            GlobalClass.RunTimeModel = true;
            FrmLoading loading = new FrmLoading();
            loading.Show();
            loading.OnShowLoadStr("正在加载工艺：" + args[1]);
            FrmMain main = CreateMain(args);
            if (main.RunMode == 3 || main.RunMode == 4)
            {
                MainInit init = Connect(main);
                loading.OnShowLoadStr("正在等待教员站发送试卷……");
                while (!init.m_exampaer.m_bepaperok)
                {
                    Application.DoEvents();
                    Thread.Sleep(100);
                }
                while ((main = NextExam(args, init)) != null)
                {
                    main.Shown += delegate { loading.showmain = true; };
                    Application.Run(main);
                }
                return;
            }
            if (main.RunMode == 2)
                Join(main, Connect(main));
            main.Shown += delegate { loading.showmain = true; };
            Application.Run(main);
        }

        public static FrmMain CreateMain(string[] args)
        {
            return CreateMain(args, new FrmMain(), args[1], args[2]);
        }

        private static FrmMain CreateMain(string[] args, FrmMain main, string gongyi, string peixun)
        {
            main.ProjectPath = Path.GetFullPath(args[0]).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            main.RunPath = main.ProjectPath;
            main.IniFileName = main.ProjectPath + "project.ini";
            main.GongyiName = gongyi;
            main.PeixunName = peixun;
            main.RunMode = args.Length > 3 ? Convert.ToInt32(args[3]) : 1;
            main.StudentName = ReadSetting("StudentName");
            main.StudentNumber = ReadSetting("StudentNumber");
            main.TeacherIP = ReadSetting("TeacherIP");
            // The log sits in the application folder, next to the accident scripts' accidentlog.log.
            main.SetLogFileName(AppDomain.CurrentDomain.BaseDirectory + "IxreVio.log");
            // After the run mode: com=<serial port of the hard keyboard>, key=<its type, INPUT_MODE>,
            // port=<TCP port of the point server>, p3d=<3-D mode 1-4>, panda=<type of the 3-D server,
            // which then starts>, p3dini=<file whose text the 3-D scene gets as config\Project.ini>.
            foreach (string arg in args)
            {
                if (arg.StartsWith("com="))
                    main.ComPortName = arg.Substring(4);
                else if (arg.StartsWith("key="))
                    main.Key_ID = Convert.ToInt32(arg.Substring(4));
                else if (arg.StartsWith("port="))
                    main.ServerPort = arg.Substring(5);
                else if (arg.StartsWith("p3d="))
                    main.p3d_mode = Convert.ToInt32(arg.Substring(4));
                else if (arg.StartsWith("panda="))
                {
                    main.PandaServer = true;
                    main.PandaServer_Type = Convert.ToInt32(arg.Substring(6));
                }
                else if (arg.StartsWith("p3dini="))
                    main.Project_ini = File.ReadAllText(arg.Substring(7));
            }
            main.GetSelectProjectInfo();
            return main;
        }

        /// <summary>
        /// Links the station to the teacher station at TeacherIP and sends the student's details;
        /// MainInit takes the paper messages and hands the others to the joined window.
        /// </summary>
        public static MainInit Connect(FrmMain main)
        {
            MainInit init = new MainInit();
            init.sProjectInitPath = main.ProjectPath;
            init.m_client = new NetClient();
            init.m_client.ReceiveMessage += new MessageReceiveHandler(init.event_ReceiveMessage);
            init.m_client.ConnectString = main.TeacherIP;
            main.m_client = init.m_client;
            main.RelinkServer();
            return init;
        }

        private static FrmMain Join(FrmMain main, MainInit init)
        {
            main.m_client = init.m_client;
            main.m_exampaer = init.m_exampaer;
            main.m_bconnectserver = true;
            main.CurrentExamData = init.m_client.CurrentExamData;
            init.main_event_ReceiveMessage = new MessageReceiveHandler(main.event_ReceiveMessage);
            return main;
        }

        /// <summary>
        /// The main window for the paper's next question (FrmSikaoMain for a thinking question),
        /// or null when the paper has ended.
        /// </summary>
        public static FrmMain NextExam(string[] args, MainInit init)
        {
            ExamInfo exam = init.GetNextExam();
            if (exam == null)
                return null;
            FrmMain main = CreateMain(args, exam.nType == 0 ? new FrmMain() : new FrmSikaoMain(), exam.sGongyi, exam.sXiangmu);
            main.m_nExamType = exam.nType;
            main.m_sShitiName = exam.sShitiName;
            main.m_sSikaotiName = exam.sXiangmu;
            main.m_sikaotidata = exam.m_sikaotidata;
            main.m_sSikaotiPath = exam.sPath;
            main.m_sSikaotiAnswer = exam.sAnser;
            main.AccidentData = exam.m_accidentdata;
            return Join(main, init);
        }

        private static string ReadSetting(string name)
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            AppConfig section = (AppConfig)config.Sections.Get(name);
            return section == null ? "" : section.Name;
        }
    }
}
