/*
 * Turns a double-click in a list of display captions into a command for the window's owner.
 * LoadPages fills the list and m_commands side by side. The double-click handler looks up the
 * command at the selected row, raises SelectCommand with it and closes the window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace IxreVio
{
    /// <summary>
    /// 画面导航: the list of process displays from env\huamiancaidan.anc (the same records as the
    /// 流程图画面 menu: caption, command, one unused line). A double-click hands the chosen
    /// display's command to SelectCommand and closes the list.
    /// </summary>
    public class Navigator : Form
    {
        private ListBox listPages;

        public event CommandHandler SelectCommand;

        /// <summary>
        /// Parallel to listPages.Items: entry i is the command of list row i, so a record is either
        /// added to both or skipped in both.
        /// </summary>
        private List<string> m_commands = new List<string>();

        public Navigator(string workPath)
        {
            InitializeComponent();
            // workPath is joined by plain concatenation, so it must end with a path separator.
            LoadPages(workPath + "env\\huamiancaidan.anc");
        }

        #region Windows 窗体设计器生成的代码
        private void InitializeComponent()
        {
            this.listPages = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // listPages
            // 
            this.listPages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listPages.IntegralHeight = false;
            this.listPages.ItemHeight = 12;
            this.listPages.Name = "listPages";
            this.listPages.DoubleClick += new System.EventHandler(this.listPages_DoubleClick);
            // 
            // Navigator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(260, 400);
            this.Controls.Add(this.listPages);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Navigator";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "画面导航";
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Three-line records, GB2312; an incomplete last record is dropped and a record with an
        /// empty caption is not listed.
        /// </summary>
        private void LoadPages(string filename)
        {
            if (!File.Exists(filename))
                return;
            using (StreamReader sr = new StreamReader(filename, Encoding.GetEncoding("GB2312")))
            {
                string caption;
                string command;
                while ((caption = sr.ReadLine()) != null)
                {
                    // The third ReadLine only consumes the unused line. A record that lacks its
                    // command or that line stops the reading.
                    if ((command = sr.ReadLine()) == null || sr.ReadLine() == null)
                        break;
                    if (caption.Trim() == string.Empty)
                        continue;
                    listPages.Items.Add(caption);
                    m_commands.Add(command);
                }
            }
        }

        private void listPages_DoubleClick(object sender, EventArgs e)
        {
            // With no row selected the index is -1, and nothing is sent and the window stays open.
            if (listPages.SelectedIndex < 0)
                return;
            string command = m_commands[listPages.SelectedIndex];
            if (SelectCommand != null)
            {
                SelectCommand(command);
            }
            // The window closes even when no handler is attached to SelectCommand.
            Close();
        }
    }
}
