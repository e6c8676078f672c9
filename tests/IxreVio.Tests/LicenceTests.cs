/*
 * Tests the licence: with no key file the demo limit closes the main window even while the
 * activation dialog is open, the activation manager shows the demo state, and activeconfig.xml
 * chooses the activation type. StartWithLicence writes a key file and activation settings into a
 * project copy before starting from it.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IxreVio;
using Xunit;
using static IxreVio.Tests.TestProject;

namespace IxreVio.Tests
{
    /// <summary>The licence: the dongle, the activation settings and the demo limit.</summary>
    public class LicenceTests
    {
        [Fact]
        public void WithoutKeyFileTheDemoClosesAfterMaxDogTimeEvenWithADialogOpen()
        {
            FrmMain main = TestProject.Start();
            try
            {
                Assert.False(main.m_bdogok);
                System.Windows.Forms.Timer dog = TestProject.Field<System.Windows.Forms.Timer>(main, "dogTimer");
                Assert.True(dog.Enabled);
                // The wait is shortened through the timer: the last minute before the limit, which
                // comes while 激活管理 is open.
                Set(main, "m_inodogtime", TestProject.Field<int>(main, "max_dog_time") - 1);
                string caption = null;
                // Records the warning's caption and closes the box so the modal call can return.
                CloseWhenOpen(f => f.GetType().FullName.Contains("MessageBox"), f => caption = f.Text);
                System.Windows.Forms.Timer limit = new System.Windows.Forms.Timer();
                limit.Interval = 100;
                int left = 0;
                // Ticks every 100 ms inside the dialog's modal loop: until a caption is recorded,
                // each tick calls dogTimer_Tick; after that, a dialog still open is counted and
                // closed so the test cannot hang.
                limit.Tick += delegate
                {
                    FrmActiveInfo dialog = Application.OpenForms.OfType<FrmActiveInfo>().FirstOrDefault();
                    if (dialog == null)
                        return;
                    if (caption == null)
                        Call(main, "dogTimer_Tick", main, EventArgs.Empty);
                    else
                    {
                        // The limit left the dialog open: the test closes it.
                        left++;
                        dialog.Close();
                    }
                };
                limit.Start();
                // Blocks until the activation dialog closes.
                MenuItem(main, "bangzhu", "jihuo").PerformClick();
                limit.Dispose();
                Assert.Equal("警告", caption);
                Assert.True(main.m_bexamclose);
                // The limit closes the dialog; the window then closes in its own loop.
                Assert.Equal(0, left);
                // Pump waits until the main window has disposed itself, returning false if it
                // never does.
                Assert.True(Pump(() => main.IsDisposed));
                Assert.False(dog.Enabled);
            }
            finally
            {
                Stop(main);
            }
        }

        [Fact]
        public void ActivationManagerShowsTheDemoState()
        {
            FrmMain main = TestProject.Start();
            try
            {
                string type = null, state = null;
                // Reads both labels while the dialog is open, then closes it so the menu click
                // returns.
                CloseWhenOpen(f => f is FrmActiveInfo, f =>
                {
                    type = TestProject.Field<Label>(f, "la_dogtype").Text;
                    state = TestProject.Field<Label>(f, "la_state").Text;
                });
                MenuItem(main, "bangzhu", "jihuo").PerformClick();
                Assert.Equal("授权方式：无授权文件", type);
                Assert.Equal("授权状态：未授权（演示版）", state);
            }
            finally
            {
                Stop(main);
            }
        }

        private static FrmMain StartWithLicence(string dir, string actype)
        {
            // The key file and the settings with the given actype go into dir before StartOn reads
            // the project.
            File.WriteAllText(Path.Combine(dir, "pispnet.ecf"), "");
            File.WriteAllText(Path.Combine(dir, "activeconfig.xml"),
                "<activeconfig><userconfig><userid>u1</userid><actype>" + actype + "</actype></userconfig></activeconfig>");
            return StartOn(dir);
        }

        [Fact]
        public void ActivationSettingsChooseTheTypeAndTheDongleRefusesTheUnit()
        {
            string dir = TestProject.Copy();
            FrmMain main = StartWithLicence(dir, "1");
            try
            {
                // activeconfig.xml (激活管理 › 保存设置) makes it teacher activation; the dongle has no
                // key, so this unit is not in the licence and the demo runs.
                Assert.Equal(5, main.m_idogtype);
                Assert.Equal("u1", TestProject.Field<string>(main, "m_suserid"));
                Assert.Equal("不支持的单元！", TestProject.Field<string>(main, "error_string"));
                Assert.False(main.m_bdogok);
                Assert.True(TestProject.Field<System.Windows.Forms.Timer>(main, "dogTimer").Enabled);
            }
            finally
            {
                Stop(main);
                Directory.Delete(dir, true);
            }
        }
    }
}
