/*
 * Builds an answer card of check boxes for one, several or all questions of the paper at
 * m_strWorkPath, points the embedded browser at that paper, and grades the card when it is
 * submitted. Option counts and correct answers come from TkTest.Tk.s_arrRightAnswer, indexed by
 * question number minus one, so that array must be loaded before MakeCard runs. Only the show-all
 * overload loads it when it is null. MakeCard fills m_index and m_boxes together, and GetAnswer,
 * IsRight and btnsubmit_Click read them in parallel by row k. Submitting stores scores in the
 * SKTPINGFEN table when present, and in show-all mode also passes the answers to TkTest.Tk.Submit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace IxreVio
{
    /// <summary>
    /// 思考题窗口：显示思考题试卷（m_strWorkPath，即 sikaoti\思考题.htm）中的一道、几道或全部题目，
    /// 学员在右边的答题卡上勾选答案，“提交”后判分。
    ///
    /// 试卷是普通 HTML，第 n 题（从 1 起，与答案文件 .htm.bin 的第 n 项对应）从锚点
    /// &lt;a name="qn"&gt; 开始，选项依次为 A、B、C…；每题的选项数取自 TkTest.Tk 读入的正确答案
    /// （一位一个选项，'1' 为应选）。Mono 下浏览器可能什么也不显示，答题卡和判分照常工作。
    /// </summary>
    public class FrmSikaoti : Form
    {
        private System.ComponentModel.IContainer components = null;
        protected WebBrowser websikaoti;
        protected Panel pnlcard;
        protected Panel pnlbottom;
        private Button btnsubmit;
        private Button btnclose;
        private Label lblresult;

        public string m_strWorkPath = "";
        /// <summary>
        /// 思考题数据；提交时把所显示各题的得分写入它的 SKTPINGFEN 表（Value）
        /// </summary>
        public DataSet m_sikaoti = null;

        protected int[] m_index = null;                     //显示的题号
        /// <summary>
        /// One array per card row: row k belongs to question m_index[k], and box j is the option
        /// lettered (char)(65 + j), so j = 0 is 'A'.
        /// </summary>
        protected List<CheckBox[]> m_boxes = new List<CheckBox[]>();
        /// <summary>
        /// Set true only by the show-all overload; it decides whether submit grades through
        /// TkTest.Tk.Submit or counts locally.
        /// </summary>
        private bool m_ball = false;                         //显示全部题目（判分）

        public FrmSikaoti()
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
            this.websikaoti = new System.Windows.Forms.WebBrowser();
            this.pnlcard = new System.Windows.Forms.Panel();
            this.pnlbottom = new System.Windows.Forms.Panel();
            this.btnsubmit = new System.Windows.Forms.Button();
            this.btnclose = new System.Windows.Forms.Button();
            this.lblresult = new System.Windows.Forms.Label();
            this.pnlbottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // websikaoti
            // 
            this.websikaoti.Dock = System.Windows.Forms.DockStyle.Fill;
            this.websikaoti.MinimumSize = new System.Drawing.Size(20, 20);
            this.websikaoti.Name = "websikaoti";
            this.websikaoti.TabIndex = 0;
            this.websikaoti.WebBrowserShortcutsEnabled = false;
            // 
            // pnlcard
            // 
            this.pnlcard.AutoScroll = true;
            this.pnlcard.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlcard.Name = "pnlcard";
            this.pnlcard.Size = new System.Drawing.Size(280, 400);
            this.pnlcard.TabIndex = 1;
            // 
            // pnlbottom
            // 
            this.pnlbottom.Controls.Add(this.lblresult);
            this.pnlbottom.Controls.Add(this.btnclose);
            this.pnlbottom.Controls.Add(this.btnsubmit);
            this.pnlbottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlbottom.Name = "pnlbottom";
            this.pnlbottom.Size = new System.Drawing.Size(640, 36);
            this.pnlbottom.TabIndex = 2;
            // 
            // btnsubmit
            // 
            this.btnsubmit.Location = new System.Drawing.Point(8, 6);
            this.btnsubmit.Name = "btnsubmit";
            this.btnsubmit.Size = new System.Drawing.Size(75, 24);
            this.btnsubmit.TabIndex = 0;
            this.btnsubmit.Text = "提交";
            this.btnsubmit.Click += new System.EventHandler(this.btnsubmit_Click);
            // 
            // btnclose
            // 
            this.btnclose.Location = new System.Drawing.Point(90, 6);
            this.btnclose.Name = "btnclose";
            this.btnclose.Size = new System.Drawing.Size(75, 24);
            this.btnclose.TabIndex = 1;
            this.btnclose.Text = "关闭";
            this.btnclose.Click += new System.EventHandler(this.btnclose_Click);
            // 
            // lblresult
            // 
            this.lblresult.AutoSize = true;
            this.lblresult.Location = new System.Drawing.Point(180, 11);
            this.lblresult.Name = "lblresult";
            this.lblresult.TabIndex = 2;
            // 
            // FrmSikaoti
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(640, 436);
            this.Controls.Add(this.websikaoti);
            this.Controls.Add(this.pnlcard);
            this.Controls.Add(this.pnlbottom);
            this.Name = "FrmSikaoti";
            this.Text = "思考题";
            this.pnlbottom.ResumeLayout(false);
            this.pnlbottom.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// AD500 操作站的样式：无边框、无标题栏，占满父窗口的工作区
        /// </summary>
        public void InitForAD500()
        {
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.None;
        }

        /// <summary>
        /// 显示第 index 题（web 是主窗口里已读完试卷的浏览器；本窗口自己按 m_strWorkPath 打开试卷）
        /// </summary>
        public void ShowSikaoti(WebBrowser web, int index)
        {
            ShowSikaoti(web, new int[] { index });
        }

        /// <summary>
        /// 显示 index 中的各题，试卷定位到第一题
        /// </summary>
        public void ShowSikaoti(WebBrowser web, int[] index)
        {
            // Reset so that a later submit counts the shown questions locally instead of calling
            // Tk.Submit.
            m_ball = false;
            MakeCard(index);

            UriBuilder ub = new UriBuilder(new Uri(m_strWorkPath));
            // The browser jumps to the first listed question: for index {3, 5} the fragment is
            // "q3". new Uri throws on a relative path, so m_strWorkPath must be absolute.
            ub.Fragment = "q" + index[0].ToString();
            websikaoti.Navigate(ub.Uri);
        }

        /// <summary>
        /// 显示全部题目供判分；bshowanswer 为 true 时答题卡上勾好正确答案
        /// </summary>
        public void ShowSikaoti(WebBrowser web, bool bshowanswer)
        {
            //判分时试卷可能还没有读过
            if (TkTest.Tk.s_arrRightAnswer == null)
            {
                // Loads the paper and sets the test state only when no correct answers are loaded
                // yet.
                TkTest.Tk.OpenHtmlFile(m_strWorkPath);
                TkTest.Tk.s_TestState = TkTest.TEST_STATE.Test;
            }

            m_ball = true;
            // Numbers the questions from 1 to s_nNums. For s_nNums = 3 this gives {1, 2, 3}, so
            // row k is question k + 1.
            int[] index = new int[TkTest.Tk.s_nNums];
            for (int i = 0; i < index.Length; i++)
            {
                index[i] = i + 1;
            }
            MakeCard(index);

            if (bshowanswer)
            {
                for (int k = 0; k < m_index.Length; k++)
                {
                    string right = TkTest.Tk.s_arrRightAnswer[m_index[k] - 1];
                    for (int j = 0; j < m_boxes[k].Length; j++)
                    {
                        // A correct answer of "0101" checks B and D and clears A and C.
                        m_boxes[k][j].Checked = right[j] == '1';
                    }
                }
            }

            // No fragment here, so the paper opens at its top.
            websikaoti.Navigate(new Uri(m_strWorkPath));
        }

        /// <summary>
        /// 答题卡：每题一行“第n题”和选项 A、B、C…
        /// </summary>
        protected void MakeCard(int[] index)
        {
            m_index = index;
            // Both lists are cleared together so that rows and check-box arrays stay aligned when
            // the card is rebuilt.
            m_boxes.Clear();
            pnlcard.Controls.Clear();
            for (int k = 0; k < index.Length; k++)
            {
                // Rows are 28 px apart: k = 2 sits at y = 64, with its label 4 px lower to line up
                // with the boxes.
                int y = 8 + 28 * k;
                Label lbl = new Label();
                lbl.AutoSize = true;
                lbl.Text = "第" + index[k].ToString() + "题";
                lbl.Location = new Point(8, y + 4);
                pnlcard.Controls.Add(lbl);

                // The number of options is the length of the correct-answer string, so a
                // four-character answer gives A to D.
                int count = TkTest.Tk.s_arrRightAnswer[index[k] - 1].Length;
                CheckBox[] boxes = new CheckBox[count];
                for (int j = 0; j < count; j++)
                {
                    boxes[j] = new CheckBox();
                    boxes[j].Text = ((char)(65 + j)).ToString();
                    boxes[j].AutoSize = true;
                    // Boxes are 44 px apart starting at x = 70, so C (j = 2) sits at x = 158.
                    boxes[j].Location = new Point(70 + 44 * j, y);
                    pnlcard.Controls.Add(boxes[j]);
                }
                m_boxes.Add(boxes);
            }
        }

        /// <summary>
        /// 答题卡第 k 行的答案，格式同正确答案（一位一个选项，'1' 为已选）
        /// </summary>
        protected string GetAnswer(int k)
        {
            string answer = "";
            foreach (CheckBox c in m_boxes[k])
            {
                // With A and C checked out of four boxes the result is "1010", the same format as
                // s_arrRightAnswer.
                answer += c.Checked ? "1" : "0";
            }
            return answer;
        }

        /// <summary>
        /// 答题卡第 k 行是否答对
        /// </summary>
        protected bool IsRight(int k)
        {
            // Exact string match: checking only some of the correct options, or one extra, counts
            // as wrong.
            return GetAnswer(k) == TkTest.Tk.s_arrRightAnswer[m_index[k] - 1];
        }

        private void btnsubmit_Click(object sender, EventArgs e)
        {
            //出过的思考题（评分表 SKTPINGFEN 的行）记下得分，单题和全部题目都一样
            int right = 0;
            for (int k = 0; k < m_index.Length; k++)
            {
                bool ok = IsRight(k);
                if (ok) right++;

                // Without the table, or with m_sikaoti null, nothing is stored. Every row whose
                // SKTID text equals the question number gets its PFPoints on a right answer and 0
                // otherwise.
                if (m_sikaoti != null && m_sikaoti.Tables.Contains("SKTPINGFEN"))
                {
                    foreach (DataRow row in m_sikaoti.Tables["SKTPINGFEN"].Rows)
                    {
                        if (row["SKTID"].ToString() == m_index[k].ToString())
                        {
                            row["Value"] = ok ? row["PFPoints"] : 0;
                        }
                    }
                }
            }
            if (m_ball)
            {
                //全部题目：交给 Tk 判分
                TkTest.Tk.s_arrUserAnswer = new string[m_index.Length];
                // Slot k holds question k + 1, because show-all numbers the rows from 1.
                for (int k = 0; k < m_index.Length; k++)
                {
                    TkTest.Tk.s_arrUserAnswer[k] = GetAnswer(k);
                }
                // Tk.Submit's count replaces the local one. A negative result returns before the
                // button is disabled, so the card can be submitted again.
                right = TkTest.Tk.Submit();
                if (right < 0) return;
                lblresult.Text = "答对 " + right.ToString() + " 题，未做 " + TkTest.Tk.Undoid.Count.ToString()
                    + " 题，共 " + TkTest.Tk.s_nNums.ToString() + " 题";
            }
            else
            {
                lblresult.Text = "答对 " + right.ToString() + " 题，共 " + m_index.Length.ToString() + " 题";
            }
            // Only this class can reach btnsubmit, so after one graded submit the card cannot be
            // submitted again for the life of the form.
            btnsubmit.Enabled = false;
        }

        private void btnclose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
