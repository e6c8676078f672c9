namespace IxreVio
{
    partial class FrmCGWin
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Timer timerDraw;
        private System.Windows.Forms.StatusStrip statusStrip1;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timerDraw = new System.Windows.Forms.Timer(this.components);
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.SuspendLayout();
            // 
            // timerDraw
            // 
            this.timerDraw.Enabled = true;
            this.timerDraw.Interval = 1000;
            this.timerDraw.Tick += new System.EventHandler(this.timerDraw_Tick);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Location = new System.Drawing.Point(0, 614);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1016, 22);
            this.statusStrip1.TabIndex = 0;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // FrmCGWin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1016, 636);
            this.Controls.Add(this.statusStrip1);
            this.Name = "FrmCGWin";
            this.Text = "控制组画面";
            this.Load += new System.EventHandler(this.FrmCGWin_Load);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FrmCGWin_MouseUp);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FrmCGWin_Paint);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmCGWin_FormClosed);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FrmCGWin_MouseDown);
            this.Move += new System.EventHandler(this.FrmCGWin_Move);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FrmCGWin_MouseMove);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
