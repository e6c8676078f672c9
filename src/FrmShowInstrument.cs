/*
 * Hosts one instrument control window, chosen by m_pointtype: 1 uses rcw, 3 uses rdiw, 4 uses rdw
 * (or rsw when m_spara is "SWITCH"), and 6 or 7 use rofw. The caller fills the public point fields
 * before the form loads. Load then starts timer1, and each tick retries InitWin until it succeeds
 * and invalidates panel1. panel1's Paint calls DrawInstrument, which passes the point data and the
 * last click to the selected window and draws it. Messages from those windows are marshalled to
 * the UI thread and open set-value, set-status or set-switch forms. These child forms are tracked
 * in a hashtable and closed together when this form closes.
 */
namespace IxreVio
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// FrmShowInstrument 的摘要说明。
	/// </summary>
	public class FrmShowInstrument : IxreVio.FrmParent
	{
        private System.Windows.Forms.Timer timer1;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Shared with every control window and child form. DrawInstrument does nothing while it is
        /// null.
        /// </summary>
        public ATLIB32Lib.IATLib m_pointlib = null;
        public string m_PointName;
        public string m_spara = null;
	    /// <summary>
	    /// Passed to rcw.DrawWindow and to FrmSetValue.
	    /// </summary>
	    public int m_brunmode = 0;
        public short m_pointindex = -1;
        public short m_pointtype = -1;

        /// <summary>
        /// Set for the length of DrawInstrument. The closing handlers pump messages until it
        /// clears.
        /// </summary>
        private bool bdrawing = false;
        /// <summary>
        /// Set by InitWin on success and cleared on Load and FormClosing. While it is false nothing
        /// is drawn, and each timer tick calls InitWin again.
        /// </summary>
        public bool m_binit = false;
        /// <summary>
        /// The last click on panel1 in panel coordinates, where (-1, -1) means no click. Each draw
        /// consumes it and resets it.
        /// </summary>
        private Point m_pMouseClick = new Point(-1, -1);

        /// <summary>
        /// One window per point type. All of them are hooked to event_ReceiveMessage on Load.
        /// </summary>
        private CGWindows.RegCtrlWin rcw = new CGWindows.RegCtrlWin();
        private CGWindows.RegDoutWin rdw = new CGWindows.RegDoutWin();
        private CGWindows.RegSmallOnOFFWin rofw = new CGWindows.RegSmallOnOFFWin();
        private CGWindows.RegDinWin rdiw = new CGWindows.RegDinWin();
        private CGWindows.RegSwitch rsw = new CGWindows.RegSwitch();

        /// <summary>
        /// Child forms keyed by m_childrenflag. The flag is incremented before each Add, so keys
        /// start at 1 and never repeat.
        /// </summary>
        private System.Collections.Hashtable m_childrenfrm = new System.Collections.Hashtable();
        private int m_childrenflag = 0;

        /// <summary>
        /// These hold only the most recent form of each kind. Earlier ones remain reachable through
        /// m_childrenfrm.
        /// </summary>
        private FrmSetValue fsv = null;
        private FrmSetStatus fss = null;
        private FrmSetSwitch fsw = null;

        private MyPanel panel1;
		public FrmShowInstrument()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                if (components != null)
                {
                    components.Dispose();
                }
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.panel1 = new MyPanel();
            this.SuspendLayout();
            // 
            // closeTimer
            // 
            this.closeTimer.Interval = 10000;
            // 
            // timer1
            // 
            this.timer1.Interval = 200;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // panel1
            // 
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(168, 273);
            this.panel1.TabIndex = 0;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            this.panel1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseClick);
            // 
            // FrmShowInstrument
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(168, 273);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.Name = "FrmShowInstrument";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FrmShowInstrument";
            this.Load += new System.EventHandler(this.FrmShowInstrument_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FrmShowInstrument_Paint);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.FrmShowInstrument_MouseClick);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmShowInstrument_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmShowInstrument_FormClosing);
            this.ResumeLayout(false);

        }
		#endregion

        private void FrmShowInstrument_Load(object sender, System.EventArgs e)
        {
            // These styles are set on the form itself. The instrument is drawn on panel1.
            SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
            SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(System.Windows.Forms.ControlStyles.DoubleBuffer, true);
            this.Text = m_PointName;
            rcw.ReceiveMessage += new NetWorkingLib.MessageReceiveHandler(event_ReceiveMessage);
            rdw.ReceiveMessage += new NetWorkingLib.MessageReceiveHandler(event_ReceiveMessage);
            rofw.ReceiveMessage += new NetWorkingLib.MessageReceiveHandler(event_ReceiveMessage);
            rdiw.ReceiveMessage += new NetWorkingLib.MessageReceiveHandler(event_ReceiveMessage);
            rsw.ReceiveMessage += new NetWorkingLib.MessageReceiveHandler(event_ReceiveMessage);
            m_binit = false;
            // The first tick comes after 200 ms. timer1_Tick then lengthens the interval to 600
            // ms.
            timer1.Enabled = true;
        }

        private void FrmShowInstrument_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {

        }

        //得到各种控制窗口的大小,并初始化相应窗口的专有属性
        private void InitWin()
        {
            // For each size, the form is made 9 px wider and 28 px taller than the rectangle. For
            // example, 130x520 gives a 139x548 form and 130x280 gives 139x308.
            Rectangle rc;
            try
            {
                //得到控制窗操作的类
                if ( m_pointtype == 1 )//DOUT
                {
                    rc = new Rectangle(0, 0, 130, 520);
                    Width = rc.Width + 9;
                    Height = rc.Height + 28;
                    rcw.WinRect = rc;

                } else if ( m_pointtype == 3 ) //DIN
                {
                    rc = new Rectangle(0, 0, 130, 520);
                    Width = rc.Width + 9;
                    Height = rc.Height + 28;
                    rdiw.WinRect = rc;
                } else
                {
                    if ( m_pointtype == 4 )//POLES
                    {
                        rc = new Rectangle(0, 0, 130, 520);
                        Width = rc.Width + 9;
                        Height = rc.Height + 28;
                        // Any m_spara other than "SWITCH", including null, selects rdw, matching
                        // the choice made in DrawInstrument.
                        if ( m_spara == null )
                        {
                            rdw.WinRect = rc;
                        } else if ( m_spara == "SWITCH" )
                        {
                            rsw.WinRect = rc;
                        } else
                        {
                            rdw.WinRect = rc;
                        }
                    } else
                    {
                        // For any other point type, no rectangle is set, yet m_binit still becomes
                        // true, and DrawInstrument then draws nothing.
                        if ( m_pointtype == 6 || m_pointtype == 7 )//CON,AOUT
                        {
                            rc = new Rectangle(0, 0, 130, 280);
                            Width = rc.Width + 9;
                            Height = rc.Height + 28;
                            rofw.WinRect = rc;
                        }
                    }
                }
            }
            catch
            {
                // On failure m_binit stays false, so the next timer tick retries.
                m_binit = false;
                return;
            }
            m_binit = true;
        }

        private void DrawInstrument(System.Drawing.Graphics dc, string strpointname)
        {
            if (m_bbeginclose) return;
            if ( m_pointlib == null ) return;
            if ( !m_binit )
            {
                return;
            }
            bdrawing = true;
            try
            {
                if ( m_pointtype == 1 )//DOUT
                {
                    rcw.m_pointlib = m_pointlib;
                    rcw.PointName = m_PointName;
                    rcw.m_pointindex = m_pointindex;
                    rcw.m_pointtype = m_pointtype;
                    // The click is handed over before drawing and reset afterwards, so one click
                    // reaches the window in only one draw.
                    rcw.MyMouseClick(m_pMouseClick);
                    rcw.m_pointindex = m_pointindex;
                    rcw.DrawWindow(dc, m_brunmode);
                    m_pMouseClick.X = -1;
                    m_pMouseClick.Y = -1;

                } else if ( m_pointtype == 3 ) //DIN
                {
                    rdiw.m_pointlib = m_pointlib;
                    rdiw.PointName = m_PointName;
                    rdiw.MyMouseClick(m_pMouseClick);
                    rdiw.m_pointindex = m_pointindex;
                    // The DIN window is drawn without m_brunmode. Only the DOUT window receives
                    // it.
                    rdiw.DrawWindow(dc);
                    m_pMouseClick.X = -1;
                    m_pMouseClick.Y = -1;

                } else
                {
                    if ( m_pointtype == 4 )//POLES
                    {
                        if ( m_spara == null )
                        {
                            rdw.m_pointlib = m_pointlib;
                            rdw.PointName = m_PointName;
                            rdw.MyMouseClick(m_pMouseClick);
                            rdw.m_pointindex = m_pointindex;
                            rdw.DrawWindow(dc);
                        } else if ( m_spara == "SWITCH" )
                        {
                            rsw.m_pointlib = m_pointlib;
                            rsw.PointName = m_PointName;
                            rsw.MyMouseClick(m_pMouseClick);
                            rsw.m_pointindex = m_pointindex;
                            rsw.DrawWindow(dc);
                        } else
                        {
                            rdw.m_pointlib = m_pointlib;
                            rdw.PointName = m_PointName;
                            rdw.MyMouseClick(m_pMouseClick);
                            rdw.m_pointindex = m_pointindex;
                            rdw.DrawWindow(dc);
                        }
                        m_pMouseClick.X = -1;
                        m_pMouseClick.Y = -1;
                    } else
                    {
                        if ( m_pointtype == 6 || m_pointtype == 7 )//CON,AOUT
                        {
                            rofw.m_pointlib = m_pointlib;
                            rofw.PointName = m_PointName;
                            rofw.MyMouseClick(m_pMouseClick);
                            rofw.m_pointindex = m_pointindex;
                            rofw.DrawWindow(dc);
                            m_pMouseClick.X = -1;
                            m_pMouseClick.Y = -1;
                        }
                    }
                }
                bdrawing = false;
            }
            catch
            {
                // The exception is swallowed; the click is reset all the same, so the next paint
                // does not pass it again.
                m_pMouseClick.X = -1;
                m_pMouseClick.Y = -1;
                bdrawing = false;
                return;
            }
            bdrawing = false;
        }

        private void FrmShowInstrument_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }

        int event_ReceiveMessage(object sender, NetWorkingLib.ReceiveMessageEventArgs e)
        {
            // ReceiveMessage may be raised off the UI thread. Invoke runs RefreshHistory
            // synchronously on the UI thread before the receiver station is returned.
            if ( InvokeRequired )
            {
                this.Invoke(new NetWorkingLib.MessageReceiveHandler(RefreshHistory), new object[] { sender, e });
            }
            else
            {
                RefreshHistory(sender, e);
            }
            return e.Receiver_Station;
        }


        int RefreshHistory(object sender, NetWorkingLib.ReceiveMessageEventArgs e)
        {
            // e.Message carries the point name given to the child form. Other message types open
            // nothing.
            if ( e.MsgType == NetWorkingLib.MSGTYPE.SET_ANALOG_VALUE )
            {
                ShowSetValueFrm(e.Message);
            } else if ( e.MsgType == NetWorkingLib.MSGTYPE.SET_DIGITAL_VALUE )
            {
                ShowSetStatusFrm(e.Message);
            } else if ( e.MsgType == NetWorkingLib.MSGTYPE.SET_POLE_CONTROL )
            {
                // Each message opens a new modeless form and adds it to m_childrenfrm, so repeated
                // messages stack several forms.
                FrmSetSwitch frm = new FrmSetSwitch();
                frm.m_pointlib = m_pointlib;
                frm.m_strPtName = e.Message;
                frm.Show();
                m_childrenflag++;
                m_childrenfrm.Add(m_childrenflag, frm);
            }
            return e.Receiver_Station;
        }

        void ShowSetValueFrm(string strptName)
        {
            fsv = new FrmSetValue();
            fsv.m_pointlib = m_pointlib;
            fsv.m_strPtName = strptName;
            fsv.m_brunmode = m_brunmode;
            fsv.m_pointindex = m_pointindex;
            fsv.Show();
            m_childrenflag++;
            m_childrenfrm.Add(m_childrenflag, fsv);
        }

        void ShowSetStatusFrm(string strptName)
        {
            fss = new FrmSetStatus();
            fss.m_pointlib = m_pointlib;
            fss.m_strPtName = strptName;
            fss.Show();
            m_childrenflag++;
            m_childrenfrm.Add(m_childrenflag, fss);
        }

        public void CloseChildrenFrm()
        {
            // Closes each tracked form, then empties the table. An exception is swallowed and
            // skips Clear, so the entries remain.
            try
            {
                foreach ( System.Collections.DictionaryEntry de in m_childrenfrm )
                {
                    Form f = (Form)(de.Value);
                    f.Close();
                }
                m_childrenfrm.Clear();
            }
            catch
            {

            }
        }

        private void timer1_Tick(object sender, System.EventArgs e)
        {
            // Once closing has begun, the tick closes the child forms and stops the timer for
            // good.
            if (m_bbeginclose)
            {
                CloseChildrenFrm();
                timer1.Enabled = false;
            }
            else
            {
                timer1.Interval = 600;
                // Keeps retrying initialisation until InitWin succeeds. The panel is invalidated
                // on every tick, so the display refreshes about every 600 ms.
                if ( !m_binit )
                {
                    InitWin();
                }
                panel1.Invalidate();
            }
        }

        private void FrmShowInstrument_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            // Pumps messages until any draw in progress has cleared bdrawing. The forced
            // collection runs only after that.
            while ( bdrawing )
            {
                Application.DoEvents();
            }
            GC.Collect();
        }

        private void FrmShowInstrument_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // The timer stops first so no new invalidation is queued. m_bbeginclose and a cleared
            // m_binit then make any later paint return early.
            timer1.Enabled = false;
            while ( bdrawing )
            {
                Application.DoEvents();
            }

            m_bbeginclose = true;
            m_binit = false;
            CloseChildrenFrm();
        }

        private void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Nothing is drawn before InitWin has sized the window for the point type.
            if (!m_binit) return;
            DrawInstrument(e.Graphics, m_PointName);
        }

        private void panel1_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The click is only stored here. It reaches the control window on the next paint, at
            // most one timer interval later.
            m_pMouseClick.X = e.X;
            m_pMouseClick.Y = e.Y;
        }

        public override void BeginClose()
        {
            // Stops the refresh timer before the base class starts closing.
            timer1.Enabled = false;
            base.BeginClose();
        }

	}
}
