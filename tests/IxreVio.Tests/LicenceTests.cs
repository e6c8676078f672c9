using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using IxreVio;
using IxreVio.History_Review;
using Xunit;

namespace IxreVio.Tests
{
    public class Issue15Tests
    {
        private const BindingFlags All = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        private static object Call(object obj, string method, params object[] args)
        {
            return obj.GetType().GetMethod(method, All).Invoke(obj, args);
        }

        private static void Set(object obj, string field, object value)
        {
            obj.GetType().GetField(field, All).SetValue(obj, value);
        }

        private static void Tick(FrmMain main)
        {
            Call(main, "mathtimer_Tick", main, EventArgs.Empty);
        }

        private static float Attr(FrmMain main, string name)
        {
            float value = -1;
            main.m_pointlib.POgs_getrealnew(name, -1, ref value);
            return value;
        }

        /// <summary>
        /// Closes the first open form that matches from a timer of the UI thread, which ticks inside
        /// the modal loop of a dialog; seen gets the form before it closes.
        /// </summary>
        private static void CloseWhenOpen(Func<Form, bool> match, Action<Form> seen)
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

        private static ToolStripMenuItem MenuItem(FrmMain main, string menu, string item)
        {
            ToolStripMenuItem top = main.Tool_Strip.Items.Cast<ToolStripItem>().OfType<ToolStripMenuItem>().First(i => i.Text == menu);
            return top.DropDownItems.OfType<ToolStripMenuItem>().First(i => i.Text == item);
        }

