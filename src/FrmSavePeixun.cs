/*
 * Lets the user pick an entry from one section of a GB2312-encoded text file and then save point
 * data under a name built from that entry. A section starts at a line that begins with "*" and
 * whose first ';'-separated field equals "*" plus GongyiName, and it ends at the next line that
 * begins with "*". On load, the first field of each line in the section fills the combo box, and
 * the entry equal to PeixunName is preselected. The button scans the same section again for the
 * line that matches the combo text and passes two paths built from it to m_pointlib. IniFileName,
 * GongyiName, m_projectpath and m_pointlib must be set before the form is shown.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;

namespace IxreVio
{
    public class FrmSavePeixun : Form
    {
        private System.ComponentModel.IContainer components = null;
        private StatusStrip statusStrip1;
        private Label label1;
        private ComboBox comboBox1;
        private Button button1;
        private string _gongyiname = "";
        private string _peixunname = "";
        private string _inifilename = "";
        /// <summary>
        /// The paths in button1_Click join this directly to "Data_1\\new\\..." without adding a
        /// separator, so it must end in a backslash.
        /// </summary>
        public string m_projectpath;
        public ATLIB32Lib.IATLib m_pointlib = null;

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
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Location = new System.Drawing.Point(0, 126);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new System.Windows.Forms.Padding(1, 0, 16, 0);
            this.statusStrip1.Size = new System.Drawing.Size(299, 22);
            this.statusStrip1.TabIndex = 0;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(105, 14);
            this.label1.TabIndex = 1;
            this.label1.Text = "选择培训项目：";
            // 
            // comboBox1
            // 
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(17, 39);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(264, 22);
            this.comboBox1.TabIndex = 2;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(91, 82);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(117, 23);
            this.button1.TabIndex = 3;
            this.button1.Text = "生成培训文件";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // FrmSavePeixun
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(299, 148);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.statusStrip1);
            this.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.MaximizeBox = false;
            this.Name = "FrmSavePeixun";
            this.ShowInTaskbar = false;
            this.Text = "保存培训信息";
            this.Load += new System.EventHandler(this.FrmSavePeixun_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public FrmSavePeixun()
        {
            InitializeComponent();
        }

        public string IniFileName
        {
            get { return _inifilename; }
            set { _inifilename = value; }
        }
        public string GongyiName
        {
            get { return _gongyiname; }
            set { _gongyiname = value; }
        }
        public string PeixunName
        {
            get { return _peixunname; }
            set { _peixunname = value; }
        }

        /// <summary>
        /// If the file is missing, the method returns and the form stays open. Otherwise the form
        /// closes whether or not a line matched, and nothing is saved unless one does.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            string gongyiname = GongyiName;
            if (!File.Exists(IniFileName))
                return;
            string sectionhead = "*"+gongyiname;
            using (StreamReader rd = new StreamReader(IniFileName,Encoding.GetEncoding("GB2312")))
            {
                string line = "";
                bool insection = false;
                while ((line = rd.ReadLine())!=null)
                {
                    string trimmed = line.Trim();
                    if (trimmed != string.Empty)
                    {
                        if (trimmed.Substring(0, 1) == "*")
                        {
                            string[] v = trimmed.Split(';');
                            // Only the first field is compared, so with GongyiName "A" both "*A"
                            // and "*A;notes" open the section, while "*AB" closes it.
                            if (v[0] == sectionhead)
                            {
                                insection = true;
                            }
                            else
                            {
                                insection = false ;
                            }
                        }
                        else if (insection)
                        {
                            string[] v = trimmed.Split(';');
                            if (v[0] == comboBox1.Text)
                            {
                                // For the line "pump;12, 7" the second field is "12, 7" and the
                                // trimmed s[0] is "12", which gives ...cdt121.asc and
                                // ...cdt121.asc.gds under m_projectpath. A matching line with no
                                // ';' has no v[1] and throws here.
                                string[] s = v[1].Split(',');
                                string spfname = m_projectpath + "Data_1\\new\\cdt" + s[0].Trim() + "1.asc.gds";
                                string pdsname = m_projectpath + "Data_1\\new\\cdt" + s[0].Trim() + "1.asc";
                                // The .asc path goes to NM_SAVE_POINT first, then the .gds path
                                // goes to NM_MDC_SAVEDATA. The first matching line ends the scan.
                                m_pointlib.NM_SAVE_POINT(pdsname);
                                m_pointlib.NM_MDC_SAVEDATA("",spfname);
                                this.Close();
                                return;
                            }
                        }
                    }
                }
            }
            this.Close();

        }

        private void FrmSavePeixun_Load(object sender, EventArgs e)
        {
            this.CenterToParent();
            string gongyiname = GongyiName;
            if (!File.Exists(IniFileName))
                return;
            string sectionhead = "*" + gongyiname;
            using (StreamReader rd = new StreamReader(IniFileName,Encoding.GetEncoding("GB2312")))
            {
                string line;
                bool insection = false;
                int ioption = -1;
                while ((line = rd.ReadLine()) != null)
                {
                    string trimmed = line.Trim();
                    if (trimmed != string.Empty)
                    {
                        if (trimmed.Substring(0, 1) == "*")
                        {
                            string[] v = trimmed.Split(';');
                            if (v[0] == sectionhead)
                            {
                                insection = true;
                            }
                            else
                            {
                                insection = false;
                            }
                        }
                        else if (insection)
                        {
                            string[] v = trimmed.Split(';');
                            // Items.Add returns the new index. A repeated name is added again, and
                            // if several lines equal PeixunName the last one is the one selected.
                            int i = comboBox1.Items.Add(v[0]);
                            if (v[0] == _peixunname)
                            {
                                ioption = i;
                            }
                        }
                    }
                }
                // With no match, nothing is selected, so the click handler compares against
                // whatever the user typed or picked.
                if (ioption >= 0)
                {
                    this.comboBox1.SelectedIndex = ioption;
                }
            }
        }

      
    }
}
