/*
 * Scores a trainee against an ordered list of steps. LoadPingfen parses the scoring file into
 * m_steps and starts a one-second timer. Each tick reads the values of the pending steps from
 * m_pointlib and passes a met condition to Reach, which settles that step and any earlier pending
 * ones and raises OnPFInformation. ShowSteps redraws the label and list after each change, and
 * GetScore, GetPFScores and TotalScore read the same step states. SavePingfen/ReadPingfen and
 * GetPingfenBuf/SetPingfenBuf carry those states across snapshots and between stations, and the
 * two pause flags stop evaluation without stopping the score display.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using NetWorkingLib;

namespace IxreVio
{
    /// <summary>
    /// 评分窗口：按培训项目的评分文件，随模型运行给学员的操作打分。
    ///
    /// 评分文件 W TEACHSYS\&lt;PingfenName&gt;（GB2312 文本），每行一个步骤，空行跳过：
    ///     步骤说明;条件;分值;相关知识
    /// 条件为 位号.属性&gt;数值 或 位号.属性&lt;数值，例如 FIC101.SP&gt;50、XV103.PV&gt;0.5，
    /// 位号.属性 原样交给 IATLib.POgs_getrealnew 读取。相关知识是给 OnCommand 的命令，可为空。
    ///
    /// 步骤按文件顺序排列。计时器每秒检查一次尚未判定的步骤：条件成立的步骤为“完成”，得其分值；
    /// 一个步骤完成时，排在它前面而还未完成的步骤判为“漏做”，不得分。每判定一个步骤发出一次
    /// OnPFInformation：完成 infotype 1，漏做 infotype 0（错误）。
    /// 总分 = 完成步骤的分值之和 + 思考题评分表 SKTPINGFEN 的 Value 之和（m_sikaoti_pointdata）。
    ///
    /// 快门的 .pf 文件：每行一个步骤的状态（0 未判定，1 完成，2 漏做）。
    /// 联合操作的评分缓冲：m_lbuf 是完成步骤的位图（第 i 步为第 i 位，最多 32 步），m_lsize 是步骤数；
    /// 漏做由完成位图按顺序规则推出。
    /// </summary>
    public class FrmPingfen : Form
    {
        /// <summary>
        /// One parsed line of the scoring file. After LoadPingfen only state changes, and only
        /// Reach and ReadPingfen change it.
        /// </summary>
        private class PFStep
        {
            public string text;
            /// <summary>
            /// Passed unchanged to POgs_getrealnew, for example "FIC101.SP".
            /// </summary>
            public string point;
            /// <summary>
            /// The first '&gt;' or '&lt;' found in the condition. Comparisons are strict, so a
            /// value equal to the threshold does not complete the step.
            /// </summary>
            public char op;
            public float value;
            public float score;
            public string knowledge;
            public int state;          //0:未判定 1:完成 2:漏做
        }

        private System.ComponentModel.IContainer components = null;
        private Label lblscore;
        private ListView lvsteps;
        private ColumnHeader colstep;
        private ColumnHeader colscore;
        private ColumnHeader colstate;
        private Timer pftimer;

        public event PFInfomationDelegate OnPFInformation;
        /// <summary>
        /// Carries a step's knowledge command to the listener when the user double-clicks that step
        /// in the list.
        /// </summary>
        public event MessageReceiveHandler ReceiveMessage;

        public string ProjectPath = "";
        public string m_workpath = "";
        /// <summary>
        /// Source of live point values. While it is null, the timer still refreshes the score label
        /// but evaluates no step.
        /// </summary>
        public ATLIB32Lib.IATLib m_pointlib = null;
        /// <summary>
        /// 思考题数据（SKTPINGFEN 表的 Value 计入总分）
        /// </summary>
        public DataSet m_sikaoti_pointdata = null;
        /// <summary>
        /// 主窗口是否允许显示评分窗口
        /// </summary>
        public bool isvisible = false;
        /// <summary>
        /// 已有成绩：有步骤被判定后为 true（主窗口释放点库时置 false），或思考题评分表 SKTPINGFEN 有题。
        /// </summary>
        public bool Valid
        {
            get
            {
                // Example: no step settled but SKTPINGFEN has 2 rows gives true, so GetScore shows
                // their sum instead of "no score".
                return m_valid || (m_sikaoti_pointdata != null && m_sikaoti_pointdata.Tables.Contains("SKTPINGFEN")
                    && m_sikaoti_pointdata.Tables["SKTPINGFEN"].Rows.Count > 0);
            }
            set { m_valid = value; }
        }
        private bool m_valid = false;
        /// <summary>
        /// 主窗口正在关闭；否则关闭本窗口只是最小化，评分继续。
        /// </summary>
        public bool is_main_close = false;
        /// <summary>
        /// 联合操作评分缓冲：完成步骤位图与步骤数
        /// </summary>
        public int m_lbuf = 0;
        /// <summary>
        /// SetPingfenBuf only uses bits below m_lsize, below the local step count and below 32.
        /// </summary>
        public int m_lsize = 0;

        private List<PFStep> m_steps = new List<PFStep>();
        private string m_studentname = "";
        private bool m_bpausepf = false;     //模型冻结
        private bool m_bpausekm = false;     //读快门

        public FrmPingfen()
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblscore = new System.Windows.Forms.Label();
            this.lvsteps = new System.Windows.Forms.ListView();
            this.colstep = new System.Windows.Forms.ColumnHeader();
            this.colscore = new System.Windows.Forms.ColumnHeader();
            this.colstate = new System.Windows.Forms.ColumnHeader();
            this.pftimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // lblscore
            // 
            this.lblscore.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblscore.Name = "lblscore";
            this.lblscore.Size = new System.Drawing.Size(420, 24);
            this.lblscore.TabIndex = 0;
            this.lblscore.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lvsteps
            // 
            this.lvsteps.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colstep,
            this.colscore,
            this.colstate});
            this.lvsteps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvsteps.FullRowSelect = true;
            this.lvsteps.MultiSelect = false;
            this.lvsteps.Name = "lvsteps";
            this.lvsteps.TabIndex = 1;
            this.lvsteps.View = System.Windows.Forms.View.Details;
            this.lvsteps.DoubleClick += new System.EventHandler(this.lvsteps_DoubleClick);
            // 
            // colstep
            // 
            this.colstep.Text = "步骤";
            this.colstep.Width = 260;
            // 
            // colscore
            // 
            this.colscore.Text = "分值";
            this.colscore.Width = 60;
            // 
            // colstate
            // 
            this.colstate.Text = "状态";
            this.colstate.Width = 70;
            // 
            // pftimer
            // 
            this.pftimer.Interval = 1000;
            this.pftimer.Tick += new System.EventHandler(this.pftimer_Tick);
            // 
            // FrmPingfen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(420, 300);
            this.Controls.Add(this.lvsteps);
            this.Controls.Add(this.lblscore);
            this.Name = "FrmPingfen";
            this.Text = "评分";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmPingfen_FormClosing);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 读评分文件并开始评分；文件不存在时没有步骤，成绩为 "no score"。
        /// </summary>
        public void LoadPingfen(string file)
        {
            // Evaluation stops while m_steps is rebuilt. Re-enabling the timer at the end restarts
            // the one-second count with every step pending and Valid false, so any earlier score
            // is discarded.
            pftimer.Enabled = false;
            m_steps.Clear();
            Valid = false;

            if (File.Exists(file))
            {
                // The same GB2312 encoding is used by SavePingfen and ReadPingfen for the .pf
                // files.
                foreach (string line in File.ReadAllLines(file, Encoding.GetEncoding("GB2312")))
                {
                    if (line.Trim() == "") continue;

                    // 读不懂的行（字段不足、条件没有 > 或 <、数值不是数）跳过，其余步骤照常评分
                    string[] items = line.Split(';');
                    if (items.Length < 3) continue;
                    PFStep step = new PFStep();
                    step.text = items[0].Trim();
                    string cond = items[1].Trim();
                    // Example: "A;XV103.PV>0.5;10" splits into 3 items and pos finds '>', giving
                    // point "XV103.PV", op '>', value 0.5, score 10 and empty knowledge.
                    // "A;FIC101.SP=50;10" has no '>' or '<' and is skipped.
                    int pos = cond.IndexOfAny(new char[] { '>', '<' });
                    // Both numbers are parsed before the step is added, so a skipped line leaves
                    // nothing in m_steps.
                    if (pos < 0 || !float.TryParse(cond.Substring(pos + 1).Trim(), out step.value)
                        || !float.TryParse(items[2].Trim(), out step.score)) continue;
                    step.point = cond.Substring(0, pos).Trim();
                    step.op = cond[pos];
                    step.knowledge = items.Length > 3 ? items[3].Trim() : "";
                    step.state = 0;
                    m_steps.Add(step);
                }
            }

            // With no file this still clears the list, and the label shows "no score" unless
            // SKTPINGFEN has rows.
            ShowSteps();
            pftimer.Enabled = true;
        }

        public void SetStudentInfo(string studentname)
        {
            m_studentname = studentname;
            // Redraws at once so the new name shows without waiting for the next tick.
            ShowSteps();
        }

        /// <summary>
        /// 当前总分；还没有判定任何步骤时为 "no score"。
        /// </summary>
        public string GetScore()
        {
            if (!Valid) return "no score";
            return TotalScore().ToString();
        }

        /// <summary>
        /// 逐项成绩：首行 "工艺题"，然后每步一行 "步骤说明;得分;分值"，
        /// 思考题每题一行 "思考题&lt;SKTID&gt;;得分;分值"。
        /// </summary>
        public string GetPFScores()
        {
            StringBuilder sb = new StringBuilder("工艺题\r\n");
            foreach (PFStep step in m_steps)
            {
                // Pending and missed steps both report 0 earned next to their full value, for
                // example "text;0;10" for a missed 10-point step.
                sb.Append(step.text + ";" + (step.state == 1 ? step.score : 0f).ToString() + ";" + step.score.ToString() + "\r\n");
            }
            if (m_sikaoti_pointdata != null && m_sikaoti_pointdata.Tables.Contains("SKTPINGFEN"))
            {
                foreach (DataRow row in m_sikaoti_pointdata.Tables["SKTPINGFEN"].Rows)
                {
                    // The earned value comes straight from the Value column, the same column
                    // TotalScore adds up.
                    sb.Append("思考题" + row["SKTID"].ToString() + ";" + row["Value"].ToString() + ";" + row["PFPoints"].ToString() + "\r\n");
                }
            }
            return sb.ToString();
        }

        //模型冻结时暂停评分
        public void PausePF()
        {
            // The freeze flag and the snapshot flag are independent. pftimer_Tick evaluates only
            // when both are clear, so resuming after a freeze while a snapshot is still loading
            // keeps scoring paused.
            m_bpausepf = true;
        }

        public void ResumePF()
        {
            m_bpausepf = false;
        }

        //读快门时暂停评分
        public void PausePinfen()
        {
            m_bpausekm = true;
        }

        public void ContinuePinfen()
        {
            m_bpausekm = false;
        }

        /// <summary>
        /// 存快门时保存各步骤状态
        /// </summary>
        public void SavePingfen(string file)
        {
            StringBuilder sb = new StringBuilder();
            foreach (PFStep step in m_steps)
            {
                // One line per step in list order. ReadPingfen pairs the lines back by position,
                // so a .pf file only fits the step list it was saved from.
                sb.Append(step.state.ToString() + "\r\n");
            }
            File.WriteAllText(file, sb.ToString(), Encoding.GetEncoding("GB2312"));
        }

        /// <summary>
        /// 读快门时恢复各步骤状态（没有 .pf 的快门保持当前成绩）
        /// </summary>
        public void ReadPingfen(string file)
        {
            if (!File.Exists(file)) return;

            string[] lines = File.ReadAllLines(file, Encoding.GetEncoding("GB2312"));
            // Valid is rebuilt from the restored states and ends true only if some step is
            // non-zero.
            Valid = false;
            for (int i = 0; i < m_steps.Count; i++)
            {
                // A file shorter than the step list leaves the remaining steps pending, and extra
                // lines are ignored. Example: lines "1" and "2" with 3 steps give done, missed,
                // pending.
                m_steps[i].state = i < lines.Length ? int.Parse(lines[i].Trim()) : 0;
                if (m_steps[i].state != 0) Valid = true;
            }
            ShowSteps();
        }

        /// <summary>
        /// 把完成步骤打包到 m_lbuf / m_lsize（联合操作服务器）
        /// </summary>
        public void GetPingfenBuf()
        {
            // Example: states done, missed, done give buf 0b101 = 5 and m_lsize 3. Missed steps
            // carry no bit because the receiver derives them. Steps from index 32 on have no bit.
            int buf = 0;
            for (int i = 0; i < m_steps.Count && i < 32; i++)
            {
                if (m_steps[i].state == 1) buf |= 1 << i;
            }
            m_lbuf = buf;
            m_lsize = m_steps.Count;
        }

        /// <summary>
        /// 按 m_lbuf / m_lsize 判定服务器已完成的步骤（联合操作工作站）
        /// </summary>
        public void SetPingfenBuf()
        {
            // Set bits are replayed through Reach in ascending order. With m_lbuf 5 and m_lsize 3,
            // step 0 completes, then Reach(2) marks step 1 missed. Steps already settled locally
            // are left alone, and each replayed step raises OnPFInformation like a local one.
            for (int i = 0; i < m_steps.Count && i < m_lsize && i < 32; i++)
            {
                if (m_steps[i].state == 0 && (m_lbuf & (1 << i)) != 0)
                {
                    Reach(i);
                }
            }
            ShowSteps();
        }

        private void pftimer_Tick(object sender, EventArgs e)
        {
            //思考题判分不经过步骤，成绩随计时器刷新
            ShowScore();
            // Evaluation is skipped while paused or without a point library, but the label was
            // already refreshed above.
            if (m_bpausepf || m_bpausekm || m_pointlib == null) return;

            bool changed = false;
            // Steps are scanned in list order within one tick. Example: if steps 0 and 2 are met
            // and step 1 is not, step 0 completes, then Reach(2) marks step 1 missed in the same
            // tick.
            for (int i = 0; i < m_steps.Count; i++)
            {
                PFStep step = m_steps[i];
                // A settled step is never read again, so a missed step cannot later become done
                // even when its condition turns true.
                if (step.state != 0) continue;

                float value = 0;
                m_pointlib.POgs_getrealnew(step.point, -1, ref value);
                if ((step.op == '>' && value > step.value) || (step.op == '<' && value < step.value))
                {
                    Reach(i);
                    changed = true;
                }
            }
            // The list is redrawn only when a step was settled; the score label was refreshed at
            // the start of the tick.
            if (changed) ShowSteps();
        }

        /// <summary>
        /// 第 index 步完成；它前面未判定的步骤判为漏做
        /// </summary>
        private void Reach(int index)
        {
            // Only steps before index are touched, and pending steps after it stay open. Each
            // newly missed step raises its own event before the completion event.
            for (int j = 0; j < index; j++)
            {
                if (m_steps[j].state == 0)
                {
                    m_steps[j].state = 2;
                    if (OnPFInformation != null)
                        OnPFInformation("漏做：" + m_steps[j].text, m_steps[j].knowledge, 0);
                }
            }
            m_steps[index].state = 1;
            // Valid turns true on the first settled step, which switches GetScore from "no score"
            // to the sum.
            Valid = true;
            if (OnPFInformation != null)
                OnPFInformation("完成：" + m_steps[index].text + "（" + m_steps[index].score.ToString() + "分）", m_steps[index].knowledge, 1);
        }

        private float TotalScore()
        {
            // Example: done steps worth 10 and 5, a missed step worth 8, and one question with
            // Value 3 give 18.
            float total = 0;
            foreach (PFStep step in m_steps)
            {
                if (step.state == 1) total += step.score;
            }
            if (m_sikaoti_pointdata != null && m_sikaoti_pointdata.Tables.Contains("SKTPINGFEN"))
            {
                foreach (DataRow row in m_sikaoti_pointdata.Tables["SKTPINGFEN"].Rows)
                {
                    total += Convert.ToSingle(row["Value"]);
                }
            }
            return total;
        }

        private void ShowScore()
        {
            lblscore.Text = "学员：" + m_studentname + "    得分：" + GetScore();
        }

        private void ShowSteps()
        {
            ShowScore();

            lvsteps.BeginUpdate();
            // The whole list is rebuilt from m_steps, and BeginUpdate/EndUpdate stop it repainting
            // for each item.
            lvsteps.Items.Clear();
            foreach (PFStep step in m_steps)
            {
                ListViewItem item = new ListViewItem(step.text);
                item.SubItems.Add(step.score.ToString());
                item.SubItems.Add(step.state == 1 ? "完成" : (step.state == 2 ? "漏做" : ""));
                // The knowledge command is kept on the item so the double-click handler can read
                // it without indexing m_steps.
                item.Tag = step.knowledge;
                lvsteps.Items.Add(item);
            }
            lvsteps.EndUpdate();
        }

        /// <summary>
        /// 双击步骤：把它的相关知识命令交给主窗口执行
        /// </summary>
        private void lvsteps_DoubleClick(object sender, EventArgs e)
        {
            if (lvsteps.SelectedItems.Count == 0) return;
            string cmd = (string)lvsteps.SelectedItems[0].Tag;
            // A step without a knowledge command, or a form with no listener attached, does
            // nothing on double-click.
            if (cmd == "" || ReceiveMessage == null) return;

            ReceiveMessageEventArgs e1 = new ReceiveMessageEventArgs();
            // The command is wrapped as a MSGTYPE_MENU_CMD message with this form as sender.
            e1.MsgType = MSGTYPE.MSGTYPE_MENU_CMD;
            e1.Send_Station = 0;
            e1.Message = cmd;
            e1.Receiver_Station = -1;
            ReceiveMessage(this, e1);
        }

        private void FrmPingfen_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Unless the main window is closing, closing only minimizes this form and pftimer
            // keeps scoring. When the main window is closing, the timer is stopped so no tick runs
            // on a closing form.
            if (!is_main_close)
            {
                e.Cancel = true;
                this.WindowState = FormWindowState.Minimized;
            }
            else
            {
                pftimer.Enabled = false;
            }
        }
    }
}
