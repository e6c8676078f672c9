/*
 * Fills three caption labels from public fields once at Load and, only when an exam paper is set,
 * starts a one-second timer whose ticks rewrite the middle label from the paper's remaining time.
 * Closing the window turns the timer off, and Dispose releases the container that owns it.
 */
using System;
using System.Windows.Forms;

namespace IxreVio
{
    /// <summary>
    /// Shows the current process, training and operating mode as the three lines the caller
    /// composes (m_gongyi, m_peixun, m_mode). The caller sets m_exampaper only in network exam
    /// mode; then the second line is the remaining exam time, and it is refreshed every second
    /// from the paper while the window is open.
    /// </summary>
    public class FrmViewProjectInfo : Form
    {
        public int RunMode = 0;
        public string m_gongyi = "";
        public string m_peixun = "";
        public string m_mode = "";
        /// <summary>
        /// When left null the timer never starts and the second line keeps the m_peixun text.
        /// </summary>
        public Exam_Paper m_exampaper = null;

        private System.Windows.Forms.Label label_gongyi;
        private System.Windows.Forms.Label label_peixun;
        private System.Windows.Forms.Label label_mode;
        private System.Windows.Forms.Button bu_ok;
        private System.Windows.Forms.Timer timer_fresh;
        private System.ComponentModel.IContainer components = null;

        public FrmViewProjectInfo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The fields are read only here, so they must be set before Show; later changes do not
        /// reach the labels.
        /// </summary>
        private void FrmViewProjectInfo_Load(object sender, EventArgs e)
        {
            label_gongyi.Text = m_gongyi;
            label_peixun.Text = m_peixun;
            label_mode.Text = m_mode;
            if (m_exampaper != null)
            {
                timer_fresh.Enabled = true;
            }
        }

        /// <summary>
        /// Same text as the caller builds: above 60 seconds as minutes and seconds, otherwise as
        /// seconds only.
        /// </summary>
        private void timer_fresh_Tick(object sender, EventArgs e)
        {
            // Example: 125 gives 2 分 5 秒, the second part being 125 - 2*60; exactly 60 or any
            // lower value, negatives included, takes the seconds-only branch.
            int lefttime = m_exampaper.m_curlefttime;
            if (lefttime > 60)
            {
                label_peixun.Text = "剩余时间：" + (lefttime / 60) + " 分 " + (lefttime - (lefttime / 60) * 60) + " 秒";
            }
            else
            {
                label_peixun.Text = "剩余时间：" + lefttime + " 秒";
            }
        }

        private void bu_ok_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Stops the ticks so the paper is no longer read after the window has closed.
        /// </summary>
        private void FrmViewProjectInfo_FormClosed(object sender, FormClosedEventArgs e)
        {
            timer_fresh.Enabled = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label_gongyi = new System.Windows.Forms.Label();
            this.label_peixun = new System.Windows.Forms.Label();
            this.label_mode = new System.Windows.Forms.Label();
            this.bu_ok = new System.Windows.Forms.Button();
            this.timer_fresh = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // label_gongyi
            // 
            this.label_gongyi.AutoSize = true;
            this.label_gongyi.Location = new System.Drawing.Point(30, 20);
            this.label_gongyi.Name = "label_gongyi";
            this.label_gongyi.Size = new System.Drawing.Size(65, 12);
            this.label_gongyi.TabIndex = 0;
            this.label_gongyi.Text = "当前工艺：";
            // 
            // label_peixun
            // 
            this.label_peixun.AutoSize = true;
            this.label_peixun.Location = new System.Drawing.Point(30, 45);
            this.label_peixun.Name = "label_peixun";
            this.label_peixun.Size = new System.Drawing.Size(65, 12);
            this.label_peixun.TabIndex = 1;
            this.label_peixun.Text = "当前培训：";
            // 
            // label_mode
            // 
            this.label_mode.AutoSize = true;
            this.label_mode.Location = new System.Drawing.Point(30, 70);
            this.label_mode.Name = "label_mode";
            this.label_mode.Size = new System.Drawing.Size(65, 12);
            this.label_mode.TabIndex = 2;
            this.label_mode.Text = "操作模式：";
            // 
            // bu_ok
            // 
            this.bu_ok.Location = new System.Drawing.Point(245, 100);
            this.bu_ok.Name = "bu_ok";
            this.bu_ok.Size = new System.Drawing.Size(75, 23);
            this.bu_ok.TabIndex = 3;
            this.bu_ok.Text = "确  定";
            this.bu_ok.UseVisualStyleBackColor = true;
            this.bu_ok.Click += new System.EventHandler(this.bu_ok_Click);
            // 
            // timer_fresh
            // 
            this.timer_fresh.Interval = 1000;
            this.timer_fresh.Tick += new System.EventHandler(this.timer_fresh_Tick);
            // 
            // FrmViewProjectInfo
            // 
            this.AcceptButton = this.bu_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(345, 140);
            this.Controls.Add(this.bu_ok);
            this.Controls.Add(this.label_mode);
            this.Controls.Add(this.label_peixun);
            this.Controls.Add(this.label_gongyi);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmViewProjectInfo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "当前信息总览";
            this.Load += new System.EventHandler(this.FrmViewProjectInfo_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmViewProjectInfo_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
