/*
 * Loads accident scripts from a DataSet, compiles them into one generated class and fires them on
 * a tick clock. AddList stores the data and calls CreatScriptItems. That method turns each "info"
 * row into a ScriptItem, files the accepted items by run type into circulationlist (3),
 * parallellist (4) or randomfenlist (5), with scriptrun mapping each ID to its item, and compiles
 * their code into a ClientScript class on VSH. RunScriptList, called once per tick, advances
 * scripttime, starts fixed-time items that are due, promotes one timed-random item at each time in
 * randomtimes, keeps one random circulation item active and ends items whose EffectPeriod has
 * passed. Each pick is reported through SendAccident as a RunAccident DataSet, and PeiXunTime must
 * be set before AddList because the random times are derived from it.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Data;
using System.IO;
using CGWindows;
namespace IxreVio
{
	/// <summary>
	/// 事故脚本执行引擎
	/// 管理事故脚本的执行
	/// </summary>
	public class ScriptEngine
	{
		#region 定义变量
		/// <summary>
		/// 练习的题目名称
		/// </summary>
		string questionname;
		/// <summary>
		/// Read from the first cell of the "randomnum" table. InitRandomList generates this many
		/// random times.
		/// </summary>
		int randomcount;//是一个培训中，需要随机激活的数量
		/// <summary>
		/// True while CreatScriptItems rebuilds the scripts. RunScriptList does nothing while it is
		/// set.
		/// </summary>
		bool addtempac=false;
		public string GongyiGongKuang
		{
			get	{ return gongyigongkuang;	}
			set	{ gongyigongkuang = value;	}
		}
		/// <summary>
		/// Holds only the generated methods of the current load. It is reset at each
		/// CreatScriptItems, so each new VSH compiles just that load's items.
		/// </summary>
		string cursource=string.Empty;
		/// <summary>
		/// A running counter used as the ID column of every reported row, shared by both report
		/// methods.
		/// </summary>
		int squenceid=0;
		string gongyigongkuang=string.Empty;
		
		public System.Data.DataSet m_PointDataSet;

		public SendRunAccidentDelegate SendAccident=null;
		/// <summary>
		/// 脚本列表
		/// </summary>
		Dictionary<int,ScriptGroup> runlist = new Dictionary<int,ScriptGroup>();
		public string QuestionName
		{
			get	{ return questionname;	}
			set	{ questionname = value;	}
		}
		DataSet runaccident=null;
		public DataSet RunAccident
		{
            get 
			{
				// Built on first read with an "info" table of six columns. Setting the property to
				// null makes the next read build a fresh empty set, and both report methods rely
				// on this.
				if(runaccident == null)
				{
                    runaccident = new DataSet();
					runaccident.Tables.Add("info");
                    runaccident.Tables["info"].Columns.Add("ID");
                    runaccident.Tables["info"].Columns.Add("事故名称");
                    runaccident.Tables["info"].Columns.Add("仿真时间");
                    runaccident.Tables["info"].Columns.Add("真实时间");
					runaccident.Tables["info"].Columns.Add("试题名称");
					runaccident.Tables["info"].Columns.Add("工艺工况");
				}
				return runaccident; 
			}
            set { runaccident = value; }
		}
		// 随机执行的时刻
		List<int> randomtimes = new List<int>();
		// 一组培训
		int group=0;
		bool runflag=false;
		int peixuntime;
		/// <summary>
		/// 指明系统时间启动培训
		/// </summary>
		public int PeiXunTime
		{
			set	{ peixuntime = value;	}
		}
		#endregion
		/// <summary>
		/// Keyed by script ID. When a script ends, it leaves its list and this table together.
		/// </summary>
		Hashtable scriptrun=null;
		DataSet _scriptdata=null;
		long scripttime=0;//时间
		/// <summary>
		/// The index into circulationlist (or into a group's ScriptList in RunScriptList2) of the
		/// active random script. A value of -1 means none is active, so the next tick draws one.
		/// </summary>
		int runid=-1;//执行的单个任务
		/// <summary>
		/// The ID of the active random script. It is read on each tick while runid is not -1.
		/// </summary>
		int id=0;
		ArrayList circulationlist=null;
		ArrayList parallellist=null;
		ArrayList randomfenlist=null;
		public ScriptEngine(DataSet data,long modeltime)
		{
			m_PointDataSet=data;
			circulationlist = new ArrayList();
			parallellist =new ArrayList();
			randomfenlist=new ArrayList();
			scriptrun = new Hashtable();
			// The clock continues from the model time rather than starting at zero.
			scripttime = modeltime;
		}
		public System.Data.DataSet ScriptData
		{
			get
			{
				if(_scriptdata==null)
				{
					_scriptdata = new DataSet();
				}
				return _scriptdata;
			}
			set	{ _scriptdata = value;	}
		}
		ScriptHost VSH=null;
		/// <summary>
		/// 编译所有的脚本信息
		/// </summary>
		private void CreatScriptItems()
		{
			// Requires an "info" table. With no rows, the previous host and lists stay as they
			// were.
			if(ScriptData.Tables["info"].Rows.Count==0)return;
			ScriptGroup g = new ScriptGroup();
			addtempac=true;
			// A conversion error here, or a randomcount of 0, is swallowed and adds no new random
			// times.
			if(ScriptData.Tables.Contains("randomnum"))
			{
				try
				{
					if(ScriptData.Tables["randomnum"].Rows.Count>=1)
					{
						randomcount=Convert.ToInt32(ScriptData.Tables["randomnum"].Rows[0][0]);
						InitRandomList();
					}
				}
				catch
				{ }
			}
			string testsource=string.Empty;
			cursource=string.Empty;
			VSH = new ScriptHost("c#", false, "ClientScript");
			VSH.SourceText = "using AccidentScript;using System.Windows.Forms;using System.Data;\r\n"+
				"public class ClientScript:Script\r\n"+
				"{\r\n";
			// Rows whose ID is already in a list, or whose run type ends up other than 3, 4 or 5,
			// are skipped and get no methods.
			foreach(DataRow i in ScriptData.Tables["info"].Rows)
			{
				ScriptItem si = InitScriptItem(i);
				if(AddScriptItem(Convert.ToInt32(i["ID"]),si))
				{
					// Each accepted item adds three methods to the one ClientScript class, script_ID,
					// OnRemoveScript_ID and condition_ID; RunScriptList and ScriptItem call them by
					// those exact names.
					cursource=cursource+"public void script_"+si.ID.ToString()+"(){\r\n"+si.SScript+"\r\n}\r\n"+
					"public void OnRemoveScript_"+si.ID.ToString()+"(){\r\n"+si.EndScript+"\r\n}\r\n"+
					"public bool condition_"+si.ID.ToString()+"(){\r\n"+(si.SSpringCondition==string.Empty?"return true;":si.SSpringCondition)+"\r\n}\r\n";
					g.AddScriptItem(si);
					// testsource collects only body and condition code, and it is used only for
					// the point-name scan below.
					testsource=testsource+si.SScript+"\r\n"+si.SSpringCondition+"\r\n";
				}
			}
			if(ScriptData.Tables["info"].Rows.Count==0)
			{
				VSH=null;
			}
			else
			{
				VSH.SourceText=VSH.SourceText+cursource+"\r\n}\r\n";
				//自己添加的运行事故内容
				SendRunParellDataSet();
				//添加培训中运行的部分
				runlist.Add(group,g);
				// A failed compile only shows a warning box, and the Invoke calls below still run.
				if (!VSH.Compile())
				{
					System.Windows.Forms.MessageBox.Show("err" + VSH.CompilerInfo.ToString(),"警告",System.Windows.Forms.MessageBoxButtons.YesNo,System.Windows.Forms.MessageBoxIcon.Warning);
				}
				VSH.Invoke("ClientScript");
				VSH.InvokeMethod("ClientScript", "SetIALib", new object[] {m_PointDataSet});

				StreamReader sr= new StreamReader(new MemoryStream(Encoding.Default.GetBytes(testsource)));
				try
				{
					Lexical l = new Lexical(sr);
					l.getSymbolTable();
					foreach(Object i in l.ptlist)
					{
						// Doubling single quotes keeps the Select filter valid, so the name O'x is
						// looked up as 'O''x'. Names not yet in "getinfo" are added with 0 in the
						// second column.
						if(m_PointDataSet.Tables["getinfo"].Select("name='"+i.ToString().Replace("'","''")+"'").Length==0)
						{
							m_PointDataSet.Tables["getinfo"].Rows.Add(new Object[]{i,0});
						}
					}
				}
				finally
				{
					if(sr!=null)sr.Dispose();
				}
				addtempac=false;
			}

		}
		/// <summary>
		/// 初始化事故脚本
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		private ScriptItem InitScriptItem(DataRow data)
		{
			// Copies the row's columns into a ScriptItem and normalises its run type. Type 0
			// becomes 1 without a condition or 2 with one, type 1 becomes 3 with an empty
			// condition replaced by "return true;", and type 4 gets its start time from
			// scripttime; other values pass through unchanged. AddScriptItem accepts only 3, 4 and
			// 5, so rows of type 0 are dropped there.
			ScriptItem sri = new ScriptItem();
			sri.ID = Convert.ToInt32(data["ID"]);
			sri.sName = data["事故名称"].ToString();
			sri.sType = data["事故类型"].ToString();
			sri.sDesc = data["事故描述"].ToString();
			sri.SSpringCondition = data["触发条件脚本"].ToString();
			sri.SScript = data["脚本"].ToString();
			sri.RunType = Convert.ToInt32(data["执行类型"]);
			sri.EndScript = data["结束时脚本"].ToString();
			sri.FunStr = "public void script_"+sri.ID+"(){\r\n"+sri.SScript+"\r\n}\r\n";
			// The host this load compiles into: CreatScriptItems assigns the new ScriptHost
			// before it builds the items.
			sri.VSH = VSH;
			if(sri.RunType == 0)
			{
				if(sri.SSpringCondition == string.Empty)
				sri.RunType = 1;
				else
				{
					sri.RunType = 2;
				}
			}
            
			else if(sri.RunType == 1)
			{
				sri.RunType = 3;
				if(sri.SSpringCondition == string.Empty)
				{
					sri.SSpringCondition = "return true;";
				}
			}
            if (sri.RunType == 4)
                sri.InitTime(scripttime);
			return sri;                                      
		}
		/// <summary>
		/// 初始化事故脚本
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		private ScriptItem InitScriptItem2(DataRow data)
		{
			// A variant that gives the item its own host, holding a class script_ID with main and
			// an OnRemoveScript override. It compiles that host at once, passes it m_PointDataSet
			// and scans its code for point names. The run-type mapping matches InitScriptItem, and
			// these per-item hosts are what RunScriptList11 and RunScriptList2 call.
			ScriptItem sri = new ScriptItem();
			sri.ID = Convert.ToInt32(data["ID"]);
            sri.sName = data["事故名称"].ToString();
            sri.sType = data["事故类型"].ToString();
            sri.sDesc = data["事故描述"].ToString();
            sri.SSpringCondition = data["触发条件脚本"].ToString();
            sri.SScript = data["脚本"].ToString();
            sri.RunType = Convert.ToInt32(data["执行类型"]);
            sri.EndScript = data["结束时脚本"].ToString();
            sri.VSH = new ScriptHost("c#", false, sri.ID.ToString());
            sri.VSH.SourceText = "using AccidentScript;using System.Windows.Forms;using System.Data;\r\n" +
                "public class script_" + sri.ID.ToString() + ":Script\r\n" +
                "{\r\n"+
                "public void main(){\r\n" + sri.SScript + "\r\n}\r\n" +
                "public override void OnRemoveScript(){\r\n" + sri.EndScript + "\r\n}\r\n}\r\n";
            if (!sri.VSH.Compile())
            {
                System.Windows.Forms.MessageBox.Show(
                    "err" + sri.ID.ToString() 
                    + sri.VSH.CompilerInfo.ToString());
            }
			sri.VSH.Invoke("script_"+sri.ID.ToString());
            sri.VSH.InvokeMethod("script_"+sri.ID.ToString(), "SetIALib",  new object []{m_PointDataSet});
			if(sri.RunType == 0)
			{
				if(sri.SSpringCondition == string.Empty)
				sri.RunType = 1;
				else
				{
					sri.RunType = 2;
				}
			}
            
			else if(sri.RunType == 1)
			{
				sri.RunType = 3;
				if(sri.SSpringCondition == string.Empty)
				{
					sri.SSpringCondition = "return true;";
				}
			}

            if (sri.RunType == 4)
                sri.InitTime(scripttime);

			StreamReader sr= new StreamReader(new MemoryStream(Encoding.Default.GetBytes(sri.SScript+sri.SSpringCondition)));
			try
			{
				Lexical l = new Lexical(sr);
				l.getSymbolTable();
				foreach(Object i in l.ptlist)
				{
					if(m_PointDataSet.Tables["getinfo"].Select("name='"+i.ToString().Replace("'","''")+"'").Length==0)
					{
						m_PointDataSet.Tables["getinfo"].Rows.Add(new Object[]{i,0});
					}
				}
			}
			finally
			{
				if(sr!=null)sr.Dispose();
			}
			return sri;                                      
		}
		/// <summary>
		/// 添加脚本列表，可以在不断改变脚本组的情况下进行培训
		/// </summary>
		/// <param name="data"></param>
		public void AddList(DataSet data)
		{
			// IDs from earlier loads stay in the lists and in scriptrun, so running items carry
			// over while the new group is added.
			ScriptData = data;
			group++;
			// 重新生成脚本的管理
			CreatScriptItems();
		}
		/// <summary>
		/// 添加脚本
		/// </summary>
		/// <param name="id"></param>
		/// <param name="item"></param>
		private bool AddScriptItem(Int32 id,ScriptItem item)
		{
			// An ID already in any list is refused, which also keeps the scriptrun.Add calls below
			// from meeting a duplicate key.
			if(circulationlist.Contains(id)||parallellist.Contains(id)||randomfenlist.Contains(id))return false;
			switch(item.RunType)
			{
				case 3:
					//随机发生
					circulationlist.Add(id);
					scriptrun.Add(id,item);
					break;
				case 4:
					// 指定时间马上发生
					parallellist.Add(id);
					scriptrun.Add(id,item);
					break;
				case 5:
					//指定时间随机
					randomfenlist.Add(id);
					scriptrun.Add(id,item);
					break;
				default:
					return false;
			}
			return true;
		}
		public void RunScriptList()
		{
			// While a build is running or no compiled host exists, the whole tick is skipped and
			// the clock does not advance.
			if(addtempac)return;
			if(VSH==null)return;
			if(!VSH.IsCompiled)return;
			// Update Time
			scripttime++;
			// The clock still advances when all three lists are empty; only the script calls are
			// skipped.
			if (parallellist.Count == 0 && circulationlist.Count == 0 && randomfenlist.Count == 0) return;
			VSH.InvokeMethod("ClientScript", "SetTime", new object[] {scripttime});
			//调用固定时间执行的事故脚本
			for(int i=0;i<parallellist.Count;i++)
			{
				ScriptItem temp= (ScriptItem)scriptrun[Convert.ToInt32( parallellist[i])];
				// Running is set before RunScript, so later ticks do not start the same item
				// again.
				if(!temp.Running && temp.IsRun(scripttime))
				{
					temp.Running=true;
					RunScript(temp.ID);
				}
				// An EffectPeriod of -1 keeps the item indefinitely. Otherwise OnRemoveScript_ID
				// runs on the first tick past that value, and the item leaves both collections.
				if(temp.EffectPeriod != -1)
				{
					if(scripttime > temp.EffectPeriod)
					{
						VSH.InvokeMethod("ClientScript", "OnRemoveScript_"+temp.ID.ToString(), null);
						temp.Removeflag = true;
						// Removing inside the forward for loop shifts the next item into slot i,
						// so i steps back to take it this tick.
						parallellist.Remove(temp.ID);
						scriptrun.Remove(temp.ID);
						i--;
					}
				}
			}
			//调用随机执行的事故脚本
			if(randomtimes.Contains(Convert.ToInt32(scripttime)))
			{
				if(randomfenlist.Count>0)
				{
					System.Random r = new Random();
					// Random.Next treats the upper bound as exclusive, so Count lets every entry
					// be picked.
					int run=r.Next(0,randomfenlist.Count);
					// This local runid is separate from the runid field used below.
					int runid=Convert.ToInt32(randomfenlist[run]);
					randomfenlist.Remove(runid);
					squenceid++;
					SendRunRandomDataSet(squenceid,((ScriptItem)scriptrun[runid]).sName,scripttime);
					parallellist.Add(runid);
					((ScriptItem)scriptrun[runid]).InitTime(scripttime);
				}
			}
			//随机事故
			if(runid==-1)
			{
				if(circulationlist.Count==0)return;
				System.Random r = new Random();
				runid=r.Next(0,circulationlist.Count);
				id=Convert.ToInt32(circulationlist[runid]);
				squenceid++;
				SendRunRandomDataSet(squenceid,((ScriptItem)scriptrun[id]).sName,scripttime);
				((ScriptItem)scriptrun[id]).InitTime(scripttime);
			}
			// When runid is already set, id still names the item drawn on an earlier tick.
			ScriptItem sri= (ScriptItem)scriptrun[id];
			if(!sri.Running && sri.IsRun(scripttime))
			{
				sri.Running=true;
				RunScript(id);
			}
			if(sri.EffectPeriod != -1)
			{
				if(scripttime > sri.EffectPeriod)
				{
					VSH.InvokeMethod("ClientScript", "OnRemoveScript_"+sri.ID.ToString(), null);
					sri.Removeflag = true;
					circulationlist.Remove(id);
					scriptrun.Remove(id);
					runid=-1;
				}
			}
			
		}
		/// <summary>
		/// A variant for the per-item hosts built by InitScriptItem2, using each script's own
		/// SetTime, Remove and removeflag. An item leaves the lists when its removeflag field reads
		/// true, not directly after the period check.
		/// </summary>
		public void RunScriptList11()
		{
			scripttime++;
			for(int i=0;i<parallellist.Count;i++)
			{
				ScriptItem temp= (ScriptItem)scriptrun[Convert.ToInt32( parallellist[i])];
				if(!temp.Running && temp.IsRun(scripttime))
				{
					temp.Running=true;
					temp.VSH.InvokeMethod("script_"+temp.ID.ToString(), "SetTime",  new object []{scripttime});
					RunScript(temp.ID);
				}
				if(temp.EffectPeriod != -1)
				{
					if(scripttime > temp.EffectPeriod)
					{
						temp.VSH.InvokeMethod("script_"+temp.ID.ToString(), "Remove", null);
					}
				}
				if(Convert.ToBoolean(temp.VSH.InvokeField("script_"+temp.ID.ToString(), "removeflag")))
				{
					parallellist.Remove(temp.ID);
					scriptrun.Remove(temp.ID);
					i--;
				}
			}
			//调用
			if(randomtimes.Contains(Convert.ToInt32(scripttime)))
			{
				if(randomfenlist.Count>0)
				{
					System.Random r = new Random();
					int run=r.Next(0,randomfenlist.Count);
					int runid=Convert.ToInt32(randomfenlist[run]);
					randomfenlist.Remove(runid);
					squenceid++;
					SendRunRandomDataSet(squenceid,((ScriptItem)scriptrun[runid]).sName,scripttime);
					parallellist.Add(runid);
					((ScriptItem)scriptrun[runid]).InitTime(scripttime);
				}
			}
			//随机事故
			if(runid==-1)
			{
				if(circulationlist.Count==0)return;
				System.Random r = new Random();
				runid=r.Next(0,circulationlist.Count);
                
				id=Convert.ToInt32(circulationlist[runid]);
				squenceid++;
				SendRunRandomDataSet(squenceid,((ScriptItem)scriptrun[id]).sName,scripttime);
				((ScriptItem)scriptrun[id]).InitTime(scripttime);
			}
			ScriptItem sri= (ScriptItem)scriptrun[id];
			if(!sri.Running && sri.IsRun(scripttime))
			{
				sri.Running=true;
				sri.VSH.InvokeMethod("script_"+sri.ID.ToString(), "SetTime",  new object []{scripttime});
                RunScript(id);
			}
			if(sri.EffectPeriod != -1)
			{
				if(scripttime > sri.EffectPeriod)
				{
					sri.VSH.InvokeMethod("script_"+sri.ID.ToString(), "Remove", null);
				}
			}
			if(Convert.ToBoolean(sri.VSH.InvokeField("script_"+sri.ID.ToString(), "removeflag")))
			{
				circulationlist.Remove(id);
				scriptrun.Remove(id);
				runid=-1;
			}

		}
		private void RunScript(int id)
		{
			ScriptItem ssr=(ScriptItem)scriptrun[id];
			// Types 1 and 2 come only from InitScriptItem's normalisation. Type 3 and every other
			// type, including 4 and 5, use the circulation runner.
			switch(ssr.RunType)
			{
				case 1:
                   //直接运行整个脚本
					ssr.RunThread();
					break;
				case 2:
					ssr.RunThreadCondition();
					break;
				case 3:
					ssr.RunCirculationTread();
					break;
				default:
					ssr.RunCirculationTread();
					break;

			}
		}
		/// <summary>
		/// 生成随机列表
		/// 没有考虑一个培训中，大量随机时中断事件的发生
		/// </summary>
		private void InitRandomList()
		{
			// For example, with peixuntime 3600 and randomcount 4, the window is 900, giving one
			// random time in each of the ranges 1–900, 901–1800, and so on (the script clock
			// starts at 1). A randomcount of 0 throws a divide-by-zero error, which the caller's
			// catch swallows.
			int spase = peixuntime/randomcount;
			Random r = new Random();
			for(int i=0;i<randomcount;i++)
			{
				int randomindex=r.Next(i*spase,(i+1)*spase)+1;
				// randomtimes is only appended to, so each load that has a randomnum table adds
				// another set of times.
				randomtimes.Add(randomindex);
			}
		}
		#region 执行脚本管理列表的脚本
		/// <summary>
		/// 使用新的模式尝试一下
		/// 若可以，将具体事故脚本管理整合到该模式中，
		/// 提高效率
		/// </summary>
		public void RunScriptList2()
		{
			// Walks runlist by keys 1..Count. Groups with iType 1 start every due script, and
			// groups with iType 0 keep one randomly drawn script active. A return inside the iType
			// 0 part ends the whole tick, so later groups wait until the next one.
			scripttime++;
			for(int j=1;j<=runlist.Count;j++)
			{
				if(runlist[j].iType==1)
				{
					//并发培训
					for(int i=0;i<runlist[j].ScriptList.Count;i++)
					{
						ScriptItem temp= runlist[j].ScriptList[i];
						if(!temp.Running && temp.IsRun(scripttime))
						{
							temp.Running=true;
							temp.VSH.InvokeMethod("script_"+temp.ID.ToString(), "SetTime",  new object []{scripttime});
							RunScript(temp.ID);
						}
						if(temp.EffectPeriod != -1)
						{
							if(scripttime > temp.EffectPeriod)
							{
								temp.VSH.InvokeMethod("script_"+temp.ID.ToString(), "Remove", null);
							}
						}
						if(Convert.ToBoolean(temp.VSH.InvokeField("script_"+temp.ID.ToString(), "removeflag")))
						{
							parallellist.Remove(temp.ID);
							scriptrun.Remove(temp.ID);
						}

					}
				}
				if(runlist[j].iType==0)
				{
					//顺序培训
					if(!runflag)return ;
					//随机事故
					if(runid==-1)
					{
						if(runlist[j].ScriptList.Count==0)return;
						System.Random r = new Random();
						runid=r.Next(0,runlist[j].ScriptList.Count);
						id=runlist[j].ScriptList[runid].ID;
						runlist[j].ScriptList[runid].InitTime(scripttime);
					}
					ScriptItem sri= runlist[j].ScriptList[runid];
					if(!sri.Running && sri.IsRun(scripttime))
					{
						sri.Running=true;
						sri.VSH.InvokeMethod("script_"+sri.ID.ToString(), "SetTime",  new object []{scripttime});
						RunScript(id);
					}
					if(sri.EffectPeriod != -1)
					{
						if(scripttime > sri.EffectPeriod)
						{
							sri.VSH.InvokeMethod("script_"+sri.ID.ToString(), "Remove", null);
						}
					}
					if(Convert.ToBoolean(sri.VSH.InvokeField("script_"+sri.ID.ToString(), "removeflag")))
					{
						circulationlist.Remove(id);
						scriptrun.Remove(id);
						runid=-1;
						return;
					}
				}
			}
		}
		#endregion

        #region 发送正在运行的事故

        //发送随机执行的故障
		private void SendRunRandomDataSet(int id,string name,long time)
		{
			// Clear empties the DataSet that the previous report handed to subscribers before it
			// is dropped. Setting null then makes the getter build a new set, so each report holds
			// only this one row: sequence number, script name, simulated time, wall-clock time,
			// QuestionName and GongyiGongKuang.
			RunAccident.Clear();
			RunAccident=null;
            DataRow r=RunAccident.Tables["info"].NewRow();
            r["ID"]=id;
            r["事故名称"]=name;
            r["仿真时间"]=time;
            r["真实时间"]=System.DateTime.Now;
            r["试题名称"]=QuestionName;
            r["工艺工况"]=GongyiGongKuang;
            RunAccident.Tables["info"].Rows.Add(r);
			if (SendAccident != null)SendAccident(RunAccident);
		}
		//发送并发运行的故障
		private void SendRunParellDataSet()
		{
			// Adds one row per parallellist entry, each taking the next sequence number. The set
			// is sent even when the list is empty.
			RunAccident=null;
			foreach(Object i in parallellist)
			{
				squenceid++;
				ScriptItem sri= (ScriptItem)scriptrun[Convert.ToInt32(i)];
                DataRow r=RunAccident.Tables["info"].NewRow();
				r["ID"]=squenceid;
				r["事故名称"]=sri.sName;
				r["仿真时间"]=scripttime;
				r["真实时间"]=System.DateTime.Now;
				r["试题名称"]=QuestionName;
				r["工艺工况"]=GongyiGongKuang;
				RunAccident.Tables["info"].Rows.Add(r);
			}
			if(SendAccident!=null)SendAccident(RunAccident);
        }
        #endregion
    }
}
