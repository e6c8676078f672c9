using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using ATLIB32Lib;
using NetWorkingLib;

namespace IxreVio
{
    /// <summary>
    /// Members of the main window that the other parts call: designer fields, the point library
    /// start-up, message routing, the display and window openers and the exam steps.
    /// </summary>
    public partial class FrmMain : System.Windows.Forms.Form
    {
        #region 设计器字段
        private System.Windows.Forms.Timer mathtimer;
        private System.Windows.Forms.Timer examtimer;
        private System.Windows.Forms.Timer dogTimer;
        private System.Windows.Forms.Timer CheckServerTimer;
        private System.Windows.Forms.Timer timer_end;
        private System.Windows.Forms.Timer timer_ESD;
        private System.Windows.Forms.Timer Pay_Timer;
        private System.Windows.Forms.Timer timer_PandaServer;
        private System.Windows.Forms.Timer timer_ReLoadSerial;
        private System.Windows.Forms.Timer timer_command_cache;
        public AxEsCStudentLib.AxEsCStudent EsCStudent1;
        private AxESPASSLICLib.AxESPassLic axESPassLic1;
        private AxESGDENetViewLib.AxESGDENetView GlobalScript2;
        private AxPandaServerAcxLib.AxPandaServerAcx axPandaServerAcx1;
        private System.Windows.Forms.WebBrowser webSikaotiAll;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        #endregion

        #region 其他字段
        public string m_unionservername = "";
        // The thinking question's sheet and answers as the paper gives them (ExamInfo.sPath, sAnser).
        public string m_sSikaotiPath = "";
        public string m_sSikaotiAnswer = "";
        public string m_curalamstring = "";
        private Type m_fortran_type = null;
        private IntPtr m_pointbuf = IntPtr.Zero;
        private string room_id = "";
        private FrmRightMenu m_rightmenu = null;
        #endregion

        /// <summary>
        /// Creates the point library, loads the training item's point file and model data from
        /// the project's work folder, and builds the trend and accident data that the model tick
        /// uses. Returns false when the point file is missing.
        /// </summary>
        public bool InitATLibObj(string projectPath, float shiBiao, string projectName, string shujuName, string mathName)
        {
            m_strWorkPath = projectPath + projectName;
            m_curmathdt = shiBiao;
            // A restart reloads the library in place, so the windows left open keep showing and
            // setting the running points; after a release a new one is made.
            if (m_atlibclass == null)
                m_atlibclass = new ATLibClass();
            m_pointlib = m_atlibclass;
            // After a release the library is new; the scoring window reads the points from it.
            if (m_pingfenfrm != null)
                m_pingfenfrm.m_pointlib = m_pointlib;
            // The group peer sends and takes the model data of this library (ReleaseATLib unhooks it).
            EsCStudent1.GetATLLib(m_pointlib);
            // The training item's point file, as FrmSavePeixun writes it.
            string pointfile = m_strWorkPath + "Data_1\\new\\cdt" + shujuName + "1.asc";
            m_strAscFile = pointfile;
            if (!File.Exists(pointfile))
                return false;
            m_pointlib.NM_LOAD_POINT_NEW(pointfile, PointRunMode);
            if (File.Exists(pointfile + ".gds"))
                m_pointlib.NM_MDC_READDATA(pointfile + ".gds");
            // The ESD model is loaded when the training item has ESD data; snapshots and the
            // variable monitor then save and read it too.
            m_bloadesd = File.Exists(pointfile + ".esd");
            if (m_bloadesd)
                m_pointlib.NM_ESD_READDATA(pointfile + ".esd");
            // The additional ESD check (esd_config\esd2.xml in the work folder) replaces the
            // snapshot's ESD check in the model tick.
            UseNew = File.Exists(m_strWorkPath + "esd_config\\esd2.xml");
            if (UseNew)
            {
                InitPointLibPlus(m_pointlib, m_strWorkPath);
                CCEPlus = new C_Check_Esd_ByPlus(m_pointlib, PointLibPlus, m_strWorkPath);
            }
            InitLSQushi(m_strWorkPath);
            m_ac_dataset = new DataSet();
            m_ac_dataset.Tables.Add("getinfo").Columns.AddRange(new DataColumn[] { new DataColumn("name"), new DataColumn("value") });
            m_ac_dataset.Tables.Add("setinfo").Columns.AddRange(new DataColumn[] { new DataColumn("name"), new DataColumn("value") });
            m_ac_scrip = new ScriptEngine(m_ac_dataset, m_lmathtime);
            m_ac_scrip.SendAccident = new SendRunAccidentDelegate(SendRunAccident);
            // The run-accident reports name the question and the process with its training item.
            m_ac_scrip.QuestionName = m_sShitiName;
            m_ac_scrip.GongyiGongKuang = GongyiName + "-" + PeixunName;
            // A paper question brings its accidents and its time, over which the random ones are
            // spread (Program.NextExam); stand-alone has none.
            if (AccidentData != null)
            {
                m_ac_scrip.PeiXunTime = m_exampaer.m_curtimerequire;
                m_ac_scrip.AddList(AccidentData);
            }
            Is_Load = true;
            return true;
        }

