/*
 * A form that hosts a drawing control (GDEHuamian), loads a file into it by full path and fills
 * its LS trend slots from the DataSet m_lsdata. It also relays the control's command strings to
 * subscribers of ReceiveMessage. SetATLLib, then gde_init, load the file, give the point library
 * to TDCpanel and run InitLSPoint. InitLSPoint writes the stored history and starts the timers,
 * and timer1 then feeds newly arrived rows through PumpData. Change_GDE and UnloadFile stop the
 * timers, swap or unload the file and restart through InitLSPoint. Closing is cancelled unless
 * is_main_close is set or the MDI parent is closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using ATLIB32Lib;
using System.Data.OleDb ;
namespace IxreVio
{
	public class FrmGDE1: FrmParent
	{
        System.Windows.Forms.Timer timer_inhibit;
        /// <summary>
        /// Ticks every 1500 ms once enabled; each tick calls PumpData.
        /// </summary>
        System.Windows.Forms.Timer timer1;
        private AxESHGENetViewLib.AxESHGENetView GDEHuamian;
        public AxESTDCVIEWLib.AxESTDCView TDCpanel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Ticks every 200 ms once enabled and drains Buffer_Command into OnReveiveCmd.
        /// </summary>
        private System.Windows.Forms.Timer timer_command;
		/// <summary>
		/// Designer变量
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 清理所有正在使用的资源
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        /// <summary>
        /// The view fills the client area. panel1, which holds the file-name label, docks at the
        /// top and is hidden. TDCpanel docks at the bottom with zero height until SetTDC3000 sizes
        /// it. All timers are created disabled; InitLSPoint enables them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmGDE1));
            this.timer_inhibit = new System.Windows.Forms.Timer(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.GDEHuamian = new AxESHGENetViewLib.AxESHGENetView();
            this.TDCpanel = new AxESTDCVIEWLib.AxESTDCView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.timer_command = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.GDEHuamian)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TDCpanel)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // timer_inhibit
            // 
            this.timer_inhibit.Interval = 2300;
            this.timer_inhibit.Tick += new System.EventHandler(this.timer_inhibit_Tick);
            // 
            // timer1
            // 
            this.timer1.Interval = 1500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // GDEHuamian
            // 
            this.GDEHuamian.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GDEHuamian.Enabled = true;
            this.GDEHuamian.Location = new System.Drawing.Point(0, 36);
            this.GDEHuamian.Name = "GDEHuamian";
            this.GDEHuamian.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("GDEHuamian.OcxState")));
            this.GDEHuamian.Size = new System.Drawing.Size(1024, 650);
            this.GDEHuamian.TabIndex = 0;
            this.GDEHuamian.Command += new AxESHGENetViewLib._DESHGENetViewEvents_CommandEventHandler(this.axESHGENetView1_Command);
            // 
            // TDCpanel
            // 
            this.TDCpanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.TDCpanel.Enabled = true;
            this.TDCpanel.Location = new System.Drawing.Point(0, 686);
            this.TDCpanel.Name = "TDCpanel";
            this.TDCpanel.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("TDCpanel.OcxState")));
            this.TDCpanel.Size = new System.Drawing.Size(1024, 0);
            this.TDCpanel.TabIndex = 7;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.BackgroundImage = global::IxreVio.Properties.Resources.FrmGDELeft;
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1024, 36);
            this.panel1.TabIndex = 8;
            this.panel1.Visible = false;
            // 
            // panel2
            // 
            this.panel2.BackgroundImage = global::IxreVio.Properties.Resources.FrmGDERight;
            this.panel2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panel2.Controls.Add(this.label1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(717, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(303, 32);
            this.panel2.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(14, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "label1";
            // 
            // timer_command
            // 
            this.timer_command.Interval = 200;
            this.timer_command.Tick += new System.EventHandler(this.timer_command_Tick);
            // 
            // FrmGDE1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 686);
            this.ControlBox = false;
            this.Controls.Add(this.GDEHuamian);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.TDCpanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "FrmGDE1";
            this.ShowInTaskbar = false;
            this.Text = "通用DCS";
            this.Load += new System.EventHandler(this.FrmGDE1_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmGDE1_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmGDE1_FormClosing);
            this.Resize += new System.EventHandler(this.FrmGDE1_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.GDEHuamian)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TDCpanel)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }
        #region  (LS面板操作)由CTL层转发的消息队列
        /// <summary>
        /// Lets OnReveiveCmd be called through Control.Invoke when a command arrives off the UI
        /// thread.
        /// </summary>
        private delegate void GDEMessageReceiveHandler(object sender, string CMD);
        
        //应答处理
        // MessageReceiveHandler消息处理类型返回.当窗体激活状态下的数据需要在另一个窗体中进行处理时，
        //则采用发布消息的方式，通知另一个窗体进行相关的处理，这个处理类型可以是单个方法，也可以是组合
        //方法，但在同一个数据体中，单个的方法无法响应，这样可以避免多个窗体同时执行相同的动作，
        //加入同一方法可以执行，任何窗体都可以操作，这以对于网络版系统是不能允许的
        private NetWorkingLib.MessageReceiveHandler m_receivemessage;
		//after...这个方法是在实时组件的消息循环中被调用，可以抛出一个消息
        public event NetWorkingLib.MessageReceiveHandler ReceiveMessage
        {
            // Add and remove lock the instance, so concurrent subscriptions do not lose a handler
            // while Delegate.Combine and Delegate.Remove rebuild the invocation list.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_receivemessage = (NetWorkingLib.MessageReceiveHandler)System.Delegate.Combine(m_receivemessage, value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_receivemessage = (NetWorkingLib.MessageReceiveHandler)System.Delegate.Remove(m_receivemessage, value);
            }

        }
        #endregion
        #region  (全局变量)
        /// <summary>
        /// 数据最小单元组件接口，该组件为该类的重要功能提供支持
        /// </summary>
        public IATLib m_pointlib = null;

        /// <summary>
        /// 独立线程的操作句柄
        /// </summary>
        public System.Threading.Thread td = null;

        /// <summary>
        /// 该赋值作为GDE的文件名传递
        /// </summary>
        public string m_args = "";

        /// <summary>
        /// 当前加载的文件名
        /// </summary>
        private string m_filename;

        /// <summary>
        /// 当前加载文件所在的路径
        /// </summary>
        private string m_pathname;

        /// <summary>
        /// TDCPanel嵌入占位符
        /// </summary>
        public short tdcpanel_point_index = -1;

        /// <summary>
        /// TDCPanel嵌入点类型
        /// </summary>
        public short tdcpanel_point_type;

        /// <summary>
        /// 附属点xml
        /// </summary>
        private System.Xml.XmlNode Adv_Node = null;

        /// <summary>
        /// HGen初始化标志
        /// </summary>
        public bool is_inited = false;

        /// <summary>
        /// HGen开始运行标志
        /// </summary>
        public bool is_started = false;

        /// <summary>
        /// 程序正常关闭标志
        /// </summary>
        public bool is_main_close = false;

        /// <summary>
        /// HGen命令响应缓冲区，将HGen中的每个命令和咨询犊套
        /// </summary>
        public string Buffer_Command = string.Empty;

        /// <summary>
        /// LS面板的点数目
        /// </summary>
        private int m_lspointnumber = 0;

        /// <summary>
        /// LS面板各点在数据集中的列名
        /// </summary>
        private string[] m_lspointinlsbase = new string[40];

        /// <summary>
        /// LS数据当前指针位置
        /// </summary>
        private int m_curlsflag = 0;

        /// <summary>
        /// LS数据集
        /// </summary>
        public System.Data.DataSet m_lsdata = null;

        #endregion

        #region  (窗口固有事件和触发事件)
        /// <summary>
        /// With this constructor m_args stays empty, so gde_init returns at its File.Exists check
        /// until a path is assigned.
        /// </summary>
        public FrmGDE1()
        {
            InitializeComponent();
        }
        #endregion
        #region  START：(LS功能方法)
        /// <summary>
        /// 趋势窗体面板赋值方法
        /// </summary>
        private void PumpData()
        {
            // Returns until InitLSPoint has found at least one slot and a DataSet exists.
            if (m_lspointnumber == 0) return;
            if (m_lsdata == null) return;
            //当前点数
            int crunt = this.m_lsdata.Tables["LS_Data"].Rows.Count;
            // Only rows after the last pushed one are written. Example: m_curlsflag 99 with 103
            // rows writes rows 100 to 102 for every slot. A slot without a column gets 0.
            int n = m_curlsflag + 1;
            float val = 0 ;
            //全部点循环赋值
            for (short a = 0; a < m_lspointnumber; a++)
            {
                //从当前指针位置开始到所有点数循环
                for (int b = n; b <= crunt - 1; b++)
                {
                    if (m_lspointinlsbase[a] != null)
                    {
                        val = Convert.ToSingle(m_lsdata.Tables["LS_Data"].Rows[b][m_lspointinlsbase[a]]);
                    }
                    else
                    {
                        val = 0;
                    }
                    this.GDEHuamian.SetLsValue(a, b, val);
                }
            }
            this.GDEHuamian.SetCurLsTime(crunt);
            // Marks the last row as pushed, so the next tick writes nothing unless rows were
            // added.
            m_curlsflag = crunt - 1;
        }
         
        //LS的样式初始化
        private void InitLSPoint()
        {
            // m_lsdata must be set before the file loads; if it is null or the file has no LS
            // slots, the method returns before the timers are started.
            if (m_lsdata == null) return;
            //点数目
            m_lspointnumber = this.GDEHuamian.GetLsPointNum();
            //如果点数目为0，则没有加载LS面板，也就不需要进行数据初始化
            if (m_lspointnumber == 0) return;
            //最大点限制
            if (m_lspointnumber > 40) m_lspointnumber = 40;
            //数据集中数据行的数目
            int crunt = this.m_lsdata.Tables["LS_Data"].Rows.Count;
            // The history written below counts as pushed, so PumpData starts at the next new row.
            m_curlsflag = crunt - 1;
            //截尾
            int n = 0;
            // Only the newest 1200 rows are written. Example: 1500 rows gives n = 300, so rows 300
            // to 1499 are written at their own row indices.
            if (crunt > 1200)
            {
                n = crunt - 1200;
            }
            //逐点数赋值
            for (short a = 0; a < m_lspointnumber; a++)
            {
                // A slot not matched below gets no column name, not the one of the previous display.
                m_lspointinlsbase[a] = null;
                //GDE中的点内码
                int point_index = this.GDEHuamian.GetLsPointIndex(a);
                //没有给点赋值则为-1
                if (point_index == -1) continue;
                //遍历点定义数据集，取此点内码对应的点对象名称《不再使用静态值》
                for (int b = 0; b < m_lsdata.Tables["PointData"].Rows.Count; b++)
                {
                    short index = Convert.ToInt16(m_lsdata.Tables["PointData"].Rows[b]["PointIndex"]);
                    //判断内码是否相同，如果相同则取出对应的名称
                    if (index == point_index)
                    {
                        // The column name is kept so that PumpData reads the same column for this
                        // slot.
                        string column = m_lsdata.Tables["PointData"].Rows[b]["PointName"].ToString();
                        m_lspointinlsbase[a] = column ;
                        for (int f = n; f < crunt; f++)
                        {
                            float val = Convert.ToSingle(m_lsdata.Tables["LS_Data"].Rows[f][column]);
                            this.GDEHuamian.SetLsValue(a, f, val);
                        }
                        // The first PointData row with a matching PointIndex wins.
                        break;
                    }
                }
            }
            // Timers start only here, after the history is in place.
            this.GDEHuamian.SetCurLsTime(crunt);
            this.timer1.Enabled = true;
            this.timer_inhibit.Enabled = true;
            this.timer_command.Enabled = true;
        }
        #endregion
        #region  START：(窗体加载/关闭)

        private void FrmGDE1_Load(object sender, EventArgs e)
        {

        }
        #endregion

        #region    START：(简单操作的方法)
        //加载制定的文件名称
        public void gde_init()
        {
            try
            {
                // Scale mode is set even when the file check below fails.
                this.GDEHuamian.SetScaleMode(1);
                if (!File.Exists(m_args)) return;
                // Splits on the last backslash. Example: "D:\a\b.x" gives n = 4, file "b.x", path
                // "D:\a\". No backslash (-1) or a leading one (0) aborts.
                int n = m_args.LastIndexOf("\\");
                if (n <= 0) return;
                m_filename = m_args.Remove(0, n + 1);
                m_pathname = m_args.Remove(n + 1, m_args.Length - n - 1);
                this.GDEHuamian.SetFilepath(m_pathname);
                this.GDEHuamian.LoadFile(m_filename);
                timer_inhibit_Tick(null, null);
                // TDCpanel gets whatever library SetATLLib stored, so SetATLLib is expected to run
                // first.
                TDCpanel.GetATlib(m_pointlib);
                panel1.BackColor = Color.FromArgb(244, 244, 244);
                label1.Text = m_filename;
                InitLSPoint();
            }
            catch (Exception e)
            {
                // Any load failure is swallowed and the form keeps whatever state it had reached.
                string strmess = e.Message;
            }
        }
        /// <summary>
        /// 设定TDC全局模式,不再使用
        /// </summary>
        public void SetTDC3000()
        {
            this.TDCpanel.Height = 65;
            this.panel1.Visible = false;
        }
        /// <summary>
        /// 设定为大屏幕显示模式
        /// </summary>
        public void SetCs3000()
        {
            // Fixed size and position for the large-screen layout; the bottom panel is collapsed.
            this.panel1.Visible = true;
            this.Height = 711;
            this.Width = 1020;
            this.Location = new Point(416, 0);
            this.TDCpanel.Height = 0;
            this.MaximizeBox = false;
        }

        public void SetNormal()
        {
            this.panel1.Visible = false;
            this.TDCpanel.Height = 0;
        }

        //启动GDE
        public void Start()
        {
            this.GDEHuamian.StartHge();
        }
        #endregion
        /// <summary>
        /// Keeps only the latest string; one stored before the next timer_command tick replaces the
        /// previous one.
        /// </summary>
        private void GDEHuamian_Command(object sender, string CMD)
        {
            //接收mrth命令的担保内容；
            this.Buffer_Command = CMD;
        }
        private void GDEHuamian_Command_Old(object sender, AxESHGENetViewLib._DESHGENetViewEvents_CommandEvent e)
        {
            // Invoke is synchronous, so the control's event returns only after subscribers have
            // handled the command.
            if (this.InvokeRequired)
            {
                // 执行异步调用.
                GDEMessageReceiveHandler d = new GDEMessageReceiveHandler(OnReveiveCmd);
                this.Invoke(d, new object[] { sender, e.scommand });
            }
            else
            {
                // 异步调用时响应在控件线程中的间接调用.
                this.OnReveiveCmd(sender, e.scommand);
            }
        }
        /// <summary>
        /// GDE 重定义大小
        /// </summary>
        /// <param name="newsize"></param>
        public void SetGDESize(Size newsize)
        {
        }
        #region   DCS数据访问支持
        private void OnReveiveCmd(object sender, string CMD)
        {
                try
                {
                    // With no subscribers the command is dropped; exceptions thrown by handlers
                    // are swallowed below.
                    if(m_receivemessage!=null)
                    {
                        NetWorkingLib.ReceiveMessageEventArgs MsgEventArgs = new NetWorkingLib.ReceiveMessageEventArgs();
                        MsgEventArgs.MsgType = NetWorkingLib.MSGTYPE.GDE;
                        MsgEventArgs.Message = CMD ;
                       //由实时窗体所执行
                       MsgEventArgs.Send_Station=0;
                       //给全部的站
                       MsgEventArgs.Receiver_Station=-1;
					   //Event Handler !
                       m_receivemessage(null, MsgEventArgs);
                    }
                }
                catch
                {
                }
        }


        //原料面板设置好后加载
        /// <summary>
        /// 设定ATL组件接口
        /// </summary>
        public void SetATLLib(IATLib pointlib)
        {
            // The library goes to the view now and to TDCpanel later in gde_init.
            m_pointlib = pointlib;
            this.GDEHuamian.GetATlib(m_pointlib);
        }

        #endregion
        //从新实例化的对象
        public FrmGDE1(string args)
        {
            InitializeComponent();
            // The path is only stored; gde_init does the loading.
            m_args = args;
        }
        //关闭当前GDE
        public void UnloadFile()
        {
            try
            {
                // Timers stop before the view unloads, so neither PumpData nor the command relay
                // reaches it mid-unload.
                timer1.Enabled = false;
                timer_inhibit.Enabled = false;
                timer_command.Enabled = false;
                this.GDEHuamian.UnLoadFile();
                System.GC.Collect();
            }
            catch
            {

            }
        }
        /// <summary>
        /// 前台一开始发出，不在乎是否关闭。
        /// </summary>
        public void BeginUnloadFile()
        {
            try
            {
                // timer_command is left running here, so buffered commands can still be forwarded.
                timer_inhibit.Enabled = false;
                timer1.Enabled = false;
                this.GDEHuamian.BeginUnloadFile();
            }
            catch
            {

            }
        }

        private void FrmGDE1_FormClosing(object sender, FormClosingEventArgs e)
        {
            /*
             *（1）当关闭GDE时有两种可能性。1）DCS操作员站关闭，2）由某一个GDE怎么操作发出。
             * 当某一个GDE发出时，操作员站窗体无法关闭，这样可以避免FormDisposed事件再被引起，
             * 当操作员站窗体关闭时FormClosing也调用。
            * （2）由当前窗体关闭自己，这时由is_main_close标志标识。
            */
            // The station's own close asks its MDI pages first: that close goes through, and
            // FrmMain_FormClosed unloads the page once the user has confirmed it.
            if (e.CloseReason == CloseReason.MdiFormClosing)
                return;
            // Any other close is refused unless is_main_close was set; in that case the file is
            // unloaded first.
            if (!is_main_close)
            {
                e.Cancel = true;
            }
            else
            {
                this.UnloadFile();
            }
          
        }
        private void FrmGDE1_FormClosed(object sender, FormClosedEventArgs e)
        {
            //关闭定时器
            timer_inhibit.Enabled = false;
            // timer_command is not stopped here.
            timer1.Enabled = false;
        }

        private void timer_inhibit_Tick(object sender, EventArgs e)
        {
        }

        public void SetConfirmAlarm()
        {
            // Passes straight through to the view.
            this.GDEHuamian.SetConfirmAlarm();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            this.PumpData();
        }

       /// <summary>
       /// 加载另外的GDE文件
       /// </summary>
       /// <param name="file_name"></param>
        public void Change_GDE(string file_name)
        {
            // Stops the timers first; if the new path is missing or has no backslash, the form is
            // left with nothing loaded and the timers off.
            this.UnloadFile();
            m_args = file_name;
            if (!File.Exists(m_args)) return;
            int n = m_args.LastIndexOf("\\");
            if (n <= 0) return;
            m_filename = m_args.Remove(0, n + 1);
            m_pathname = m_args.Remove(n + 1, m_args.Length - n - 1);
            this.GDEHuamian.SetFilepath(m_pathname);
            // Unlike gde_init, this does not reset the scale mode or hand the library to TDCpanel
            // again.
            this.GDEHuamian.LoadFile(m_filename);
            timer_inhibit_Tick(null, null);
            label1.Text = m_filename;
            // Restarts the timers if the new file has LS slots and m_lsdata is set.
            InitLSPoint();
        }

        /// <summary>
        /// Wired to the view's Command event in InitializeComponent.
        /// </summary>
        private void axESHGENetView1_Command(object sender, AxESHGENetViewLib._DESHGENetViewEvents_CommandEvent e)
        {
            GDEHuamian_Command_Old(sender, e);

        }

        private void FrmGDE1_Resize(object sender, EventArgs e)
        {

        }

        private void timer_command_Tick(object sender, EventArgs e)
        {
            if (Buffer_Command != string.Empty)
            {
                // Copy and clear before dispatch, so a command stored during handling waits for
                // the next tick instead of being lost or sent twice.
                string btemp = Buffer_Command;
                Buffer_Command = string.Empty;
                // A Windows Forms timer ticks on the UI thread, so the direct call is the usual
                // path.
                if (this.InvokeRequired)
                {
                    // 执行异步调用.
                    GDEMessageReceiveHandler d = new GDEMessageReceiveHandler(OnReveiveCmd);
                    this.Invoke(d, new object[] { sender, btemp });
                }
                else
                {
                    // 异步调用时响应在控件线程中的间接调用.
                    this.OnReveiveCmd(sender, btemp);
                }

            }
            else
            { }
        }
        }
    }
