namespace IxreVio
{
    public class ExamInfo
    {
        /// <summary>
        /// 题目类型[0/1是测试，1是考核]
        /// </summary>
        public int nType = 0;

        public string sShitiName="********";
        /// <summary>
        /// 工艺流程
        /// </summary>
        public string sGongyi = "";
        /// <summary>
        /// 操作项
        /// </summary>
        public string sXiangmu ="";
        /// <summary>
        /// 操作要求
        /// </summary>
        public string sFengge = "1";
        /// <summary>
        /// 所对应的id主键
        /// </summary>
        public int iID = 0;
        /// <summary>
        /// 题目名称
        /// </summary>
        public string sName = "";
        /// <summary>
        /// 试题路径
        /// </summary>
        public string sPath = "";
        /// <summary>
        /// 答案
        /// </summary>
        public string sAnser = "";
        /// <summary>
        /// 用时间来评分
        /// </summary>
        public int nTime = 0;
        /// <summary>
        /// 权重
        /// </summary>
        public int nQuanzhong = 0;

        /// <summary>
        /// 题域名
        /// </summary>
        public string sGroupName = "";

        public bool m_bmaster = false;//是不是主考题目

        public System.Data.DataSet m_accidentdata = new System.Data.DataSet();

        public System.Data.DataSet m_sikaotidata = null;
    }
}
