// Stand-in for the AxPandaServerAcxLib ActiveX wrapper (PandaServerAcx, the server that feeds
// the Panda3D scene). The scene is not rebuilt: StartServer listens on 127.0.0.1 at the port its
// config file names, and whoever connects there (a test, or nc) plays the scene.
// Config file (G3D\ServerConfig.dat), plain text: the first line is the TCP port, each further
// non-empty line a point name of the scene ("TAG.ATTR"); GetPointNames_V gives these names.
// Wire format: UTF-8 text, one message a line, fields separated by '|':
//   server -> scene: POINT|<name>|<value>              SetPoint
//                    MSG|<sender>|<sendTo>|<msg>        SetMessage
//                    CMD|<cmdType>|<cmd1>|<cmd2>|<cmd3>  SetCmd
//   scene -> server: POINT|<name>|<value>              raises PointFreshEvent
//                    CMD|<cmdType>|<cmdStr>             raises CommandEvent
//                    MSG|<sender>|<sendTo>|<msg>        raises MessageEvent
// Values use '.' as the decimal point. The events are raised on the thread that started the
// server, as the control raises them on the window's thread.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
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

        private TcpListener m_listener = null;
        private StreamWriter m_writer = null;
        private string[] m_pointnames = new string[0];
        private SynchronizationContext m_context = null;
        private readonly object m_lock = new object();

        public AxHost.State OcxState { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        //启动三维服务器：返回 0
        public int StartServer(int type, string configfile)
        {
            string[] lines = File.ReadAllLines(configfile);
            List<string> names = new List<string>();
            for (int i = 1; i < lines.Length; i++)
            {
                if (lines[i].Trim() != "")
                    names.Add(lines[i].Trim());
            }
            m_pointnames = names.ToArray();
            m_context = SynchronizationContext.Current;
            m_listener = new TcpListener(IPAddress.Loopback, Convert.ToInt32(lines[0].Trim()));
            m_listener.Start();
            Thread accept = new Thread(AcceptLoop);
            accept.IsBackground = true;
            accept.Start(m_listener);
            return 0;
        }

        public void EndServer()
        {
            if (m_listener != null)
                m_listener.Stop();
            lock (m_lock)
            {
                if (m_writer != null)
                    m_writer.Close();
                m_writer = null;
            }
        }

        // The scene that connected last is the one the server talks to.
        private void AcceptLoop(object state)
        {
            TcpListener listener = (TcpListener)state;
            try
            {
                while (true)
                {
                    TcpClient scene = listener.AcceptTcpClient();
                    StreamWriter writer = new StreamWriter(scene.GetStream(), new UTF8Encoding(false));
                    writer.NewLine = "\n";
                    writer.AutoFlush = true;
                    lock (m_lock)
                    {
                        m_writer = writer;
                    }
                    Thread reader = new Thread(ReadLoop);
                    reader.IsBackground = true;
                    reader.Start(scene);
                }
            }
            catch (Exception)
            {
                // EndServer stopped the listener.
            }
        }

        private void ReadLoop(object state)
        {
            try
            {
                StreamReader reader = new StreamReader(((TcpClient)state).GetStream(), new UTF8Encoding(false));
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    m_context.Post(Raise, line.Split(new char[] { '|' }, 4));
                }
            }
            catch (Exception)
            {
                // The scene went away.
            }
        }

        private void Raise(object state)
        {
            string[] f = (string[])state;
            if (f[0] == "POINT" && PointFreshEvent != null)
            {
                PointFreshEvent(this, new _DPandaServerAcxEvents_PointFreshEventEvent(new string[] { f[1] },
                    new float[] { Convert.ToSingle(f[2], CultureInfo.InvariantCulture) }));
            }
            else if (f[0] == "CMD" && CommandEvent != null)
            {
                CommandEvent(this, new _DPandaServerAcxEvents_CommandEventEvent(Convert.ToInt32(f[1]), f[2]));
            }
            else if (f[0] == "MSG" && MessageEvent != null)
            {
                MessageEvent(this, new _DPandaServerAcxEvents_MessageEventEvent(f[1], f[2], f[3]));
            }
        }

        // Without a scene, what is sent goes nowhere.
        private void Send(string line)
        {
            lock (m_lock)
            {
                if (m_writer == null)
                    return;
                try
                {
                    m_writer.WriteLine(line);
                }
                catch (IOException)
                {
                    m_writer = null;
                }
            }
        }

        //三维场景的位号名称
        public int GetPointNames_V(ref object pointnames)
        {
            pointnames = m_pointnames;
            return m_pointnames.Length;
        }

        public void SetPoint(string name, float value)
        {
            Send("POINT|" + name + "|" + value.ToString(CultureInfo.InvariantCulture));
        }

        public void SetMessage(string sender, string sendTo, string msg)
        {
            Send("MSG|" + sender + "|" + sendTo + "|" + msg);
        }

        public void SetCmd(int cmdType, string cmd1, string cmd2, string cmd3)
        {
            Send("CMD|" + cmdType + "|" + cmd1 + "|" + cmd2 + "|" + cmd3);
        }
    }
}
