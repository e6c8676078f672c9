using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using ATLIB32Lib;

namespace IxreVio.History_Review
{
	/// <summary>
	/// C_HistoryData 的摘要说明。
	/// </summary>
	public class C_HistoryData
	{
        public event EventHandler OnEnd;
        /// <summary>
        /// 平台数据库接口
        /// </summary>
        private ATLIB32Lib.IATLib m_pointlib = null;
		/// <summary>
		/// 历史回顾数据表
		/// </summary>
		private DataSet  HistoryDS= null;      
		/// <summary>
		/// 数据点分类标志
		/// </summary>
		private short PVTail = 57;      
		/// <summary>
		/// 历史回顾数据没一列对应数据点索引
		/// </summary>
		private ArrayList IndexList = new ArrayList(); 
		/// <summary>
		/// 当前行 
		/// </summary>
		private int m_CurrentID=-1;             
		
        /// <summary>
        /// 播放速度
        /// </summary>
        private int m_Step = 1;               
		public C_HistoryData(ATLIB32Lib.IATLib pointlib)		 
		{
            this.m_pointlib = pointlib;
		}

		/// <summary>
		/// 读取数据文件
		/// </summary>
		public DataSet LoadHistoryData(string FilePath)
		{
			HistoryDS = new DataSet("HistoryData");	    
			OleDbConnection myCn =null;
			try
			{
				string sourceConStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source= "+FilePath+";Extended Properties=\"Excel 8.0;HDR=Yes;IMEX=1\"";
				myCn = new OleDbConnection(sourceConStr);	        
				myCn.Open();
				OleDbDataAdapter myCmd = new OleDbDataAdapter("select * from [sheet1$] ", myCn);
				OleDbCommandBuilder builder = new OleDbCommandBuilder(myCmd);
				myCmd.Fill(HistoryDS);
			}
			catch(Exception e)
			{
				throw e;
			}
			finally
			{
				if (myCn != null)
				{
					myCn.Close();
				}
			}		  
				
			InitHistoryData(this.m_pointlib);			
			return HistoryDS;
		}
		/// <summary>
		/// 初始化数据 获取数据点的索引
		/// </summary>
		private void InitHistoryData(ATLIB32Lib.IATLib pointlib)
		{
			// PointIndex fills ID for every column, including the first, which holds the row time,
			// so list positions match column numbers.
			short ID = -1;			
			DataTable table = HistoryDS.Tables[0];                   
			foreach(DataColumn column in table.Columns)
			{				
                pointlib.PointIndex(column.ColumnName,ref ID);
				IndexList.Add(ID);				
			}

			ReInit();
		}
		/// <summary>
		/// 写入数据参数至数据点
		/// </summary>
		public  string WriteData()
		{
            string Time = null;         
            // Fires when the last row is already written; nothing more is written then, so the
            // points keep the last row while OnEnd stops and rewinds the playback.
            if ((this.m_CurrentID >= HistoryDS.Tables[0].Rows.Count - 1) && (OnEnd != null))
            {
                OnEnd(this, new EventArgs());
                return Time;
            }
            m_CurrentID += m_Step;
			for(int i=1;i<IndexList.Count;i++)
			{							
                short ItemIndex = (short)IndexList[i];
                try
                {
                    // Every row is written, the last one included; OnEnd fires on the next call.
                    if (this.m_CurrentID < HistoryDS.Tables[0].Rows.Count)
                    {
                        Time = Convert.ToDateTime(HistoryDS.Tables[0].Rows[m_CurrentID][0].ToString()).ToString("HH:mm:ss");
                        // Column i is written to the point looked up for column i; column 0 is
                        // skipped because it is the time.
                        float value = float.Parse(HistoryDS.Tables[0].Rows[m_CurrentID][i].ToString());
                        m_pointlib.POss_real(ItemIndex, PVTail, value);
                    }
                }
                catch
                {
                    if (OnEnd != null)
                    {
                        OnEnd(this, new EventArgs());
                    }
                    break;
                }
			}
            // Null when the step has passed the last written row.
            return Time;
		}
		/// <summary>
		/// 重新初始化
		/// </summary>
		public void ReInit()
		{
			// Playback starts from the first data row at normal speed: WriteData steps before it
			// writes, so the row before the first.
			m_CurrentID=-1;
			m_Step=1;
		}
        public int Step
        {
            get
            {
                return m_Step;
            }
            set
            {
                // A zero step is ignored, so playback always advances; a negative step moves
                // backwards.
                if (value != 0)
                    m_Step = value;
            }
        }
	}
}
