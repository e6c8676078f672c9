/*
 * Reads one worksheet of an .xls workbook through the Jet OLE DB provider into a DataSet and turns
 * it into an XML document under a config root. Each column from _BeginY onward that has a
 * non-blank cell from row _BeginX down becomes an ESD element. Each such cell adds a Conditions
 * entry built from columns 1 to 3 of its row, so the sheet needs at least four columns. AllName
 * and ALLCName sections then list the distinct names found. CreateXML builds _XML_Doc, so it must
 * run before Save_XML or any node helper.
 */
using System;
using System.Data;
using System.Xml;
using System.Windows.Forms;
using System.Collections;
using System.Data.OleDb;

namespace WindowsApplication1
{
    class C_Excls_To_XML
    {
        #region 文件和表的名称
        /// <summary>
        /// 文件路径
        /// </summary>
        private string _XlsUrl;
        private string _XmlUrl;

        /// <summary>
        /// 开始OK的ESD列名
        /// </summary>
        private int _BeginX;
        /// <summary>
        /// 开始OK的Condintion行名
        /// </summary>
        private int _BeginY;

        /// <summary>
        /// 存储表内容的结果集
        /// </summary>
        private DataSet _DataSet;
        /// <summary>
        /// Holds the worksheet name, defaulting to Sheet1 when empty; Load_XLS adds the $ suffix
        /// that names a sheet in the query.
        /// </summary>
        private string _Table_Name;
        #endregion

        #region 定义XML变量
        private XmlDocument _XML_Doc;
        #endregion

        #region 一些中间变量
        //用来存储名字列表，为了能够找到重复的名字，防止ALL的值重复加载
        private ArrayList _NameList;
        #endregion

        #region 构造和析构
        /// <summary>
        /// X becomes the first data row and Y the first column that CreateXML reads.
        /// </summary>
        public C_Excls_To_XML(string XlsUrl, string XmlUrl, string Table_Name, int X, int Y)
        {
            _Table_Name = Table_Name;
            if (_Table_Name.Equals(""))
                _Table_Name = "Sheet1";//当没有指定表，则获取EXLCS的默认SHEET1
            _XlsUrl = XlsUrl;
            _XmlUrl = XmlUrl;
            _BeginY = Y;
            _BeginX = X;
        }
        #endregion

