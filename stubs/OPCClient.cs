// Stand-in for OPCClient, the OPC and Modbus RTU (DVP PLC) drivers that mirror points
// between the simulator and field hardware. There is no OPC server and no PLC here: the drivers
// keep the callbacks and configuration folder they are given, the OPC link always comes up (the
// stand-in takes the server's place), and there is no device to exchange values with on
// UpdateData.
using System;
using System.Collections.Generic;

namespace OPCClient
{
    public delegate int DLLHandWare_GetPointAlarmStatus_Define(string name);
    public delegate int DLLHandWare_GetPointShowAlarm_Define(string name);
    public delegate float DLLHandWare_GetPointValue_Define(string name);
    public delegate void DLLHandWare_SetPointValue_Define(string name, float value);
    public delegate void DLLHandWare_GetPointIndex2_Define(string name, out short index, out short tail);
    public delegate float DLLHardWare_GetPointValue2_Define(short index, short tail);
    public delegate void DLLHardWare_SetPointValue2_Define(short index, short tail, float value);
    public delegate int DLLHardWare_GetBEEP_Define();
    public delegate void DLLHardWare_FieldBJQR_Define();
    public delegate void OPC_ShutDown_Define(bool bconnect);

    public class OPCAsyncClient3
    {
        public DLLHandWare_GetPointAlarmStatus_Define GetPointAlarmStatus = null;
        public DLLHandWare_GetPointValue_Define GetPointValue = null;
        public DLLHandWare_GetPointShowAlarm_Define GetShowAlarm = null;
        public DLLHandWare_SetPointValue_Define SetPointValue = null;
        public OPC_ShutDown_Define Shutdown = null;

        public event DLLHandWare_GetPointIndex2_Define DLLHandWare_GetPointIndex2;
        public event DLLHardWare_GetPointValue2_Define DLLHardWare_GetPointValue2;
        public event DLLHardWare_SetPointValue2_Define DLLHardWare_SetPointValue2;
        public event DLLHardWare_GetBEEP_Define GetBEEP;
        public event DLLHardWare_FieldBJQR_Define SetBJQR;

        public string ConfigPath = "";
        public bool opc_connected = false;

        /// <summary>
        /// Connects to the OPC server; the stand-in is the server, so the link comes up.
        /// </summary>
        public void InitializeData(string server, string ip)
        {
            opc_connected = true;
        }

        public void initPoint(List<string> points)
        {
        }

        public void UpdateData()
        {
        }

        public void Dispose()
        {
            opc_connected = false;
        }
    }

    public class DVPExRTU
    {
        public DLLHandWare_GetPointAlarmStatus_Define GetPointAlarmStatus = null;
        public DLLHandWare_GetPointValue_Define GetPointValue = null;
        public DLLHandWare_GetPointShowAlarm_Define GetShowAlarm = null;
        public DLLHandWare_SetPointValue_Define SetPointValue = null;

        public event DLLHandWare_GetPointIndex2_Define DLLHandWare_GetPointIndex2;
        public event DLLHardWare_GetPointValue2_Define DLLHardWare_GetPointValue2;
        public event DLLHardWare_SetPointValue2_Define DLLHardWare_SetPointValue2;
        public event DLLHardWare_GetBEEP_Define GetBEEP;
        public event DLLHardWare_FieldBJQR_Define SetBJQR;

        public string ConfigPath = "";

        /// <summary>
        /// Opens the PLC link; there is no PLC here.
        /// </summary>
        public void InitData()
        {
        }

        public void UpdateData()
        {
        }

        public void Dispose()
        {
        }
    }
}
