/*
 * Lets the operator write one number to a point in the point library. On load it shows the point's
 * description and its PV, SP and OP, then fills the box with the current value of the attribute
 * that the point's mode selects. On OK it parses the typed text and writes it to that attribute.
 * The caller must set m_pointlib and m_strPtName before the dialog loads, since Load uses both
 * straight away.
 */
using System;
using System.Windows.Forms;
using ATLIB32Lib;

namespace IxreVio
{
    /// <summary>
    /// Writes a new value for the point named m_strPtName, as the faceplates ask for it. Which
    /// value follows the point's mode, read when the dialog opens and again when the value is
    /// written: MAN sets the output OP, AUTO/CAS/BCAS set the setpoint SP, and a point without a
    /// controller mode (NORMAL, code 4 and above) sets its PV. m_pointindex is used when the
    /// caller knows it (it stays -1 otherwise and the index is resolved from the name).
    /// m_brunmode is the faceplate's run mode; the caller passes it along, the dialog does not
    /// need it.
    /// </summary>
    public class FrmSetValue : Form
    {
        public IATLib m_pointlib = null;
        public string m_strPtName = null;
        public int m_brunmode = 0;
        public short m_pointindex = -1;

        private System.Windows.Forms.Label la_desc;
        private System.Windows.Forms.Label la_values;
        private System.Windows.Forms.Label la_input;
        private System.Windows.Forms.TextBox text_value;
        private System.Windows.Forms.Button bu_ok;
        private System.Windows.Forms.Button bu_cancel;
        private System.ComponentModel.IContainer components = null;

        public FrmSetValue()
        {
            InitializeComponent();
        }

        private void FrmSetValue_Load(object sender, EventArgs e)
        {
            this.Text = m_strPtName;
            // A negative index means the caller gave only the name. PointIndex fills m_pointindex
            // by ref, and all the later reads and the OP/SP writes use that index.
            if (m_pointindex < 0)
            {
                m_pointlib.PointIndex(m_strPtName, ref m_pointindex);
            }
            string desc = "";
            m_pointlib.POgs_stringPTDESC(m_pointindex, ref desc);
            la_desc.Text = m_strPtName + "  " + desc;

            float pv = 0f, sp = 0f, op = 0f;
            m_pointlib.POgs_realPV(m_pointindex, ref pv);
            m_pointlib.POgs_realSP(m_pointindex, ref sp);
            m_pointlib.POgs_realOP(m_pointindex, ref op);
            la_values.Text = "PV=" + pv.ToString() + "   SP=" + sp.ToString() + "   OP=" + op.ToString();

            // The box starts with the value that OK would overwrite; for example, mode 0 fills it
            // with OP. SelectAll lets the first keystroke replace the whole value.
            string target = GetTarget();
            la_input.Text = "设定 " + target + "：";
            if (target == "OP") text_value.Text = op.ToString();
            else if (target == "SP") text_value.Text = sp.ToString();
            else text_value.Text = pv.ToString();
            text_value.SelectAll();
        }

        /// <summary>
        /// The attribute to write for the point's current mode: 0 MAN gives "OP", 1 to 3 (AUTO,
        /// CAS, BCAS) give "SP", anything else "PV".
        /// </summary>
        private string GetTarget()
        {
            short md = 0;
            m_pointlib.POgs_intMODE(m_pointindex, ref md);
            if (md == 0) return "OP";
            if (md >= 1 && md <= 3) return "SP";
            return "PV";
        }

        /// <summary>
        /// Text that is not a number shows an input error and leaves the dialog open.
        /// </summary>
        private void bu_ok_Click(object sender, EventArgs e)
        {
            float value;
            try
            {
                // Trim lets surrounding spaces pass. Convert.ToSingle follows the current culture,
                // and empty or non-numeric text throws, which the catch turns into the message.
                value = Convert.ToSingle(text_value.Text.Trim());
            }
            catch
            {
                MessageBox.Show("输入错误！");
                return;
            }
            // The mode is read again here rather than kept from Load, so the write follows the
            // point's mode at the moment OK is pressed, even if it changed while the dialog was
            // open.
            string target = GetTarget();
            if (target == "OP")
            {
                m_pointlib.POss_realOP(m_pointindex, value);
            }
            else if (target == "SP")
            {
                m_pointlib.POss_realSP(m_pointindex, value);
            }
            else
            {
                // Unlike the OP and SP writes, the PV write addresses the point by its tag text,
                // the name plus ".PV", not by index.
                m_pointlib.POgs_setreal(m_strPtName + ".PV", value, -1);
            }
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
        /// <summary>
        /// AcceptButton and CancelButton below make Enter run the OK handler and Esc run Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.la_desc = new System.Windows.Forms.Label();
            this.la_values = new System.Windows.Forms.Label();
            this.la_input = new System.Windows.Forms.Label();
            this.text_value = new System.Windows.Forms.TextBox();
            this.bu_ok = new System.Windows.Forms.Button();
            this.bu_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // la_desc
            // 
            this.la_desc.AutoSize = true;
            this.la_desc.Location = new System.Drawing.Point(25, 15);
            this.la_desc.Name = "la_desc";
            this.la_desc.Size = new System.Drawing.Size(29, 12);
            this.la_desc.TabIndex = 0;
            this.la_desc.Text = "点名";
            // 
            // la_values
            // 
            this.la_values.AutoSize = true;
            this.la_values.Location = new System.Drawing.Point(25, 38);
            this.la_values.Name = "la_values";
            this.la_values.Size = new System.Drawing.Size(23, 12);
            this.la_values.TabIndex = 1;
            this.la_values.Text = "PV=";
            // 
            // la_input
            // 
            this.la_input.AutoSize = true;
            this.la_input.Location = new System.Drawing.Point(25, 66);
            this.la_input.Name = "la_input";
            this.la_input.Size = new System.Drawing.Size(47, 12);
            this.la_input.TabIndex = 2;
            this.la_input.Text = "设定值：";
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
            // FrmSetValue
            // 
            this.AcceptButton = this.bu_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bu_cancel;
            this.ClientSize = new System.Drawing.Size(290, 140);
            this.Controls.Add(this.bu_cancel);
            this.Controls.Add(this.bu_ok);
            this.Controls.Add(this.text_value);
            this.Controls.Add(this.la_input);
            this.Controls.Add(this.la_values);
            this.Controls.Add(this.la_desc);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSetValue";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FrmSetValue";
            this.Load += new System.EventHandler(this.FrmSetValue_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
