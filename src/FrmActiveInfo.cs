/*
 * Shows the licence fields the caller sets before opening the dialog, and lets the user edit the
 * user id and pick the activation method. Load fills the labels and preselects a radio button from
 * m_idogtype. Saving checks the trimmed user id and writes a one-row DataSet as XML. Requesting
 * activation opens a new ESAClient connection on each click and reports only success or failure.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace IxreVio
{
    /// <summary>
    /// 激活管理: shows the dongle and activation state the caller copies in, and manages this
    /// station's activation. "保存设置" writes sProjectInitPath + "activeconfig.xml" (table
    /// userconfig: userid, actype; actype 1 = activation by the teacher station, 0 = over the
    /// internet), the file FrmMain.LoadActiveConfigFromFile reads. "申请激活" asks the licence
    /// service at TeacherIP (port 5012) to activate the user and product and reports the answer;
    /// for dog type 5 the main window's activation thread (FrmMain.AutoCheckActive) asks the same
    /// service. The dialog changes no licence state of the program itself.
    /// </summary>
    public class FrmActiveInfo : Form
    {
        public int m_idogtype = -1;
        public string m_sdogusername = "";
        public string m_suserid = "";
        public string m_sproductid = "";
        /// <summary>
        /// The host for the activation request, passed to ConnectToServer unchanged.
        /// </summary>
        public string TeacherIP = "";
        /// <summary>
        /// Joined to the file name with no separator, so it must end in one: D:\sim\ gives
        /// D:\sim\activeconfig.xml.
        /// </summary>
        public string sProjectInitPath = "";
        public bool m_bdogok = false;
        public bool m_bactivefromteacher = false;
        public bool m_bwaitactive = false;

        private System.Windows.Forms.Label la_username;
        private System.Windows.Forms.Label la_dogtype;
        private System.Windows.Forms.Label la_state;
        private System.Windows.Forms.Label la_product;
        private System.Windows.Forms.Label la_teacher;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label la_userid;
        private System.Windows.Forms.TextBox text_userid;
        private System.Windows.Forms.RadioButton rb_teacher;
        private System.Windows.Forms.RadioButton rb_internet;
        private System.Windows.Forms.Button bu_save;
        private System.Windows.Forms.Button bu_active;
        private System.Windows.Forms.Button bu_close;
        private System.ComponentModel.IContainer components = null;

        public FrmActiveInfo()
        {
            InitializeComponent();
        }

        private void FrmActiveInfo_Load(object sender, EventArgs e)
        {
            la_username.Text = "授权单位：" + m_sdogusername;
            la_dogtype.Text = "授权方式：" + GetDogTypeText();
            la_state.Text = "授权状态：" + GetLicenceText();
            la_product.Text = "产品号：" + m_sproductid;
            la_teacher.Text = "教员站地址：" + TeacherIP;
            text_userid.Text = m_suserid;
            // Dog type 5 is activation by the teacher station; every other type is set up as
            // activation over the internet, as LoadActiveConfigFromFile maps them back.
            if (m_idogtype == 5)
            {
                rb_teacher.Checked = true;
            }
            else
            {
                rb_internet.Checked = true;
            }
        }

        /// <summary>
        /// Dog types as the licence loader treats them: 0 and 3 a local dongle (0 with an expiry
        /// date), 1 network dongle, 2 time-limited dongle, 4 activation over the internet, 5
        /// activation by the teacher station, 6 the licence service; -1 no licence file.
        /// </summary>
        private string GetDogTypeText()
        {
            // Values outside 0 to 6, including the default -1, give the no-licence text.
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
        /// Uses the same check order as the About box: type 5 is decided by the teacher flag before
        /// waiting, type 4 by waiting before m_bdogok, and every other type by m_bdogok alone.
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

        private void bu_save_Click(object sender, EventArgs e)
        {
            // Trimming makes a blank or all-space entry count as empty, and the saved id carries
            // no leading or trailing spaces.
            string user = text_userid.Text.Trim();
            if (user == string.Empty)
            {
                MessageBox.Show("请输入用户号！");
                return;
            }
            // The DataSet name becomes the root element and the table name the row element, so the
            // file holds an activeconfig root with one userconfig element whose userid and actype
            // children carry the values below.
            DataSet ds = new DataSet("activeconfig");
            DataTable dt = ds.Tables.Add("userconfig");
            dt.Columns.Add("userid");
            dt.Columns.Add("actype");
            DataRow dr = dt.NewRow();
            dr["userid"] = user;
            // The two radio buttons share groupBox1, so exactly one is checked after load and
            // actype is always 1 or 0.
            dr["actype"] = rb_teacher.Checked ? "1" : "0";
            dt.Rows.Add(dr);
            try
            {
                // Replaces any existing file at that path. An IO or access error is caught and
                // shown instead of ending the handler.
                ds.WriteXml(sProjectInitPath + "activeconfig.xml");
                MessageBox.Show("激活设置已保存。");
            }
            catch (Exception ee)
            {
                MessageBox.Show("保存激活设置失败：" + ee.Message);
            }
            // Runs after both the saved and the failed case.
            ds.Dispose();
        }

        /// <summary>
        /// Any exception counts as a refusal, as in FrmMain.ActiveProductFromTeacher.
        /// </summary>
        private void bu_active_Click(object sender, EventArgs e)
        {
            // No empty check here, unlike saving: a blank id is sent as it is.
            string user = text_userid.Text.Trim();
            // Stays false if connecting, the request or Release throws, so every failure shows the
            // same refusal message.
            bool ok = false;
            try
            {
                ESAConnect.ESAClient client = new ESAConnect.ESAClient();
                client.ConnectToServer(TeacherIP, 5012);
                ok = client.ActiveClient(user, m_sproductid);
                client.Release();
            }
            catch
            {
            }
            if (ok)
            {
                MessageBox.Show("教员站已接受激活申请。");
            }
            else
            {
                MessageBox.Show("激活失败：教员站未授权本机。");
            }
        }

        private void bu_close_Click(object sender, EventArgs e)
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
        /// CancelButton is bu_close, so Esc closes the dialog. There is no AcceptButton, so Enter
        /// neither saves nor requests activation.
        /// </summary>
        private void InitializeComponent()
        {
            this.la_username = new System.Windows.Forms.Label();
            this.la_dogtype = new System.Windows.Forms.Label();
            this.la_state = new System.Windows.Forms.Label();
            this.la_product = new System.Windows.Forms.Label();
            this.la_teacher = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.la_userid = new System.Windows.Forms.Label();
            this.text_userid = new System.Windows.Forms.TextBox();
            this.rb_teacher = new System.Windows.Forms.RadioButton();
            this.rb_internet = new System.Windows.Forms.RadioButton();
            this.bu_save = new System.Windows.Forms.Button();
            this.bu_active = new System.Windows.Forms.Button();
            this.bu_close = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // la_username
            // 
            this.la_username.AutoSize = true;
            this.la_username.Location = new System.Drawing.Point(20, 15);
            this.la_username.Name = "la_username";
            this.la_username.Size = new System.Drawing.Size(65, 12);
            this.la_username.TabIndex = 0;
            this.la_username.Text = "授权单位：";
            // 
            // la_dogtype
            // 
            this.la_dogtype.AutoSize = true;
            this.la_dogtype.Location = new System.Drawing.Point(20, 35);
            this.la_dogtype.Name = "la_dogtype";
            this.la_dogtype.Size = new System.Drawing.Size(65, 12);
            this.la_dogtype.TabIndex = 1;
            this.la_dogtype.Text = "授权方式：";
            // 
            // la_state
            // 
            this.la_state.AutoSize = true;
            this.la_state.Location = new System.Drawing.Point(20, 55);
            this.la_state.Name = "la_state";
            this.la_state.Size = new System.Drawing.Size(65, 12);
            this.la_state.TabIndex = 2;
            this.la_state.Text = "授权状态：";
            // 
            // la_product
            // 
            this.la_product.AutoSize = true;
            this.la_product.Location = new System.Drawing.Point(20, 75);
            this.la_product.Name = "la_product";
            this.la_product.Size = new System.Drawing.Size(53, 12);
            this.la_product.TabIndex = 3;
            this.la_product.Text = "产品号：";
            // 
            // la_teacher
            // 
            this.la_teacher.AutoSize = true;
            this.la_teacher.Location = new System.Drawing.Point(20, 95);
            this.la_teacher.Name = "la_teacher";
            this.la_teacher.Size = new System.Drawing.Size(77, 12);
            this.la_teacher.TabIndex = 4;
            this.la_teacher.Text = "教员站地址：";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.bu_active);
            this.groupBox1.Controls.Add(this.bu_save);
            this.groupBox1.Controls.Add(this.rb_internet);
            this.groupBox1.Controls.Add(this.rb_teacher);
            this.groupBox1.Controls.Add(this.text_userid);
            this.groupBox1.Controls.Add(this.la_userid);
            this.groupBox1.Location = new System.Drawing.Point(20, 120);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(330, 110);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "激活设置";
            // 
            // la_userid
            // 
            this.la_userid.AutoSize = true;
            this.la_userid.Location = new System.Drawing.Point(15, 25);
            this.la_userid.Name = "la_userid";
            this.la_userid.Size = new System.Drawing.Size(53, 12);
            this.la_userid.TabIndex = 0;
            this.la_userid.Text = "用户号：";
            // 
            // text_userid
            // 
            this.text_userid.Location = new System.Drawing.Point(75, 22);
            this.text_userid.Name = "text_userid";
            this.text_userid.Size = new System.Drawing.Size(235, 21);
            this.text_userid.TabIndex = 1;
            // 
            // rb_teacher
            // 
            this.rb_teacher.AutoSize = true;
            this.rb_teacher.Location = new System.Drawing.Point(75, 50);
            this.rb_teacher.Name = "rb_teacher";
            this.rb_teacher.Size = new System.Drawing.Size(83, 16);
            this.rb_teacher.TabIndex = 2;
            this.rb_teacher.Text = "教员站激活";
            this.rb_teacher.UseVisualStyleBackColor = true;
            // 
            // rb_internet
            // 
            this.rb_internet.AutoSize = true;
            this.rb_internet.Location = new System.Drawing.Point(190, 50);
            this.rb_internet.Name = "rb_internet";
            this.rb_internet.Size = new System.Drawing.Size(71, 16);
            this.rb_internet.TabIndex = 3;
            this.rb_internet.Text = "网络激活";
            this.rb_internet.UseVisualStyleBackColor = true;
            // 
            // bu_save
            // 
            this.bu_save.Location = new System.Drawing.Point(75, 75);
            this.bu_save.Name = "bu_save";
            this.bu_save.Size = new System.Drawing.Size(90, 23);
            this.bu_save.TabIndex = 4;
            this.bu_save.Text = "保存设置";
            this.bu_save.UseVisualStyleBackColor = true;
            this.bu_save.Click += new System.EventHandler(this.bu_save_Click);
            // 
            // bu_active
            // 
            this.bu_active.Location = new System.Drawing.Point(190, 75);
            this.bu_active.Name = "bu_active";
            this.bu_active.Size = new System.Drawing.Size(120, 23);
            this.bu_active.TabIndex = 5;
            this.bu_active.Text = "向教员站申请激活";
            this.bu_active.UseVisualStyleBackColor = true;
            this.bu_active.Click += new System.EventHandler(this.bu_active_Click);
            // 
            // bu_close
            // 
            this.bu_close.Location = new System.Drawing.Point(275, 240);
            this.bu_close.Name = "bu_close";
            this.bu_close.Size = new System.Drawing.Size(75, 23);
            this.bu_close.TabIndex = 6;
            this.bu_close.Text = "关  闭";
            this.bu_close.UseVisualStyleBackColor = true;
            this.bu_close.Click += new System.EventHandler(this.bu_close_Click);
            // 
            // FrmActiveInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bu_close;
            this.ClientSize = new System.Drawing.Size(370, 278);
            this.Controls.Add(this.bu_close);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.la_teacher);
            this.Controls.Add(this.la_product);
            this.Controls.Add(this.la_state);
            this.Controls.Add(this.la_dogtype);
            this.Controls.Add(this.la_username);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmActiveInfo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "激活管理";
            this.Load += new System.EventHandler(this.FrmActiveInfo_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
