/*
 * Turns the choice of stand-alone, group server or group workstation into one
 * ReceiveMessageEventArgs raised through ReceiveMessage. Load preselects the radio button from
 * m_unionmode and fills the name box from m_unionservername, so both must be set before the form
 * is shown. Enter and Escape act as OK and Cancel through AcceptButton and CancelButton.
 */
using System;
using System.Windows.Forms;
using NetWorkingLib;

namespace IxreVio
{
    /// <summary>
    /// Chooses the group-operation mode: stand-alone, group server, or workstation of a group,
    /// with the group (server) name. The caller sets m_unionmode and m_unionservername to the
    /// current values and subscribes ReceiveMessage; on OK the choice is raised as the request
    /// the main window turns into ChangeUnionMode: MSGTYPE_CHANGEGROUPMODE for stand-alone,
    /// MSGTYPE_CHANGE_INDIVIDUALMODE with the name for a workstation, UNIONSWITCH with the name
    /// for the group server. Cancel raises nothing.
    /// </summary>
    public class FrmUnion : Form
    {
        /// <summary>
        /// If nothing is subscribed, OK just closes the dialog without passing the choice on.
        /// </summary>
        public event MessageReceiveHandler ReceiveMessage;
        public UNIONMODE m_unionmode = UNIONMODE.NONE;
        public string m_unionservername = "";

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rb_individual;
        private System.Windows.Forms.RadioButton rb_server;
        private System.Windows.Forms.RadioButton rb_client;
        private System.Windows.Forms.Label la_name;
        private System.Windows.Forms.TextBox text_name;
        private System.Windows.Forms.Button bu_ok;
        private System.Windows.Forms.Button bu_cancel;
        private System.ComponentModel.IContainer components = null;

        public FrmUnion()
        {
            InitializeComponent();
        }

        private void FrmUnion_Load(object sender, EventArgs e)
        {
            // Every server or workstation name of the mode shares the value of SERVER or CLIENT;
            // anything else is shown as stand-alone.
            if (m_unionmode == UNIONMODE.SERVER)
            {
                rb_server.Checked = true;
            }
            else if (m_unionmode == UNIONMODE.CLIENT)
            {
                rb_client.Checked = true;
            }
            else
            {
                // Any other mode, including the NONE default, is shown as stand-alone.
                rb_individual.Checked = true;
            }
            text_name.Text = m_unionservername;
        }

        /// <summary>
        /// A server or workstation needs a group name; without one the dialog stays open.
        /// </summary>
        private void bu_ok_Click(object sender, EventArgs e)
        {
            ReceiveMessageEventArgs msg = new ReceiveMessageEventArgs();
            // Sender and receiver get the same fixed values whatever option is chosen.
            msg.Send_Station = 0;
            msg.Receiver_Station = -1;
            if (rb_individual.Checked)
            {
                msg.MsgType = MSGTYPE.MSGTYPE_CHANGEGROUPMODE;
                // Stand-alone skips the name check, so an empty or stale name box does not block
                // it.
                msg.Message = string.Empty;
            }
            else
            {
                // Trimmed first: "  grp " is sent as "grp", and a name of only spaces counts as
                // empty.
                string name = text_name.Text.Trim();
                if (name == string.Empty)
                {
                    MessageBox.Show("请输入操作组名称！");
                    return;
                }
                if (rb_server.Checked)
                {
                    msg.MsgType = MSGTYPE.UNIONSWITCH;
                }
                else
                {
                    msg.MsgType = MSGTYPE.MSGTYPE_CHANGE_INDIVIDUALMODE;
                }
                msg.Message = name;
            }
            if (ReceiveMessage != null)
            {
                ReceiveMessage(this, msg);
            }
            // Close comes after the event is raised, so the handler runs while the dialog is still
            // open.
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rb_individual = new System.Windows.Forms.RadioButton();
            this.rb_server = new System.Windows.Forms.RadioButton();
            this.rb_client = new System.Windows.Forms.RadioButton();
            this.la_name = new System.Windows.Forms.Label();
            this.text_name = new System.Windows.Forms.TextBox();
            this.bu_ok = new System.Windows.Forms.Button();
            this.bu_cancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rb_client);
            this.groupBox1.Controls.Add(this.rb_server);
            this.groupBox1.Controls.Add(this.rb_individual);
            this.groupBox1.Location = new System.Drawing.Point(20, 15);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(270, 100);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "运行方式";
            // 
            // rb_individual
            // 
            this.rb_individual.AutoSize = true;
            this.rb_individual.Location = new System.Drawing.Point(20, 22);
            this.rb_individual.Name = "rb_individual";
            this.rb_individual.Size = new System.Drawing.Size(71, 16);
            this.rb_individual.TabIndex = 0;
            this.rb_individual.Text = "单机运行";
            this.rb_individual.UseVisualStyleBackColor = true;
            // 
            // rb_server
            // 
            this.rb_server.AutoSize = true;
            this.rb_server.Location = new System.Drawing.Point(20, 46);
            this.rb_server.Name = "rb_server";
            this.rb_server.Size = new System.Drawing.Size(95, 16);
            this.rb_server.TabIndex = 1;
            this.rb_server.Text = "操作组服务器";
            this.rb_server.UseVisualStyleBackColor = true;
            // 
            // rb_client
            // 
            this.rb_client.AutoSize = true;
            this.rb_client.Location = new System.Drawing.Point(20, 70);
            this.rb_client.Name = "rb_client";
            this.rb_client.Size = new System.Drawing.Size(95, 16);
            this.rb_client.TabIndex = 2;
            this.rb_client.Text = "操作组工作站";
            this.rb_client.UseVisualStyleBackColor = true;
            // 
            // la_name
            // 
            this.la_name.AutoSize = true;
            this.la_name.Location = new System.Drawing.Point(20, 130);
            this.la_name.Name = "la_name";
            this.la_name.Size = new System.Drawing.Size(77, 12);
            this.la_name.TabIndex = 1;
            this.la_name.Text = "操作组名称：";
            // 
            // text_name
            // 
            this.text_name.Location = new System.Drawing.Point(105, 127);
            this.text_name.Name = "text_name";
            this.text_name.Size = new System.Drawing.Size(185, 21);
            this.text_name.TabIndex = 2;
            // 
            // bu_ok
            // 
            this.bu_ok.Location = new System.Drawing.Point(70, 165);
            this.bu_ok.Name = "bu_ok";
            this.bu_ok.Size = new System.Drawing.Size(75, 23);
            this.bu_ok.TabIndex = 3;
            this.bu_ok.Text = "确  定";
            this.bu_ok.UseVisualStyleBackColor = true;
            this.bu_ok.Click += new System.EventHandler(this.bu_ok_Click);
            // 
            // bu_cancel
            // 
            this.bu_cancel.Location = new System.Drawing.Point(170, 165);
            this.bu_cancel.Name = "bu_cancel";
            this.bu_cancel.Size = new System.Drawing.Size(75, 23);
            this.bu_cancel.TabIndex = 4;
            this.bu_cancel.Text = "取  消";
            this.bu_cancel.UseVisualStyleBackColor = true;
            this.bu_cancel.Click += new System.EventHandler(this.bu_cancel_Click);
            // 
            // FrmUnion
            // 
            this.AcceptButton = this.bu_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bu_cancel;
            this.ClientSize = new System.Drawing.Size(310, 205);
            this.Controls.Add(this.bu_cancel);
            this.Controls.Add(this.bu_ok);
            this.Controls.Add(this.text_name);
            this.Controls.Add(this.la_name);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmUnion";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "联合操作模式";
            this.Load += new System.EventHandler(this.FrmUnion_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