        #region 转换并且保存
        /// <summary>
        /// 转换
        /// </summary>
        /// <returns></returns>
        public void CreateXML()
        {
            XmlNode Node_Root = null;
            //创建XML
            _XML_Doc = null;
            try
            {
                //创建XML对象 
                _XML_Doc = new XmlDocument();
                //XML包含标志声明
                XmlDeclaration xmldecl = _XML_Doc.CreateXmlDeclaration("1.0", "UTF-8", null);
                //加载文件头
                _XML_Doc.LoadXml("<config> </config>");
                //设置文件包含声明
                Node_Root = GetXmlRoot();
                // The declaration has to come before the root element, so it is inserted ahead of
                // the root that LoadXml created.
                _XML_Doc.InsertBefore(xmldecl, Node_Root);

                //获取表数据结果集
                _DataSet = Load_XLS();

                //开始生成ESD
                for (int i = _BeginY; i < _DataSet.Tables[0].Columns.Count; i++)
                {                      
                    //设置ESD的每一个变量
                    string ESD_Name = "";
                    string CName = "";//Condition中的名字
                    string ALM = "";
                    string page = "";
                    string value = "";

                    // These are reset for every column, so the ESD element is made at the first
                    // non-blank cell and columns with no values add nothing.
                    XmlNode Node_ESD = null, Node_Name = null;
                    XmlNode NameNd = null;//单个节点

                    //ESD名字
                    ESD_Name = _DataSet.Tables[0].Columns[i].ColumnName.Trim() + ".ESD";

                    // Row j counts data rows only. HDR=Yes turns the sheet's first row into column
                    // names, so a header of P101 gives the ESD name P101.ESD.
                    for (int j = _BeginX; j < _DataSet.Tables[0].Rows.Count; j++)
                    {
                        string temp_OK = "", temp = "";
                        //获取每一格数据,OK(行，列)
                        temp_OK = _DataSet.Tables[0].Rows[j][i].ToString();
                        // Empty cells arrive as DBNull, whose text is empty, so they are skipped
                        // along with blank ones.
                        temp_OK = temp_OK.Trim();
                        if (!(temp_OK.Equals("")))//如果OK值有，才创建
                        {
                            if (Node_ESD == null)//当ESD名字不存在，创建
                            {
                                Node_ESD = AddChildNode(Node_Root, "ESD");
                                Node_Name = AddChildNode(Node_ESD, "Name", ESD_Name);
                                AddChildNode(Node_Name, "Index");
                                AddChildNode(Node_Name, "tail");
                            }

                            // Column 3 is matched against m_Value. "HI" becomes ALM "1" with page
                            // ".PVSRCOPT", while an unmatched "ABC" stays as it is with page
                            // ".OP". The match is exact and case-sensitive, and this text is not
                            // trimmed.
                            ALM = _DataSet.Tables[0].Rows[j][3].ToString();
                            GetCFullName(ALM, ref page, ref ALM);
                            CName = _DataSet.Tables[0].Rows[j][2].ToString().Trim();

                            //创建条件条
                            XmlNode node_Condintion = AddChildNode(Node_ESD, "Conditions");
                            // The condition name joins column 2 with the suffix, so TAG plus .OP
                            // gives TAG.OP. Each non-blank cell adds its own Conditions element,
                            // even when the name repeats.
                            NameNd = AddChildNode(node_Condintion, "Name", CName + page);
                            AddChildNode(NameNd, "Index");
                            AddChildNode(NameNd, "tail");
                            AddChildNode(node_Condintion, "Value", ALM);
                            // EValue holds the trimmed cell text from the ESD column.
                            AddChildNode(node_Condintion, "EValue", temp_OK);
                            AddChildNode(node_Condintion, "IsCheck", "1");
                            AddChildNode(node_Condintion, "Adv_Name", _DataSet.Tables[0].Rows[j][1].ToString().Trim());
                        }
                    }
                }

                //将在XML中ALL标签下生成所有的命令名称节点，
                XmlNode Allctrl = AddChildNode(Node_Root, "AllName");
                // AllName is built before ALLCName exists, so its search for Name elements covers
                // only the ESD names and condition names.
                Add_All_Name(Allctrl);
                XmlNode AllCName = AddChildNode(Node_Root, "ALLCName");
                Add_All_CName(AllCName);

                MessageBox.Show("转换完成");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 加载然后存储数据
        /// </summary>
        public DataSet Load_XLS()
        {
            OleDbConnection cnnxls = null;
            DataSet ds = null;
            try
            {
                // Jet 4.0 with Excel 8.0 reads .xls workbooks. HDR=Yes takes the first row as
                // column names, and IMEX=1 reads mixed-type columns as text.
                string connstr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source= "
                    + _XlsUrl + ";Extended Properties=\"Excel 8.0;HDR=Yes;IMEX=1\"";
                cnnxls = new OleDbConnection(connstr);//连接EXCLE
                cnnxls.Open();
                //将表中所有数据读入DataAdapter中 
                OleDbDataAdapter oda = new OleDbDataAdapter("select * from [" + _Table_Name.Replace("]", "") + "$] ", cnnxls);
                OleDbCommandBuilder cb = new OleDbCommandBuilder(oda);
                ds = new DataSet("ds_xml");

                //DataAdapter 中获取 数据内容。
                oda.Fill(ds);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Closes the connection on success and failure alike; the filled DataSet stays
                // usable without it.
                if (cnnxls != null)
                {
                    cnnxls.Close();
                }
            }
            return ds;
        }

        /// <summary>
        /// 保存XML
        /// </summary>
        /// <param name="FileName">要保存的XML文件地址</param>
        public void Save_XML(string FileName)
        {
            // _XML_Doc is null until CreateXML runs, so call that first.
            _XML_Doc.Save(FileName);
        }
        #endregion

        #region 操作XML
        /// <summary>
        /// 获取根节点
        /// </summary>
        /// <returns>根结点XmlNode</returns>
        public XmlNode GetXmlRoot()
        {
            return _XML_Doc.DocumentElement;
        }
        /// <summary>
        /// 添加一父节点
        /// </summary>
        /// <param name="P_Name">父节点名字</param>
        /// <returns>新西诶单XmlNode</returns>
        public XmlNode AddParentNode(string P_Name)
        {
            // Appends to the config root, not to any ESD element.
            XmlNode element_Root = GetXmlRoot();
            XmlNode element_Child = _XML_Doc.CreateElement(P_Name);
            element_Root.AppendChild(element_Child);
            return element_Child;
        }
        /// <summary>
        /// 添加一父节点
        /// </summary>
        /// <param name="P_Name">父节点名字</param>
        /// <param name="Text">节点内容</param>
        /// <returns>新西诶单XmlNode</returns>
        public XmlNode AddParentNode(string P_Name, string Text)
        {
            XmlNode element_Root = GetXmlRoot();
            XmlNode element_Child = _XML_Doc.CreateElement(P_Name);
            SetXmlNodeValue(element_Child, Text);
            element_Root.AppendChild(element_Child);
            return element_Child;
        }
        /// <summary>
        /// 添加子节点
        /// </summary>
        /// <param name="P_Node">父节点XmlNode</param>
        /// <param name="C_Name">子节点名字</param>
        /// <returns>新子节点XmlNode</returns>
        public XmlNode AddChildNode(XmlNode P_Node, string C_Name)
        {
            XmlNode element_Child = _XML_Doc.CreateElement(C_Name);
            P_Node.AppendChild(element_Child);
            return element_Child;
        }
        /// <summary>
        /// 添加子节点
        /// </summary>
        /// <param name="P_Node">父节点XmlNode</param>
        /// <param name="C_Name">子节点名字</param>
        /// <param name="C_Text">子节点内容</param>
        /// <returns>新子节点XmlNode</returns>
        public XmlNode AddChildNode(XmlNode P_Node, string C_Name, string C_Text)
        {
            XmlNode element_Child = _XML_Doc.CreateElement(C_Name);
            element_Child.InnerText = C_Text;
            P_Node.AppendChild(element_Child);
            return element_Child;
        }
        /// <summary>
        /// 根据查询代代码设置元素的值
        /// </summary>
        /// <param name="xmlNodePath">查询xpath路径,形如root/element1/element2</param>
        /// <param name="xmlNodeValue">需要赋的新值</param>
        /// <returns></returns>
        public void SetXmlNodeValue(string xmlNodePath, string xmlNodeValue)
        {
            try
            {
                // An XPath that matches nothing leaves myNode null, and the next line then throws.
                XmlNode myNode = _XML_Doc.SelectSingleNode(xmlNodePath);
                myNode.InnerText = xmlNodeValue;
            }
            catch (XmlException ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 根据查询代代码设置元素的值
        /// </summary>
        /// <param name="xmlNodePath">查询xpath路径,形如root/element1/element2</param>
        /// <param name="xmlNodeValue">需要赋的新值</param>
        /// <returns></returns>
        public void SetXmlNodeValue(XmlNode Node, string xmlNodeValue)
        {
            try
            {
                Node.InnerText = xmlNodeValue;
            }
            catch (XmlException ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 添加所有的名字在Name节点
        /// </summary>
        /// <param name="P_Node"></param>
        /// <returns>个数</returns>
        private int Add_All_Name(XmlNode P_Node)
        {
            _NameList = new ArrayList();
            XmlNode tempnode = null;
            // GetElementsByTagName matches Name elements at any depth. Both ESD names and
            // condition names are listed, each distinct text once, in the order first seen.
            XmlNodeList Nodelist = _XML_Doc.GetElementsByTagName("Name");
            foreach (XmlNode nd in Nodelist)
            {
                if (!_NameList.Contains(nd.InnerText))//判断是否有该名，如果没有，添加，反之不添加
                {
                    _NameList.Add(nd.InnerText);
                    tempnode = AddChildNode(P_Node, "NameValue", nd.InnerText);
                    AddChildNode(tempnode, "Index");
                    AddChildNode(tempnode, "tail");
                    AddChildNode(tempnode, "value");
                }
            }
            return _NameList.Count;
        }


        /// <summary>
        /// 添加所有条件中的名字
        /// </summary>
        /// <param name="P_Node"></param>
        /// <returns>个数</returns>
        private int Add_All_CName(XmlNode P_Node)
        {
            // The list is recreated, so names already listed under AllName still appear here.
            _NameList = new ArrayList();
            XmlNode tempnode = null;

            // The path matches only Name elements inside ESD Conditions, so the Name elements
            // added below under ALLCName are never picked up.
            XmlNodeList Nodelist = _XML_Doc.SelectNodes("//config/ESD/Conditions/Name");

            string temp;
            foreach (XmlNode nd in Nodelist)
            {
                if (!_NameList.Contains(nd.InnerText))//判断是否有该名，如果没有，添加，反之不添加
                {
                    temp = nd.ParentNode.ChildNodes.Item(1).InnerText;
                    _NameList.Add(nd.InnerText);
                    tempnode = AddChildNode(P_Node, "Name", nd.InnerText);
                    AddChildNode(tempnode, "Index");
                    AddChildNode(tempnode, "tail");
                    AddChildNode(tempnode, "value");
                    AddChildNode(tempnode, "type");
                    AddChildNode(tempnode, "ESDValue", "-1");
                    AddChildNode(tempnode, "ESDIndex", "-1");
                    AddChildNode(tempnode, "ESDTaile", "-1");
                    AddChildNode(tempnode, "ALARM", "0");
                }
            }
            return _NameList.Count;
        }
        #endregion

        #region 工具
        /// <summary>
        /// 根据缩写获取全写
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="FullName"></param>
        /// <returns></returns>
        private bool GetCFullName(string Name, ref string FullName, ref string Value)
        {
            // FullName is rewritten to .OP on each miss, so it ends as .OP unless a match returns
            // early with .PVSRCOPT. Value is written only on a match, so the caller's ALM
            // otherwise keeps its text.
            FullName = "";
            for (int i = 0; i < m_Value.Length; i++)
            {
                if (m_Value[i].Equals(Name))
                {
                    Value = i.ToString();
                    FullName = ".PVSRCOPT";
                    return true;
                }
                FullName = ".OP";
            }
            return false;
        }
        #endregion

        #region 获取枚举
        /// <summary>
        /// 缩写枚举量
        /// </summary>
        private string[] m_Value = { "NO", "HI", "LO", "HH", "LL" };
        /// <summary>
        /// 全写枚举量
        /// </summary>
        private string[] m_FullName = { "Nono", "Height", "Low", "HeightHeight", "LowLow" };
        #endregion
    }
}
