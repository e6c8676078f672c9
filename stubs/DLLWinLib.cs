// Stand-in for DLLWinLib, the plug-in window SDK: a plug-in screen is a Form derived from MainFrm,
// loaded from its own DLL by FrmMain.ShowDlgInDll. The host hooks the DLLWin_* delegates to its
// own data functions (points, saved values, commands) and hands over the trainee's details; the
// plug-in calls the delegates to reach the host, and the host calls OnEvent to tell it of events.
using System;
using System.Data;
using System.Windows.Forms;

namespace DLLWinLib
{
    public delegate DataSet DLLWin_GetDataSet_Define(string name);
    public delegate float DLLWin_GetFloat_Define(string name);
    public delegate string DLLWin_GetString_Define(string name);
    public delegate void DLLWin_OnSendCommad_Define(string cmdstr);
    public delegate void DLLWin_SaveDataSet_Define(DataSet data, string name);
    public delegate void DLLWin_SaveFloat_Define(float data, string name);
    public delegate void DLLWin_SaveString_Define(string data, string name);
    public delegate void DLLWin_SetPointValue_Define(string point, float value);
    public delegate float DLLWin_GetPointValue_Define(string point);
    public delegate void DLLWin_SetPointValue2_Define(short index, short tail, float value);
    public delegate void DLLWin_RaiseEvent_Define(string name);
    public delegate long DLLWin_GetCurrentTime_Define();
    public delegate void DLLWin_OnEvent_Define(string name);

    public class MainFrm : Form
    {
        public DLLWin_GetDataSet_Define DLLWin_GetDataSet;
        public DLLWin_GetFloat_Define DLLWin_GetFloat;
        public DLLWin_GetString_Define DLLWin_GetString;
        public DLLWin_OnSendCommad_Define DLLWin_OnSendCommad;
        public DLLWin_SaveDataSet_Define DLLWin_SaveDataSet;
        public DLLWin_SaveFloat_Define DLLWin_SaveFloat;
        public DLLWin_SaveString_Define DLLWin_SaveString;
        public DLLWin_SetPointValue_Define DLLWin_SetPointValue;
        public DLLWin_GetPointValue_Define DLLWin_GetPointValue;
        public DLLWin_RaiseEvent_Define DLLWin_RaiseEvent;
        public DLLWin_GetCurrentTime_Define DLLWin_GetCurrentTime;

        private string m_peixunname = "";
        private string m_gongyiname = "";
        private string m_studentname = "";
        private string m_studentnumber = "";
        private string m_workpath = "";
        private int m_station = 0;

        public string PeixunName
        {
            get { return m_peixunname; }
            set { m_peixunname = value; }
        }
        public string GongyiName
        {
            get { return m_gongyiname; }
            set { m_gongyiname = value; }
        }
        public string StudentName
        {
            get { return m_studentname; }
            set { m_studentname = value; }
        }
        public string StudentNumber
        {
            get { return m_studentnumber; }
            set { m_studentnumber = value; }
        }
        public string WorkPath
        {
            get { return m_workpath; }
            set { m_workpath = value; }
        }
        public int Station
        {
            get { return m_station; }
            set { m_station = value; }
        }

        /// <summary>
        /// An event the host passes on to the plug-in; a plug-in screen overrides it.
        /// </summary>
        public virtual void OnEvent(string name)
        {
        }
    }
}
