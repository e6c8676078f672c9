/*
 * Checks saving and loading of snapshots and related data. It covers the file set of a full
 * snapshot and what loading it restores: point outputs, ESD rules, score and trend history. It
 * also covers the auto save on the model tick, which a teacher station lists and loads over TCP,
 * plug-in floats in the .dxm, the variable monitor window, and the training file written by
 * FrmSavePeixun. Each test starts its own main window and removes its temp files in finally.
 * Points are changed directly through m_pointlib, and the model and scoring are moved on with
 * Operate and private timer handlers.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using IxreVio;
using NetWorkingLib;
using Xunit;
using static IxreVio.Tests.TestProject;

namespace IxreVio.Tests
{
    public class SnapshotTests
    {
        /// <summary>
        /// Reads a point's output by index, where TestProject.Value reads by attribute name.
        /// </summary>
        private static float OP(FrmMain main, string tag)
        {
            float op = 0;
            main.m_pointlib.POgs_realOP(Index(main, tag), ref op);
            return op;
        }

        [Fact]
        public void SavedSnapshotWritesItsFileSetAndLoadBringsThePointsScoreAndTrendHistoryBack()
        {
            FrmMain main = TestProject.Start();
            // Each run gets a fresh folder, so saved files from other runs cannot collide with it.
            string dir = Path.Combine(Path.GetTempPath(), "ixrevio-snapshot-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string file = Path.Combine(dir, "startup0000.sav");
                short fic = Index(main, "FIC101");
                // FIC101's output is set to 33 before the save. It is overwritten with 70 later,
                // so reading 33 after the load shows the snapshot restored it.
                main.m_pointlib.POss_realOP(fic, 33);
                // The ESD rules as the modelling side leaves them in C_Esd_Xml.
                C_Esd_Xml._Xml_Doc.LoadXml("<ESDS><ESD><Name>XV103</Name><Conditions><Name>TI102</Name><P>PV</P><V>200</V><OP>0</OP></Conditions></ESD></ESDS>");
                // One scoring step reached (30), and two trend samples with FIC101 at 50, then 60.
                Operate(main, "XV103.OP", 1);
                main.GetAllLsData();
                // This 60 is written by index and must appear in the second trend row after the
                // load.
                main.m_pointlib.POss_real(fic, 57, 60);
                main.GetAllLsData();
                // The base .sav is saved along with six companion files, each checked below with
                // its extension as the failure message; the empty extension checks the .sav
                // itself.
                main.Main_SaveKM2(file, true);
                foreach (string ext in new[] { "", ".asc", ".gds", ".esd", ".dxm", ".ls.xml", "_Esd.xml" })
                    Assert.True(File.Exists(file + ext), ext);

                // Every saved part is now changed: the output goes to 70, the ESD rules are
                // emptied, TI102 is moved so the score becomes 70, and a third sample is taken
                // with FIC101 at 20. The load must undo all of it.
                main.m_pointlib.POss_realOP(fic, 70);
                C_Esd_Xml._Xml_Doc.LoadXml("<ESDS/>");
                Operate(main, "TI102.PV", 90);
                Assert.Equal("70", main.m_pingfenfrm.GetScore());
                main.m_pointlib.POss_real(fic, 57, 20);
                main.GetAllLsData();
                // Loading the same path must bring back every part saved above.
                main.Main_ReadKM2(file);

                Assert.Equal(33f, OP(main, "FIC101"));
                Assert.Equal(1, C_Esd_Xml._Xml_Doc.GetElementsByTagName("ESD").Count);
                Assert.Equal("30", main.m_pingfenfrm.GetScore());
                DataTable ls = main.m_lsdata.Tables["LS_Data"];
                // The trend table keeps TimeID plus the three trend points, and holds only the two
                // saved rows; the third, unsaved sample is gone.
                Assert.Equal(new[] { "TimeID", "FIC101", "LI104", "TI102" }, ls.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                Assert.Equal(new[] { "1", "2" }, ls.Rows.Cast<DataRow>().Select(r => r["TimeID"].ToString()));
                Assert.Equal(60f, Convert.ToSingle(ls.Rows[1]["FIC101"]));
                // PointData holds one row for each of the three trend points.
                Assert.Equal(3, main.m_lsdata.Tables["PointData"].Rows.Count);

                // Scoring and sampling go on from the loaded state: FIC101's step still counts.
                Operate(main, "FIC101.SP", 60);
                // The score moves from the restored 30 to 60, so scoring continues from the loaded
                // state.
                Assert.Equal("60", main.m_pingfenfrm.GetScore());
                main.GetAllLsData();
                // The next sample is numbered 3, which carries on from the loaded TimeIDs instead
                // of starting over.
                Assert.Equal("3", ls.Rows[2]["TimeID"].ToString());
            }
            finally
            {
                // The scoring step window and the ESD document are static and outlive the main
                // window, so they are reset for later tests.
                PFStepSingleton.PFSingleton.Hide();
                C_Esd_Xml._Xml_Doc = new XmlDocument();
                TestProject.Stop(main);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void AutoSaveEvery200TicksIsListedToTheTeacherAndLoadedOnItsRequest()
        {
            FrmMain main = TestProject.Start();
            // Port 0 lets the system pick a free port, which is read back below to build the
            // client's address.
            TcpListener teacher = new TcpListener(IPAddress.Loopback, 0);
            teacher.Start();
            string sav = "";
            string kmdir = main.m_autokm.m_kmpath + main.m_autokm.m_curkmid + "\\";
            try
            {
                main.m_client = new NetClient();
                main.m_client.ConnectString = "127.0.0.1:" + ((IPEndPoint)teacher.LocalEndpoint).Port;
                // Accept runs after ConnectString is set, and the test relies on that assignment
                // to connect; otherwise this line would wait forever.
                StreamReader fromstudent = new StreamReader(teacher.AcceptTcpClient().GetStream(), Encoding.UTF8);
                main.CurrentExamData = main.m_client.CurrentExamData;
                // The summary row as MakeCurrentScoreInfoData fills it.
                System.Data.DataTable total = main.CurrentExamData.Tables["TotalState"];
                System.Data.DataRow row = total.Rows.Add();
                foreach (System.Data.DataColumn column in total.Columns)
                    row[column] = "1";

                main.m_pointlib.POss_realOP(Index(main, "FIC101"), 33);
                // m_iautokmflag is put at 8 so that the single tick below performs the auto save.
                main.m_iautokmflag = 8;
                Call(main, "mathtimer_Tick", main, EventArgs.Empty);
                // GetLatestFile gives the new snapshot's name without an extension, and the .xls
                // beside it is checked.
                sav = main.m_autokm.GetLatestFile();
                Assert.True(File.Exists(kmdir + sav + ".xls"));

                // A list request sent as if from the teacher must produce a MSG_KMLIST line on the
                // socket that includes the new name.
                main.Main_RefreshHistory(null, new ReceiveMessageEventArgs { MsgType = MSGTYPE.MSGTYPE_GETTXTLIST });
                string line = fromstudent.ReadLine();
                Assert.StartsWith("MSG_KMLIST", line);
                Assert.Contains(sav, line);

                main.m_pointlib.POss_realOP(Index(main, "FIC101"), 70);
                // A load request naming the snapshot brings FIC101's output back from 70 to the
                // saved 33.
                main.Main_RefreshHistory(null, new ReceiveMessageEventArgs { MsgType = MSGTYPE.MSGTYPE_EXAM_LOADKM, Message = sav });
                Assert.Equal(33f, OP(main, "FIC101"));
            }
            finally
            {
                TestProject.Stop(main);
                teacher.Stop();
                // Files are deleted only when a save name was found, and then every file starting
                // with that name is removed.
                if (sav != "")
                    foreach (string f in Directory.GetFiles(kmdir, sav + "*"))
                        File.Delete(f);
            }
        }

        [Fact]
        public void PlugInFloatsComeBackFromADxmWithoutDatasetsOrStrings()
        {
            FrmMain main = TestProject.Start();
            string file = Path.Combine(Path.GetTempPath(), "ixrevio-snapshot-" + Guid.NewGuid().ToString("N") + ".sav");
            try
            {
                // 2.5 is saved under the key level and written to the .dxm, then overwritten with
                // 9 and loaded back. The hashtable must hold 2.5 again.
                main.DLLWin_SaveFloat(2.5f, "level");
                Call(main, "SaveDllWinDatas", file);
                main.DLLWin_SaveFloat(9f, "level");
                Call(main, "LoadDllWinDatas", file);
                Assert.Equal(2.5f, (float)TestProject.Field<Hashtable>(main, "m_dllwinsave_float")["level"]);
            }
            finally
            {
                TestProject.Stop(main);
                // The .dxm beside the given path is the only file this test leaves to remove.
                File.Delete(file + ".dxm");
            }
        }

        [Fact]
        public void VariableMonitorListsRefreshesAndQueriesThePoints()
        {
            FrmMain main = TestProject.Start();
            try
            {
                // The menu message opens the variable monitor, whose grid must have one row per
                // point as NM_MathGetPointNum counts them.
                main.OnMenuMessage("tool_mokuaijianshi");
                FrmVMList vm = TestProject.Field<FrmVMList>(main, "m_frmvmlist");
                DataGridView grid = TestProject.Field<DataGridView>(vm, "dataGridView1");
                int pnum = 0;
                main.m_pointlib.NM_MathGetPointNum(ref pnum);
                Assert.Equal(pnum, grid.Rows.Count);

                main.m_pointlib.POss_real(Index(main, "FIC101"), 57, 61.5f);
                // The refresh only touches rows on screen.
                Application.DoEvents();
                Call(vm, "timer1_Tick", vm, EventArgs.Empty);
                // Row 0 is FIC101, and it shows 61.5 as text.
                Assert.Equal("61.5", grid.Rows[0].Cells["当前变量值"].Value);

                // A lower-case query still finds TI102 and leaves a single row.
                Call(vm, "ListAllQueryByPointName", "ti102");
                Assert.Equal(1, grid.Rows.Count);
                Assert.Equal("TI102", grid.Rows[0].Cells["点名"].Value);
            }
            finally
            {
                TestProject.Stop(main);
            }
        }

        [Fact]
        public void TrainingFileIsWrittenForTheChosenTrainingItem()
        {
            FrmMain main = TestProject.Start();
            // dir ends in a separator so that the concatenations below form valid paths.
            string dir = Path.Combine(Path.GetTempPath(), "ixrevio-snapshot-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            FrmSavePeixun frm = new FrmSavePeixun();
            try
            {
                main.m_pointlib.POss_realOP(Index(main, "FIC101"), 33);
                // The Data_1\new folder is created before the click, because the file is expected
                // inside it.
                Directory.CreateDirectory(dir + "Data_1\\new\\");
                frm.GongyiName = main.GongyiName;
                frm.PeixunName = main.PeixunName;
                frm.IniFileName = main.IniFileName;
                frm.m_projectpath = dir;
                frm.m_pointlib = main.m_pointlib;
                frm.Show();
                Call(frm, "button1_Click", frm, EventArgs.Empty);
                // The .asc is read as GB2312 and must contain 50, 50 and the 33 set above,
                // separated by bars.
                Assert.Contains("|50|50|33|", File.ReadAllText(dir + "Data_1\\new\\cdt051.asc", Encoding.GetEncoding("GB2312")));
                Assert.True(File.Exists(dir + "Data_1\\new\\cdt051.asc.gds"));
            }
            finally
            {
                // frm was created by the test rather than by main, so the test disposes of it.
                frm.Dispose();
                TestProject.Stop(main);
                Directory.Delete(dir, true);
            }
        }
    }
}
