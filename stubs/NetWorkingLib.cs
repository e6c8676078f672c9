// Stand-in for NetWorkingLib, the network client that links the student station to the teacher
// station. The teacher station is a server: NetClient connects to it by TCP, receives its
// commands and raises them as ReceiveMessage events on a background thread, and sends back what
// the program reports (states, scores, the student's details, point tables).
//
// Wire format: UTF-8 text, one message a line ("\n"), fields separated by '|'. Inside a field a
// backslash escapes: "\\" = '\', "\|" = '|', "\n" = LF, "\r" = CR.
//   teacher -> student: <MSGTYPE name or number>|<message>[|<DataSet XML>[|<receiver station>]]
//                       e.g.  MSGTYPE_GOTO_SENDGONGYI|工艺一     or     NEXTEXAM as  911|
//                       A missing receiver station gives -1 (every station).
//   student -> teacher: SendString      <MSGTYPE name>|<text>
//                       SendDataSet     <MSGTYPE name>||<DataSet XML with schema>
//                       SendToServer, SetStudentScore, SetStudentScoreDirect, SetStudentPFScore,
//                       SetStudentPFScoreDirect, SetStudentName, SetStudentNumber,
//                       SetStudentMachineid, SetStudentIPStr:   <method name>|<text>
// ConnectString is "host" or "host:port"; the port defaults to NetClient.DefaultPort.
// The account the teacher station reports (sWT_* and sWt_* fields) is the demo account:
// sWt_IsDemo "TRUE", pay type "0", no user hours; only a caller that sets the fields changes it.
//
// MSGTYPE: where the program raises a message under one name and its only handler tests another,
// the names share one value (one line below per message), so each sender reaches its handler.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace NetWorkingLib
{
    public enum MSGTYPE
    {
        // page command -> FrmMain.OnCommand
        MSGTYPE_MENU_CMD = 1, XIANTU = 1, TYPE_COMMAD = 1, GDE = 1, MSG_TYPE_DYC = 1, Net_Send_ACCESS = 1,
        SYSTEM_LOADFORM = 1, SYSTEM_INPUTWINDOWNAME = 1,
        // control group -> ShowCGWin
        MSGTYPE_SHOWGRAPHY = 2, CG = 2, SYSTEM_SHOWCGFORM = 2,
        // trend -> show_Qushi
        MSGTYPE_SHOW_QUSHI = 3, QUSHI = 3, SYSTEM_SHOWCSFORM = 3,
        // overview page -> showoverview
        MSGTYPE_SHOW_OVERVIEW = 4, SYSTEM_LOADESO = 4,
        // menu word -> OnMenuMessage
        MSGTYPE_SHOWMESSAGE = 5, Txt_Message = 5,
        // point detail -> ShowFrmXimu
        MSGTYPE_SHOW_XIMU = 6, XIMU2 = 6,
        // faceplate requests from the CGWindows controls
        NW_MSG_MMINT = 7, SETPOINTVALUE = 7, SET_ANALOG_VALUE = 7,
        NW_MSG_MMDWR = 8, SETPOINTSTATUS = 8, SET_DIGITAL_VALUE = 8,
        NW_MSG_MMSPUPDATE = 9,
        SET_POLE_CONTROL = 10,

        MSGTYPE_MDC_LIB_POINTDATA = 11,
        MSGTYPE_SHOW_AD500 = 12,
        MSGTYPE_CHANGEGROUPMODE = 13,
        MSGTYPE_CHANGE_INDIVIDUALMODE = 14,
        MSGTYPE_SHOWALARM = 15,
        MSGTYPE_GOTO_NEXTVIEW = 16,
        MSGTYPE_GOTO_PREVIEW = 17,
        MSGTYPE_GOTO_UPVIEW = 18,
        MSGTYPE_GOTO_SENDGONGYI = 19,
        MSGTYPE_GOTO_SENDPEIXUN = 20,
        MSGTYPE_GOTO_SENDSHIBIAO = 21,
        MSGTYPE_SENDGROUPSERVERNAME = 22,
        MSGTYPE_SENDGROUPMODE = 23,
        MSGTYPE_STOPOTHEREDIT = 24,
        MSGTYPE_APP_EXIT = 25,
        MSGTYPE_UP_VIEWSTUTIS = 26,
        MSGTYPE_DOWN_VIEWSTUTIS = 27,
        MSGTYPE_SAVEEXAMPAPER = 28,
        MSGTYPE_EXAM_PAPER = 29,
        MSGTYPE_GETPOINTDATA = 30,
        MSGTYPE_GETTXTLIST = 31,
        MSGTYPE_EXAM_LOADKM = 32,
        MSGTYPE_SENDREFTXTDATA = 33,

        // sent to the teacher
        MSGTYPE_EXECUTE_XIMU = 40,
        MSG_PLCERRSTR = 41,
        MSG_BLJS = 42,
        MSG_KMLIST = 43,
        MSG_HOSTCOMPUTERNAME = 44,
        MSG_ROOMID = 45,
        REBIND_MSGTYPE = 46,
        BRIDGE_MSGTYPE = 47,
        UNIONSWITCH = 48,

        // paper messages taken by MainInit
        PAPERDATA = 50,
        PAPERLOADDONE = 51,
        EWPAPERDATA = 52,
        PFPAPERDATA = 53,
        ADVPAPERDATA = 54,
        RIGHTDATA = 55,
        HULLDATA = 56,
        LS_PWD = 57,
        SERVER_ADDRESS = 58,
        REFUSE_LOGIN_EXAM = 59,
        ROLEDATA = 60,

        // next question
        MSGTYPE_NEXTEXAM = 911
    }

    public enum UNIONMODE
    {
        // stand-alone
        NONE = 0, NOUNION = 0, UN_NONE = 0, UNION_NODE = 0, UNIONMODE_INDIVIDUAL = 0,
        // group server
        SERVER = 1, UN_SERVER = 1, UNION_SERVER = 1,
        // group workstation
        CLIENT = 2, UN_WORKSTATION = 2, UNION_CLIENT = 2, UNIONMODE_UNION = 2,
        UNIONMODE_MULTI = 3
    }

    public class ReceiveMessageEventArgs : EventArgs
    {
        public MSGTYPE MsgType;
        public string Message;
        public DataSet Data;
        public int Send_Station;
        public int Receiver_Station;

        public ReceiveMessageEventArgs()
        {
        }
    }

    public delegate int MessageReceiveHandler(object sender, ReceiveMessageEventArgs e);

    public class NetClient
    {
        public const int DefaultPort = 5010;

        public event MessageReceiveHandler ReceiveMessage;

        public DataSet CurrentExamData;

        public string sWT_UserID = "";
        public string sWT_PayType = "0";
        public string sWT_DeleteScore = "";
        public string sWt_IsDemo = "TRUE";
        public string sWt_UserHours = "";
        public string sWt_CheckUnit = "";
        public string sWt_CheckInfo = "";
        public string m_curexammode = "";
        public string m_roomname = "";
        public string m_celuename = "";
        public string m_linkintime = "";
        public string m_begintime = DateTime.Now.ToString();

        private string m_connectstring = "";
        private TcpClient m_tcp = null;
        private StreamWriter m_writer = null;
        private readonly object m_lock = new object();

        public NetClient()
        {
            CurrentExamData = new DataSet();
            DataTable total = CurrentExamData.Tables.Add("TotalState");
            foreach (string col in new string[] { "UserID", "StudentName", "StudentNumber", "Mode", "HostName", "IPStr",
                "MachineID", "ExamInfo", "RoomName", "CelueName", "CurrentShitiName", "CurrentScore", "TotalScore",
                "ConnectTime", "BeginTime", "PlanID", "PayType", "DeleteScore", "LastTime" })
            {
                total.Columns.Add(col);
            }
            DataTable score = CurrentExamData.Tables.Add("ExamScore");
            foreach (string col in new string[] { "ID", "CurrentGongyi", "PeiXunName", "Time", "CurrentShitiName", "Score", "Persent" })
            {
                score.Columns.Add(col);
            }
        }

        /// <summary>
        /// Setting it (re)connects to that teacher address. A failed connect leaves the client
        /// unlinked; BeNeedReLink tries again.
        /// </summary>
        public string ConnectString
        {
            set
            {
                m_connectstring = value;
                Connect();
            }
        }

        private void Connect()
        {
            Disconnect();
            try
            {
                string host = m_connectstring;
                int port = DefaultPort;
                int colon = host.LastIndexOf(':');
                if (colon >= 0)
                {
                    port = Convert.ToInt32(host.Substring(colon + 1));
                    host = host.Substring(0, colon);
                }
                TcpClient tcp = new TcpClient();
                tcp.Connect(host, port);
                StreamWriter writer = new StreamWriter(tcp.GetStream(), new UTF8Encoding(false));
                writer.NewLine = "\n";
                writer.AutoFlush = true;
                lock (m_lock)
                {
                    m_tcp = tcp;
                    m_writer = writer;
                }
                m_linkintime = DateTime.Now.ToString();
                Thread reader = new Thread(ReadLoop);
                reader.IsBackground = true;
                reader.Start(tcp);
            }
            catch (Exception)
            {
                Disconnect();
            }
        }

        private void Disconnect()
        {
            lock (m_lock)
            {
                if (m_tcp != null)
                {
                    m_tcp.Close();
                }
                m_tcp = null;
                m_writer = null;
            }
        }

        private void ReadLoop(object state)
        {
            TcpClient tcp = (TcpClient)state;
            try
            {
                StreamReader reader = new StreamReader(tcp.GetStream(), new UTF8Encoding(false));
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Length == 0) continue;
                    try
                    {
                        ReceiveMessageEventArgs e = ParseLine(line);
                        if (ReceiveMessage != null)
                        {
                            ReceiveMessage(this, e);
                        }
                    }
                    catch (Exception)
                    {
                        // A line that does not parse, or a handler that fails, costs that message only.
                    }
                }
            }
            catch (Exception)
            {
            }
            lock (m_lock)
            {
                if (m_tcp == tcp)
                {
                    m_tcp.Close();
                    m_tcp = null;
                    m_writer = null;
                }
            }
        }

        private static ReceiveMessageEventArgs ParseLine(string line)
        {
            string[] fields = SplitFields(line);
            ReceiveMessageEventArgs e = new ReceiveMessageEventArgs();
            e.MsgType = (MSGTYPE)Enum.Parse(typeof(MSGTYPE), fields[0].Trim());
            e.Message = fields.Length > 1 ? fields[1] : "";
            if (fields.Length > 2 && fields[2] != "")
            {
                e.Data = new DataSet();
                e.Data.ReadXml(new StringReader(fields[2]));
            }
            e.Receiver_Station = fields.Length > 3 && fields[3] != "" ? Convert.ToInt32(fields[3]) : -1;
            return e;
        }

        private static string[] SplitFields(string line)
        {
            List<string> fields = new List<string>();
            StringBuilder cur = new StringBuilder();
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (c == '\\' && i + 1 < line.Length)
                {
                    i++;
                    c = line[i];
                    cur.Append(c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else if (c == '|')
                {
                    fields.Add(cur.ToString());
                    cur.Length = 0;
                }
                else
                {
                    cur.Append(c);
                }
            }
            fields.Add(cur.ToString());
            return fields.ToArray();
        }

        private static string Escape(string s)
        {
            if (s == null) return "";
            return s.Replace("\\", "\\\\").Replace("|", "\\|").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        /// <summary>
        /// Writes one line to the teacher. With no link the message is dropped; a broken link is
        /// closed so that BeNeedReLink connects again.
        /// </summary>
        private void SendLine(string line)
        {
            lock (m_lock)
            {
                if (m_writer == null) return;
                try
                {
                    m_writer.WriteLine(line);
                }
                catch (Exception)
                {
                    m_tcp.Close();
                    m_tcp = null;
                    m_writer = null;
                }
            }
        }

        public void SendString(string msg, MSGTYPE type)
        {
            SendLine(type.ToString() + "|" + Escape(msg));
        }

        public void SendDataSet(DataSet data, MSGTYPE type)
        {
            StringWriter sw = new StringWriter();
            data.WriteXml(sw, XmlWriteMode.WriteSchema);
            SendLine(type.ToString() + "||" + Escape(sw.ToString()));
        }

        public void SendToServer(string msg)
        {
            SendLine("SendToServer|" + Escape(msg));
        }

        public void SetStudentScore(string score)
        {
            SendLine("SetStudentScore|" + Escape(score));
        }

        public void SetStudentScoreDirect(string score)
        {
            SendLine("SetStudentScoreDirect|" + Escape(score));
        }

        public void SetStudentPFScore(string score)
        {
            SendLine("SetStudentPFScore|" + Escape(score));
        }

        public void SetStudentPFScoreDirect(string score)
        {
            SendLine("SetStudentPFScoreDirect|" + Escape(score));
        }

        public void SetStudentName(string name)
        {
            SendLine("SetStudentName|" + Escape(name));
        }

        public void SetStudentNumber(string number)
        {
            SendLine("SetStudentNumber|" + Escape(number));
        }

        public void SetStudentMachineid(string machineid)
        {
            SendLine("SetStudentMachineid|" + Escape(machineid));
        }

        public void SetStudentIPStr(string ip)
        {
            SendLine("SetStudentIPStr|" + Escape(ip));
        }

        /// <summary>
        /// True when the link to the teacher had been lost and is now made again, so the caller
        /// has to send the student's details once more.
        /// </summary>
        public bool BeNeedReLink(string hostname)
        {
            lock (m_lock)
            {
                if (m_tcp != null) return false;
            }
            Connect();
            lock (m_lock)
            {
                return m_tcp != null;
            }
        }

        /// <summary>
        /// Whether the link to the teacher station is open.
        /// </summary>
        public bool CheckInternetOpen(string userid, string checkinfo)
        {
            lock (m_lock)
            {
                return m_tcp != null;
            }
        }
    }
}
