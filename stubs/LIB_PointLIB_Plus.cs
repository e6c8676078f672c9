// Stand-in for LIB_PointLIB_Plus, the add-on point library that the additional ESD check
// (src/C_Check_Esd_ByPlus.cs) works on. It sits over the IATLib point library and reads and
// writes points there by "<TAG>.<ATTR>" name:
//   ESD                        attribute <TAG>.ESD (0 not tripped, 1 tripped, 2 locked)
//   OP                         attribute <TAG>.OP
//   GetPopertyByName(prop)     attribute <TAG>.<prop>, as invariant text ("1", "0.5")
//   GetEnabledByName(prop)     whether the condition on that property is bypassed: attribute
//                              <TAG>.<prop>BP non-zero (e.g. PVSRCOPTBP=1 among a point's others)
// GetPoint gives the same object for a tag every time, and null for a tag the library lacks.
using System;
using System.Collections.Generic;
using System.Globalization;
using ATLIB32Lib;

namespace LIB_PointLIB_Plus
{
    public class C_PointLib
    {
        private IATLib m_pointlib;
        private Dictionary<string, C_Point_Plus> m_points = new Dictionary<string, C_Point_Plus>();

        public C_PointLib(IATLib pointlib, string projPath)
        {
            m_pointlib = pointlib;
        }

        public C_Point_Plus GetPoint(string name)
        {
            C_Point_Plus point;
            if (m_points.TryGetValue(name, out point))
                return point;
            short index = -1;
            m_pointlib.PointIndex(name, ref index);
            if (index < 0)
                return null;
            point = new C_Point_Plus(m_pointlib, name);
            m_points.Add(name, point);
            return point;
        }
    }

    public class C_Point_Plus
    {
        private IATLib m_pointlib;
        private string m_name;

        public C_Point_Plus(IATLib pointlib, string name)
        {
            m_pointlib = pointlib;
            m_name = name;
        }

        private float Get(string attr)
        {
            float value = 0;
            m_pointlib.POgs_getrealnew(m_name + "." + attr, -1, ref value);
            return value;
        }

        public int ESD
        {
            get { return Convert.ToInt32(Get("ESD")); }
            set { m_pointlib.POgs_setreal(m_name + ".ESD", value, -1); }
        }

        public float OP
        {
            set { m_pointlib.POgs_setreal(m_name + ".OP", value, -1); }
        }

        public bool GetEnabledByName(string property)
        {
            return Get(property + "BP") != 0;
        }

        public string GetPopertyByName(string property)
        {
            return Get(property).ToString(CultureInfo.InvariantCulture);
        }
    }
}
