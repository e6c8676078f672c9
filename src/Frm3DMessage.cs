/*
 * A chat-style message window: the operator picks a recipient from a list read from p3d_id.txt,
 * types text, and presses Enter or Send, which echoes the line into the history box and raises
 * send_message_event with sender, recipient and text. Incoming messages come in through
 * recive_message, which joins them into recive_string and starts timer2; the next timer2 tick
 * appends them to the history and flashes the window. Unless is_main_close is set, closing only
 * minimizes the form, so the history survives between uses.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using System.Text;

namespace IxreVio
{
	/// <summary>
	/// Frm3DMessage 的摘要说明。
	/// </summary>
	public class Frm3DMessage : System.Windows.Forms.Form
	{
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox text_input;
		private System.Windows.Forms.Button bu_send;
		private System.Windows.Forms.Button bu_end;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox text_history;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.Timer timer2;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox comboBox_sendID;
		private System.ComponentModel.IContainer components = null;

		[DllImport("user32.dll")]
		public static extern bool FlashWindow(IntPtr hWnd,bool bInvert);

		//定义事件
		public delegate void send_message_handler(string send_ID,string send_to_ID,string messeage_string);
		//定义事件
		public event send_message_handler send_message_event; 

		/// <summary>
		/// While false, every close request (including the Close button) is cancelled and turned
		/// into a minimize; the owner sets it true before a real close.
		/// </summary>
		public bool is_main_close = false;
		/// <summary>
		/// Holds the latest received batch between recive_message and the next timer2 tick; each
		/// call to recive_message replaces it rather than adding to it.
		/// </summary>
		private string recive_string = String.Empty;

		public string my_id = "中控室操作员";

		public Frm3DMessage()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.text_input = new System.Windows.Forms.TextBox();
            this.bu_send = new System.Windows.Forms.Button();
            this.bu_end = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.text_history = new System.Windows.Forms.TextBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.label4 = new System.Windows.Forms.Label();
            this.comboBox_sendID = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(54, 51);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "消息历史：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(55, 334);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "输入消息：";
            // 
            // text_input
            // 
            this.text_input.Location = new System.Drawing.Point(56, 351);
            this.text_input.Multiline = true;
            this.text_input.Name = "text_input";
            this.text_input.Size = new System.Drawing.Size(412, 53);
            this.text_input.TabIndex = 4;
            this.text_input.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.text_input_KeyPress);
            // 
            // bu_send
            // 
            this.bu_send.Location = new System.Drawing.Point(121, 434);
            this.bu_send.Name = "bu_send";
            this.bu_send.Size = new System.Drawing.Size(75, 23);
            this.bu_send.TabIndex = 5;
            this.bu_send.Text = "发送";
            this.bu_send.UseVisualStyleBackColor = true;
            this.bu_send.Click += new System.EventHandler(this.bu_send_Click);
            // 
            // bu_end
            // 
            this.bu_end.Location = new System.Drawing.Point(329, 434);
            this.bu_end.Name = "bu_end";
            this.bu_end.Size = new System.Drawing.Size(75, 23);
            this.bu_end.TabIndex = 6;
            this.bu_end.Text = "关闭";
            this.bu_end.UseVisualStyleBackColor = true;
            this.bu_end.Click += new System.EventHandler(this.bu_end_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new System.Drawing.Point(207, 17);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(109, 19);
            this.label3.TabIndex = 7;
            this.label3.Text = "消息管理器";
            // 
            // text_history
            // 
            this.text_history.BackColor = System.Drawing.SystemColors.Window;
            this.text_history.Location = new System.Drawing.Point(55, 72);
            this.text_history.Multiline = true;
            this.text_history.Name = "text_history";
            this.text_history.ReadOnly = true;
            this.text_history.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.text_history.Size = new System.Drawing.Size(412, 208);
            this.text_history.TabIndex = 8;
            this.text_history.TabStop = false;
            // 
            // timer1
            // 
            this.timer1.Interval = 1;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // timer2
            // 
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(55, 313);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 9;
            this.label4.Text = "发送对象：";
            // 
            // comboBox_sendID
            // 
            this.comboBox_sendID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_sendID.FormattingEnabled = true;
            this.comboBox_sendID.Location = new System.Drawing.Point(126, 309);
            this.comboBox_sendID.Name = "comboBox_sendID";
            this.comboBox_sendID.Size = new System.Drawing.Size(121, 20);
            this.comboBox_sendID.TabIndex = 10;
            // 
            // Frm3DMessage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(522, 476);
            this.Controls.Add(this.comboBox_sendID);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.text_history);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.bu_end);
            this.Controls.Add(this.bu_send);
            this.Controls.Add(this.text_input);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Frm3DMessage";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "消息管理器";
            this.Load += new System.EventHandler(this.Frm3DMessage_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Frm3DMessage_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Frm3DMessage_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private void Frm3DMessage_Load(object sender, System.EventArgs e)
		{
			init_this();
		}

		private void Frm3DMessage_FormClosed(object sender, FormClosedEventArgs e)
		{
			this.timer1.Enabled = false;
		}

		private void Frm3DMessage_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Returning without setting e.Cancel lets the close go ahead; the else branch keeps
			// the form alive but minimized.
			if(is_main_close)
			{
				return;
			}
			else
			{
				this.WindowState = FormWindowState.Minimized;
				e.Cancel = true;
			}
		}

		private void bu_send_Click(object sender, System.EventArgs e)
		{
			send_message();
		}

		private void bu_end_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void text_input_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Enter does not send here but arms timer1 (1 ms); the tick runs after the Enter
			// character has been put into the multiline box, so send_message clears it along with
			// the text and Trim keeps it out of the message. A second Enter before the tick shows
			// a warning instead of sending twice.
			if(e.KeyChar == '\r')
			{
				if(timer1.Enabled == true)
				{
					MessageBox.Show("请勿过快输入！");
				}
				else
				{
					this.timer1.Enabled = true;
				}
			}
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			timer1.Enabled = false;
			send_message();
		}

		private void send_message()
		{
			string send_string;

			// Whitespace-only input becomes an empty string, which is still echoed and raised as a
			// message.
			send_string = text_input.Text.Trim();

			text_input.Clear();

			// Example history line: with recipient X and text hi it reads 中控室操作员->X：hi followed by
			// a line break.
			text_history.AppendText(my_id + "->" + comboBox_sendID.Text + "：" + send_string + "\r\n");
			text_history.ScrollToCaret();

			text_input.Focus();

			send_message_event(my_id,comboBox_sendID.Text,send_string);
		}

		/// <summary>
		/// Each item's ToString goes on its own line; the caller's list is emptied, and showing the
		/// text waits for timer2's tick.
		/// </summary>
		public void recive_message(ArrayList message_arraylist)
		{
			recive_string = String.Empty;
			for(int i = 0; i < message_arraylist.Count; i++)
			{
				recive_string += message_arraylist[i].ToString() + "\r\n";
			}
			message_arraylist.Clear();
			this.timer2.Enabled = true;
		}

		private void timer2_Tick(object sender, System.EventArgs e)
		{
			// Disabled first so each batch is appended once.
			this.timer2.Enabled = false;
			text_history.AppendText(recive_string);
			text_history.ScrollToCaret();
			// Mono's user32 has no FlashWindow; there the text is shown without the flash.
			try
			{
				FlashWindow(this.Handle,true);
			}
			catch(EntryPointNotFoundException)
			{
			}
		}

		/// <summary>
		/// Called from Load; resets the sender name and all boxes, then loads recipients from
		/// p3d_id.txt in the start-up folder, read as GB2312.
		/// </summary>
		public void init_this()
		{
			this.my_id = "中控室操作员";

			this.comboBox_sendID.Items.Clear();
			this.comboBox_sendID.Text = String.Empty;
			this.text_input.Text = String.Empty;
			this.text_history.Text = String.Empty;

			string mess_file_name = Application.StartupPath + "\\p3d_id.txt";

			if(File.Exists(mess_file_name))
			{
				string one_line_string = String.Empty;
				using (StreamReader sr = new StreamReader(mess_file_name,Encoding.GetEncoding("GB2312")))
				{
					while(sr.EndOfStream == false)
					{
						one_line_string = sr.ReadLine();
						// Blank or whitespace-only lines are skipped; other lines are added
						// untrimmed.
						if(one_line_string.Trim() != "")
						{
							this.comboBox_sendID.Items.Add(one_line_string);
						}
					}
				}
			}

			// With no file or only blank lines the list stays empty, so messages go out with an
			// empty recipient.
			if(this.comboBox_sendID.Items.Count > 0)
			{
				this.comboBox_sendID.SelectedIndex = 0;
			}
		}
	}
}
