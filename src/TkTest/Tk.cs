/*
 * Holds the state of one quiz in static fields shared by the whole program. OpenHtmlFile loads the
 * right answers, either from a string or from a file named after the quiz plus .bin, and sets the
 * state to Ready. Callers then fill s_arrUserAnswer and set the state to Test. Submit compares the
 * answers one by one, counts the matches and records which question numbers were right or left
 * blank. Answer lists are joined with and split on '|'.
 */
using System;
using System.Text;
using System.Collections;
using System.Windows.Forms;

namespace TkTest
{
   internal class Tk
    {
       //定义公有属性、方法
       public static TEST_STATE s_TestState = TEST_STATE.None;       
       public static string s_strTitle = "思考题";       
       //保存对应的答案
       public static string[] s_arrUserAnswer = null;
       public static string[] s_arrRightAnswer = null;       
       public static string s_strFileName;
       public static int s_nNums;//记录总共有多少题
       /// <summary>
       /// Filled by Submit with 1-based question numbers.
       /// </summary>
       public static ArrayList UserAnswerid = null;//答对的题的id
       public static ArrayList Undoid = null;//未做的题的id
       //静态构造函数
       static Tk()
       {
           Init();
       }
       /// <summary>
       /// Clears the answer arrays, the question count and the state, but leaves s_strFileName,
       /// UserAnswerid and Undoid as they are.
       /// </summary>
       public static void Init()
       {
           s_nNums = 0;           
           s_TestState = TEST_STATE.None;
           s_arrUserAnswer = null;
           s_arrRightAnswer = null;
       }
       public static void OpenHtmlFile(string strFile, string strAnswer)
       {
           s_strFileName = strFile;
           string tmp_answer = strAnswer;
           // Trailing separators are removed so a final '|' does not produce an empty last answer.
           tmp_answer = tmp_answer.TrimEnd(new char[] { '|' });
           s_arrRightAnswer = tmp_answer.Split(new char[] { '|' });
           int nAnswer;
           string tmp_answer2;
           for (int i = 0; i < s_arrRightAnswer.Length; i++)
           {
               // Each stored answer is an octal number. It is rewritten in binary with the leading
               // 1 bit dropped; for example, "15" is 13, binary 1101, stored as 101. A non-octal
               // entry makes Convert.ToInt32 throw.
               nAnswer = Convert.ToInt32(s_arrRightAnswer[i],8);
               tmp_answer2 = Convert.ToString(nAnswer,2);
               s_arrRightAnswer[i] = tmp_answer2.Substring (1,tmp_answer2.Length-1);
           }
           s_nNums = s_arrRightAnswer.Length;
           s_TestState = TEST_STATE.Ready;
           
       }
       //打开思考题文件，从文件中读出正确答案与文件名,适用于打开独立文件包的情况
         public static void OpenHtmlFile(string strFile)
       {
           s_strFileName = strFile;           
           // The answer file sits next to the quiz, with .bin appended to the full file name.
           string strAnsFile = strFile + ".bin";
           //判断文件是否存在
           if ( !System.IO.File.Exists(strAnsFile))
           {
               // On a missing answer file, the state returns to None and the file name is cleared,
               // but any previously loaded right answers remain.
               s_TestState = TEST_STATE.None;
               s_strFileName = string.Empty;
               System.Windows.Forms.MessageBox.Show("答案文件不存在!" ,"提示");               
           }
           else
         {
          // The file is read as GB2312 text and then decoded exactly like the string overload.
          System.Text.Encoding coding = System.Text.Encoding.GetEncoding("gb2312");
           string tmp_answer = System.IO.File.ReadAllText(strAnsFile, coding);
           tmp_answer = tmp_answer.TrimEnd(new char[] { '|' });
           s_arrRightAnswer = tmp_answer.Split(new char[] { '|' });
           int nAnswer;
           string tmp_answer2;
           for (int i = 0; i < s_arrRightAnswer.Length; i++)
           {
               nAnswer = Convert.ToInt32(s_arrRightAnswer[i],8);
               tmp_answer2 = Convert.ToString(nAnswer,2);
               s_arrRightAnswer[i] = tmp_answer2.Substring (1,tmp_answer2.Length-1);
           }
           s_nNums = s_arrRightAnswer.Length;
           s_TestState = TEST_STATE.Ready;
           }
       }

       //获取正确的答案
       public static string GetRightAnswer()
       {
           string tmp_str = string.Empty;

           // s_arrRightAnswer must already be loaded, since its length is read here.
           int n = s_arrRightAnswer.Length;
           for (int i = 0; i < n; ++i)
           {
               tmp_str = tmp_str + s_arrRightAnswer[i] + "|";
           }
           tmp_str = tmp_str.TrimEnd(new char[] { '|' });
           return tmp_str;
       }
       //获取用户答案
       public static string GetUserAnswer()
       {
           string tmp_str = string.Empty;
           if (s_arrUserAnswer == null)
               return tmp_str;

           // Joins the first s_nNums user answers, so the user array must hold at least that many
           // entries.
           for (int i = 0; i < s_nNums; ++i)
           {
               tmp_str = tmp_str + s_arrUserAnswer[i] + "|";
           }
           tmp_str = tmp_str.TrimEnd(new char[] { '|' });
           return tmp_str;
       }
       //用户点击确认提交按钮
       public static int Submit()
       {
           int nRight = -1;
           // Only a test in progress can be submitted; any other state returns -1 with nothing
           // changed.
           if (s_TestState != TEST_STATE.Test)
               return nRight;

           // The state becomes Submit before the length check, so a mismatched answer set still
           // ends the test.
           s_TestState = TEST_STATE.Submit;
          
           //比较用户答案和正确答案


           int n = s_nNums;
           if ( n != s_arrUserAnswer.Length)
           {
               System.Windows.Forms.MessageBox.Show("试题数目不同，不是一套题!");
               return nRight;
           }
           nRight = 0;
           UserAnswerid = new ArrayList(s_nNums);
           Undoid = new ArrayList(s_nNums);
           for (int i = 0; i < n; ++i)
           {
               // A question counts as unanswered when its user answer has no '1'; for example, 000
               // against 010 goes to Undoid. A wrong answer that contains a 1 is recorded in
               // neither list.
               if (s_arrUserAnswer[i].Equals(s_arrRightAnswer[i]))
               {
                   nRight++;
                   UserAnswerid.Add(i + 1);

               }
               else if (!s_arrUserAnswer[i].Contains("1"))
               {
                   Undoid.Add(i + 1);
               }
           }
           
           return nRight;
       }
    }
}
