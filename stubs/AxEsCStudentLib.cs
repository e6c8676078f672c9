// Stand-in for the AxEsCStudentLib ActiveX wrapper (EsCStudent, the group-operation peer that
// links student stations into one operating group and records the run). There is no group
// network here: the control takes the point library, starts and joins no group, sends nothing,
// and raises none of its events.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ATLIB32Lib;

namespace AxEsCStudentLib
{
    public class _DEsCStudentEvents_OnUserMsgEvent
    {
    }

    public delegate void _DEsCStudentEvents_OnUserMsgEventHandler(object sender, _DEsCStudentEvents_OnUserMsgEvent e);

    public class AxEsCStudent : Control, ISupportInitialize
    {
        public event EventHandler OnConnectionDrop;
        public event EventHandler OnConnectionComplete;
        public event EventHandler OnChangeToServer;
        public event _DEsCStudentEvents_OnUserMsgEventHandler OnUserMsg;

        private IATLib m_pointlib = null;

        public AxHost.State OcxState { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        //作为操作组服务器
        public void StartServer(string servername)
        {
        }

        //连接操作组服务器
        public void ConnectServer(string servername)
        {
        }

        public void SetMigrateHostMode(bool mode)
        {
        }

        public void GetATLLib(IATLib pointlib)
        {
            m_pointlib = pointlib;
        }

        public void SendMsg(string msg, int type)
        {
        }

        public void Union_SendPBData()
        {
        }

        public void Union_SendMathData()
        {
        }

        public void Union_SendPFData()
        {
        }

        public void HR_BeginRecord(string filename)
        {
        }

        public void HR_EndRecord()
        {
        }

        public void HR_Record()
        {
        }

        public void GetGameFrameDlg(int mc)
        {
        }
    }
}
