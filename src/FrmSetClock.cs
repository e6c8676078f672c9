/*
 * Dialog that offers a fixed list of clock rates, preselects the current one and returns the
 * choice through m_curdt and m_bsetnewdt.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using ATLIB32Lib;

namespace IxreVio
{
    /// <summary>
    /// Sets the simulation clock: how many model steps run per one-second tick. The list holds
    /// exactly the step values the model tick knows (0.25, 0.5, 1, 2, 3, 4). On OK m_curdt holds
    /// the chosen value and m_bsetnewdt is true; on cancel or close m_bsetnewdt stays false and
    /// the caller keeps its step.
    /// </summary>
    public class FrmSetClock : Form
    {
        public IATLib m_pointlib = null;
        public bool m_bsetnewdt = false;
        /// <summary>
        /// Holds the rate passed to the constructor until OK replaces it, so after a cancel the
        /// caller reads back its own value.
        /// </summary>
        public float m_curdt = 1f;

        /// <summary>
        /// Combo items are added in this order, so a combo index is also an index into this array.
        /// </summary>
        private static readonly float[] m_dtvalues = new float[] { 0.25f, 0.5f, 1f, 2f, 3f, 4f };

        private System.Windows.Forms.Label label_cur;
        private System.Windows.Forms.Label label_new;
        private System.Windows.Forms.ComboBox combo_dt;
        private System.Windows.Forms.Button bu_ok;
        private System.Windows.Forms.Button bu_cancel;
        private System.ComponentModel.IContainer components = null;

        public FrmSetClock(float curdt)
        {
            InitializeComponent();
            m_curdt = curdt;
        }

        private void FrmSetClock_Load(object sender, EventArgs e)
        {
            // Invariant culture prints 0.25 with a dot on any locale. Array.IndexOf below compares
            // floats exactly: 0.25 matches its entry, while a rate such as 1.5 preselects nothing.
            label_cur.Text = "当前仿真时钟：" + m_curdt.ToString(CultureInfo.InvariantCulture) + " 倍速";
            combo_dt.Items.Clear();
            for (int i = 0; i < m_dtvalues.Length; i++)
            {
                combo_dt.Items.Add(m_dtvalues[i].ToString(CultureInfo.InvariantCulture));
            }
            // The current step is preselected; a step outside the list preselects nothing.
            combo_dt.SelectedIndex = Array.IndexOf(m_dtvalues, m_curdt);
        }

        private void bu_ok_Click(object sender, EventArgs e)
        {
            // With DropDownList the user cannot type a value, so a negative index only means
            // nothing was preselected or picked.
            if (combo_dt.SelectedIndex < 0)
            {
                MessageBox.Show("请选择仿真时钟！");
                return;
            }
            m_curdt = m_dtvalues[combo_dt.SelectedIndex];
            m_bsetnewdt = true;
            Close();
        }

        private void bu_cancel_Click(object sender, EventArgs e)
        {
            // m_bsetnewdt stays false and m_curdt keeps the constructor value.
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
            this.label_cur = new System.Windows.Forms.Label();
            this.label_new = new System.Windows.Forms.Label();
            this.combo_dt = new System.Windows.Forms.ComboBox();
            this.bu_ok = new System.Windows.Forms.Button();
            this.bu_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_cur
            // 
            this.label_cur.AutoSize = true;
            this.label_cur.Location = new System.Drawing.Point(30, 20);
            this.label_cur.Name = "label_cur";
            this.label_cur.Size = new System.Drawing.Size(89, 12);
            this.label_cur.TabIndex = 0;
            this.label_cur.Text = "当前仿真时钟：";
            // 
            // label_new
            // 
            this.label_new.AutoSize = true;
            this.label_new.Location = new System.Drawing.Point(30, 52);
            this.label_new.Name = "label_new";
            this.label_new.Size = new System.Drawing.Size(89, 12);
            this.label_new.TabIndex = 1;
            this.label_new.Text = "设置仿真时钟：";
            // 
            // combo_dt
            // 
            this.combo_dt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo_dt.Location = new System.Drawing.Point(125, 48);
            this.combo_dt.Name = "combo_dt";
            this.combo_dt.Size = new System.Drawing.Size(80, 20);
            this.combo_dt.TabIndex = 2;
            // 
            // bu_ok
            // 
            this.bu_ok.Location = new System.Drawing.Point(60, 90);
            this.bu_ok.Name = "bu_ok";
            this.bu_ok.Size = new System.Drawing.Size(75, 23);
            this.bu_ok.TabIndex = 3;
            this.bu_ok.Text = "确  定";
            this.bu_ok.UseVisualStyleBackColor = true;
            this.bu_ok.Click += new System.EventHandler(this.bu_ok_Click);
            // 
            // bu_cancel
            // 
            this.bu_cancel.Location = new System.Drawing.Point(155, 90);
            this.bu_cancel.Name = "bu_cancel";
            this.bu_cancel.Size = new System.Drawing.Size(75, 23);
            this.bu_cancel.TabIndex = 4;
            this.bu_cancel.Text = "取  消";
            this.bu_cancel.UseVisualStyleBackColor = true;
            this.bu_cancel.Click += new System.EventHandler(this.bu_cancel_Click);
            // 
            // FrmSetClock
            // 
            this.AcceptButton = this.bu_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bu_cancel;
            this.ClientSize = new System.Drawing.Size(290, 130);
            this.Controls.Add(this.bu_cancel);
            this.Controls.Add(this.bu_ok);
            this.Controls.Add(this.combo_dt);
            this.Controls.Add(this.label_new);
            this.Controls.Add(this.label_cur);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSetClock";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "仿真时钟设置";
            this.Load += new System.EventHandler(this.FrmSetClock_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
