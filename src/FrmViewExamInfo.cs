/*
 * Read-only dialog that shows the caller's exam fields as labels and binds a grid to the first
 * table of m_examdata. Values are copied into the controls only in the Load handler, so fields
 * changed after the form is shown do not appear.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace IxreVio
{
    /// <summary>
    /// Shows the current exam: process, training, the number of the current question, its time
    /// text, and the question list of the paper (the first table of m_examdata). All fields are set
    /// by the caller before Show and are read once when the form loads.
    /// </summary>
    public class FrmViewExamInfo : Form
    {
        public string m_gongyi = "";
        public string m_peixun = "";
        public string m_curexamnum = "";
        public string m_examinfo = "";
        public DataSet m_examdata = null;

        private System.Windows.Forms.Label label_gongyi;
        private System.Windows.Forms.Label label_peixun;
        private System.Windows.Forms.Label label_curexam;
        private System.Windows.Forms.Label label_examinfo;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Button bu_ok;
        private System.ComponentModel.IContainer components = null;

        public FrmViewExamInfo()
        {
            InitializeComponent();
        }

        private void FrmViewExamInfo_Load(object sender, EventArgs e)
        {
            label_gongyi.Text = "当前工艺：" + m_gongyi;
            label_peixun.Text = "当前培训：" + m_peixun;
            // m_curexamnum is inserted as given: "4" shows as "当前考题：第 4 题".
            label_curexam.Text = "当前考题：第 " + m_curexamnum + " 题";
            // Replaces the label's design-time caption completely, so any prefix must already be
            // in m_examinfo.
            label_examinfo.Text = m_examinfo;
            // A paper without tables leaves the list empty.
            if (m_examdata != null && m_examdata.Tables.Count > 0)
            {
                // Only table 0 is shown; other tables are ignored. The grid was set read-only with
                // adding and deleting rows turned off.
                dataGridView1.DataSource = m_examdata.Tables[0];
            }
        }

        private void bu_ok_Click(object sender, EventArgs e)
        {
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
            this.label_gongyi = new System.Windows.Forms.Label();
            this.label_peixun = new System.Windows.Forms.Label();
            this.label_curexam = new System.Windows.Forms.Label();
            this.label_examinfo = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.bu_ok = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // label_gongyi
            // 
            this.label_gongyi.AutoSize = true;
            this.label_gongyi.Location = new System.Drawing.Point(20, 15);
            this.label_gongyi.Name = "label_gongyi";
            this.label_gongyi.Size = new System.Drawing.Size(65, 12);
            this.label_gongyi.TabIndex = 0;
            this.label_gongyi.Text = "当前工艺：";
            // 
            // label_peixun
            // 
            this.label_peixun.AutoSize = true;
            this.label_peixun.Location = new System.Drawing.Point(20, 35);
            this.label_peixun.Name = "label_peixun";
            this.label_peixun.Size = new System.Drawing.Size(65, 12);
            this.label_peixun.TabIndex = 1;
            this.label_peixun.Text = "当前培训：";
            // 
            // label_curexam
            // 
            this.label_curexam.AutoSize = true;
            this.label_curexam.Location = new System.Drawing.Point(20, 55);
            this.label_curexam.Name = "label_curexam";
            this.label_curexam.Size = new System.Drawing.Size(65, 12);
            this.label_curexam.TabIndex = 2;
            this.label_curexam.Text = "当前考题：";
            // 
            // label_examinfo
            // 
            this.label_examinfo.AutoSize = true;
            this.label_examinfo.Location = new System.Drawing.Point(20, 75);
            this.label_examinfo.Name = "label_examinfo";
            this.label_examinfo.Size = new System.Drawing.Size(89, 12);
            this.label_examinfo.TabIndex = 3;
            this.label_examinfo.Text = "当前考题时间：";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.Location = new System.Drawing.Point(20, 100);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.Size = new System.Drawing.Size(560, 220);
            this.dataGridView1.TabIndex = 4;
            // 
            // bu_ok
            // 
            this.bu_ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bu_ok.Location = new System.Drawing.Point(505, 330);
            this.bu_ok.Name = "bu_ok";
            this.bu_ok.Size = new System.Drawing.Size(75, 23);
            this.bu_ok.TabIndex = 5;
            this.bu_ok.Text = "确  定";
            this.bu_ok.UseVisualStyleBackColor = true;
            this.bu_ok.Click += new System.EventHandler(this.bu_ok_Click);
            // 
            // FrmViewExamInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 365);
            this.Controls.Add(this.bu_ok);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.label_examinfo);
            this.Controls.Add(this.label_curexam);
            this.Controls.Add(this.label_peixun);
            this.Controls.Add(this.label_gongyi);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmViewExamInfo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "考试信息";
            this.Load += new System.EventHandler(this.FrmViewExamInfo_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
