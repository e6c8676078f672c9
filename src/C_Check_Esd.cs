/*
 * Trips ESD points from C_Esd_Xml._Xml_Doc when a condition point reaches its expected value. The
 * constructor hands the point library to C_Esd_Xml and resolves the point names into index and
 * tail attributes, which every Check call parses. The first matching condition writes its output
 * value and sets the ESD value to 1, so later calls skip that point.
 */
using System;
using ATLIB32Lib;
using System.Xml;

namespace IxreVio
{
    /// <summary>
    /// ESD 处理：按 C_Esd_Xml._Xml_Doc 检查跳车条件
    /// </summary>
    public class C_Check_Esd
    {
        IATLib m_pointlib = null;

        public C_Check_Esd(IATLib pointlib)
        {
            m_pointlib = pointlib;
            C_Esd_Xml.m_pointlib = pointlib;
            // Must follow the assignment above, since Set_index_tail does nothing while the
            // library is null.
            C_Esd_Xml.Set_index_tail();
        }

        //处理
        public void Check()
        {
            foreach (XmlNode node in C_Esd_Xml._Xml_Doc.GetElementsByTagName("ESD"))
            {
                XmlElement point = (XmlElement)node.ChildNodes[0];
                short index = short.Parse(point.GetAttribute("index"));
                if (index == -1)
                    continue;
                short esdtail = short.Parse(point.GetAttribute("tail"));
                float esd = 0;
                m_pointlib.POgs_real(index, esdtail, ref esd);
                // ESD 已是 1 或 2 的点不再处理
                if (esd == 2 || esd == 1)
                    continue;

                // 任一条件满足即跳车
                foreach (XmlNode node1 in node.SelectNodes("Conditions"))
                {
                    XmlElement point1 = (XmlElement)node1.ChildNodes[0];
                    short index1 = short.Parse(point1.GetAttribute("index"));
                    if (index1 == -1)
                        continue;
                    float value = 0;
                    m_pointlib.POgs_real(index1, short.Parse(point1.GetAttribute("tail")), ref value);
                    // Exact float comparison: a stored 1 matches only a read value of exactly 1.
                    if (value == float.Parse(node1.ChildNodes[2].InnerText))
                    {
                        m_pointlib.POss_realOP(index, float.Parse(node1.ChildNodes[3].InnerText));
                        //ESD赋值
                        m_pointlib.POss_real(index, esdtail, 1);
                        break;
                    }
                }
            }
        }
    }
}
