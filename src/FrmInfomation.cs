/*
 * Shows a small fixed-border dialog with a title, a message label and an OK button that closes it.
 * The three-argument constructor also enables the inherited closeTimer, which ticks every 1000 ms
 * and closes the dialog once show_time ticks have passed. The two-argument constructor leaves the
 * timer off, so that dialog stays open until OK is pressed. When the form is shown, the tick
 * counter is reset and init_form sizes the window around the label text.
 */
using System;
using System.Windows.Forms;

namespace IxreVio
{
    public class FrmInfomation: FrmParent
    {
         private System.Windows.Forms.Button bu_ok;
         private System.Windows.Forms.Label label_info;
         private System.ComponentModel.IContainer components = null;

         private string m_title = string.Empty;
         private string m_str_text = string.Empty;
         private int m_show_time = 3;
         private int add_time = 0;

        public FrmInfomation(string title, string str_text)
            : base()
        {
            InitializeComponent();
            m_title = title;
            m_str_text = str_text;
        }

        public FrmInfomation(string title, string str_text, int show_time)
            : base()
        {
            InitializeComponent();
            m_title = title;
            m_str_text = str_text;
            m_show_time = show_time;
            closeTimer.Enabled = true;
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
            this.bu_ok = new System.Windows.Forms.Button();
            this.label_info = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // closeTimer
            // 
            this.closeTimer.Interval = 1000;
            this.closeTimer.Tick += new System.EventHandler(this.closeTimer_Tick);
            // 
            // bu_ok
            // 
            this.bu_ok.Location = new System.Drawing.Point(195, 60);
            this.bu_ok.Name = "bu_ok";
            this.bu_ok.Size = new System.Drawing.Size(75, 23);
            this.bu_ok.TabIndex = 0;
            this.bu_ok.Text = "确  定";
            this.bu_ok.UseVisualStyleBackColor = true;
            this.bu_ok.Click += new System.EventHandler(this.bu_ok_Click);
            // 
            // label_info
            // 
            this.label_info.AutoSize = true;
            this.label_info.Location = new System.Drawing.Point(40, 30);
            this.label_info.Name = "label_info";
            this.label_info.Size = new System.Drawing.Size(53, 12);
            this.label_info.TabIndex = 1;
            this.label_info.Text = "提示信息";
            // 
            // FrmInfomation
            // 
            this.AcceptButton = this.bu_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(464, 100);
            this.Controls.Add(this.label_info);
            this.Controls.Add(this.bu_ok);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmInfomation";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "信息";
            this.Load += new System.EventHandler(this.FrmInfomation_Load);
            this.Shown += new System.EventHandler(this.FrmInfomation_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmInfomation_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private void FrmInfomation_Load(object sender, EventArgs e)
        {
        }

        private void FrmInfomation_Shown(object sender, EventArgs e)
        {
            // The counter restarts here so that the countdown is measured from when the dialog
            // appears.
            add_time = 0;
            init_form();
        }

        private void FrmInfomation_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Stops the timer so that no further tick calls Close on a form that is already
            // closed.
            closeTimer.Enabled = false;
        }

        private void init_form()
        {
            Text = m_title;
            label_info.Text = m_str_text;
            // label_info is AutoSize, so its width follows the new text. For example, a 200 px
            // label gives a 300 px form, and the 75 px button is centred at 150 - 37 = 113.
            Width = label_info.Width + 100;
            bu_ok.Left = Width / 2 - bu_ok.Width / 2;
            bu_ok.Top = label_info.Top + label_info.Height + 18;
            // With the designer layout, the button top is 30 + 12 + 18 = 60 and the form height is
            // 125.
            Height = bu_ok.Top + 65;
        }

        private void bu_ok_Click(object sender, EventArgs e)
        {
            closeTimer.Enabled = false;
            Close();
        }

        private void closeTimer_Tick(object sender, EventArgs e)
        {
            // With show_time 3 the dialog closes on the third tick, about 3 s after the timer
            // starts. A show_time of 0 or less closes it on the first tick.
            add_time++;
            if (add_time >= m_show_time)
            {
                closeTimer.Enabled = false;
                Close();
            }
        }       

    }
}
