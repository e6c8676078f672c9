/*
 * Drives a training simulation from a timer and saves or restores its state as a group of files.
 * On each tick, mathtimer_Tick steps the point library according to the union mode and
 * m_curmathdt. It then runs scripts, records, exchanges scores at RunMode-dependent intervals,
 * polls devices and checks ESD logic. Main_SaveKM2 writes a base point file through the point
 * library plus sidecar files named by adding suffixes to the same path. Main_ReadKM2 reads those
 * sidecars back between BeginReadKM and EndReadKM, so the two methods must agree on suffixes and
 * layouts. GetSelectProjectInfo fills the model, project, data and scoring names from the control
 * file. OnMenuMessage maps menu command strings onto these operations.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Xml;
namespace IxreVio
{
	public partial class FrmMain : System.Windows.Forms.Form
	{
        /// <summary>
        /// 计时器响应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void mathtimer_Tick(object sender, System.EventArgs e)
		{
            // Reentry guard shared by the whole tick. Each return path below clears m_bmathrunning
            // again, so a tick that leaves early does not block later ticks.
            if (m_bmathrunning)
                return;
            m_bmathrunning = true;
            // With m_idogtype 5 and no activation from the teacher, the tick does nothing at all.
            // That includes not advancing m_lmathtime or the autosave counter.
            if (m_idogtype == 5 && !m_bactivefromteacher)
            {
                m_bmathrunning = false;
                return;
            }
            // m_iautokmflag cycles from 0 to 199 and wraps at 200. The score refresh and autosave
            // therefore fire once per 200 ticks, on the tick where the counter equals 8 before it
            // is incremented.
            if (m_iautokmflag == 8)
            {
                FreshScore();
                AutoSaveKM();
            }
            m_iautokmflag++;
            if (m_iautokmflag >= 200)
            {
                m_iautokmflag = 0;
            }

            // Counts ticks that got past the guards. AutoSaveKM stores this value in the .exam
            // file and Main_ReadKM2 restores it.
            m_lmathtime++;

            // hr_panel takes over the tick while it exists. In state 1 it writes data, and in
            // state 2 nothing happens. In state 3 it is dropped, so the next tick falls through to
            // normal stepping. The math only advances when there is no panel or its state is some
            // other value.
            if (hr_panel != null && hr_panel.i_state == 1)
            {
                hr_panel.write_data();
            }
            else if (hr_panel != null && hr_panel.i_state == 2)
            {
            }
            else if (hr_panel != null && hr_panel.i_state == 3)
            {
                hr_panel = null;
            }
            else
            {
                // While replaying, no math step, script run or recording happens, but alarm,
                // network, device and ESD handling below still run.
                if (is_replaying)
                {
                }
                else
                {
                    // Without a point library there is nothing to step, so the tick ends here. The
                    // network, device and ESD work below is skipped too.
                    if (m_pointlib == null)
                    {
                        m_bmathrunning = false;
                        return;
                    }

                    // MathModOnTimer(0) is called once at the start of every stepping tick. It is
                    // also called between the extra steps of the multi-step speeds below, so each
                    // step gets its own call.
                    m_pointlib.MathModOnTimer(0);
                    // m_curmathdt acts as a speed factor. At 0.25 one step runs every 4th tick and
                    // at 0.5 every 2nd tick, counted in m_clockflag. At 1 one step runs per tick,
                    // and at 2, 3 or 4 that many steps run per tick. Any other value gives one
                    // step. On the server, only the last step of a tick uses RunMathOnceForServer.
                    // For example, dt 3 runs RunMathOnce, Mod, RunMathOnce, Mod,
                    // RunMathOnceForServer.
                    if (m_unionmode == NetWorkingLib.UNIONMODE.UNION_SERVER)
                    {
                        if (m_curmathdt == 0.25)
                        {
                            m_clockflag++;
                            if ((m_clockflag) >= 4)
                            {
                                RunMathOnceForServer();
                                m_clockflag = 0;
                            }
                        }
                        else if (m_curmathdt == 0.5)
                        {
                            m_clockflag++;
                            if ((m_clockflag) >= 2)
                            {
                                RunMathOnceForServer();
                                m_clockflag = 0;
                            }
                        }
                        else if (m_curmathdt == 1)
                        {
                            RunMathOnceForServer();
                        }
                        else if (m_curmathdt == 2)
                        {
                            RunMathOnce();
                            m_pointlib.MathModOnTimer(0);
                            RunMathOnceForServer();
                        }
                        else if (m_curmathdt == 3)
                        {
                            RunMathOnce();
                            m_pointlib.MathModOnTimer(0);
                            RunMathOnce();
                            m_pointlib.MathModOnTimer(0);
                            RunMathOnceForServer();
                        }
                        else if (m_curmathdt == 4)
                        {
                            RunMathOnce();
                            m_pointlib.MathModOnTimer(0);
                            RunMathOnce();
                            m_pointlib.MathModOnTimer(0);
                            RunMathOnce();
                            m_pointlib.MathModOnTimer(0);
                            RunMathOnceForServer();
                        }
                        else
                        {
                            RunMathOnceForServer();
                        }
                        // The script list runs between get_value and set_value once per tick. This
                        // happens even on ticks where the 0.25 or 0.5 divider skipped the math
                        // step.
                        get_value();
                        m_ac_scrip.RunScriptList();
                        set_value();
                    }
                    else if (m_unionmode == NetWorkingLib.UNIONMODE.UNION_NODE)
                    {
                        // Same speed table as the server branch, but every step is a plain
                        // RunMathOnce. In any other union mode, such as UNION_CLIENT, no math step
                        // or script run happens in this branch.
                        if (m_curmathdt == 0.25)
                        {
                            m_clockflag++;
                            if ((m_clockflag) >= 4)
                            {
                                RunMathOnce();
                                m_clockflag = 0;
                            }
                        }
                        else if (m_curmathdt == 0.5)
                        {
                            m_clockflag++;
                            if ((m_clockflag) >= 2)
                            {
                                RunMathOnce();
                                m_clockflag = 0;
                            }
                        }
                        else if (m_curmathdt == 1)
                        {
                            RunMathOnce();
                        }
                        else if (m_curmathdt == 2)
                        {
                            RunMathOnce();
                            m_pointlib.MathModOnTimer(0);
                            RunMathOnce();
                        }
                        else if (m_curmathdt == 3)
                        {
                            RunMathOnce();
                            m_pointlib.MathModOnTimer(0);
                            RunMathOnce();
                            m_pointlib.MathModOnTimer(0);
                            RunMathOnce();
                        }
                        else if (m_curmathdt == 4)
                        {
                            RunMathOnce();
                            m_pointlib.MathModOnTimer(0);
                            RunMathOnce();
                            m_pointlib.MathModOnTimer(0);
                            RunMathOnce();
                            m_pointlib.MathModOnTimer(0);
                            RunMathOnce();
                        }
                        else
                        {
                            RunMathOnce();
                        }
                        get_value();
                        m_ac_scrip.RunScriptList();
                        set_value();
                    }

                    // is_begin_record remembers whether HR_BeginRecord has been called. The begin
                    // and end calls therefore each happen once per change of is_recording rather
                    // than on every tick.
                    if (!is_begin_record && is_recording)
                    {
                        is_begin_record = true;
                        EsCStudent1.HR_BeginRecord("C:\\test_record.txt");
                    }
                    if (is_begin_record && !is_recording)
                    {
                        is_begin_record = false;
                        EsCStudent1.HR_EndRecord();
                    }
                    if (is_recording)
                    {
                        // Because the counter is reset to 0 after each record and the threshold is
                        // 1, a frame is recorded on every tick while recording is on.
                        recording_flag++;
                        if (recording_flag >= 1)
                        {
                            // The scoring buffer is refreshed and handed to the point library
                            // before HR_Record, so each recorded frame carries the current scores.
                            m_pingfenfrm.GetPingfenBuf();
                            m_pointlib.UNION_SetPFBuf(m_pingfenfrm.m_lbuf, m_pingfenfrm.m_lsize);
                            EsCStudent1.HR_Record();
                            recording_flag = 0;
                        }
                    }
                }
            }

            GetCurAlamState();
            // RunMode sets the network cadence. A counter tested with "> n" fires on reaching n+1
            // and then resets, so "> 5" means every 6 ticks. In mode 2, scores and trend data go
            // every 6 ticks. In mode 3, trend data goes every 6, the current score every 21 and
            // scoring data every 61. In mode 4 the periods are 6, 61 and 148. Other modes only
            // fetch trend data every 6 ticks.
            if (RunMode == 2)
            {
                m_nettimescoreflag++;
                if (m_nettimescoreflag > 5)
                {
                    m_nettimescoreflag = 0;
                    SendCurrentScore();
                    GetAllLsData();
                }
            }
            else if (RunMode == 3)
            {
                m_nettimescoreflag++;
                m_nettimescoreflag_pf++;
                m_nettimescoreflag_inter++;

                if (m_nettimescoreflag_inter > 5)
                {
                    m_nettimescoreflag_inter = 0;
                    GetAllLsData();
                }
                if (m_nettimescoreflag > 20)
                {
                    m_nettimescoreflag = 0;
                    SendCurrentScore();
                }
                if (m_nettimescoreflag_pf > 60)
                {
                    m_nettimescoreflag_pf = 0;
                    SendPFScores();
                    // For scoring data, the server pushes its scoring buffer out through the union
                    // link, while a client pulls the buffer from the point library and applies it
                    // to m_pingfenfrm. A node does neither.
                    if (m_unionmode == NetWorkingLib.UNIONMODE.UNION_SERVER)
                    {
                        m_pingfenfrm.GetPingfenBuf();
                        m_pointlib.UNION_SetPFBuf(m_pingfenfrm.m_lbuf, m_pingfenfrm.m_lsize);
                        EsCStudent1.Union_SendPFData();
                    }
                    else if (m_unionmode == NetWorkingLib.UNIONMODE.UNION_CLIENT)
                    {
                        int pfsize = 0;
                        int pfbuf = 0;
                        m_pointlib.UNION_GetPFBuf2(ref pfsize, ref pfbuf);
                        m_pingfenfrm.m_lbuf = pfbuf;
                        m_pingfenfrm.m_lsize = pfsize;
                        m_pingfenfrm.SetPingfenBuf();
                    }
                }
            }
            else if (RunMode == 4)
            {
                m_nettimescoreflag++;
                m_nettimescoreflag_pf++;
                m_nettimescoreflag_inter++;

                if (m_nettimescoreflag_inter > 5)
                {
                    m_nettimescoreflag_inter = 0;
                    GetAllLsData();
                }
                if (m_nettimescoreflag > 60)
                {
                    m_nettimescoreflag = 0;
                    SendCurrentScore();
                }
                if (m_nettimescoreflag_pf > 147)
                {
                    m_nettimescoreflag_pf = 0;
                    SendPFScores();
                }
            }
            else
            {
                m_nettimescoreflag++;
                if (m_nettimescoreflag > 5)
                {
                    m_nettimescoreflag = 0;
                    GetAllLsData();
                }
            }

            // External data sources are polled once per tick, each only when its flag is set.
            if (m_hasHandWare)
                m_handwaremain.UpdateData();
            if (m_connectopc)
                m_opcclient.UpdateData();
            if (m_modbus)
                m_dvprtu.UpdateData();

            // UseNew chooses between the two ESD checkers. On the older path, C_Check_Esd is
            // created lazily the first time _Xml_Doc is present and reused after that.
            // CheckEsdTime is raised only on the older path.
            if (UseNew)
            {
                if (CCEPlus != null)
                    CCEPlus.Check();
            }
            else
            {
                if (C_Esd_Xml._Xml_Doc != null)
                {
                    if (CCE == null)
                        CCE = new C_Check_Esd(m_pointlib);
                    CCE.Check();
                }
                if (CheckEsdTime != null)
                    CheckEsdTime();
            }
            // The guard is cleared before the score handling, so the scoring code below runs
            // outside the reentry protection.
            m_bmathrunning = false;

            if ((m_pingfenfrm != null) && (m_pingfenfrm.Valid))
            {// 向爬升图的数据列表内添加数据
                // One score is appended per tick while the scoring form is valid. Main_SaveKM2
                // writes this list to .Climbing.txt, and Main_ReadKM2 clears and reloads it.
                // GetScore must return text that float.Parse accepts.
                IxreVio.Climbing.UC_Climbing.m_FenShuList.Add(float.Parse(m_pingfenfrm.GetScore()));
                // New scoring messages (bNewFlag) bring up the step window where the scoring
                // window may be shown.
                if (m_pfinfolist.bNewFlag && m_pingfenfrm.isvisible)
                    ShowPFStepInfo();
            }
		}

        #region Event
        public void EsdTime(object sender, System.EventArgs e)
        {
        }
        #endregion


        /// <summary>
        /// 获取当前报警状态，并填充一个字符串，以便在趋势中显示
        /// </summary>
        public void GetAllAlam()
        {
            // Both results are reset first. With no point library, or no non-empty alarm entry,
            // m_curalamstring stays empty and m_bshowprocessalam stays false.
            m_curalamstring = "";
            m_bshowprocessalam = false;
            if(m_pointlib==null)
                return;
            string alamString = null;
            // The alarm list arrives as one string of '@'-separated entries, each made of
            // '|'-separated fields. Only the first non-empty entry is shown.
            m_pointlib.ALAMGetCurrentAlam(out alamString);

            string[] alamStrs = alamString.Split('@');

            for (int i = 0; i < alamStrs.Length; i++)
            {
                if (alamStrs[i] != string.Empty)
                {
                    m_bshowprocessalam = true;
                    string tempstr = "";
                    tempstr = DateTime.Now.Date.ToString("yy-M-d");
                    tempstr += "    ";
                    // The text is built from the first non-empty entry. The entry needs at least
                    // 6 fields for indexes 0, 2, 3 and 5. For example "a|b|c|d|e|f" shows a, c, d
                    // and f after the date.
                    string[] temps = alamStrs[i].Split('|');
                    tempstr += temps[0];
                    tempstr += "    ";
                    tempstr += temps[2];
                    tempstr += "    ";
                    tempstr += temps[3];
                    tempstr += "    ";
                    tempstr += temps[5];
                    m_curalamstring = tempstr;
                    return;
                }
            }
        }

        /// <summary>
        /// 显示趋势数据
        /// </summary>
        public void ShowQSWin(string[] pointname)
        {
            // The window is shown non-modally, and its messages are routed to
            // event_ReceiveMessage. It gets the same m_lsdata both through the constructor and
            // through the field.
            ShowQSwin qsWin = new ShowQSwin(pointname, m_lsdata);
            qsWin.ReceiveMessage += new NetWorkingLib.MessageReceiveHandler(event_ReceiveMessage);
            qsWin.m_pointlib = this.m_pointlib;
            qsWin.m_lsdata = m_lsdata;
            qsWin.Show();
        }

        /// <summary>
        /// 从控制文件中读取当前工艺和培训项目对应的模型名称，工程名称，数据文件，评分文件等
        /// </summary>
        public void GetSelectProjectInfo()
        {
            // The control file is read as GB2312. A line starting with '*' opens a section whose
            // first ';' field is compared with '*' + GongyiName. Other lines belong to the current
            // section and only count when that section matched. If the file is missing or nothing
            // matches, the output fields keep their earlier values.
            if (!File.Exists(IniFileName))
                return;
            string pj = '*' + GongyiName;
            using (StreamReader sread = new StreamReader(IniFileName, Encoding.GetEncoding("GB2312")))
            {
                string s = "";
                bool findok = false;
                while ((s = sread.ReadLine()) != null)
                {
                    if (s.Trim() != string.Empty)
                    {
                        string ss = s.Trim();
                        if (ss.Substring(0, 1) == "*")
                        {
                            string[] sa = ss.Split(';');
                            if (sa[0] == pj)
                            {
                                findok = true;
                                MathName = sa[1].Trim();
                                string mp = sa[2].Trim();
                                mp = mp.Substring(1);
                                ProjectName = mp;
                            }
                            else
                            {
                                // Any later non-matching header closes the section, so following
                                // item lines are ignored until the next matching header.
                                findok = false;
                            }
                        }
                        else
                        {
                            if (findok)
                            {
                                string[] tesa = ss.Split(';');
                                // The item line layout is
                                // "<PeixunName>;data,event,scoring[,accident]". The second field
                                // needs at least three comma parts. For example, "T;d,e,p" sets
                                // ShujuName "d", EventFlag "e", PingfenName "p" and
                                // Random_Accident_ID "0". A later matching line overwrites earlier
                                // values.
                                if (tesa[0] == PeixunName)
                                {
                                    string[] emfile = tesa[1].Split(',');
                                    ShujuName = emfile[0].Trim();
                                    PingfenName = emfile[2].Trim();
                                    EventFlag = emfile[1].Trim();
                                    if (emfile.Length >= 4)
                                    {
                                        Random_Accident_ID = emfile[3];
                                    }
                                    else
                                    {
                                        Random_Accident_ID = "0";
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 菜单响应（“工艺菜单”，“工具菜单”，“帮助菜单”)
        /// </summary>
        /// <param name="menuCmd"></param>
        public void OnMenuMessage(string menuCmd)
        {
            // Unknown commands fall through and do nothing. Both selection commands open the same
            // ReSelectGongyi flow.
            switch (menuCmd)
            {
                case "gongyi_exit":
                    this.Close();
                    break;
                case "gongyi_restart":
                    // The timer is stopped while the library is unloaded and rebuilt, so no tick
                    // steps a half-loaded library. It is re-enabled even when InitATLibObj fails.
                    mathtimer.Enabled = false;
                    Unload_MainFrm();
                    if (!InitATLibObj(ProjectPath, ShiBiao, ProjectName, ShujuName, MathName))
                    {
                        MessageBox.Show("Can not load point lib!");
                    }
                    mathtimer.Enabled = true;
                    break;
                case "gongyi_selectgongyi":
                    ReSelectGongyi();
                    break;
                case "gongyi_selectpeixun":
                    ReSelectGongyi();
                    break;
                case "gongyi_savekm":
                    Main_SaveKM();
                    break;
                case "gongyi_readkm":
                    Main_ReadKM();
                    break;
                case "gongyi_block":
                    ChangeChosenMode();
                    break;
                case "gongyi_lianhecaozuo":
                    FrmUnion union = new FrmUnion();
                    union.ReceiveMessage+=new NetWorkingLib.MessageReceiveHandler(event_ReceiveMessage);
                    union.m_unionmode = m_unionmode;
                    union.m_unionservername = m_unionservername;
                    union.ShowDialog();
                    break;
                case "tool_mokuaijianshi":
                    show_vmlist();
                    break;
                case "huamian_sikaoti":
                    ShowSikaoti();
                    break;
                case "huamian_fuzhu":
                    OnFuZhu_Click(null, EventArgs.Empty);
                    break;
                case "setting_Timer":
                    ShowSetClock();
                    break;
                case "help_context":
                    ShowHelp();
                    break;
                case "help_about":
                    ShowAbout();
                    break;
                case "gongyi_viewinfo":
                    // Exam information exists only in RunMode 3. In other modes this command has
                    // no effect.
                    if (RunMode == 3)
                    {
                        FrmViewExamInfo frm = new FrmViewExamInfo();
                        frm.m_gongyi = GongyiName;
                        frm.m_peixun = PeixunName;
                        frm.m_curexamnum = m_exampaer.m_curexam.ToString();
                        frm.m_examinfo = "当前考题时间：" + m_exampaer.m_curtimerequire + " 秒";
                        frm.m_examdata = m_exampaer.PaperData;
                        frm.Show();
                    }
                    break;
                case "gongyi_viewcurproject":
                    ShowCurrentStatus();
                    break;
            }
        }

        /// <summary>
        /// 显示关于窗口
        /// </summary>
        public void ShowAbout()
        {
            // Copies licence, run-mode and version state into the modal about dialog. Nothing is
            // read back after it closes.
            FrmAbout about = new FrmAbout();
            about.m_idogtype = m_idogtype;
            about.m_idogusenumber = m_idogusenumber;
            about.m_sdogusername = m_sdogusername;
            about.m_bdogok = m_bdogok;
            about.m_acdesc = m_acdesc;
            about.m_canuseday = m_canuseday;
            about.m_bactivefromteacher = m_bactivefromteacher;
            about.m_bwaitactive = m_bwaitactive;
            about.m_unionstring = m_unionstring;
            about.RunMode = this.RunMode;
            about.webRunMode = webRunMode;
            about.CopyrightName = this.CopyrightName;
            about.Company_Name = this.Company_Name;
            about.DescriptionName = this.DescriptionName;
            about.danyuan_ver =DanyuanVer;
            about.error_string = error_string;
            about.ShowDialog();
        }

        public void AutoLoadKM()
        {
            // An empty string from GetLatestFile means there is no autosave to restore.
            string findfilename=m_autokm.GetLatestFile();
            if (findfilename != "")
            {
                Main_ReadKM2(findfilename);
            }
        }
        /** 
         * ClassName:AutoSaveKM
         * Description:
         *              根据AutoKM中的设置保存工程
         * */
        public void AutoSaveKM()
        {
            // Called from the timer once per 200 ticks. The snapshot is saved without trend data.
            // When exam data exists, it is written beside the snapshot as .xls through WriteXml.
            string savname = m_autokm.GetSaveFileName();
            Main_SaveKM2(savname,false);
            if (CurrentExamData != null)
            {
                CurrentExamData.WriteXml(savname + ".xls");
                if (m_exampaer != null)
                {
                    // The .exam file holds one ExamInfo row with mathtime, spendtime and
                    // pausetime. Main_ReadKM2 uses these to restore m_lmathtime and to rebuild the
                    // exam start time.
                    DataSet examset = new DataSet();
                    DataTable examTable = examset.Tables.Add("ExamInfo");
                    examTable.Columns.Add("mathtime");
                    examTable.Columns.Add("spendtime");
                    examTable.Columns.Add("pausetime");
                    DataRow dr = examTable.NewRow();
                    dr["mathtime"] = m_lmathtime;
                    dr["spendtime"] = m_exampaer.m_curspendtime;
                    dr["pausetime"] = m_exampaer.m_pausesections;
                    examTable.Rows.Add(dr);
                    examset.WriteXml(savname + ".exam");
                }
            }
        }

        public virtual void Main_SaveKM2(string filename, bool savels)
        {
            const short Ogs_Real_HH = 43;
            const short Ogs_Real_LL = 42;
            const short Ogs_Real_H = 41;
            const short Ogs_Real_L = 40;
            int i = 0;
            if (m_pointlib == null)
                return;

            // The point library writes the base file first. Every sidecar below is named by
            // appending a suffix to this same path, and the .asc copy needs the base file to
            // exist.
            m_pointlib.NM_SAVE_POINT(filename); 

            //保存从文件
            File.Copy(filename, filename + ".asc", true);

            if (m_bloadesd)
            {
                if (File.Exists(filename + ".esd"))
                {
                    // The old .esd file is deleted before NM_ESD_SAVEDATA writes a new one.
                    File.Delete(filename + ".esd");
                }
                m_pointlib.NM_ESD_SAVEDATA("", filename + ".esd");
            }
            if (m_math_id == 3)
            {
                m_pointlib.NM_MDC_SAVEDATA("", filename + ".gds");
            }
            else if ((m_math_id == 0) | (m_math_id == 1))
            {
                // Each non-empty common area (1..10) becomes a table "sDes<i>-1" and each data
                // area (0..14) becomes "sDes<i>-2". Both use one column "sDe": row 0 holds the
                // index, row 1 the count, and the trimmed comma-separated values follow. For
                // example, area 3 with count 2 and "1.5, 2" gives rows 3, 2, "1.5", "2".
                DataSet newdataset = new DataSet();
                int varcount = 0;
                string vardesc = "";
                for (i = 1; i <= 10; i++)
                {
                    m_pointlib.MathGetCOMMStr(i, ref varcount, ref vardesc);
                    if (varcount > 0)
                    {
                        string[] strs = vardesc.Split(',');
                        DataTable tempTable = newdataset.Tables.Add("sDes" + Convert.ToString(i) + "-1");
                        tempTable.Columns.Add("sDe");
                        tempTable.Rows.Add(i);
                        tempTable.Rows.Add(varcount);
                        for (int n = 0; n < strs.Length; n++)
                        {
                            tempTable.Rows.Add(strs[n].Trim());
                        }
                    }
                }
                for (i = 0; i <= 14; i++)
                {
                    m_pointlib.PointGetDATAStr(i, ref varcount, ref vardesc);
                    if (varcount > 0)
                    {
                        string[] strs = vardesc.Split(',');
                        DataTable tempTable = newdataset.Tables.Add("sDes" + Convert.ToString(i) + "-2");
                        tempTable.Columns.Add("sDe");
                        tempTable.Rows.Add(i);
                        tempTable.Rows.Add(varcount);
                        for (int n = 0; n < strs.Length; n++)
                        {
                            tempTable.Rows.Add(strs[n].Trim());
                        }
                    }
                }
 
                newdataset.WriteXml(filename + ".gds.xml");
            }

            // Sidecars in write order are window data, .pf scoring, the optional .ls.xml trend
            // data and .Climbing.txt. Then come the think data, _Esd.xml and Adv_Esd.xml, appended
            // directly to the name without a separator. Main_ReadKM2 looks for the same names.
            SaveDllWinDatas(filename);
            if (m_pingfenfrm != null)
            {
                m_pingfenfrm.SavePingfen(filename + ".pf");
            }

            if (savels)
                SaveLSData(filename + ".ls.xml");

            if (IxreVio.Climbing.UC_Climbing.m_FenShuList.Count > 0)
            {// 保存爬升图的数据
                // The score list is written one value per line, and only when it is non-empty.
                // Write errors are swallowed, leaving whatever was written so far.
                using (FileStream fs = File.Open((filename + ".Climbing.txt"), FileMode.Create))
                using (StreamWriter sr = new StreamWriter(fs))
                    try
                    {
                        for (i = 0; i < IxreVio.Climbing.UC_Climbing.m_FenShuList.Count; i++)
                        {
                            sr.WriteLine(IxreVio.Climbing.UC_Climbing.m_FenShuList[i].ToString());
                            sr.Flush();
                        }
                    }
                    catch { }
            }

            // 保存思维导图的数据
            IxreVio.Think.C_ThinkMain.SaveKM(filename);

            // 存储建模数据
            if (C_Esd_Xml._Xml_Doc != null && C_Esd_Xml._Xml_Doc.DocumentElement != null)
                C_Esd_Xml._Xml_Doc.Save(filename + "_Esd.xml");

            // 存储附加系统的数据
            if (C_Esd_Xml._Adv_Xml_Doc != null)
            {
                try
                {
                    // Each Esd_Alarm element is expected to have the point name as its first
                    // child, L, LL, H and HH values as children 1 to 4, and a flag as its last
                    // child. Entries flagged "1", or whose name PointIndex reports as -1, are left
                    // untouched. Live limits from the point library overwrite the stored texts.
                    XmlNodeList itemlist = C_Esd_Xml._Adv_Xml_Doc.GetElementsByTagName("Esd_Alarm");
                    foreach (XmlNode item in itemlist)
                    {
                        short pointindex = -2;
                        float value_L = -3, value_LL = -3, value_H = -3, value_HH = -3;
                        if (item.LastChild.InnerText.Equals("1"))
                            continue;
                        m_pointlib.PointIndex(item.FirstChild.InnerText, ref pointindex);
                        if (pointindex == -1)
                            continue;
                        m_pointlib.POgs_real(pointindex, Ogs_Real_L, ref value_L);
                        item.ChildNodes[1].InnerText = value_L.ToString();
                        m_pointlib.POgs_real(pointindex, Ogs_Real_LL, ref value_LL);
                        item.ChildNodes[2].InnerText = value_LL.ToString();
                        m_pointlib.POgs_real(pointindex, Ogs_Real_H, ref value_H);
                        item.ChildNodes[3].InnerText = value_H.ToString();
                        m_pointlib.POgs_real(pointindex, Ogs_Real_HH, ref value_HH);
                        item.ChildNodes[4].InnerText = value_HH.ToString();
                    }
                    
                    C_Esd_Xml._Adv_Xml_Doc.Save(filename + "Adv_Esd.xml");
                }
                catch
                {
                    MessageBox.Show("附加系统存储失败！");
                }
            }

            // When p3d_mode is positive, the save is also forwarded to axPandaServerAcx1 with the
            // name plus "P3D.Dat".
            if (p3d_mode > 0)
            {
                axPandaServerAcx1.SetCmd(0, filename + "P3D.Dat", "", "gongyi_savekm");
            }
        }

        /// <summary>
        /// 进行本地存储操作，弹出文件存储窗口，由用户决定文件存储路径和文件名
        /// </summary>
        public void Main_SaveKM()
        {
            // Snapshots live in a savekm folder under the project, created on first use.
            string filedir = this.ProjectPath + this.ProjectName + "savekm\\";
            if (!Directory.Exists(filedir))
            {
                Directory.CreateDirectory(filedir);
            }

            bool bquit = false;
            int count = 0;
            string s = count.ToString("0000");
            string savname = PeixunName + s + ".sav";
            // The loop finds the first unused four-digit number. If T0000.sav and T0001.sav exist
            // for PeixunName T, the dialog proposes T0002.sav.
            while (!bquit)
            {
                if (!File.Exists(filedir + savname))
                {
                    bquit = true;
                }
                else
                {
                    count++;
                    s = count.ToString("0000");
                    savname = PeixunName + s + ".sav";
                }
            }
            this.saveFileDialog1.InitialDirectory = filedir;
            this.saveFileDialog1.FileName = savname;
            if (this.saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                savname = this.saveFileDialog1.FileName;
                // Trend data is saved only on an explicit Yes, since the default button is No.
                if (MessageBox.Show("是否保存趋势数据?", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
                {
                    Main_SaveKM2(savname, true);
                }
                else
                {
                    Main_SaveKM2(savname, false);
                }
            }
        }

        public virtual void Main_ReadKM2(string filename)
        {
            const short Ogs_Real_HH = 43;
            const short Ogs_Real_LL = 42;
            const short Ogs_Real_H = 41;
            const short Ogs_Real_L = 40;

            // BeginReadKM and EndReadKM bracket the whole load. The base point file is loaded
            // before any sidecar, so later steps apply on top of it.
            BeginReadKM();

            m_pointlib.NM_LOAD_POINT_NEW(filename,PointRunMode);

            // Exam data is restored only when m_client and its CurrentExamData exist. Any failure
            // in reading .exam is ignored and leaves the earlier values.
            if (m_client != null)
            {
                if (m_client.CurrentExamData != null)
                {
                    if (File.Exists(filename + ".xls"))
                    {
                        m_client.CurrentExamData.ReadXml(filename + ".xls");
                    }

                    if (File.Exists(filename + ".exam"))
                    {
                        try
                        {
                            DataSet dataset = new DataSet();
                            dataset.ReadXml(filename + ".exam");
                            DataRow dr = dataset.Tables["ExamInfo"].Rows[0];
                            m_lmathtime = Convert.ToInt64(dr["mathtime"]);
                            m_exampaer.m_curspendtime = Convert.ToDouble(dr["spendtime"]);
                            m_exampaer.m_pausesections = Convert.ToDouble(dr["pausetime"]);
                            DateTime dt = DateTime.Now;
                            // TimeSpan counts 100-nanosecond ticks, so seconds are multiplied by
                            // 10,000,000. With 90 s spent and 30 s paused, m_begintime becomes 120
                            // s before now.
                            TimeSpan ts = new TimeSpan(Convert.ToInt64(m_exampaer.m_curspendtime) * 10000000);
                            TimeSpan ts2 = new TimeSpan(Convert.ToInt64(m_exampaer.m_pausesections) * 10000000);
                            m_exampaer.m_begintime = dt - (ts + ts2);

                        }
                        catch
                        {
                        }

                    }
                }
            }

            //读取从文件

            if (m_math_id == 3)
            {
                m_pointlib.NM_MDC_READDATA(filename + ".gds");
            }
            else if ((m_math_id == 0) | (m_math_id == 1))
            {
                int i = 0;
                int varcount = 0;
                int tableindex=0;    //第几个表
                int rowindex=0;      //第几个变量数据
                float fvalue = 0;

                DataSet newdataset = new DataSet();
                // Each table gives its area index in row 0 and its declared count in row 1. The
                // loop stops at the smaller of the stored value rows and the count. For example, a
                // count of 5 with only 3 value rows writes indexes 0 to 2. Only "-1" (common area)
                // tables are applied, and "-2" tables are skipped.
                newdataset.ReadXml(filename + ".gds.xml");

                 string bugpath=filename+ "Bug.txt";
                 // A Bug.txt file is created on each such load, even if it ends up with only its
                 // two header lines.
                 StreamWriter streamWriter = new StreamWriter(bugpath, false);
                 streamWriter.WriteLine("此文件包含有溢出数据,以下是溢出数据的变量：");
                 streamWriter.WriteLine("第几公用区    ,第几个变量");
                foreach (DataTable dTable in newdataset.Tables)
                {
                    tableindex = Convert.ToInt32(dTable.Rows[0][0]);
                    rowindex = Convert.ToInt32(dTable.Rows[1][0]);
                    i=Math.Min(dTable.Rows.Count-2 ,rowindex)-1;
                    if (dTable.TableName.Substring(dTable.TableName.Length - 2, 2) == "-1")
                    {
                        m_pointlib.MathSetVarNum(tableindex, rowindex);
                        for (int n = 0; n <= i; n++)
                        {
                            try
                            {
                                fvalue = Convert.ToSingle(dTable.Rows[n + 2][0]);
                            }
                            catch
                            {
                                
                                streamWriter.WriteLine(tableindex.ToString() + "  ,"+n.ToString());
                                
                            }
                            m_pointlib.MathSetCommonVar2(tableindex, n, fvalue);
                        }
                    }
                }
                streamWriter.Close();
            }
            // Without a saved .esd file, the ESD state from the base load stays as it is.
            if (m_bloadesd)
            {
                if (File.Exists(filename + ".esd"))
                {
                    m_pointlib.NM_ESD_READDATA(filename + ".esd");
                }
            }

            LoadDllWinDatas(filename);
            if (m_pingfenfrm != null)
            {
                m_pingfenfrm.ReadPingfen(filename + ".pf");
            }
            if (File.Exists(filename + ".ls.xml"))
                LoadLSData(filename + ".ls.xml");

            if (C_Esd_Xml._Xml_Doc != null && File.Exists(filename + "_Esd.xml"))
            {//ESD存储
                // With XmlResolver set to null, Load does not fetch external DTDs or entities
                // referenced by the saved file.
                C_Esd_Xml._Xml_Doc.XmlResolver = null;
                C_Esd_Xml._Xml_Doc.Load(filename + "_Esd.xml");
                C_Esd_Xml.Set_index_tail();//加载当前环境下的数据
            }
            if (C_Esd_Xml._Adv_Xml_Doc != null && File.Exists(filename + "Adv_Esd.xml"))
            {// 附加系统存储
                // This mirrors the save step and uses the same child layout. Flagged or unknown
                // points are skipped, and an entry whose numbers fail to parse is skipped
                // silently. Only a failure of the whole load shows a message.
                try
                {
                    C_Esd_Xml._Adv_Xml_Doc.XmlResolver = null;
                    C_Esd_Xml._Adv_Xml_Doc.Load(filename + "Adv_Esd.xml");
                    XmlNodeList itemlist = C_Esd_Xml._Adv_Xml_Doc.GetElementsByTagName("Esd_Alarm");
                    foreach (XmlNode item in itemlist)
                    {
                        short pointindex = -2;
                        if (item.LastChild.InnerText.Equals("1"))
                            continue;
                        m_pointlib.PointIndex(item.FirstChild.InnerText, ref pointindex);
                        if (pointindex == -1)
                            continue;
                        try
                        {
                            m_pointlib.POss_real(pointindex, Ogs_Real_L, float.Parse(item.ChildNodes[1].InnerText));
                            m_pointlib.POss_real(pointindex, Ogs_Real_LL, float.Parse(item.ChildNodes[2].InnerText));
                            m_pointlib.POss_real(pointindex, Ogs_Real_H, float.Parse(item.ChildNodes[3].InnerText));
                            m_pointlib.POss_real(pointindex, Ogs_Real_HH, float.Parse(item.ChildNodes[4].InnerText));
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                    MessageBox.Show("附加系统加载失败！");
                }
            }

            // The score list is cleared first, so it reflects only the loaded file, or stays empty
            // when there is none. A bad line stops the loading at that point.
            IxreVio.Climbing.UC_Climbing.m_FenShuList.Clear();
            if (File.Exists(filename + ".Climbing.txt"))
            {// 加载爬升图的数据
                FileStream fs = null;
                StreamReader sr = null;
                try
                {
                    fs = File.Open(filename + ".Climbing.txt", FileMode.Open);
                    sr = new StreamReader(fs);
                    string line = null;
                    while ((line = sr.ReadLine()) != null)
                    {
                        IxreVio.Climbing.UC_Climbing.m_FenShuList.Add(float.Parse(line));
                    }
                }
                catch
                {
                    MessageBox.Show("爬升图数据载入错误！");
                }
                finally
                {
                    if (sr != null)
                        sr.Close();
                    if (fs != null)
                        fs.Close();
                }
            }

            // load the data of think graph
            IxreVio.Think.C_ThinkMain.LoadKM(filename);

            if (p3d_mode > 0)
            {
                axPandaServerAcx1.SetCmd(0, filename + "P3D.Dat", "", "gongyi_readkm");
            }
            // EndReadKM runs before the LoadKM event, so listeners see the fully loaded state.
            this.EndReadKM();
            DLLWin_RaiseEvent("LoadKM");

        }

        /// <summary>
        /// 进行本地加载操作，弹出文件存储窗口，由用户决定加载路径和文件名
        /// </summary>
        public void Main_ReadKM()
        {
            // The folder is created if missing, so the dialog always opens in the savekm folder.
            string filedir = this.ProjectPath + this.ProjectName + "savekm\\";
            if (!Directory.Exists(filedir))
            {
                Directory.CreateDirectory(filedir);
            }
            this.openFileDialog1.InitialDirectory = filedir;
            if (this.openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string filename = this.openFileDialog1.FileName;
                Main_ReadKM2(filename);
            }
        }
	}
}
