/*
 * Links the form's point library to three data links: a hardware communication component, an OPC
 * client and a Modbus RTU client. It also runs an unattended tour that opens configured screens
 * and feeds random outputs into the point library, and hosts a pool of TCP data sockets. The links
 * call back into the DLLWin_* accessors, which read alarm limits, units, ranges and alarm settings
 * from m_pointlib by point name plus a suffix or by index, and return a default when the library
 * is absent. InitOPC and DisConnectOPC keep m_connectopc current through OPC_ShutDown, which
 * decides whether a later InitOPC rebuilds the client. InitTCPServer must run before SelectServer
 * and EndTCPServer, since it builds the socket arrays they walk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Data;
using System.Threading;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO.Ports;
using System.Xml;

using System.Data.SqlClient;

using ATLIB32Lib;

using CommunicationHardware;

namespace IxreVio
{
	public partial class FrmMain : System.Windows.Forms.Form
	{
        /// <summary>
        /// Each call builds a new communication component and subscribes the form's point, alarm,
        /// beep and alarm-confirm handlers to it, so the component reads and writes points only
        /// through this form. Path is assigned after the handlers and before InitializeData.
        /// </summary>
        public void InitHandWareMain()
        {
            m_handwaremain = new CommunicationHardware.Main();
            m_handwaremain.DLLHandWare_GetPointValue +=new CommunicationHardware.DLLHandWare_GetPointValue_Define(DLLWin_GetPointValue);
            m_handwaremain.DLLHandWare_SetPointValue +=new CommunicationHardware.DLLHandWare_SetPointValue_Define(DLLWin_SetPointValue);
            m_handwaremain.DLLHandWare_GetPointUnit +=new CommunicationHardware.DLLHandWare_GetPointUnit_Define(DLLWin_GetPointUnit);
            m_handwaremain.DLLHandWare_GetPointUUAlarm+=new CommunicationHardware.DLLHandWare_GetPointUUAlarm_Define(DLLWin_GetPointUUAlarm);
            m_handwaremain.DLLHandWare_GetPointUAlarm+=new CommunicationHardware.DLLHandWare_GetPointUAlarm_Define(DLLWin_GetPointUAlarm);
            m_handwaremain.DLLHandWare_GetPointLLAlarm+=new CommunicationHardware.DLLHandWare_GetPointLLAlarm_Define(DLLWin_GetPointLLAlarm);
            m_handwaremain.DLLHandWare_GetPointLAlarm+=new CommunicationHardware.DLLHandWare_GetPointLAlarm_Define(DLLWin_GetPointLAlarm);
            m_handwaremain.DLLHandWare_GetPointIndex+=new CommunicationHardware.DLLHandWare_GetPointIndex_Define(DLLWin_GetPointIndex);
            m_handwaremain.DLLHandWare_GetPointLBound+=new CommunicationHardware.DLLHandWare_GetPointLBound_Define(DLLWin_GetPointLBound);
            m_handwaremain.DLLHandWare_GetPointUBound+=new CommunicationHardware.DLLHandWare_GetPointUBound_Define(DLLWin_GetPointUBound);
            m_handwaremain.GetPointAlarmStatus +=new CommunicationHardware.DLLHandWare_GetPointAlarmStatus_Define(DLLWin_GetPointAlarmStatus);
            m_handwaremain.GetShowAlarm+=new CommunicationHardware.DLLHandWare_GetPointShowAlarm_Define(DLLWin_GetPointShowAlarm);
            m_handwaremain.DLLHandWare_GetPointIndex2+=new CommunicationHardware.DLLHandWare_GetPointIndex2_Define(DLLWin_GetPointIndex2);
            m_handwaremain.DLLHardWare_GetPointValue2+=new CommunicationHardware.DLLHardWare_GetPointValue2_Define(DLLWin_GetPointValue2);
            m_handwaremain.DLLHardWare_SetPointValue2+=new CommunicationHardware.DLLHardWare_SetPointValue2_Define(DLLWin_SetPointValue2);
            m_handwaremain.GetBeep+=new CommunicationHardware.DLLHardWare_GetBEEP_Define(DLLHardWare_GetBeep);
            m_handwaremain.SetBJQR+=new CommunicationHardware.DLLHardWare_FieldBJQR_Define(ConfirmCurAlams);

            m_handwaremain.Path = m_strWorkPath;           
            m_handwaremain.InitializeData();
        }
        public void StartStateMonitor()
        {
            m_handwaremain.StartStateMonitor();
        }
        //用来查看本地有没有默认的连接配置信息文件
        public void CheckConfigureInfo()
        {
            m_handwaremain.CheckConfigureInfo();
        }
        public void SetStatus(int i)
        {
            m_handwaremain.SetStatus(i);
        }
        /// <summary>
        /// The -1 start value is what callers get when m_pointlib is null; otherwise the library
        /// fills index by reference.
        /// </summary>
        public Int16 DLLWin_GetPointIndex(string pointname)
		{
			Int16 index=-1;
			if(m_pointlib!=null)
			{
				m_pointlib.PointIndex(pointname,ref index);
			}
			return index;
		}
		/// <summary>
		/// Each of the four limit readers appends a parameter suffix to the point name and reads it
		/// with POgs_getrealnew. For example "FIC101" is read as "FIC101.PVHITP". With no point
		/// library the result is 0.0f, the same as a real zero limit.
		/// </summary>
		public float DLLWin_GetPointUAlarm(string pointname)
		{
			float value=0.0f;
			if(m_pointlib!=null)
			{
				m_pointlib.POgs_getrealnew(pointname+".PVHITP",-1,ref value);
			}
			return value;
		}
		/// <summary>
		/// Same name-plus-suffix read as DLLWin_GetPointUAlarm; among the four limit readers only
		/// the suffix differs.
		/// </summary>
		public float DLLWin_GetPointUUAlarm(string pointname)
		{
			float value=0.0f;
			if(m_pointlib!=null)
			{
				m_pointlib.POgs_getrealnew(pointname+".PVHHTP",-1,ref value);
			}
			return value;
		}
		public float DLLWin_GetPointLAlarm(string pointname)
		{
			float value=0.0f;
			if(m_pointlib!=null)
			{
				m_pointlib.POgs_getrealnew(pointname+".PVLOTP",-1,ref value);
			}
			return value;
		}
		public float DLLWin_GetPointLLAlarm(string pointname)
		{
			float value=0.0f;
			if(m_pointlib!=null)
			{
				m_pointlib.POgs_getrealnew(pointname+".PVLLTP",-1,ref value);
			}
			return value;
		}
		/// <summary>
		/// Unlike the limit readers this takes a point index, such as one from
		/// DLLWin_GetPointIndex, and returns an empty string when no library is loaded.
		/// </summary>
		public string DLLWin_GetPointUnit(Int16 index)
		{			
			string name="";
			if(m_pointlib!=null)
			{
				m_pointlib.POgs_stringEUDESC(index,ref name);
			}
			return name;
		}
		/// <summary>
		/// Upper and lower range both go by index and default to 0.0f, so a missing library gives a
		/// zero-width range.
		/// </summary>
		public float DLLWin_GetPointUBound(Int16 index)
		{
			float value=0.0f;
			if(m_pointlib!=null)
			{
				m_pointlib.POgs_realPVEUHI(index,ref value);
			}
			return value;
		}
		public float DLLWin_GetPointLBound(Int16 index)
		{
			float value=0.0f;
			if(m_pointlib!=null)
			{
				m_pointlib.POgs_realPVEULO(index,ref value);
			}
			return value;
		}
		/// <summary>
		/// The float is rounded by Convert.ToInt32 to the nearest integer, with halves going to the
		/// even one: 1.6 gives 2, 2.5 gives 2, 3.5 gives 4. A value outside the Int32 range throws
		/// OverflowException.
		/// </summary>
		public int DLLWin_GetPointAlarmStatus(string name)
		{
			float value=0;
			if(m_pointlib!=null)
			{
				m_pointlib.POgs_getrealnew(name+".PVSRCOPT",-1,ref value);
			}
			return Convert.ToInt32(value);
		}
		/// <summary>
		/// Same read-and-round path as DLLWin_GetPointAlarmStatus; 0 when no library is loaded.
		/// </summary>
		public int DLLWin_GetPointShowAlarm(string name)
		{
			float value=0;
			if(m_pointlib!=null)
			{
				m_pointlib.POgs_getrealnew(name+".PVALDB",-1,ref value);
			}
			return Convert.ToInt32(value);
		}
		
		#region OPC DATA
		/// <summary>
		/// Returns at once while m_connectopc is true, so a connected client is never rebuilt; any
		/// other call makes a fresh client and tries to connect again.
		/// </summary>
		public void InitOPC()
		{
			if(m_connectopc==true)
				return ;
			
			// A client left by a failed connection is let go before the new one.
			if(m_opcclient!=null)
				m_opcclient.Dispose();
			m_opcclient=new OPCClient.OPCAsyncClient3();
			
			// The first five callbacks are assigned with = and the rest added with +=; on a
			// freshly created client both leave exactly one handler each.
			m_opcclient.GetPointAlarmStatus =new OPCClient.DLLHandWare_GetPointAlarmStatus_Define(DLLWin_GetPointAlarmStatus);
            m_opcclient.GetPointValue = new OPCClient.DLLHandWare_GetPointValue_Define(DLLWin_GetPointValue);
            m_opcclient.GetShowAlarm = new OPCClient.DLLHandWare_GetPointShowAlarm_Define(DLLWin_GetPointShowAlarm);
            m_opcclient.SetPointValue = new OPCClient.DLLHandWare_SetPointValue_Define(DLLWin_SetPointValue);
            // The client gets OPC_ShutDown, the same setter used below, as a way to report its
            // connection state into m_connectopc.
            m_opcclient.Shutdown = new OPCClient.OPC_ShutDown_Define(OPC_ShutDown);

            m_opcclient.DLLHandWare_GetPointIndex2 +=new OPCClient.DLLHandWare_GetPointIndex2_Define(DLLWin_GetPointIndex2);
            m_opcclient.DLLHardWare_GetPointValue2+=new OPCClient.DLLHardWare_GetPointValue2_Define(DLLWin_GetPointValue2);
            m_opcclient.DLLHardWare_SetPointValue2+=new OPCClient.DLLHardWare_SetPointValue2_Define(DLLWin_SetPointValue2);
            m_opcclient.GetBEEP+=new OPCClient.DLLHardWare_GetBEEP_Define(DLLHardWare_GetBeep);
            m_opcclient.SetBJQR+=new OPCClient.DLLHardWare_FieldBJQR_Define(ConfirmCurAlams);


			m_opcclient.ConfigPath=m_strWorkPath;
			m_opcclient.InitializeData(opc_server_name,opc_server_ip);
			// The connection result of InitializeData is stored, so a failed connect leaves
			// m_connectopc false and the next InitOPC retries.
			OPC_ShutDown(m_opcclient.opc_connected);
		}
		/// <summary>
		/// Requires InitOPC to have created m_opcclient first; otherwise this throws
		/// NullReferenceException.
		/// </summary>
		public void transFaultPoint(List<string> listfault)
		{
			m_opcclient.initPoint(listfault);
		}
		/// <summary>
		/// The client reference is kept after Dispose; clearing m_connectopc is what lets the next
		/// InitOPC build a new one.
		/// </summary>
		public void DisConnectOPC()
		{
			if(m_opcclient!=null)
				m_opcclient.Dispose();
			
			OPC_ShutDown(false);
		}

		/// <summary>
		/// Virtual so a derived form can react to connection changes; the base version only stores
		/// the flag.
		/// </summary>
		public virtual void OPC_ShutDown(bool bconnect)
		{
			m_connectopc=bconnect;
		}
		#endregion
		#region Modbus Data
		/// <summary>
		/// A new RTU client is built on each call. m_modbus becomes true only after InitData
		/// returns, so it stays false if InitData throws.
		/// </summary>
		public void InitModbus()
		{
			m_dvprtu=new OPCClient.DVPExRTU();
			m_dvprtu.ConfigPath=m_strWorkPath;
			m_dvprtu.GetPointAlarmStatus =new OPCClient.DLLHandWare_GetPointAlarmStatus_Define(DLLWin_GetPointAlarmStatus);
			m_dvprtu.GetPointValue=new OPCClient.DLLHandWare_GetPointValue_Define(DLLWin_GetPointValue);
			m_dvprtu.GetShowAlarm= new OPCClient.DLLHandWare_GetPointShowAlarm_Define(DLLWin_GetPointShowAlarm);
            m_dvprtu.SetPointValue = new OPCClient.DLLHandWare_SetPointValue_Define(DLLWin_SetPointValue);
            m_dvprtu.DLLHandWare_GetPointIndex2 +=new OPCClient.DLLHandWare_GetPointIndex2_Define(DLLWin_GetPointIndex2);
            m_dvprtu.DLLHardWare_GetPointValue2+=new OPCClient.DLLHardWare_GetPointValue2_Define(DLLWin_GetPointValue2);
            m_dvprtu.DLLHardWare_SetPointValue2+=new OPCClient.DLLHardWare_SetPointValue2_Define(DLLWin_SetPointValue2);
            m_dvprtu.GetBEEP+=new OPCClient.DLLHardWare_GetBEEP_Define(DLLHardWare_GetBeep);
            m_dvprtu.SetBJQR+=new OPCClient.DLLHardWare_FieldBJQR_Define(ConfirmCurAlams);
			m_dvprtu.InitData();

			m_modbus=true;
			
		}
		/// <summary>
		/// The reference is cleared after disposal, so a second call skips Dispose and only resets
		/// m_modbus.
		/// </summary>
		public void DisConnectModbus()
		{
			if(m_dvprtu!=null)
			{
				m_dvprtu.Dispose();
				m_dvprtu=null;
			}

			m_modbus=false;
		}
		#endregion
		#region PBC Wizard
		/// <summary>
		/// Shared beep callback for all three links: -1 when m_curalamstate is 1, else 0. For
		/// example a state of 2 gives 0.
		/// </summary>
		public int DLLHardWare_GetBeep()
		{
			int data;
			if(m_curalamstate==1)
				data=-1;
			else
				data=0;
			return data;
		}
		#endregion

		#region 自动巡检------------------------

		/// <summary>
		/// Starts a foreground thread, since IsBackground is left false, and returns at once. The
		/// tour can keep the process alive until it ends, and each call starts another concurrent
		/// tour.
		/// </summary>
		public void AutoCheck_Windows()
		{
			Thread thread=new Thread(new ThreadStart (AutoCheck_Windows_Threed));			
			thread.Start();
		}
		/// <summary>
		/// Rebuilds m_ptlists from point2.reg and does nothing when no point library is loaded. The
		/// file is read line by line. After a "P04" line comes a count line, then that many point
		/// names. For example "P04","2","A","B" adds points for A.OP and B.OP. Other lines are
		/// skipped. A non-numeric count throws FormatException, and a count of 0 or less adds
		/// nothing.
		/// </summary>
		public void AutoCheck_Model()
		{
			if(m_pointlib==null)
				return;
			m_ptlists.Clear();
			string fileName;
			fileName=m_strWorkPath+"run\\point2.reg";
			if (File.Exists(fileName))
			{
				StringBuilder allStrBuilder=new StringBuilder();
				

				using(StreamReader reader=new StreamReader(fileName,Encoding.GetEncoding("GB2312")))
				{
					string pointformat="";
					string countstr="";
					string strdata="";

					while((pointformat=reader.ReadLine())!=null)
					{
						if(pointformat=="P04")
						{
							if((countstr=reader.ReadLine())!=null)
							{
								int count=Convert.ToInt32(countstr);
								for(int i=0;i<count;i++)
								{
									if((strdata=reader.ReadLine())!=null)
									{
										float low=0,hi=0;
										Point_Define point=new Point_Define();
										string temp=strdata+".OP";
										// Resolves the point's output parameter (name + ".OP") to
										// index and tail, then reads that index's output range.
										m_pointlib.PointIndex2(temp,ref point.m_index,ref point.m_tail);
										m_pointlib.POgs_realOPEUHI(point.m_index,ref hi);
										m_pointlib.POgs_realOPEULO(point.m_index,ref low);
										// The range is truncated by the cast, so 99.9 becomes 99.
										// Random.Next later needs m_low <= m_hi, or it throws
										// ArgumentOutOfRangeException.
										point.m_hi=(int)hi;
										point.m_low=(int)low;
										m_ptlists.Add(point);
									}
								}
							}
						}
					}
				}
			}

			// The feeder thread starts even when the file is missing. In that case it writes no
			// points. One feeder serves every call: a running one takes the rebuilt list.
			if(m_autocheckmodel!=null&&m_autocheckmodel.IsAlive)
				return;
			// Background thread, so the feeder does not keep the process running after the main
			// window closes.
			m_autocheckmodel=new Thread(new ThreadStart (AutoCheck_Model_Threed));
			m_autocheckmodel.IsBackground=true;
			m_autocheckmodel.Start();
		}

		/// <summary>
		/// Runs on the UI thread; a call from any other thread is re-sent through Invoke and the
		/// off-thread call returns.
		/// </summary>
		private void SetRamValuesForCheck()
		{
			if(this.InvokeRequired)
			{        
				//是跨线程访问UI,所以要使用Invoke来GetDataSourceValues
				CommandHandler3 method1=new CommandHandler3(SetRamValuesForCheck);
				this.Invoke(method1);
				return ;
			}

			DateTime dt=DateTime.Now;
			// Seeded with the current second (0–59), so batches that start on the same second
			// value get the same sequence of values.
			Random random=new Random(dt.Second);
			int i=0;
			// A copy is walked: a call of AutoCheck_Model during DoEvents below rebuilds the list.
			foreach(Point_Define point in m_ptlists.ToArray())
			{
				int value=0;

				// The upper bound is exclusive: low 0 and hi 100 give 0–99, and low equal to hi
				// always gives low.
				value=random.Next(point.m_low,point.m_hi);
				m_pointlib.POss_realOP(point.m_index,value);
				i++;
				// i passes 10 at its eleventh increment, so pending UI messages are pumped after
				// every 11 points written.
				if(i>10)
				{
					i=0;
					Application.DoEvents();
				}
			}
			
		}

		/// <summary>
		/// One batch of random outputs is written roughly every 10 seconds plus the batch's own
		/// time, until the form is disposed.
		/// </summary>
		private void AutoCheck_Model_Threed()
		{
			// The feeding ends with the main window.
			while(!this.IsDisposed)
			{
				//设置水位 压力 温度等内存数据库数值
				CommandHandler3 method1=new CommandHandler3(SetRamValuesForCheck);
				// Invoke blocks this thread until the UI thread finishes the writes. The 10 second
				// sleep therefore starts after each batch completes.
				try
				{
					this.Invoke(method1);
				}
				catch(InvalidOperationException)
				{
					// The window closed while the call waited (ObjectDisposedException is one).
					return;
				}
				Thread.Sleep(10000);
			}			
		}

		private void AutoCheck_Windows_Threed()
		{
			// Screens are opened in this fixed order: graphics, control groups, detail windows,
			// then trends. Each screen is opened on the UI thread.
			AutoCheck_Graphy();			
			AutoCheck_Control();			
			AutoCheck_Ximu();			
			AutoCheck_Qushi();
		}

		/// <summary>
		/// Reads huamiancaidan.anc in groups of three lines: folder, file, display text. The file
		/// line is sent to OnCommand when the folder line is non-empty. The third line is read only
		/// to move on. An incomplete last group is dropped, and the delay follows only screens that
		/// were opened.
		/// </summary>
		private void AutoCheck_Graphy()
		{
			string fileName;
			fileName=m_strWorkPath+"env\\huamiancaidan.anc";
			if (File.Exists(fileName))
			{
				StringBuilder allStrBuilder=new StringBuilder();

				using(StreamReader reader=new StreamReader(fileName,Encoding.GetEncoding("GB2312")))
				{
					string foldername="";
					string filename="";
					string strshow="";
					
					while((foldername=reader.ReadLine())!=null)
					{
						if((filename=reader.ReadLine())!=null)
						{
							if((strshow=reader.ReadLine())!=null)
							{
								if(foldername!=string.Empty)
								{
									this.Invoke(new CommandHandler(OnCommand),filename);
									Thread.Sleep(m_autocheckdelay);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Each child node of the root element gives its local name as a control-group window for
		/// ShowCGWin. A malformed file makes doc.Load throw, and nothing here catches it, so the
		/// later tour steps do not run.
		/// </summary>
		private void AutoCheck_Control()
		{
			string fileName;
			fileName=m_strWorkPath+"env\\cg\\CGData.xml";
			if (File.Exists(fileName))
			{
				XmlDocument doc=new XmlDocument();
				doc.Load(fileName);
				XmlNode root=doc.DocumentElement;				
				XmlNode XmlData;  

				string filename="";
				for(XmlData=root.FirstChild;XmlData!=null;XmlData=XmlData.NextSibling)
				{
					filename=XmlData.LocalName;
					if(filename!=string.Empty)
					{
						// The delegate captures filename, but Invoke waits for the UI thread, so
						// the window opens with this node's name before the loop reassigns it.
						this.Invoke(new MethodInvoker(delegate { ShowCGWin(m_strWorkPath,filename); }));
                        System.Threading.Thread.Sleep(m_autocheckdelay);
					}	
				}
			}		
			
		}

		/// <summary>
		/// Walks the same point2.reg as AutoCheck_Model, but accepts section tags P01 through P15.
		/// Each listed point name is opened as is, without the ".OP" suffix, through ShowFrmXimu.
		/// </summary>
		private void AutoCheck_Ximu()
		{
			string fileName;
			fileName=m_strWorkPath+"run\\point2.reg";
			if (File.Exists(fileName))
			{
				StringBuilder allStrBuilder=new StringBuilder();

				using(StreamReader reader=new StreamReader(fileName,Encoding.GetEncoding("GB2312")))
				{
					string pointformat="";
					string countstr="";
					string strdata="";

					while((pointformat=reader.ReadLine())!=null)
					{
						if(pointformat=="P01"
							||pointformat=="P02"
							||pointformat=="P03"
							||pointformat=="P04"
							||pointformat=="P05"
							||pointformat=="P06"
							||pointformat=="P07"
							||pointformat=="P08"
							||pointformat=="P09"
							||pointformat=="P10"
							||pointformat=="P11"
							||pointformat=="P12"
							||pointformat=="P13"
							||pointformat=="P14"
							||pointformat=="P15")
						{
							if((countstr=reader.ReadLine())!=null)
							{
								int count=Convert.ToInt32(countstr);
								for(int i=0;i<count;i++)
								{
									if((strdata=reader.ReadLine())!=null)
									{	
										
										this.Invoke(new CommandHandler(ShowFrmXimu),strdata);
										Thread.Sleep(m_autocheckdelay);
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Reads qushi.anc in pairs of lines, folder then file. A trend is shown for the file line
		/// when the folder line is non-empty, and an unpaired last line is ignored.
		/// </summary>
		private void AutoCheck_Qushi()
		{
			string fileName;
			fileName=m_strWorkPath+"env\\qushi.anc";	
			if (File.Exists(fileName))
			{
				StringBuilder allStrBuilder=new StringBuilder();

				using(StreamReader reader=new StreamReader(fileName,Encoding.GetEncoding("GB2312")))
				{
					string foldername="";
					string filename="";
					
					while((foldername=reader.ReadLine())!=null)
					{
						if((filename=reader.ReadLine())!=null)
						{
							if(foldername!=string.Empty)
							{
								this.Invoke(new CommandHandler(show_Qushi),filename);
                                System.Threading.Thread.Sleep(m_autocheckdelay);
							}
						}
					}
				}
			}
		}
		#endregion
        #region 服务器部分
        /// <summary>
        /// An empty ServerPort disables the server. m_pointlib must be loaded, since it is used
        /// without a null check to build the shared point buffer and return its address as a 32-bit
        /// integer.
        /// </summary>
        private void InitTCPServer()
		{
			if(ServerPort=="")
				return ;
            m_pointlib.UnionMakePBBuf();
			Int32 id=0;
			m_pointlib.UnionGetPBBufLong(ref id);
			m_pointbuf=new IntPtr(id);
				
			byte[] data=new byte[4];
			int i=0;
			// The buffer size is the Int32 at bytes 4–7 of the buffer, in machine byte order. On a
			// little-endian machine the bytes 00 10 00 00 give 4096.
			for(;i<4;i++)
				data[i]=Marshal.ReadByte(m_pointbuf,4+i);
            m_pointbufsize = System.BitConverter.ToInt32(data,0);

			// Every socket gets the same buffer pointer and size. Its thread slot stays null until
			// SelectServer starts a thread for it.
			m_socket=new MySocket[m_socketnumber];
			m_servertr=new Thread[m_socketnumber];
			
			for(i=0;i<m_socketnumber;i++)
			{				
				m_socket[i]=new MySocket(ServerPort);
                m_socket[i].DLLWin_SetPointValue += new DLLWinLib.DLLWin_SetPointValue_Define(DLLWin_SetPointValue);
                m_socket[i].DLLWin_GetPointValue += new DLLWinLib.DLLWin_GetPointValue_Define(DLLWin_GetPointValue);
                m_socket[i].DLLWin_SetPointValue2 +=new DLLWinLib.DLLWin_SetPointValue2_Define(DLLWin_SetPointValue2);

               
				
                m_socket[i].m_strWorkPath=m_strWorkPath;
				m_socket[i].m_strAscFile=m_strAscFile;
				m_socket[i].m_pointbuf=m_pointbuf;
				m_socket[i].m_pointbufsize=m_pointbufsize;

				m_servertr[i]=null;
			}
			
			// A server thread from an earlier call is aborted first, so only one SelectServer loop
			// runs over the new arrays.
			if(m_TCPServertr!=null)
			{
				m_TCPServertr.Abort();
				m_TCPServertr=null;
			}
					
			m_TCPServertr=new Thread(new ThreadStart(SelectServer));
			m_TCPServertr.Start();
		}

		/// <summary>
		/// The selector thread is aborted first so it cannot start a socket thread while the
		/// sockets are being stopped. With no port the socket arrays were never built, so the
		/// method returns before touching them.
		/// </summary>
		private void EndTCPServer()
		{
            if (m_TCPServertr != null)
            {
                m_TCPServertr.Abort();
                m_TCPServertr = null;
            }

            if (ServerPort == "")
                return;
			
			int i=0;
			// Stop is called only for sockets whose state is not 0. End is then called on every
			// socket and its thread aborted.
			for(;i<m_socketnumber;i++)
			{
				if(m_socket[i].m_state!=0)
				{
					m_socket[i].Stop();
				}
			}

			i=0;
			for(;i<m_socketnumber;i++)
			{
				m_socket[i].End();
				if(m_servertr[i]!=null)
				{
					m_servertr[i].Abort();
					m_servertr[i]=null;
				}
			}
		}

		/// <summary>
		/// Every 20 ms, if no socket is in state 1, the first socket in state 0 is set to 1 and
		/// given a new BeginServer thread. For example states [2,0,0] make socket 1 start, and
		/// later passes wait while it stays at 1.
		/// </summary>
		public void SelectServer()
		{
			while(true)
			{
				bool isreceivemsg=false;
				int i=0;
				for(;i<m_socketnumber;i++)
				{
					if(m_socket[i].m_state==1)
					{
						isreceivemsg=true;
						break;
					}
				}

				if(isreceivemsg==false)
				{
					i=0;
					for(;i<m_socketnumber;i++)
					{
						if(m_socket[i].m_state==0)
						{
							
							// The state is set before the thread starts, so BeginServer finds this
							// socket and the next pass does not start a second one.
							m_socket[i].m_state=1;
							if(m_servertr[i]!=null)
							{
								m_servertr[i].Abort();
								m_servertr[i]=null;
							}
							
							m_servertr[i]=new Thread(new ThreadStart(BeginServer));
							writeLog("Start Data Server : " + i.ToString());
							m_servertr[i].Start();
							break;
						}
					}
				}
				Thread.Sleep(20);
			}
		}
		/// <summary>
		/// Takes no index: it serves the first socket in state 1, which is the one SelectServer
		/// just marked, because the selector marks a socket only when none is in state 1.
		/// </summary>
		public void BeginServer()
		{
			int i=0;			
			for(i=0;i<m_socketnumber;i++)
			{
				if(m_socket[i].m_state==1)
				{
					m_socket[i].BeginAcceptData();					
					break;
				}	
			}			
		}

		#endregion

		#region 密封接口
		protected bool IsShowFlow
		{
			get{return  isShowFlow;	}
			set{isShowFlow = value;	}
		}

		/// <summary>
		/// Counts open graphic-editor frames. The decrement below is clamped at 0, and
		/// MainCanLoadNewGDE allows a new frame only while the count is 0, 1 or 2.
		/// </summary>
		public void MainAddGDEFrm()
		{
			m_igdefrmnumber++;
		}
		public void MainDelGDEFrm()
		{
			m_igdefrmnumber--;
			if(m_igdefrmnumber<0)
				m_igdefrmnumber=0;
		}
		public bool MainCanLoadNewGDE()
		{
			if(m_igdefrmnumber>=3)
				return false;
			else
				return true;
		}
		/// <summary>
		/// Subscribes the frame's add and delete events to the counter, so each frame updates the
		/// count as it opens and closes.
		/// </summary>
		public void InitGDEParent(FrmParent frm)
		{
			frm.MainAddGDEFrm+=new CommandHandler3(MainAddGDEFrm);
			frm.MainDelGDEFrm+=new CommandHandler3(MainDelGDEFrm);
		}

		//机器id
		public string MachineID
		{
			
			// This property and the rest to the end of the region only store and return their
			// backing fields, with no checks and no change notification.
			get{return _machineid;}
			set{_machineid=value;}
		}

		//工艺是否选中
		public bool BChosened
		{
			get{return _bchosened;}
			set{_bchosened=value;}
		}

		//工艺名
		public string GongyiName
		{
			get{return _gongyiname;}
			set{_gongyiname=value;}
		}
		//培训名
		public string PeixunName
		{
			get{return _peixunname;}
			set{_peixunname=value;}
		}
		//成绩名
		public string PingfenName
		{
			get{return _pingfenname;}
			set{_pingfenname=value;}
		}

		public string Random_Accident_ID
		{
			get{return _ra_id;}
			set{_ra_id=value;}
		}

		//异常全局数据
		public DataSet AccidentData
		{
			get{return _accidentdata;}
			set{_accidentdata=value;}
		}
		//工程路径
		public string ProjectPath
		{
			get{return _projectpath;}
			set{_projectpath=value;}
		}
		//运行路径
		public string RunPath
		{
			get{return _runpath;}
			set{_runpath=value;}
		}

		public int New_Loader_Style
		{
			get{return _new_loader_style;}
			set{_new_loader_style=value;}
		}

		public string MathName
		{
			get{return _mathname;}
			set{_mathname=value;}
		}
		//工程名
		public string ProjectName
		{
			get{return _projectname;}
			set{_projectname=value;}
		}
		//仿真模式
		public string FXModel
		{
			get{return _fxmodel;}
			set{_fxmodel=value;}
		}
		//时标
		public float ShiBiao
		{
			get{return _shibiao;}
			set{_shibiao=value;}
		}
		//数据名
		public string ShujuName
		{
			get{return _shujuname;}
			set{_shujuname=value;}
		}

		public string IniFileName
		{
			get{return _inifilename;}
			set{_inifilename=value;}
		}

		public string EventFlag
		{
			get{return _eventflag;}
			set{_eventflag=value;}
		}

		//房间id
		public string Room_ID
		{
			get{return room_id;}
			set{room_id=value;}
		}
		public string Hall_ID
		{
			get{return hall_id;}
			set{hall_id=value;}
		}
		public string DCSType
		{
			get{return dcstype;}
			set{dcstype=value;}
		}

		#endregion
	}	
}
