/*
 * Stores the mind-map data set beside each progress save. SaveKM writes it with its schema only
 * when it has tables, and LoadKM reads it back when that file exists.
 */
using System;
using System.Data;
using System.IO;

namespace IxreVio.Think
{
    /// <summary>
    /// 思维导图的数据，随进度存盘一起存取（&lt;快照&gt;.think.xml）
    /// 本程序中没有绘制思维导图的部分，数据集没有内容时不写文件
    /// </summary>
    public static class C_ThinkMain
    {
        static DataSet m_thinkdata = new DataSet("Think");

        public static void SaveKM(string filename)
        {
            if (m_thinkdata.Tables.Count > 0)
                m_thinkdata.WriteXml(filename + ".think.xml", XmlWriteMode.WriteSchema);
        }

        public static void LoadKM(string filename)
        {
            // Clearing first means a save without a file leaves the data set empty.
            m_thinkdata.Reset();
            if (File.Exists(filename + ".think.xml"))
                m_thinkdata.ReadXml(filename + ".think.xml");
        }
    }
}
