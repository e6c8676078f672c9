/*
 * Draws a narrow strip docked to the right edge of the primary screen that widens when the pointer
 * enters and forwards menu choices to its listener. Entering the strip sets full mode, and
 * opcitytimer fades it in; when the fade finishes, deopcitytimer collapses the strip five ticks
 * later unless the pointer has already left. In full mode the paint handler draws five labeled
 * boxes. Mouse moves track which box is under the pointer, and a click opens the matching context
 * menu. Any item chosen there is raised through ReceiveMessage as a text message carrying the
 * item's Name.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;

using NetWorkingLib;
using CommunicationHardware;

namespace IxreVio
{
    /// <summary>
    /// FrmRightMenu 的摘要说明。
    /// </summary>
    public class FrmRightMenu : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ContextMenuStrip gongyiMenu;
        private System.Windows.Forms.ToolStripMenuItem gongyi_restart;
        private System.Windows.Forms.ToolStripMenuItem gongyi_selectgongyi;
        private System.Windows.Forms.ToolStripMenuItem gongyi_selectpeixun;
        private System.Windows.Forms.ToolStripMenuItem gongyi_savekm;
        private System.Windows.Forms.ToolStripMenuItem gongyi_readkm;
        private System.Windows.Forms.ToolStripMenuItem gongyi_block;
        private System.Windows.Forms.ToolStripMenuItem gongyi_exit;
        private System.Windows.Forms.ContextMenuStrip huamianMenu;
        private System.Windows.Forms.ToolStripMenuItem huamian_sikaoti;
        private System.Windows.Forms.ToolStripMenuItem huamian_fuzhu;
        private System.Windows.Forms.ContextMenuStrip settingMenu;
        private System.Windows.Forms.ToolStripMenuItem setting_Timer;
        private System.Windows.Forms.ToolStripMenuItem setting_sikaoti;
        private System.Windows.Forms.ToolStripMenuItem setting_fuzhu;
        private System.Windows.Forms.ContextMenuStrip toolMenu;
        private System.Windows.Forms.ToolStripMenuItem tool_mokuaijianshi;
        private System.Windows.Forms.ContextMenuStrip helpMenu;
        private System.Windows.Forms.ToolStripMenuItem help_context;
        private System.Windows.Forms.ToolStripMenuItem help_about;
        private System.Windows.Forms.Timer opcitytimer;
        private System.Windows.Forms.Timer deopcitytimer;
        private System.Windows.Forms.ToolStripMenuItem gongyi_lianhecaozuo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		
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
            this.gongyiMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.gongyi_restart = new System.Windows.Forms.ToolStripMenuItem();
            this.gongyi_selectgongyi = new System.Windows.Forms.ToolStripMenuItem();
            this.gongyi_selectpeixun = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.gongyi_savekm = new System.Windows.Forms.ToolStripMenuItem();
            this.gongyi_readkm = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.gongyi_lianhecaozuo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.gongyi_block = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.gongyi_exit = new System.Windows.Forms.ToolStripMenuItem();
            this.opcitytimer = new System.Windows.Forms.Timer(this.components);
            this.huamianMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.huamian_sikaoti = new System.Windows.Forms.ToolStripMenuItem();
            this.huamian_fuzhu = new System.Windows.Forms.ToolStripMenuItem();
            this.settingMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.setting_Timer = new System.Windows.Forms.ToolStripMenuItem();
            this.setting_sikaoti = new System.Windows.Forms.ToolStripMenuItem();
            this.setting_fuzhu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tool_mokuaijianshi = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.help_context = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.help_about = new System.Windows.Forms.ToolStripMenuItem();
            this.deopcitytimer = new System.Windows.Forms.Timer(this.components);
            this.gongyiMenu.SuspendLayout();
            this.huamianMenu.SuspendLayout();
            this.settingMenu.SuspendLayout();
            this.toolMenu.SuspendLayout();
            this.helpMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // gongyiMenu
            // 
            this.gongyiMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.gongyi_restart,
            this.gongyi_selectgongyi,
            this.gongyi_selectpeixun,
            this.toolStripSeparator1,
            this.gongyi_savekm,
            this.gongyi_readkm,
            this.toolStripSeparator2,
            this.gongyi_lianhecaozuo,
            this.toolStripSeparator5,
            this.gongyi_block,
            this.toolStripSeparator3,
            this.gongyi_exit});
            this.gongyiMenu.Name = "sysMenu";
            this.gongyiMenu.Size = new System.Drawing.Size(153, 226);
            this.gongyiMenu.Text = "工具";
            this.gongyiMenu.Opening += new System.ComponentModel.CancelEventHandler(this.gongyiMenu_Opening);
            this.gongyiMenu.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.gongyiMenu_ItemClicked);
            // 
            // gongyi_restart
            // 
            this.gongyi_restart.Name = "gongyi_restart";
            this.gongyi_restart.Size = new System.Drawing.Size(152, 22);
            this.gongyi_restart.Text = "重做当前任务";
            this.gongyi_restart.Click += new System.EventHandler(this.gongyi_restart_Click);
            // 
            // gongyi_selectgongyi
            // 
            this.gongyi_selectgongyi.Name = "gongyi_selectgongyi";
            this.gongyi_selectgongyi.Size = new System.Drawing.Size(152, 22);
            this.gongyi_selectgongyi.Text = "重新选择工艺";
            this.gongyi_selectgongyi.Click += new System.EventHandler(this.gongyi_selectgongyi_Click);
            // 
            // gongyi_selectpeixun
            // 
            this.gongyi_selectpeixun.Name = "gongyi_selectpeixun";
            this.gongyi_selectpeixun.Size = new System.Drawing.Size(152, 22);
            this.gongyi_selectpeixun.Text = "重新选择项目";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(149, 6);
            // 
            // gongyi_savekm
            // 
            this.gongyi_savekm.Name = "gongyi_savekm";
            this.gongyi_savekm.Size = new System.Drawing.Size(152, 22);
            this.gongyi_savekm.Text = "存储快门";
            // 
            // gongyi_readkm
            // 
            this.gongyi_readkm.Name = "gongyi_readkm";
            this.gongyi_readkm.Size = new System.Drawing.Size(152, 22);
            this.gongyi_readkm.Text = "读取快门";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(149, 6);
            // 
            // gongyi_lianhecaozuo
            // 
            this.gongyi_lianhecaozuo.Name = "gongyi_lianhecaozuo";
            this.gongyi_lianhecaozuo.Size = new System.Drawing.Size(152, 22);
            this.gongyi_lianhecaozuo.Text = "联合操作";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(149, 6);
            // 
            // gongyi_block
            // 
            this.gongyi_block.Name = "gongyi_block";
            this.gongyi_block.Size = new System.Drawing.Size(152, 22);
            this.gongyi_block.Text = "冻结";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(149, 6);
            // 
            // gongyi_exit
            // 
            this.gongyi_exit.Name = "gongyi_exit";
            this.gongyi_exit.Size = new System.Drawing.Size(152, 22);
            this.gongyi_exit.Text = "退出";
            // 
            // opcitytimer
            // 
            this.opcitytimer.Tick += new System.EventHandler(this.opcitytimer_Tick);
            // 
            // huamianMenu
            // 
            this.huamianMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.huamian_sikaoti,
            this.huamian_fuzhu});
            this.huamianMenu.Name = "huamianMenu";
            this.huamianMenu.Size = new System.Drawing.Size(123, 48);
            this.huamianMenu.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.huamianMenu_ItemClicked);
            // 
            // huamian_sikaoti
            // 
            this.huamian_sikaoti.Name = "huamian_sikaoti";
            this.huamian_sikaoti.Size = new System.Drawing.Size(122, 22);
            this.huamian_sikaoti.Text = "思考题";
            // 
            // huamian_fuzhu
            // 
            this.huamian_fuzhu.Name = "huamian_fuzhu";
            this.huamian_fuzhu.Size = new System.Drawing.Size(122, 22);
            this.huamian_fuzhu.Text = "辅助画面";
            // 
            // settingMenu
            // 
            this.settingMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setting_Timer,
            this.setting_sikaoti,
            this.setting_fuzhu});
            this.settingMenu.Name = "settingMenu";
            this.settingMenu.Size = new System.Drawing.Size(147, 70);
            this.settingMenu.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.settingMenu_ItemClicked);
            // 
            // setting_Timer
            // 
            this.setting_Timer.Name = "setting_Timer";
            this.setting_Timer.Size = new System.Drawing.Size(146, 22);
            this.setting_Timer.Text = "仿真时钟设置";
            // 
            // setting_sikaoti
            // 
            this.setting_sikaoti.Name = "setting_sikaoti";
            this.setting_sikaoti.Size = new System.Drawing.Size(146, 22);
            this.setting_sikaoti.Text = "思考题设置";
            // 
            // setting_fuzhu
            // 
            this.setting_fuzhu.Name = "setting_fuzhu";
            this.setting_fuzhu.Size = new System.Drawing.Size(146, 22);
            this.setting_fuzhu.Text = "辅助界面设置";
            // 
            // toolMenu
            // 
            this.toolMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tool_mokuaijianshi});
            this.toolMenu.Name = "toolMenu";
            this.toolMenu.Size = new System.Drawing.Size(123, 26);
            this.toolMenu.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolMenu_ItemClicked);
            // 
            // tool_mokuaijianshi
            // 
            this.tool_mokuaijianshi.Name = "tool_mokuaijianshi";
            this.tool_mokuaijianshi.Size = new System.Drawing.Size(122, 22);
            this.tool_mokuaijianshi.Text = "模块监视";
            // 
            // helpMenu
            // 
            this.helpMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.help_context,
            this.toolStripSeparator4,
            this.help_about});
            this.helpMenu.Name = "helpMenu";
            this.helpMenu.Size = new System.Drawing.Size(123, 54);
            this.helpMenu.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.helpMenu_ItemClicked);
            // 
            // help_context
            // 
            this.help_context.Name = "help_context";
            this.help_context.Size = new System.Drawing.Size(122, 22);
            this.help_context.Text = "帮助主题";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(119, 6);
            // 
            // help_about
            // 
            this.help_about.Name = "help_about";
            this.help_about.Size = new System.Drawing.Size(122, 22);
            this.help_about.Text = "关于";
            // 
            // deopcitytimer
            // 
            this.deopcitytimer.Interval = 1000;
            this.deopcitytimer.Tick += new System.EventHandler(this.deopcitytimer_Tick);
            // 
            // FrmRightMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(66, 575);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmRightMenu";
            this.Opacity = 0.4;
            this.ShowInTaskbar = false;
            this.Text = "FrmRightMenu";
            this.TopMost = true;
            this.TransparencyKey = System.Drawing.Color.FromArgb(0, 0, 255);
            this.Deactivate += new System.EventHandler(this.FrmRightMenu_Deactivate);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FrmRightMenu_Paint);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.FrmRightMenu_MouseClick);
            this.MouseEnter += new System.EventHandler(this.FrmRightMenu_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.FrmRightMenu_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FrmRightMenu_MouseMove);
            this.Load += new System.EventHandler(this.FrmRightMenu_Load);
            this.gongyiMenu.ResumeLayout(false);
            this.huamianMenu.ResumeLayout(false);
            this.settingMenu.ResumeLayout(false);
            this.toolMenu.ResumeLayout(false);
            this.helpMenu.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Raised by SendCmdToMain; with no subscriber, menu choices are dropped.
		/// </summary>
		public event NetWorkingLib.MessageReceiveHandler ReceiveMessage;	

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// True while the strip is expanded to 40 pixels wide with its boxes drawn, false while it
        /// is collapsed to 9 pixels.
        /// </summary>
        private bool m_bfullmode = false;
        /// <summary>
        /// True while the fade-in runs; it blocks both the expand in MouseEnter and the collapse
        /// paths until opcitytimer reaches full opacity.
        /// </summary>
        private bool m_bischange = false;
        /// <summary>
        /// Index 0-4 of the box under the pointer, in the order of the painted labels, or -1 for
        /// none; OnClick uses it to choose the menu.
        /// </summary>
        private int m_selected = -1;

        /// <summary>
        /// Counts deopcitytimer ticks since the fade-in finished.
        /// </summary>
        private int m_deopcity = 0;
        /// <summary>
        /// Prefix joined directly to "bmp\\...", so it must be empty or end with a separator.
        /// </summary>
        public string m_workpath = "";
        public FrmRightMenu()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
        }
        private void FrmRightMenu_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            string filename;
            // The bitmap is chosen to match the width that ResetFrm set for the current mode.
            if (m_bfullmode)
            {
                filename = m_workpath + "bmp\\Main_RightMenu.bmp";                
            }
            else
            {
                filename = m_workpath + "bmp\\Main_RightMenu_small.bmp";
            }
            if (!File.Exists(filename)) return;

            // The image is loaded from disk on every paint and disposed once drawn, which
            // releases the file.
            // GDI+ opens the file by its own path, so the separators follow the system.
            Image img = Image.FromFile(filename.Replace('\\', Path.DirectorySeparatorChar));
            e.Graphics.DrawImage(img, new Rectangle(0, 0, img.Size.Width, img.Size.Height));
            img.Dispose();
            // A missing bitmap returns earlier, so the boxes are not drawn either.
            if (!m_bfullmode) return;
            Pen p = new Pen(Color.FromArgb(192, 192, 192));
            Pen p2 = new Pen(Color.FromArgb(0, 0, 192));
            string[] ss = new string[5] { "工艺", "系统", "设置", "工具", "帮助" };
            Font f = new Font("Arial", 10);
            StringFormat sf = new StringFormat();
            // Labels are right-aligned and vertically centered inside each 20-pixel-wide box.
            sf.Alignment = StringAlignment.Far;
            sf.LineAlignment = StringAlignment.Center;
            for (int i = 0; i < 5; i++)
            {
                // Box i spans y = 25 + 68*i to 93 + 68*i; for example, i = 2 gives 161..229.
                // MouseMove uses the same geometry for hit testing.
                Rectangle rect = new Rectangle(7, 25 + 68 * i, 20, 68);
                if (m_selected == i)
                {
                    e.Graphics.DrawRectangle(p2,rect);
                }
                else
                {
                    e.Graphics.DrawRectangle(p, rect);
                }
                e.Graphics.DrawString(ss[i], f, Brushes.Black, rect, sf);
            }
            p.Dispose();
            p2.Dispose();
            f.Dispose();
            sf.Dispose();
        }

        private void FrmRightMenu_Load(object sender, System.EventArgs e)
        {
            // Collapses and positions the strip before the first paint; the styles below
            // double-buffer the paint handler, which redraws the bitmap each time.
            ResetFrm();
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);

        }

        private void FrmRightMenu_MouseLeave(object sender, System.EventArgs e)
        {
            // Leaving during the fade-in does nothing here; the strip then stays open until
            // deopcitytimer collapses it.
            if (m_bfullmode && !m_bischange)
            {
                m_bfullmode = false;
                m_bischange = false;
                ResetFrm();
                m_selected = -1;
                deopcitytimer.Enabled = false;
            }
        }

        private void FrmRightMenu_MouseEnter(object sender, System.EventArgs e)
        {
            if (!m_bfullmode && !m_bischange)
            {
                m_bfullmode = true;
                m_bischange = true;
                ResetFrm();
                // Drops the opacity so opcitytimer can fade the strip in by 0.06 per tick.
                this.Opacity = 0.2;
                opcitytimer.Enabled = true;
                m_selected = -1;              
            }
        }

        private void FrmRightMenu_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (m_bfullmode)
            {
                // A click in collapsed mode is ignored; MouseEnter has to widen the strip first.
                OnClick();
            }
        }

        private void OnClick()
        {
            if (m_selected == 0)
            {
                // Menus open at the screen position of the cursor, not relative to the strip.
                gongyiMenu.Show(Control.MousePosition);
            }
            else if (m_selected == 1)
            {
                huamianMenu.Show(Control.MousePosition);
            }
            else if (m_selected == 2)
            {
                settingMenu.Show(Control.MousePosition);
            }
            else if (m_selected == 3)
            {
                toolMenu.Show(Control.MousePosition);
            }
            else if (m_selected == 4)
            {
                helpMenu.Show(Control.MousePosition);
            }
        }

        bool PointInRect(Point pt, Rectangle rect, int offset)
        {
            // Strict comparisons, so a point on the left, right or top edge (moved inward by
            // offset) counts as outside; the bottom edge is not offset.
            if (rect.Left + offset < pt.X && rect.Right - offset > pt.X && rect.Top + offset < pt.Y && rect.Bottom > pt.Y)
            {
                return true;
            }
            else return false;
        }

        private void FrmRightMenu_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (!m_bfullmode) return;
            // newsel ends as the box under the pointer, or -1 if there is none; the form is
            // repainted only when this value changes, so plain movement inside one box causes no
            // repaint.
            int newsel = -1;
            for (int i = 0; i < 5; i++)
            {
                Rectangle rect = new Rectangle(7, 25 + 68 * i, 20, 68);
                if (PointInRect(new Point(e.X, e.Y), rect, 0))
                {
                    newsel = i;
                    break;
                }
            }          
            if (m_selected != newsel)
            {
                m_selected = newsel;
                this.Invalidate();
            }
        }

        private void ResetFrm()
        {
            int width;
            // Example: with a working area 1040 high and full mode, the strip is 40x400 at x =
            // width - 40 and y = (1040-67)/2 - 200 = 286, using integer division.
            int height=400;
            if (m_bfullmode)
            {
                width = 40;
            }
            else
            {
                width = 9;
            }
            this.ClientSize = new System.Drawing.Size(width, height);
            this.Location = new System.Drawing.Point(Screen.PrimaryScreen.WorkingArea.Width-width, (Screen.PrimaryScreen.WorkingArea.Height-67)/2 - height / 2);
            this.Invalidate();
        }

        private void FrmRightMenu_Deactivate(object sender, System.EventArgs e)
        {
        }

        private void opcitytimer_Tick(object sender, System.EventArgs e)
        {
            // Kept true on every tick so that MouseEnter and MouseLeave stay blocked until full
            // opacity.
            m_bischange = true;
            this.Opacity += 0.06;
            // From 0.2, about ten steps of 0.06 reach this cap; the collapse countdown starts
            // then.
            if (this.Opacity >= 0.8)
            {
                this.Opacity = 0.8;
                m_bischange = false;
                opcitytimer.Enabled = false;
                m_deopcity = 0;
                deopcitytimer.Enabled = true;
            }
        }

        private void SendCmdToMain(string strmcd)
        {
            if (ReceiveMessage == null) return;
            // The clicked item's Name becomes the message text, so renaming a menu item changes
            // the command the listener receives.
            ReceiveMessageEventArgs e1 = new ReceiveMessageEventArgs();
            e1.MsgType = NetWorkingLib.MSGTYPE.Txt_Message;
            e1.Send_Station = 0;
            e1.Message = strmcd;
            e1.Receiver_Station = -1;
            // The event is raised with a null sender rather than this form.
            ReceiveMessage(null, e1);

        }

        private void gongyiMenu_ItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
        {
            SendCmdToMain(e.ClickedItem.Name);
        }

        private void huamianMenu_ItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
        {
            SendCmdToMain(e.ClickedItem.Name);
        }

        private void settingMenu_ItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
        {
            SendCmdToMain(e.ClickedItem.Name);
        }

        private void toolMenu_ItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
        {
            SendCmdToMain(e.ClickedItem.Name);
        }

        private void helpMenu_ItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
        {
            SendCmdToMain(e.ClickedItem.Name);
        }

        private void deopcitytimer_Tick(object sender, System.EventArgs e)
        {
            // Stops itself if MouseLeave has already collapsed the strip.
            if (!m_bfullmode)
            {
                deopcitytimer.Enabled = false;
                return;
            }
            m_deopcity++;
            // With Interval 1000, the strip collapses on the fifth tick, about five seconds after
            // the fade-in finished.
            if (m_deopcity < 5) return;
            if (m_bfullmode && !m_bischange)
            {
                m_bfullmode = false;
                m_bischange = false;
                ResetFrm();
                m_selected = -1;
                m_deopcity = 0;
                deopcitytimer.Enabled = false;
            }
        }
        /// <summary>
        /// Looks the item up by its Name key in gongyiMenu.Items and sets its text to the unfreeze
        /// or freeze caption.
        /// </summary>
        public void SetBolck(bool bblock)
        {
            if (bblock)
            {
                gongyiMenu.Items["gongyi_block"].Text="解冻";
            }
            else
            {
                gongyiMenu.Items["gongyi_block"].Text = "冻结";
            }
        }

        private void gongyi_restart_Click(object sender, EventArgs e)
        {

        }

        private void gongyi_selectgongyi_Click(object sender, EventArgs e)
        {

        }

        private void gongyiMenu_Opening(object sender, CancelEventArgs e)
        {

        }



    }
}
