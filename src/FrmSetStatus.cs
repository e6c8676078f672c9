/*
 * Small dialog whose three buttons each switch one named point to a mode through m_pointlib: AUT,
 * MAN or CAS. The caller sets m_pointlib and m_strPtName before showing it, and the name also
 * becomes the window title on Load.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ATLIB32Lib;
namespace IxreVio
{
    public class FrmSetStatus : Form
    {
        /// <summary>
        /// Must be assigned before any button is clicked; the handlers use it without a null check.
        /// </summary>
        public IATLib m_pointlib = null;
        public string m_strPtName = null;
        private System.ComponentModel.IContainer components = null;
        public FrmSetStatus()
        {
            InitializeComponent();

        }

        private void FrmSetStatus_Load(object sender, EventArgs e)
        {
            this.Text = m_strPtName;
        }

        private void BTAut_Click(object sender, EventArgs e)
        {
            // Each handler resolves the index afresh from the name. index starts at -1 and is
            // passed by ref to PointIndex, and whatever it then holds goes to the mode call.
            short index=-1;
            m_pointlib.PointIndex(m_strPtName,ref index);
            m_pointlib.POss_intAUTO(index);
        }

        private void BTMan_Click(object sender, EventArgs e)
        {
            short index = -1;
            m_pointlib.PointIndex(m_strPtName, ref index);

            m_pointlib.POss_intMAN(index);
        }

        private void BTCas_Click(object sender, EventArgs e)
        {
            short index = -1;
            m_pointlib.PointIndex(m_strPtName, ref index);

            m_pointlib.Poss_intCAS(index);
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
            this.BTAut = new System.Windows.Forms.Button();
            this.BTMan = new System.Windows.Forms.Button();
            this.BTCas = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // BTAut
            // 
            this.BTAut.Location = new System.Drawing.Point(29, 31);
            this.BTAut.Name = "BTAut";
            this.BTAut.Size = new System.Drawing.Size(50, 40);
            this.BTAut.TabIndex = 0;
            this.BTAut.Text = "AUT";
            this.BTAut.UseVisualStyleBackColor = true;
            this.BTAut.Click += new System.EventHandler(this.BTAut_Click);
            // 
            // BTMan
            // 
            this.BTMan.Location = new System.Drawing.Point(103, 31);
            this.BTMan.Name = "BTMan";
            this.BTMan.Size = new System.Drawing.Size(50, 40);
            this.BTMan.TabIndex = 1;
            this.BTMan.Text = "MAN";
            this.BTMan.UseVisualStyleBackColor = true;
            this.BTMan.Click += new System.EventHandler(this.BTMan_Click);
            // 
            // BTCas
            // 
            this.BTCas.Location = new System.Drawing.Point(181, 31);
            this.BTCas.Name = "BTCas";
            this.BTCas.Size = new System.Drawing.Size(50, 40);
            this.BTCas.TabIndex = 2;
            this.BTCas.Text = "CAS";
            this.BTCas.UseVisualStyleBackColor = true;
            this.BTCas.Click += new System.EventHandler(this.BTCas_Click);
            // 
            // FrmSetStatus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(276, 107);
            this.Controls.Add(this.BTCas);
            this.Controls.Add(this.BTMan);
            this.Controls.Add(this.BTAut);
            this.MaximizeBox = false;
            this.Name = "FrmSetStatus";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FrmSetStatus";
            this.Load += new System.EventHandler(this.FrmSetStatus_Load);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button BTAut;
        private System.Windows.Forms.Button BTMan;
        private System.Windows.Forms.Button BTCas;
    }
}
