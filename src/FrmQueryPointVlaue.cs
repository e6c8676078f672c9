/*
 * Dialog that checks a typed point name against the point library and shows its current value or a
 * not-found text.
 */
using System;
using System.Windows.Forms;
using ATLIB32Lib;

namespace IxreVio
{
    /// <summary>
    /// Looks up the current value of a point by name in m_pointlib. The name is a tag, or a tag
    /// with an attribute ("FIC101.SP"), the same names the plug-in windows read values by. The
    /// dialog stays open, so several names can be looked up in turn.
    /// </summary>
    public class FrmQueryPointVlaue : Form
    {
        /// <summary>
        /// Set by the caller before the first query; the dialog only reads from it.
        /// </summary>
        public IATLib m_pointlib = null;

        private System.Windows.Forms.Label la_name;
        private System.Windows.Forms.TextBox text_name;
        private System.Windows.Forms.Label la_value;
        private System.Windows.Forms.TextBox text_value;
        private System.Windows.Forms.Button bu_query;
        private System.Windows.Forms.Button bu_close;
        private System.ComponentModel.IContainer components = null;

        public FrmQueryPointVlaue()
        {
            InitializeComponent();
        }

        private void bu_query_Click(object sender, EventArgs e)
        {
            // Surrounding spaces are dropped, and an empty name leaves the previous result shown.
            string name = text_name.Text.Trim();
            if (name == string.Empty) return;

            // The point must exist in the point library: the whole name is tried as a tag first,
            // then the part before the last '.'.
            short index = -1;
            m_pointlib.PointIndex(name, ref index);
            int dot = name.LastIndexOf('.');
            // Example: "FIC101.SP" not found as a tag is retried as "FIC101". dot > 0 keeps a name
            // such as ".SP" from being reduced to an empty tag.
            if (index < 0 && dot > 0)
            {
                m_pointlib.PointIndex(name.Substring(0, dot), ref index);
            }
            if (index < 0)
            {
                text_value.Text = "点不存在";
                return;
            }
            float value = 0f;
            // The value is read with the full name, so the attribute part is passed on even when
            // only the tag part matched.
            m_pointlib.POgs_getrealnew(name, -1, ref value);
            text_value.Text = value.ToString();
        }

        private void bu_close_Click(object sender, EventArgs e)
        {
            // Esc also ends here, because bu_close is the CancelButton.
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
            this.la_name = new System.Windows.Forms.Label();
            this.text_name = new System.Windows.Forms.TextBox();
            this.la_value = new System.Windows.Forms.Label();
            this.text_value = new System.Windows.Forms.TextBox();
            this.bu_query = new System.Windows.Forms.Button();
            this.bu_close = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // la_name
            // 
            this.la_name.AutoSize = true;
            this.la_name.Location = new System.Drawing.Point(25, 23);
            this.la_name.Name = "la_name";
            this.la_name.Size = new System.Drawing.Size(41, 12);
            this.la_name.TabIndex = 0;
            this.la_name.Text = "点名：";
            // 
            // text_name
            // 
            this.text_name.Location = new System.Drawing.Point(80, 20);
            this.text_name.Name = "text_name";
            this.text_name.Size = new System.Drawing.Size(200, 21);
            this.text_name.TabIndex = 1;
            // 
            // la_value
            // 
            this.la_value.AutoSize = true;
            this.la_value.Location = new System.Drawing.Point(25, 58);
            this.la_value.Name = "la_value";
            this.la_value.Size = new System.Drawing.Size(41, 12);
            this.la_value.TabIndex = 2;
            this.la_value.Text = "点值：";
            // 
            // text_value
            // 
            this.text_value.Location = new System.Drawing.Point(80, 55);
            this.text_value.Name = "text_value";
            this.text_value.ReadOnly = true;
            this.text_value.Size = new System.Drawing.Size(200, 21);
            this.text_value.TabIndex = 3;
            // 
            // bu_query
            // 
            this.bu_query.Location = new System.Drawing.Point(80, 92);
            this.bu_query.Name = "bu_query";
            this.bu_query.Size = new System.Drawing.Size(75, 23);
            this.bu_query.TabIndex = 4;
            this.bu_query.Text = "查  询";
            this.bu_query.UseVisualStyleBackColor = true;
            this.bu_query.Click += new System.EventHandler(this.bu_query_Click);
            // 
            // bu_close
            // 
            this.bu_close.Location = new System.Drawing.Point(205, 92);
            this.bu_close.Name = "bu_close";
            this.bu_close.Size = new System.Drawing.Size(75, 23);
            this.bu_close.TabIndex = 5;
            this.bu_close.Text = "关  闭";
            this.bu_close.UseVisualStyleBackColor = true;
            this.bu_close.Click += new System.EventHandler(this.bu_close_Click);
            // 
            // FrmQueryPointVlaue
            // 
            this.AcceptButton = this.bu_query;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bu_close;
            this.ClientSize = new System.Drawing.Size(310, 135);
            this.Controls.Add(this.bu_close);
            this.Controls.Add(this.bu_query);
            this.Controls.Add(this.text_value);
            this.Controls.Add(this.la_value);
            this.Controls.Add(this.text_name);
            this.Controls.Add(this.la_name);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmQueryPointVlaue";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "点值查询";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
