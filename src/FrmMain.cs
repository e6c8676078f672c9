/*
 * Handles the network messages this station receives, plus the license and activation checks run
 * at load, as part of the main form. Main_RefreshHistory, also reached through RefreshHistory,
 * logs each message and dispatches it by MsgType to view, mode, exam and data handlers. Along the
 * way it records view requests in m_strPageOrder and sets m_infostate flags as server values
 * arrive. Exam state is saved to and restored from files sharing one base name under the project's
 * savekm folder, and ParseOrder builds per-order question lists by reusing or extending the
 * SKTPINGFEN table. LoadECFConfig reads the license file and activation settings, sets m_bdogok
 * and dogTimer, and may start AutoCheckActive, a worker thread that keeps retrying activation from
 * the teacher station.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Data;
using System.Xml;
using System.IO;
using System.Text;
using System.Threading;
using System.Net;
using NetWorkingLib;
using DLLWinLib;
namespace IxreVio
{
	public partial class FrmMain : System.Windows.Forms.Form
	{
		#region 外部接口
        /// <summary>
        /// 响应网络消息内部函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns>接收消息的站点号</returns>
		public int Main_RefreshHistory(object sender,ReceiveMessageEventArgs e)
		{
            #region 第一部分网络消息
                // Runs before any dispatch, so a message is logged even when no branch below
                // matches its type.
                writeLog(e.Message);

            // At most one branch runs per message, chosen by MsgType in this order. A type that
            // matches no branch only gets the log line and the return value.
            if (e.MsgType == MSGTYPE.MSGTYPE_MENU_CMD)
			{
				// The four view-opening branches each call CopyPO on m_strPageOrder and then put
				// "message,TAG" in slot 0. The tag records which handler served the request, so a
				// menu command "M12" is stored as "M12,TEXT_CMD".
				CopyPO(m_strPageOrder);
				m_strPageOrder[0] = e.Message+",TEXT_CMD";

				OnCommand(e.Message);
			}
			else if(e.MsgType == MSGTYPE.MSGTYPE_SHOWGRAPHY)
			{
				CopyPO(m_strPageOrder);
				m_strPageOrder[0] = e.Message+",SHOW_GROUP";

                ShowCGWin(m_strWorkPath,e.Message);
			}
			else if(e.MsgType == MSGTYPE.MSGTYPE_SHOW_QUSHI)
			{
				CopyPO(m_strPageOrder);
				m_strPageOrder[0] = e.Message+",SHOW_QUSHI";

                show_Qushi(e.Message);
			}
            else if (e.MsgType == MSGTYPE.MSGTYPE_SHOW_OVERVIEW)
			{
				CopyPO(m_strPageOrder);
                m_strPageOrder[0] = e.Message + ",SHOW_OVER";

                showoverview(e.Message);
			}
			else if(e.MsgType == MSGTYPE.MSGTYPE_MDC_LIB_POINTDATA)
			{
				// This branch passes the binary payload e.Data, not the text e.Message.
				getpointdata(e.Data);
			}
            else if (e.MsgType == MSGTYPE.MSGTYPE_SHOWMESSAGE)
            {
                //实时消息
                OnMenuMessage(e.Message);
            }
			else if(e.MsgType == MSGTYPE.MSGTYPE_SHOW_AD500)
			{
                ShowAD500PID(e.Message);
			}
            else if (e.MsgType == MSGTYPE.MSGTYPE_CHANGEGROUPMODE)
            {
                //切换到独立模式
                ChangeUnionMode(UNIONMODE.UNIONMODE_INDIVIDUAL, e.Message);
            }
            else if (e.MsgType == MSGTYPE.MSGTYPE_CHANGE_INDIVIDUALMODE)
            {
                //更改为联机模式
                ChangeUnionMode(UNIONMODE.UNIONMODE_UNION, e.Message);
            }
            else if (e.MsgType == MSGTYPE.UNIONSWITCH)
            {
                //成为操作组服务器
                ChangeUnionMode(UNIONMODE.SERVER, e.Message);
            }
            else if (e.MsgType == MSGTYPE.MSGTYPE_SHOWALARM)
            {
                ShowFrmAlam();
            }
            else if (e.MsgType == MSGTYPE.MSGTYPE_SHOW_XIMU)
            {
                ShowFrmXimu(e.Message);//显示断面图
            }
            else if (e.MsgType == MSGTYPE.MSGTYPE_GOTO_NEXTVIEW)
            {
                //联机模式视图向前移动
                MoveToNextView();
            }
            else if (e.MsgType == MSGTYPE.MSGTYPE_GOTO_PREVIEW)
            {
                //联机模式视图向后移动
                MoveToPreView();
            }
            else if (e.MsgType == MSGTYPE.MSGTYPE_GOTO_UPVIEW)
            {
                //联机模式视图向上移动
                MoveToUpView();
            }
            else if (e.MsgType == MSGTYPE.MSGTYPE_GOTO_SENDGONGYI)
            {
                // This branch and the next four each store one value sent by the server, set its
                // matching m_infostate flag and call CheckState, so the flags build up across
                // separate messages.
                GongyiName = e.Message;
                m_infostate.m_bhasgongyi = true;
                m_infostate.CheckState();
            }
            else if (e.MsgType == MSGTYPE.MSGTYPE_GOTO_SENDPEIXUN)
            {
                PeixunName = e.Message;
                m_infostate.m_bhaspeixun = true;
                m_infostate.CheckState();
            }
            else if (e.MsgType == MSGTYPE.MSGTYPE_GOTO_SENDSHIBIAO)
            {
                // Text that is not a number makes Convert.ToSingle throw before the flag is set,
                // which leaves m_bhasshibiao unchanged.
                ShiBiao = Convert.ToSingle( e.Message);
                m_infostate.m_bhasshibiao = true;
                m_infostate.CheckState();
            }
            else if (e.MsgType == MSGTYPE.MSGTYPE_SENDGROUPSERVERNAME)
            {
                m_unionservername = e.Message;
                m_infostate.m_bhasgroup = true;
                m_infostate.CheckState();
            }
            else if (e.MsgType == MSGTYPE.MSGTYPE_SENDGROUPMODE)
            {
                // The match is case-sensitive: "TRUE" gives individual mode and "FALSE" gives
                // union mode. Any other text leaves m_unionmode as it was but still sets
                // m_bhaszhuji.
                if (e.Message == "TRUE")
                {
                    m_unionmode = UNIONMODE.UNIONMODE_INDIVIDUAL;
                }
                else if (e.Message == "FALSE")
                {
                    m_unionmode = UNIONMODE.UNIONMODE_UNION;
                }

                m_infostate.m_bhaszhuji = true;
                m_infostate.CheckState();
            }
            #endregion
            #region 第二部分考试系统控制相关网络消息
            else if (e.MsgType == MSGTYPE.MSGTYPE_NEXTEXAM)
            {
                GotoNextExam(true);
            }
            else if (e.MsgType == MSGTYPE.MSGTYPE_STOPOTHEREDIT)
            {
                shouquan(e.Message);
            }
            else if (e.MsgType == MSGTYPE.MSGTYPE_APP_EXIT)//教员结束考试
            {
                // b_teacher_out is set before timer_end is enabled, so the timer's tick handler
                // can already read it on its first tick.
                EndCurrentExam("teacher");
                b_teacher_out = true;
                timer_end.Enabled = true;
            }
            else if (e.MsgType == MSGTYPE.MSGTYPE_NEXTEXAM)
            {
                GotoNextExam(true);
            }
            else if (e.MsgType == MSGTYPE.PAPERLOADDONE)
            {
                BeginExam();
            }
            else if (e.MsgType == MSGTYPE.MSGTYPE_UP_VIEWSTUTIS)
            {
                ChangeChosenMode(true);
            }
            else if (e.MsgType == MSGTYPE.MSGTYPE_DOWN_VIEWSTUTIS)
            {
                ChangeChosenMode(false);
            }
            else if (e.MsgType == MSGTYPE.MSGTYPE_SAVEEXAMPAPER)//自动保存试卷
            {
                AutoSaveCurrentExamKM();
            }
            else if (e.MsgType == MSGTYPE.MSGTYPE_EXAM_PAPER) //试卷生成信息
            {
                // The message must be "path,elapsedSeconds,sections", and any other field count is
                // ignored. The saved files named by path are loaded from the savekm folder, and
                // the elapsed seconds are turned back into a start time.
                string[] infos = e.Message.Split(',');
                if (infos.Length == 3)
                {
                    string exampath = infos[0];
                    double begintime=Convert.ToDouble( infos[1]);
                    double sections = Convert.ToDouble(infos[2]);
                    Exam_Load_KM(exampath);
                    m_exampaer.m_pausesections = sections;
                    DateTime now = DateTime.Now;
                    // The casts truncate to whole seconds. For 3725 seconds: hour = 3725/3600 = 1,
                    // minute = (3725-3600)/60 = 2, second = 3725-3600-120 = 5, so m_begintime
                    // becomes now minus 1:02:05.
                    int hour = (int)begintime / 3600;
                    int minutue = (int)(begintime - 3600 * hour) / 60;
                    int second = (int)(begintime - 3600 * hour - 60 * minutue);
                    System.TimeSpan span = new TimeSpan(hour, minutue, second);
                    m_exampaer.m_begintime = now.Subtract(span);

                }
            }
            else if (e.MsgType == MSGTYPE.MSGTYPE_GETPOINTDATA)
            {
                SendBLJSData();
            }
            else if (e.MsgType == MSGTYPE.MSGTYPE_GETTXTLIST)
            {
                SendKMListData();
            }
            else if (e.MsgType == MSGTYPE.MSGTYPE_EXAM_LOADKM)
            {
                // The file name from the message is joined to the current km folder.
                // IsPathInsideFolder turns away names such as "..\\other.km" that resolve outside
                // that folder, before any existence check or load.
                string kmdir = m_autokm.m_kmpath + m_autokm.m_curkmid + "\\";
                string kmpath = kmdir + e.Message;
                if (IsPathInsideFolder(kmdir, kmpath) && File.Exists(kmpath))
                {
                    // Show is modeless, so Main_ReadKM2 and ReSendScores run while the notice is
                    // on screen.
                    FrmInfomation frm = new FrmInfomation("提示", "正在加载快门...快门文件：" + kmpath, FrmInfomation.MODE_3_SURE);
                    frm.Show();
                    Main_ReadKM2(kmpath);
                    ReSendScores();
                }
            }
            #endregion

            #region 第三部分识图和脚本相关消息
            else if (e.MsgType == MSGTYPE.MSGTYPE_SENDREFTXTDATA)
            {
                m_ac_scrip.AddList(e.Data); //接收识图错误文件
            }
            #endregion
            // No branch changes the value returned; it is the receiver station carried in the
            // event args.
            return e.Receiver_Station;
		}
        /// <summary>
        /// Pass-through with the same arguments and result, so both entry points behave
        /// identically.
        /// </summary>
        public int RefreshHistory(object sender, ReceiveMessageEventArgs e)
        {
            return Main_RefreshHistory(sender, e);
        }
        public void AutoSaveCurrentExamKM()
        {
            // 考生学号_考题号.sav，教师站在 MSGTYPE_EXAM_PAPER 中以这个名字要回
            Directory.CreateDirectory(ProjectPath + ProjectName + "savekm\\");
            Exam_AutoSave_KM(StudentNumber + "_" + m_exampaer.m_curexam.ToString() + ".sav");
        }
        /// <summary>
        /// Returns true only when path, fully resolved, lies under baseDir; a null or empty baseDir
        /// means the current directory. Any exception from GetFullPath, for example on a null path
        /// or invalid characters, gives false.
        /// </summary>
        private static bool IsPathInsideFolder(string baseDir, string path)
        {
            try
            {
                string fullBase = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
                // The trailing separator keeps a sibling folder from matching by prefix, so
                // "C:\\km\\1\\" does not accept "C:\\km\\10\\a.sav". ".." segments are resolved
                // first, so "C:\\km\\1\\..\\2\\a.sav" becomes "C:\\km\\2\\a.sav" and is rejected.
                // The comparison ignores case.
                if (!fullBase.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    fullBase += Path.DirectorySeparatorChar;
                }
                string fullPath = Path.GetFullPath(path);
                return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 加载科目三自动保存的文件
        /// </summary>
        /// <param name="kmname"></param>
        public void Exam_Load_KM(string kmname)
        {
            string savedir = ProjectPath + ProjectName + "savekm\\";
            string savekmpath = "";

            savekmpath = savedir + kmname;
            if (!IsPathInsideFolder(savedir, savekmpath))
            {
                return;
            }
            if (File.Exists(savekmpath))
            {
                m_pointlib.NM_LOAD_POINT_NEW(savekmpath, PointRunMode);
            }
            if (File.Exists(savekmpath + ".gds"))
            {
                m_pointlib.NM_MDC_READDATA(savekmpath + ".gds");
            }
            if (File.Exists(savekmpath + ".pf"))
            {
                if (m_pingfenfrm != null)
                {
                    // The scoring file is only read when the scoring form exists; otherwise the
                    // ".pf" file is left unread.
                    m_pingfenfrm.ReadPingfen(savekmpath + ".pf");
                }
            }
            if (File.Exists(savekmpath + ".ls.xml"))
            {
                LoadLSData(savekmpath + ".ls.xml");
            }
        }
        /// <summary>
        /// 保存科目三自动保存的文件
        /// </summary>
        /// <param name="kmname"></param>
        private void Exam_AutoSave_KM(string kmname)
        {
            string savedir = ProjectPath + ProjectName + "savekm\\";
            string savekmpath = "";
            savekmpath = savedir + kmname;

            try
            {
                m_pointlib.NM_SAVE_POINT(savekmpath);
                m_pointlib.NM_MDC_SAVEDATA(String.Empty, savekmpath + ".gds");
                if (m_pingfenfrm != null)
                {
                    m_pingfenfrm.SavePingfen(savekmpath + ".pf");
                }
                SaveLSData(savekmpath + ".ls.xml");
            }
            catch { }
        }
        /// <summary>
        /// 显示第一个常用图形
        /// </summary>
        public void ShowFirstControl()
        {
            if (!CanUserOpenWindows()) return;
            string cgpath = m_strWorkPath + "env\\cg\\CGData.xml";
            if (System.IO.File.Exists(cgpath))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(cgpath);
                XmlNode rootnode = doc.DocumentElement;
                XmlNode node = rootnode.FirstChild;
                string gname = "";
                for (; node != null; node = node.NextSibling)
                {
                    gname = node.LocalName;
                    if (gname != string.Empty && node.NodeType == XmlNodeType.Element)
                    {
                        ShowCGWin(m_strWorkPath, gname);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// 显示第一个断面图
        /// </summary>
        public void ShowFirstPoint()
        {
            if (!CanUserOpenWindows()) return;
            string filepath = m_strWorkPath + "run\\point2.reg";
            if (System.IO.File.Exists(filepath))
            {
                StringBuilder ss = new StringBuilder();
                using (StreamReader reader = new StreamReader(filepath, System.Text.Encoding.GetEncoding("GB2312")))
                {
                    string data = "";
                    string count = "";
                    string text = "";
                    while ((data = reader.ReadLine()) != null)
                    {
                        if (data == "P01")
                        {
                            if ((count = reader.ReadLine()) != null)
                            {
                                // A count that is not a number throws. A count of zero skips the
                                // inner loop, and scanning then continues with the following lines
                                // for another "P01".
                                int xmcount = Convert.ToInt32(count);
                                for (int i = 0; i < xmcount; i++)
                                {
                                    if ((text = reader.ReadLine()) != null)
                                    {
                                        ShowFrmXimu(text);
                                        return;

                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads env\\qushi.anc two lines at a time: a label line, then the argument passed to
        /// show_Qushi. Both reads happen on each pass, so the pairs stay aligned. The first pair
        /// with a non-empty label is shown, and an unpaired last line is ignored.
        /// </summary>
        public void ShowFirstQushi()
        {
            if (!CanUserOpenWindows()) return;
            string csvfilepath = m_strWorkPath + "env\\qushi.anc";
            if (System.IO.File.Exists(csvfilepath))
            {
                StringBuilder ss = new StringBuilder();
                using (StreamReader reader = new StreamReader(csvfilepath, System.Text.Encoding.GetEncoding("GB2312")))
                {
                    string data = "";
                    string text = "";
                    while ((data = reader.ReadLine()) != null)
                    {
                        if ((text = reader.ReadLine()) != null)
                        {
                            if (data != string.Empty)
                            {
                                show_Qushi(text);
                                return;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Reads env\\huamiancaidan.anc in groups of three lines. The first pass with a non-empty
        /// first line runs its second line through OnCommand, and the third line is read only to
        /// keep the groups aligned. A trailing incomplete group is ignored.
        /// </summary>
        public void ShowFirstGraphy()
        {
            if (!CanUserOpenWindows()) return;
            string csvfilepath = m_strWorkPath + "env\\huamiancaidan.anc";
            if (System.IO.File.Exists(csvfilepath))
            {
                StringBuilder ss = new StringBuilder();
                using (StreamReader reader = new StreamReader(csvfilepath, System.Text.Encoding.GetEncoding("GB2312")))
                {
                    string data = "";
                    string text = "";
                    string text2 = "";
                    while ((data = reader.ReadLine()) != null)
                    {
                        if ((text = reader.ReadLine()) != null)
                        {
                            if ((text2 = reader.ReadLine()) != null)
                            {
                                if (data != string.Empty)
                                {
                                    OnCommand(text);
                                    return;

                                }
                            }
                        }
                    }
                }
            }


        }

        /// <summary>
        /// 根据试卷文件编号和用卷计数，返回此卷对应的命令列表,只支持全随机抽题(ExamPaper 1)时调用
        /// </summary>
        /// <param name="orderid">命令号</param>
        /// <param name="usecount">应该被用的次数</param>
        /// <returns></returns>
        public int[] ParseOrder(int orderid, int usecount)
        {
            #region 检查关键数据是否有效
            if (m_sikaoti_pointdata == null)
            {
                return null;
            }
            #endregion
            #region 查找对应的命令行
            string cmdline = string.Empty;
            int itemcount = 0, v = 0;
            string[] pfscore = null;
            foreach (DataRow row in m_sikaoti_pointdata.Tables[0].Rows)
            {
                // IDs are compared as text, so a stored "007" does not match order 7.
                if (row["ID"].ToString() == orderid.ToString())
                {
                    char[] splitchar = { ',' };
                    // Split never returns an empty array, so an empty 评分点 value still gives
                    // itemcount 1. The itemcount check below only fails when no row was found.
                    pfscore = row["评分点"].ToString().Split(splitchar);
                    cmdline = row["命令行"].ToString().Trim();
                    break;
                }
            }
            #endregion
            #region 检查关键数据是否有效并检查应该被使用的字段是否存在
            if (pfscore == null)
            {
                return null;
            }
            itemcount = pfscore.Length;
            if (itemcount <= 0)
            {
                return null;
            }
            if (cmdline.Equals(string.Empty))
            {
                return null;
            }

            #endregion
            int[] temp = new int[itemcount];
            bool foundordered = false;
            int s = 0;
            #region 搜索所有随机题库
            // Each stored row for this order supplies one SKTID and uses up one of its UsedCount.
            // The method returns once itemcount IDs are collected, and returns null at the first
            // row whose count has already reached zero.
            foreach (DataRow row in m_sikaoti_pointdata.Tables["SKTPINGFEN"].Rows)
            {
                if (row["OrderID"].ToString() == orderid.ToString())
                {
                    if (Convert.ToInt32(row["UsedCount"]) <= 0)
                    {
                        return null;
                    }
                    foundordered = true;
                    row["UsedCount"] = Convert.ToInt32(row["UsedCount"]) - 1;
                    temp[s] = Convert.ToInt32(row["SKTID"]);
                    s++;
                }
                if (s >= itemcount)
                {
                    return temp;
                }
            }
            #endregion
            bool parsed = false;
            // Once any stored row matched, foundordered is set and no generation happens. So when
            // fewer stored rows than itemcount exist, parsed stays false and the result is null.
            if (!foundordered)
            {
                #region 组装随机题
                cmdline = cmdline.Trim();
                if (cmdline.Trim().StartsWith("A"))
                {
                    if (cmdline.Length > 2)
                    {
                        // The letter and the character after it are dropped, and the rest must
                        // parse as an integer equal to itemcount; text that is not a number
                        // throws. Lines of two characters or fewer build nothing.
                        cmdline = cmdline.Remove(0, 2);

                        if (Convert.ToInt32(cmdline) == itemcount)
                        {
                            if (TkTest.Tk.s_nNums >= itemcount)
                            {
                                //生成001至999不重复的组合
                                Random random = new Random((int)DateTime.Now.Ticks);
                                ArrayList arr = new ArrayList(itemcount);
                                int index = 0;
                                while (arr.Count < itemcount)
                                {
                                    // Random.Next excludes its upper bound, so IDs come from 1 to
                                    // s_nNums. Duplicates are redrawn until itemcount distinct
                                    // IDs exist.
                                    int randNum = random.Next(1, TkTest.Tk.s_nNums + 1);
                                    //数值重复排除
                                    if (!arr.Contains(randNum))
                                    {
                                        // temp, the new rows and pfscore share one index, so the
                                        // n-th drawn ID is paired with the n-th scoring point.
                                        temp[index] = randNum;
                                        DataRow new_row = m_sikaoti_pointdata.Tables["SKTPINGFEN"].NewRow();
                                        new_row["OrderID"] = orderid;
                                        new_row["SKTID"] = randNum;
                                        new_row["PFPoints"] = pfscore[index];
                                        new_row["Value"] = 0;
                                        // The current call counts as one use. With usecount 1 the
                                        // stored rows hold 0, so the next call for this order
                                        // returns null at the UsedCount check.
                                        new_row["UsedCount"] = usecount - 1;
                                        m_sikaoti_pointdata.Tables["SKTPINGFEN"].Rows.Add(new_row);
                                        index++;
                                        arr.Add(randNum);
                                    }
                                }
                                parsed = true;
                            }
                        }
                    }
                }
                else if (cmdline.Trim().StartsWith("F"))
                {
                    // Forms are "F<start>T<end>R<count>", which draws count distinct IDs, and
                    // "F<start>T<end>", which takes the IDs in order. For "F10T20R3" start is 10,
                    // end is 20 and 3 IDs are drawn from 10 to 19. A 'T' or 'R' in the first
                    // position, or text that is not a number, gives null or throws.
                    if (cmdline.Trim().Length < 4)
                    {
                        return null;
                    }
                    cmdline = cmdline.Remove(0, 1);
                    int startindex = cmdline.IndexOf('T');
                    if (startindex <= 0)
                    {
                        return null;
                    }
                    int start = Convert.ToInt32(cmdline.Substring(0, startindex));
                    cmdline = cmdline.Remove(0, startindex + 1);
                    if (cmdline == "")
                    {
                        return null;
                    }
                    if (cmdline.Contains("R"))
                    {
                        startindex = cmdline.IndexOf('R');
                        if (startindex <= 0)
                        {
                            return null;
                        }
                        int end = Convert.ToInt32(cmdline.Substring(0, startindex));
                        cmdline = cmdline.Remove(0, startindex + 1);
                        int c = Convert.ToInt32(cmdline);
                        if (c == itemcount)
                        {
                            // The range must hold itemcount distinct IDs, or none is built.
                            if (TkTest.Tk.s_nNums >= itemcount && end - start >= itemcount)
                            {
                                //生成001至999不重复的组合
                                Random random = new Random((int)DateTime.Now.Ticks);
                                ArrayList arr = new ArrayList(itemcount);
                                int index = 0;
                                while (arr.Count < itemcount)
                                {
                                    // The upper bound is exclusive here too.
                                    int randNum = random.Next(start, end);
                                    //数值重复排除
                                    if (!arr.Contains(randNum))
                                    {
                                        temp[index] = randNum;
                                        DataRow new_row = m_sikaoti_pointdata.Tables["SKTPINGFEN"].NewRow();
                                        new_row["OrderID"] = orderid;
                                        new_row["SKTID"] = randNum;
                                        new_row["PFPoints"] = pfscore[index];
                                        new_row["Value"] = 0;
                                        new_row["UsedCount"] = usecount - 1;
                                        m_sikaoti_pointdata.Tables["SKTPINGFEN"].Rows.Add(new_row);
                                        index++;
                                        arr.Add(randNum);
                                    }
                                }
                                parsed = true;
                            }
                        }
                    }
                    else
                    {
                        int end = Convert.ToInt32(cmdline);
                        // The range is inclusive here: "F10T12" yields 10, 11 and 12, and only
                        // when itemcount is 3.
                        if (end - start + 1 == itemcount)
                        {
                            for (int j = 0; j < itemcount; j++)
                            {
                                // s is still zero here because it only advances in the stored-row
                                // loop, and that loop matched no row on this path.
                                temp[s] = start + j;
                                DataRow new_row = m_sikaoti_pointdata.Tables["SKTPINGFEN"].NewRow();
                                new_row["OrderID"] = orderid;
                                new_row["SKTID"] = start + j;
                                new_row["PFPoints"] = pfscore[j];
                                new_row["Value"] = 0;
                                new_row["UsedCount"] = usecount - 1;
                                m_sikaoti_pointdata.Tables["SKTPINGFEN"].Rows.Add(new_row);
                                s++;
                            }
                            parsed = true;
                        }
                    }
                }
                else
                {
                    // Any other command line is read as an explicit comma list of IDs. The list
                    // must have exactly itemcount entries, each trimmed and parsed; an entry that
                    // is not a number throws.
                    string[] templist = cmdline.Split(',');
                    if (templist.Length == itemcount)
                    {
                        for (int i = 0; i < itemcount; i++)
                        {
                            temp[i] = Convert.ToInt32(templist[i].Trim());
                            DataRow new_row = m_sikaoti_pointdata.Tables["SKTPINGFEN"].NewRow();
                            new_row["OrderID"] = orderid;
                            new_row["SKTID"] = temp[i];
                            new_row["PFPoints"] = pfscore[i];
                            new_row["Value"] = 0;
                            new_row["UsedCount"] = usecount - 1;
                            m_sikaoti_pointdata.Tables["SKTPINGFEN"].Rows.Add(new_row);

                        }
                        parsed = true;
                    }
                }
            }
            #endregion
            // parsed stays false when the command form did not match itemcount, or the ID pool or
            // range was too small to draw from.
            if (!parsed)
            {
                return null;
            }
            else
            {
                return temp;
            }
        }

        /// <summary>
        /// 发送非脚本识图过程数据组
        /// </summary>
        /// <param name="data"></param>
        private void SendRunAccident(DataSet data)
        {
            if (m_client != null)
            {
                m_client.SendDataSet(data, MSGTYPE.MSGTYPE_EXECUTE_XIMU);
            }
        }
		#endregion

        #region 加密狗相关部分
        /// <summary>
        /// Returns at once when m_biniecf is set. Any earlier activation thread is aborted first,
        /// so at most one AutoCheckActive thread started here is running.
        /// </summary>
        private void LoadECFConfig()
        {
            if (m_biniecf) return;
            string filepath = _runpath + "pispnet.ecf";

            if (m_autocheckserver != null)
            {
                m_autocheckserver.Abort();
                m_autocheckserver = null;
            }

            DataSet ds = new DataSet();
            string msgpath = m_strWorkPath + "ProductMessage.xml";
            if (File.Exists(msgpath))
            {
                ds.ReadXml(m_strWorkPath + "ProductMessage.xml");
                // Only the first row of the first table is read; a file with no rows throws here.
                // Without the file both values are empty, which makes the unit check below fail
                // for types 4 and 5.
                DanyuanID = ds.Tables[0].Rows[0]["UID"].ToString().Trim();
                DanyuanVer = ds.Tables[0].Rows[0]["Version"].ToString().Trim();
            }
            else
            {
                DanyuanID = string.Empty;
                DanyuanVer = string.Empty;
            }
            ds.Dispose();
            ds = null;

            if (File.Exists(filepath))
            {
                axESPassLic1.LoadECS(filepath);
                m_idogtype = axESPassLic1.GetECFType();
                m_sdogusername = axESPassLic1.GetUserName();
                m_idogusenumber = axESPassLic1.GetUseNumber();
                m_suserid = axESPassLic1.GetUserID();
                m_sproductid = axESPassLic1.GetProdcutID();
                // This station's activation settings (激活管理, activeconfig.xml) choose activation
                // by the teacher station (type 5) or over the internet (type 4).
                LoadActiveConfigFromFile();

                // LoadActiveConfigFromFile replaces m_idogtype with 4 or 5 whenever
                // activeconfig.xml has a userconfig row. In that case the type 0 to 3 and type 6
                // branches below are reached only for a station without that file or row.
                if ((m_idogtype == 4) || (m_idogtype == 5))
                {
                    if (RunMode != 4)
                    {
                        if (DanyuanID == string.Empty)
                        {
                            m_bwaitactive = false;
                            m_bdogok = false;
                            dogTimer.Enabled = true;

                            error_string = "不支持的单元！";
                            return;
                        }
                        if (!axESPassLic1.FindUnit(DanyuanID))
                        {
                            // On failure error_string is set, m_bdogok is cleared, dogTimer is
                            // started and the rest of the setup, including activation, is skipped.
                            m_bwaitactive = false;
                            m_bdogok = false;
                            dogTimer.Enabled = true;

                            error_string = "不支持的单元！";
                            return;
                        }
                    }
                }

                if ((m_idogtype == 0) || (m_idogtype == 3))
                {
                    // With RunMode 4 and webRunMode 2 no check is made, and m_bdogok keeps
                    // whatever value it already had.
                    if ((RunMode == 4) && (webRunMode == 2))
                    { 

                    }
                    else
                    {
                        if (axESPassLic1.CheckDog() == 0)
                        {
                            m_bdogok = true;
                        }
                        else
                        {
                            m_bdogok = false;
                            dogTimer.Enabled = true;
                        }
                    }
                    
                }
                else if ((m_idogtype == 1) || (m_idogtype == 2))
                {
                    m_bdogok = false;
                    dogTimer.Enabled = true;
                }
                else if (m_idogtype == 6)
                {
                    ESAConnect.ESAClient client1 = new ESAConnect.ESAClient();

                    // If the connection fails, m_bdogok keeps its value and dogTimer is not
                    // started. The client is released either way, and SubmitAccessInfos opens its
                    // own connection.
                    if (client1.ConnectToServer(5012))
                    {
                        if (client1.IsDogOK(m_suserid))
                        {
                            m_bdogok = true;
                        }
                        else
                        {
                            m_bdogok = false;
                            dogTimer.Enabled = true;
                        }
                    }
                    client1.Release();
                    SubmitAccessInfos();
                }
                else if ((m_idogtype != 4) && (m_idogtype != 5))
                {
                    dogTimer.Enabled = true;
                }

                if (m_idogtype == 4)
                {
                    
                    // Activation of type 4 runs synchronously on the calling thread, and dogTimer
                    // is started when it fails.
                    m_bwaitactive = true;
                    m_bdogok = ActiveProductFromInternet(m_suserid, m_sproductid);
                    m_bwaitactive = false;
                    if (!m_bdogok)
                    {
                        dogTimer.Enabled = true;
                    }
                }
                else if (m_idogtype == 5)
                {
                    m_bwaitactive = true;
                    m_bactivefromteacher = true;
                    // The thread loops without end and is kept in m_autocheckserver, so a later
                    // call to this method can abort it.
                    m_autocheckserver = new Thread(AutoCheckActive);
                    m_autocheckserver.Start();
                }
            }
            else
            {
                dogTimer.Enabled = true;
            }
        }

        /// <summary>
        /// 从文件中读取本机激活信息
        /// </summary>
        private void LoadActiveConfigFromFile()
        {
            string filepath = ProjectPath + "activeconfig.xml";

            if (!File.Exists(filepath)) return;
            DataSet ds = new DataSet();

            ds.ReadXml(filepath);

            if (ds.Tables["userconfig"] == null) return;
            if (ds.Tables["userconfig"].Rows.Count <= 0) return;
            string user = ds.Tables["userconfig"].Rows[0]["userid"].ToString();
            int actype = Convert.ToInt32(ds.Tables["userconfig"].Rows[0]["actype"]);
            m_suserid = user;
            if (actype == 1)
            {
                m_idogtype = 5;
            }
            else
            {
                m_idogtype = 4;
            }
        }

        /// <summary>
        /// 显示用户激活信息
        /// </summary>
        public void ShowAcitveInfoDig()
        {
            FrmActiveInfo frm = new FrmActiveInfo();
            frm.m_idogtype = m_idogtype;
            frm.m_sdogusername = m_sdogusername;
            frm.m_suserid = m_suserid;
            frm.m_sproductid = m_sproductid;
            frm.m_bdogok = m_bdogok;
            frm.m_bactivefromteacher = m_bactivefromteacher;
            frm.TeacherIP = TeacherIP;
            frm.sProjectInitPath = ProjectPath;
            frm.m_bwaitactive = m_bwaitactive;
            frm.ShowDialog();
        }

        /// <summary>
        /// 激活线程函数
        /// </summary>
        public void AutoCheckActive()
        {
            while (true)
            {
                try
                {
                    
                    bool b = false;
                    for (int i = 0; i < 5; i++)
                    {
                        bool ret=ActiveProductFromTeacher(m_suserid, m_sproductid);
                        if (ret) b = true;
                        if (b)
                        {
                            m_bactivefromteacher = b;
                            m_bwaitactive = false;
                            Thread.Sleep(60000);
                        }
                        else
                        {
                            Thread.Sleep(30 * 1000);
                        }
                    }
                    
                    m_bactivefromteacher = b;
                    m_bwaitactive = false;
                }
                catch
                {
                    m_bactivefromteacher = false;
                    m_bwaitactive = false;
                }
                if (m_bactivefromteacher)
                {
                    Thread.Sleep(300000);
                }
                else
                {
                    Thread.Sleep(60 * 1000);
                }
            }
        }
        /// <summary>
        /// 记载客户机连接服务器的接入记录，用于查询连接服务器的IP及时间。
        /// </summary>
        private void SubmitAccessInfos()
        {
            try
            {
                //获取客户IP
                string ipaddr = "";
                ESAConnect.SystemInfo sysinf = new ESAConnect.SystemInfo();
                IPAddress[] ous = Dns.GetHostAddresses(Dns.GetHostName());

                if (ous.Length > 0)
                {
                    ipaddr = ous[0].ToString();
                }
                ESAConnect.ESAClient client = new ESAConnect.ESAClient();
                client.ConnectToServer(5012);
                client.AccessInfo_AddAccessInfo(Dns.GetHostName(), ipaddr, sysinf.GetMacID(), m_sproductid, m_suserid);

                client.Release();
            }
            catch
            {
            }
        }

        /// <summary>
        /// 从教员处激活本机
        /// </summary>
        /// <param name="user"></param>
        /// <param name="product"></param>
        /// <returns></returns>
        private bool ActiveProductFromTeacher(string user, string product)
        {
            bool blSuccess = false;
            try
            {
                ESAConnect.ESAClient client = new ESAConnect.ESAClient();
                client.ConnectToServer(TeacherIP, 5012);

                blSuccess = client.ActiveClient(user, product);
                client.Release();
            }
            catch
            {
            }
            return blSuccess ;
        }
        /// <summary>
        /// 从互联网激活本机
        /// </summary>
        /// <param name="user"></param>
        /// <param name="product"></param>
        private bool ActiveProductFromInternet(string user, string product)
        {
            ESAConnect.ESAClient client = new ESAConnect.ESAClient();


            if (!client.ConnectToServer(5012))
            {
                client.Release();
                return false;
            }

            DataSet ds = client.GetProductActiveInfo(user, product);
            if (ds == null)
            {
                client.Release();
                return false;
            }
            if (ds.Tables["LicData"] == null)
            {
                client.Release();
                return false;
            }
            if (ds.Tables["LicData"].Rows.Count < 1)
            {
                client.ResisterProduct(product, user, ProjectPath);
                client.CheckLicenseQuick();

                ds = client.GetProductActiveInfo(user, product);
                if (ds == null)
                {
                    client.Release();
                    return false;
                }
                if (ds.Tables["LicData"] == null)
                {
                    client.Release();
                    return false;
                }
                if (ds.Tables["LicData"].Rows.Count < 1)
                {
                    client.Release();
                    return false;
                }
            }
            DataRow dr = ds.Tables["LicData"].Rows[0];

            bool canactive = Convert.ToBoolean(dr["CanActive"]);
            string desc = dr["Desc"].ToString();

            int cantimes = Convert.ToInt32(dr["CanUseTime"]);

            // m_acdesc is stored whenever a LicData row exists, but m_canuseday only when
            // activation succeeds.
            m_acdesc = desc;


            if ((canactive) && (cantimes > 0))
            {
                m_canuseday = cantimes;
                client.Release();
                return true;
            }

            client.Release();
            return false;

        }
        #endregion

        /// <summary>
        /// Disposes the designer components only when called with disposing true, then lets the
        /// base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
	}
}
