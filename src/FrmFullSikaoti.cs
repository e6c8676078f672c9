/*
 * Shows every thinking question of the paper at once from the main window's browser, with the base
 * form's bottom panel hidden. Each question k is graded through the base class's GetAnswer and
 * IsRight. GetCurrentScore also stores the student's answers in TkTest.Tk.s_arrUserAnswer.
 */
using System;
using System.Windows.Forms;

namespace IxreVio
{
    /// <summary>
    /// 思考题考试的整张试卷：全部题目和答题卡，铺满主窗口。没有提交按钮：
    /// 学员用菜单“进入下一题”/“提前交卷”交卷，主窗口那时取 GetCurrentScore。
    /// </summary>
    public class FrmFullSikaoti : FrmSikaoti
    {
        /// <summary>
        /// 主窗口里已读完试卷的浏览器
        /// </summary>
        public WebBrowser m_allsikaoti = null;

        public FrmFullSikaoti()
        {
            pnlbottom.Visible = false;
            this.Load += new EventHandler(this.FrmFullSikaoti_Load);
        }

        private void FrmFullSikaoti_Load(object sender, EventArgs e)
        {
            ShowSikaoti(m_allsikaoti, false);
        }

        /// <summary>
        /// 百分制成绩：答对题数 / 总题数 × 100（没有题目时为 0）
        /// </summary>
        public float GetCurrentScore()
        {
            if (m_index == null || m_index.Length == 0) return 0f;

            int right = 0;
            // Replaces any earlier answer array with one sized to this paper.
            TkTest.Tk.s_arrUserAnswer = new string[m_index.Length];
            for (int k = 0; k < m_index.Length; k++)
            {
                TkTest.Tk.s_arrUserAnswer[k] = GetAnswer(k);
                if (IsRight(k)) right++;
            }
            // Multiplying first keeps the division in float: 7 right of 10 gives 70.
            return 100.0f * right / m_index.Length;
        }

        /// <summary>
        /// 各题成绩，同 FrmExamSikaoti："思考题" 一行，再每题一行 "题号;学员答案;正确答案;得分"，答案为选项字母
        /// </summary>
        public string GetPFScore()
        {
            string result = "思考题\r\n";
            for (int k = 0; m_index != null && k < m_index.Length; k++)
            {
                // m_index holds 1-based question numbers, hence the "- 1" when reading the right
                // answer.
                result += m_index[k].ToString() + ";" + Letters(GetAnswer(k)) + ";"
                    + Letters(TkTest.Tk.s_arrRightAnswer[m_index[k] - 1]) + ";" + (IsRight(k) ? "1" : "0") + "\r\n";
            }
            return result;
        }

        /// <summary>
        /// Turns a string of '0'/'1' option flags into letters: "0101" gives "BD"; any other
        /// character is skipped.
        /// </summary>
        private static string Letters(string answer)
        {
            string letters = "";
            for (int j = 0; j < answer.Length; j++)
            {
                if (answer[j] == '1') letters += ((char)(65 + j)).ToString();
            }
            return letters;
        }
    }
}
