using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using IxreVio;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IxreVio.Tests
{
    public static class TestProject
    {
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

        /// <summary>Starts the main window on the sample project as Program.Main does.</summary>
        public static FrmMain Start()
        {
            GlobalClass.RunTimeModel = true;
            FrmMain main = Program.CreateMain(new[] { Folder, "demo", "startup" });
            main.Show();
            return main;
        }

        public static void Stop(FrmMain main)
        {
            main.m_bexamclose = true;
            main.Close();
            // Windows the test opened outside the main window close with it.
            foreach (Form frm in Application.OpenForms.Cast<Form>().ToList())
                frm.Close();
        }

        public static T Field<T>(object obj, string name)
        {
            return (T)obj.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(obj);
        }
    }

    public class StartTests
    {
        [Fact]
        public void StartLoadsTheProjectPointsAndRunsTheModel()
        {
            FrmMain main = TestProject.Start();
            try
            {
                Assert.EndsWith("demo\\", main.m_strWorkPath);
                short index = -1;
                main.m_pointlib.PointIndex("FIC101", ref index);
                Assert.True(index >= 0);
                Assert.True(TestProject.Field<Timer>(main, "mathtimer").Enabled);
                Assert.Same(main.Tool_Strip, main.ContextMenuStrip);
                Assert.Equal(new[] { "工艺", "画面", "设置", "工具", "帮助" },
                    new[] { 0, 1, 2, 3, 4 }.Select(i => main.Tool_Strip.Items[i].Text));
            }
            finally
            {
                TestProject.Stop(main);
            }
        }
    }
}
