/*
 * Dialog that returns one entered name through m_queryname, which only the OK path fills.
 */
using System;
using System.Windows.Forms;

namespace IxreVio
{
    /// <summary>
    /// Asks for a name to look up. After ShowDialog m_queryname holds the text entered when OK was
    /// pressed, and stays string.Empty when the dialog is cancelled or closed, which the callers
    /// read as "no query".
    /// </summary>
    public class FrmQuery : Form
    {
        public string m_queryname = string.Empty;

        private System.Windows.Forms.Label la_name;
        private System.Windows.Forms.TextBox text_name;
        private System.Windows.Forms.Button bu_ok;
        private System.Windows.Forms.Button bu_cancel;
        private System.ComponentModel.IContainer components = null;

        public FrmQuery()
        {
            InitializeComponent();
        }

        private void bu_ok_Click(object sender, EventArgs e)
        {
            // The text is taken as typed and not trimmed, so an entry of spaces is returned as
            // non-empty.
            m_queryname = text_name.Text;
            Close();
        }

        private void bu_cancel_Click(object sender, EventArgs e)
        {
            // Cleared again so that reusing the same instance after an earlier OK does not return
            // the old name.
            m_queryname = string.Empty;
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
        /// <summary>
        /// Enter triggers bu_ok through AcceptButton, and Esc triggers bu_cancel through
        /// CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.la_name = new System.Windows.Forms.Label();
            this.text_name = new System.Windows.Forms.TextBox();
            this.bu_ok = new System.Windows.Forms.Button();
            this.bu_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // la_name
            // 
            this.la_name.AutoSize = true;
            this.la_name.Location = new System.Drawing.Point(25, 20);
            this.la_name.Name = "la_name";
            this.la_name.Size = new System.Drawing.Size(77, 12);
            this.la_name.TabIndex = 0;
            this.la_name.Text = "请输入名称：";
            // 
            // text_name
            // 
            this.text_name.Location = new System.Drawing.Point(25, 40);
            this.text_name.Name = "text_name";
            this.text_name.Size = new System.Drawing.Size(260, 21);
            this.text_name.TabIndex = 1;
            // 
            // bu_ok
            // 
            this.bu_ok.Location = new System.Drawing.Point(65, 75);
            this.bu_ok.Name = "bu_ok";
            this.bu_ok.Size = new System.Drawing.Size(75, 23);
            this.bu_ok.TabIndex = 2;
            this.bu_ok.Text = "查  询";
            this.bu_ok.UseVisualStyleBackColor = true;
            this.bu_ok.Click += new System.EventHandler(this.bu_ok_Click);
            // 
            // bu_cancel
            // 
            this.bu_cancel.Location = new System.Drawing.Point(170, 75);
            this.bu_cancel.Name = "bu_cancel";
            this.bu_cancel.Size = new System.Drawing.Size(75, 23);
            this.bu_cancel.TabIndex = 3;
            this.bu_cancel.Text = "取  消";
            this.bu_cancel.UseVisualStyleBackColor = true;
            this.bu_cancel.Click += new System.EventHandler(this.bu_cancel_Click);
            // 
            // FrmQuery
            // 
            this.AcceptButton = this.bu_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bu_cancel;
            this.ClientSize = new System.Drawing.Size(310, 115);
            this.Controls.Add(this.bu_cancel);
            this.Controls.Add(this.bu_ok);
            this.Controls.Add(this.text_name);
            this.Controls.Add(this.la_name);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmQuery";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "查询";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
