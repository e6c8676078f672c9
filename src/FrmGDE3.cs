/*
 * Hosts an ActiveX picture view (GDEHuamian) that shows a picture file whose full path is passed
 * to the constructor, and feeds it trend curves from the m_lsdata DataSet. On Load the path is
 * split into folder and file name, the file is loaded, and InitLSPoint binds each trend slot of
 * the picture to an LS_Data column by looking it up in PointData, plots the recent rows and starts
 * timer1. After that, every 1.5 s PumpData pushes only the rows added since the last push.
 * Commands raised by the control are moved onto the UI thread and forwarded as ReceiveMessage
 * events. m_lsdata must be set before Load, or no trend is drawn and timer1 never starts.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using NetWorkingLib;

namespace IxreVio
{
	/// <summary>
	/// FrmGDE3 的摘要说明。
	/// </summary>
	public class FrmGDE3 : FrmParent
	{
		private AxESGDENetViewLib.AxESGDENetView GDEHuamian;
		private System.Windows.Forms.Timer timer_inhibit;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Timer timer1;

		public ATLIB32Lib.IATLib m_pointlib = null;

		private string m_filename="";			//画面文件名
		private string m_pathname="";			//画面文件路径

		private string m_args="";					//画面文件完整路径
		private XmlNode Adv_Node=null;

		/// <summary>
		/// Capped at 40 in InitLSPoint to match the length of m_lspointinlsbase.
		/// </summary>
		private int m_lspointnumber = 0;							//趋势点个数，最多40个
		private string[] m_lspointinlsbase = new string[40];		//趋势库中对应的变量字符
		/// <summary>
		/// Row index in LS_Data of the last row already sent to the view; PumpData starts at the
		/// row after it.
		/// </summary>
		private int m_curlsflag = 0;								//界面上最后一个趋势点对应趋势库中的位
		public System.Data.DataSet m_lsdata=null;					//趋势库数据

		public FrmGDE3()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmGDE3));
			this.GDEHuamian = new AxESGDENetViewLib.AxESGDENetView();
			this.timer_inhibit = new System.Windows.Forms.Timer(this.components);
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			((System.ComponentModel.ISupportInitialize)(this.GDEHuamian)).BeginInit();
			this.SuspendLayout();
            this.GDEHuamian.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GDEHuamian.Enabled = true;
            this.GDEHuamian.Location = new System.Drawing.Point(0, 0);
            this.GDEHuamian.Name = "GDEHuamian";
            this.GDEHuamian.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("GDEHuamian.OcxState")));
            this.GDEHuamian.Size = new System.Drawing.Size(1024, 686);
            this.GDEHuamian.TabIndex = 5;
            this.GDEHuamian.Command += new AxESGDENetViewLib._DESGDENetViewEvents_CommandEventHandler(this.GDEHuamian_Command);
            this.timer_inhibit.Enabled = true;
            this.timer_inhibit.Interval = 2300;
            this.timer_inhibit.Tick += new System.EventHandler(this.timer_inhibit_Tick);
            this.timer1.Interval = 1500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 686);
            this.ControlBox = false;
            this.Controls.Add(this.GDEHuamian);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "FrmGDE3";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "通用DCS";
            this.Load += new System.EventHandler(this.FrmGDE3_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmGDE3_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.GDEHuamian)).EndInit();
            this.ResumeLayout(false);
        }
		#endregion

		#region comm
		/// <summary>
		/// Each bound slot gets rows m_curlsflag+1 through the last row, with the row index as its
		/// time position. Example: flag 1199 and 1203 rows sends rows 1200..1202, calls
		/// SetCurLsTime(1203) and sets the flag to 1202; slots left null in InitLSPoint are
		/// skipped.
		/// </summary>
		private void PumpData()
		{
			if(m_lspointnumber == 0)
				return;
			if(m_lsdata == null)
				return;
			int num_row = m_lsdata.Tables["LS_Data"].Rows.Count;		//趋势库行总数
			int CurTime = m_curlsflag + 1;

			for(short ipoint = 0; ipoint < m_lspointnumber; ipoint++)
			{
				if(m_lspointinlsbase[ipoint] == null)
					continue;
				for(int i = CurTime; i <= (num_row - 1); i++)
				{
					float rval;
					rval = Convert.ToSingle(m_lsdata.Tables["LS_Data"].Rows[i][m_lspointinlsbase[ipoint]]);
					GDEHuamian.SetLsValue(ipoint, i, rval);
				}
			}
			GDEHuamian.SetCurLsTime(num_row);
			m_curlsflag = num_row - 1;
		}

		private void InitLSPoint()			//初始化
		{
			if(m_lsdata == null)
				return;
			
			m_lspointnumber = GDEHuamian.GetLsPointNum();			//获取启动数
            if (m_lspointnumber == 0)
            {
                return;
            }
            if (m_lspointnumber > 40) m_lspointnumber = 40;

            int num_row = m_lsdata.Tables["LS_Data"].Rows.Count;		//趋势库行总数
			m_curlsflag = num_row - 1;

			int num_begin = 0;										//界面曲线初始位
			// Only the last 1200 rows are drawn at first: with 1500 rows, rows 300..1499 are sent,
			// still at their absolute row indices.
			if(num_row > 1200)
			{
				num_begin = num_row - 1200;
			}
            for (short i = 0; i < m_lspointnumber; i++)
            {
                // -1 marks a slot with no point; its column name stays null, so PumpData skips it.
                int nPointIndex = GDEHuamian.GetLsPointIndex(i);
                if (nPointIndex == -1) continue;
                // Linear search through PointData; the first row whose PointIndex matches gives
                // the column name, then break ends the search.
                for (int j = 0; j < m_lsdata.Tables["PointData"].Rows.Count; j++)
                {
                    short index = Convert.ToInt16(m_lsdata.Tables["PointData"].Rows[j]["PointIndex"]);
                    if (index != nPointIndex) continue;
                    string PointName = m_lsdata.Tables["PointData"].Rows[j]["PointName"].ToString();
                    m_lspointinlsbase[i] = PointName;				//对应的趋势变量字符串
                    for (int k = num_begin; k < num_row; k++)
                    {
                        float rval;
                        rval = Convert.ToSingle(m_lsdata.Tables["LS_Data"].Rows[k][PointName]);
                        GDEHuamian.SetLsValue(i, k, rval);
                    }
                    break;
                }
            }
			GDEHuamian.SetCurLsTime(num_row);
			// Only reached when at least one trend slot exists, so the early returns above leave
			// timer1 off.
			timer1.Enabled = true;
		}

		private void FrmGDE3_Load(object sender, System.EventArgs e)
		{
			try
			{
				GDEHuamian.SetScaleMode(1); //为了适应分辨率，保留
				if(!File.Exists(m_args))
					return;									//异常退出，存在文件问题
				// Example: for C:\a\b.sgd the last backslash splits it into file name b.sgd and
				// folder C:\a\ with its trailing backslash; ipos <= 0 rejects paths with no
				// backslash or one only at the start.
				int ipos = m_args.LastIndexOf("\\");
				if(ipos <= 0)								//异常退出，文件路径有问题
					return;
				m_filename = m_args.Remove(0, ipos + 1);
				m_pathname = m_args.Remove(ipos + 1, m_args.Length - (ipos + 1));

                GDEHuamian.SetFilepath(m_pathname);
                GDEHuamian.LoadFile(m_filename);
                // Called directly with null arguments, which the handler does not read; it returns
                // at once.
                timer_inhibit_Tick(null, null);
                InitLSPoint();
            }
            catch (Exception ex)
            {
                // Any failure during setup, including a trend column lookup in InitLSPoint, ends
                // Load with a message box rather than an exception.
                MessageBox.Show(ex.Message, "警告");
            }
        }

        private delegate void GDEMessageReceiveHandler(object sender, AxESGDENetViewLib._DESGDENetViewEvents_CommandEvent e);
        private void GDEHuamian_Command(object sender, AxESGDENetViewLib._DESGDENetViewEvents_CommandEvent e)
        {
            // The control may raise Command off the UI thread; Invoke runs OnReveiveCmd on the UI
            // thread and blocks until it returns.
            if (this.InvokeRequired)
            {
                GDEMessageReceiveHandler msghandle = new GDEMessageReceiveHandler(OnReveiveCmd);
                this.Invoke(msghandle, new object[] { sender, e });
                return;
            }
            OnReveiveCmd(sender, e);
        }
        public void SetGDESize(System.Drawing.Size newsize)
        {
        }

        /// <summary>
        /// Wraps the control's command text as a MSG_TYPE_DYC message from station 0 to station -1;
        /// any exception from the handlers is swallowed.
        /// </summary>
        private void OnReveiveCmd(object sender, AxESGDENetViewLib._DESGDENetViewEvents_CommandEvent e)
        {
            try
            {
                if (ReceiveMessage != null)
                {
                    ReceiveMessageEventArgs EventArgs = new ReceiveMessageEventArgs();
                    EventArgs.MsgType = MSGTYPE.MSG_TYPE_DYC;
                    EventArgs.Message = e.scommand;
                    EventArgs.Send_Station = 0;
                    EventArgs.Receiver_Station = -1;		//全部
                    ReceiveMessage(null, EventArgs);
                }
            }
            catch
            {
            }
        }

        public event MessageReceiveHandler ReceiveMessage;
        public void SetATLLib(ATLIB32Lib.IATLib pointlib)
        {
            m_pointlib = pointlib;
            GDEHuamian.GetATlib(m_pointlib);
        }
        #endregion
        public FrmGDE3(string args)
        {
            InitializeComponent();
            m_args = args;
            // An empty argument is replaced with a fixed default picture path.
            if (m_args == "")
            {
                m_args = @"D:\MyWork\DCSAD500\separator\G\E2130.sgd";
            }
        }

        public  void UnloadFile()
        {
            try
            {
                timer1.Enabled = false; //播放趋势的定时器关闭。
                GDEHuamian.UnLoadFile();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Unlike UnloadFile, also stops timer_inhibit and uses the control's BeginUnloadFile;
        /// exceptions from the control are ignored.
        /// </summary>
        public void BeginUnloadFile()
        {
            try
            {
                timer_inhibit.Enabled = false;
                timer1.Enabled = false; //播放趋势的定时器关闭。
                GDEHuamian.BeginUnloadFile();
            }
            catch
            {
            }
        }

        private void FrmGDE3_FormClosed(object sender, FormClosedEventArgs e)
        {
            timer_inhibit.Enabled = false;
            // Both timers are stopped before unloading, so no later tick pushes trend data into an
            // unloaded view.
            timer1.Enabled = false; //播放趋势的定时器关闭。
            UnloadFile();
        }

        /// <summary>
        /// Ticks every 2.3 s from construction on, but the handler does nothing.
        /// </summary>
        private void timer_inhibit_Tick(object sender, EventArgs e)
        {
            return;
        }

        public void SetConfirmAlarm()
        {
            GDEHuamian.SetConfirmAlarm();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            PumpData();
        }
    }
}
