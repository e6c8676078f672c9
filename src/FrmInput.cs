/*
 * Lets the user type or pick a display name and turns it into a message raised through
 * ReceiveMessage. On load it fills the combo box from up to four files under m_Path\env: a list
 * with three lines per entry, the element children of an XML root, a list of .eso file names, and
 * a list with two lines per entry. Enter or the button calls ShowWindow, which searches the same
 * files in the same order. The message type it raises depends on which file matched, and the first
 * match wins. If nothing matches, the typed text itself is raised as SYSTEM_INPUTWINDOWNAME.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using NetWorkingLib;

namespace IxreVio
{
    /// <summary>
    /// All work leaves this form through ReceiveMessage; it opens no windows of its own.
    /// </summary>
    public class FrmInput : FrmParent
    {
        /// <summary>
        /// Raised with a null sender. Each raise is guarded by a null check, so with no subscriber
        /// a match raises nothing, and the search still stops at that match.
        /// </summary>
        public event MessageReceiveHandler ReceiveMessage;
        private System.ComponentModel.IContainer components = null;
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
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // comboBox1
            // 
            this.comboBox1.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(2, 1);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(436, 27);
            this.comboBox1.TabIndex = 0;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            this.comboBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBox1_KeyDown);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(441, 1);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(58, 26);
            this.button1.TabIndex = 1;
            this.button1.Text = "Stn";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // FrmInput
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(498, 29);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.comboBox1);
            this.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.MaximizeBox = false;
            this.Name = "FrmInput";
            this.Text = "Input Window Name";
            this.Load += new System.EventHandler(this.FrmInput_Load);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ComboBox comboBox1;
        /// <summary>
        /// Base folder that every file name is appended to with no separator, so it must end with a
        /// backslash: "ES\" gives "ES\env\qushi.anc".
        /// </summary>
        private string m_Path;//ES路径
        private System.Windows.Forms.Button button1;
        public FrmInput(string path)
        {
            // Stored before the controls are built; the files are read later, in the Load handler.
            m_Path = path;
            InitializeComponent();

        }

        /// <summary>
        /// Selecting an entry does not open it; only Enter in the box or the button does.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 窗口加载时，根据配置文件添加画面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmInput_Load(object sender, EventArgs e)
        {

            string path = m_Path + @"env\huamiancaidan.anc";
            if (File.Exists(path))
            {
                StringBuilder sb = new StringBuilder();
                // Every list file is decoded as GB2312 here and again in ShowWindow, so listed
                // names compare equal to what the lookup reads back.
                using (StreamReader sr = new StreamReader(path, System.Text.Encoding.GetEncoding("GB2312")))
                {
                    String line;
                    String line2;
                    String line3;
                    while ((line = sr.ReadLine()) != null)
                    {
                        if ((line2 = sr.ReadLine()) != null)
                        {
                            if ((line3 = sr.ReadLine()) != null)
                            {
                                comboBox1.Items.Add(line);
                            }
                        }
                    }
                }
            }

            path = m_Path + @"env\cg\CGData.xml";
            if (File.Exists(path))
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, DTDs or external entities that the file refers to are not
                // fetched while it loads.
                doc.XmlResolver = null;
                doc.Load(path);
                XmlNode cur = doc.DocumentElement;
                String line = "";
                // Only element children of the root are listed, by local name; comments, text and
                // other node kinds are skipped.
                for (XmlNode child1 = cur.FirstChild; child1 != null; child1 = child1.NextSibling)
                {
                    line = child1.LocalName;//LocalName与Name相同，是string类型
                    if (child1.NodeType == XmlNodeType.Element)
                        comboBox1.Items.Add(line);
                }
            }
            path = m_Path + @"env\eso\bm.eso";
            if (File.Exists(path))
            {
                StringBuilder sb = new StringBuilder();
                using (StreamReader sr = new StreamReader(path, System.Text.Encoding.GetEncoding("GB2312")))
                {
                    String line;
                    String name = "";
                    while ((line = sr.ReadLine()) != null)
                    {
                        name = "";
                        // Each line is a file name whose last four characters (its extension) are
                        // cut off: "Boiler.eso" has 10 characters, so indices 0..5 are kept,
                        // giving "Boiler". A line of four or fewer characters yields an empty
                        // item.
                        for (int i = 0; i < line.Length - 4; i++)
                        {
                            name += line[i];
                        }
                        comboBox1.Items.Add(name);
                    }
                }
            }
            
            //小趋势
            path = m_Path + @"env\qushi.anc";
            // Two-line groups: the first line is listed only when its second line exists.
            if (File.Exists(path))
            {
                StringBuilder sb = new StringBuilder();
                using (StreamReader sr = new StreamReader(path, System.Text.Encoding.GetEncoding("GB2312")))
                {
                    String line;
                    String line2;
                    while ((line = sr.ReadLine()) != null)
                    {
                        if ((line2 = sr.ReadLine()) != null)
                        {
                            comboBox1.Items.Add(line);
                        }
                    }
                }
            }

        }
        private void ShowWindow()
        {
            // Trimmed, so leading and trailing spaces still match; an empty or blank entry does
            // nothing.
            String str = comboBox1.Text.Trim();
            if (str == String.Empty) return;

            // The sources are searched in the order Load listed them, and each match returns. A
            // name present in two files therefore resolves to the earlier source.
            string path = m_Path + @"env\huamiancaidan.anc";
            if (File.Exists(path))
            {
                StringBuilder sb = new StringBuilder();
                using (StreamReader sr = new StreamReader(path, System.Text.Encoding.GetEncoding("GB2312")))
                {
                    String line;
                    String line2;
                    String line3;
                    while ((line = sr.ReadLine()) != null)
                    {
                        if ((line2 = sr.ReadLine()) != null)
                        {
                            if ((line3 = sr.ReadLine()) != null)
                            {

                                // The name is the first line of its group, and the second line is
                                // what gets sent. The third line is read only to keep the groups
                                // aligned.
                                if (line == str)
                                {
                                    if (ReceiveMessage != null)
                                    {
                                        ReceiveMessageEventArgs e2 = new ReceiveMessageEventArgs();
                                        e2.MsgType = MSGTYPE.SYSTEM_LOADFORM;
                                        e2.Message = line2;
                                        // Every message from this form carries the same station
                                        // values, 0 and -1.
                                        e2.Send_Station = 0;
                                        e2.Receiver_Station = -1;
                                        ReceiveMessage(null, e2);
                                    }
                                    return;
                                }
                            }
                        }
                    }
                }
            }

            path = m_Path + @"env\cg\CGData.xml";
            if (File.Exists(path))
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(path);
                XmlNode cur = doc.DocumentElement;
                String line = "";
                // Unlike Load, this loop does not check NodeType, so every child's LocalName is
                // compared.
                for (XmlNode child1 = cur.FirstChild; child1 != null; child1 = child1.NextSibling)
                {
                    line = child1.LocalName;//LocalName与Name相同，是string类型
                    if (line == str)
                    {
                        if (ReceiveMessage != null)
                        {
                            ReceiveMessageEventArgs e2 = new ReceiveMessageEventArgs();
                            e2.MsgType = MSGTYPE.SYSTEM_SHOWCGFORM;
                            e2.Message = line;
                            e2.Send_Station = 0;
                            e2.Receiver_Station = -1;
                            ReceiveMessage(null, e2);
                        }
                        return;
                    }
                }
            }


            path = m_Path + @"env\eso\bm.eso";
            if (File.Exists(path))
            {
                StringBuilder sb = new StringBuilder();
                using (StreamReader sr = new StreamReader(path, System.Text.Encoding.GetEncoding("GB2312")))
                {
                    String line;
                    String name;
                    while ((line = sr.ReadLine()) != null)
                    {
                        name = "";
                        // Same four-character trim as in Load. On a match, ShowOverview builds the
                        // .eso path from the combo text, not from this line.
                        for (int i = 0; i < line.Length - 4; i++)
                        {
                            name += line[i];
                        }
                        if (name == str)
                        {
                            ShowOverview();
                            return;
                        }
                    }
                }
            }

            path = m_Path + @"env\qushi.anc";
            if (File.Exists(path))
            {
                StringBuilder sb = new StringBuilder();
                using (StreamReader sr = new StreamReader(path, System.Text.Encoding.GetEncoding("GB2312")))
                {
                    String line;
                    String line2;
                    while ((line = sr.ReadLine()) != null)
                    {
                        if ((line2 = sr.ReadLine()) != null)
                        {

                            // The second line of the matched pair is sent, as with the three-line
                            // list.
                            if (line == str)
                            {
                                if (ReceiveMessage != null)
                                {
                                    ReceiveMessageEventArgs e2 = new ReceiveMessageEventArgs();
                                    e2.MsgType = MSGTYPE.SYSTEM_SHOWCSFORM;
                                    e2.Message = line2;
                                    e2.Send_Station = 0;
                                    e2.Receiver_Station = -1;
                                    ReceiveMessage(null, e2);
                                }
                                return;
                            }
                        }
                    }
                }
            }
            // Reached only when no source matched; the trimmed text is sent unchanged as the
            // window name.
            if (ReceiveMessage != null)
            {
                ReceiveMessageEventArgs e2 = new ReceiveMessageEventArgs();
                e2.MsgType = MSGTYPE.SYSTEM_INPUTWINDOWNAME;
                e2.Message = str;
                e2.Send_Station = 0;
                e2.Receiver_Station = -1;
                ReceiveMessage(null, e2);
            }

        }
        private void button1_Click(object sender, EventArgs e)
        {
            ShowWindow();
        }
        private void ShowOverview()
        {
            // Rebuilds the path from the trimmed combo text: "Boiler" gives m_Path +
            // "env\eso\Boiler.eso". If that file is missing nothing is raised, and ShowWindow
            // still returns.
            string strFile = m_Path + "env\\eso\\" + comboBox1.Text.Trim() + ".eso";
            if (ReceiveMessage != null && File.Exists(strFile))
            {
                ReceiveMessageEventArgs e2 = new ReceiveMessageEventArgs();
                e2.MsgType = MSGTYPE.SYSTEM_LOADESO;
                e2.Message = strFile;
                e2.Send_Station = 0;
                e2.Receiver_Station = -1;
                ReceiveMessage(null, e2);
            }
        }

        private void comboBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter runs the same lookup as the button.
            if (e.KeyCode == Keys.Enter)
            {
                ShowWindow();
            }
        }
    }
}
