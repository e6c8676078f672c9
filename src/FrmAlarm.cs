/*
 * Shows the point library's current alarms in a list rebuilt every second while the form is open,
 * and acknowledges all of them at once by writing 1 to each alarmed tag's PVALDB. Load fills the
 * list and starts the timer, and FormClosed stops it. Both the refresh and the button read the
 * alarm string and split it the same way.
 */
using System;
using System.Windows.Forms;
using ATLIB32Lib;

namespace IxreVio
{
    /// <summary>
    /// 报警画面: the current alarms of the point library, refreshed every second, with a button
    /// that acknowledges them all the way the main window does (TAG.PVALDB = 1).
    /// </summary>
    public class FrmAlarm : Form
    {
        private ListView listAlarm;
        private ColumnHeader colTime;
        private ColumnHeader colTag;
        private ColumnHeader colDesc;
        private ColumnHeader colValue;
        private ColumnHeader colType;
        private ColumnHeader colState;
        private Panel panelBottom;
        private Button bu_confirm;
        private System.Windows.Forms.Timer timer1;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Set by the opener before Show; while it is null, the refresh and the button return at
        /// once and the list stays empty.
        /// </summary>
        public IATLib m_pointlib = null;

        public FrmAlarm()
        {
            InitializeComponent();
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
            this.components = new System.ComponentModel.Container();
            this.listAlarm = new System.Windows.Forms.ListView();
            this.colTime = new System.Windows.Forms.ColumnHeader();
            this.colTag = new System.Windows.Forms.ColumnHeader();
            this.colDesc = new System.Windows.Forms.ColumnHeader();
            this.colValue = new System.Windows.Forms.ColumnHeader();
            this.colType = new System.Windows.Forms.ColumnHeader();
            this.colState = new System.Windows.Forms.ColumnHeader();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.bu_confirm = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // listAlarm
            // 
            this.listAlarm.BackColor = System.Drawing.Color.Black;
            this.listAlarm.ForeColor = System.Drawing.Color.Red;
            this.listAlarm.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colTime, this.colTag, this.colDesc, this.colValue, this.colType, this.colState});
            this.listAlarm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listAlarm.FullRowSelect = true;
            this.listAlarm.GridLines = true;
            this.listAlarm.Name = "listAlarm";
            this.listAlarm.View = System.Windows.Forms.View.Details;
            this.colTime.Text = "时间";
            this.colTime.Width = 80;
            this.colTag.Text = "位号";
            this.colTag.Width = 100;
            this.colDesc.Text = "描述";
            this.colDesc.Width = 200;
            this.colValue.Text = "当前值";
            this.colValue.Width = 80;
            this.colType.Text = "报警类型";
            this.colType.Width = 70;
            this.colState.Text = "状态";
            this.colState.Width = 70;
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.bu_confirm);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Size = new System.Drawing.Size(620, 40);
            this.panelBottom.Name = "panelBottom";
            // 
            // bu_confirm
            // 
            this.bu_confirm.Location = new System.Drawing.Point(516, 8);
            this.bu_confirm.Name = "bu_confirm";
            this.bu_confirm.Size = new System.Drawing.Size(90, 23);
            this.bu_confirm.Text = "报警确认";
            this.bu_confirm.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.bu_confirm.Click += new System.EventHandler(this.bu_confirm_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // FrmAlarm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(620, 360);
            this.Controls.Add(this.listAlarm);
            this.Controls.Add(this.panelBottom);
            this.Name = "FrmAlarm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "报警画面";
            this.Load += new System.EventHandler(this.FrmAlarm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmAlarm_FormClosed);
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private void FrmAlarm_Load(object sender, EventArgs e)
        {
            RefreshAlarms();
            timer1.Enabled = true;
        }

        private void FrmAlarm_FormClosed(object sender, FormClosedEventArgs e)
        {
            timer1.Enabled = false;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            RefreshAlarms();
        }

        /// <summary>
        /// Alarms are separated by '@' and fields by '|': time, index, tag, description, value,
        /// type. The state column reads TAG.PVALDB (below 1 = not yet acknowledged).
        /// </summary>
        private void RefreshAlarms()
        {
            if (m_pointlib == null)
                return;
            string alamString = null;
            m_pointlib.ALAMGetCurrentAlam(out alamString);
            // A record such as "10:01|3|FIC101|Flow|12.5|HI" gives six fields; the second field is
            // not shown.
            string[] alamStrs = alamString.Split('@');

            // The list is cleared and refilled each second, so redrawing is held off until all
            // rows are added.
            listAlarm.BeginUpdate();
            listAlarm.Items.Clear();
            for (int i = 0; i < alamStrs.Length; i++)
            {
                string[] temps = alamStrs[i].Split('|');
                // Records with fewer than six fields, such as the empty piece after a trailing
                // '@', are skipped.
                if (temps.Length > 5)
                {
                    string tag = temps[2].Trim().ToUpper();
                    // Because ack starts at 0, the row reads 未确认 unless the read sets it to 1 or
                    // more.
                    float ack = 0;
                    m_pointlib.POgs_getrealnew(tag + ".PVALDB", -1, ref ack);
                    ListViewItem item = new ListViewItem(new string[] {
                        temps[0], temps[2], temps[3], temps[4], temps[5], ack < 1 ? "未确认" : "已确认" });
                    if (ack >= 1)
                    {
                        // Acknowledged rows turn yellow against the list's red text.
                        item.ForeColor = System.Drawing.Color.Yellow;
                    }
                    listAlarm.Items.Add(item);
                }
            }
            listAlarm.EndUpdate();
        }

        private void bu_confirm_Click(object sender, EventArgs e)
        {
            if (m_pointlib == null)
                return;
            string alamString = null;
            m_pointlib.ALAMGetCurrentAlam(out alamString);
            string[] alamStrs = alamString.Split('@');
            for (int i = 0; i < alamStrs.Length; i++)
            {
                string[] temps = alamStrs[i].Split('|');
                // Blank tags are also skipped here, so no write goes to a bare ".PVALDB".
                if (temps.Length > 5 && temps[2].Trim() != "")
                {
                    m_pointlib.POgs_setreal(temps[2].Trim().ToUpper() + ".PVALDB", 1f, -1);
                }
            }
            // Refreshing right away shows the new states without waiting for the next tick.
            RefreshAlarms();
        }
    }
}
