/*
 * Holds the main simulator window's shared state and drives it from start to exit. The constructor
 * reads the window mode from the application's config file. Load runs the set-up chain only when
 * GlobalClass.RunTimeModel is set. FormClosing saves or sends the score for the current run mode
 * and asks for confirmation, and FormClosed stops the timers, tears down the child windows,
 * unloads the point library through ReleaseATLib and writes the student settings back to the same
 * config file. InitLSQushi builds the real-time curve dataset from two point-list files,
 * GetAllLsData appends one sample row per call, and RunMathOnce and RunMathOnceForServer step the
 * logic with the engine chosen by m_math_id.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;
using IxreVio.Climbing;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Media;
using System.Net;
using IxreVio.TransForm;
using ATLIB32Lib;
using System.Configuration;
using NetWorkingLib;
using DLLWinLib;
using IxreVio.History_Review;
using LIB_PointLIB_Plus;
namespace IxreVio
{
    public partial class FrmMain : Form
    {
        #region 声明变量和类
        public bool showagent = false;
        public bool showsteptip = false;
        public string rolepath = "NULL";
        private int m_speaktime = 0;
        private bool m_bfirstgde = true;
        //辅助窗口
        private ShowQSwin m_frmqushi = null;
        private FrmCGWin m_frmcg = null;
        private FrmXimu m_frmximu = null;
        private FrmOverview m_frmoverview = null;
        private FrmVMList m_frmvmlist = null;
        private FrmAlarm m_frmalam = null;
        private FrmInput m_frminput = null;
        protected Navigator m_navigator = null;
        private FrmSikaoti m_sikaotipanfen = null;
        private FrmHtml m_html = null;

        public FrmShowInstrument fsi = null;
        public string RightBottomPicture = "";

        //信号窗口
        private Hashtable m_frmInstrument = new Hashtable();
        //信号窗口状态标志
        //0:不存在，1：有显示没有打印，2：存在打印没显示
        private int m_iinstrumentflag = 0;

        //启动页面
        private string[] m_strPageOrder = new string[10];

        //打印标题
        public string CopyrightName = "";
        public string Company_Name = "";
        public string DescriptionName = "";
        //声音
        private Audio sound = null;

        //实时曲线
        public DataSet m_lsdata = null;

        //启动帮助进程
        public Process help_proc = null;

        //软件狗信息
        public int m_idogtype = -1;				//狗类型, 0: 带有效期的狗 1 网络狗 2 时间限量狗
        public string m_sdogusername = "示例科技内部人员";		//该狗属于哪个单位
        public int m_idogusenumber = 0;			//不带效期:0 表示不限站点，值大于0表示可运行的最大站点数  带效期：有效天数

        public bool m_bdogok = false;			//狗是否正常
        private int m_inodogtime = 0;			//无狗运行时间

        private bool m_biniecf = false;			//是否采用了新的项目文件index.ecf

        //判断项目是否需要进行激活
        private string m_suserid = "";			//用户名
        private string m_sproductid = "";			//产品名称
        public int m_canuseday = 0;				//可以使用的总天数

        public string m_acdesc = "";				//激活认证信息

        //没有激活时，限制使用时间
        public bool m_bactivefromteacher = false;	//是否手动认证过
        public bool m_bwaitactive = true;			//是否需要认证

        private Thread m_autocheckserver = null;

        //新版报警声音
        public bool alarm_color = true;
        public bool alarm_color1 = true;

        public int webRunMode = 0;

        //底座构型ID和版本
        public string DanyuanID = string.Empty;
        public string DanyuanVer = string.Empty;
        //存储初始化时错误信息
        public string error_string = string.Empty;

        private System.ComponentModel.IContainer components = null;
        #endregion

        #region DLLWin
        //封装窗口模块
        public MainFrm m_dllwindow = null;
        public Hashtable m_dllwinsave_dataset = new Hashtable();
        public Hashtable m_dllwinsave_string = new Hashtable();
        public Hashtable m_dllwinsave_float = new Hashtable();
        public DLLWin_OnEvent_Define DLLWin_OnEvent = null;
        #endregion

        #region 其他成员
        //硬件按键
        private int key_max = 32;
        private int key_id = 0;
        private int key_serial_length = 13;
        public string ComPortName = "";
        private Hashtable m_serialport = new Hashtable();
        private Hashtable m_keydefines = new Hashtable();
        private DataSet _lcdata = null;

        //网络
        public NetClient m_client = null;
        public UNIONMODE m_unionmode = UNIONMODE.NONE;
        public bool m_bconnectserver = false;
        public string _studentname = "";
        public string _studentnumber = "";
        public string _teacherip = "";
        public int _runmode = 0;
        public int _station = 1;
        public int m_nettimescoreflag = 0;
        public int m_nettimescoreflag_pf = 0;
        public int m_nettimescoreflag_inter = 0;
        public float UserHours = 0f;
        public int UserHour = 0;
        public int UserAddTimes = 1;
        public bool force_out = false;
        public bool sign_out = true;
        public bool sign_internetopen = true;
        public int p3d_mode = 0;
        public Process p3d_process = null;
        public string Project_ini = string.Empty;
        public VoiceChat.VoiceChatDLL VoiceChat_dll = null;
        public DataSet CurrentExamData = null;
        /// <summary>
        /// Resolved by Dns.GetHostName when the form object is created, before the constructor body
        /// runs; _machineid is filled the same way.
        /// </summary>
        private string HostName = Dns.GetHostName();
        private string _ipstr = "";
        public bool m_bwaittochangeexam = false;

        //思考题
        private FrmSikaoti m_singlesikaoti = null;
        public bool m_bCompleteDownSikaoti = false;
        public string m_sSikaotiUrl = "";
        public FrmFullSikaoti m_fullsikaoti = null;
        public FrmExamSikaoti m_examsikaoti = null;
        public DataSet m_sikaotidata = null;
        public DataSet m_sikaoti_pointdata = new DataSet();

        //硬体和OPC
        public bool m_hasHandWare = false;
        public bool m_connectopc = false;
        public bool m_modbus = false;
        public string opc_server_name = string.Empty;
        public string opc_server_ip = string.Empty;
        public short m_connecthd = 0;
        public short m_hardwareinit = 0;
        public CommunicationHardware.Main m_handwaremain = null;
        public OPCClient.OPCAsyncClient3 m_opcclient = null;
        private OPCClient.DVPExRTU m_dvprtu = null;
        private int m_autocheckdelay = 3000;
        private Point_Lists m_ptlists = new Point_Lists();
        private Thread m_autocheckmodel = null;

        //TCP服务
        public string ServerPort = "";
        private MySocket[] m_socket = null;
        public int m_socketnumber = 5;
        private Thread m_TCPServertr = null;
        private Thread[] m_servertr = null;
        private int m_pointbufsize = 0;

        public ContextMenuStrip Tool_Strip = new ContextMenuStrip();
        public FrmGDE1 m_frmg = null;
        protected FrmGDE3 m_frmg2 = null;
        public FrmGDE3 m_frmg3 = null;
        protected FrmInfomation m_frminfo = null;
        protected FrmHotKeySelect m_hotkey = null;
        protected FrmViewProjectInfo dlg_ViewProjectInfo = null;
        /// <summary>
        /// Created with the form, then disposed and set to null in FrmMain_FormClosed, so it cannot
        /// be used once the form has closed.
        /// </summary>
        protected KeyboardHook kh = new KeyboardHook();
        protected KeyboardHook.KeyboardHookEventHandler hot_key_handler = null;

        //点库
        private ATLibClass m_atlibclass = null;
        /// <summary>
        /// Step value handed to FrmSetClock by ShowSetClock; it starts at 1 and changes only when
        /// that dialog reports a new value through m_bsetnewdt.
        /// </summary>
        private float m_curmathdt = 1f;
        public IATLib m_pointlib = null;
        public string m_strWorkPath = "";
        public string m_strAscFile = "";
        public string m_logFilePath = "";
        public string _inifilename = "";

        //报警
        public bool m_bshowprocessalam = false;
        public bool m_bshowsystemalam = false;
        public bool m_bshowprocessalam_flag = false;
        public bool m_bshowsystemalam_flag = false;
        public bool m_bshowalam_flag = false;
        /// <summary>
        /// Cleared as the first step of ReleaseATLib, before the point library is taken down.
        /// </summary>
        public bool Is_Load = false;
        public string m_curalamstr = string.Empty;
        private bool isShowFlow = true;

        //评分
        public FrmPingfen m_pingfenfrm = null;
        public CPFinfoList m_pfinfolist = null;
        public PFStepSingleton m_pfstepfrm = null;
        public AutoKM m_autokm = null;
        public int m_iautokmflag = 0;
        public bool m_bneedtoloadautokm = false;
        public bool ShowTransForm = true;
        public bool b_teacher_out = false;
        private C_Check_Esd CCE = null;
        private string ProjPath = "";
        private int m_clockflag = 0;
        public bool m_bloadesd = false;
        public string m_webteacherurl = "";
        public TransForm.TransForm TF = null;
        public ScriptEngine m_ac_scrip = null;
        private DataSet m_ac_dataset = null;

        //考试
        public bool m_bexamclose = false;
        private int examtimer_step = 0;
        public bool m_btiqianjiaojuan = false;
        public string m_planid = "-1";

        //逻辑运算
        private object m_fortran_math = null;
        /// <summary>
        /// Selects the engine in RunMathOnce and RunMathOnceForServer: 3, the default, takes the
        /// native branch, 0 the reflection call on m_fortran_math, and 1 the named function in
        /// m_pointlib. Any other value makes both methods do nothing.
        /// </summary>
        private int m_math_id = 3;
        private bool m_bmathrunning = false;
        public int m_curalamstate = 0;
        public string m_HistoryAlarmStr = string.Empty;
        private int m_igdefrmnumber = 0;
        public Frm_Climbing Frm_Climb = null;
        public int m_brunmode = 0;
        public INFO_STATE m_infostate = new INFO_STATE();
        public Exam_Paper m_exampaer = null;
        public string m_sShitiName = "********";

        //项目信息
        private string _projectpath = "";
        private string _runpath = string.Empty;
        private int _new_loader_style = 0;
        private string _mathname = "";
        private string _projectname = "";
        private string _fxmodel = "";
        private float _shibiao = 1f;
        private string _shujuname = "";
        private string _pingfenname = "";
        private string _gongyiname = "";
        private string _peixunname = "";
        private bool _bchosened = false;
        private string _eventflag = "0";
        private string _ra_id = "0";
        private string _machineid = Dns.GetHostName();
        private DataSet _accidentdata = null;
        public bool UseNew = false;
        public C_PointLib PointLibPlus = null;
        public C_Check_Esd_ByPlus CCEPlus = null;
        public bool m_bhassavescore = false;
        public long m_lmathtime = 0L;
        /// <summary>
        /// Read from the UseMuliPageMode config section in the constructor and written back to that
        /// section in FrmMain_FormClosed.
        /// </summary>
        public bool m_busemultimode = false;
        public string StudentClass = "";
        public int m_nExamType = 0;
        public string m_sSikaotiName = "";
        /// <summary>
        /// Set to false by ReSelectGongyi just before it closes the form, and back to true when the
        /// user turns down the exit prompt in FrmMain_FormClosing.
        /// </summary>
        public bool m_bquitok = true;
        public int PointRunMode = 0;
        public string MyCaption = "PISP.NET";
        public int m_isbaojingqueren = 0;
        private string hall_id = string.Empty;
        private string dcstype = "1";
        public string m_unionstring = "";

        //历史回顾
        public HR_control_panel hr_panel = null;
        public string is_history_review = string.Empty;
        public bool is_recording = false;
        public bool is_replaying = false;
        public bool is_begin_record = false;
        public int recording_flag = 0;
        public int add_time = 0;
        public int add_time_min = 0;
        public int add_time_sec = 0;
        public bool new_gde = false;

        //三维服务
        public bool PandaServer = false;
        public int PandaServer_Type = 0;
        public Dictionary<string, PointStruct> m_PandaServer_Point = null;
        public Frm3DMessage f_3d_message = null;
        private ArrayList p3d_recive_message = new ArrayList();
        private int P3D_send_value_step = 0;
        /// <summary>
        /// is_main_close becomes true at the start of FrmMain_FormClosed and is copied to the 3D
        /// message window and the scoring window before they close. is_main_closing is set at the
        /// start of FrmMain_FormClosing and cleared again if the close is cancelled.
        /// </summary>
        public bool is_main_close = false;
        public bool is_main_closing = false;
        public bool command_cache = true;
        private int max_dog_time = 8;
        private ContextMenuStrip Cur_Strip = null;
        #endregion

        #region 构造函数和析构函数
        //初始化
        public FrmMain()
        {
            // InitializeComponent builds the designer controls first. Tool_Strip already exists at
            // this point because field initialisers run before the constructor body, so it can be
            // attached as the form's context menu.
            InitializeComponent();
            this.ContextMenuStrip = Tool_Strip;
            m_autokm = new AutoKM();

            m_curalamstring = "";

            //2011版多页面包 模式
            System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // ConfigurationUserLevel.None opens the config file next to the executable, the same
            // file FrmMain_FormClosed saves to. If the section is absent, m_busemultimode keeps
            // its default of false. If it is present, Convert.ToBoolean parses its Name text in
            // any letter case, so the True.ToString() written at exit reads back as true. Any
            // other text throws FormatException out of the constructor.
            AppConfig myconfig = (AppConfig)config.Sections.Get("UseMuliPageMode");
            if (myconfig != null)
            {
                m_busemultimode = Convert.ToBoolean(myconfig.Name);
            }
        }
        #endregion
        #region 释放
        //释放仿真点库及相关资源
        public void ReleaseATLib()
        {
            // All steps sit in one try block with an empty catch, so an exception in one step
            // skips every later step and is not reported. The order runs from the users of the
            // library to the library itself: the student control, the serial driver, the timer,
            // scoring, the global script and the TCP server let go first, and the point library is
            // unloaded after them.
            try
            {
                Is_Load = false;
                // Hands null to the student control through GetATLLib before the library is
                // released further down.
                EsCStudent1.GetATLLib(null);

                UnLoadSerialPortDriver();

                //逻辑运算停止
                mathtimer.Enabled = false;
                //平分运算停止（评分窗可能尚未建立）
                if (m_pingfenfrm != null)
                    m_pingfenfrm.Valid = false;
                //全局脚本运行逻辑
                GlobalScript2.UnLoadFile();
                EndTCPServer();
                if (m_fortran_math != null)
                {
                    // ReleaseComObject drops the runtime wrapper's reference to the COM object.
                    // The field is then nulled so a repeat call skips this block.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_fortran_math);  //释放
                    m_fortran_math = null;
                }
                if (m_pointlib != null)
                {
                    // The library is stopped in this order: MathGeneral_occur(0), then MathUnload,
                    // then PB_Clearbuf. Only after that is the ATLibClass released, and only if
                    // IsComObject reports a COM wrapper, because ReleaseComObject throws
                    // ArgumentException for anything else. Nulling both fields makes a second call
                    // pass over this block.
                    m_pointlib.MathGeneral_occur(0);
                    m_pointlib.MathUnload();
                    m_pointlib.PB_Clearbuf();
                    if (System.Runtime.InteropServices.Marshal.IsComObject(m_atlibclass))
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_atlibclass);  //释放
                    m_pointlib = null;
                    m_atlibclass = null;
                }

                //释放实时曲线
                ClearLSData();

                if (m_ac_dataset != null)
                {
                    m_ac_dataset.Tables.Clear();
                    m_ac_dataset.Dispose();
                }
                m_ac_scrip = null;

                //关闭硬体
                if (m_hasHandWare == true)
                {
                    if (m_handwaremain != null)
                    {
                        //退出前将通知硬体所有灯灭。                
                        SetStatus(0);
                        m_handwaremain.Destroy();
                    }
                }

                //关闭OPC连接
                if (m_connectopc == true)
                {
                    // Assumes m_opcclient is set whenever m_connectopc is true. Clearing the flag
                    // afterwards keeps a second call from disposing the client again.
                    m_opcclient.Dispose();
                    m_connectopc = false;
                }
            }
            catch
            {
            }
        }
        //关闭画面与全局脚本，暂停评分
        public void BeginReadKM()
        {
            // Paired with EndReadKM, which reloads what is unloaded here: the picture in m_frmg if
            // that window still exists, the global script, and the paused scoring. m_pingfenfrm is
            // used without a null check, so the scoring window must exist before either method is
            // called.
            if (this.m_frmg != null)
            {
                if (!m_frmg.IsDisposed)
                {
                    m_frmg.UnloadFile();
                }
            }

            GlobalScript2.UnLoadFile();

            //暂停评分
            m_pingfenfrm.PausePinfen();
            
        }
        //重新打开工艺库，融合区
        public void EndReadKM()
        {
            // MathModOnTimer(0) runs only when the point library is loaded; the remaining steps
            // run either way.
            if (m_pointlib != null)
                m_pointlib.MathModOnTimer(0);
            GlobalScript2.SetVisibleMode(false);
            //加载全局脚本文件
            string strGlobalFile = m_strWorkPath+"g\\";
            GlobalScript2.SetFilepath(strGlobalFile);
            // If the file is missing, the global script stays unloaded. If it is present, the
            // point library is handed to the script before LoadFile runs.
            if (System.IO.File.Exists(strGlobalFile + "globalsgd.sgd"))
            {
                GlobalScript2.GetATlib(m_pointlib);
                GlobalScript2.LoadFile("globalsgd.sgd");
            }

            m_pingfenfrm.ContinuePinfen();
            
            if (this.m_frmg != null)
            {
                if (!m_frmg.IsDisposed)
                {
                    // Reloads the window with its own stored m_args, which undoes the UnloadFile
                    // done in BeginReadKM.
                    m_frmg.Change_GDE(m_frmg.m_args);
                }
            }
        }

        //释放实时曲线数据集
        private void ClearLSData()
        {
            // Returns at once when there is no dataset, so InitLSQushi and ReleaseATLib can both
            // call it without checking first. Otherwise the dataset is cleared, disposed and
            // nulled, after which GetAllLsData returns without sampling.
            if (m_lsdata == null)
            {
                return;
            }
            m_lsdata.Clear();
            m_lsdata.Dispose();
            m_lsdata = null;
        }

        /// <summary>
        /// All three alarm callbacks ignore their occurrence and record arguments. Each one
        /// rebuilds the whole alarm list through GetAllAlam, whether an alarm was acknowledged,
        /// newly raised or cleared.
        /// </summary>
        public void ReOnBJAcknowledge(short ioccure, short irecord)
        {
            GetAllAlam();
        }

        public void ReOnBJNewOccur(short ioccure, short irecord)
        {
            GetAllAlam();
        }

        public void ReOnBJVanish(short ioccure, short irecord)
        {
            GetAllAlam();
        }

        #endregion
        #region 主菜单功能函数

        //重新选择工艺
        public void ReSelectGongyi()
        {
            // Only Yes continues; No and Cancel both return with nothing changed. Close raises
            // FrmMain_FormClosing, which can ask the user a second time, and refusing there sets
            // m_bquitok back to true.
            DialogResult result = MessageBox.Show("退出当前的工艺？", "提示", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                m_bquitok = false;
                Close();
            }
            else
                return;
            
            // The climbing score list and time limit are reset only when the process is left; the
            // limit 2700 s is 45 minutes.
            UC_Climbing.m_FenShuList.Clear();
            UC_Climbing.m_FenShuList.Add(0f);
            UC_Climbing.MaxTime = 2700f;
        
        }

        //添加测评记录日志
        private void AddPengFengText(string Str_Data)
        {
            // The text is dropped without notice when the evaluation window TF has not been
            // created or has already been disposed.
            if (TF != null)
            {
                if (!TF.IsDisposed)
                {
                    TF.LoadData(Str_Data);
                }
            }
        }

        //显示当前工艺、环境和操作
        public void ShowCurrentStatus()
        {
            // Only one info dialog is kept at a time: a live earlier one is closed and disposed
            // before the new one is built, and a disposed one is simply replaced.
            if (dlg_ViewProjectInfo != null)
            {
                if (!dlg_ViewProjectInfo.IsDisposed)
                {
                    dlg_ViewProjectInfo.Close();
                    dlg_ViewProjectInfo.Dispose();
                    dlg_ViewProjectInfo = null;
                }
            }

            dlg_ViewProjectInfo = new FrmViewProjectInfo();
            dlg_ViewProjectInfo.RunMode = RunMode;
            // RunMode 1 is labelled as single-machine. RunMode 3 and 4 are network modes whose
            // text depends on m_exampaer.m_examflag: 0 is training, 1 is exam, 3 is joint
            // operation, and any other value is free practice. Every other RunMode gets the
            // unknown-mode text. In RunMode 3 and 4, m_exampaer must not be null.
            if (RunMode == 1)
            {
                dlg_ViewProjectInfo.m_gongyi = "当前工艺：" + GongyiName;
                dlg_ViewProjectInfo.m_peixun = "当前培训：" + PeixunName;
                dlg_ViewProjectInfo.m_mode = "操作模式：单机运行";
            }
            else if (RunMode == 3 || RunMode == 4)
            {
                if (m_exampaer.m_examflag == 0)
                {
                    dlg_ViewProjectInfo.m_gongyi = "当前工艺：" + GongyiName;
                    dlg_ViewProjectInfo.m_peixun = "当前培训：" + PeixunName;
                    dlg_ViewProjectInfo.m_mode = "操作模式：网络—培训模式";
                }
                else if (m_exampaer.m_examflag == 1)
                {
                    dlg_ViewProjectInfo.m_gongyi = "当前试题：" + m_exampaer.m_curexamname;
                    // Above 60 seconds the time is split into minutes and seconds. With an integer
                    // count, 125 gives 125 / 60 = 2 and 125 - 2 * 60 = 5, shown as 2 分 5 秒. A
                    // value of 60 or less is shown as seconds only.
                    if (m_exampaer.m_curlefttime > 60)
                    {
                        dlg_ViewProjectInfo.m_peixun = "剩余时间：" + (m_exampaer.m_curlefttime / 60) + " 分 " + (m_exampaer.m_curlefttime - (m_exampaer.m_curlefttime / 60) * 60) + " 秒";
                    }
                    else
                    {
                        dlg_ViewProjectInfo.m_peixun = "剩余时间：" + m_exampaer.m_curlefttime + " 秒";
                    }
                    dlg_ViewProjectInfo.m_mode = "操作模式：网络—考试模式";
                    // Only the exam case passes the paper itself to the dialog.
                    dlg_ViewProjectInfo.m_exampaper = m_exampaer;
                }
                else if (m_exampaer.m_examflag == 3)
                {
                    dlg_ViewProjectInfo.m_gongyi = "当前工艺：" + GongyiName;
                    dlg_ViewProjectInfo.m_peixun = "当前培训：" + PeixunName;
                    dlg_ViewProjectInfo.m_mode = "操作模式：网络—联合操作";
                }
                else
                {
                    dlg_ViewProjectInfo.m_gongyi = "当前工艺：" + GongyiName;
                    dlg_ViewProjectInfo.m_peixun = "当前培训：" + PeixunName;
                    dlg_ViewProjectInfo.m_mode = "操作模式：网络—自由练习";
                }
            }
            else
            {
                dlg_ViewProjectInfo.m_gongyi = "当前工艺：" + GongyiName;
                dlg_ViewProjectInfo.m_peixun = "当前培训：" + PeixunName;
                dlg_ViewProjectInfo.m_mode = "操作模式：未知模式";
            }

            // Shown modeless, so the main window stays usable while the dialog is open.
            dlg_ViewProjectInfo.Show();
        }
        //获取实时曲线数据
        public void GetAllLsData()
        {
            // Returns without sampling until InitLSQushi has built both tables. m_pointlib must
            // already be loaded, because every listed point is read from it.
            if (m_lsdata == null)
            {
                return;
            }
            if (m_lsdata.Tables.Count < 2)
            {
                return;
            }
            // TimeID starts at 1: it is the existing row count plus one, so the first sample gets
            // 1 and the tenth gets 10.
            int maxrow = m_lsdata.Tables["LS_Data"].Rows.Count;
            maxrow++;
            DataRow row = m_lsdata.Tables["LS_Data"].NewRow();
            row["TimeID"] = maxrow;
            for (int i = 0; i < m_lsdata.Tables["PointData"].Rows.Count; i++)
            {
                float value = 0;
                string pointname = m_lsdata.Tables["PointData"].Rows[i]["PointName"].ToString();
                short pointindex = Convert.ToInt16(m_lsdata.Tables["PointData"].Rows[i]["PointIndex"]);
                // Each value is read into a float through the index stored for that point, then
                // written to the LS_Data column that InitLSQushi named after the same point.
                m_pointlib.POgs_real(pointindex, 57, ref value);
                row[pointname] = value;
            }
            m_lsdata.Tables["LS_Data"].Rows.Add(row);
        }

        //发电机调频
        //是当DCS仿真系统需要与多个（2或者3个）电厂仿真系统进行远程通信时候,需对每个DCS仿真系统设置调频时间，以造成每个DCS仿真系统在联网启动时，锅炉，汽轮机转速达到3000rpm的时间不同。
        public void ShowSetClock()
        {
            // The current step is passed in and the dialog gets the point library. The dialog is
            // modal, and its m_curdt is taken only when it sets m_bsetnewdt, so closing it any
            // other way keeps the old value.
            FrmSetClock clockfrm = new FrmSetClock(m_curmathdt);
            clockfrm.m_pointlib = this.m_pointlib;
            clockfrm.ShowDialog();
            if (clockfrm.m_bsetnewdt == true)
            {
                m_curmathdt = clockfrm.m_curdt;
            }
            clockfrm.Dispose();
        }





        #endregion
        #region 初始化部分
        //初始化实时曲线数据集
        public void InitLSQushi(string projectPath)
        {
            // Any earlier curve dataset is released first, so each call rebuilds the point list
            // from scratch. PointData gets one row per point, holding its name and library index.
            // LS_Data gets TimeID plus one column per point, and GetAllLsData fills those columns.
            ClearLSData();
            
            m_lsdata = new DataSet();
            m_lsdata.Tables.Add("LS_Data");
            m_lsdata.Tables.Add("PointData");
            m_lsdata.Tables["PointData"].Columns.Add("PointName");
            m_lsdata.Tables["PointData"].Columns.Add("PointIndex");
            m_lsdata.Tables["LS_Data"].Columns.Add("TimeID");

            //记录是否重复打印点
            string[] strs = new string[2500];
            // i is the last used position in strs. Both files below search positions 0 to i before
            // adding a name, so a point listed twice, in one file or across both, gets only one
            // column. strs holds 2500 names, and a 2501st distinct name raises
            // IndexOutOfRangeException.
            int i = -1;

            string file = projectPath;
            // projectPath needs a trailing separator because run\\POINT.QUS is appended directly.
            // Both files are read as GB2312 text. This file holds one point name per line, and
            // lines that are blank after trimming are skipped.
            file += "run\\POINT.QUS";
            short ipnumber = 0;
            if (File.Exists(file))
            {
                StringBuilder strMEM = new StringBuilder();
                using (StreamReader sr = new StreamReader(file, Encoding.GetEncoding("GB2312")))
                {
                    String line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        //查找程序中有没有重复的测点
                        bool bimetsame = false;
                        line = line.Trim();
                        if (line != string.Empty)
                        {
                            for (int k = 0; k <= i; k++)
                            {
                                if (strs[k] == line)
                                {
                                    bimetsame = true;
                                    break;
                                }
                            }
                            if (bimetsame == false)
                            {
                                ipnumber++;
                                i++;
                                strs[i] = line;
                                //增加自定义列
                                DataRow row = m_lsdata.Tables["PointData"].NewRow();
                                row["PointName"] = line;
                                short pointindex = 0;
                                // m_pointlib must be loaded before this method is called. The
                                // index it returns is stored so GetAllLsData can read the point
                                // without looking up the name again.
                                m_pointlib.PointIndex(line, ref pointindex);
                                row["PointIndex"] = pointindex;
                                m_lsdata.Tables["PointData"].Rows.Add(row);
                                m_lsdata.Tables["LS_Data"].Columns.Add(line);
                            }
                        }
                    }                
                }
            }
            string file1 = projectPath + "env\\qushi.anc";
            if (File.Exists(file1))
            {
                StringBuilder strMEM = new StringBuilder();
                using (StreamReader sr = new StreamReader(file1, Encoding.GetEncoding("GB2312")))
                {
                    String line;
                    String line1 = "";
                    String value = "";
                    // qushi.anc is read in pairs of lines: the first line of each pair is read and
                    // not used, and the second holds comma-separated point names. For a second
                    // line of A, B, ,A only A and B are added: the blank entry is skipped and the
                    // second A is a duplicate. A final unpaired line is ignored.
                    while ((line = sr.ReadLine()) != null)
                    {
                        if ((line1 = sr.ReadLine()) != null)
                        {
                            string[] valuearr = line1.Split(new char[] { ',' });
                            for (int j = 0; j < valuearr.Length; j++)
                            {
                                //查找程序中有没有重复的测点
                                bool bimetsame = false;
                                value = valuearr[j].Trim();
                                if (value != string.Empty)
                                {
                                    for (int k = 0; k <= i; k++)
                                    {
                                        if (strs[k] == value)
                                        {
                                            bimetsame = true;
                                            break;
                                        }
                                    }
                                    if (bimetsame == false)
                                    {
                                        // Unlike the first file, names added from this file do not
                                        // raise ipnumber.
                                        i++;
                                        strs[i] = value;
                                        //增加自定义列
                                        DataRow row = m_lsdata.Tables["PointData"].NewRow();
                                        row["PointName"] = value;
                                        short pointindex = 0;
                                        m_pointlib.PointIndex(value, ref pointindex);
                                        row["PointIndex"] = pointindex;
                                        m_lsdata.Tables["PointData"].Rows.Add(row);
                                        m_lsdata.Tables["LS_Data"].Columns.Add(value);
                                    }
                                }
                            }
                            
                        }
                    }
                }
            
            }
        }

        #region 窗体初始化
        /// <summary>
        /// 窗体初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmMain_Load(object sender, EventArgs e)
        {
            // Nothing is set up unless GlobalClass.RunTimeModel is set. The steps run in order:
            // FrmMain_Init, then the thinking-question setup, then LoadECFConfig, then
            // DCSForm_Init.
            if(GlobalClass.RunTimeModel)
            {
                FrmMain_Init();
                //试卷给出思考题的路径和答案时读那一份，否则读工作目录下的思考题试卷（sikaoti\思考题.htm），有则读入
                if (m_sSikaotiPath != "")
                    InitSikaoti(m_sSikaotiPath, m_sSikaotiAnswer);
                else
                    InitSikaoti();
                LoadECFConfig();
                DCSForm_Init(); 
            }
            
        }
        #endregion
        #region 窗体退出处理
        /// <summary>
        /// 窗体关闭处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            is_main_closing = true;

            // The score is sent in RunMode 2 and saved in RunMode 3 or 4 before any prompt
            // appears, so this happens even if the user then cancels the close.
            if (RunMode == 2)
            {
                SendCurrentScore();
            }
            else if (RunMode == 3)
            {
                SaveCurrentScores();
            }
            else if (RunMode == 4)
            {
                SaveCurrentScoresDirect();
            }

            // A close not started by the user, such as a Windows shutdown or an Application.Exit
            // call, goes through without a prompt. So does an exam close marked by m_bexamclose.
            if (e.CloseReason != CloseReason.UserClosing)
            {
                return;
            }

            if (m_bexamclose)
            {
                return;
            }

            //询问退出
            String stringexit = "DCS仿真系统将关闭,是否继续?";
            if (RunMode == 3 || RunMode == 4)
            {
                if (m_exampaer.m_examflag == 1)
                {
                    // In an exam the prompt depends on the question position. With three rows in
                    // the paper's first table, m_curexam 2 asks whether to go on to the next
                    // question, and 3 asks for final submission.
                    if (m_exampaer.m_curexam < m_exampaer.PaperData.Tables[0].Rows.Count)
                    {
                        stringexit = "确定要进入下一道题?";
                    }
                    else
                    {
                        stringexit = "您确认要交卷吗？考试只能进行一次，不能重考！";
                    }
                }
            }
            
            // A forced logout in RunMode 4 closes without asking.
            if (force_out == true && RunMode == 4)
            {
                return;
            }
            // The default button is No, so pressing Enter does not close the form. Only Yes lets
            // the close go ahead; No or Cancel cancels it and clears is_main_closing again.
            if (MessageBox.Show(stringexit, "警告", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                return;
            }
            else
            {
                is_main_closing = false;
                e.Cancel = true;
                m_bquitok = true;
            }
        }

        #endregion
        #region 关闭时发生的操作
        /// <summary>
        /// 窗体尺寸改变时调整测评窗口位置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmMain_ReSize(object sender, EventArgs e)
        {
            if (TF != null)
            {
                // Keeps TF near the main window's top-right corner, 10 pixels in from the right
                // edge and 50 pixels below the top. For a window at X 100 that is 1200 wide, with
                // TF 300 wide, TF is placed at X 100 + 1200 - 300 - 10 = 990.
                TF.Location = new Point(Location.X + this.Width - TF.Width - 10, Location.Y + 50);
            }
        }
        /// <summary>
        /// 窗体被关闭时调用的方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Set before anything else so the child windows that receive it below already see the
            // main window as closed.
            is_main_close = true;
            DCSForm_Exit();
            Unload_MainFrm();

            // All timers are stopped before any child window or library is released, so no tick
            // handler runs during the teardown that follows.
            mathtimer.Enabled = false;
            examtimer.Enabled = false;
            timer_ESD.Enabled = false;
            Pay_Timer.Enabled = false;
            CheckServerTimer.Enabled = false;
            dogTimer.Enabled = false;
            timer_end.Enabled = false;
            timer_ReLoadSerial.Enabled = false;
            timer_command_cache.Enabled = false;

            // m_frmg is not closed here. It is unloaded, cut off from the point library, the curve
            // data and its callbacks, and moved to Left 2000. It is detached from its parent even
            // when it is already disposed.
            if (m_frmg != null)
            {
                if (!m_frmg.IsDisposed)
                {
                    m_frmg.UnloadFile();
                    m_frmg.MainAddGDEFrm = null;
                    m_frmg.MainDelGDEFrm = null;
                    m_frmg.m_lsdata = null;
                    m_frmg.SetATLLib(null);
                    
                    // Removing a freshly built handler still works, because delegates compare
                    // equal when their target and method match.
                    m_frmg.ReceiveMessage -= new MessageReceiveHandler(event_ReceiveMessage);
                    m_frmg.is_inited = false;
                    m_frmg.Left = 2000;
                }
                m_frmg.Parent = null;
            }

            if (TF != null)
            {
                if (!TF.IsDisposed)
                {
                    TF.Close();
                    TF.Dispose();
                    TF = null;
                }
            }

            //释放自动匹配进程
            if (m_autocheckserver != null)
            {
                m_autocheckserver.Abort();
                m_autocheckserver = null;
            }

            if (kh != null)
            {
                kh.Dispose();
                kh = null;
            }
            if (p3d_process != null)
            {
                // Every process named python is killed, not only the one held in p3d_process.
                Process[] ProcList = Process.GetProcessesByName("python");
                for (int i = 0; i < ProcList.Length; i++)
                {
                    ProcList[i].Kill();
                    ProcList[i].Dispose();
                }
                ProcList = null;
            }

            if (VoiceChat_dll != null)
            {
                VoiceChat_dll.Dispose();
                VoiceChat_dll = null;
            }
            if (PandaServer)
            {
                if (f_3d_message != null)
                {
                    if (!f_3d_message.IsDisposed)
                    {
                        // The 3D window is told the main window has closed before it is closed
                        // itself, and the ActiveX server is stopped with EndServer before Dispose.
                        f_3d_message.is_main_close = is_main_close;
                        f_3d_message.Close();
                        f_3d_message = null;
                    }
                }
                timer_PandaServer.Enabled = false;

                axPandaServerAcx1.EndServer();
                axPandaServerAcx1.Dispose();
            }
            if (Frm_Climb != null)
            {
                if (!Frm_Climb.IsDisposed)
                {
                    // The climbing control's timer is stopped before its window closes.
                    Frm_Climb.uC_Climbing1.timer1.Enabled = false;
                    Frm_Climb.Close();
                    Frm_Climb.Dispose();
                    Frm_Climb = null;
                }
            }
            // Runs after the child windows above have let go of the library and before the scoring
            // window is closed. ReleaseATLib itself marks scoring as not valid before unloading
            // anything.
            ReleaseATLib();
            if (m_pingfenfrm != null)
            {
                if (!m_pingfenfrm.IsDisposed)
                {
                    m_pingfenfrm.is_main_close = is_main_close;
                    m_pingfenfrm.Close();
                    m_pingfenfrm.Dispose();
                    m_pingfenfrm = null;
                }
            }
            //清理实时曲线
            if (m_lsdata != null)
            {
                m_lsdata.Clear();
                m_lsdata.Dispose();
                m_lsdata = null;
            }

            //保存最近变量值
            System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // Each value is placed into the in-memory config through SaveSetting, and config.Save
            // then writes them all to the file at once.
            SaveSetting(config, "StudentName", this.StudentName);
            SaveSetting(config, "StudentNumber", this.StudentNumber);
            SaveSetting(config, "TeacherIP", this.TeacherIP);

            //保存当前单双窗口模式
            // Written back under the same section name the constructor reads, so the window mode
            // chosen now is used at the next start.
            SaveSetting(config, "UseMuliPageMode", m_busemultimode.ToString());
            config.Save();
            config = null;

            if (b_teacher_out == true)
            { 
                // Shown modally only after everything else has been released, when the teacher
                // station has forced the project out.
                FrmInfomation Frm = new FrmInfomation("提示", "当前项目被教师站强制退出！", FrmInfomation.MODE_2_INFO);
                Frm.ShowDialog();
            }
        }

        /// <summary>
        /// Sets the section of that name, adding it when the file has none yet (Mono keeps a
        /// removed section's name, so a section is changed in place rather than removed and added).
        /// </summary>
        private static void SaveSetting(System.Configuration.Configuration config, string name, string value)
        {
            // Sections.Get returns null for a missing name. A section of that name with a
            // different type fails this cast with InvalidCastException.
            AppConfig myconfig = (AppConfig)config.Sections.Get(name);
            if (myconfig == null)
            {
                myconfig = new AppConfig();
                config.Sections.Add(name, myconfig);
            }
            // The value is set after Add on the same object, so a newly added section is saved
            // with this value as well.
            myconfig.Name = value;
        }

        //底层和拼音库的方法

        public void getpointdata(DataSet mypointdata)
        {
            //从仿真器读取最新数据
            if (m_pointlib == null)
            {
                return;
            }
            // Returns with the dataset unchanged when no library is loaded, when there are no
            // tables, or when pointdata has no rows. The table must be named pointdata and have
            // valuename, valuetype and valuefloat columns.
            if (mypointdata.Tables.Count < 1)
            {
                return;
            }
            if (mypointdata.Tables["pointdata"].Rows.Count < 1)
            {
                return;
            }
            for (int i = 0; i < mypointdata.Tables["pointdata"].Rows.Count; i++)
            {
                string valuename = mypointdata.Tables["pointdata"].Rows[i]["valuename"].ToString();
                // valuetype is converted through text to Int32, so a non-numeric entry throws
                // FormatException.
                int valuetype = System.Convert.ToInt32(mypointdata.Tables["pointdata"].Rows[i]["valuetype"].ToString());
                float recvfloat = 0;
                //value list
                if (valuetype == 0)
                {
                    // Only type 0 rows are read from the library. recvfloat starts at 0 for each
                    // row, so every other row, such as a type 1 row, gets valuefloat written as 0.
                    m_pointlib.POgs_getrealnew(valuename, -1, ref recvfloat);
                }
                mypointdata.Tables["pointdata"].Rows[i]["valuefloat"] = recvfloat.ToString();
            }//for
        }

        //运行逻辑
        private void RunMathOnceForServer()
        {
            // Uses the same engine choice as RunMathOnce, then sends results through EsCStudent1
            // after the step. The native branch sends both the PB data and the math data, the
            // Fortran branch sends only the PB data, and branch 1 sends nothing.
            if (m_math_id == 3)     //native mode
            {
                m_pointlib.NM_MDC_RunMath();
                this.EsCStudent1.Union_SendPBData();
                this.EsCStudent1.Union_SendMathData();
            }
            else if (m_math_id == 0)        //fortran mode
            {
                // model1 is invoked by reflection through m_fortran_type on m_fortran_math, so
                // this must run before ReleaseATLib releases that object.
                m_fortran_type.InvokeMember("model1", BindingFlags.InvokeMethod, null, m_fortran_math, null);
                this.EsCStudent1.Union_SendPBData();
            }
            else if(m_math_id == 1)
            {
                m_pointlib.FX_Math_ExecuteFunctionByName("MODEL1");
            }
        }
        //运行逻辑
        private void RunMathOnce()
        {
            // Runs one logic step without sending anything. An m_math_id other than 3, 0 or 1 does
            // nothing.
            if (m_math_id == 3)     //native mode
            {
                m_pointlib.NM_MDC_RunMath();
            }
            else if (m_math_id == 0)        //fortran mode
            {
                m_fortran_type.InvokeMember("model1", BindingFlags.InvokeMethod, null, m_fortran_math, null);
            }
            else if (m_math_id == 1)//C mode
            {
                m_pointlib.FX_Math_ExecuteFunctionByName("MODEL1");
            }
        }

        #endregion
        #endregion
    }
}