        /// <summary>
        /// Messages from the network thread and the child windows are handled on the UI thread.
        /// </summary>
        public int event_ReceiveMessage(object sender, ReceiveMessageEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MessageReceiveHandler(this.Main_RefreshHistory), sender, e);
            }
            else
            {
                Main_RefreshHistory(sender, e);
            }
            return e.Receiver_Station;
        }

        /// <summary>
        /// Opens the display that a page command names, or runs a menu command word.
        /// </summary>
        public void OnCommand(string command)
        {
            // The menu words (item names of FrmRightMenu, also sent by the 3-D server) go to the menu.
            switch (command.Substring(0, command.IndexOf('_') + 1))
            {
                case "gongyi_":
                case "huamian_":
                case "setting_":
                case "tool_":
                case "help_":
                    OnMenuMessage(command);
                    return;
            }
            if (!CanUserOpenWindows())
                return;
            // A plug-in screen: "<dll in the work folder>,<class>".
            string[] dll = command.Split(',');
            if (dll.Length == 2 && dll[0].EndsWith(".dll", StringComparison.OrdinalIgnoreCase))
            {
                ShowDlgInDll(Path.Combine(m_strWorkPath, dll[0]), dll[1]);
                return;
            }
            string filename = IsExist(command);
            if (filename == "")
                return;
            if (m_frmg == null || m_frmg.IsDisposed)
                m_frmg = new FrmGDE1(filename);
            Load_BigForm(filename, m_pointlib, command);
        }

        /// <summary>
        /// Unloads the current display and the plug-in window.
        /// </summary>
        public virtual void Unload_MainFrm()
        {
            if (m_frmg != null && !m_frmg.IsDisposed)
            {
                m_frmg.UnloadFile();
            }
            if (m_dllwindow != null && !m_dllwindow.IsDisposed)
            {
                m_dllwindow.Close();
                m_dllwindow = null;
            }
        }

        protected void CloseAllMainFrm()
        {
            foreach (Form frm in this.MdiChildren)
            {
                frm.Close();
            }
        }

        /// <summary>
        /// Hands in the current question: the scores are sent and the window closes, so the start
        /// opens the next question of the paper.
        /// </summary>
        public void GotoNextExam(bool byTeacher = false)
        {
            if (RunMode == 3)
                SaveCurrentScores();
            else if (RunMode == 4)
                SaveCurrentScoresDirect();
            m_bexamclose = true;
            Close();
        }

        /// <summary>
        /// Hands in the whole paper: no question is left after the current one.
        /// </summary>
        public void EndCurrentExam(string by = "")
        {
            m_btiqianjiaojuan = true;
            if (m_exampaer != null && m_exampaer.PaperData != null)
                m_exampaer.m_curexam = GetTotalExamNumber();
            GotoNextExam(by == "teacher");
        }

        /// <summary>
        /// Shifts the page history down one slot; slot 0 is then written by the caller with the
        /// new view, which becomes the current one.
        /// </summary>
        private void CopyPO(string[] order)
        {
            for (int i = order.Length - 1; i > 0; i--)
            {
                order[i] = order[i - 1];
            }
            m_pageorderpos = 0;
        }

        public void ShowCGWin(string workPath, string group)
        {
            if (!CanUserOpenWindows())
                return;
            CloseFrm(m_frmcg);
            m_frmcg = new FrmCGWin(workPath, group);
            m_frmcg.m_pointlib = m_pointlib;
            m_frmcg.m_brunmode = m_brunmode;
            m_frmcg.Show();
        }

        /// <summary>
        /// Opens the trend of a comma list of points.
        /// </summary>
        public void show_Qushi(string tag)
        {
            if (!CanUserOpenWindows())
                return;
            ShowQSWin(tag.Split(','));
        }

        /// <summary>
        /// Opens the overview page; a bare name is a page of env\eso.
        /// </summary>
        public void showoverview(string esoPath)
        {
            if (!CanUserOpenWindows())
                return;
            if (!esoPath.Contains("\\"))
                esoPath = m_strWorkPath + "env\\eso\\" + esoPath + ".eso";
            CloseFrm(m_frmoverview);
            m_frmoverview = new FrmOverview(esoPath);
            m_frmoverview.ReceiveMessage += new MessageReceiveHandler(event_ReceiveMessage);
            m_frmoverview.Show();
        }

        /// <summary>
        /// Opens the loop faceplate of one point: "TAG", or "TAG,SWITCH" for the switch faceplate
        /// of a digital output.
        /// </summary>
        public void ShowAD500PID(string point)
        {
            string[] s = point.Split(',');
            point = s[0];
            CloseFrm(fsi);
            fsi = new FrmShowInstrument();
            fsi.m_pointlib = m_pointlib;
            if (s.Length > 1)
                fsi.m_spara = s[1];
            fsi.m_PointName = point;
            m_pointlib.PointIndex(point, ref fsi.m_pointindex);
            m_pointlib.PointType(fsi.m_pointindex, ref fsi.m_pointtype);
            fsi.m_brunmode = m_brunmode;
            fsi.Show();
        }

        public void ShowFrmAlam()
        {
            if (!CanUserOpenWindows())
                return;
            CloseFrm(m_frmalam);
            m_frmalam = new FrmAlarm();
            m_frmalam.m_pointlib = m_pointlib;
            m_frmalam.Show();
        }

        public void ShowFrmXimu(string point)
        {
            if (!CanUserOpenWindows())
                return;
            CloseFrm(m_frmximu);
            m_frmximu = new FrmXimu(new string[] { point }, m_lsdata);
            m_frmximu.m_pointlib = m_pointlib;
            m_frmximu.Show();
        }

        /// <summary>
        /// Reopens a view of the page history ("message,kind").
        /// </summary>
        private void ShowPageOrder(string order)
        {
            if (order == null)
                return;
            int n = order.LastIndexOf(',');
            string message = order.Substring(0, n);
            switch (order.Substring(n + 1))
            {
                case "TEXT_CMD":
                    OnCommand(message);
                    break;
                case "SHOW_GROUP":
                    ShowCGWin(m_strWorkPath, message);
                    break;
                case "SHOW_QUSHI":
                    show_Qushi(message);
                    break;
                case "SHOW_OVER":
                    showoverview(message);
                    break;
            }
        }

        /// <summary>
        /// Slot of m_strPageOrder that the shown view came from: 0 after a new view, higher after
        /// moving back.
        /// </summary>
        private int m_pageorderpos = 0;

        /// <summary>
        /// Moves one view forward in the page history, towards the newest.
        /// </summary>
        public void MoveToNextView()
        {
            if (m_pageorderpos > 0)
            {
                m_pageorderpos--;
                ShowPageOrder(m_strPageOrder[m_pageorderpos]);
            }
        }

        /// <summary>
        /// Moves one view back in the page history.
        /// </summary>
        public void MoveToPreView()
        {
            if (m_pageorderpos < m_strPageOrder.Length - 1 && m_strPageOrder[m_pageorderpos + 1] != null)
            {
                m_pageorderpos++;
                ShowPageOrder(m_strPageOrder[m_pageorderpos]);
            }
        }

        /// <summary>
        /// Goes up to the top of the page history, the newest view.
        /// </summary>
        public void MoveToUpView()
        {
            m_pageorderpos = 0;
            ShowPageOrder(m_strPageOrder[0]);
        }

        public void ShowFrmList()
        {
            if (!CanUserOpenWindows())
                return;
            CloseFrm(m_navigator);
            m_navigator = new Navigator(m_strWorkPath);
            m_navigator.SelectCommand += new CommandHandler(OnCommand);
            m_navigator.Show();
        }

        public void ShowFrmInput()
        {
            if (!CanUserOpenWindows())
                return;
            CloseFrm(m_frminput);
            m_frminput = new FrmInput(m_strWorkPath);
            m_frminput.ReceiveMessage += new MessageReceiveHandler(event_ReceiveMessage);
            m_frminput.Show();
        }

        public void ShowHelp()
        {
            CloseFrm(m_html);
            m_html = new FrmHtml();
            m_html.str_url = m_strWorkPath + "help\\index.htm";
            m_html.Show();
        }

        public void SaveLSData(string file)
        {
            if (m_lsdata != null)
                m_lsdata.WriteXml(file, XmlWriteMode.WriteSchema);
        }

        public void LoadLSData(string file)
        {
            if (m_lsdata == null)
                return;
            m_lsdata.Clear();
            m_lsdata.ReadXml(file);
        }

        private void CloseFrm(Form frm)
        {
            if (frm != null && !frm.IsDisposed)
            {
                frm.Close();
                frm.Dispose();
            }
        }

        /// <summary>
        /// Opens the variable monitor over the point library and the hardware panel checks.
        /// </summary>
        public void show_vmlist()
        {
            if (!CanUserOpenWindows())
                return;
            CloseFrm(m_frmvmlist);
            m_frmvmlist = new FrmVMList();
            m_frmvmlist.m_pointlib = m_pointlib;
            m_frmvmlist.m_projectpath = m_strWorkPath;
            m_frmvmlist.GongyiName = GongyiName;
            m_frmvmlist.PeixunName = PeixunName;
            m_frmvmlist.IniFileName = IniFileName;
            m_frmvmlist.ShowHardWare = m_hasHandWare;
            m_frmvmlist.PointRunMode = PointRunMode;
            m_frmvmlist.m_bloadesd = m_bloadesd;
            m_frmvmlist.CheckConfigure = new CheckConfigureInfoDelegate(CheckConfigureInfo);
            m_frmvmlist.StartStateMonitor = new StartStateMonitorDelegate(StartStateMonitor);
            m_frmvmlist.Show();
        }

        public void OnPFinfoChanged(object sender, EventArgs e)
        {
            PFStepSingleton.PFSingleton.m_PFlist = m_pfinfolist;
            PFStepSingleton.PFSingleton.OnPFlistChanged(sender, e);
            // The list raises Changed with the new entry as sender; the hint window shows it too.
            AddPengFengText(((CPFInfo)sender).strInform);
        }
    }
}
