// Stand-in for the ATLIB32Lib COM point library (the simulator engine, interface IATLib and
// coclass ATLibClass). It is a real point table: points are loaded from and saved to a plain
// point file, read and written by index, by "<TAG>.<ATTR>" name and by tail code, alarms come
// from the alarm limits and are acknowledged through <TAG>.PVALDB, and the listing strings are
// built as the callers parse them. The plant model itself is not rebuilt: a model step does no
// plant physics, it only counts steps and brings the alarm states up to date.
//
// Point file (NM_LOAD_POINT_NEW / NM_SAVE_POINT), GB2312 text (a file with a UTF-8 byte order
// mark is read as UTF-8). Empty lines and lines starting with '#' are skipped. One point a line,
// fields separated by '|':
//   TAG|type|desc|unit|PV|SP|OP|MODE|PVEUHI|PVEULO|OPEUHI|OPEULO|PVFORMAT|HH|H|L|LL|others
//   type      1 analog controller (PV, SP, OP, MODE), 2 analog indicator, 3 digital input,
//             4 digital output; FrmXimu and FrmShowInstrument also draw 6 and 7. Only stored.
//   MODE      0 MAN, 1 AUTO, 2 CAS, 3 BCAS, 4 and above NORMAL (as FrmXimu shows it).
//   PVFORMAT  decimal places of the PV.
//   HH|H|L|LL alarm limits (attributes PVHHTP, PVHITP, PVLOTP, PVLLTP); an empty field is no
//             limit, so that limit never alarms.
//   others    further numeric attributes, "NAME=value" joined by ',' (e.g. PVALDB=1,SPHILM=90).
// Numbers use '.' as the decimal point. Point indexes are 1-based in file order, unknown names
// give -1.
//
// Tail codes (POgs_real, POss_real, PointIndex2): 40 PVLOTP (L), 41 PVHITP (H), 42 PVLLTP (LL),
// 43 PVHHTP (HH) as src/FrmMain.MathTimerAndSnapshots.cs saves them, 57 PV as the trend and history code uses it,
// 58 SP, 59 OP, 60 MODE, 61 PVEUHI, 62 PVEULO, 63 OPEUHI, 64 OPEULO, 65 PVFORMAT; any other
// attribute named to PointIndex2 gets the next free code from 100 on, and a code with no name
// stands for the attribute "T<code>".
//
// Alarms (ALAMGetCurrentAlam, ALMGetVanishAlam): entries joined by '@', each
//   time|index|TAG|desc|value|type
// time HH:mm:ss when the alarm came (or, for a vanished one, went), value the PV with PVFORMAT
// decimals, type HH, HI, LO or LL. HH and LL win over HI and LO. A new alarm sets PVALDB to 0,
// acknowledging sets it to 1; an alarm standing in a loaded point file keeps its saved PVALDB. <TAG>.PVSRCOPT reads the alarm as 0 none, 1 HI, 2 LO, 3 HH, 4 LL.
// The current list has the newest alarm first.
//
// Model data file (NM_MDC_READDATA / NM_MDC_SAVEDATA), plain text, one variable area a line:
//   COMM|<area>|v1,v2,...   common area 1..10 (MathGetCOMMStr, MathSetVarNum, MathSetCommonVar2)
//   DATA|<area>|v1,v2,...   data area 0..14 (PointGetDATAStr)
// ESD data file (NM_ESD_READDATA / NM_ESD_SAVEDATA): "TAG|value" for every point that has an
// ESD attribute (<TAG>.ESD).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace ATLIB32Lib
{
    public interface IATLib
    {
        int CurXDia { get; set; }
        int CurYDia { get; set; }

        void PointIndex(string name, ref short index);
        void PointIndex2(string name, ref short index, ref short tail);
        void Pogs_GetPointIndex(string name, ref int index);
        void PointType(short index, ref short type);

        void POgs_getrealnew(string name, int index, ref float value);
        void POgs_real(short index, short tail, ref float value);
        void POgs_realPV(short index, ref float value);
        void POgs_realSP(short index, ref float value);
        void POgs_realOP(short index, ref float value);
        void POgs_realPVEUHI(short index, ref float value);
        void POgs_realPVEULO(short index, ref float value);
        void POgs_realOPEUHI(short index, ref float value);
        void POgs_realOPEULO(short index, ref float value);
        void POgs_stringPTDESC(short index, ref string desc);
        void POgs_stringEUDESC(short index, ref string desc);
        void POgs_intMODE(short index, ref short mode);
        void POgs_intPVFORMAT(short index, ref short format);

        void POgs_setreal(string name, float value, int index);
        void POss_real(short index, short tail, float value);
        void POss_realOP(short index, float value);
        void POss_realSP(short index, float value);
        void POss_intAUTO(short index);
        void POss_intMAN(short index);
        void Poss_intCAS(short index);

        void ALAMGetCurrentAlam(out string alarms);
        void ALMGetVanishAlam(out string alarms);

        void NM_LOAD_POINT_NEW(string filename, int mode);
        void NM_SAVE_POINT(string filename);
        void NM_MDC_READDATA(string filename);
        void NM_MDC_SAVEDATA(string modelname, string filename);
        void NM_ESD_READDATA(string filename);
        void NM_ESD_SAVEDATA(string modelname, string filename);
        void NM_MDC_RunMath();
        void FX_Math_ExecuteFunctionByName(string name);
        void MathGeneral_occur(int code);
        void MathUnload();
        void PB_Clearbuf();
        void MathModOnTimer(int flag);
        void NM_MathGetPointNum(ref int num);
        void MathGetComm2(int index, ref string comm);
        void MathGetCOMMStr(int area, ref int count, ref string values);
        void PointGetDATAStr(int area, ref int count, ref string values);
        void MathSetVarNum(int area, int count);
        void MathSetCommonVar2(int area, int n, float value);

        void Union_MakeServer();
        void Union_MakeStu();
        void UnionMakePBBuf();
        void UnionGetPBBufLong(ref int buf);
        void UNION_SetPFBuf(int buf, int size);
        void UNION_GetPFBuf2(ref int size, ref int buf);
    }

    /// <summary>
    /// One point of the table: tag, type, texts and its numeric attributes by name.
    /// </summary>
    internal class ATPoint
    {
        public string Tag = "";
        public short Type = 0;
        public string Desc = "";
        public string Unit = "";
        public Dictionary<string, float> Attrs = new Dictionary<string, float>(StringComparer.OrdinalIgnoreCase);
        //当前报警: 0 无, 1 HI, 2 LO, 3 HH, 4 LL
        public int AlarmCode = 0;
        public DateTime AlarmTime;

        public float Get(string attr)
        {
            float value;
            Attrs.TryGetValue(attr, out value);
            return value;
        }
    }

    public class ATLibClass : IATLib
    {
        private static readonly string[] m_alarmnames = { "NO", "HI", "LO", "HH", "LL" };
        // Fixed columns of the point file after TAG|type|desc|unit.
        private static readonly string[] m_columns = { "PV", "SP", "OP", "MODE", "PVEUHI", "PVEULO", "OPEUHI", "OPEULO", "PVFORMAT", "PVHHTP", "PVHITP", "PVLOTP", "PVLLTP" };
        private const int m_firstlimit = 9;

        private List<ATPoint> m_points = new List<ATPoint>();
        private Dictionary<string, int> m_pointnames = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<short, string> m_tailnames = new Dictionary<short, string>();
        private Dictionary<string, short> m_tailcodes = new Dictionary<string, short>(StringComparer.OrdinalIgnoreCase);
        private short m_nexttail = 100;

        private List<ATPoint> m_curalarms = new List<ATPoint>();
        private StringBuilder m_vanished = new StringBuilder();

        private Dictionary<int, List<float>> m_commareas = new Dictionary<int, List<float>>();
        private Dictionary<int, List<float>> m_dataareas = new Dictionary<int, List<float>>();
        private bool m_mathrun = true;

        private IntPtr m_pbbuf = IntPtr.Zero;
        private int m_pbsize = 0;
        private int m_pfbuf = 0;
        private int m_pfsize = 0;

        public int CurXDia { get; set; }
        public int CurYDia { get; set; }

        public ATLibClass()
        {
            AddTail(40, "PVLOTP");
            AddTail(41, "PVHITP");
            AddTail(42, "PVLLTP");
            AddTail(43, "PVHHTP");
            AddTail(57, "PV");
            AddTail(58, "SP");
            AddTail(59, "OP");
            AddTail(60, "MODE");
            AddTail(61, "PVEUHI");
            AddTail(62, "PVEULO");
            AddTail(63, "OPEUHI");
            AddTail(64, "OPEULO");
            AddTail(65, "PVFORMAT");
        }

        private void AddTail(short code, string attr)
        {
            m_tailnames[code] = attr;
            m_tailcodes[attr] = code;
        }

        private string TailName(short tail)
        {
            string attr;
            if (m_tailnames.TryGetValue(tail, out attr))
                return attr;
            return "T" + tail.ToString();
        }

        private ATPoint GetPoint(short index)
        {
            if (index < 1 || index > m_points.Count)
                return null;
            return m_points[index - 1];
        }

        // "TAG" alone means TAG.PV; otherwise the attribute follows the last '.'.
        private ATPoint FindByName(string name, out string attr)
        {
            int index;
            attr = "PV";
            if (m_pointnames.TryGetValue(name, out index))
                return m_points[index - 1];
            int dot = name.LastIndexOf('.');
            if (dot < 0)
                return null;
            attr = name.Substring(dot + 1);
            if (m_pointnames.TryGetValue(name.Substring(0, dot), out index))
                return m_points[index - 1];
            return null;
        }

        private static string Num(float value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        private static float ParseNum(string text)
        {
            return float.Parse(text, CultureInfo.InvariantCulture);
        }

        #region 点索引
        public void PointIndex(string name, ref short index)
        {
            int i;
            index = m_pointnames.TryGetValue(name, out i) ? (short)i : (short)-1;
        }

        public void PointIndex2(string name, ref short index, ref short tail)
        {
            string attr;
            ATPoint pt = FindByName(name, out attr);
            if (pt == null)
            {
                index = -1;
                tail = -1;
                return;
            }
            index = (short)m_pointnames[pt.Tag];
            if (!m_tailcodes.ContainsKey(attr))
            {
                AddTail(m_nexttail, attr);
                m_nexttail++;
            }
            tail = m_tailcodes[attr];
        }

        public void Pogs_GetPointIndex(string name, ref int index)
        {
            int i;
            index = m_pointnames.TryGetValue(name, out i) ? i : -1;
        }

        public void PointType(short index, ref short type)
        {
            ATPoint pt = GetPoint(index);
            if (pt != null)
                type = pt.Type;
        }
        #endregion

        #region 读点值
        public void POgs_getrealnew(string name, int index, ref float value)
        {
            string attr;
            ATPoint pt = FindByName(name, out attr);
            if (pt == null)
                return;
            if (attr.Equals("PVSRCOPT", StringComparison.OrdinalIgnoreCase))
                value = pt.AlarmCode;
            else
                value = pt.Get(attr);
        }

        public void POgs_real(short index, short tail, ref float value)
        {
            ATPoint pt = GetPoint(index);
            if (pt != null)
                value = pt.Get(TailName(tail));
        }

        private void GetAttr(short index, string attr, ref float value)
        {
            ATPoint pt = GetPoint(index);
            if (pt != null)
                value = pt.Get(attr);
        }

        public void POgs_realPV(short index, ref float value) { GetAttr(index, "PV", ref value); }
        public void POgs_realSP(short index, ref float value) { GetAttr(index, "SP", ref value); }
        public void POgs_realOP(short index, ref float value) { GetAttr(index, "OP", ref value); }
        public void POgs_realPVEUHI(short index, ref float value) { GetAttr(index, "PVEUHI", ref value); }
        public void POgs_realPVEULO(short index, ref float value) { GetAttr(index, "PVEULO", ref value); }
        public void POgs_realOPEUHI(short index, ref float value) { GetAttr(index, "OPEUHI", ref value); }
        public void POgs_realOPEULO(short index, ref float value) { GetAttr(index, "OPEULO", ref value); }

        public void POgs_stringPTDESC(short index, ref string desc)
        {
            ATPoint pt = GetPoint(index);
            if (pt != null)
                desc = pt.Desc;
        }

        public void POgs_stringEUDESC(short index, ref string desc)
        {
            ATPoint pt = GetPoint(index);
            if (pt != null)
                desc = pt.Unit;
        }

        public void POgs_intMODE(short index, ref short mode)
        {
            ATPoint pt = GetPoint(index);
            if (pt != null)
                mode = (short)pt.Get("MODE");
        }

        public void POgs_intPVFORMAT(short index, ref short format)
        {
            ATPoint pt = GetPoint(index);
            if (pt != null)
                format = (short)pt.Get("PVFORMAT");
        }
        #endregion

        #region 写点值
        public void POgs_setreal(string name, float value, int index)
        {
            string attr;
            ATPoint pt = FindByName(name, out attr);
            if (pt != null)
                pt.Attrs[attr] = value;
            FillPBBuf();
        }

        public void POss_real(short index, short tail, float value)
        {
            SetAttr(index, TailName(tail), value);
        }

        private void SetAttr(short index, string attr, float value)
        {
            ATPoint pt = GetPoint(index);
            if (pt != null)
                pt.Attrs[attr] = value;
            FillPBBuf();
        }

        public void POss_realOP(short index, float value) { SetAttr(index, "OP", value); }
        public void POss_realSP(short index, float value) { SetAttr(index, "SP", value); }
        public void POss_intMAN(short index) { SetAttr(index, "MODE", 0); }
        public void POss_intAUTO(short index) { SetAttr(index, "MODE", 1); }
        public void Poss_intCAS(short index) { SetAttr(index, "MODE", 2); }
        #endregion

        #region 报警
        private static int AlarmOf(ATPoint pt)
        {
            float pv = pt.Get("PV");
            float limit;
            if (pt.Attrs.TryGetValue("PVHHTP", out limit) && pv > limit) return 3;
            if (pt.Attrs.TryGetValue("PVLLTP", out limit) && pv < limit) return 4;
            if (pt.Attrs.TryGetValue("PVHITP", out limit) && pv > limit) return 1;
            if (pt.Attrs.TryGetValue("PVLOTP", out limit) && pv < limit) return 2;
            return 0;
        }

        private string AlarmEntry(ATPoint pt, int code, DateTime time)
        {
            return time.ToString("HH:mm:ss") + "|" + m_pointnames[pt.Tag].ToString() + "|" + pt.Tag + "|" + pt.Desc + "|"
                + pt.Get("PV").ToString("F" + ((int)pt.Get("PVFORMAT")).ToString(), CultureInfo.InvariantCulture) + "|" + m_alarmnames[code];
        }

        /// <summary>
        /// Compares every point with its limits: a point that comes into alarm (or changes alarm)
        /// goes to the front of the current list unacknowledged; one that comes out of alarm
        /// leaves it and is noted as vanished.
        /// </summary>
        private void UpdateAlarms()
        {
            foreach (ATPoint pt in m_points)
            {
                int code = AlarmOf(pt);
                if (code == pt.AlarmCode)
                    continue;
                m_curalarms.Remove(pt);
                if (code == 0)
                {
                    if (m_vanished.Length > 0)
                        m_vanished.Append('@');
                    m_vanished.Append(AlarmEntry(pt, pt.AlarmCode, DateTime.Now));
                }
                else
                {
                    pt.AlarmTime = DateTime.Now;
                    pt.Attrs["PVALDB"] = 0;
                    m_curalarms.Insert(0, pt);
                }
                pt.AlarmCode = code;
            }
        }

        public void ALAMGetCurrentAlam(out string alarms)
        {
            UpdateAlarms();
            List<string> entries = new List<string>();
            foreach (ATPoint pt in m_curalarms)
            {
                entries.Add(AlarmEntry(pt, pt.AlarmCode, pt.AlarmTime));
            }
            alarms = string.Join("@", entries.ToArray());
        }

        public void ALMGetVanishAlam(out string alarms)
        {
            UpdateAlarms();
            alarms = m_vanished.ToString();
            m_vanished.Length = 0;
        }
        #endregion

        #region 点文件
        public void NM_LOAD_POINT_NEW(string filename, int mode)
        {
            List<ATPoint> points = new List<ATPoint>();
            using (StreamReader sr = new StreamReader(filename, Encoding.GetEncoding("GB2312"), true))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    if (line.Trim() == "" || line.StartsWith("#"))
                        continue;
                    string[] fields = line.Split('|');
                    ATPoint pt = new ATPoint();
                    pt.Tag = fields[0].Trim();
                    pt.Type = short.Parse(fields[1]);
                    pt.Desc = fields[2];
                    pt.Unit = fields[3];
                    for (int i = 0; i < m_columns.Length; i++)
                    {
                        string text = fields[4 + i].Trim();
                        if (i >= m_firstlimit && text == "")
                            continue;
                        pt.Attrs[m_columns[i]] = ParseNum(text);
                    }
                    if (fields.Length > 4 + m_columns.Length)
                    {
                        foreach (string pair in fields[4 + m_columns.Length].Split(','))
                        {
                            int eq = pair.IndexOf('=');
                            if (eq > 0)
                                pt.Attrs[pair.Substring(0, eq).Trim()] = ParseNum(pair.Substring(eq + 1));
                        }
                    }
                    points.Add(pt);
                }
            }
            m_points = points;
            m_pointnames.Clear();
            for (int i = 0; i < m_points.Count; i++)
            {
                m_pointnames[m_points[i].Tag] = i + 1;
            }
            // Alarms standing in the file keep the acknowledged state (PVALDB) saved with them.
            m_curalarms.Clear();
            m_vanished.Length = 0;
            foreach (ATPoint pt in m_points)
            {
                pt.AlarmCode = AlarmOf(pt);
                pt.AlarmTime = DateTime.Now;
                if (pt.AlarmCode != 0)
                    m_curalarms.Add(pt);
            }
            FillPBBuf();
        }

        public void NM_SAVE_POINT(string filename)
        {
            using (StreamWriter sw = new StreamWriter(filename, false, Encoding.GetEncoding("GB2312")))
            {
                sw.WriteLine("# TAG|type|desc|unit|PV|SP|OP|MODE|PVEUHI|PVEULO|OPEUHI|OPEULO|PVFORMAT|HH|H|L|LL|others");
                foreach (ATPoint pt in m_points)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append(pt.Tag).Append('|').Append(pt.Type).Append('|').Append(pt.Desc).Append('|').Append(pt.Unit);
                    foreach (string column in m_columns)
                    {
                        sb.Append('|');
                        float value;
                        if (pt.Attrs.TryGetValue(column, out value))
                            sb.Append(Num(value));
                    }
                    sb.Append('|');
                    List<string> others = new List<string>();
                    foreach (KeyValuePair<string, float> attr in pt.Attrs)
                    {
                        if (Array.IndexOf(m_columns, attr.Key.ToUpper()) < 0)
                            others.Add(attr.Key + "=" + Num(attr.Value));
                    }
                    sb.Append(string.Join(",", others.ToArray()));
                    sw.WriteLine(sb.ToString());
                }
            }
        }
        #endregion

        #region 模型数据
        public void NM_MDC_READDATA(string filename)
        {
            m_commareas.Clear();
            m_dataareas.Clear();
            foreach (string line in File.ReadAllLines(filename))
            {
                string[] fields = line.Split('|');
                if (fields.Length < 3)
                    continue;
                List<float> values = new List<float>();
                foreach (string text in fields[2].Split(','))
                {
                    if (text.Trim() != "")
                        values.Add(ParseNum(text));
                }
                if (fields[0] == "COMM")
                    m_commareas[int.Parse(fields[1])] = values;
                else if (fields[0] == "DATA")
                    m_dataareas[int.Parse(fields[1])] = values;
            }
        }

        private static void WriteAreas(StreamWriter sw, string kind, Dictionary<int, List<float>> areas)
        {
            List<int> keys = new List<int>(areas.Keys);
            keys.Sort();
            foreach (int area in keys)
            {
                sw.WriteLine(kind + "|" + area.ToString() + "|" + AreaString(areas[area]));
            }
        }

        private static string AreaString(List<float> values)
        {
            List<string> texts = new List<string>();
            foreach (float value in values)
            {
                texts.Add(Num(value));
            }
            return string.Join(",", texts.ToArray());
        }

        // The model name (always empty at the callers) is not used.
        public void NM_MDC_SAVEDATA(string modelname, string filename)
        {
            using (StreamWriter sw = new StreamWriter(filename, false))
            {
                WriteAreas(sw, "COMM", m_commareas);
                WriteAreas(sw, "DATA", m_dataareas);
            }
        }

        public void NM_ESD_READDATA(string filename)
        {
            foreach (string line in File.ReadAllLines(filename))
            {
                string[] fields = line.Split('|');
                int index;
                if (fields.Length >= 2 && m_pointnames.TryGetValue(fields[0], out index))
                    m_points[index - 1].Attrs["ESD"] = ParseNum(fields[1]);
            }
        }

        public void NM_ESD_SAVEDATA(string modelname, string filename)
        {
            using (StreamWriter sw = new StreamWriter(filename, false))
            {
                foreach (ATPoint pt in m_points)
                {
                    float value;
                    if (pt.Attrs.TryGetValue("ESD", out value))
                        sw.WriteLine(pt.Tag + "|" + Num(value));
                }
            }
        }

        public void NM_MathGetPointNum(ref int num)
        {
            num = m_points.Count;
        }

        // "index|TAG|desc|value|varvalue|hi|lo": the PV with its PVFORMAT decimals, the PV as the
        // model holds it, and the PV range.
        public void MathGetComm2(int index, ref string comm)
        {
            ATPoint pt = GetPoint((short)index);
            if (pt == null)
                return;
            float pv = pt.Get("PV");
            comm = index.ToString() + "|" + pt.Tag + "|" + pt.Desc + "|"
                + pv.ToString("F" + ((int)pt.Get("PVFORMAT")).ToString(), CultureInfo.InvariantCulture) + "|" + Num(pv) + "|"
                + Num(pt.Get("PVEUHI")) + "|" + Num(pt.Get("PVEULO"));
        }

        private static void GetArea(Dictionary<int, List<float>> areas, int area, ref int count, ref string values)
        {
            List<float> list;
            if (areas.TryGetValue(area, out list))
            {
                count = list.Count;
                values = AreaString(list);
            }
            else
            {
                count = 0;
                values = "";
            }
        }

        public void MathGetCOMMStr(int area, ref int count, ref string values)
        {
            GetArea(m_commareas, area, ref count, ref values);
        }

        public void PointGetDATAStr(int area, ref int count, ref string values)
        {
            GetArea(m_dataareas, area, ref count, ref values);
        }

        public void MathSetVarNum(int area, int count)
        {
            List<float> list;
            if (!m_commareas.TryGetValue(area, out list))
            {
                list = new List<float>();
                m_commareas[area] = list;
            }
            if (list.Count > count)
                list.RemoveRange(count, list.Count - count);
            while (list.Count < count)
                list.Add(0);
        }

        public void MathSetCommonVar2(int area, int n, float value)
        {
            m_commareas[area][n] = value;
        }
        #endregion

        #region 模型运行
        // No plant physics: the module timer and a model step change no value; both end with the
        // alarm scan, as a scan of the point table would.
        public void MathModOnTimer(int flag)
        {
            UpdateAlarms();
        }

        public void NM_MDC_RunMath()
        {
            if (m_mathrun)
                UpdateAlarms();
        }

        public void FX_Math_ExecuteFunctionByName(string name)
        {
            if (m_mathrun)
                UpdateAlarms();
        }

        // Code 0 stops the model, any other code starts it again.
        public void MathGeneral_occur(int code)
        {
            m_mathrun = code != 0;
        }

        public void MathUnload()
        {
            m_commareas.Clear();
            m_dataareas.Clear();
        }

        public void PB_Clearbuf()
        {
            m_points.Clear();
            m_pointnames.Clear();
            m_curalarms.Clear();
            m_vanished.Length = 0;
            if (m_pbbuf != IntPtr.Zero)
            {
                munmap(m_pbbuf, new UIntPtr((uint)m_pbsize));
                m_pbbuf = IntPtr.Zero;
            }
            m_pfbuf = 0;
            m_pfsize = 0;
        }
        #endregion

        #region 联合操作
        // There is no group network here: the role of this station changes nothing in the table.
        public void Union_MakeServer()
        {
        }

        public void Union_MakeStu()
        {
        }

        // The point buffer: int point count, int buffer size in bytes, then the PV of every point
        // as a float.
        // It holds the current PVs: every write and load fills it again, in place, so the address
        // handed out stays good (a reloaded table of more points fills only what it has room for).
        public void UnionMakePBBuf()
        {
            if (m_pbbuf != IntPtr.Zero)
                munmap(m_pbbuf, new UIntPtr((uint)m_pbsize));
            int size = 8 + 4 * m_points.Count;
            m_pbbuf = AllocLow(size);
            m_pbsize = size;
            FillPBBuf();
        }

        private void FillPBBuf()
        {
            if (m_pbbuf == IntPtr.Zero)
                return;
            float[] values = new float[Math.Min(m_points.Count, (m_pbsize - 8) / 4)];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = m_points[i].Get("PV");
            }
            Marshal.WriteInt32(m_pbbuf, 0, values.Length);
            Marshal.WriteInt32(m_pbbuf, 4, m_pbsize);
            Marshal.Copy(values, 0, m_pbbuf + 8, values.Length);
        }

        public void UnionGetPBBufLong(ref int buf)
        {
            buf = (int)m_pbbuf.ToInt64();
        }

        // The address is handed out as a 32-bit number, so the buffer is mapped low in the
        // address space, where such a number can hold it.
        [DllImport("libc")]
        private static extern IntPtr mmap(IntPtr addr, UIntPtr length, int prot, int flags, int fd, IntPtr offset);
        [DllImport("libc")]
        private static extern int munmap(IntPtr addr, UIntPtr length);

        private static IntPtr AllocLow(int size)
        {
            for (long hint = 0x10000000; hint < 0x70000000; hint += 0x1000000)
            {
                // PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS
                IntPtr p = mmap(new IntPtr(hint), new UIntPtr((uint)size), 3, 0x22, -1, IntPtr.Zero);
                if (p.ToInt64() > 0 && p.ToInt64() < int.MaxValue)
                    return p;
                if (p.ToInt64() != -1)
                    munmap(p, new UIntPtr((uint)size));
            }
            throw new OutOfMemoryException();
        }

        public void UNION_SetPFBuf(int buf, int size)
        {
            m_pfbuf = buf;
            m_pfsize = size;
        }

        public void UNION_GetPFBuf2(ref int size, ref int buf)
        {
            size = m_pfsize;
            buf = m_pfbuf;
        }
        #endregion
    }
}
