/*
 * Shows a small dialog whose ON and OFF buttons write 1 or 0 to the OP of one point in an IATLib
 * point library. The window title is set to the point name when the form loads. Each click looks
 * the point up by name and writes to that index, so m_pointlib and m_strPtName must both be set
 * before a button is pressed.
 */
using System;
using System.Windows.Forms;
using ATLIB32Lib;

namespace IxreVio
{
    /// <summary>
    /// Switches the digital point named m_strPtName on or off through m_pointlib by writing its
    /// output OP as 1 or 0. The caller must assign both fields before the buttons are used.
    /// </summary>
    public class FrmSetSwitch : Form
    {
        public IATLib m_pointlib = null;
        public string m_strPtName = null;
        private System.ComponentModel.IContainer components = null;

        public FrmSetSwitch()
        {
            InitializeComponent();
        }

        private void FrmSetSwitch_Load(object sender, EventArgs e)
        {
            this.Text = m_strPtName;
        }

        private void BTOn_Click(object sender, EventArgs e)
        {
            // PointIndex fills index through ref. It starts at -1 and is not checked after the
            // call, so the write goes to whatever value the call leaves.
            short index = -1;
            m_pointlib.PointIndex(m_strPtName, ref index);
            m_pointlib.POss_realOP(index, 1f);
        }

        private void BTOff_Click(object sender, EventArgs e)
        {
            short index = -1;
            m_pointlib.PointIndex(m_strPtName, ref index);
            m_pointlib.POss_realOP(index, 0f);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.BTOn = new System.Windows.Forms.Button();
            this.BTOff = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // BTOn
            // 
            this.BTOn.Location = new System.Drawing.Point(40, 31);
            this.BTOn.Name = "BTOn";
            this.BTOn.Size = new System.Drawing.Size(60, 40);
            this.BTOn.TabIndex = 0;
            this.BTOn.Text = "ON";
            this.BTOn.UseVisualStyleBackColor = true;
            this.BTOn.Click += new System.EventHandler(this.BTOn_Click);
            // 
            // BTOff
            // 
            this.BTOff.Location = new System.Drawing.Point(130, 31);
            this.BTOff.Name = "BTOff";
            this.BTOff.Size = new System.Drawing.Size(60, 40);
            this.BTOff.TabIndex = 1;
            this.BTOff.Text = "OFF";
            this.BTOff.UseVisualStyleBackColor = true;
            this.BTOff.Click += new System.EventHandler(this.BTOff_Click);
            // 
            // FrmSetSwitch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(230, 107);
            this.Controls.Add(this.BTOff);
            this.Controls.Add(this.BTOn);
            this.MaximizeBox = false;
            this.Name = "FrmSetSwitch";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FrmSetSwitch";
            this.Load += new System.EventHandler(this.FrmSetSwitch_Load);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button BTOn;
        private System.Windows.Forms.Button BTOff;
    }
}
