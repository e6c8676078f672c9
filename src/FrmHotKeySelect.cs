/*
 * Prompts for a number and clicks the matching item of a given menu. Enter or Escape typed in the
 * text box or on the form goes through one shared handler. Enter reads the text as a 1-based index
 * into the menu's drop-down items. A number past the end opens a notice window held in frmi, which
 * is closed by a new notice, by Escape, or by the dialog closing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace IxreVio
{
	/// <summary>
	/// FrmHotKeySelect 的摘要说明。
	/// </summary>
	public class FrmHotKeySelect : FrmParent
	{
		private System.Windows.Forms.Label la_content;
        private System.Windows.Forms.TextBox text_input;
        private System.Windows.Forms.Label label＿addon;
        /// <summary>
        /// Compared with "Control+Q" and "Control+R" to choose the wording of the out-of-range
        /// notice.
        /// </summary>
        private string KerName;
        private System.Windows.Forms.ToolStripMenuItem KeyMenu;
		
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.la_content = new System.Windows.Forms.Label();
            this.text_input = new System.Windows.Forms.TextBox();
            this.label＿addon = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // la_content
            // 
            this.la_content.AutoSize = true;
            this.la_content.Location = new System.Drawing.Point(27, 9);
            this.la_content.Name = "la_content";
            this.la_content.Size = new System.Drawing.Size(77, 12);
            this.la_content.TabIndex = 0;
            this.la_content.Text = "请输入内容：";
            // 
            // text_input
            // 
            this.text_input.Location = new System.Drawing.Point(27, 27);
            this.text_input.Name = "text_input";
            this.text_input.Size = new System.Drawing.Size(295, 21);
            this.text_input.TabIndex = 1;
            this.text_input.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.text_input_KeyPress);
            // 
            // label＿addon
            // 
            this.label＿addon.AutoSize = true;
            this.label＿addon.Location = new System.Drawing.Point(27, 59);
            this.label＿addon.Name = "label＿addon";
            this.label＿addon.Size = new System.Drawing.Size(53, 12);
            this.label＿addon.TabIndex = 2;
            this.label＿addon.Text = "补充说明";
            // 
            // FrmHotKeySelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(349, 85);
            this.Controls.Add(this.label＿addon);
            this.Controls.Add(this.text_input);
            this.Controls.Add(this.la_content);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmHotKeySelect";
            this.Text = "标题";
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FrmHotKeySelect_KeyPress);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The notice currently shown, or null; it is closed before another is opened, so this
        /// holds at most one.
        /// </summary>
        private FrmInfomation frmi = null;
        public FrmHotKeySelect(string mykey, System.Windows.Forms.ToolStripMenuItem mymenu, string title, string content, string addon)
		{
			InitializeComponent();
			KerName=mykey;
			KeyMenu=mymenu;

			this.Text=title;
			la_content.Text=content;
			label＿addon.Text=addon;
		}


        private void FrmHotKeySelect_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            keypress(sender, e);
        }

        private void text_input_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            keypress(sender, e);
        }

        /// <summary>
        /// Key code 27 is Escape and 13 is Enter; other characters pass through and reach the text
        /// box as usual, and after a successful Enter the dialog stays open.
        /// </summary>
        private void keypress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == 27)
            {
                if (frmi != null)
                {
                    if (!frmi.IsDisposed)
                    {
                        frmi.BeginClose();
                        frmi = null;
                    }
                }
                this.Close();
            }
            else if (e.KeyChar == 13)
            {
                ToolStripItem item = null;
                try
                {
                    // Empty or non-numeric text raises FormatException and values outside
                    // -32768..32767 raise OverflowException; both land in the catch below.
                    Int16 temp = Convert.ToInt16(text_input.Text);
                    // Example: with three drop-down items, 4 shows the notice and 2 clicks
                    // DropDownItems[1]; 0 or a negative number passes this test but fails the
                    // indexer below, which also ends in the catch.
                    if (temp > KeyMenu.DropDownItems.Count)
                    {
                        if (frmi != null)
                        {
                            if (!frmi.IsDisposed)
                            {
                                frmi.BeginClose();
                                frmi = null;
                            }
                        }
                        if (KerName == "Control+Q")
                        {
                            frmi = new FrmInfomation("信息", "控制组 " + temp.ToString() + " 未组态,命令执行失败！...");
                        }
                        else if (KerName == "Control+R")
                        {
                            frmi = new FrmInfomation("信息", "趋势组 " + temp.ToString() + " 未组态,命令执行失败！...");
                        }
                        frmi.Show();
                        return;
                    }
                    item = this.KeyMenu.DropDownItems[temp - 1];
                }
                catch
                {
                    MessageBox.Show("输入错误！");
                }
                // The command runs outside the input check, so its own error is not taken for one.
                if (item != null) item.PerformClick();
            }
        }

        /// <summary>
        /// However the dialog closes, an open error notice closes with it.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (frmi != null && !frmi.IsDisposed) frmi.BeginClose();
            base.OnFormClosed(e);
        }
	}
}
