using System;
using System.Drawing;
using System.Windows.Forms;

namespace IxreVio.TransForm
{
    /// <summary>
    /// 评分提示: a half-transparent borderless window kept at the top right of the main window
    /// (FrmMain places it), listing the scoring messages as they come, newest at the bottom. It
    /// stays on top without taking the focus from the displays.
    /// </summary>
    public class TransForm : Form
    {
        private TextBox text_info;

        public TransForm()
        {
            InitializeComponent();
        }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        #region Windows 窗体设计器生成的代码
        private void InitializeComponent()
        {
            this.text_info = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // text_info
            // 
            this.text_info.BackColor = System.Drawing.Color.Black;
            this.text_info.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.text_info.Dock = System.Windows.Forms.DockStyle.Fill;
            this.text_info.ForeColor = System.Drawing.Color.Yellow;
            this.text_info.Multiline = true;
            this.text_info.Name = "text_info";
            this.text_info.ReadOnly = true;
            this.text_info.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.text_info.TabStop = false;
            // 
            // TransForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(320, 180);
            this.Controls.Add(this.text_info);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "TransForm";
            this.Opacity = 0.75D;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "评分提示";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Adds one scoring message as a new line and scrolls to it.
        /// </summary>
        public void LoadData(string data)
        {
            text_info.AppendText(data + "\r\n");
        }
    }
}
