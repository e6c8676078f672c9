// Stand-in for the AxPandaServerAcxLib ActiveX wrapper (PandaServerAcx, the server that feeds
// the Panda3D scene). There is no 3-D scene here: StartServer reports that no server runs, the
// server knows no point names, what is sent to it goes nowhere, and it raises none of its
// events.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace AxPandaServerAcxLib
{
    public class _DPandaServerAcxEvents_PointFreshEventEvent
    {
        public object point;
        public object value;

        public _DPandaServerAcxEvents_PointFreshEventEvent(object point, object value)
        {
            this.point = point;
            this.value = value;
        }
    }

    public class _DPandaServerAcxEvents_CommandEventEvent
    {
        public int cmdType;
        public string cmdStr;

        public _DPandaServerAcxEvents_CommandEventEvent(int cmdType, string cmdStr)
        {
            this.cmdType = cmdType;
            this.cmdStr = cmdStr;
        }
    }

    public class _DPandaServerAcxEvents_MessageEventEvent
    {
        public string sender;
        public string sendTo;
        public string msg;

        public _DPandaServerAcxEvents_MessageEventEvent(string sender, string sendTo, string msg)
        {
            this.sender = sender;
            this.sendTo = sendTo;
            this.msg = msg;
        }
    }

    public delegate void _DPandaServerAcxEvents_PointFreshEventEventHandler(object sender, _DPandaServerAcxEvents_PointFreshEventEvent e);
    public delegate void _DPandaServerAcxEvents_CommandEventEventHandler(object sender, _DPandaServerAcxEvents_CommandEventEvent e);
    public delegate void _DPandaServerAcxEvents_MessageEventEventHandler(object sender, _DPandaServerAcxEvents_MessageEventEvent e);

    public class AxPandaServerAcx : Control, ISupportInitialize
    {
        public event _DPandaServerAcxEvents_PointFreshEventEventHandler PointFreshEvent;
        public event _DPandaServerAcxEvents_CommandEventEventHandler CommandEvent;
        public event _DPandaServerAcxEvents_MessageEventEventHandler MessageEvent;

        public AxHost.State OcxState { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        //没有三维场景，服务器不能启动：返回 -1
        public int StartServer(int type, string configfile)
        {
            return -1;
        }

        public void EndServer()
        {
        }

        //三维场景的位号名称：没有场景，所以为空数组
        public int GetPointNames_V(ref object pointnames)
        {
            pointnames = new string[0];
            return 0;
        }

        public void SetPoint(string name, float value)
        {
        }

        public void SetMessage(string sender, string sendTo, string msg)
        {
        }

        public void SetCmd(int cmdType, string cmd1, string cmd2, string cmd3)
        {
        }
    }
}
