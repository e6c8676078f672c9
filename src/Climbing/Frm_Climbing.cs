/*
 * Hosts one UC_Climbing control that fills the fixed-size window, and starts that control's timer1
 * when the form loads.
 */
using System;
using System.Windows.Forms;

namespace IxreVio.Climbing
{
    /// <summary>
    /// 爬坡图: the window around the score climbing chart. The chart runs its timer while the
    /// window is open; FrmMain stops it before closing the window.
    /// </summary>
    public class Frm_Climbing : Form
    {
        public UC_Climbing uC_Climbing1;

        public Frm_Climbing()
        {
            InitializeComponent();
        }

        #region Windows 窗体设计器生成的代码
        private void InitializeComponent()
        {
            this.uC_Climbing1 = new IxreVio.Climbing.UC_Climbing();
            this.SuspendLayout();
            // 
            // uC_Climbing1
            // 
            this.uC_Climbing1.Location = new System.Drawing.Point(0, 0);
            this.uC_Climbing1.Name = "uC_Climbing1";
            this.uC_Climbing1.Size = new System.Drawing.Size(778, 361);
            // 
            // Frm_Climbing
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(778, 361);
            this.Controls.Add(this.uC_Climbing1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Frm_Climbing";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "爬坡图";
            this.Load += new System.EventHandler(this.Frm_Climbing_Load);
            this.ResumeLayout(false);
        }
        #endregion

        private void Frm_Climbing_Load(object sender, EventArgs e)
        {
            // The timer is started here rather than in the constructor, so it ticks only once the
            // form has loaded.
            uC_Climbing1.timer1.Enabled = true;
        }
    }
}
