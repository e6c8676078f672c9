using System;
using ATLIB32Lib;
using System.Xml;

namespace IxreVio
{
    /// <summary>
    /// ESD 数据（建模数据）和附加系统数据，随进度存盘一起存取（_Esd.xml、Adv_Esd.xml）
    /// _Xml_Doc 的格式（与 esd2.xml 相同，按位置读子节点）：
    /// &lt;ESD&gt;: [0] &lt;Name&gt; ESD 点；任一 &lt;Conditions&gt; 满足时写这个点的 OP，其 ESD 置 1
    /// &lt;Conditions&gt;: [0] &lt;Name&gt; 条件点，[1] 属性 (PV...)，[2] 期望值，[3] 输出 OP
    /// 点名解析出的点号和尾码存在 &lt;Name&gt; 的 index、tail 属性中
    /// _Adv_Xml_Doc: &lt;Esd_Alarm&gt;: [0] 点名，[1]-[4] 报警限，最后一个为 "1" 时不处理
    /// </summary>
    public static class C_Esd_Xml
    {
        public static XmlDocument _Xml_Doc = new XmlDocument();
        public static XmlDocument _Adv_Xml_Doc = null;
        public static IATLib m_pointlib = null;

        /// <summary>
        /// 用当前点库解析 _Xml_Doc 中的点名，记下点号和尾码
        /// ESD 点取 "点名.ESD"，条件点取 "点名.属性"；找不到的点号为 -1
        /// </summary>
        public static void Set_index_tail()
        {
            // 还没有点库时不解析，C_Check_Esd 创建时再解析
            if (m_pointlib == null)
                return;
            foreach (XmlNode node in _Xml_Doc.GetElementsByTagName("ESD"))
            {
                SetIndexTail((XmlElement)node.ChildNodes[0], node.ChildNodes[0].InnerText + ".ESD");
                foreach (XmlNode node1 in node.SelectNodes("Conditions"))
                {
                    SetIndexTail((XmlElement)node1.ChildNodes[0], node1.ChildNodes[0].InnerText + "." + node1.ChildNodes[1].InnerText);
                }
            }
        }

        private static void SetIndexTail(XmlElement node, string name)
        {
            short index = -1;
            short tail = -1;
            m_pointlib.PointIndex2(name, ref index, ref tail);
            node.SetAttribute("index", index.ToString());
            node.SetAttribute("tail", tail.ToString());
        }
    }
}
