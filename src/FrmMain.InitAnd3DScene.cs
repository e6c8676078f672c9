/*
 * Builds the main form's hardware-communication and initial-state menus, dispatches their clicks
 * by caption, and runs the start-up sequence that picks a joint-operation mode, loads point data,
 * creates the scoring window and enables timers according to RunMode and the exam flags. When
 * PandaServer is on, it starts the server ActiveX and, in some p3d_mode values, a Python process
 * in the project's G3D folder. A timer then keeps a dictionary of PointStruct entries in step
 * between the point library and the 3D side: values pushed by the 3D side are flagged by the point
 * event and written into the library on the next tick, and all other points are read from the
 * library and sent out when they change, plus a forced send every twelfth tick. Menu captions
 * double as state, so OnTongXun_Click chooses its action from the text the clicked item shows and
 * rewrites that text afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Data.Odbc;
using Microsoft.Win32;
using System.Diagnostics;    //系统进程
using System.Data.OleDb;
using ATLIB32Lib;
using System.Web;
using System.Runtime.InteropServices;

using CGWindows;
using NetWorkingLib;
using System.ServiceProcess;

namespace IxreVio
{
    public partial class FrmMain : System.Windows.Forms.Form
    {
        #region 公共变量
        /// <summary>
        /// Static, so one instance is shared by every FrmMain; it starts as null.
        /// </summary>
        public static CheckEsd CheckEsdTime = null;        // 防潜
        #endregion 公共变量

        /// <summary>  初始化硬件通讯菜单及事件  </summary>
        protected virtual ToolStripMenuItem initYingJianTongXun()
        {
            // The item name "yingjiantongxun" is the key OnTongXun_Click uses to find this menu in
            // Tool_Strip.Items, so the two must stay identical.
            ToolStripMenuItem OpcMenuItem = new ToolStripMenuItem("硬件通讯", null, null, "yingjiantongxun");
           
            //根据硬件类型截止菜单显示
            StreamReader sw_hw = null;
            // Plain string concatenation, so any path separator must already end ProjectPath or
            // ProjectName.
            string str_hardware_file = ProjectPath + ProjectName + "hardware.txt";
            // If the file is missing the flag stays empty, matches none of the branches below, and
            // the item keeps its default caption with no drop-down entries.
            string hardware_flag = string.Empty;
            if (File.Exists(str_hardware_file))
            {
                // The file is read as GB2312; its first line names the hardware kind and picks the
                // branch below.
                sw_hw = new StreamReader(str_hardware_file, System.Text.Encoding.GetEncoding("GB2312"));
                hardware_flag = sw_hw.ReadLine();
            }

            // For OPC the file's second line is the server name and the third the server IP; a
            // short file leaves them empty instead of null.
            if (hardware_flag ==  "OPC_Server")
            {
                OpcMenuItem.Visible = true;
                OpcMenuItem.DropDownItems.Clear();   

                OpcMenuItem.Text = "OPC Server";
                // The entry reflects the current m_connectopc, so rebuilding the menu while
                // connected offers the disconnect caption that OnTongXun_Click expects.
                if (m_connectopc)
                {
                    OpcMenuItem.DropDownItems.Add("断开同OPC Server的连接", null, new EventHandler(OnTongXun_Click));
                }
                else
                {
                    OpcMenuItem.DropDownItems.Add("连接到OPC Server", null, new EventHandler(OnTongXun_Click));
                }
                // ReadLine returns null at end of file, which is why each read is followed by a
                // null check.
                opc_server_name = sw_hw.ReadLine();
                if (opc_server_name == null) opc_server_name = string.Empty;
                opc_server_ip = sw_hw.ReadLine();
                if (opc_server_ip == null) opc_server_ip = string.Empty;
            }
            else if (hardware_flag == "Hardware")
            {
                OpcMenuItem.Visible = true;
                OpcMenuItem.DropDownItems.Clear();
                

                // The connect entry must stay first: OnTongXun_Click toggles its caption through
                // DropDownItems[0] rather than through the clicked item.
                OpcMenuItem.Text = "硬件通讯";
                OpcMenuItem.DropDownItems.Add("连接到硬件", null, new EventHandler(OnTongXun_Click));
                OpcMenuItem.DropDownItems.Add("操作位号报表", null, new EventHandler(OnTongXun_Click));
            }
            else if (hardware_flag == "DVPPLC")
            {
                OpcMenuItem.Visible = true;
                OpcMenuItem.DropDownItems.Clear();


                // The ModBus entry is chosen from m_modbus the same way the OPC entry is chosen
                // from m_connectopc.
                OpcMenuItem.Text = "ModBus";
                if (m_modbus)
                {   
                    OpcMenuItem.DropDownItems.Add("断开ModBus连接", null, new EventHandler(OnTongXun_Click));
                }
                else
                {
                    OpcMenuItem.DropDownItems.Add("连接到ModBus", null, new EventHandler(OnTongXun_Click));
                }
            }
            // The reader exists only when hardware.txt was found, so it is closed only in that
            // case.
            if (sw_hw != null)
            {
                sw_hw.Close();
            }
            return OpcMenuItem;
        }
        /// <summary>
        /// Empty here; OnTongXun_Click calls it right before InitOPC, so an override can preset
        /// point values before the OPC connection starts.
        /// </summary>
        protected virtual void readInitPointValue()
        {
            //预先赋值
        }
        protected virtual void OnTongXun_Click(Object obj, EventArgs e)
        {
            // Every drop-down entry shares this handler, and the action is chosen by the caption
            // the item shows at click time; unknown captions return without doing anything.
            String original_text = ((ToolStripMenuItem)obj).Text;
            switch (original_text)
            {
                
                #region 调用OPC连接
                // 断开当前软件与OPC的连接
                case "断开同OPC Server的连接":
                    // The caption and the initial-state menu change only if the disconnect really
                    // cleared m_connectopc; otherwise the item keeps offering disconnect.
                    DisConnectOPC();
                    if (!m_connectopc)
                    {
                        ((ToolStripMenuItem)obj).Text = "连接到OPC Server";
                        // Hides the item built by initYingJianZhuangTai, which is shown only while
                        // an OPC connection is up.
                        this.Tool_Strip.Items["yingjianchushijiaoyan"].Visible = false;
                    }
                    break;
                // 连接到OPC
                case "连接到OPC Server":
                    // Success is judged afterwards from m_connectopc, not from a return value of
                    // InitOPC.
                    readInitPointValue();  //预先赋值
                    InitOPC();                         
                    if (m_connectopc)
                    {
                        ((ToolStripMenuItem)obj).Text = "断开同OPC Server的连接";
                        this.Tool_Strip.Items["yingjianchushijiaoyan"].Visible = true;
                    }
                    break;
                #endregion 调用OPC连接

                //# 连接到硬件
                case "断开连接":
                // Both captions share one case; m_connecthd picks the direction, 0 connecting and
                // 1 disconnecting, and any other value does nothing.
                case "连接到硬件":
                    //当前软件与硬件断开连接
                    if (m_connecthd == 0)
                    {
                        m_hasHandWare = true;

                        // InitHandWareMain runs only on the first connect; m_hardwareinit then
                        // stays 1, so later reconnects skip it.
                        if (m_hardwareinit == 0)
                        {
                            InitHandWareMain();
                            m_hardwareinit = 1;
                        }


                        SetStatus(1);   //1连接，0断开

                        //修改菜单
                        ToolStripMenuItem pToolMnu = (ToolStripMenuItem)Tool_Strip.Items["yingjiantongxun"];
                        // Renames the first drop-down entry of the menu looked up by name,
                        // matching the order set in initYingJianTongXun; m_connecthd then records
                        // the new state for the next click.
                        pToolMnu.DropDownItems[0].Text = "断开连接";
                        m_connecthd = 1;
                    }
                    else if (m_connecthd == 1)
                    {
                        m_hasHandWare = false;

                        SetStatus(0);   //1连接，0断开

                        ToolStripMenuItem pToolMnu = (ToolStripMenuItem)Tool_Strip.Items["yingjiantongxun"];
                        pToolMnu.DropDownItems[0].Text = "连接到硬件";
                        m_connecthd = 0;
                    }
                    break;
                // The report entry exists only in the "Hardware" menu layout.
                case "操作位号报表":
                    MakeOperateRPT();
                    break;
                case "断开ModBus连接":
                    // The caption flips to the connect entry right after the call, so the next
                    // click reconnects.
                    DisConnectModbus();
                    ((ToolStripMenuItem)obj).Text = "连接到ModBus";
                    break;
                case "连接到ModBus":
                    // Likewise the caption flips to the disconnect entry after InitModbus.
                    InitModbus();
                    ((ToolStripMenuItem)obj).Text = "断开ModBus连接";
                    break;
                default:
                    return;
            }
        }
      
        /// <summary> 初始化菜单“硬件初始状态校验”及事件  </summary>
        protected virtual ToolStripMenuItem initYingJianZhuangTai()
        {
           
            // The name "yingjianchushijiaoyan" is the key the OPC branches of OnTongXun_Click use
            // to show and hide this item; it starts visible only if OPC is already connected when
            // the menu is built.
            ToolStripMenuItem StateMenuItem = new ToolStripMenuItem("硬件初始状态校验", null, null, "yingjianchushijiaoyan");
         
            StateMenuItem.Click+= new System.EventHandler(this.OnTestHardState_Click);
            if (m_connectopc)
            {
                StateMenuItem.Visible = true;
            }
            else
            {
                StateMenuItem.Visible = false;
            }
            return StateMenuItem;
        }
        /// <summary>  硬件通讯保持初始状态校验  </summary>
        /// <param name="obj"></param>
        /// <param name="e"></param>
        public virtual void OnTestHardState_Click(Object obj, EventArgs e)
        {
        }

        /// <summary> 判断是为新手演练或考核  </summary>
        protected virtual void OnZhuangTai_Click(Object obj, EventArgs e)
        {
        }

        protected virtual void DCSForm_Exit()
        {
           
        }

        /// <summary>
        /// Start-up order: enable timers, map p3d_mode to a union mode, run the RunMode/exam-flag
        /// branch, set up payment timing, reset exam timing for the 3D exam flag, build the tool
        /// strip with the exam flag swapped, then hot keys, right menu, Panda3D, serial port and
        /// TCP server.
        /// </summary>
        public void FrmMain_Init()
        {
            // timer_command_cache_Tick sets command_cache to true once this timer fires.
            timer_command_cache.Enabled = true;
            CheckServerTimer.Enabled = true;
            //设置联合操作模式
            if (p3d_mode == 1)
            {
                // p3d_mode 1 maps to server, 2 to workstation, 3 and 4 to no union; any other
                // value leaves m_unionmode as it was.
                m_unionmode = UNIONMODE.UN_SERVER;
            }
            else if (p3d_mode == 2)
            {
                m_unionmode = UNIONMODE.UN_WORKSTATION;
            }
            else if (p3d_mode == 3)
            {
                m_unionmode = UNIONMODE.UN_NONE;
            }
            else if (p3d_mode == 4)
            {
                m_unionmode = UNIONMODE.UN_NONE;
            }

            //>>联机培训考试模式
            if ((RunMode == 3 || RunMode == 4) && m_exampaer.m_examflag == 3)
            {
                // Runs only in this branch, before the point library is loaded from ProjectPath,
                // ShiBiao, ProjectName, ShujuName and MathName.
                GetSelectProjectInfo();
                   

                //初始化位号数据
                if (!InitATLibObj(this.ProjectPath, this.ShiBiao, this.ProjectName, this.ShujuName, this.MathName))
                {
                    // A load failure only shows a message; mathtimer stays off, but the scoring
                    // window below is still built.
                    MessageBox.Show("Can not load point lib!");
                }
                else
                {
                    if (m_unionmode == UNIONMODE.UN_SERVER)
                    {
                        // An empty server name returns from FrmMain_Init entirely, so the scoring
                        // window, tool strip, right menu, Panda3D, serial port and TCP setup below
                        // are all skipped.
                        if (m_unionservername == string.Empty) return;
                        //数据联合操作协议
                        InitUnionCtrl();
                        // Server order: InitUnionCtrl, host mode off, StartServer with the group
                        // name, then the point library switches to union server.
                        this.EsCStudent1.SetMigrateHostMode(false);  //设置控制转换有效    
                        this.EsCStudent1.StartServer(m_unionservername); //初始化联合操作的服务器
                        m_pointlib.Union_MakeServer();  //执行联合操作的仿真服务器
                        m_unionstring = "已经连接操作组：" + m_unionservername;

                    }
                    else if (m_unionmode == UNIONMODE.UN_WORKSTATION)
                    {
                        if (m_unionservername == string.Empty) return;
                        //数据联合操作协议
                        InitUnionCtrl();
                        this.EsCStudent1.SetMigrateHostMode(false);  //设置控制转换有效	
                        // The workstation connects to the named server and the library switches to
                        // student mode; the status text says connecting, not connected.
                        this.EsCStudent1.ConnectServer(m_unionservername);
                        m_pointlib.Union_MakeStu();  //执行联合操作的学生站
                        m_unionstring = "正在连接操作组：" + m_unionservername;
                    }
                    else if (m_unionmode == UNIONMODE.UN_NONE)   //单机模式
                    {
                        m_unionstring = "";
                    }

                    //计算任务计时
                    mathtimer.Enabled = true;
                }

                // The scoring window is created only once; a later call reuses it with its
                // existing handlers and loaded scoring file, and each branch below repeats this
                // block.
                if (m_pingfenfrm == null)
                {
                    PFStepSingleton.CreateNewPFStep();   //记录上次评分信息的动作
                    m_pfinfolist = new CPFinfoList(new CPFInfoListChangedHandler(OnPFinfoChanged));
                    m_pingfenfrm = new FrmPingfen();
                    m_pingfenfrm.OnPFInformation += new PFInfomationDelegate(OnPFInfoMessage);
                    m_pingfenfrm.ReceiveMessage += new MessageReceiveHandler(event_ReceiveMessage);
                    m_pingfenfrm.ProjectPath = this.ProjectPath;
                    m_pingfenfrm.m_pointlib = m_pointlib;
                    m_pingfenfrm.m_workpath = m_strWorkPath;
                    // Plain concatenation, so m_strWorkPath must end with a separator for the
                    // TEACHSYS folder to resolve.
                    m_pingfenfrm.LoadPingfen(m_strWorkPath + "TEACHSYS\\" + this.PingfenName);
                    m_pingfenfrm.SetStudentInfo(this.StudentName);
                    // Shown minimized; isvisible is set after the block so a reused window is
                    // marked as well.
                    m_pingfenfrm.WindowState = FormWindowState.Minimized;
                    m_pingfenfrm.Show();
                }


                m_pingfenfrm.isvisible = true;
                // Sends the rebind message through m_client once setup is done.
                m_client.SendString("正常", MSGTYPE.REBIND_MSGTYPE);  //rebind
            }
            //<<联机培训考试模式


            //>>单机自学
            else if (RunMode == 1 || RunMode == 2)
            {
                //初始化位号数据
                if (!InitATLibObj(this.ProjectPath, this.ShiBiao, this.ProjectName, this.ShujuName, this.MathName))
                {
                    // Self-study (RunMode 1 or 2) loads points and starts mathtimer on success but
                    // sends no rebind message.
                    MessageBox.Show(this, "Can not load point lib!");
                }
                else
                {
                    //计算任务计时
                    mathtimer.Enabled = true;
                }
                if (m_pingfenfrm == null)
                {
                    PFStepSingleton.CreateNewPFStep();   //记录上次评分信息的动作
                    m_pfinfolist = new CPFinfoList(new CPFInfoListChangedHandler(OnPFinfoChanged));
                    m_pingfenfrm = new FrmPingfen();
                    m_pingfenfrm.OnPFInformation += new PFInfomationDelegate(OnPFInfoMessage);
                    m_pingfenfrm.ReceiveMessage += new MessageReceiveHandler(event_ReceiveMessage);
                    m_pingfenfrm.ProjectPath = this.ProjectPath;
                    m_pingfenfrm.m_pointlib = m_pointlib;
                    m_pingfenfrm.m_workpath = m_strWorkPath;
                    m_pingfenfrm.LoadPingfen(m_strWorkPath + "TEACHSYS\\" + this.PingfenName);
                    m_pingfenfrm.SetStudentInfo(this.StudentName);
                    m_pingfenfrm.WindowState = FormWindowState.Minimized;
                    m_pingfenfrm.Show();
                }
                m_pingfenfrm.isvisible = true;

            }
            //<<单机自学


            //>>联机考试
            else if ((RunMode == 3 || RunMode == 4) && m_exampaer.m_examflag == 1)
            {
                // Exam mode (flag 1) loads no point library here; m_bwaittochangeexam is raised
                // only while BeginExam runs.
                m_bwaittochangeexam = true;
                #region 90秒不作答

                // The exam timer is stopped during BeginExam and restarted after begin time, spent
                // time and pause count are reset, so timing starts after BeginExam returns.
                examtimer.Enabled = false;
                BeginExam();
                m_bwaittochangeexam = false;
                #endregion 90秒不作答


                this.m_exampaer.m_begintime = System.DateTime.Now;
                this.m_exampaer.m_curspendtime = 0;
                // The rebind message is sent here and again at the end of this branch.
                m_client.SendString("正常", MSGTYPE.REBIND_MSGTYPE);

                this.m_exampaer.m_pausesections = 0;
                examtimer.Enabled = true;
                this.m_exampaer.m_bexambegin = true;
                if (m_pingfenfrm == null)
                {
                    PFStepSingleton.CreateNewPFStep();   //记录上次评分信息的动作
                    m_pfinfolist = new CPFinfoList(new CPFInfoListChangedHandler(OnPFinfoChanged));
                    m_pingfenfrm = new FrmPingfen();
                    m_pingfenfrm.OnPFInformation += new PFInfomationDelegate(OnPFInfoMessage);
                    m_pingfenfrm.ReceiveMessage += new MessageReceiveHandler(event_ReceiveMessage);
                    m_pingfenfrm.ProjectPath = this.ProjectPath;
                    m_pingfenfrm.m_pointlib = m_pointlib;
                    m_pingfenfrm.m_workpath = m_strWorkPath;
                    m_pingfenfrm.LoadPingfen(m_strWorkPath + "TEACHSYS\\" + this.PingfenName);
                    m_pingfenfrm.SetStudentInfo(this.StudentName);
                    m_pingfenfrm.WindowState = FormWindowState.Minimized;
                    m_pingfenfrm.Show();
                }
                m_pingfenfrm.isvisible = true;
                m_bwaittochangeexam = false;
                m_client.SendString("正常", MSGTYPE.REBIND_MSGTYPE);
            }
            //<<联机考试


            //>>联机考核
            else if ((RunMode == 3 || RunMode == 4) && m_exampaer.m_examflag == 0)
            {
                //初始化位号数据
                if (!InitATLibObj(this.ProjectPath, this.ShiBiao, this.ProjectName, this.ShujuName, this.MathName))
                {
                    // Assessment (flag 0) and makeup (flag 2) do the same as flag 3 minus the
                    // union setup: load points, start mathtimer on success, create the scoring
                    // window once, then rebind.
                    MessageBox.Show("Can not load point lib!");
                }
                else
                {
                    //计算任务计时
                    mathtimer.Enabled = true;
                }
                if (m_pingfenfrm == null)
                {
                    PFStepSingleton.CreateNewPFStep();   //记录上次评分信息的动作
                    m_pfinfolist = new CPFinfoList(new CPFInfoListChangedHandler(OnPFinfoChanged));
                    m_pingfenfrm = new FrmPingfen();
                    m_pingfenfrm.OnPFInformation += new PFInfomationDelegate(OnPFInfoMessage);
                    m_pingfenfrm.ReceiveMessage += new MessageReceiveHandler(event_ReceiveMessage);
                    m_pingfenfrm.ProjectPath = this.ProjectPath;
                    m_pingfenfrm.m_pointlib = m_pointlib;
                    m_pingfenfrm.m_workpath = m_strWorkPath;
                    m_pingfenfrm.LoadPingfen(m_strWorkPath + "TEACHSYS\\" + this.PingfenName);
                    m_pingfenfrm.SetStudentInfo(this.StudentName);
                    m_pingfenfrm.WindowState = FormWindowState.Minimized;
                    m_pingfenfrm.Show();
                }
                m_pingfenfrm.isvisible = true;
                m_client.SendString("正常", MSGTYPE.REBIND_MSGTYPE);  //rebind
            }
            //<<联机考核


            //>>补考
            else if ((RunMode == 3 || RunMode == 4) && m_exampaer.m_examflag == 2)
            {
                //初始化位号数据
                if (!InitATLibObj(this.ProjectPath, this.ShiBiao, this.ProjectName, this.ShujuName, this.MathName))
                {
                    MessageBox.Show("Can not load point lib!");
                }
                else
                {
                    //计算任务计时
                    mathtimer.Enabled = true;
                }
                if (m_pingfenfrm == null)
                {
                    PFStepSingleton.CreateNewPFStep();   //记录上次评分信息的动作
                    m_pfinfolist = new CPFinfoList(new CPFInfoListChangedHandler(OnPFinfoChanged));
                    m_pingfenfrm = new FrmPingfen();
                    m_pingfenfrm.OnPFInformation += new PFInfomationDelegate(OnPFInfoMessage);
                    m_pingfenfrm.ReceiveMessage += new MessageReceiveHandler(event_ReceiveMessage);
                    m_pingfenfrm.ProjectPath = this.ProjectPath;
                    m_pingfenfrm.m_pointlib = m_pointlib;
                    m_pingfenfrm.m_workpath = m_strWorkPath;
                    m_pingfenfrm.LoadPingfen(m_strWorkPath + "TEACHSYS\\" + this.PingfenName);
                    m_pingfenfrm.SetStudentInfo(this.StudentName);
                    m_pingfenfrm.WindowState = FormWindowState.Minimized;
                    m_pingfenfrm.Show();
                }
                m_pingfenfrm.isvisible = true;
                m_client.SendString("正常", MSGTYPE.REBIND_MSGTYPE);  //rebind
            }
            //<<补考
            if (m_client != null && RunMode == 4)
            {
                // Only RunMode 4 with a client runs this; a demo forces pay type "0" and a 30
                // limit for dogTimer, pay type "2" reads the user hours, and Pay_Timer starts in
                // every case.
                if (m_client.sWt_IsDemo == "TRUE")   //试用
                {
                    m_client.sWT_PayType = "0";
                    max_dog_time = 30;
                    this.dogTimer.Enabled = true;
                }
                else if (this.m_client.sWT_PayType == "2")
                {
                    try
                    {
                        // A value that cannot be converted, such as "abc", lands in the catch,
                        // which sets UserHours to 0 and shows the error modally.
                        this.UserHours = Convert.ToSingle(this.m_client.sWt_UserHours);
                    }
                    catch (Exception ee)
                    {
                        this.UserHours = 0;
                        FrmInfomation Frminfo = new FrmInfomation("提示", "课时计算错误！\r\n\r\n" + ee.Message, FrmInfomation.MODE_3_SURE);
                        Frminfo.ShowDialog();
                    }
                }

                this.Pay_Timer.Enabled = true;
            }

          
            // Keyed on the 3D exam flag: resets begin time, spent time and pauses and restarts
            // examtimer without calling BeginExam; a 3D flag of 0 does nothing.
            if ((RunMode == 3 || RunMode == 4) && m_exampaer.m_p3d_examflag == 1)
            {
                m_bwaittochangeexam = true;
                #region 90秒不作答

                examtimer.Enabled = false;
                m_bwaittochangeexam = false;
              
                #endregion 90秒不作答
              
                this.m_exampaer.m_begintime = System.DateTime.Now;
                this.m_exampaer.m_curspendtime = 0;
                this.m_exampaer.m_pausesections = 0;
                examtimer.Enabled = true;
                this.m_exampaer.m_bexambegin = true;

               
            }
            else if ((RunMode == 3 || RunMode == 4) && m_exampaer.m_p3d_examflag == 0)
            {
            }
            // m_examflag is swapped for m_p3d_examflag while the tool strip, modes and rights are
            // built, then restored after ChangeMode2; when m_exampaer is null nothing is swapped.
            int examflag_temp = 0;
            if (m_exampaer != null)
            {
                examflag_temp = m_exampaer.m_examflag;
                m_exampaer.m_examflag = m_exampaer.m_p3d_examflag;
            }

            //评分自动提示窗口，位于主窗口右上角
            if (ShowTransForm)
            {
                // A new TransForm is created on each call, and FrmMain_ReSize is run once so it is
                // positioned against the main window.
                TF = new TransForm.TransForm();
                TF.Show();
                FrmMain_ReSize(this, EventArgs.Empty);
            }

            // Runs after the flag swap, so menu building sees the 3D exam flag.
            InitToolStrip(this.Tool_Strip);
            
            this.ChangeMode();

            //如果是考试，工程文件中的权限“sRight”生效。如有，隐藏相应菜单
            if (m_exampaer != null && m_exampaer.sRight != "" && Tool_Strip != null)
            {
                // Rights are applied only when sRight is non-empty and the tool strip exists.
                shouquan(m_exampaer.sRight);
            }
            
            ChangeMode2();
            if (m_exampaer != null)
            {
                m_exampaer.m_examflag = examflag_temp;
            }

            // The handler is kept in hot_key_handler; each call to FrmMain_Init adds one more
            // handler to kh.KeyIntercepted.
            hot_key_handler = new KeyboardHook.KeyboardHookEventHandler(Onkh_KeyIntercepted);
            kh.KeyIntercepted += hot_key_handler;
            //右侧菜单条，菜单命令经 Txt_Message 送到 OnMenuMessage
            m_rightmenu = new FrmRightMenu();
            m_rightmenu.m_workpath = m_strWorkPath;
            m_rightmenu.ReceiveMessage += new NetWorkingLib.MessageReceiveHandler(event_ReceiveMessage);
            m_rightmenu.Show(this);
            if (PandaServer)
            {
                // The server starts only in modes 1, 3 and 4, and only with ServerConfig.dat
                // present; timer_PandaServer runs only if StartServer was called.
                if (this.p3d_mode == 1|| this.p3d_mode == 3 || this.p3d_mode == 4)
                {
                    String ServerConfig_File = this.ProjectPath + this.ProjectName + "G3D\\ServerConfig.dat";
                    if (File.Exists(ServerConfig_File))
                    {
                        int StartServer_return = this.axPandaServerAcx1.StartServer(this.PandaServer_Type, ServerConfig_File);
                        timer_PandaServer.Enabled = true;
                    }
                    else
                    {
                        // The missing-config error is shown non-modally, and start-up goes on.
                        FrmInfomation Frminfo = new FrmInfomation("错误", "没有发现 Panda3D 通讯配置文件 ServerConfig.dat ", FrmInfomation.MODE_3_SURE);
                        Frminfo.Show();
                    }
                    // The 3D message window is created once; its send event is routed to
                    // p3d_send_message.
                    if (this.f_3d_message == null)
                    {
                        
                        this.f_3d_message = new Frm3DMessage();
                        this.f_3d_message.WindowState = FormWindowState.Minimized;
                        this.f_3d_message.send_message_event += new Frm3DMessage.send_message_handler(this.p3d_send_message);
                        this.f_3d_message.Show();
                    }
                }
                // Runs in every mode while PandaServer is on, including mode 2 where no server was
                // started.
                Panda_3D_Init();
            }
            //串口硬键盘和位号数据服务（命令行给出串口或端口时）
            LoadSerialPortDriver();
            InitTCPServer();
        }
        protected virtual void DCSForm_Init()
        {
            
        }
        public void Panda_3D_Init()
        {
            // Modes of 0 or below return before any 3D file is touched.
            if (this.p3d_mode <= 0)
            {
                return;
            }
            String str_3d_project_path = this.ProjectPath + this.ProjectName + "G3D";
            String str_command = String.Empty;
            // Without the G3D folder the method stops after a non-modal notice, so Project.ini is
            // not written and voice chat is not started.
            if (!Directory.Exists(str_3d_project_path))
            {
                FrmInfomation Frminfo = new FrmInfomation("提示", "没有发现3D程序，请仔细检查！", FrmInfomation.MODE_2_INFO);
                Frminfo.Show();
                return;
            }
            if (this.p3d_mode > 0)
            {
                // File.WriteAllText overwrites Project.ini with Project_ini as UTF-8 and throws if
                // the config folder is missing.
                File.WriteAllText(str_3d_project_path + "\\config\\Project.ini", this.Project_ini, Encoding.UTF8);
            }
            if (this.p3d_mode == 1)
            {
                // Mode 1 launches nothing locally; it sends "ALLGO" over the bridge message type.
                m_client.SendString("ALLGO", MSGTYPE.BRIDGE_MSGTYPE);
            }
            else if (this.p3d_mode == 2)
            {
                #region 自定义启动背景图
                String backgroundImage_file = str_3d_project_path + "\\backgroundImage.png";
                if (File.Exists(backgroundImage_file))
                {
                    this.BackgroundImageLayout = ImageLayout.Stretch;
                    // Image.FromFile keeps the file open until the image is disposed.
                    this.BackgroundImage = Image.FromFile(backgroundImage_file);
                }
                #endregion 自定义启动背景图

                str_command = "cmd.exe";
                this.p3d_process = new System.Diagnostics.Process();
                this.p3d_process.StartInfo.FileName = str_command;
                this.p3d_process.StartInfo.Verb = "Open";
                // cmd /c runs python.exe main.py in the G3D folder, so python.exe must be found on
                // PATH; Verb is ignored because UseShellExecute is false, and the process is not
                // waited on.
                this.p3d_process.StartInfo.Arguments = "/c python.exe  main.py";
                this.p3d_process.StartInfo.UseShellExecute = false;
                this.p3d_process.StartInfo.CreateNoWindow = true;
                this.p3d_process.StartInfo.WorkingDirectory = str_3d_project_path;
                this.p3d_process.Start();
            }
            else if (this.p3d_mode == 3)
            {

            }
            else if (this.p3d_mode == 4)
            {
                str_command = "cmd.exe";
                this.p3d_process = new System.Diagnostics.Process();
                this.p3d_process.StartInfo.FileName = str_command;
                this.p3d_process.StartInfo.Verb = "Open";
                this.p3d_process.StartInfo.Arguments = "/c python.exe  main.py";
                this.p3d_process.StartInfo.UseShellExecute = false;
                // Mode 4 starts the same command as mode 2 but with its console window visible.
                this.p3d_process.StartInfo.CreateNoWindow = false;
                this.p3d_process.StartInfo.RedirectStandardOutput = false;
                this.p3d_process.StartInfo.WorkingDirectory = str_3d_project_path;
                this.p3d_process.Start();
                 
            }
            // Voice chat starts for every mode above 0 once the G3D folder exists.
            this.VoiceChat_dll = new VoiceChat.VoiceChatDLL();
            this.VoiceChat_dll.Start(this, TeacherIP);
        }

        private void timer_PandaServer_Tick(object sender, EventArgs e)
        {
           
            #region 足够低的频率刷新全位号
            // The name list is fetched lazily; if the server returns no names the dictionary stays
            // null, the tick returns, and the fetch is retried on the next tick.
            if (this.m_PandaServer_Point == null)  //需要从 ProjectINI 读取点名
            {
                string[] point_name ={ };
                // The array is wrapped in a VariantWrapper so it crosses the ActiveX call by
                // reference and comes back as a string array.
                object variant_pointname = new VariantWrapper(point_name);
                int GetPointNames_V_return = this.axPandaServerAcx1.GetPointNames_V(ref variant_pointname);
                point_name = (string[])variant_pointname;
                if (point_name.Length > 0)
                {
                    this.m_PandaServer_Point = new Dictionary<string, PointStruct>();
                    for (int i = 0; i < point_name.Length; i++)
                    {
                        PointStruct point=new PointStruct();
                        // Spaces are removed; the stripped name, in its original case, becomes the
                        // dictionary key, while the upper-cased name is used for the library
                        // lookup.
                        point_name[i] = point_name[i].Replace(" ", "");
                        string[] strTemp = point_name[i].Split('.');
                        point.name = point_name[i].ToUpper();

                        short shortIndex1 = -1;
                        short shortIndex2 = -1;
                        float value = 0;
                       
                        // Split always returns at least one element, so this only tests
                        // m_pointlib; with no library every point is skipped, but the dictionary
                        // is still created, so names are not fetched again.
                        if (strTemp.Length > 0 && this.m_pointlib != null)
                        {                            
                            m_pointlib.PointIndex2(point.name, ref shortIndex1, ref shortIndex2);
                        }
                        else
                        {
                            continue;
                        }

                        // index and tail are whatever PointIndex2 left in the two shorts, which
                        // start at -1.
                        point.index = shortIndex1;
                        point.tail = shortIndex2;
                        
                        this.m_pointlib.POgs_real(shortIndex1, shortIndex2, ref value);
                        point.value = value;
                        // old_value is set one above value so the first tick sees a difference and
                        // sends every point, e.g. 25.0 gives 26.0 and a gap of 1.0; from
                        // 16,777,216 up the +1 is lost to float rounding and the first send waits
                        // for the forced sync.
                        point.old_value = value + 1;
                        // Dictionary.Add throws ArgumentException if two names become equal once
                        // spaces are removed.
                        this.m_PandaServer_Point.Add(point_name[i], point);
                       
                    }
                }
            }
            if (this.m_PandaServer_Point == null)
            {
                return;
            }

          //拿到所有点名的keys
            Dictionary<string, PointStruct>.KeyCollection keyCol = this.m_PandaServer_Point.Keys;
          
            // Names are stored for every key, but a value slot is filled only when that point is
            // sent.
            string[] string_point_name = new string[keyCol.Count];
            float[] float_point_value = new float[keyCol.Count];
            int i_loop_num_ = 0;
            foreach (string key in keyCol)
            {
               string_point_name[i_loop_num_] = key;

               // PointStruct is a class, so these assignments change the object stored in the
               // dictionary; refresh is set by the point event when the 3D side pushed a value.
               if (m_PandaServer_Point[key].refresh) //true 为 P3D 要求写位号
               {
                   // A pushed value differing by more than 0.0001 is written into the library and
                   // recorded in old_value, so the read branch will not echo it back; e.g. old
                   // 10.0 and pushed 12.5 writes 12.5 and sets old_value to 12.5.
                   if (Math.Abs(m_PandaServer_Point[key].value - m_PandaServer_Point[key].old_value) > 0.0001)
                   {
                       this.m_pointlib.POss_real(this.m_PandaServer_Point[key].index, this.m_PandaServer_Point[key].tail,this.m_PandaServer_Point[key].value);
                       this.m_PandaServer_Point[key].refresh = false;
                       this.m_PandaServer_Point[key].old_value = m_PandaServer_Point[key].value;
                       
                   }
                   else
                   {
                       // The same value as last synced changes nothing, and the point goes back to
                       // read mode too.
                       this.m_PandaServer_Point[key].refresh = false;
                   }
               }
               else     //p3d 要求读位号
               {
                       // Reading by ref into value works because the dictionary holds class
                       // instances.
                       this.m_pointlib.POgs_real(this.m_PandaServer_Point[key].index, 
                                                      this.m_PandaServer_Point[key].tail, 
                                                 ref this.m_PandaServer_Point[key].value);

                        // P3D_send_value_step counts 0 to 11 and then wraps, so every twelfth tick
                        // sends all read points whether or not they changed.
                        if (P3D_send_value_step == 10)   //强制数据同步
                        {
                            float_point_value[i_loop_num_] = m_PandaServer_Point[key].value;
                            this.axPandaServerAcx1.SetPoint(string_point_name[i_loop_num_], float_point_value[i_loop_num_]);
                            m_PandaServer_Point[key].old_value = m_PandaServer_Point[key].value;
                        }
                        else
                        {
                            // Between forced syncs a point is sent only when it moved more than
                            // 0.0001 since the last send, e.g. 3.0 to 3.00005 is not sent.
                            if (Math.Abs(m_PandaServer_Point[key].value - m_PandaServer_Point[key].old_value) > 0.0001)
                            {
                                float_point_value[i_loop_num_] = m_PandaServer_Point[key].value;
                                this.axPandaServerAcx1.SetPoint(string_point_name[i_loop_num_], float_point_value[i_loop_num_]);
                                m_PandaServer_Point[key].old_value = m_PandaServer_Point[key].value;
                            }
                            else
                            {
                            }
                        }
                  

               }                        
                i_loop_num_++;
            }

            // Messages queued by the message event are handed to the 3D message window; that
            // window is created only in the modes where this timer is started.
            if (p3d_recive_message.Count > 0)
            {
                this.f_3d_message.recive_message(p3d_recive_message);
            }
            if (this.P3D_send_value_step > 10)
            {
                this.P3D_send_value_step = 0;
            }
            else
            {
                this.P3D_send_value_step++;
            }
           #endregion 足够低的频率刷新全位号

        }

        /// <summary>
        /// Incoming values are only stored and flagged; the library write happens on the next tick
        /// of timer_PandaServer. Before the name list is loaded the dictionary is null and pushed
        /// values are dropped.
        /// </summary>
        private void axPandaServerAcx1_PointFreshEvent(object sender, AxPandaServerAcxLib._DPandaServerAcxEvents_PointFreshEventEvent e)
        {
            #region 备注
            /*
                支持的方法包括：
                1.SetPoint([IN]string name,[IN]float value)
                    1)name：位号名称；
                    2)value：位号数值；
                2.Point_Fresh_Event([IN,OUT] string pointName, [OUT] float value)
                    1)pointName：一个字符串数组，是该事件返回的所有的位号名称；
                    2)value：一个float的数组，是该事件返回的位号数值。
                3.SendCommand([IN] int cmdType,[IN]string cmdstr)
                    1)cmdType：命令行类型，目前用不到，定0即可；
                    2)cmdstr：命令字符串，一个字符串可包含一条命令。
             * */
            #endregion 备注
            if (this.m_PandaServer_Point != null)
            {
                string[] names = new string[1];
                float[] values = new float[1];
                object name = new VariantWrapper(names);
                object value = new VariantWrapper(values);

                // The wrappers made above are replaced by the event's own arrays, which are then
                // cast to string and float arrays.
                name = e.point;
                value = e.value;
                names = (string[])name;
                values = (float[])value;
                // Empty or mismatched arrays are ignored as a whole.
                if (names.Length > 0 && names.Length == values.Length)
                {
                    for (int i = 0; i < names.Length; i++)
                    {
                        String[] strTemp = names[i].Split('.');
                        if (strTemp.Length > 0 && this.m_pointlib != null)
                        {
                            // The lookup is exact and case-sensitive against the space-stripped
                            // keys built in timer_PandaServer_Tick; unknown names are skipped.
                            if (this.m_PandaServer_Point.ContainsKey(names[i])) //是 P3D 端发送过来的位号名称 是DCS支持的位号名称
                            {
                                // No change check here; the tick compares against old_value before
                                // writing.
                                this.m_PandaServer_Point[names[i]].value = values[i];
                                this.m_PandaServer_Point[names[i]].refresh = true;
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }
                }
                else
                {
                    return;
                }
            }
            else   //接受来自P3D的数据 的时候  DCS的 数据未初始化
            {
               
            }
        }
        /// <summary>
        /// Handler for the 3D message window's send event, passing the three strings straight to
        /// the server control.
        /// </summary>
        private void p3d_send_message(string string_sender, string string_send_to,string string_message)
        { 
            this.axPandaServerAcx1.SetMessage(string_sender, string_send_to, string_message);
        }

        /// <summary>
        /// Each message is queued as "sender-&gt;sendTo：msg" with a full-width colon, e.g.
        /// "A-&gt;B：hi", and delivered on the next tick.
        /// </summary>
        private void axPandaServerAcx1_MessageEvent(object sender, AxPandaServerAcxLib._DPandaServerAcxEvents_MessageEventEvent e)
        {
            #region 备注
           /*
            Message_Event 
                1.支持方法包括：
                1)SetMessage([IN]string sender,[IN]string sendTo,[IN]string msg)
                    (1)sender：该消息的发出者；
                    (2)sendTo：该消息的接收者；
                    (3)msg：消息的内容。
                2.Message_Event Event Args：
                    1)sender：该消息的发出者；
                    2)sendTo：该消息的接收者；
                    3)msg：消息的内容。 
             */
            #endregion 备注
            this.p3d_recive_message.Add(e.sender + "->" + e.sendTo + "：" + e.msg);
        }
        private void axPandaServerAcx1_CommandEvent(object sender, AxPandaServerAcxLib._DPandaServerAcxEvents_CommandEventEvent e)
        {
            #region 备注
            /*
             * 1. Panda3d调用ActiveX的Command_Event这个事件，形式为： 
                1)SendCommand([IN] int cmdType,[IN]string cmdstr) 
                2)cmdType：事件的参数，指定接收到的事件类型 
                3)cmdstr：事件的参数，这个字符串里包含了客户端想要执行的命令 
                2. ActiveX 收到Panda3d调用此事件，把具体的命令直接发送给客户端： 
                1)Command_Event Event Args：
                    cmdType；cmdstr
                     (1)cmdType：事件的参数，指定接收到的事件类型，这里写的是0，于是Activex就会收到0这个int型的值，然后Activex转换成byte型的0（一个字节），相当于0x00；
                     (2)cmdstr：事件的参数，这个字符串里包含了客户端想要执行的命令；*/
            #endregion 备注
            if (e.cmdType == 0)
            {
                // Only command type 0 reaches OnCommand; other types are ignored.
                OnCommand(e.cmdStr);
            }
            else
            {
            }
        }

        private void timer_ReLoadSerial_Tick(object sender, EventArgs e)
        {
            // Disabling first makes the timer one-shot: each enabling gives exactly one reload.
            this.timer_ReLoadSerial.Enabled = false;
            LoadSerialPortDriver();
        }

        private void timer_command_cache_Tick(object sender, EventArgs e)
        {
            // Once set, command_cache stays true as far as this handler goes; the timer keeps
            // firing.
            if (this.command_cache == false)

                this.command_cache = true;
        }

        /// <summary>
        /// Tracks five loaded-part flags, all starting false; CheckState ANDs them and stores the
        /// result in m_bhasini, so it is true only when all five are set.
        /// </summary>
        public class INFO_STATE
        {
            public bool CheckState()
            {
                m_bhasini = m_bhasgongyi && m_bhaspeixun && m_bhasshibiao && m_bhaszhuji && m_bhasgroup;
                return m_bhasini;
            }
            public bool m_bhasgongyi = false;
            public bool m_bhaspeixun = false;
            public bool m_bhasshibiao = false;
            public bool m_bhaszhuji = false;
            public bool m_bhasgroup = false;
            public bool m_bhasini = false;
        }

        /// <summary>
        /// One synced point: index and tail come from PointIndex2 and address the point in
        /// POgs_real and POss_real, old_value is the last value synced, and refresh marks a value
        /// pushed from the 3D side waiting to be written. It must stay a class for the in-place
        /// updates through the dictionary to work.
        /// </summary>
        public class PointStruct
        {
            public short index;
            public short tail;
            public string name;
            public float value;
            public float old_value;
            public bool refresh;
        }

        public delegate void SerialKeyDownEvent(ulong lkey);
    }
}
