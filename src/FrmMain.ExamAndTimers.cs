/*
 * Runs the exam-session side of the main form: pausing and resuming through the chosen (block)
 * state, the exam countdown with its staged forced close, and menu visibility set by run mode,
 * exam flag and a per-position permission string. It also sends scores and point data to the
 * server, acknowledges and classifies alarms, reconnects to the server, enforces trial and
 * paid-time limits, and finds flow-chart files. RunMode, m_exampaer.m_examflag and
 * m_bwaittochangeexam are shared by most of these methods, along with mathtimer and examtimer.
 * BeginExam stops mathtimer and GotoExam restarts it once the exam is loaded. The examflag 1 pause
 * and the exam timeout set m_bwaittochangeexam, and while it is set CanUserOpenWindows refuses in
 * modes 3 and 4.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Net;
using NetWorkingLib;
using VoiceChat;
namespace IxreVio
{
    public partial class FrmMain : System.Windows.Forms.Form
    {

        /// <summary>
        /// Applies the chosen state to the timers, the scoring form and the server. BChosened and
        /// m_rightmenu.SetBolck change first, so they take effect even when a branch below returns
        /// early. RunMode 1 changes only local state: its resume branch tests RunMode != 1 inside
        /// RunMode == 1, so no status text is ever sent in that mode. A RunMode matching no branch
        /// changes only the flag and the menu.
        /// </summary>
        public void ChangeChosenMode(bool bchosen)
        {
            BChosened = bchosen;
            m_rightmenu.SetBolck(BChosened);
            if (BChosened == true)
            {
         
                if (RunMode == 1)
                {
                    if (m_connecthd == 1) SetStatus(2);
                    mathtimer.Enabled = false;

                    if (m_pingfenfrm != null)
                    {
                        m_pingfenfrm.PausePF();
                    }
                }
                else if ((RunMode == 3 || RunMode == 4) && m_exampaer.m_examflag == 3)
                {
                    // Returning when mathtimer is already stopped keeps a repeated pause from
                    // sending 暂停 and calling PausePF again.
                    if (mathtimer.Enabled == false) return;
                    mathtimer.Enabled = false;

                    if (m_pingfenfrm != null)
                    {
                        m_pingfenfrm.PausePF();
                    }

                    m_client.SendString("暂停", MSGTYPE.MSG_PLCERRSTR);
                    if (m_connecthd == 1) SetStatus(2);
                }
                else if ((RunMode == 3 || RunMode == 4) && m_exampaer.m_examflag == 1)
                {
                    // This pause needs both timers running and no change pending. Once the timeout
                    // has begun, mathtimer is off and m_bwaittochangeexam is set, so such an exam
                    // cannot be paused.
                    if (examtimer.Enabled == false) return;
                    if (mathtimer.Enabled == false) return;

                    if (m_bwaittochangeexam == true) return;

                    examtimer.Enabled = false;
                    mathtimer.Enabled = false;
                    // While this flag is set, CanUserOpenWindows returns false. The examflag 1
                    // resume branch clears it.
                    m_bwaittochangeexam = true;
                    if (m_pingfenfrm != null)
                    {
                        m_pingfenfrm.PausePF();
                    }

                    m_client.SendString("暂停", MSGTYPE.MSG_PLCERRSTR);

                    // BeginPause is paired with the EndPause call in the examflag 1 resume branch;
                    // keep both calls matched when changing either branch.
                    m_exampaer.BeginPause();

                    if (m_connecthd == 1) SetStatus(2);
                    // AutoSaveCurrentExamKM is also what both score-saving methods call after
                    // sending.
                    AutoSaveCurrentExamKM();

                }
                else if ((RunMode == 3 || RunMode == 4) && m_exampaer.m_examflag == 0)
                {
                    if (mathtimer.Enabled == false) return;
                    mathtimer.Enabled = false;

                    if (m_pingfenfrm != null)
                    {
                        m_pingfenfrm.PausePF();
                    }

                    if (m_connecthd == 1) SetStatus(2);
                    m_client.SendString("暂停", MSGTYPE.MSG_PLCERRSTR);

                }
                else if ((RunMode == 3 || RunMode == 4) && m_exampaer.m_examflag == 2)
                {
                    if (mathtimer.Enabled == false) return;
                    mathtimer.Enabled = false;

                    if (m_pingfenfrm != null)
                    {
                        m_pingfenfrm.PausePF();
                    }

                    if (m_connecthd == 1) SetStatus(2);
                    m_client.SendString("暂停", MSGTYPE.MSG_PLCERRSTR);
                }
            }
            else
            {
                // Only the m_examflag 1 resume has early-return guards; the others re-enable the
                // timers and send the status again when called twice.
                if (RunMode == 1)
                {
                     mathtimer.Enabled = true;
                     if (m_pingfenfrm != null)
                     {
                         m_pingfenfrm.ResumePF();
                     }
                    if (RunMode != 1) m_client.SendString("正常", MSGTYPE.MSG_PLCERRSTR);
                    // SetStatus(1) here mirrors SetStatus(2) in the pause, and runs only when
                    // m_connecthd is 1.
                    if (m_connecthd == 1) SetStatus(1);

                }
                else if ((RunMode == 3 || RunMode == 4) && m_exampaer.m_examflag == 3)
                {
                    mathtimer.Enabled = true;
                    if (m_pingfenfrm != null)
                    {
                        m_pingfenfrm.ResumePF();
                    }

                    if (m_connecthd == 1) SetStatus(1);
                    m_client.SendString("正常", MSGTYPE.MSG_PLCERRSTR);
                }
                else if ((RunMode == 3 || RunMode == 4) && m_exampaer.m_examflag == 1)
                {
                    // This mirrors the m_examflag 1 pause, and only ends one: a running or
                    // timed-out exam is left as it is. Both timers restart and the pending
                    // flag is cleared before EndPause closes the pause interval.
                    if (examtimer.Enabled == true || examtimer_step != 0) return;
                    examtimer.Enabled = true;
                    mathtimer.Enabled = true;
                    m_bwaittochangeexam = false;
                    if (m_pingfenfrm != null)
                    {
                        m_pingfenfrm.ResumePF();
                    }

                    if (m_connecthd == 1) SetStatus(1);

                    m_client.SendString("正常", MSGTYPE.MSG_PLCERRSTR);
                    m_exampaer.EndPause();
                }
                else if ((RunMode == 3 || RunMode == 4) && m_exampaer.m_examflag == 0)
                {
                    mathtimer.Enabled = true;
                    if (m_pingfenfrm != null)
                    {
                        m_pingfenfrm.ResumePF();
                    }

                    if (m_connecthd == 1) SetStatus(1);
                    m_client.SendString("正常", MSGTYPE.MSG_PLCERRSTR);
                }
                else if ((RunMode == 3 || RunMode == 4) && m_exampaer.m_examflag == 2)
                {
                    mathtimer.Enabled = true;
                    if (m_pingfenfrm != null)
                    {
                        m_pingfenfrm.ResumePF();
                    }
                    if (m_connecthd == 1) SetStatus(1);
                    m_client.SendString("正常", MSGTYPE.MSG_PLCERRSTR);
                }

            }
        }


        /// <summary>
        /// Toggles the chosen state, sends the gongyi_block command to axPandaServerAcx1 with "1"
        /// or "0" according to _bchosened after the toggle, then applies the state. The command
        /// goes out before ChangeChosenMode(bool) runs, so it is sent even when that method returns
        /// early and leaves the timers as they are.
        /// </summary>
        public void ChangeChosenMode()
        {
            BChosened = !BChosened;
            if (_bchosened)
            {
                axPandaServerAcx1.SetCmd(0, "1", "", "gongyi_block");
            }
            else
            {
                axPandaServerAcx1.SetCmd(0, "0", "", "gongyi_block");
            }
            ChangeChosenMode(BChosened);
        }

        /// <summary>
        /// Gives the row count of the first table of PaperData, or 0 for a paper with no tables
        /// instead of throwing.
        /// </summary>
        private int GetTotalExamNumber()
        {
            if (m_exampaer.PaperData.Tables.Count < 1) return 0;
            return m_exampaer.PaperData.Tables[0].Rows.Count;
        }

        /// <summary>
        /// Runs the exam countdown. Time left is wall-clock time since m_begintime minus paused
        /// seconds. Example: 1000 s elapsed, 60 s paused and 1800 s required give examseconds = 940 and
        /// m_curlefttime = 860.
        /// </summary>
        private void examtimer_Tick(object sender, System.EventArgs e)
        {
            if (m_exampaer.m_bepaperok == false)
            {
                m_bexamclose = true;
                Close();
            }

            // Elapsed time is read from the wall clock rather than counted in ticks, so late or
            // skipped ticks do not slow the countdown.
            DateTime nt = DateTime.Now;
            TimeSpan span = nt.Subtract(m_exampaer.m_begintime);
            m_exampaer.m_curspendtime = span.TotalSeconds;
            double examseconds = span.TotalSeconds - m_exampaer.m_pausesections;
            m_exampaer.m_curlefttime = m_exampaer.m_curtimerequire - (int)(examseconds);
            // The clamp keeps m_curlefttime at 0, not negative, once the limit has passed.
            if (m_exampaer.m_curlefttime < 0) m_exampaer.m_curlefttime = 0;

            // The timeout runs in three stages keyed by examtimer_step. With 1800 s required,
            // mathtimer stops after 1800 s, the form is disabled after 1802 s, and the form closes
            // after 1805 s. All three checks run in order in the same tick, so a first tick
            // arriving after 1805 s passes through every stage at once.
            if (examseconds > m_exampaer.m_curtimerequire && examtimer_step == 0)
            {
                if (m_bwaittochangeexam != true)
                {
                    m_bwaittochangeexam = true;
                }

                mathtimer.Enabled = false;
                examtimer_step = 1;			
            }

            if (examseconds > m_exampaer.m_curtimerequire + 2 && examtimer_step == 1)
            {
                if (kh != null)
                {
                    // Unhooking hot_key_handler from kh stops intercepted keys from being handled
                    // here during the last seconds; this is skipped when kh is null.
                    kh.KeyIntercepted -= hot_key_handler;
                }

                this.Enabled = false;
    
                examtimer_step = 2;
   
            }

            if (examseconds > m_exampaer.m_curtimerequire + 5 && examtimer_step == 2)
            {
                // Stopping examtimer before Close keeps later ticks from reaching this block
                // again. m_bexamclose is set before Close, as in the paper check above and in
                // dogTimer_Tick.
                examtimer.Enabled = false;
                m_bwaittochangeexam = true;
                m_bexamclose = true;
                // Mono ignores Close on a disabled form.
                this.Enabled = true;
                Close();      
            }

        }

        /// <summary>
        /// Returns false only in RunMode 3 or 4 while m_bwaittochangeexam is set, which happens
        /// during an examflag 1 pause and from the start of the exam timeout.
        /// </summary>
        public bool CanUserOpenWindows()
        {
            if ((RunMode == 3 || RunMode == 4) && m_bwaittochangeexam == true)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Stops mathtimer, marks the exam as begun and shows FrmGotoExam modally with the course
        /// name and duration. Only after that dialog closes does GotoExam load the exam.
        /// m_bwaittochangeexam is cleared last, and the method returns true on its only path, even
        /// when the point library fails to load.
        /// </summary>
        private bool BeginExam()
        {

            SetExamInfo();

            m_exampaer.m_bexambegin = true;
            FrmGotoExam gotoexamfrm = new FrmGotoExam();
            if (m_nExamType == 0)
            {
                gotoexamfrm.m_examinfo = "课程：" + m_sShitiName;
            }
            else
            {
                 gotoexamfrm.m_examinfo = "课程：" + m_sShitiName;
            }
            // Minutes come from integer division, so 1800 s shows 30 and 1799 s shows 29.
            gotoexamfrm.m_timeinfo = "考试时间：" + (m_exampaer.m_curtimerequire / 60).ToString() + " 分钟";
            gotoexamfrm.ShowDialog();
            GotoExam();

            m_bwaittochangeexam = false;
            return true;

        }
        /// <summary>
        /// Keeps mathtimer off while FrmGotoExam is open; GotoExam turns it back on once the exam
        /// is ready.
        /// </summary>
        private void SetExamInfo()
        {
            mathtimer.Enabled = false;
        }

        /// <summary>
        /// For m_nExamType 0, the main frame is unloaded, the selected project is read and the
        /// point library is opened from ProjectPath and the selected names. mathtimer restarts only
        /// when InitATLibObj succeeds; on failure a message is shown and the timer stays off. Other
        /// exam types only set the work path and restart the timer.
        /// </summary>
        private void GotoExam()
        {
            if (m_nExamType == 0)
            {

                 Unload_MainFrm();

                GetSelectProjectInfo();

                if (!InitATLibObj(ProjectPath, ShiBiao, ProjectName, ShujuName, MathName))
                {
                   
                    System.Windows.Forms.MessageBox.Show("Can not load point lib!");
                   
                }
                else
                {
                    mathtimer.Enabled = true;
                }


            }
            else
            {
                // A thinking question loads no point library; its sheet is read from the work folder.
                m_strWorkPath = ProjectPath + ProjectName;
                mathtimer.Enabled = true;
            }

        }


        /// <summary>
        /// m_bhassavescore is set before anything is sent, so only the first call of this method or
        /// SaveCurrentScoresDirect sends and saves; later calls do nothing while the flag stays
        /// set.
        /// </summary>
        public void SaveCurrentScores()
        {
            if (m_bhassavescore == false)
            {
                m_bhassavescore = true;
                SendCurrentScore();

                //PAGE综合算法评分
                SendPFScores();
                AutoSaveCurrentExamKM();  
            }
        }
        /// <summary>
        /// 直接保存成绩
        /// </summary>
        public void SaveCurrentScoresDirect()
        {
            // This shares m_bhassavescore with SaveCurrentScores, so whichever of the two runs
            // first is the only one that sends.
            if (m_bhassavescore == false)
            {
                m_bhassavescore = true;
                SendCurrentScoreDirect();

                //PAGE综合算法评分
                SendPFScoresDirect();
                AutoSaveCurrentExamKM();  
            }
        }


        /// <summary>
        /// Shows or hides menu items from a permission string read one character per position, with
        /// "1" meaning shown. The positions are fixed: 0 savekm and readkm, 1 selectgongyi, 2
        /// selectpeixun, 4 to 6 huamian items, 7 and 8 gongju items, 9 the scoring window, 10
        /// settimer, 11 block, 12 and 13 shezhi items. After that, the separators are derived from
        /// the items next to them.
        /// </summary>
        public virtual void  shouquan(string shouquancanshu)
        {
            System.Windows.Forms.ToolStripMenuItem tool_gongyi_strip = (System.Windows.Forms.ToolStripMenuItem)Tool_Strip.Items["gongyi"];
            System.Windows.Forms.ToolStripMenuItem tool_huamian_strip = (System.Windows.Forms.ToolStripMenuItem)Tool_Strip.Items["huamian"];
            System.Windows.Forms.ToolStripMenuItem tool_gongju_strip = (System.Windows.Forms.ToolStripMenuItem)Tool_Strip.Items["gongju"];
            System.Windows.Forms.ToolStripMenuItem tool_shezhi_strip = (System.Windows.Forms.ToolStripMenuItem)Tool_Strip.Items["shezhi"];

            // cc is the position being read and advances once after each block, so every slot
            // keeps its index.
            int cc = 0;

            // A blank string becomes all ones, which shows every controlled item.
            if (shouquancanshu.Trim() == "")
            {
                shouquancanshu = "11111111111111";
            }

            // Substring(cc, 1) reads positions up to 13, so a non-blank string shorter than 14
            // characters throws ArgumentOutOfRangeException.
            if (shouquancanshu.Substring(cc, 1) == "1" && tool_gongyi_strip!=null)
            {
                tool_gongyi_strip.DropDownItems["savekm"].Visible = true;
                tool_gongyi_strip.DropDownItems["readkm"].Visible = true;
            }
            else
            {
                tool_gongyi_strip.DropDownItems["savekm"].Visible = false;
                tool_gongyi_strip.DropDownItems["readkm"].Visible = false;
            } cc++;

            if (shouquancanshu.Substring(cc, 1) == "1" && tool_gongyi_strip!=null)
            {
                tool_gongyi_strip.DropDownItems["selectgongyi"].Visible = true;
            }
            else
            {
                tool_gongyi_strip.DropDownItems["selectgongyi"].Visible = false;
            } cc++;

            if (shouquancanshu.Substring(cc, 1) == "1" && tool_gongyi_strip!=null)
            {
                tool_gongyi_strip.DropDownItems["selectpeixun"].Visible = true;
            }
            else
            {
                tool_gongyi_strip.DropDownItems["selectpeixun"].Visible = false;
            } cc++;


            if (shouquancanshu.Substring(cc, 1) == "1")
            {
            }
            else
            {
            } cc++;

            if (shouquancanshu.Substring(cc, 1) == "1" && tool_huamian_strip!=null)
            {
                tool_huamian_strip.DropDownItems["kongzhizu"].Visible = true;
            }
            else
            {
                tool_huamian_strip.DropDownItems["kongzhizu"].Visible = false;
            } cc++;

            if (shouquancanshu.Substring(cc, 1) == "1" && tool_huamian_strip!=null)
            {
                tool_huamian_strip.DropDownItems["baojing"].Visible = true;
            }
            else
            {
                tool_huamian_strip.DropDownItems["baojing"].Visible = false;
            } cc++;


            if (shouquancanshu.Substring(cc, 1) == "1" && tool_huamian_strip!=null)
            {
                tool_huamian_strip.DropDownItems["qushi"].Visible = true;
            }
            else
            {
                tool_huamian_strip.DropDownItems["qushi"].Visible = false;
            } cc++;

            if (shouquancanshu.Substring(cc, 1) == "1" && tool_gongju_strip!=null)
            {
                tool_gongju_strip.DropDownItems["bianliang"].Visible = true;
            }
            else
            {
                tool_gongju_strip.DropDownItems["bianliang"].Visible = false;
            } cc++;


            if (shouquancanshu.Substring(cc, 1) == "1" && tool_gongju_strip!=null)
            {
                tool_gongju_strip.DropDownItems["tongxun"].Visible = true;
            }
            else
            {
                tool_gongju_strip.DropDownItems["tongxun"].Visible = false;
            } cc++;

            // Position 9 controls the scoring window rather than a menu item. showagent records
            // the setting even when m_pingfenfrm is null.
            if (shouquancanshu.Substring(cc, 1) == "1")
            {
                showagent = true;
                if (m_pingfenfrm != null)
                {
                    m_pingfenfrm.Visible = true;
                    m_pingfenfrm.isvisible = true;
                }
            }
            else
            {
                showagent = false;
                if (m_pingfenfrm != null)
                {
                    m_pingfenfrm.Visible = false;
                    m_pingfenfrm.isvisible = false;
                }
            } cc++;

            if (shouquancanshu.Substring(cc, 1) == "1" && tool_gongju_strip!=null)
            {
                tool_gongju_strip.DropDownItems["settimer"].Visible = true;
            }
            else
            {
                tool_gongju_strip.DropDownItems["settimer"].Visible = false;
            } cc++;

            if (shouquancanshu.Substring(cc, 1) == "1" && tool_gongyi_strip!=null)
            {
                tool_gongyi_strip.DropDownItems["block"].Visible = true;
            }
            else
            {
                tool_gongyi_strip.DropDownItems["block"].Visible = false;
            } cc++;

            if (shouquancanshu.Substring(cc, 1) == "1" && tool_shezhi_strip!=null)
            {
                tool_shezhi_strip.DropDownItems["qushi"].Visible = true;
            }
            else
            {
                tool_shezhi_strip.DropDownItems["qushi"].Visible = false;
            } cc++;

            if (shouquancanshu.Substring(cc, 1) == "1" && tool_shezhi_strip!=null)
            {
                tool_shezhi_strip.DropDownItems["baojing"].Visible = true;
            }
            else
            {
                tool_shezhi_strip.DropDownItems["baojing"].Visible = false;
            } cc++;

            // Separator rules: line1 follows zonglan, line2 hides only when restart, selectgongyi
            // and selectpeixun are all hidden, line3 hides only when savekm and readkm are both
            // hidden, and line4 follows block.
            if (tool_gongyi_strip != null)
            {
                tool_gongyi_strip.DropDownItems["line1"].Visible = tool_gongyi_strip.DropDownItems["zonglan"].Visible;

                if (tool_gongyi_strip.DropDownItems["restart"].Visible == false && tool_gongyi_strip.DropDownItems["selectgongyi"].Visible == false && tool_gongyi_strip.DropDownItems["selectpeixun"].Visible == false)
                {
                    tool_gongyi_strip.DropDownItems["line2"].Visible = false;
                }
                else
                {
                    tool_gongyi_strip.DropDownItems["line2"].Visible = true;
                }

                if (!tool_gongyi_strip.DropDownItems["savekm"].Visible & !tool_gongyi_strip.DropDownItems["readkm"].Visible)
                {
                    tool_gongyi_strip.DropDownItems["line3"].Visible = false;
                }
                else
                {
                    tool_gongyi_strip.DropDownItems["line3"].Visible = true;
                }

                tool_gongyi_strip.DropDownItems["line4"].Visible = tool_gongyi_strip.DropDownItems["block"].Visible;

                // During an exam only one of xiayiti and jiaojuan is shown. With 5 rows in the
                // first paper table, m_curexam 4 shows xiayiti and m_curexam 5 shows jiaojuan.
                if (m_exampaer != null)
                {
                    if (m_exampaer.m_examflag == 1)
                    {
                        if (m_exampaer.m_curexam >= m_exampaer.PaperData.Tables[0].Rows.Count)
                        {
                            tool_gongyi_strip.DropDownItems["xiayiti"].Visible = false;
                            tool_gongyi_strip.DropDownItems["jiaojuan"].Visible = true;
                        }
                        else
                        {
                            tool_gongyi_strip.DropDownItems["xiayiti"].Visible = true;
                            tool_gongyi_strip.DropDownItems["jiaojuan"].Visible = false;
                        }
                    }
                }
                // In RunMode 4 these items are hidden after the separators were set, so line2
                // keeps the state computed from the earlier visibility.
                if (RunMode == 4)
                {
                    tool_gongyi_strip.DropDownItems["restart"].Visible = false;
                    tool_gongyi_strip.DropDownItems["selectgongyi"].Visible = false;
                    tool_gongyi_strip.DropDownItems["selectpeixun"].Visible = false;
                }
            }

        }

        /// <summary>
        /// Sets the gongyi items to a fixed layout chosen by RunMode and, in modes 3 and 4, by
        /// m_examflag; a combination that matches nothing gets the full layout in the last branch.
        /// The permission string is not consulted, so calling this after shouquan can show items
        /// that shouquan hid.
        /// </summary>
        public virtual void ChangeMode()
        {

            System.Windows.Forms.ToolStripMenuItem tool_gongyi_strip = (System.Windows.Forms.ToolStripMenuItem)Tool_Strip.Items["gongyi"];
            System.Windows.Forms.ToolStripMenuItem tool_gongju_strip = (System.Windows.Forms.ToolStripMenuItem)Tool_Strip.Items["gongju"];

            if (RunMode == 1 && tool_gongyi_strip!=null && tool_gongju_strip!=null)
            {
                tool_gongyi_strip.DropDownItems["xiayiti"].Visible = false;
                tool_gongyi_strip.DropDownItems["jiaojuan"].Visible = false;
                tool_gongyi_strip.DropDownItems["restart"].Visible = true;
                tool_gongyi_strip.DropDownItems["selectpeixun"].Visible = true;
                tool_gongyi_strip.DropDownItems["selectgongyi"].Visible = true;
                tool_gongyi_strip.DropDownItems["line2"].Visible = true;
                tool_gongyi_strip.DropDownItems["savekm"].Visible = true;
                tool_gongyi_strip.DropDownItems["readkm"].Visible = true;
                tool_gongyi_strip.DropDownItems["line3"].Visible = true;
                tool_gongyi_strip.DropDownItems["block"].Visible = true;
                tool_gongyi_strip.DropDownItems["line4"].Visible = true;
            }
            else if (RunMode == 2)
            {
                tool_gongyi_strip.DropDownItems["xiayiti"].Visible = false;
                tool_gongyi_strip.DropDownItems["jiaojuan"].Visible = false;
                tool_gongyi_strip.DropDownItems["restart"].Visible = false;
                tool_gongyi_strip.DropDownItems["selectpeixun"].Visible = false;
                tool_gongyi_strip.DropDownItems["selectgongyi"].Visible = false;
                tool_gongyi_strip.DropDownItems["line2"].Visible = false;
                tool_gongyi_strip.DropDownItems["savekm"].Visible = true;
                tool_gongyi_strip.DropDownItems["readkm"].Visible = true;
                tool_gongyi_strip.DropDownItems["line3"].Visible = true;
                tool_gongyi_strip.DropDownItems["block"].Visible = false;
                tool_gongyi_strip.DropDownItems["line4"].Visible = false;
            }
            else if ((RunMode == 3 || RunMode == 4) && m_exampaer.m_examflag == 1)
            {
                tool_gongyi_strip.DropDownItems["xiayiti"].Visible = true;
                tool_gongyi_strip.DropDownItems["jiaojuan"].Visible = true;
                tool_gongyi_strip.DropDownItems["restart"].Visible = false;
                tool_gongyi_strip.DropDownItems["selectpeixun"].Visible = false;
                tool_gongyi_strip.DropDownItems["selectgongyi"].Visible = false;
                tool_gongyi_strip.DropDownItems["line2"].Visible = false;
                tool_gongyi_strip.DropDownItems["savekm"].Visible = false;
                tool_gongyi_strip.DropDownItems["readkm"].Visible = false;
                tool_gongyi_strip.DropDownItems["line3"].Visible = false;
                tool_gongyi_strip.DropDownItems["block"].Visible = true;
                tool_gongyi_strip.DropDownItems["line4"].Visible = false;
                tool_gongyi_strip.DropDownItems["exit"].Visible = false;
                if (m_pingfenfrm != null)
                {
                    m_pingfenfrm.Visible = false;
                    m_pingfenfrm.isvisible = false;
                }
                tool_gongju_strip.DropDownItems["settimer"].Visible = false;
            }
            else if ((RunMode == 3 || RunMode == 4) && m_exampaer.m_examflag == 0)
            {
                tool_gongyi_strip.DropDownItems["xiayiti"].Visible = false;
                tool_gongyi_strip.DropDownItems["jiaojuan"].Visible = false;
                tool_gongyi_strip.DropDownItems["restart"].Visible = true;
                tool_gongyi_strip.DropDownItems["selectpeixun"].Visible = true;
                tool_gongyi_strip.DropDownItems["selectgongyi"].Visible = false;
                tool_gongyi_strip.DropDownItems["line2"].Visible = true;
                tool_gongyi_strip.DropDownItems["savekm"].Visible = true;
                tool_gongyi_strip.DropDownItems["readkm"].Visible = true;

                tool_gongyi_strip.DropDownItems["line3"].Visible = true;
                tool_gongyi_strip.DropDownItems["block"].Visible = true;
                tool_gongyi_strip.DropDownItems["line4"].Visible = true;
            }
            else if ((RunMode == 3 || RunMode == 4) && m_exampaer.m_examflag == 2)
            {
                tool_gongyi_strip.DropDownItems["xiayiti"].Visible = false;
                tool_gongyi_strip.DropDownItems["jiaojuan"].Visible = false;
                tool_gongyi_strip.DropDownItems["restart"].Visible = true;
                tool_gongyi_strip.DropDownItems["selectpeixun"].Visible = true;

                tool_gongyi_strip.DropDownItems["selectgongyi"].Visible = true;
                tool_gongyi_strip.DropDownItems["line2"].Visible = true;
                tool_gongyi_strip.DropDownItems["savekm"].Visible = true;
                tool_gongyi_strip.DropDownItems["readkm"].Visible = true;

                tool_gongyi_strip.DropDownItems["line3"].Visible = true;
                tool_gongyi_strip.DropDownItems["block"].Visible = true;
                tool_gongyi_strip.DropDownItems["line4"].Visible = true;
            }
            else if ((RunMode == 3 || RunMode == 4) && m_exampaer.m_examflag == 3)
            {
                tool_gongyi_strip.DropDownItems["xiayiti"].Visible = false;
                tool_gongyi_strip.DropDownItems["jiaojuan"].Visible = false;
                tool_gongyi_strip.DropDownItems["restart"].Visible = false;
                tool_gongyi_strip.DropDownItems["selectpeixun"].Visible = false;

                tool_gongyi_strip.DropDownItems["selectgongyi"].Visible = false;
                tool_gongyi_strip.DropDownItems["line2"].Visible = false;
                tool_gongyi_strip.DropDownItems["savekm"].Visible = false;
                tool_gongyi_strip.DropDownItems["readkm"].Visible = false;

                tool_gongyi_strip.DropDownItems["line3"].Visible = false;
                tool_gongyi_strip.DropDownItems["block"].Visible = false;
                tool_gongyi_strip.DropDownItems["line4"].Visible = false;
                if (m_pingfenfrm != null)
                {
                    m_pingfenfrm.Visible = false;
                    m_pingfenfrm.isvisible = false;
                }
                tool_gongju_strip.DropDownItems["settimer"].Visible = false;
            }
            else
            {
                tool_gongyi_strip.DropDownItems["xiayiti"].Visible = false;
                tool_gongyi_strip.DropDownItems["jiaojuan"].Visible = false;
                tool_gongyi_strip.DropDownItems["restart"].Visible = true;
                tool_gongyi_strip.DropDownItems["selectpeixun"].Visible = true;
                tool_gongyi_strip.DropDownItems["selectgongyi"].Visible = true;
                tool_gongyi_strip.DropDownItems["line2"].Visible = true;
                tool_gongyi_strip.DropDownItems["savekm"].Visible = true;
                tool_gongyi_strip.DropDownItems["readkm"].Visible = true;
                tool_gongyi_strip.DropDownItems["line3"].Visible = true;
                tool_gongyi_strip.DropDownItems["block"].Visible = true;
                tool_gongyi_strip.DropDownItems["line4"].Visible = true;
            }
        }

        /// <summary>
        /// Adds further restrictions on top of ChangeMode for examflag 1 and 3. The UNIONMODE_MULTI
        /// check runs last, so in that mode savekm and readkm end up visible even under examflag 1,
        /// which hides them above.
        /// </summary>
        public virtual void ChangeMode2()
        {
 
            System.Windows.Forms.ToolStripMenuItem tool_gongyi_strip = (System.Windows.Forms.ToolStripMenuItem)Tool_Strip.Items["gongyi"];
            System.Windows.Forms.ToolStripMenuItem tool_gongju_strip = (System.Windows.Forms.ToolStripMenuItem)Tool_Strip.Items["gongju"];

             if ((RunMode == 3 || RunMode == 4) && m_exampaer.m_examflag == 1)
             {

                 tool_gongyi_strip.DropDownItems["selectpeixun"].Visible = false;

                 tool_gongyi_strip.DropDownItems["selectgongyi"].Visible = false;
                 tool_gongyi_strip.DropDownItems["line2"].Visible = false;
                 tool_gongyi_strip.DropDownItems["savekm"].Visible = false;
                 tool_gongyi_strip.DropDownItems["readkm"].Visible = false;
                 tool_gongyi_strip.DropDownItems["line3"].Visible = false;

                 // TF is touched only when it exists and is not disposed, because setting Visible
                 // on a disposed form throws ObjectDisposedException.
                 if (TF != null)
                 {
                     if (TF.IsDisposed == false)
                     {
                         TF.Visible = false;
                     }
                 }

                 // tishi is disabled, not hidden, and nothing in this method enables it again.
                 tool_gongju_strip.DropDownItems["tishi"].Enabled = false;
             }
             else if ((RunMode == 3 || RunMode == 4) && m_exampaer.m_examflag == 3)
             {
                 tool_gongyi_strip.DropDownItems["selectpeixun"].Visible = false;

                 tool_gongyi_strip.DropDownItems["selectgongyi"].Visible = false;
                 tool_gongyi_strip.DropDownItems["line2"].Visible = false;
                 tool_gongyi_strip.DropDownItems["line3"].Visible = false;
                 tool_gongyi_strip.DropDownItems["block"].Visible = false;
                 tool_gongju_strip.DropDownItems["settimer"].Visible = false;
             }

             if (m_unionmode == UNIONMODE.UNIONMODE_MULTI)
             {
                 tool_gongyi_strip.DropDownItems["savekm"].Visible = true;
                 tool_gongyi_strip.DropDownItems["readkm"].Visible = true;
             }

         }

         /// <summary>
         /// Empty virtual hook called by webSikaotiAll_DocumentCompleted; a derived form can
         /// override it.
         /// </summary>
         public virtual void OnSikaotiInitComplete()
         {

        }

        /// <summary>
        /// The base form scores 0; a derived form can override this.
        /// </summary>
        public virtual float GetCurrentScore()
        {
            return 0;
        }

        /// <summary>
        /// The base form returns an empty score string; a derived form can override this.
        /// </summary>
        public virtual string GetPFScore()
        {
            return "";
        }



        /// <summary>
        /// Sends the table built by GetBLJSData to the server as MSG_BLJS.
        /// </summary>
        private void SendBLJSData()
        {	
            m_client.SendDataSet(GetBLJSData(), MSGTYPE.MSG_BLJS);
        }

        /// <summary>
        /// Sends the list from m_autokm as MSG_KMLIST.
        /// </summary>
        private void SendKMListData()
        {
            m_client.SendDataSet(m_autokm.GetKMList(), MSGTYPE.MSG_KMLIST);
        }

        /// <summary>
        /// Builds the BLJS table with one row per point, numbered 1 to the count from
        /// NM_MathGetPointNum. Each point's text from MathGetComm2 is split on '|', and a point
        /// with fewer than 7 fields is skipped. Field 0 is replaced by the index. For i = 3 and
        /// "x|A|d|1|2|10|0", the row is 3, A, d, 1, 2, 10, 0.
        /// </summary>
        private System.Data.DataSet GetBLJSData()
        {
            System.Data.DataSet ds = new System.Data.DataSet();

            ds.Tables.Add("BLJS");
            ds.Tables["BLJS"].Columns.Add("ID");
            ds.Tables["BLJS"].Columns.Add("点名");
            ds.Tables["BLJS"].Columns.Add("描述");
            ds.Tables["BLJS"].Columns.Add("当前点值");
            ds.Tables["BLJS"].Columns.Add("当前变量值");
            ds.Tables["BLJS"].Columns.Add("点值上限");
            ds.Tables["BLJS"].Columns.Add("点值下限");

            int pnum = 0;
            m_pointlib.NM_MathGetPointNum(ref pnum);

            for (int i = 1; i <= pnum; i++)
            {
                string CommStr = "";

                m_pointlib.MathGetComm2(i, ref CommStr);
                string[] fields = CommStr.Split('|');
                if (fields.Length < 7) continue;

                object[] rowvalues = new object[7];
                rowvalues[0] = i;
                rowvalues[1] = fields[1];
                rowvalues[2] = fields[2];
                rowvalues[3] = fields[3];
                rowvalues[4] = fields[4];
                rowvalues[5] = fields[5];
                rowvalues[6] = fields[6];
                ds.Tables["BLJS"].Rows.Add(rowvalues);

            }
            return ds;
        }


        /// <summary>
        /// For each getinfo row, reads the point named in column 0 through POgs_getrealnew and
        /// stores the value in column 1.
        /// </summary>
        private void get_value()
        {
            int rowsnum = m_ac_dataset.Tables["getinfo"].Rows.Count;
            string pointname = "";
            float pointval = -1;
            for (int i = 0; i < rowsnum; i++)
            {
                pointname = m_ac_dataset.Tables["getinfo"].Rows[i][0].ToString();
                m_pointlib.POgs_getrealnew(pointname, -1, ref pointval);
                m_ac_dataset.Tables["getinfo"].Rows[i][1]=pointval;
            }
        }

        /// <summary>
        /// Writes each setinfo row's value to the point named in its first column, then empties the
        /// table. Each row has its own try block, so a bad value or failed write is logged and the
        /// other rows are still written.
        /// </summary>
        private void set_value()
        {
            int rowsnum = m_ac_dataset.Tables["setinfo"].Rows.Count;
            string pointname = "";
            float pointval = -1;
            for (int i = 0; i < rowsnum; i++)
            {
                try
                {
                    pointname = m_ac_dataset.Tables["setinfo"].Rows[i][0].ToString();
                    pointval = Convert.ToSingle(m_ac_dataset.Tables["setinfo"].Rows[i][1]);
                    m_pointlib.POgs_setreal(pointname, pointval, -1);
                }
                catch(Exception ee)
                {
                    writeLog("设置:"+ee.ToString());
                }
            }
            // Removing Rows[0] rowsnum times takes out exactly the rows that were counted at the
            // start.
            for (int i = 0; i < rowsnum; i++)
            {
                try
                {
                    m_ac_dataset.Tables["setinfo"].Rows.Remove(m_ac_dataset.Tables["setinfo"].Rows[0]);
                }
                catch (Exception ee)
                {
                    writeLog("删除:" + ee.ToString());
                }
            }

        }

        private void webSikaotiAll_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            
            // The flag is set before the hook runs, so an override of OnSikaotiInitComplete sees
            // it already true.
            m_bCompleteDownSikaoti = true;
            OnSikaotiInitComplete();
        }

        /// <summary>
        /// Trial-version limit: after max_dog_time ticks the timer stops and the form closes with
        /// m_bexamclose set (after any open dialog).
        /// </summary>
        private void dogTimer_Tick(object sender, System.EventArgs e)
        {

            // m_inodogtime counts ticks. The == test shows the message only on the tick that
            // reaches max_dog_time, while >= keeps trying to close on every tick after that.
            m_inodogtime++;
            if (m_inodogtime == max_dog_time)
            {
                MessageBox.Show("本软件为演示版，系统即将中止！", "警告", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                m_bexamclose = true;
            }
            if (m_inodogtime >= max_dog_time)
            {
                // A dialog open at the limit holds this window in the dialog's own loop, where Mono
                // closes the window without ending the program: the dialogs close first, and the
                // window at the next tick, back in its own loop.
                bool dialogs = false;
                // Copying OpenForms into an ArrayList first lets forms close during the loop
                // without changing the collection being enumerated.
                foreach (Form f in new System.Collections.ArrayList(Application.OpenForms))
                {
                    if (f.Modal) { f.Close(); dialogs = true; }
                }
                // A 100 ms interval brings the next attempt soon after the dialogs have closed.
                dogTimer.Interval = 100;
                dogTimer.Enabled = dialogs;
                if (!dialogs)
                    Close();
            }

        }

        /// <summary>
        /// Acknowledges every current alarm by writing 1 to its point's PVALDB field, then sets
        /// m_curalamstate to 3. A call from another thread is re-run on the form's thread through
        /// Invoke.
        /// </summary>
        public void ConfirmCurAlams()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new CommandHandler3(ConfirmCurAlams));
            }
            else
            {
                if (m_pointlib == null) return;
                m_pointlib.ALAMGetCurrentAlam(out m_curalamstr);
                // Alarm records are separated by '@' and fields by '|'. Records with 5 or fewer
                // fields are skipped. For "a|b| tag1 |c|d|e", field 2 becomes TAG1, and
                // TAG1.PVALDB is set to 1.
                string[] alamStrs = m_curalamstr.Split('@');

                for (int i = 0; i < alamStrs.Length; i++)
                {
                    if (alamStrs[i] != "")
                    {
                        string[] alamFields = alamStrs[i].Split('|');

                        if (alamFields.Length > 5)
                        {
                            string ss = alamFields[2].Trim().ToUpper();

                            if (ss != "")
                            {
                                m_pointlib.POgs_setreal(ss + ".PVALDB", 1f, -1);
                            }
                        }

                    }
                }

                m_curalamstate = 3;
  
            }
        }

        /// <summary>
        /// Sets m_curalamstate from the current alarms. It is 0 when no record carries a point
        /// name, 1 as soon as any named alarm has PVALDB below 1 (returning at once), and 3 when
        /// every named alarm is at 1 or above. After ConfirmCurAlams this gives 3 until a new alarm
        /// arrives. When m_pointlib is null the state is left unchanged.
        /// </summary>
        public void GetCurAlamState()
        {
            int hd = 0;

            if (m_pointlib == null) return;
            m_pointlib.ALAMGetCurrentAlam(out m_curalamstr);

            string[] alamStrs = m_curalamstr.Split('@');

            // Vanished alarms are stored in m_HistoryAlarmStr but play no part in the state
            // computed here.
            m_pointlib.ALMGetVanishAlam(out m_HistoryAlarmStr);

            for (int i = 0; i < alamStrs.Length; i++)
            {
                if (alamStrs[i] != "")
                {
                    string[] alamFields = alamStrs[i].Split('|');

                    if (alamFields.Length > 5)
                    {
                        string ss = alamFields[2].Trim().ToUpper();

                        if (ss != "")
                        {
                            hd = 3;
                            float pvaldb = 0;
                            m_pointlib.POgs_getrealnew(ss + ".PVALDB", -1, ref pvaldb);
                            if (pvaldb < 1)
                            {
                                hd = 1;
                                m_curalamstate = 1;
                                return;
                            }
                        }
                    }

                }
            }

            m_curalamstate = hd;
        }
        /// <summary>
        /// Re-sends the student identity, the status text, the host name and the room to the
        /// server, sets the first address the host name resolves to (if it has any), then re-sends
        /// scores. Any exception is swallowed, so a failed attempt leaves the check timer free to
        /// call again.
        /// </summary>
        public void RelinkServer()
        {
            try
            {

                IPAddress[] addList = Dns.GetHostAddresses(Dns.GetHostName());
                m_client.SetStudentName(StudentName);
                m_client.SetStudentNumber(StudentNumber);
                m_client.SetStudentMachineid(MachineID);
                m_client.SendString("正常", MSGTYPE.MSG_PLCERRSTR);
                m_client.SendString(Dns.GetHostName(), MSGTYPE.MSG_HOSTCOMPUTERNAME);
                m_client.SendString(Room_ID, MSGTYPE.MSG_ROOMID);
              
                if (addList.Length > 0)
                {
                    m_client.SetStudentIPStr(addList[0].ToString());
                }

                ReSendScores();
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Reconnects only outside RunMode 1 and only when a client exists and m_bconnectserver is
        /// set. BeNeedReLink decides from the host name whether a relink is needed, and errors are
        /// logged rather than thrown.
        /// </summary>
        private void CheckServerTimer_Tick(object sender, System.EventArgs e)
        {
            try
            {
                if (RunMode == 1) return;
                if (m_client == null) return;
                if (m_bconnectserver == false) return;

                if (m_client.BeNeedReLink(Dns.GetHostName()))
                {
                    RelinkServer();
                }
            }
            catch(Exception ee)
            {
                writeLog(ee.Message);
            }
        }

        /// <summary>
        /// The report is written to PISPReport.rpt under ProjectPath and then shown from the same
        /// file, so MakeRPT has to finish before ShowRPT reads it.
        /// </summary>
        private void MakePointReport(System.Data.DataSet data)
        {
            string rptpath = ProjectPath + "\\PISPReport.rpt";
            MakeRPT(data, rptpath);
            ShowRPT(rptpath);
        }

        private void timer_end_Tick(object sender, System.EventArgs e)
        {
            // The timer is disabled before Close so it fires only once.
            timer_end.Enabled = false;
            Close();
        }

        /// <summary>
        /// Adds a timestamped entry to m_pfinfolist. Types 0 and 10 are marked as errors and every
        /// other type is not.
        /// </summary>
        private void OnPFInfoMessage(string information, string knowledge, int infotype)
        {
            CPFInfo pfinfo = new CPFInfo();
            pfinfo.strInform = information;
            pfinfo.strCmd = knowledge;
            pfinfo.sTime = System.DateTime.Now;
            pfinfo.iType = infotype;
            if (infotype == 0 || infotype == 10) pfinfo.Err = true;
            else pfinfo.Err = false;
            m_pfinfolist.Add(pfinfo);
        }


        public void ShowPFStepInfo()
        {
            // OnCommand is attached only while the handle is null, so repeated calls do not add
            // the handler more than once.
            if (PFStepSingleton.PFSingleton.handle == null) PFStepSingleton.PFSingleton.handle += new CommandHandler(OnCommand);

            PFStepSingleton.PFSingleton.m_PFlist = m_pfinfolist;
            PFStepSingleton.PFSingleton.TopMost = true;
            PFStepSingleton.PFSingleton.Show();
            // bNewFlag is cleared once the list has been handed to the window and shown.
            m_pfinfolist.bNewFlag = false;
        }

        /// <summary>
        /// If the constructor throws, PointLibPlus is left null, so users of it have to check for
        /// null.
        /// </summary>
        private void InitPointLibPlus(ATLIB32Lib.IATLib Lib, string ProjPath)
        {
            try
            {
                PointLibPlus = new LIB_PointLIB_Plus.C_PointLib(Lib, ProjPath);

            }
            catch
            { PointLibPlus = null; }

        }
         


        /// <summary>
        /// Runs the online and paid-time checks, and exits the program when a check fails. A
        /// non-empty sWt_CheckUnit stops the timer and skips the online check, but the rest of this
        /// tick still runs.
        /// </summary>
        private void Pay_Timer_Tick(object sender, EventArgs e)
        {
            if (m_client.sWt_CheckUnit != "")
            {
                sign_internetopen = false;
                Pay_Timer.Enabled = false;
            }

            // sign_internetopen is cleared before the check, so the online check runs at most once
            // per setting of the flag.
            if (sign_internetopen == true)
            {
                sign_internetopen = false;
                try
                {
                    if (m_client.CheckInternetOpen(m_client.sWT_UserID, m_client.sWt_CheckInfo) == false)
                    {
                        Pay_Timer.Enabled = false;
                        FrmInfomation fi1 = new FrmInfomation("提示", "您的Internet链接错误！系统将自动退出！", 3);
                        fi1.ShowDialog();
                        force_out = true;
                        this.Close();
                    }
                }
                catch
                {
                }
            }

            // Only pay type "2" counts time; any other type stops the timer on its first tick.
            if (m_client.sWT_PayType == "2")
            {
                UserHour++;
                UserAddTimes++;
                if (sign_out == true)
                {
                    // Each tick adds 3.3 to the used total, which is measured against UserHours *
                    // 3600. With UserHours 2, the warning appears at tick 1091, when 3600 or less
                    // remains, and sign_out keeps it to one showing.
                    if (UserHours * 3600f - UserHour * 3.3 <= 3600)
                    {
                        sign_out = false;
                        FrmInfomation fi1 = new FrmInfomation("提示", "您的课时剩余不足1小时！系统将在1小时内自动退出！" + "\r\n" + "请及时联系管理员或教师为您调整课时。", 3);
                        fi1.ShowDialog();
                    }
                }

                // With UserHours 2, the limit of 7200 is reached at tick 2182, when 2182 * 3.3 is
                // at least 7200.
                if (UserHour * 3.3 >= UserHours * 3600f)
                {
                    Pay_Timer.Enabled = false;

                    FrmInfomation fi1 = new FrmInfomation("提示", "您的课时已经用完！系统将自动退出！", 3);
                    fi1.ShowDialog();
                    force_out = true;
                    this.Close();
                }
            }
            else
            {
                Pay_Timer.Enabled = false;
            }

        }

        #region For Hge游戏支持Begin

        public void GetHgeFrameDlg(int mc)
        {
            // Passes the request straight on to EsCStudent1.GetGameFrameDlg.
            EsCStudent1.GetGameFrameDlg(mc);
        }
        private string GetGFilePath(string filename2)
        {
            string full_filename1;
            string full_filename2;

            // m_strWorkPath is joined directly with the folder names, so it has to end with a
            // separator. For "flow1" the gc folder is tried before the g folder, and "" is
            // returned when neither file exists.
            full_filename1 = m_strWorkPath + "gc\\" + filename2 + ".sgd";
            full_filename2 = m_strWorkPath + "g\\" + filename2 + ".sgd";

            if (File.Exists(full_filename1))
            {
                return full_filename1;
            }
            else if (File.Exists(full_filename2))
            {
                return full_filename2;
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// Returns "" both when MainCanLoadNewGDE refuses, with no message, and when the file is
        /// missing, with a non-modal error window. Callers cannot tell these two cases apart.
        /// </summary>
        protected string IsExist(string strfilename)
        {
            if (!MainCanLoadNewGDE())
            {
                return "";
            }


            string pathname = GetGFilePath(strfilename);
            if (pathname == "")
            {
                FrmInfomation fi = new FrmInfomation("错误", "流程图不存在！", FrmInfomation.MODE_3_SURE);
                fi.Show();
                return "";
            }

            return pathname;
        }


        #endregion for Hge游戏支持 end
    }

}
