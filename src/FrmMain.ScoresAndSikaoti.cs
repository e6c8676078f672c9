/*
 * Computes the trainee's current score, records it in a per-exam score table with a weighted
 * total, and sends it to the teacher side through m_client. It also runs the joint-operation link
 * through the EsCStudent1 control, writes the log file, prints an operation-data report and loads
 * and shows the think-question (思考题) pages. Scores come from m_pingfenfrm when m_nExamType is 0
 * and from GetCurrentScore otherwise. MakeCurrentScoreInfoData rebuilds CurrentExamData's
 * TotalState row, which CurTotalScore then reads, so every sender calls it before building its
 * message. Think-question windows share m_sikaoti_pointdata, which GetSiKaoTi fills, and the
 * webSikaotiAll browser, whose page the InitSikaoti overloads load.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Net;
using System.IO;
using AxEsCStudentLib;
using ATLIB32Lib;
using NetWorkingLib;
using System.Text;

namespace IxreVio
{
	public partial class FrmMain : System.Windows.Forms.Form
	{

		#region Frm
		#endregion

		#region 变量
        public virtual void OnKeyboardCommand(string keyname)
        {
            // A named key of the DeltaV or keypad board, or a button's command, opens the display
            // or runs the menu word of that name.
            OnCommand(keyname);
        }

		public string CurTotalScore
		{
			get
			{
				string totalscore;

				try
				{
					// Reads the TotalScore that MakeCurrentScoreInfoData last wrote into
					// TotalState row 0. With no data, no row or any exception, such as a missing
					// table, it yields an empty string rather than throwing.
					if(CurrentExamData!=null&&CurrentExamData.Tables["TotalState"].Rows.Count>0)
					{
						totalscore=CurrentExamData.Tables["TotalState"].Rows[0]["TotalScore"].ToString();
					}
					else
					{
						totalscore=string.Empty;
					}
				}
				catch
				{
					totalscore=string.Empty;
				}

				return totalscore;
			}
		}
		#endregion

		#region 属性
		private string IPStr
		{
			get
			{
				// The host lookup runs only while the cached value is empty. If the host has no
				// addresses, the value stays empty and the lookup is retried on the next read.
				if(_ipstr=="")
				{
					IPAddress[] ips=Dns.GetHostAddresses(Dns.GetHostName());
					if(ips.Length>0)
					{
						_ipstr=ips[0].ToString();
					}
				}
				return _ipstr;
			}
		}

		public string StudentName
		{
			get{return _studentname;}
			set{_studentname = value;}
		}

		public string StudentNumber
		{
			get{return _studentnumber;}
			set{_studentnumber = value;}
		}

		public int Station
		{
			get{return _station;}
			set{_station = value;}
		}

		public string TeacherIP
		{
			get{return _teacherip;}
			set{_teacherip = value;}
		}

		public int RunMode
		{
			get{return _runmode;}
			set{_runmode = value;}
		}
		#endregion

		#region 方法

		#region 联合考核

		public void InitUnionCtrl()
		{
			// OnChangeToServer, OnConnectionComplete and OnConnectionDrop are subscribed by the designer.
			EsCStudent1.OnUserMsg += new _DEsCStudentEvents_OnUserMsgEventHandler(EsCStudent1_OnUserMsg);
		}

		private void EsCStudent1_OnChangeToServer(object sender, EventArgs e)
		{
			// Becoming the group server is reported to the teacher as a UNIONSWITCH message with
			// the text TRUE.
			m_unionstring = "已经连接操作组：" + m_unionservername;
			m_unionmode = UNIONMODE.SERVER;
			m_client.SendString("TRUE",MSGTYPE.UNIONSWITCH);
		}

		private void EsCStudent1_OnConnectionComplete(object sender, EventArgs e)
		{
			m_unionstring = "已经连接操作组：" + m_unionservername;
		}

		private void EsCStudent1_OnConnectionDrop(object sender, EventArgs e)
		{
			// Only a client reconnects, and it goes back to the same server name. In any case the
			// status text falls back to "connecting".
			if(m_unionmode==UNIONMODE.CLIENT)
			{
				EsCStudent1.ConnectServer(m_unionservername);
			}

			m_unionstring = "正在连接操作组：" + m_unionservername;
		}

		private void EsCStudent1_OnUserMsg(object sender, _DEsCStudentEvents_OnUserMsgEvent e)
		{

		}

		#endregion

		#region NET网络
		private void FreshScore()
		{
            string score;
            // Follows the same branches as SendCurrentScore, but only RunMode 2 sends anything.
            // For RunMode 3 or 4 the score table and total are updated locally, and
            // CurrentExamData is not saved.
            if (m_nExamType==0)
            {
                score="";
                if (m_pingfenfrm==null)
                {
                    score="0";
                }
                else
                {
                    score=m_pingfenfrm.GetScore();
                }
                // A "no score" answer from the scoring form leaves everything unchanged.
                if (score=="no score")
                    return;
                if (RunMode==2) 
                {
                    // The message fields are process;training;score;exam index;percent;total. Here
                    // the exam index is 1 at 100 percent, so the total is the score itself.
                    m_client.SetStudentScore(GongyiName+";"+PeixunName+";"+score+";1;100;"+score);
                }
                else if ((RunMode==3 || RunMode==4) && m_exampaer.m_examflag==1) 
                {							
                    MakeCurrentScoreInfoData("考核",score,m_exampaer.m_curexam,m_exampaer.m_curpersent);
                }
                else if ((RunMode==3 || RunMode==4) && m_exampaer.m_examflag==0) 
                {
                    MakeCurrentScoreInfoData("培训",score,m_exampaer.m_curexam,"100");
                }
                else if ((RunMode == 3 || RunMode == 4) && m_exampaer.m_examflag == 2)
                {
                    MakeCurrentScoreInfoData("自由练习", score, m_exampaer.m_curexam, "100");
                }
                else if ((RunMode == 3 || RunMode == 4) && m_exampaer.m_examflag == 3)
                {
                    MakeCurrentScoreInfoData("联合操作", score, 1, "100");
                }
            }
            else
            {
                float f_score = GetCurrentScore();
                MakeCurrentScoreInfoData("考核", f_score.ToString(), m_exampaer.m_curexam, m_exampaer.m_curpersent);
            }
		}

		public void ReSendScores()
		{
			if(CurrentExamData==null)
				return;

			// Each ExamScore row is sent again with the current overall total appended. Three rows
			// produce three messages, all ending with the same CurTotalScore.
			foreach(DataRow row in CurrentExamData.Tables["ExamScore"].Rows)
			{
				string examindex=row["ID"].ToString();
				string persent=row["Persent"].ToString();
				string score=row["Score"].ToString();

				string currentGongyi=row["CurrentGongyi"].ToString();
				string peixunname=row["PeiXunName"].ToString();

				m_client.SetStudentScore(
					currentGongyi+";"
					+peixunname+";"
					+score+";"
					+examindex+";"
					+persent+";"
					+CurTotalScore);
			}
		}

		public void SendCurrentScore()
		{
			string score;
			if(m_nExamType==0)
			{
				score="";
				if(m_pingfenfrm==null)
				{
					score="0";
				}
				else
				{
					score=m_pingfenfrm.GetScore();
				}
				if(score=="no score")return;
				// In RunMode 2 nothing is recorded locally. The score goes out as exam 1 at 100
				// percent, with the score repeated as the total.
				if(RunMode==2)
				{
					m_client.SetStudentScore(GongyiName + ";" + PeixunName + ";" + score + ";1;100;" + score);

				}
				else if((RunMode==3 || RunMode==4) && m_exampaer.m_examflag==1)
				{
				
					// The table is updated first, so the CurTotalScore read while building the
					// message already includes this score.
					MakeCurrentScoreInfoData("考核",score,m_exampaer.m_curexam,m_exampaer.m_curpersent);
					m_client.SetStudentScore(
						GongyiName + ";"
						+ PeixunName + ";"
						+ score + ";"
						+ m_exampaer.m_curexam.ToString() + ";"
						+ m_exampaer.m_curpersent + ";"
						+CurTotalScore);
				}
				else if((RunMode==3 || RunMode==4) && m_exampaer.m_examflag==0)
				{
					MakeCurrentScoreInfoData("培训",score,m_exampaer.m_curexam,"100");
					m_client.SetStudentScore(
						GongyiName + ";" 
						+ PeixunName + ";" 
						+ score + ";" 
						+ m_exampaer.m_curexam.ToString() + ";100;"
						+ CurTotalScore);
				}
				else if((RunMode==3 || RunMode==4) && m_exampaer.m_examflag==2)
				{
					MakeCurrentScoreInfoData("自由练习",score,m_exampaer.m_curexam,"100");
					m_client.SetStudentScore(
						GongyiName + ";" 
						+ PeixunName + ";" 
						+ score + ";" 
						+ m_exampaer.m_curexam.ToString() + ";100;"
						+ CurTotalScore);
				}
				else if((RunMode==3 || RunMode==4) && m_exampaer.m_examflag==3)
				{
					MakeCurrentScoreInfoData("联合操作",score,1,"100");
					m_client.SetStudentScore(GongyiName + ";" + PeixunName + ";" + score + ";1;100;" + score);
				}
			}
			else
			{
				// For a think-question exam, the process field is the literal 思考题 and the name is
				// m_sSikaotiName.
				float f_score=GetCurrentScore();
				MakeCurrentScoreInfoData("考核",f_score.ToString(),m_exampaer.m_curexam,m_exampaer.m_curpersent);
				m_client.SetStudentScore(
					"思考题;"
					+ m_sSikaotiName+ ";"
					+ f_score.ToString() + ";"
					+ m_exampaer.m_curexam.ToString() + ";"
					+ m_exampaer.m_curpersent + ";"
					+ CurTotalScore);
			}

			// Persists the whole DataSet after every send, including the RunMode 2 path that
			// leaves it unchanged.
			m_autokm.SaveScore(CurrentExamData);
		}

		void MakeCurrentScoreInfoData(string examinfo,string sscore,int examid,string persent)
		{
			// The five-argument overload is called with the mode 正常.
			MakeCurrentScoreInfoData(examinfo,sscore,examid,persent,"正常");
		}

		void MakeCurrentScoreInfoData(string examinfo,string sscore,int examid,string persent,string smode)
		{
			try
			{
				// Works on m_client's DataSet from here on. TotalState is cleared first so that it
				// holds at most one summary row.
				CurrentExamData=m_client.CurrentExamData;
				CurrentExamData.Tables["TotalState"].Rows.Clear();
				DataRow toprow=CurrentExamData.Tables["TotalState"].NewRow();

				toprow["UserID"]=m_client.sWT_UserID;
				toprow["StudentName"]=StudentName;
				toprow["StudentNumber"]=StudentNumber;
				toprow["Mode"]=smode;
				toprow["HostName"]=HostName;
				toprow["IPStr"]=IPStr;
				toprow["MachineID"]=MachineID;
				// The mode is also stored on the client, so later client messages can carry it.
				m_client.m_curexammode=smode;

				toprow["ExamInfo"]=examinfo;
				toprow["RoomName"]=m_client.m_roomname;
				toprow["CelueName"]=m_client.m_celuename;
				toprow["CurrentShitiName"]=m_sShitiName;
				toprow["CurrentScore"]=sscore;
				toprow["TotalScore"]="0";
				toprow["ConnectTime"]=m_client.m_linkintime;
				toprow["BeginTime"]=m_client.m_begintime;
				toprow["PlanID"]=m_planid;
				toprow["PayType"]=m_client.sWT_PayType;
				toprow["DeleteScore"]=m_client.sWT_DeleteScore;

				// LastTime is the begin time plus UserAddTimes × 3.3 seconds, rounded to a whole
				// second. For example, 100 gives 330 s, so a begin time of 10:00:00 becomes
				// 10:05:30.
				DateTime currenttime=Convert.ToDateTime(m_client.m_begintime)+new TimeSpan(0,0,Convert.ToInt32(UserAddTimes*3.3));
				toprow["LastTime"]=currenttime.ToString();
				
				bool bfind=false;
				float totalscore=0;
				// Total = Σ score × percent / 100 over all rows, with the row whose ID matches
				// examid replaced by the new values. For example, an unchanged row with 80 at 40
				// percent and a new score of 90 at 60 percent give 32 + 54 = 86. Rows sharing that
				// ID are all overwritten and all counted.
				foreach(object datarow in CurrentExamData.Tables["ExamScore"].Rows)
				{
					DataRow row=(DataRow)datarow;
					string index=row["ID"].ToString();

					if(index==examid.ToString())
					{
						// The process and training columns take the live names for an operation
						// exam, and 思考题 with the think-question name otherwise.
						if(m_nExamType==0)
						{
							row["CurrentGongyi"]=GongyiName;			
							row["PeiXunName"]=PeixunName;
						}
						else
						{
							row["CurrentGongyi"]="思考题";						
							row["PeiXunName"]=m_sSikaotiName;
						}
						row["Time"]=currenttime.ToString();
						// In training mode (examflag 0) an updated row stores the process name as
						// its question name. A new row always stores m_sShitiName.
						if(m_exampaer.m_examflag==0)
						{
							row["CurrentShitiName"]=GongyiName;
						}else
						{
							row["CurrentShitiName"]=m_sShitiName;
						}																				
						row["Score"]=sscore;
						row["Persent"]=persent;

						totalscore=totalscore+(Convert.ToSingle(sscore)*Convert.ToSingle(persent)/100);
						bfind=true;
					}
					else
					{
						totalscore=totalscore+
							(Convert.ToSingle(row["Score"].ToString())*Convert.ToSingle(row["Persent"].ToString())/100);
					}
				}

				// With no row for this exam yet, one is appended and its weighted score is added
				// to the total.
				if(!bfind)
				{
					DataRow row=CurrentExamData.Tables["ExamScore"].NewRow();
					
					if(m_nExamType==0)
					{
						row["CurrentGongyi"]=GongyiName;			
						row["PeiXunName"]=PeixunName;
					}
					else
					{
						row["CurrentGongyi"]="思考题";						
						row["PeiXunName"]=m_sSikaotiName;
					}

					row["Time"]=currenttime.ToString();
					row["CurrentShitiName"]=m_sShitiName;
					row["Score"]=sscore;
					row["Persent"]=persent;
					row["ID"]=examid;
					CurrentExamData.Tables["ExamScore"].Rows.Add(row);

					totalscore=totalscore+(Convert.ToSingle(sscore)*Convert.ToSingle(persent)/100);
				}

				toprow["TotalScore"]=totalscore;
				CurrentExamData.Tables["TotalState"].Rows.Add(toprow);
			}
			catch(Exception e)
			{
				writeLog(e.Message);
			}
		}

		public void SendCurrentScoreDirect()
		{
			// The flag stays 正常 only during an exam (examflag 1) whose current index is still
			// inside the paper. An early hand-in, the last exam passed, or any other exam flag
			// gives 退出.
			string flag="正常";
			if(m_btiqianjiaojuan)
			{
				flag="退出";
			}
            if (m_exampaer.m_examflag == 1)
            {
                if (!(m_exampaer.m_curexam < m_exampaer.PaperData.Tables[0].Rows.Count))
                {
                    flag = "退出";
                }
            }
			else
			{
				flag="退出";
			}

			string score;
			if(m_nExamType==0)
			{
				score="";
				if(m_pingfenfrm==null)
				{
					score="0";
				}
				else
				{
					score=m_pingfenfrm.GetScore();
				}
				if(score=="no score")return;
				// Mirrors SendCurrentScore but uses the Direct send calls and passes the flag into
				// the summary row. For examflags 0 and 2 the last field is the score, not the
				// total.
				if(RunMode==2)
				{
					m_client.SetStudentScoreDirect(GongyiName + ";" + PeixunName + ";" + score + ";1;100;" + score);

				}
				else if((RunMode==3 || RunMode==4) && m_exampaer.m_examflag==1)
				{
				
					MakeCurrentScoreInfoData("考核",score,m_exampaer.m_curexam,m_exampaer.m_curpersent,flag);
					m_client.SetStudentScoreDirect(
						GongyiName + ";"
						+ PeixunName + ";"
						+ score + ";"
						+ m_exampaer.m_curexam.ToString() + ";"
						+ m_exampaer.m_curpersent + ";"
						+CurTotalScore);
				}
				else if((RunMode==3 || RunMode==4) && m_exampaer.m_examflag==0)
				{
					MakeCurrentScoreInfoData("培训",score,m_exampaer.m_curexam,"100",flag);
					m_client.SetStudentScoreDirect(
						GongyiName + ";" 
						+ PeixunName + ";" 
						+ score + ";" 
						+ m_exampaer.m_curexam.ToString() + ";100;"
						+ score);
				}
                else if ((RunMode == 3 || RunMode == 4) && m_exampaer.m_examflag == 2)
                {
                    MakeCurrentScoreInfoData("自由联系", score, m_exampaer.m_curexam, "100", flag);
                    m_client.SetStudentScoreDirect(
                        GongyiName + ";"
                        + PeixunName + ";"
                        + score + ";"
                        + m_exampaer.m_curexam.ToString() + ";100;"
                        + score);
                }
				else if((RunMode==3 || RunMode==4) && m_exampaer.m_examflag==3)
				{
					MakeCurrentScoreInfoData("联合操作",score,1,"100",flag);
					m_client.SetStudentScoreDirect(GongyiName + ";" + PeixunName + ";" + score + ";1;100;" + score);
				}
			}
			else
			{
				float f_score=GetCurrentScore();
				MakeCurrentScoreInfoData("考核",f_score.ToString(),m_exampaer.m_curexam,m_exampaer.m_curpersent,flag);
				m_client.SetStudentScoreDirect(
					"思考题;"
					+ m_sSikaotiName+ ";"
					+ f_score.ToString() + ";"
					+ m_exampaer.m_curexam.ToString() + ";"
					+ m_exampaer.m_curpersent + ";"
					+ CurTotalScore);
			}

			m_autokm.SaveScore(CurrentExamData);
		}

		public void SendString(string strmsg)
		{
			// With no client the message is dropped without error.
			if(m_client != null)
			{
				m_client.SendToServer(strmsg);
			}
		}
		#endregion

		#region 方法		
		public bool SetConfigFileName(string logfile)
		{			
			// The argument is ignored, and the method always returns true.
			return true;
		}
	
		/// <summary>
		/// 设置日志文件名
		/// </summary>
		public bool SetLogFileName(string logfile)
		{						
			// An empty path turns logging off, because writeLog returns at once.
			m_logFilePath = logfile;
			return true;
		}

		/// <summary>
		/// 联合操作模式切换
		/// </summary>
		/// <param name="mode">单机、连接操作组或成为操作组服务器</param>
		public void ChangeUnionMode(UNIONMODE mode,string servername)
		{
			// Asking for the current mode does nothing. A server or client request with an empty
			// name also returns, leaving the mode unchanged.
			if(m_unionmode == mode)
				return;
			
			if(mode == UNIONMODE.SERVER)
			{
				if(servername == string.Empty)
					return;

				EsCStudent1.SetMigrateHostMode(false);
				EsCStudent1.StartServer(servername);
				m_pointlib.Union_MakeServer();
				m_unionservername = servername;
			}
			else if(mode== UNIONMODE.CLIENT)
			{
				if(servername == string.Empty)
					return;
			
				EsCStudent1.SetMigrateHostMode(false);
				
				EsCStudent1.ConnectServer(servername);
				m_pointlib.Union_MakeStu();
				m_unionservername = servername;
			}
			// Any other mode is only recorded, and no call is made on EsCStudent1 or m_pointlib.
			this.m_unionmode = mode;
		}

		/// <summary>
		/// 写日志文件
		/// </summary>
		public void writeLog(string strlog)
		{
			if(m_logFilePath=="")return;

			try
			{
				// Appends one GB2312 line in the form "[time]<tab>text", opening and closing the
				// file on each call. Any I/O error is swallowed, so logging never interrupts the
				// caller.
				using(StreamWriter sw=new StreamWriter(m_logFilePath,true,Encoding.GetEncoding("GB2312")))
				{
					DateTime now=DateTime.Now;
					strlog="["+now.ToString()+"]\t"+strlog+"\r\n";
					sw.Write(strlog);
				}
			}
			catch
			{
			}
		}

		public void OnNetChangePointMessage(string msg)
		{
			// Point changes are forwarded to the group only while the form is in a joint-operation
			// mode.
			if(m_unionmode == UNIONMODE.NOUNION)
				return;

			this.EsCStudent1.SendMsg(msg,1);
		}
		#endregion	
		#region 绘图
		public void SendPFScores()
		{
			string PFstring;
			// The message is "exam index^detail scores", and the same detail string is saved
			// locally for that exam. Exam type 0 sends nothing without a scoring form, and other
			// exam types send nothing.
			switch(m_nExamType)
			{
				case 0:
					if(m_pingfenfrm!=null)
					{
						PFstring=m_pingfenfrm.GetPFScores();
						m_client.SetStudentPFScore(m_exampaer.m_curexam.ToString()+"^"+PFstring);
						m_autokm.SavePFScore(PFstring,m_exampaer.m_curexam);
					}
					break;
				case 1:
					PFstring=GetPFScore();
					m_client.SetStudentPFScore(m_exampaer.m_curexam.ToString()+"^"+PFstring);
					m_autokm.SavePFScore(PFstring,m_exampaer.m_curexam);
					break;
			}
		}

		public void SendPFScoresDirect()
		{
			string PFstring;
			// Same as SendPFScores but through the Direct client calls.
			switch(m_nExamType)
			{
				case 0:
					if(m_pingfenfrm!=null)
					{
						PFstring=m_pingfenfrm.GetPFScores();
						m_client.SetStudentPFScoreDirect(m_exampaer.m_curexam.ToString()+"^"+PFstring);
						m_autokm.SavePFScore(PFstring,m_exampaer.m_curexam);
					}
					break;
				case 1:
					PFstring=GetPFScore();
					m_client.SetStudentPFScoreDirect(m_exampaer.m_curexam.ToString()+"^"+PFstring);
					m_autokm.SavePFScore(PFstring,m_exampaer.m_curexam);
					break;
			}
		}
		#endregion

		#region 操作报表
		/// <summary>
		/// 制作操作数据报表
		/// </summary>
		public void MakeOperateRPT()
		{
			// Without the operation-data file no report is made.
			string filename=m_strWorkPath + "操作数据.txt";
			if(!File.Exists(filename))return;

			DataSet data=new DataSet();
			data.Tables.Add("point");
			data.Tables[0].Columns.Add("point");
			data.Tables[0].Columns.Add("desc");

			StreamReader sr=new StreamReader(filename,Encoding.GetEncoding("GB2312"));
			try
			{
				// The first line is read and discarded as a header, and each later line is split
				// on commas. The point tag is field 2 and its description field 4.
				string strline=sr.ReadLine();
				while((strline=sr.ReadLine())!=null)
				{
					string s = strline.Trim();
            
					string[] buffer=s.Split(new char[]{','});
					try
					{
						DataRow row=data.Tables[0].NewRow();
						row["point"]=buffer[2];
						row["desc"]=buffer[4];
						data.Tables[0].Rows.Add(row);
					}
					catch
					{
						// A line with fewer than five fields shows a message box and is skipped.
						// Reading continues, so each bad line raises its own box.
						MessageBox.Show("操作数据文件错误!");
					};
				}
			}
			finally
			{
                if (sr != null) sr.Dispose();
			}

			MakePointReport(data);
		}

		void MakeRPT(DataSet data,string filename)
		{
            // Prints a paged table with two point-and-value pairs per printed line, on column
            // edges at 3/8, 1/2 and 7/8 of the 830-wide table, that is at x = 351, 455 and 766.
            PISPReport.EsRPT rpt = new PISPReport.EsRPT(filename);

			int totalpage=1;
			int setY=0;

			rpt.PageBegin();
			rpt.SetPageName("操作数据报表");

			rpt.PrintTextInLeft("操作数据报表",400,50,
				"楷体",18,true);
			rpt.SetFontSize(12);
			rpt.SetFontBold(false);
			rpt.SetFontName("宋体");
			setY = 100;
			
			int beginX=40;
			
			int beginY=50;
			
			int endX=870;
			
			int endY=980;
			
			int tableheight=40;
			
			// A null or empty DataSet produces a single page with only the title.
			if(data==null)
			{
				rpt.PageEnd(1);
				rpt.EndDoc();
			}
			else if(data.Tables.Count<1)
			{
				rpt.PageEnd(1);
				rpt.EndDoc();
			}
			else if(data.Tables[0].Rows.Count<1)
			{
				rpt.PageEnd(1);
				rpt.EndDoc();
			}
			else
			{
				//绘制表格
				//绘制表格外框
				rpt.PrintBox(beginX,setY,endX,setY+tableheight);
				//竖线
				rpt.PrintLine((beginX+endX)/2,setY,(beginX+endX)/2,setY+tableheight);
				rpt.PrintLine(beginX+(endX-beginX)*3/8,setY,beginX+(endX-beginX)*3/8,setY+tableheight);
				rpt.PrintLine(beginX+(endX-beginX)*7/8,setY,beginX+(endX-beginX)*7/8,setY+tableheight);

				//绘制表格文字
				rpt.PrintTextInLeft("操作位号",beginX+10,setY+10);
				rpt.PrintTextInLeft("操作位号",(beginX+endX)/2+10,setY+10);
				rpt.PrintTextInLeft("位号值",beginX+(endX-beginX)*3/8+10,setY+10);
				rpt.PrintTextInLeft("位号值",beginX+(endX-beginX)*7/8+10,setY+10);

				setY=setY+tableheight;

				// j advances by two because each printed line holds two data rows. An odd count
				// leaves the right half of the last line empty.
				for(int j=0;j<data.Tables[0].Rows.Count;j+=2)
				{
					// A page break comes when the next 40-high line would pass 980. The first page
					// starts rows at 140, below the header, so it holds 21 lines (42 points).
					// Later pages start at 50 with no header and hold 23 lines.
					if(setY+tableheight>endY)
					{
						rpt.PageEnd(totalpage);
						totalpage+=1;
						rpt.PageBegin();
						rpt.SetPageName("操作数据报表");
						setY=beginY;
					}

					//绘制表格
					//绘制表格外框
					rpt.PrintBox(beginX,setY,endX,setY+tableheight);
					//竖线
					rpt.PrintLine((beginX+endX)/2,setY,(beginX+endX)/2,setY+tableheight);
					rpt.PrintLine(beginX+(endX-beginX)*3/8,setY,beginX+(endX-beginX)*3/8,setY+tableheight);
					rpt.PrintLine(beginX+(endX-beginX)*7/8,setY,beginX+(endX-beginX)*7/8,setY+tableheight);

					//绘制表格文字
					if(j<data.Tables[0].Rows.Count)
					{
						string desc=data.Tables[0].Rows[j]["desc"].ToString();
						string point=data.Tables[0].Rows[j]["point"].ToString();
						// The value printed is the point's live value read at printing time, not a
						// value stored in the file.
						string strvalue=DLLWin_GetPointValue(point).ToString();

						rpt.PrintTextInLeft(desc,beginX+10,setY+10);
						rpt.PrintTextInLeft(strvalue,beginX+(endX-beginX)*3/8+10,setY+10);
					}
					if(j+1<data.Tables[0].Rows.Count)
					{
						string desc=data.Tables[0].Rows[j+1]["desc"].ToString();
						string point=data.Tables[0].Rows[j+1]["point"].ToString();
						string strvalue=DLLWin_GetPointValue(point).ToString();

						rpt.PrintTextInLeft(desc,(beginX+endX)/2+10,setY+10);
						rpt.PrintTextInLeft(strvalue,beginX+(endX-beginX)*7/8+10,setY+10);
					}
					setY=setY+tableheight;
				}

				rpt.PageEnd(totalpage);
				rpt.EndDoc();

			}
		}

		void ShowRPT(string filename)
		{
			// The report viewer is started with the report file as its argument, and only if it
			// exists in the project folder.
			string path=ProjectPath + "\\PISPReport.exe";

			if(File.Exists(path))
			{
				System.Diagnostics.Process.Start(path,filename);
			}
		}
		#endregion

		#endregion
		#region 思考题
		

		public void InitSikaoti()
		{
			// Needs the think-question page in the work folder; without it nothing is reset or
			// loaded.
			string filename=m_strWorkPath+"sikaoti\\思考题.htm";

			if(!File.Exists(filename))
				return;

			// Cleared here; the single-question ShowSikaoti overloads return at once while it is
			// false.
			m_bCompleteDownSikaoti=false;
			m_sSikaotiUrl=filename;
			
			TkTest.Tk.OpenHtmlFile(filename);
            TkTest.Tk.s_TestState = TkTest.TEST_STATE.Test;
            webSikaotiAll.Navigate(filename);
			// Without a browser engine (Mono) the page never completes; the answers are read, so
			// the sheet counts as loaded once the message loop runs, as DocumentCompleted would.
			if(webSikaotiAll.ReadyState==WebBrowserReadyState.Uninitialized)
				BeginInvoke(new WebBrowserDocumentCompletedEventHandler(webSikaotiAll_DocumentCompleted),webSikaotiAll,null);
			// Reloads the think-question order data that the question windows and the scoring form
			// share.
			GetSiKaoTi();
		}

		/// <summary>
		/// Loads a given page and answer instead of the local file. It does not call GetSiKaoTi, so
		/// m_sikaoti_pointdata keeps its earlier contents.
		/// </summary>
		public void InitSikaoti(string strUrl,string strAnswer)
		{
			m_bCompleteDownSikaoti=false;
			m_sSikaotiUrl=strUrl;
			
			TkTest.Tk.OpenHtmlFile(strUrl,strAnswer);
			TkTest.Tk.s_TestState=TkTest.TEST_STATE.Test;
			webSikaotiAll.Navigate(strUrl);
			if(webSikaotiAll.ReadyState==WebBrowserReadyState.Uninitialized)
				BeginInvoke(new WebBrowserDocumentCompletedEventHandler(webSikaotiAll_DocumentCompleted),webSikaotiAll,null);
		}

		public void ShowSikaoti()
		{
            // The main display is unloaded before the full question sheet opens as a child of this
            // form, sharing the already loaded browser.
            Unload_MainFrm();

			m_fullsikaoti=new FrmFullSikaoti();
			m_fullsikaoti.m_strWorkPath=m_sSikaotiUrl;
			m_fullsikaoti.m_allsikaoti=webSikaotiAll;
			m_fullsikaoti.InitForAD500();
			m_fullsikaoti.MdiParent=this;
			m_fullsikaoti.StartPosition=FormStartPosition.WindowsDefaultLocation;
            m_fullsikaoti.Show();
			m_fullsikaoti.WindowState=FormWindowState.Maximized;
		}

        public void ShowSikaoti2()
        {
            Unload_MainFrm();

            m_examsikaoti = new FrmExamSikaoti();
            m_examsikaoti.Sikaotidata = m_sikaotidata;
            // m_pingfenfrm must already exist, since this method has no null check or catch.
            m_pingfenfrm.m_sikaoti_pointdata = m_sikaoti_pointdata;
            m_examsikaoti.MdiParent = this;
            m_examsikaoti.StartPosition = FormStartPosition.WindowsDefaultLocation;
            m_examsikaoti.InitSikaoti();
            m_examsikaoti.ShowSikaoti();
            m_examsikaoti.WindowState = FormWindowState.Maximized;
            m_examsikaoti.Show();
        }


		public void ShowSikaoti(int index)
		{
			if(!m_bCompleteDownSikaoti)return;

			try
			{
				// Only one single-question window is kept: the previous one is closed before the
				// new one opens, and any failure is silently ignored.
				if(m_singlesikaoti!=null)
				{
					m_singlesikaoti.Close();
					m_singlesikaoti=null;
				}

				string url=m_sSikaotiUrl;

				FrmSikaoti sikaotifrm=new FrmSikaoti();
				sikaotifrm.m_strWorkPath=url;
				sikaotifrm.Show();
				sikaotifrm.ShowSikaoti(webSikaotiAll,index);

				m_singlesikaoti=sikaotifrm;
			}
			catch
			{
			}
		}

		public void ShowSikaoti(int[] index)
		{
			if(!m_bCompleteDownSikaoti)return;

			try
			{
				if(m_singlesikaoti!=null)
				{
					m_singlesikaoti.Close();
					m_singlesikaoti=null;
				}

				string url=m_sSikaotiUrl;

				FrmSikaoti sikaotifrm=new FrmSikaoti();
				sikaotifrm.m_strWorkPath=url;
				sikaotifrm.m_sikaoti=m_sikaoti_pointdata;
				// The order data is shared with both the new window and the scoring form, so both
				// see the same SKTPINGFEN table.
				m_pingfenfrm.m_sikaoti_pointdata=m_sikaoti_pointdata;
				sikaotifrm.Show();
				sikaotifrm.ShowSikaoti(webSikaotiAll,index);

				m_singlesikaoti=sikaotifrm;
			}
			catch
			{
			}
		}
		/// <summary>
		/// 在指定的Form中显示思考题
		/// </summary>
		public void SikaotiPanfen(Form parent)
		{
			try
			{
				// Always opens the local think-question page, not m_sSikaotiUrl. The previous
				// single and scoring windows are closed first.
				TkTest.Tk.s_TestState=TkTest.TEST_STATE.Test;
				if(m_singlesikaoti!=null)
				{
					m_singlesikaoti.Close();
					m_singlesikaoti=null;
				}

				CloseFrm(m_sikaotipanfen);

				FrmSikaoti sikaotifrm=new FrmSikaoti();
				string filename=m_strWorkPath+"sikaoti\\思考题.htm";
				
				sikaotifrm.m_strWorkPath=filename;
				sikaotifrm.m_sikaoti=m_sikaoti_pointdata;
				m_pingfenfrm.m_sikaoti_pointdata=m_sikaoti_pointdata;
				sikaotifrm.InitForAD500();

				// The check is on this form, not on parent. When this form is not an MDI
				// container, the window opens on its own.
				if(IsMdiContainer)
				{
					sikaotifrm.MdiParent=parent;
				}
				
				sikaotifrm.Location=new Point(0,0);             
				sikaotifrm.StartPosition = FormStartPosition.Manual;
				sikaotifrm.WindowState=FormWindowState.Maximized;
				sikaotifrm.Show();
				sikaotifrm.ShowSikaoti(webSikaotiAll,false);

				m_sikaotipanfen=sikaotifrm;
			}
			catch
			{}
		}
		/// <summary>
		/// 从思考题顺序XML中读取思考题数据
		/// </summary>
		private void GetSiKaoTi()
		{
			string xmlfile=m_strWorkPath+"sikaoti\\sktorder.xml";

			if(!File.Exists(xmlfile))return;

			// Existing order data is cleared and read again from sktorder.xml. A missing file
			// returns early with the old data kept.
			m_sikaoti_pointdata.Clear();
			m_sikaoti_pointdata.ReadXml(xmlfile);
			int rows=m_sikaoti_pointdata.Tables[0].Rows.Count;
			int cols=m_sikaoti_pointdata.Tables[0].Columns.Count;

			if(m_sikaoti_pointdata.Tables.Contains("SKTPINGFEN"))
			{
			}
			else
			{
				// When the XML lacks the scoring table, it is added empty with five untyped
				// (string) columns for the scoring forms to fill.
				m_sikaoti_pointdata.Tables.Add("SKTPINGFEN");
				m_sikaoti_pointdata.Tables["SKTPINGFEN"].Columns.Add("OrderID");
				m_sikaoti_pointdata.Tables["SKTPINGFEN"].Columns.Add("SKTID");
				m_sikaoti_pointdata.Tables["SKTPINGFEN"].Columns.Add("PFPoints");
				m_sikaoti_pointdata.Tables["SKTPINGFEN"].Columns.Add("Value");
				m_sikaoti_pointdata.Tables["SKTPINGFEN"].Columns.Add("UsedCount");
			}
		}
		#endregion
	}
}
