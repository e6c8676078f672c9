/*
 * Checks that a started main window is on the demo project with its points loaded and its model
 * timer running. It also checks that the tool strip serves as the context menu with its five menus
 * in order, and that the log file sits in the application folder and receives what writeLog
 * writes.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IxreVio;
using Xunit;

namespace IxreVio.Tests
{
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
                // PointIndex leaves -1 in index when FIC101 is not found, so a non-negative index
                // means the points were loaded.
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

        [Fact]
        public void StartGivesTheLogAFile()
        {
            FrmMain main = TestProject.Start();
            try
            {
                Assert.Equal(AppDomain.CurrentDomain.BaseDirectory + "IxreVio.log", main.m_logFilePath);
                string line = "log test " + Guid.NewGuid();
                main.writeLog(line);
                // The log is read as GB2312, and each run writes a unique line, so an older entry
                // cannot match.
                Assert.Contains(line, File.ReadAllText(main.m_logFilePath, System.Text.Encoding.GetEncoding("GB2312")));
            }
            finally
            {
                TestProject.Stop(main);
            }
        }
    }
}
