/*
 * Holds the state of one exam session for the rest of the program: the paper data, the readiness
 * and start flags, the timing, and the current exam's number, name, time limit and score text.
 * Paused time is summed into m_pausesections by pairs of BeginPause and EndPause calls.
 */
using System;
using System.Data;

namespace IxreVio
{
    public class Exam_Paper
    {
       
        public bool m_bepaperok = false; //准备好试卷

        public int m_examflag = 0; //0正常进入 ， 1是考试自动进入

        public int m_p3d_examflag = 0; //p3d考试内容

        private System.Data.DataSet _paperdata = null; //试卷
        public System.Data.DataSet PaperData
        {
            get
            {
                if (_paperdata == null)
                {
                    _paperdata = new System.Data.DataSet();
                }
                return _paperdata;
            }
            // After a set, PaperData returns value itself. Any previous DataSet is disposed first,
            // and a later get makes a new empty one only if value was null.
            set
            {
               if (_paperdata == null)
                {
                    _paperdata = new System.Data.DataSet();
                }
               else
                {
                    _paperdata.Dispose();
                    _paperdata = new DataSet();
                }
               _paperdata = value;
            }
        }

        
        public bool m_bexambegin = false; //开始答题

        /// <summary>
        /// 开始答题时间
        /// </summary>
        public DateTime m_begintime = DateTime.Now;


        /// <summary>
        /// 结束答题时间
        /// </summary>
        public DateTime m_endtime = DateTime.Now;


        /// <summary>
        /// 暂停答题时段
        /// </summary>
        public double m_pausesections = 0;
        /// <summary>
        /// 当前消耗时间
        /// </summary>
        public double m_curspendtime = 0;

        /// <summary>
        /// 当前考号码
        /// </summary>
        public int m_curexam = 1;
        public string m_curexamname = "********";
        /// <summary>
        /// 当前考需要计时
        /// </summary>
        public int m_curtimerequire = 0; //minutes

        /// <summary>
        /// 当前剩余时间
        /// </summary>
        public int m_curlefttime = 0; //seconds

        /// <summary>
        /// 当前考得分
        /// </summary>
        public string m_curpersent = "100";

        public bool m_bshowpinfen = false;

        private DateTime m_pausetimecal = DateTime.Now;

       public  string sRight = "";
       
        public void BeginPause()
        {
            m_pausetimecal = System.DateTime.Now;
        }


        public void EndPause()
        {
            System.DateTime tt = System.DateTime.Now;
            // Adds the seconds since the last BeginPause; a pause of 2 min 30 s adds 150. The
            // start mark is not reset, so each EndPause needs its own BeginPause.
            TimeSpan ts = tt.Subtract(m_pausetimecal);
            m_pausesections += ts.TotalSeconds;
        }

    }
}
