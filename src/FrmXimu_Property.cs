/*
 * Reads one real value from the point library at Load, shows it twice, and on OK parses the edited
 * text and writes it back under the same composed name before closing. Cancel, Esc or closing the
 * frame writes nothing.
 */
using System;
using System.Windows.Forms;
using ATLIB32Lib;

namespace IxreVio
{
    /// <summary>
    /// Edits one parameter of a point from the point-detail grid. The parameter is addressed by
    /// the name m_PointName + m_Property (for example "FIC101" + ".PVHHTP"), read with
    /// POgs_getrealnew and written with POgs_setreal; m_Propertyname is the grid label ("HH") and
    /// m_dotnumber the number of decimals shown. The caller sets all fields before ShowDialog.
    /// </summary>
    public class FrmXimu_Property : Form
    {
        /// <summary>
        /// Used at Load without a null check, so it must be set before the dialog is shown.
        /// </summary>
        public IATLib m_pointlib = null;
        public string m_PointName = "";
        public string m_Property = "";
        public string m_Propertyname = "";
        public short m_dotnumber = 0;

        private System.Windows.Forms.Label la_property;
        private System.Windows.Forms.Label la_curvalue;
        private System.Windows.Forms.Label la_newvalue;
        private System.Windows.Forms.TextBox text_value;
        private System.Windows.Forms.Button bu_ok;
        private System.Windows.Forms.Button bu_cancel;
        private System.ComponentModel.IContainer components = null;

        public FrmXimu_Property()
        {
            InitializeComponent();
        }

        private void FrmXimu_Property_Load(object sender, EventArgs e)
        {
            float value = 0f;
            // The same composed name is used again for the write in bu_ok_Click; -1 is passed
            // through as given.
            m_pointlib.POgs_getrealnew(m_PointName + m_Property, -1, ref value);
            this.Text = m_PointName + "  " + m_Propertyname;
            la_property.Text = "参数：" + m_PointName + m_Property;
            // N adds group separators and F does not, so the edit box gets text that parses back:
            // 1234.5 with m_dotnumber 1 shows 1,234.5 here and 1234.5 in the box, both in the
            // current culture as the later parse uses.
            la_curvalue.Text = "当前值：" + value.ToString("N" + m_dotnumber);
            text_value.Text = value.ToString("F" + m_dotnumber);
            // Selecting the text lets typing replace the old value at once.
            text_value.SelectAll();
        }

        /// <summary>
        /// Text that is not a number shows an input error and leaves the dialog open.
        /// </summary>
        private void bu_ok_Click(object sender, EventArgs e)
        {
            float value;
            try
            {
                // The catch takes any exception from the conversion, so empty text also ends in
                // the message.
                value = Convert.ToSingle(text_value.Text.Trim());
            }
            catch
            {
                MessageBox.Show("输入错误！");
                return;
            }
            // Reached only after a successful parse.
            m_pointlib.POgs_setreal(m_PointName + m_Property, value, -1);
            Close();
        }

        private void bu_cancel_Click(object sender, EventArgs e)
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
            this.la_property = new System.Windows.Forms.Label();
            this.la_curvalue = new System.Windows.Forms.Label();
            this.la_newvalue = new System.Windows.Forms.Label();
            this.text_value = new System.Windows.Forms.TextBox();
            this.bu_ok = new System.Windows.Forms.Button();
            this.bu_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // la_property
            // 
            this.la_property.AutoSize = true;
            this.la_property.Location = new System.Drawing.Point(25, 18);
            this.la_property.Name = "la_property";
            this.la_property.Size = new System.Drawing.Size(41, 12);
            this.la_property.TabIndex = 0;
            this.la_property.Text = "参数：";
            // 
            // la_curvalue
            // 
            this.la_curvalue.AutoSize = true;
            this.la_curvalue.Location = new System.Drawing.Point(25, 40);
            this.la_curvalue.Name = "la_curvalue";
            this.la_curvalue.Size = new System.Drawing.Size(53, 12);
            this.la_curvalue.TabIndex = 1;
            this.la_curvalue.Text = "当前值：";
            // 
            // la_newvalue
            // 
            this.la_newvalue.AutoSize = true;
            this.la_newvalue.Location = new System.Drawing.Point(25, 66);
            this.la_newvalue.Name = "la_newvalue";
            this.la_newvalue.Size = new System.Drawing.Size(53, 12);
            this.la_newvalue.TabIndex = 2;
            this.la_newvalue.Text = "新数值：";
            // 
            // text_value
            // 
            this.text_value.Location = new System.Drawing.Point(85, 63);
            this.text_value.Name = "text_value";
            this.text_value.Size = new System.Drawing.Size(170, 21);
            this.text_value.TabIndex = 3;
            // 
            // bu_ok
            // 
            this.bu_ok.Location = new System.Drawing.Point(60, 100);
            this.bu_ok.Name = "bu_ok";
            this.bu_ok.Size = new System.Drawing.Size(75, 23);
            this.bu_ok.TabIndex = 4;
            this.bu_ok.Text = "确  定";
            this.bu_ok.UseVisualStyleBackColor = true;
            this.bu_ok.Click += new System.EventHandler(this.bu_ok_Click);
            // 
            // bu_cancel
            // 
            this.bu_cancel.Location = new System.Drawing.Point(160, 100);
            this.bu_cancel.Name = "bu_cancel";
            this.bu_cancel.Size = new System.Drawing.Size(75, 23);
            this.bu_cancel.TabIndex = 5;
            this.bu_cancel.Text = "取  消";
            this.bu_cancel.UseVisualStyleBackColor = true;
            this.bu_cancel.Click += new System.EventHandler(this.bu_cancel_Click);
            // 
            // FrmXimu_Property
            // 
            this.AcceptButton = this.bu_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bu_cancel;
            this.ClientSize = new System.Drawing.Size(290, 140);
            this.Controls.Add(this.bu_cancel);
            this.Controls.Add(this.bu_ok);
            this.Controls.Add(this.text_value);
            this.Controls.Add(this.la_newvalue);
            this.Controls.Add(this.la_curvalue);
            this.Controls.Add(this.la_property);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmXimu_Property";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "参数修改";
            this.Load += new System.EventHandler(this.FrmXimu_Property_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
