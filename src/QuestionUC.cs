/*
 * Shows one exam question as read-only text with its option check boxes in a row below, and scores
 * the trainee's ticks against the stored answer. The caller fills ID, Question, Answer and
 * Selections, sizes the control, then calls LoadBlankUrl; GetScorce and GetPFScorce each rebuild
 * the trainee's answer from the boxes' checked state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace IxreVio
{
    /// <summary>
    /// 考试思考题的一道题：题目文字加选项勾选框（Selections，由 FrmExamSikaoti 按 A、B、C… 建好）。
    /// Answer 为正确选项的字母，按字母顺序连写，例如 "AC"。
    /// </summary>
    public class QuestionUC : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private TextBox txtquestion;

        public string Answer = "";
        public string Question = "";
        public int ID = 0;
        public int SelectCount = 0;
        public List<CheckBox> Selections = new List<CheckBox>();

        public QuestionUC()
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
            this.txtquestion = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // txtquestion
            // 
            this.txtquestion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.txtquestion.BackColor = System.Drawing.SystemColors.Window;
            this.txtquestion.Location = new System.Drawing.Point(8, 8);
            this.txtquestion.Multiline = true;
            this.txtquestion.Name = "txtquestion";
            this.txtquestion.ReadOnly = true;
            this.txtquestion.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtquestion.Size = new System.Drawing.Size(384, 200);
            this.txtquestion.TabIndex = 0;
            // 
            // QuestionUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtquestion);
            this.Name = "QuestionUC";
            this.Size = new System.Drawing.Size(400, 250);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// 显示题目：清空题目区写入本题文字（纯文本，不经浏览器，Mono 下也能显示），
        /// 选项框排在题目下面一行。在设好控件大小后调用。
        /// </summary>
        public void LoadBlankUrl()
        {
            txtquestion.Size = new Size(this.Width - 16, this.Height - 50);
            txtquestion.Text = ID.ToString() + "．" + Question;
            for (int i = 0; i < Selections.Count; i++)
            {
                // Ticks are cleared, so calling this again resets the trainee's choice.
                Selections[i].Checked = false;
                Selections[i].AutoSize = true;
                // Each box sits 60 px right of the previous one and 34 px above the bottom edge,
                // inside the 50 px the text box leaves free.
                Selections[i].Location = new Point(8 + 60 * i, this.Height - 34);
                Selections[i].Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
                this.Controls.Add(Selections[i]);
            }
        }

        /// <summary>
        /// 学员所选选项的字母，按顺序连写
        /// </summary>
        private string GetUserAnswer()
        {
            string answer = "";
            foreach (CheckBox c in Selections)
            {
                if (c.Checked) answer += c.Text;
            }
            return answer;
        }

        /// <summary>
        /// 答对为 1，否则为 0
        /// </summary>
        public int GetScorce()
        {
            // Checked box texts are joined in list order and compared with the trimmed,
            // upper-cased Answer; for example, " ac" matches when boxes A and C are ticked.
            return GetUserAnswer() == Answer.Trim().ToUpper() ? 1 : 0;
        }

        /// <summary>
        /// 本题成绩一行："题号;学员答案;正确答案;得分"
        /// </summary>
        public string GetPFScorce()
        {
            // Answer is written as stored, not trimmed or upper-cased.
            return ID.ToString() + ";" + GetUserAnswer() + ";" + Answer + ";" + GetScorce().ToString() + "\r\n";
        }
    }
}
