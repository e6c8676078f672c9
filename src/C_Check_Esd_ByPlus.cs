/*
 * Applies extra ESD rules read from an XML file to points held in a C_PointLib. The constructor
 * loads the file and requests every named point up front. Check then walks each ESD element. When
 * a condition point's property is not enabled and its value matches the expected text, Check
 * writes the configured output to the target point's OP and sets its ESD to 1. Targets already at
 * ESD 1 or 2 are skipped, so on later calls their rules are not evaluated again.
 */
using System;
using ATLIB32Lib;
using LIB_PointLIB_Plus;
using System.Xml;
using System.IO;


namespace IxreVio
{
    /// <summary>
    /// 附加ESD处理
    /// </summary>
    public class C_Check_Esd_ByPlus
    {
        //ESDXml的操作者
        public delegate void Esd_R_Handler(int A_Value, ref bool Cut);
        public event Esd_R_Handler Esd_R = null;

        C_PointLib PointLibPlus = null;
        public static IATLib m_pointlib = null;    
 
        /// <summary>
        /// Relative path that is appended directly to ProjPath, so ProjPath must end with a
        /// directory separator.
        /// </summary>
        private string EsdPath = @"esd_config\esd2.xml";
        private XmlDocument ESDXml_Doc = new XmlDocument();
        private XmlNodeList ESDList = null;
        public C_Check_Esd_ByPlus(IATLib pointlib, C_PointLib PointLib, string ProjPath)
        {
            PointLibPlus = PointLib;
            // Throws before any XML is loaded when the point library is null or the rule file is
            // missing.
            if (pointlib == null || !File.Exists(ProjPath + EsdPath))
            {
                throw new Exception("点库或附加ESD数据文件找不到!");
            }
            ESDXml_Doc.Load(ProjPath + EsdPath);
            ESDList = ESDXml_Doc.GetElementsByTagName("ESD");
            // Must run after Load because it scans the same document.
            BufferPointPlus();
        }

        public void BufferPointPlus()
        {
            // GetElementsByTagName searches the whole document, so Name elements at any depth are
            // requested. The returned points are discarded.
            foreach (XmlNode node in ESDXml_Doc.GetElementsByTagName("Name"))
            {
                PointLibPlus.GetPoint(node.InnerText);
            }
        }
        
        //处理
        public void Check()
        {
            XmlNodeList conditions = null;
            C_Point_Plus point;
            C_Point_Plus point1;
            string PTName = "";
            string ConditionPTName = "";
            string PropertyName = "";
            string PropertyValue = "";
            string Output = "";

            foreach (XmlNode node in ESDList)
            {
                conditions = null;
                point = null;

                // An ESD element's first child holds the target point name. Its Conditions
                // elements hold four children in order: condition point name, property name,
                // expected value and output value.
                PTName = node.ChildNodes[0].InnerText;
                
                point = PointLibPlus.GetPoint(PTName);
                conditions = node.SelectNodes("Conditions");

                if (point == null || point.ESD == 2 || point.ESD == 1)
                {
                    continue;
                }

                foreach (XmlNode node1 in conditions)
                {
                    
                    ConditionPTName = node1.ChildNodes[0].InnerText;
                    
                    point1 = PointLibPlus.GetPoint(ConditionPTName);
                    PropertyName = node1.ChildNodes[1].InnerText;
                    Output = node1.ChildNodes[3].InnerText;
                    if (point1 == null)
                    {
                        continue;
                    }

                    // The value is compared only when GetEnabledByName returns false for that
                    // property, and the comparison is an exact, case-sensitive string match.
                    if (!point1.GetEnabledByName(PropertyName))
                    {
                        PropertyValue = point1.GetPopertyByName(PropertyName);
                        
                        // Every matching condition writes OP, and ESD is checked only before this
                        // loop. So when several conditions in one ESD element match, the last one
                        // in document order sets the final OP.
                        if (PropertyValue.Equals(node1.ChildNodes[2].InnerText))
                        {
                            
                            //Output的类型 该函数在写的时候没做过检测
                            point.OP = float.Parse(Output);
                            //ESD赋值
                            point.ESD = 1;
                        }
                    }
                  
                }
            }
        }
    }
}
