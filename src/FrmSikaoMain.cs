/*
 * A maximized MDI container window, derived from FrmMain, with one menu for moving between
 * questions and one for help. Loading sets the title from m_sSikaotiName and calls ShowSikaoti2.
 * When question setup reports completion, the base class's child windows are closed and reopened
 * through ShowSikaoti. ChangeMode switches the menu into exam mode, and the two score getters
 * defer to whichever answer window exists.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

using CGWindows;

namespace IxreVio
{
	public class FrmSikaoMain : FrmMain
	{
		private System.Windows.Forms.MenuStrip menuStrip1;

		private System.Windows.Forms.ToolStripMenuItem ToolMenuGongyi;
		private System.Windows.Forms.ToolStripMenuItem gongyi_xiayiti;
		private System.Windows.Forms.ToolStripMenuItem gongyi_jiaojuan;
		private System.Windows.Forms.ToolStripMenuItem gongyi_exit;

		private System.Windows.Forms.ToolStripMenuItem bangzhu;
		private System.Windows.Forms.ToolStripMenuItem help_context;
		private System.Windows.Forms.ToolStripMenuItem bangzhu_fankui;
		private System.Windows.Forms.ToolStripSeparator bangzhu_line2;
		private System.Windows.Forms.ToolStripMenuItem help_about;

		private System.ComponentModel.IContainer components = null;
		public FrmSikaoMain()
		{
			InitializeComponent();
		}
		public override void Unload_MainFrm()
		{
			CloseAllMainFrm();
		}

		private void bangzhu_fankui_Click(object sender, System.EventArgs e)
		{
			// Hands a mailto URI to the shell, which opens the default mail client.
			Process.Start("mailto:support@vendor.example");
		}

		private void help_context_Click(object sender, System.EventArgs e)
		{
			ShowHelp();
		}

		private void help_about_Click(object sender, System.EventArgs e)
		{
			ShowAbout();
		}

		private void gongyi_xiayiti_Click(object sender, System.EventArgs e)
		{
			// Button2 (No) is the default, so pressing Enter does not advance; No and Cancel both
			// leave the current question open.
			DialogResult result=MessageBox.Show("确定要进入下一道题?","警告",MessageBoxButtons.YesNoCancel,
				MessageBoxIcon.Question,MessageBoxDefaultButton.Button2);
			if(result==DialogResult.Yes)
			{
				GotoNextExam();
			}
		}

		private void gongyi_jiaojuan_Click(object sender, System.EventArgs e)
		{
			// Only Yes submits; the default button is No.
			DialogResult result=MessageBox.Show("您确认要交卷吗？考试只能进行一次，不能重考！","警告",MessageBoxButtons.YesNoCancel,
				MessageBoxIcon.Question,MessageBoxDefaultButton.Button2);
			if(result==DialogResult.Yes)
			{
				EndCurrentExam();
			}
		}

		private void gongyi_exit_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void FrmSikaoMain_Load(object sender, System.EventArgs e)
		{
			this.Text=m_sSikaotiName;
			ShowSikaoti2();

		}
		public override void OnSikaotiInitComplete()
		{
			// The flag is set first, so it is already true when the windows are closed and
			// ShowSikaoti runs.
			m_bCompleteDownSikaoti=true;
			Unload_MainFrm();
			ShowSikaoti();
		}
		public override void ChangeMode()
		{
			// Exam mode shows the confirmation-guarded next and submit items and hides the
			// unguarded exit item.
			gongyi_xiayiti.Visible=true;
			gongyi_jiaojuan.Visible=true;
			gongyi_exit.Visible=false;
		}
		public override float GetCurrentScore()
		{
			// m_fullsikaoti wins when both windows exist, for example full 80 and exam 60 gives
			// 80; with neither the score is 0.
			if(m_fullsikaoti!=null)
				return m_fullsikaoti.GetCurrentScore();
			else if(m_examsikaoti!=null)
				return m_examsikaoti.GetCurrentScore();
			else
				return 0.0f;
		}
		/// <summary>
		/// The per-question lines of the window the student answers in, the full sheet before
		/// the question table; with neither an empty string is returned.
		/// </summary>
		public override string GetPFScore()
		{
			// Same precedence as GetCurrentScore.
			if(m_fullsikaoti!=null)
				return m_fullsikaoti.GetPFScore();
			else if(m_examsikaoti!=null)
				return m_examsikaoti.GetPFScore();
			else
				return string.Empty;
		}
		#region Windows Form Designer generated code


		/// <summary>
		/// Clean up any resources being used.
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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.ToolMenuGongyi = new System.Windows.Forms.ToolStripMenuItem();
			this.gongyi_xiayiti = new System.Windows.Forms.ToolStripMenuItem();
			this.gongyi_jiaojuan = new System.Windows.Forms.ToolStripMenuItem();
			this.gongyi_exit = new System.Windows.Forms.ToolStripMenuItem();
			this.bangzhu = new System.Windows.Forms.ToolStripMenuItem();
			this.help_context = new System.Windows.Forms.ToolStripMenuItem();
			this.bangzhu_fankui = new System.Windows.Forms.ToolStripMenuItem();
			this.bangzhu_line2 = new System.Windows.Forms.ToolStripSeparator();
			this.help_about = new System.Windows.Forms.ToolStripMenuItem();
			this.menuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolMenuGongyi,
            this.bangzhu});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(895, 24);
			this.menuStrip1.TabIndex = 6;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// ToolMenuGongyi
			// 
			this.ToolMenuGongyi.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.gongyi_xiayiti,
            this.gongyi_jiaojuan,
            this.gongyi_exit});
			this.ToolMenuGongyi.Name = "ToolMenuGongyi";
			this.ToolMenuGongyi.Size = new System.Drawing.Size(43, 20);
			this.ToolMenuGongyi.Text = "工艺";
			// 
			// gongyi_xiayiti
			// 
			this.gongyi_xiayiti.Name = "gongyi_xiayiti";
			this.gongyi_xiayiti.Size = new System.Drawing.Size(134, 22);
			this.gongyi_xiayiti.Text = "进入下一题";
			this.gongyi_xiayiti.Visible = false;
			this.gongyi_xiayiti.Click += new System.EventHandler(this.gongyi_xiayiti_Click);
			// 
			// gongyi_jiaojuan
			// 
			this.gongyi_jiaojuan.Name = "gongyi_jiaojuan";
			this.gongyi_jiaojuan.Size = new System.Drawing.Size(134, 22);
			this.gongyi_jiaojuan.Text = "提前交卷";
			this.gongyi_jiaojuan.Visible = false;
			this.gongyi_jiaojuan.Click += new System.EventHandler(this.gongyi_jiaojuan_Click);
			// 
			// gongyi_exit
			// 
			this.gongyi_exit.Name = "gongyi_exit";
			this.gongyi_exit.Size = new System.Drawing.Size(134, 22);
			this.gongyi_exit.Text = "系统退出";
			this.gongyi_exit.Click += new System.EventHandler(this.gongyi_exit_Click);
			// 
			// bangzhu
			// 
			this.bangzhu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.help_context,
            this.bangzhu_fankui,
            this.bangzhu_line2,
            this.help_about});
			this.bangzhu.Name = "bangzhu";
			this.bangzhu.Size = new System.Drawing.Size(43, 20);
			this.bangzhu.Text = "帮助";
			// 
			// help_context
			// 
			this.help_context.Name = "help_context";
			this.help_context.Size = new System.Drawing.Size(122, 22);
			this.help_context.Text = "帮助主题";
			this.help_context.Click += new System.EventHandler(this.help_context_Click);
			// 
			// bangzhu_fankui
			// 
			this.bangzhu_fankui.Name = "bangzhu_fankui";
			this.bangzhu_fankui.Size = new System.Drawing.Size(122, 22);
			this.bangzhu_fankui.Text = "产品反馈";
			this.bangzhu_fankui.Click += new System.EventHandler(this.bangzhu_fankui_Click);
			// 
			// bangzhu_line2
			// 
			this.bangzhu_line2.Name = "bangzhu_line2";
			this.bangzhu_line2.Size = new System.Drawing.Size(119, 6);
			// 
			// help_about
			// 
			this.help_about.Name = "help_about";
			this.help_about.Size = new System.Drawing.Size(122, 22);
			this.help_about.Text = "关于";
			this.help_about.Click += new System.EventHandler(this.help_about_Click);
			// 
			// FrmSikaoMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(895, 607);
			this.Controls.Add(this.menuStrip1);
			this.IsMdiContainer = true;
			this.Location = new System.Drawing.Point(0, 0);
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "FrmSikaoMain";
			this.Text = "思考题";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.FrmSikaoMain_Load);
			this.Controls.SetChildIndex(this.menuStrip1, 0);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
