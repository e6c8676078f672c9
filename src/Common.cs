/*
 * Plain data containers for condition-driven and time-driven activities. Each SgDefine or
 * *Condition class holds one entry as public fields. Each *Collection derives from List<T>, so its
 * entries are added and enumerated through the list's own members, while its extra fields describe
 * the activity as a whole. SgCCollection and SgTJCCollection add one more level by holding several
 * activities' collections. None of these types validate or convert their string fields.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ATLIB32Lib;


namespace IxreVio
{
    public class SgDefine
    {
        public string m_sName = "";//条件的名称
        public string m_sType = "";//条件的类型 = !=
        public string m_sPtName = "";//关联到哪个点
        /// <summary>
        /// Defaults to 1 unless the entry sets another value.
        /// </summary>
        public float m_fSetValue = 1;//下一步执行此次确认操作时设置的值

        public SgDefine()
        {
        }
    }

    public class SgCollection : List<SgDefine>
    {
        public string m_sAcName = "";//活动名称
        public SgCollection()
        { }
    }

    public class SgCCollection : List<SgCollection>
    {
        public SgCCollection()
        { }
    }

    public class SgTJCondition
    {
        public string m_sPtCondition = "";//完整的条件表达式
        public SgTJCondition()
        {
        }
    }

    public class SgTJCollection : List<SgTJCondition>
    {
        public string m_sAcName = "";//活动名称
        public string m_sCiShu = "";//执行次数
        /// <summary>
        /// Starts as true, so a new activity counts as enabled until a caller clears it.
        /// </summary>
        public bool m_bEnable = true;//是否投入使用该活动有效
        public string m_sGuanXi = "";//活动之间关系(AND,OR)
        public SgTJCollection()
        {
        }
    }

    public class SgTJCCollection : List<SgTJCollection>
    {
        public SgTJCCollection()
        { }
    }

    public class SgSTCondition
    {
        public string m_sAcName = "";//活动名称
        public string m_sFirstTime = "";//首次执行时间 yyyy-mm-dd,hh24:mi:ss
        public string m_sNever = "";//永不结束
        public string m_sDistanceTime = "";//执行间隔时间
        /// <summary>
        /// Like the other m_bEnable fields, this starts as true.
        /// </summary>
        public bool m_bEnable = true;//是否投入使用该活动有效
        public SgSTCondition()
        { }
    }

    public class SgSTCollection : List<SgSTCondition>
    {
        public SgSTCollection()
        { }
    }

    public class SgRDCondition
    {
        public string m_sAcName = "";//活动名称
        public string m_sBeginTime = "";//有效区间的起始时间 yyyy-mm-dd,hh24:mi:ss
        public string m_sEndTime = "";//有效区间的结束时间 yyyy-mm-dd,hh24:mi:ss
        public long m_sRunTime = 0;//执行时间 hh24:mi:ss
        public string m_sCiShu = "";//执行次数
        public bool m_bEnable = true;//是否投入使用该活动有效

        public SgRDCondition()
        { }
    }

    public class SgRDCollection : List<SgRDCondition>
    { 
        public SgRDCollection()
        { }
 
    }
}
