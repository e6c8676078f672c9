using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;

namespace IxreVio
{
    /// <summary>
    /// The start: IxreVio.exe &lt;project folder&gt; &lt;process&gt; &lt;training item&gt; [run mode].
    /// The project folder holds the control file project.ini; the student and teacher come from
    /// the exe.config sections that the main window writes on close.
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
            main.Shown += delegate { loading.showmain = true; };
            Application.Run(main);
        }

        public static FrmMain CreateMain(string[] args)
        {
            FrmMain main = new FrmMain();
            main.ProjectPath = Path.GetFullPath(args[0]).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            main.RunPath = main.ProjectPath;
            main.IniFileName = main.ProjectPath + "project.ini";
            main.GongyiName = args[1];
            main.PeixunName = args[2];
            main.RunMode = args.Length > 3 ? Convert.ToInt32(args[3]) : 1;
            main.StudentName = ReadSetting("StudentName");
            main.StudentNumber = ReadSetting("StudentNumber");
            main.TeacherIP = ReadSetting("TeacherIP");
            main.GetSelectProjectInfo();
            return main;
        }

        private static string ReadSetting(string name)
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            AppConfig section = (AppConfig)config.Sections.Get(name);
            return section == null ? "" : section.Name;
        }
    }
}