        /// <summary>A copy of the sample project in a temp folder, for files the licence reads.</summary>
        private static string CopyProject()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ixrevio15-" + Guid.NewGuid().ToString("N"));
            foreach (string file in Directory.GetFiles(TestProject.Folder, "*", SearchOption.AllDirectories))
            {
                string target = dir + file.Substring(TestProject.Folder.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            return dir;
        }

        private static void Stop(FrmMain main)
        {
            if (!main.IsDisposed)
                TestProject.Stop(main);
        }

        [Fact]
        public void WithoutKeyFileTheDemoClosesAfterMaxDogTime()
        {
            FrmMain main = TestProject.Start();
            try
            {
                Assert.False(main.m_bdogok);
                Assert.True(TestProject.Field<System.Windows.Forms.Timer>(main, "dogTimer").Enabled);
                // The wait is shortened through the timer: the last minute before the limit.
                Set(main, "m_inodogtime", TestProject.Field<int>(main, "max_dog_time") - 1);
                string caption = null;
                CloseWhenOpen(f => f.GetType().FullName.Contains("MessageBox"), f => caption = f.Text);
                Call(main, "dogTimer_Tick", main, EventArgs.Empty);
                Assert.Equal("警告", caption);
                Assert.True(main.m_bexamclose);
                Assert.False(TestProject.Field<System.Windows.Forms.Timer>(main, "dogTimer").Enabled);
                Assert.True(main.IsDisposed || !main.Visible);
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
                CloseWhenOpen(f => f is FrmActiveInfo, f =>
                {
                    type = TestProject.Field<Label>(f, "la_dogtype").Text;
                    state = TestProject.Field<Label>(f, "la_state").Text;
                });
                MenuItem(main, "帮助", "激活管理...").PerformClick();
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
            File.WriteAllText(Path.Combine(dir, "pispnet.ecf"), "");
            File.WriteAllText(Path.Combine(dir, "activeconfig.xml"),
                "<activeconfig><userconfig><userid>u1</userid><actype>" + actype + "</actype></userconfig></activeconfig>");
            GlobalClass.RunTimeModel = true;
            FrmMain main = Program.CreateMain(new[] { dir, "demo", "startup" });
            main.Show();
            return main;
        }

        [Fact]
        public void ActivationSettingsChooseTheTypeAndTheDongleRefusesTheUnit()
        {
            string dir = CopyProject();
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

        [Fact]
        public void TheLicenceServiceRefusesEveryActivation()
        {
            FrmMain main = TestProject.Start();
            try
            {
                Assert.False((bool)Call(main, "ActiveProductFromInternet", "u1", "p1"));
                Assert.False((bool)Call(main, "ActiveProductFromTeacher", "u1", "p1"));
                Assert.False(main.m_bdogok);
            }
            finally
            {
                Stop(main);
            }
        }

        [Fact]
        public void AdditionalEsdTripsTheValveOnHighHighTemperature()
        {
            FrmMain main = TestProject.Start();
            try
            {
                Assert.True(main.UseNew);
                Assert.NotNull(main.CCEPlus);
                main.m_pointlib.POgs_setreal("XV103.OP", 1, -1);
                Tick(main);
                Assert.Equal(0, Attr(main, "XV103.ESD"));
                main.m_pointlib.POgs_setreal("TI102.PV", 130, -1);
                Tick(main);
                Tick(main);
                Assert.Equal(1, Attr(main, "XV103.ESD"));
                Assert.Equal(0, Attr(main, "XV103.OP"));
            }
            finally
            {
                Stop(main);
            }
        }

        [Fact]
        public void SnapshotEsdCheckTripsTheValve()
        {
            FrmMain main = TestProject.Start();
            try
            {
                main.UseNew = false;
                // The snapshot's _Esd.xml, as Main_ReadKM2 loads it.
                C_Esd_Xml._Xml_Doc.LoadXml("<config><ESD><Name>XV103</Name><Conditions><Name>HS106</Name><Property>PV</Property><Value>1</Value><Output>0</Output></Conditions></ESD></config>");
                main.m_pointlib.POgs_setreal("XV103.OP", 1, -1);
                Tick(main);
                Assert.Equal(0, Attr(main, "XV103.ESD"));
                main.m_pointlib.POgs_setreal("HS106.PV", 1, -1);
                Tick(main);
                Assert.Equal(1, Attr(main, "XV103.ESD"));
                Assert.Equal(0, Attr(main, "XV103.OP"));
            }
            finally
            {
                C_Esd_Xml._Xml_Doc = new XmlDocument();
                Stop(main);
            }
        }

        [Fact]
        public void HistoryReplayPanelPlaysTheSheetIntoThePoints()
        {
            FrmMain main = TestProject.Start();
            try
            {
                MenuItem(main, "工具", "读取监控系统数据").PerformClick();
                HR_control_panel panel = main.hr_panel;
                Assert.True(panel.Visible);
                // Jet OLE DB (C_HistoryData.LoadHistoryData) does not exist under Mono, and its
                // connection can't even be made there, so the sheet is handed over as Jet reads it.
                Assert.Equal(0, panel.i_state);
                panel.hr_date = new C_HistoryData(main.m_pointlib);
                // What Jet gives for the sheet: a time column, then one column a point.
                DataSet sheet = new DataSet();
                DataTable table = sheet.Tables.Add("sheet1");
                table.Columns.Add("时间");
                table.Columns.Add("TI102");
                table.Rows.Add("2020-1-1 08:00:00", "70");
                table.Rows.Add("2020-1-1 08:00:01", "71.5");
                table.Rows.Add("2020-1-1 08:00:02", "73");
                Set(panel.hr_date, "HistoryDS", sheet);
                Call(panel.hr_date, "InitHistoryData", main.m_pointlib);
                panel.i_state = 1;
                Tick(main);
                Assert.Equal(71.5f, Attr(main, "TI102.PV"));
                Assert.Equal("08:00:01", TestProject.Field<Label>(panel, "la_time").Text);
                panel.Close();
                Tick(main);
                Assert.Null(main.hr_panel);
            }
            finally
            {
                Stop(main);
            }
        }

        [Fact]
        public void StartGivesTheLogAFile()
        {
            FrmMain main = TestProject.Start();
            try
            {
                Assert.Equal(AppDomain.CurrentDomain.BaseDirectory + "IxreVio.log", main.m_logFilePath);
                string line = "issue15 " + Guid.NewGuid();
                main.writeLog(line);
                Assert.Contains(line, File.ReadAllText(main.m_logFilePath, System.Text.Encoding.GetEncoding("GB2312")));
            }
            finally
            {
                Stop(main);
            }
        }

        [Fact]
        public void DesCrypRoundTripsAndSwapsPairs()
        {
            DESCryp des = new DESCryp();
            string secret = des.EnCryp("教员站 127.0.0.1");
            Assert.Matches("^[0-9]+(-[0-9]+)+$", secret);
            Assert.Equal("教员站 127.0.0.1", des.DeCryp(secret));
            Assert.Equal("badce", des.enc_string("abcde"));
        }

        [Fact]
        public void AudioLoopsAWaveAndStops()
        {
            string wav = Path.Combine(Path.GetTempPath(), "ixrevio15-" + Guid.NewGuid().ToString("N") + ".wav");
            using (BinaryWriter w = new BinaryWriter(File.Create(wav)))
            {
                // 0.1 s of silence, 8 kHz mono 8-bit PCM.
                w.Write(System.Text.Encoding.ASCII.GetBytes("RIFF")); w.Write(36 + 800);
                w.Write(System.Text.Encoding.ASCII.GetBytes("WAVEfmt ")); w.Write(16);
                w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(8000); w.Write((short)1); w.Write((short)8);
                w.Write(System.Text.Encoding.ASCII.GetBytes("data")); w.Write(800);
                w.Write(Enumerable.Repeat((byte)128, 800).ToArray());
            }
            Form owner = new Form();
            try
            {
                Audio audio = new Audio(owner);
                audio.Play(wav);
                object buffer = TestProject.Field<object>(audio, "ApplicationBuffer");
                Assert.NotNull(buffer);
                audio.Play(wav);
                Assert.Same(buffer, TestProject.Field<object>(audio, "ApplicationBuffer"));
                audio.Stop();
                Assert.False(((Microsoft.DirectX.DirectSound.SecondaryBuffer)buffer).Status.Looping);
            }
            finally
            {
                owner.Dispose();
                File.Delete(wav);
            }
        }

        [Fact]
        public void HelpOpensTheHtmlPage()
        {
            FrmMain main = TestProject.Start();
            try
            {
                MenuItem(main, "帮助", "帮助主题").PerformClick();
                FrmHtml html = TestProject.Field<FrmHtml>(main, "m_html");
                Assert.True(html.Visible);
                Assert.Equal(main.m_strWorkPath + "help\\index.htm", html.str_url);
            }
            finally
            {
                foreach (FrmHtml f in Application.OpenForms.OfType<FrmHtml>().ToArray())
                    f.Close();
                Stop(main);
            }
        }

        private class PageFaceplate : Control_Group_Faceplate
        {
            public System.Collections.Generic.List<string> Shown = new System.Collections.Generic.List<string>();

            public PageFaceplate(Form form, ATLIB32Lib.IATLib lib, string path)
                : base(form, lib, new System.Collections.Generic.Dictionary<string, int> { { "W", 600 }, { "Y", 0 }, { "H", 400 } }, path, "CG1", 0)
            {
            }

            // Two points a page.
            public override void GetForm(string name, int i)
            {
                if (CurrentPageForm >= 2)
                    return;
                Shown.Add(name + ":" + i);
                CurrentPageForm++;
            }
        }

        [Fact]
        public void ControlGroupFaceplatePagesThroughTheGroup()
        {
            FrmMain main = TestProject.Start();
            Form form = new Form();
            try
            {
                PageFaceplate plate = new PageFaceplate(form, main.m_pointlib, main.m_strWorkPath);
                Assert.Equal(new[] { "FIC101", "XV103", "TI102", "HS106", "LI104" }, plate.PointName);
                plate.ShowForm(plate.PointName, plate.PointType);
                Assert.Equal(new[] { "FIC101:1", "XV103:4" }, plate.Shown);
                plate.Shown.Clear();
                typeof(Control_Group_Faceplate).GetMethod("btnBy_Click", All).Invoke(plate, new object[] { plate, EventArgs.Empty });
                Assert.Equal(new[] { "TI102:2", "HS106:3" }, plate.Shown);
                plate.Close();
                Assert.Empty(form.Controls.OfType<Button>());
            }
            finally
            {
                form.Dispose();
                Stop(main);
            }
        }

        private static void PumpUntil(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        [Fact]
        public void AutoCheckWindowsOpensEveryScreenInTurn()
        {
            FrmMain main = TestProject.Start();
            try
            {
                Set(main, "m_autocheckdelay", 20);
                foreach (ShowQSwin qs in Application.OpenForms.OfType<ShowQSwin>().ToArray())
                    qs.Close();
                main.AutoCheck_Windows();
                // The last screen is the trend of env\qushi.anc.
                PumpUntil(() => Application.OpenForms.OfType<ShowQSwin>().Any());
                Assert.NotNull(TestProject.Field<Form>(main, "m_frmg"));
                Assert.NotNull(TestProject.Field<Form>(main, "m_frmcg"));
                Assert.StartsWith("XV103", TestProject.Field<FrmXimu>(main, "m_frmximu").Text);
                Assert.True(Application.OpenForms.OfType<ShowQSwin>().Any());
            }
            finally
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f is ShowQSwin || f is FrmXimu || f is FrmCGWin).ToArray())
                    f.Close();
                Stop(main);
            }
        }

        [Fact]
        public void AutoCheckModelFeedsTheValvesWithinTheirRange()
        {
            FrmMain main = TestProject.Start();
            try
            {
                main.m_pointlib.POgs_setreal("XV103.OP", -5, -1);
                main.AutoCheck_Model();
                // P04 of run\point2.reg: XV103, output range 0..1.
                PumpUntil(() => Attr(main, "XV103.OP") != -5);
                Assert.Equal(0, Attr(main, "XV103.OP"));
            }
            finally
            {
                Stop(main);
            }
        }
    }
}
