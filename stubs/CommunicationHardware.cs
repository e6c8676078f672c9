// Stand-in for CommunicationHardware, the driver of the hardware operating panel (buttons, lamps,
// meters wired to points). There is no panel here: Main keeps its callbacks and work folder, has no
// lamps to show a status on, and has no device to exchange values with on UpdateData.
using System;

namespace CommunicationHardware
{
    public delegate float DLLHandWare_GetPointValue_Define(string name);
    public delegate void DLLHandWare_SetPointValue_Define(string name, float value);
    public delegate string DLLHandWare_GetPointUnit_Define(short index);
    public delegate float DLLHandWare_GetPointUUAlarm_Define(string name);
    public delegate float DLLHandWare_GetPointUAlarm_Define(string name);
    public delegate float DLLHandWare_GetPointLLAlarm_Define(string name);
    public delegate float DLLHandWare_GetPointLAlarm_Define(string name);
    public delegate short DLLHandWare_GetPointIndex_Define(string name);
    public delegate float DLLHandWare_GetPointLBound_Define(short index);
    public delegate float DLLHandWare_GetPointUBound_Define(short index);
    public delegate int DLLHandWare_GetPointAlarmStatus_Define(string name);
    public delegate int DLLHandWare_GetPointShowAlarm_Define(string name);
    public delegate void DLLHandWare_GetPointIndex2_Define(string name, out short index, out short tail);
    public delegate float DLLHardWare_GetPointValue2_Define(short index, short tail);
    public delegate void DLLHardWare_SetPointValue2_Define(short index, short tail, float value);
    public delegate int DLLHardWare_GetBEEP_Define();
    public delegate void DLLHardWare_FieldBJQR_Define();

    public class Main
    {
        public event DLLHandWare_GetPointValue_Define DLLHandWare_GetPointValue;
        public event DLLHandWare_SetPointValue_Define DLLHandWare_SetPointValue;
        public event DLLHandWare_GetPointUnit_Define DLLHandWare_GetPointUnit;
        public event DLLHandWare_GetPointUUAlarm_Define DLLHandWare_GetPointUUAlarm;
        public event DLLHandWare_GetPointUAlarm_Define DLLHandWare_GetPointUAlarm;
        public event DLLHandWare_GetPointLLAlarm_Define DLLHandWare_GetPointLLAlarm;
        public event DLLHandWare_GetPointLAlarm_Define DLLHandWare_GetPointLAlarm;
        public event DLLHandWare_GetPointIndex_Define DLLHandWare_GetPointIndex;
        public event DLLHandWare_GetPointLBound_Define DLLHandWare_GetPointLBound;
        public event DLLHandWare_GetPointUBound_Define DLLHandWare_GetPointUBound;
        public event DLLHandWare_GetPointAlarmStatus_Define GetPointAlarmStatus;
        public event DLLHandWare_GetPointShowAlarm_Define GetShowAlarm;
        public event DLLHandWare_GetPointIndex2_Define DLLHandWare_GetPointIndex2;
        public event DLLHardWare_GetPointValue2_Define DLLHardWare_GetPointValue2;
        public event DLLHardWare_SetPointValue2_Define DLLHardWare_SetPointValue2;
        public event DLLHardWare_GetBEEP_Define GetBeep;
        public event DLLHardWare_FieldBJQR_Define SetBJQR;

        public string Path = "";

        /// <summary>
        /// Opens the panel configured under Path; there is no panel here.
        /// </summary>
        public void InitializeData()
        {
        }

        public void StartStateMonitor()
        {
        }

        public void CheckConfigureInfo()
        {
        }

        /// <summary>
        /// The panel's link lamp: 1 linked, 0 off, 2 paused.
        /// </summary>
        public void SetStatus(int status)
        {
        }

        public void UpdateData()
        {
        }

        public void Destroy()
        {
        }
    }
}
