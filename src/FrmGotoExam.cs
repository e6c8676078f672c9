/*
 * A fixed, topmost notice shown just before a question begins. Load copies the caller's two
 * strings into the labels. The start button is the AcceptButton with DialogResult OK, so Enter or
 * a click ends the dialog.
 */
using System;
using System.Windows.Forms;

namespace IxreVio
{
    /// <summary>
    /// Shown modally before an exam question starts. The caller sets m_examinfo (the course line)
    /// and m_timeinfo (the time allowed) before ShowDialog, and starts the question once the
    /// dialog is closed, whichever way it is closed.
    /// </summary>
    public class FrmGotoExam : Form
    {
        /// <summary>
        /// Load replaces the designer's "课程：" text entirely, so the caller must include any prefix.
        /// </summary>
        public string m_examinfo = "";
        public string m_timeinfo = "";

        private System.Windows.Forms.Label label_title;
        private System.Windows.Forms.Label label_examinfo;
        private System.Windows.Forms.Label label_timeinfo;
        private System.Windows.Forms.Button bu_begin;
        private System.ComponentModel.IContainer components = null;

        public FrmGotoExam()
        {
            InitializeComponent();
        }

        private void FrmGotoExam_Load(object sender, EventArgs e)
        {
            label_examinfo.Text = m_examinfo;
            label_timeinfo.Text = m_timeinfo;
        }

        private void bu_begin_Click(object sender, EventArgs e)
        {
            // A modal dialog already ends through the button's DialogResult; Close also ends it
            // when the form is shown modelessly.
            Close();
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
            this.label_title = new System.Windows.Forms.Label();
            this.label_examinfo = new System.Windows.Forms.Label();
            this.label_timeinfo = new System.Windows.Forms.Label();
            this.bu_begin = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_title
            // 
            this.label_title.AutoSize = true;
            this.label_title.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold);
            this.label_title.Location = new System.Drawing.Point(30, 20);
            this.label_title.Name = "label_title";
            this.label_title.Size = new System.Drawing.Size(120, 16);
            this.label_title.TabIndex = 0;
            this.label_title.Text = "即将进入考题";
            // 
            // label_examinfo
            // 
            this.label_examinfo.AutoSize = true;
            this.label_examinfo.Location = new System.Drawing.Point(30, 55);
            this.label_examinfo.Name = "label_examinfo";
            this.label_examinfo.Size = new System.Drawing.Size(41, 12);
            this.label_examinfo.TabIndex = 1;
            this.label_examinfo.Text = "课程：";
            // 
            // label_timeinfo
            // 
            this.label_timeinfo.AutoSize = true;
            this.label_timeinfo.Location = new System.Drawing.Point(30, 80);
            this.label_timeinfo.Name = "label_timeinfo";
            this.label_timeinfo.Size = new System.Drawing.Size(65, 12);
            this.label_timeinfo.TabIndex = 2;
            this.label_timeinfo.Text = "考试时间：";
            // 
            // bu_begin
            // 
            this.bu_begin.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bu_begin.Location = new System.Drawing.Point(135, 115);
            this.bu_begin.Name = "bu_begin";
            this.bu_begin.Size = new System.Drawing.Size(90, 25);
            this.bu_begin.TabIndex = 3;
            this.bu_begin.Text = "开始考试";
            this.bu_begin.UseVisualStyleBackColor = true;
            this.bu_begin.Click += new System.EventHandler(this.bu_begin_Click);
            // 
            // FrmGotoExam
            // 
            this.AcceptButton = this.bu_begin;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(360, 160);
            this.Controls.Add(this.bu_begin);
            this.Controls.Add(this.label_timeinfo);
            this.Controls.Add(this.label_examinfo);
            this.Controls.Add(this.label_title);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmGotoExam";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "考试";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FrmGotoExam_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
