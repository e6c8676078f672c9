/*
 * Manages two folder trees under the application base directory: a fixed "KM" folder of ".sav"
 * snapshot files, and a score-backup folder for each run, named by date plus hour and minute. The
 * constructor builds and creates these folders, and every other method works from the paths it
 * fills in. SaveScore and SavePFScore write into the score folder, while GetSaveFileName,
 * GetLatestFile and GetKMList work on the snapshot folder. Pruning sorts files newest-first with
 * TimeComparer and deletes everything past a fixed count: 10 score XML files or 30 snapshots.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Data;

namespace IxreVio
{
    public class AutoKM
    {

        /// <summary>
        /// 快门文件夹
        /// </summary>
        public string m_kmpath = System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "AutoKM\\";
        /// <summary>
        /// 成绩备份文件夹
        /// </summary>
        public string m_scorepath = System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "TScore\\";
        /// <summary>
        /// 当前的文件夹ID-当天
        /// </summary>
        public string m_curdayid = System.DateTime.Now.Year.ToString() + System.DateTime.Now.Month.ToString("00") + System.DateTime.Now.Day.ToString("00");

        /// <summary>
        /// Snapshot subfolder name. Every snapshot lands in this one shared folder whatever the
        /// day, unlike scores, which get a folder per run.
        /// </summary>
        public string m_curkmid = "KM";
        /// <summary>
        /// 考试机快门路径
        /// </summary>
        private string m_savepath = "";
        /// <summary>
        /// 考试机考试路径
        /// </summary>
        private string m_savescore = "";

        /// <summary>
        /// 交卷批次
        /// </summary>
        public string m_pfid=System.DateTime.Now.Hour.ToString("00")+System.DateTime.Now.Minute.ToString("00");

        /// <summary>
        /// Creates the parent folders first, then fills m_savepath and m_savescore. Those two paths
        /// are set only here and end with a backslash, so later methods can append a bare file name
        /// to them.
        /// </summary>
        public AutoKM()
        {
            if (!System.IO.Directory.Exists(m_kmpath))
            {
                System.IO.Directory.CreateDirectory(m_kmpath);
            }
            if (!System.IO.Directory.Exists(m_scorepath))
            {
                System.IO.Directory.CreateDirectory(m_scorepath);
            }

            m_savepath = m_kmpath + m_curkmid + "\\";
            if (!System.IO.Directory.Exists(m_savepath))
            {
                System.IO.Directory.CreateDirectory(m_savepath);
            }

            m_savescore = m_scorepath + m_curdayid + m_pfid + "\\";
            if (!System.IO.Directory.Exists(m_savescore))
            {
                System.IO.Directory.CreateDirectory(m_savescore);
            }
        }

        /// <summary>
        /// 保存成绩
        /// </summary>
        /// <param name="data"></param>
        public void SaveScore(DataSet data)
        {
            if (data == null)
                return;
            // The file is named by the hour and minute of the save, so a second save in the same
            // minute writes over the first. This write sits outside the try, so a failure here
            // reaches the caller.
            string m_curfile = m_savescore + System.DateTime.Now.Hour.ToString("00") + System.DateTime.Now.Minute.ToString("00") + ".xml";
            data.WriteXml(m_curfile);


            // 删除十个以后的文件
            System.IO.FileInfo[] tempfile;
            try
            {
                System.IO.DirectoryInfo tempdir = new System.IO.DirectoryInfo(m_savescore);

                tempfile = tempdir.GetFiles("*.xml", System.IO.SearchOption.TopDirectoryOnly);
                // Keeps only the ten newest XML files. After the newest-first sort, indexes 10 and
                // up are the older ones; with 12 files, the two oldest, at indexes 10 and 11, are
                // deleted. Any error while listing or deleting is swallowed, so the score just
                // written stays in place.
                if (tempfile.Length > 10)
                {
                    Array.Sort(tempfile, new TimeComparer());
                    for (int i = 10; i < tempfile.Length; i++)
                    {
                        string tempfilename = m_savescore + tempfile[i].Name;
                        File.Delete(tempfilename);
                    }
                }
            }
            catch { }

        }

        /// <summary>
        /// 保存评分成绩
        /// </summary>
        /// <param name="data"></param>
        public void SavePFScore(string data,int flag)
        {
            // Only the empty string is rejected here.
            if (data == "")
            {
                return;
            }
            try
            {
                // The file name is the flag number, so flag 3 writes "3.txt" in the current score
                // folder. Each call with the same flag replaces the earlier content, and it is
                // written in the GB2312 encoding.
                string m_curfile = m_savescore + flag.ToString() + ".txt";
                if (File.Exists(m_curfile))
                    File.Delete(m_curfile);
                using (StreamWriter sw = new StreamWriter(m_curfile, false, Encoding.GetEncoding("GB2312")))
                {
                    sw.Write(data);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 获取最新的快门文件
        /// </summary>
        /// <returns></returns>
        public string GetLatestFile()
        {
            // Returns only the file name, without the folder. It stays empty when there are no
            // snapshots or the folder cannot be read.
            string a = "";
            try
            {
                System.IO.DirectoryInfo tempdir = new System.IO.DirectoryInfo(m_savepath);

                System.IO.FileInfo[] tempfile = tempdir.GetFiles("*.sav", System.IO.SearchOption.TopDirectoryOnly);
                if (tempfile.Length > 0)
                {
                    // With newest-first order, index 0 is the most recently written snapshot.
                    Array.Sort(tempfile,new TimeComparer());
                    a = tempfile[0].Name;
                }
            }
            catch{}
            return a;

        }
        /// <summary>
        /// 获取快门文件
        /// </summary>
        /// <returns></returns>
        public string GetSaveFileName()
        {
            // 尝试清理文件
            try
            {
                // Pruning runs before a new name is handed out, which keeps the folder near 30
                // snapshot sets. A failure is ignored, so a name is still returned.
                ClearFile();
            }
            catch
            {}
            // A 14-digit timestamp down to the second: year, month, day, hour, minute, second. Two
            // calls within the same second return the same path, and no file is created here.
            string a=System.DateTime.Now.Year.ToString()+
            System.DateTime.Now.Month.ToString("00")+
            System.DateTime.Now.Day.ToString("00")+
            System.DateTime.Now.Hour.ToString("00") +
            System.DateTime.Now.Minute.ToString("00") +
            System.DateTime.Now.Second.ToString("00");
            return m_savepath + a + ".sav";
         }
        /// <summary>
        /// 获取列表
        /// </summary>
        /// <returns></returns>
        public DataSet GetKMList()
        {
            // Builds one row per listed snapshot, with eight text columns. Only the 25 newest
            // ".sav" files are examined.
            DataSet a = new DataSet();
            a.Tables.Add("KMList");
            a.Tables["KMList"].Columns.Add("快门名称");
            a.Tables["KMList"].Columns.Add("考生姓名");
            a.Tables["KMList"].Columns.Add("考生学号");
            a.Tables["KMList"].Columns.Add("开始时间");
            a.Tables["KMList"].Columns.Add("存储时间");
            a.Tables["KMList"].Columns.Add("总成绩");
            a.Tables["KMList"].Columns.Add("当前考题");
            a.Tables["KMList"].Columns.Add("培训室名称");

            // Unlike GetLatestFile, listing is not wrapped in a try, so a missing folder throws to
            // the caller.
            System.IO.DirectoryInfo tempdir = new System.IO.DirectoryInfo(m_savepath);

            System.IO.FileInfo[] tempfile = tempdir.GetFiles("*.sav", System.IO.SearchOption.TopDirectoryOnly);
            if (tempfile.Length > 0)
            {
                Array.Sort(tempfile, new TimeComparer());
                int num = tempfile.Length;
                // With 40 snapshots, only the 25 newest are looked at; older ones never appear in
                // the list.
                if (num > 25)
                    num = 25;
                for (int i = 0; i < num; i++)
                {
                    try
                    {
                        string m_filename = m_savepath + tempfile[i].Name;
                        // A snapshot is listed only if its companion "<name>.sav.xls" exists. That
                        // companion is read as a DataSet and needs a TotalState table whose first
                        // row has the named columns. If one file fails, that snapshot is skipped
                        // and the loop goes on.
                        if (System.IO.File.Exists(m_filename + ".xls"))
                        {
                            DataSet tempset = new DataSet();
                            tempset.ReadXml(m_filename + ".xls");

                            DataRow temprow = a.Tables["KMList"].NewRow();
                            temprow["快门名称"] = tempfile[i].Name;
                            temprow["考生姓名"] = tempset.Tables["TotalState"].Rows[0]["StudentName"];
                            temprow["考生学号"] = tempset.Tables["TotalState"].Rows[0]["StudentNumber"];
                            temprow["开始时间"] = tempset.Tables["TotalState"].Rows[0]["ConnectTime"];
                            // The storage time comes from the .sav file's own last write time, not
                            // from the companion data.
                            temprow["存储时间"] = tempfile[i].LastWriteTime;
                            temprow["总成绩"] = tempset.Tables["TotalState"].Rows[0]["TotalScore"];
                            temprow["当前考题"] = tempset.Tables["TotalState"].Rows[0]["CurrentShitiName"];
                            temprow["培训室名称"] = tempset.Tables["TotalState"].Rows[0]["RoomName"];

                            a.Tables["KMList"].Rows.Add(temprow);
                        }
                    }
                    catch
                    { }
                }
            }
            return a;

        }

        /// <summary>
        /// 清理文件
        /// </summary>
        private void ClearFile()
        {
            // Called only from GetSaveFileName, inside a try.
            System.IO.DirectoryInfo tempdir = new System.IO.DirectoryInfo(m_savepath);

            System.IO.FileInfo[] tempfile = tempdir.GetFiles("*.sav", System.IO.SearchOption.TopDirectoryOnly);
            // Keeps the 30 newest snapshots. For each older one, it deletes the .sav file and
            // every companion whose name is the full .sav name plus one of the listed suffixes. If
            // a delete throws partway through, the rest stays until the next call.
            if (tempfile.Length > 30)
            {
                Array.Sort(tempfile, new TimeComparer());
                for (int i = 30; i < tempfile.Length; i++)
                {
                    string tempfilename = m_savepath + tempfile[i].Name;
                    File.Delete(tempfilename);
                    File.Delete(tempfilename + ".asc");
                    File.Delete(tempfilename + ".gds");
                    File.Delete(tempfilename + ".gds.xml");
                    File.Delete(tempfilename + "_Esd.xml");
                    File.Delete(tempfilename + "Adv_Esd.xml");
                    File.Delete(tempfilename + ".esd");
                    File.Delete(tempfilename + ".dxm");
                    File.Delete(tempfilename + ".Climbing.txt");
                    File.Delete(tempfilename + ".pf");
                    File.Delete(tempfilename + ".ls.xml");
                    File.Delete(tempfilename + ".xls");
                    File.Delete(tempfilename + ".exam");
                }
            }
        }

    }

    //文件名比较类
    class NameComparer : System.Collections.Generic.IComparer<System.IO.FileInfo>
    {
        /// <summary>
        /// Orders files by name, ascending, using string.CompareTo.
        /// </summary>
        public int Compare(System.IO.FileInfo x, System.IO.FileInfo y)
        {
            return (x.Name.CompareTo(y.Name));
        }
    }

    //文件时间比较类，新文件在前
    class TimeComparer : System.Collections.Generic.IComparer<System.IO.FileInfo>
    {
        /// <summary>
        /// Arguments are reversed, so the order is by last write time, newest first: a file written
        /// at 11:00 sorts before one written at 10:00. Array.Sort is not stable, so files with
        /// equal times have no fixed order.
        /// </summary>
        public int Compare(System.IO.FileInfo x, System.IO.FileInfo y)
        {
            return (y.LastWriteTime.CompareTo(x.LastWriteTime));
        }
    }
}
