/*
 * Holds the exam-side state shared between the network client and the main screen. The network
 * callback event_ReceiveMessage stores each received paper in m_exampaer, sets an exam-kind flag,
 * writes the paper to disk through LoadPaper, and reports PAPERLOADDONE to
 * main_event_ReceiveMessage. Other messages either update fields here or are forwarded.
 * GetNextExam then walks the paper's first table row by row, building ExamInfo objects, while the
 * cmd_string slots carry text back to the interface.
 */
using System;
using NetWorkingLib;
using System.Windows.Forms;
using System.Data;
using Microsoft.Win32;



namespace IxreVio
{
    public class MainInit
    {
        /// <summary>
        /// 主界面事件
        /// </summary>
        public MessageReceiveHandler main_event_ReceiveMessage;
        /// <summary>
        /// 自定义数据，从界面传送给网络，只发送数组
        /// </summary>
        public string[] Cmd_String
        {
            // Returns the same array, not a copy, so callers share its slots with this class.
            get
            {
                return cmd_string;
            }
            set
            {
                cmd_string = value;
            }
        }
        /// <summary>
        ///  试卷加载了，初始化三维界面和主界面
        /// </summary>
        public void LoadPaper()
        {
            // Resets the counter to 0, so the next GetNextExam returns the first row.
            this.m_exampaer.PaperData.WriteXml(sProjectInitPath + "\\currentexam.xml");
            this.m_exampaer.m_curexam = 0;
        }
        /// <summary>
        /// 获取下一道题
        /// </summary>
        /// <returns></returns>
        public ExamInfo GetNextExam()
        {
            ExamInfo tempExam = new ExamInfo();
            // The counter is 1-based after the increment: 0 becomes 1 and reads row 0. With 3
            // rows, the fourth call returns null, and the counter keeps growing on further calls.
            m_exampaer.m_curexam++;
            if (m_exampaer.m_curexam > m_exampaer.PaperData.Tables[0].Rows.Count)
                return null;
            DataRow temprow = m_exampaer.PaperData.Tables[0].Rows[m_exampaer.m_curexam - 1];

            tempExam.nTime = Convert.ToInt32(temprow["完成时间"]);
            tempExam.iID = Convert.ToInt32(temprow["试卷ID"]);
            // Only the exact text "工艺题" gives type 0; any other value counts as 1, the
            // program-question path below.
            tempExam.nType = (temprow["试题类型"].ToString() == "工艺题") ? 0 : 1;
            tempExam.sFengge = temprow["运行风格"].ToString();
            tempExam.sGongyi = temprow["工艺"].ToString();
            tempExam.sXiangmu = temprow["项目"].ToString();
            // sName and sAnser are filled from the same columns as sGongyi and sXiangmu.
            tempExam.sName = temprow["工艺"].ToString();
            tempExam.sAnser = temprow["项目"].ToString();
            tempExam.sPath = temprow["路径"].ToString();
            tempExam.nQuanzhong = Convert.ToInt32(temprow["权重"]);
            tempExam.sShitiName = temprow["试题名称"].ToString();
            // Also copies this question's time, weight (as text) and name onto the paper object.
            m_exampaer.m_curtimerequire = tempExam.nTime;
            m_exampaer.m_curpersent = tempExam.nQuanzhong.ToString();
            m_exampaer.m_curexamname = temprow["试题名称"].ToString();


            if (!tempExam.m_accidentdata.Tables.Contains("info"))
            {
                tempExam.m_accidentdata.Tables.Add("info");
                tempExam.m_accidentdata.Tables["info"].Columns.Add("ID");
                tempExam.m_accidentdata.Tables["info"].Columns.Add("ParentID");
                tempExam.m_accidentdata.Tables["info"].Columns.Add("事故名称");
                tempExam.m_accidentdata.Tables["info"].Columns.Add("事故类型");
                tempExam.m_accidentdata.Tables["info"].Columns.Add("事故描述");
                tempExam.m_accidentdata.Tables["info"].Columns.Add("触发条件脚本");
                tempExam.m_accidentdata.Tables["info"].Columns.Add("脚本");
                tempExam.m_accidentdata.Tables["info"].Columns.Add("执行类型");
                tempExam.m_accidentdata.Tables["info"].Columns.Add("结束时脚本");
            }
            if (!tempExam.m_accidentdata.Tables.Contains("randomnum"))
            {
                tempExam.m_accidentdata.Tables.Add("randomnum");
                tempExam.m_accidentdata.Tables["randomnum"].Columns.Add("num");
            }

            // Empties the rows of every table in the set before this question's accident rows are
            // imported.
            tempExam.m_accidentdata.Clear();
            if (m_exampaer.PaperData.Tables.Contains("accident"))
            {
                //有些试卷没有事故状态，所以再判断一下
                DataRow[] rows = m_exampaer.PaperData.Tables["accident"].Select("ParentID='" + temprow["ID"].ToString() + "'");
                foreach (DataRow row in rows)
                    tempExam.m_accidentdata.Tables["info"].ImportRow(row);

                if (m_exampaer.PaperData.Tables.Contains("randomnum"))
                {
                    DataRow[] rows2 = m_exampaer.PaperData.Tables["randomnum"].Select("ParentID='" + temprow["ID"].ToString() + "'");
                    if (rows2.Length >= 1)
                        tempExam.m_accidentdata.Tables["randomnum"].ImportRow(rows2[0]);
                }
            }
            if (tempExam.nType != 0)//如果是程序题
            {
                if (m_exampaer.PaperData.Tables.Contains(tempExam.sShitiName))
                {
                    tempExam.m_sikaotidata = new DataSet();
                    //控制逻辑必须是深度拷贝
                    tempExam.m_sikaotidata.Tables.Add(m_exampaer.PaperData.Tables[tempExam.sShitiName].Copy());
                }
            }
            return tempExam;
        }
        /// <summary>
        /// 获取写到另外一张表里面的临时数据
        /// </summary>
        /// <returns></returns>
        public ExamInfo GetUnionInfo()
        {
            ExamInfo tempExam = new ExamInfo();
            // Reads the first column of rows 0, 1, 3, 4 and 5 of the first table, so it needs at
            // least six rows; row 2 is not read. It also sets the counter to 1.
            m_exampaer.m_curexam = 1;
            tempExam.sGongyi = m_exampaer.PaperData.Tables[0].Rows[0][0].ToString();
            tempExam.sXiangmu = m_exampaer.PaperData.Tables[0].Rows[1][0].ToString();
            tempExam.sGroupName = m_exampaer.PaperData.Tables[0].Rows[3][0].ToString();
            tempExam.sFengge = m_exampaer.PaperData.Tables[0].Rows[4][0].ToString();
            tempExam.m_bmaster = Convert.ToBoolean(m_exampaer.PaperData.Tables[0].Rows[5][0]);
            return tempExam;
        }
        /// <summary>
        ///  网络事件，处理来自后端的任何数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public int event_ReceiveMessage(object sender, ReceiveMessageEventArgs e)
        {

            // The four paper messages differ only in the flag stored: PAPERDATA 0, EWPAPERDATA 1,
            // ADVPAPERDATA 2, PFPAPERDATA 3. Each writes "OK" into slot 1 and sends a new
            // PAPERLOADDONE event rather than the original.
            if (e.MsgType == MSGTYPE.PAPERDATA)
            {
                this.m_exampaer.PaperData = e.Data;
                m_exampaer.m_examflag = 0;
                m_exampaer.m_p3d_examflag = 0;
                this.LoadPaper();
                m_exampaer.m_bepaperok = true;
                // 标记试卷正常发送
                cmd_string[1] = "OK";
                if (main_event_ReceiveMessage != null)
                {
                    ReceiveMessageEventArgs tempargs = new ReceiveMessageEventArgs();
                    tempargs.MsgType = MSGTYPE.PAPERLOADDONE;
                    main_event_ReceiveMessage(sender, tempargs);
                }
            }
            else if (e.MsgType == MSGTYPE.EWPAPERDATA)
            {
                this.m_exampaer.PaperData = e.Data;
                m_exampaer.m_examflag = 1;
                m_exampaer.m_p3d_examflag = 1;
                this.LoadPaper();
                m_exampaer.m_bepaperok = true;
                // 标记试卷正常发送
                cmd_string[1] = "OK";
                if (main_event_ReceiveMessage != null)
                {
                    ReceiveMessageEventArgs tempargs = new ReceiveMessageEventArgs();
                    tempargs.MsgType = MSGTYPE.PAPERLOADDONE;
                    main_event_ReceiveMessage(sender, tempargs);
                }
            }
            else if (e.MsgType == MSGTYPE.PFPAPERDATA)
            {
                this.m_exampaer.PaperData = e.Data;
                m_exampaer.m_examflag = 3;
                m_exampaer.m_p3d_examflag = 3;
                this.LoadPaper();
                m_exampaer.m_bepaperok = true;
                // 标记试卷正常发送
                cmd_string[1] = "OK";
                if (main_event_ReceiveMessage != null)
                {
                    ReceiveMessageEventArgs tempargs = new ReceiveMessageEventArgs();
                    tempargs.MsgType = MSGTYPE.PAPERLOADDONE;
                    main_event_ReceiveMessage(sender, tempargs);
                }
            }
            else if (e.MsgType == MSGTYPE.ADVPAPERDATA)
            {
                this.m_exampaer.PaperData = e.Data;
                m_exampaer.m_examflag = 2;
                m_exampaer.m_p3d_examflag = 2;
                this.LoadPaper();
                m_exampaer.m_bepaperok = true;
                // 标记试卷正常发送
                cmd_string[1] = "OK";
                if (main_event_ReceiveMessage != null)
                {
                    ReceiveMessageEventArgs tempargs = new ReceiveMessageEventArgs();
                    tempargs.MsgType = MSGTYPE.PAPERLOADDONE;
                    main_event_ReceiveMessage(sender, tempargs);
                }
            }
            else if (e.MsgType == MSGTYPE.RIGHTDATA)
            {
                // Stores the message text, then forwards the original event unchanged.
                this.m_exampaer.sRight = e.Message;
                if (main_event_ReceiveMessage != null)
                {
                    main_event_ReceiveMessage(sender, e);
                }
            }
            else if (e.MsgType == MSGTYPE.HULLDATA)
            {
                try
                {
                    // 临时保存一个机型数据
                    e.Data.WriteXml(sProjectInitPath + "hulltemp.xml");

                }
                catch
                { }
            }
            else if (e.MsgType == MSGTYPE.LS_PWD)
            {
            }
            else if (e.MsgType == MSGTYPE.SERVER_ADDRESS)
            {
                if (m_client != null)
                {
                    // Ignored when no client has been attached.
                    m_client.ConnectString = e.Message;
                }
            }
            else if (e.MsgType == MSGTYPE.REFUSE_LOGIN_EXAM)
            {
                // "8001" sets the capacity message in slot 2, "8002" leaves slot 2 as it was, and
                // any other code sets a generic error text.
                switch (e.Message)
                {
                    case "8001":
                        cmd_string[2] = "已经达到教室人数上限，无法登录！";
                        break;
                    case "8002":
                        break;
                    default:
                        cmd_string[2] = "未定义错误！";
                        break;
                }
            }
            else if (e.MsgType == MSGTYPE.ROLEDATA)
            {
                if (Role_Data_temp != null)
                {
                    // Disposes the previous table before replacing it with a copy that does not
                    // depend on the message's DataSet.
                    Role_Data_temp.Dispose();
                }
                Role_Data_temp = e.Data.Tables[0].Copy();
            }
            else
            {
                // Every other message type is forwarded only when a handler is attached; otherwise
                // it is dropped.
                if (main_event_ReceiveMessage != null)//如果没有找到有人接受事件
                {
                    main_event_ReceiveMessage(sender, e);
                }
            }
            // Runs after every branch: a value other than -1 updates Station_ID. The same value is
            // returned to the caller either way.
            if (e.Receiver_Station != -1)
            {
                Station_ID = e.Receiver_Station; //这类是机房的工位号码消息
            }
            return e.Receiver_Station;

        }

        /// <summary>
        /// The paper and its reading position are shared by every method here.
        /// </summary>
        public Exam_Paper m_exampaer = new Exam_Paper();
        public string sProjectInitPath = "";

        /// <summary>
        /// 网络客户端，需要在主程序中初始化，适应多个网络协议
        /// </summary>
        public NetClient m_client = null;
        /// <summary>
        /// 开放十个字符串，供外部传递，使用前请先清掉
        /// </summary>
        private String[] cmd_string = new string[10];
        /// <summary>
        /// 临时存储机型数据，画面使用后，立刻删除
        /// </summary>
        public DataSet Hull_Data_temp = null;
        /// <summary>
        /// Replaced on each ROLEDATA message, with the old table disposed first.
        /// </summary>
        public DataTable Role_Data_temp = null;
        /// <summary>
        /// Stays -1 until a message carries a station number.
        /// </summary>
        public int Station_ID = -1;
    }
}
