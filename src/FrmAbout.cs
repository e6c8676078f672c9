/*
 * Assembles one read-only text block in FrmAbout_Load from the public fields, one line per item
 * with blank lines between groups, and puts DescriptionName in the title label. Two helpers turn
 * m_idogtype and the three licence flags into display text. Nothing is written back, so the fields
 * must be set before the form loads.
 */
using System;
using System.Windows.Forms;

namespace IxreVio
{
    /// <summary>
    /// The About box: product description, copyright and company, unit version, the licence
    /// state (dongle type, owner, stations or days, whether the key or the activation is valid),
    /// the run mode, the group-operation state and any start-up error. The caller copies its own
    /// fields in before ShowDialog; the form only shows them.
    /// </summary>
    public class FrmAbout : Form
    {
        /// <summary>
        /// The default -1 falls to the default branch of GetDogTypeText and is shown as no licence
        /// file.
        /// </summary>
        public int m_idogtype = -1;
        public int m_idogusenumber = 0;
        /// <summary>
        /// Listed only when greater than 0.
        /// </summary>
        public int m_canuseday = 0;
        public int RunMode = 0;
        public int webRunMode = 0;
        public string m_sdogusername = "";
        public string m_acdesc = "";
        /// <summary>
        /// Empty means a single station; any other text is shown as it stands.
        /// </summary>
        public string m_unionstring = "";
        public string CopyrightName = "";
        public string Company_Name = "";
        public string DescriptionName = "";
        public string danyuan_ver = "";
        public string error_string = "";
        public bool m_bdogok = false;
        public bool m_bactivefromteacher = false;
        public bool m_bwaitactive = false;

        private System.Windows.Forms.Label la_title;
        private System.Windows.Forms.TextBox text_info;
        private System.Windows.Forms.Button bu_ok;
        private System.ComponentModel.IContainer components = null;

        public FrmAbout()
        {
            InitializeComponent();
        }

        private void FrmAbout_Load(object sender, EventArgs e)
        {
            la_title.Text = DescriptionName;

            string nl = Environment.NewLine;
            string info = "";
            info += CopyrightName + nl;
            info += Company_Name + nl;
            // Optional lines such as this one, the activation info and the error message are left
            // out when their field is empty.
            if (danyuan_ver != string.Empty)
            {
                info += "单元版本：" + danyuan_ver + nl;
            }
            info += nl;
            info += "授权单位：" + m_sdogusername + nl;
            info += "授权方式：" + GetDogTypeText() + nl;
            // For the dongle with an expiry date the number is days; for the others it is the
            // number of stations, 0 meaning no limit.
            if (m_idogtype == 0)
            {
                info += "有效天数：" + m_idogusenumber + nl;
            }
            else if (m_idogusenumber == 0)
            {
                info += "站点数：不限" + nl;
            }
            else
            {
                info += "站点数：" + m_idogusenumber + nl;
            }
            info += "授权状态：" + GetLicenceText() + nl;
            if (m_acdesc != string.Empty)
            {
                info += "激活信息：" + m_acdesc + nl;
            }
            if (m_canuseday > 0)
            {
                info += "可用天数：" + m_canuseday + nl;
            }
            info += nl;
            // The number is always shown, but only 1, 3 and 4 get a label. RunMode 3 with
            // webRunMode 2 gives 运行模式：3（网络运行）  Web模式：2, while RunMode 2 gives just 运行模式：2.
            string mode = "运行模式：" + RunMode;
            if (RunMode == 1)
            {
                mode += "（单机运行）";
            }
            else if (RunMode == 3 || RunMode == 4)
            {
                mode += "（网络运行）";
            }
            if (webRunMode != 0)
            {
                mode += "  Web模式：" + webRunMode;
            }
            info += mode + nl;
            info += "联合操作：" + (m_unionstring == string.Empty ? "单机" : m_unionstring) + nl;
            if (error_string != string.Empty)
            {
                info += nl + "错误信息：" + error_string + nl;
            }
            text_info.Text = info;
        }

        /// <summary>
        /// Dog types as the licence loader treats them: 0 and 3 a local dongle (0 with an expiry
        /// date), 1 network dongle, 2 time-limited dongle, 4 activation over the internet, 5
        /// activation by the teacher station, 6 the licence service; -1 no licence file.
        /// </summary>
        private string GetDogTypeText()
        {
            // Any value outside 0 to 6, including the default -1, gives the no-licence text.
            switch (m_idogtype)
            {
                case 0: return "带有效期的加密狗";
                case 1: return "网络加密狗";
                case 2: return "时间限量加密狗";
                case 3: return "加密狗";
                case 4: return "网络激活";
                case 5: return "教员站激活";
                case 6: return "授权服务";
                default: return "无授权文件";
            }
        }

        /// <summary>
        /// The order of the checks decides the text. For type 5 the teacher-activation flag wins
        /// over waiting. For type 4 waiting wins over m_bdogok, so a station with both set shows
        /// 正在激活. Every other type depends on m_bdogok alone: type 3 with m_bdogok false gives
        /// 未授权（演示版）.
        /// </summary>
        private string GetLicenceText()
        {
            if (m_idogtype == 5)
            {
                if (m_bactivefromteacher) return "已由教员站激活";
                if (m_bwaitactive) return "等待教员站激活";
                return "未激活（演示版）";
            }
            if (m_idogtype == 4)
            {
                if (m_bwaitactive) return "正在激活";
                if (m_bdogok) return "已激活";
                return "未激活（演示版）";
            }
            if (m_bdogok) return "正常";
            return "未授权（演示版）";
        }

        private void bu_ok_Click(object sender, EventArgs e)
        {
            // This button is both the AcceptButton and the CancelButton, so Enter and Esc also
            // close the dialog through it.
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
            this.la_title = new System.Windows.Forms.Label();
            this.text_info = new System.Windows.Forms.TextBox();
            this.bu_ok = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // la_title
            // 
            this.la_title.AutoSize = true;
            this.la_title.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold);
            this.la_title.Location = new System.Drawing.Point(20, 18);
            this.la_title.Name = "la_title";
            this.la_title.Size = new System.Drawing.Size(40, 16);
            this.la_title.TabIndex = 0;
            this.la_title.Text = "关于";
            // 
            // text_info
            // 
            this.text_info.BackColor = System.Drawing.SystemColors.Window;
            this.text_info.Location = new System.Drawing.Point(20, 48);
            this.text_info.Multiline = true;
            this.text_info.Name = "text_info";
            this.text_info.ReadOnly = true;
            this.text_info.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.text_info.Size = new System.Drawing.Size(380, 250);
            this.text_info.TabIndex = 1;
            this.text_info.TabStop = false;
            // 
            // bu_ok
            // 
            this.bu_ok.Location = new System.Drawing.Point(325, 310);
            this.bu_ok.Name = "bu_ok";
            this.bu_ok.Size = new System.Drawing.Size(75, 23);
            this.bu_ok.TabIndex = 0;
            this.bu_ok.Text = "确  定";
            this.bu_ok.UseVisualStyleBackColor = true;
            this.bu_ok.Click += new System.EventHandler(this.bu_ok_Click);
            // 
            // FrmAbout
            // 
            this.AcceptButton = this.bu_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bu_ok;
            this.ClientSize = new System.Drawing.Size(420, 345);
            this.Controls.Add(this.bu_ok);
            this.Controls.Add(this.text_info);
            this.Controls.Add(this.la_title);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmAbout";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "关于";
            this.Load += new System.EventHandler(this.FrmAbout_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
