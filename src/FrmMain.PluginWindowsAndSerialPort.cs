/*
 * Hosts plugin windows loaded by reflection from DLL files and serves as their data and command
 * bridge, and turns frames from a serial keypad into key codes. ShowDlgInDll creates the window,
 * replaces the current one, and calls InitDllWin, which wires the window's callbacks back to this
 * form and subscribes its OnEvent handler to DLLWin_OnEvent. Plugins read and write process points
 * through m_pointlib and keep named datasets, strings and floats in three stores. SaveDllWinDatas
 * and LoadDllWinDatas write those stores, plus m_lmathtime, to and from a ".dxm" XML file.
 * LoadSerialPortDriver must call LoadKeyDefines before opening the port, because the frame length
 * it sets becomes the port's receive threshold.
 */
namespace IxreVio
{
  using System;
  using System.Data;
  using System.IO;
  using System.Reflection;
  using System.IO.Ports;
  using System.Windows.Forms;
  using DLLWinLib;
  using NetWorkingLib;
  using ATLIB32Lib;
  using System.Collections;
  using System.Threading;

  public partial class FrmMain : System.Windows.Forms.Form
  {
    /// <summary>
    /// Creates the hidden 30 by 30 ActiveX hosts and the web browser, sets timer intervals and
    /// wires all event handlers. Each ActiveX host sits between BeginInit and EndInit, so the
    /// OcxState read from the form's resources is applied before the control is created. Enabled is
    /// never set on the timers here, so none of them ticks until other code starts it.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
      this.mathtimer = new System.Windows.Forms.Timer(this.components);
      this.EsCStudent1 = new AxEsCStudentLib.AxEsCStudent();
      this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
      this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
      this.examtimer = new System.Windows.Forms.Timer(this.components);
      this.webSikaotiAll = new System.Windows.Forms.WebBrowser();
      this.axESPassLic1 = new AxESPASSLICLib.AxESPassLic();
      this.dogTimer = new System.Windows.Forms.Timer(this.components);
      this.GlobalScript2 = new AxESGDENetViewLib.AxESGDENetView();
      this.CheckServerTimer = new System.Windows.Forms.Timer(this.components);
      this.timer_end = new System.Windows.Forms.Timer(this.components);
      this.timer_ESD = new System.Windows.Forms.Timer(this.components);
      this.Pay_Timer = new System.Windows.Forms.Timer(this.components);
      this.timer_PandaServer = new System.Windows.Forms.Timer(this.components);
      this.timer_ReLoadSerial = new System.Windows.Forms.Timer(this.components);
      this.timer_command_cache = new System.Windows.Forms.Timer(this.components);
      this.axPandaServerAcx1 = new AxPandaServerAcxLib.AxPandaServerAcx();
      ((System.ComponentModel.ISupportInitialize)(this.EsCStudent1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.axESPassLic1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.GlobalScript2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.axPandaServerAcx1)).BeginInit();
      this.SuspendLayout();
      // 
      // mathtimer
      // 
      this.mathtimer.Interval = 1000;
      this.mathtimer.Tick += new System.EventHandler(this.mathtimer_Tick);
      // 
      // EsCStudent1
      // 
      this.EsCStudent1.Enabled = true;
      this.EsCStudent1.Location = new System.Drawing.Point(103, 31);
      this.EsCStudent1.Name = "EsCStudent1";
      this.EsCStudent1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("EsCStudent1.OcxState")));
      this.EsCStudent1.Size = new System.Drawing.Size(30, 30);
      this.EsCStudent1.TabIndex = 1;
      this.EsCStudent1.Visible = false;
      this.EsCStudent1.OnConnectionDrop += new System.EventHandler(this.EsCStudent1_OnConnectionDrop);
      this.EsCStudent1.OnConnectionComplete += new System.EventHandler(this.EsCStudent1_OnConnectionComplete);
      this.EsCStudent1.OnChangeToServer += new System.EventHandler(this.EsCStudent1_OnChangeToServer);
      // 
      // saveFileDialog1
      // 
      this.saveFileDialog1.Filter = "KM Files|*.sav";
      // 
      // openFileDialog1
      // 
      this.openFileDialog1.Filter = "KM Files|*.sav";
      // 
      // examtimer
      // 
      this.examtimer.Interval = 1000;
      this.examtimer.Tick += new System.EventHandler(this.examtimer_Tick);
      // 
      // webSikaotiAll
      // 
      this.webSikaotiAll.AllowWebBrowserDrop = false;
      this.webSikaotiAll.Location = new System.Drawing.Point(150, 31);
      this.webSikaotiAll.MinimumSize = new System.Drawing.Size(20, 20);
      this.webSikaotiAll.Name = "webSikaotiAll";
      this.webSikaotiAll.Size = new System.Drawing.Size(60, 30);
      this.webSikaotiAll.TabIndex = 4;
      this.webSikaotiAll.Visible = false;
      this.webSikaotiAll.WebBrowserShortcutsEnabled = false;
      this.webSikaotiAll.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webSikaotiAll_DocumentCompleted);
      // 
      // axESPassLic1
      // 
      this.axESPassLic1.Enabled = true;
      this.axESPassLic1.Location = new System.Drawing.Point(12, 31);
      this.axESPassLic1.Name = "axESPassLic1";
      this.axESPassLic1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axESPassLic1.OcxState")));
      this.axESPassLic1.Size = new System.Drawing.Size(30, 30);
      this.axESPassLic1.TabIndex = 5;
      this.axESPassLic1.Visible = false;
      // 
      // dogTimer
      // 
      this.dogTimer.Interval = 60000;
      this.dogTimer.Tick += new System.EventHandler(this.dogTimer_Tick);
      // 
      // GlobalScript2
      // 
      this.GlobalScript2.Enabled = true;
      this.GlobalScript2.Location = new System.Drawing.Point(59, 31);
      this.GlobalScript2.Name = "GlobalScript2";
      this.GlobalScript2.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("GlobalScript2.OcxState")));
      this.GlobalScript2.Size = new System.Drawing.Size(30, 30);
      this.GlobalScript2.TabIndex = 6;
      this.GlobalScript2.Visible = false;
      // 
      // CheckServerTimer
      // 
      this.CheckServerTimer.Interval = 30000;
      this.CheckServerTimer.Tick += new System.EventHandler(this.CheckServerTimer_Tick);
      // 
      // timer_end
      // 
      this.timer_end.Interval = 2000;
      this.timer_end.Tick += new System.EventHandler(this.timer_end_Tick);
      // 
      // timer_ESD
      // 
      this.timer_ESD.Interval = 2000;
      this.timer_ESD.Tick += new System.EventHandler(this.EsdTime);
      // 
      // Pay_Timer
      // 
      this.Pay_Timer.Interval = 3300;
      this.Pay_Timer.Tick += new System.EventHandler(this.Pay_Timer_Tick);
      // 
      // timer_PandaServer
      // 
      this.timer_PandaServer.Interval = 500;
      this.timer_PandaServer.Tick += new System.EventHandler(this.timer_PandaServer_Tick);
      // 
      // timer_ReLoadSerial
      // 
      this.timer_ReLoadSerial.Interval = 200;
      this.timer_ReLoadSerial.Tick += new System.EventHandler(this.timer_ReLoadSerial_Tick);
      // 
      // timer_command_cache
      // 
      this.timer_command_cache.Interval = 400;
      this.timer_command_cache.Tick += new System.EventHandler(this.timer_command_cache_Tick);
      // 
      // axPandaServerAcx1
      // 
      this.axPandaServerAcx1.Enabled = true;
      this.axPandaServerAcx1.Location = new System.Drawing.Point(232, 31);
      this.axPandaServerAcx1.Name = "axPandaServerAcx1";
      this.axPandaServerAcx1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axPandaServerAcx1.OcxState")));
      this.axPandaServerAcx1.Size = new System.Drawing.Size(31, 30);
      this.axPandaServerAcx1.TabIndex = 7;
      this.axPandaServerAcx1.Visible = false;
      this.axPandaServerAcx1.PointFreshEvent += new AxPandaServerAcxLib._DPandaServerAcxEvents_PointFreshEventEventHandler(this.axPandaServerAcx1_PointFreshEvent);
      this.axPandaServerAcx1.CommandEvent += new AxPandaServerAcxLib._DPandaServerAcxEvents_CommandEventEventHandler(this.axPandaServerAcx1_CommandEvent);
      this.axPandaServerAcx1.MessageEvent += new AxPandaServerAcxLib._DPandaServerAcxEvents_MessageEventEventHandler(this.axPandaServerAcx1_MessageEvent);
      // 
      // FrmMain
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(699, 427);
      this.Controls.Add(this.axPandaServerAcx1);
      this.Controls.Add(this.GlobalScript2);
      this.Controls.Add(this.axESPassLic1);
      this.Controls.Add(this.webSikaotiAll);
      this.Controls.Add(this.EsCStudent1);
      this.IsMdiContainer = true;
      this.Name = "FrmMain";
      this.Text = "FrmMain";
      this.Load += new System.EventHandler(this.FrmMain_Load);
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmMain_FormClosed);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmMain_FormClosing);
      this.Resize += new System.EventHandler(this.FrmMain_ReSize);
      ((System.ComponentModel.ISupportInitialize)(this.EsCStudent1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.axESPassLic1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.GlobalScript2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.axPandaServerAcx1)).EndInit();
      this.ResumeLayout(false);

    }

    /// <summary>
    /// The type is created through its parameterless constructor, public or not, and cast to
    /// MainFrm. If the type is not a MainFrm, the cast yields null and the method returns before
    /// anything is unloaded, so the current plugin window stays open.
    /// </summary>
    public void ShowDlgInDll(string dllfilename, string dialogName)
    {
      // A missing file returns at once and leaves the current plugin window in place.
      if (!File.Exists(dllfilename))
        return;

      ///获得程式集.
      Assembly dllwindowsAsm = Assembly.LoadFile(dllfilename);
      ///根据窗口类名.获得类型.
      Type dialogType = dllwindowsAsm.GetType(dialogName);
      ///使用反射重构类型获得dll窗口对象.
      DLLWinLib.MainFrm dllwindow = dialogType.InvokeMember("",
          BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic |
           BindingFlags.Instance | BindingFlags.CreateInstance, null, null, null)
          as DLLWinLib.MainFrm;
      ///判断是否初始化成功.
      if (dllwindow == null)
        return;
      ///卸载原DLL对话窗口.
      this.Unload_MainFrm();
      // InitializeComponent sets IsMdiContainer to true, so this branch normally runs. The child
      // gets a fixed border and no control box or icon, so the user cannot move, minimise or close
      // it alone.
      if (this.IsMdiContainer == true)
      {
        dllwindow.MdiParent = this;
        dllwindow.FormBorderStyle = FormBorderStyle.FixedSingle;
        dllwindow.ControlBox = false;
        dllwindow.ShowIcon = false;
      }
      // Wiring runs before Show, so the callbacks and name fields are already set when Show raises
      // the window's Load event.
      InitDllWin(dllwindow);
      //初始化DLL接口成功
      //显示窗口.
      dllwindow.Show();
      //最大化窗口.
      dllwindow.WindowState = FormWindowState.Maximized;
      //保存窗口指针.
      this.m_dllwindow = dllwindow;
    }

    /// <summary>
    /// Calls every handler subscribed to DLLWin_OnEvent, one per window passed to InitDllWin. The
    /// same method is handed to each plugin as its own DLLWin_RaiseEvent, so a name a plugin raises
    /// also returns to that plugin. With no subscribers nothing happens.
    /// </summary>
    public void DLLWin_RaiseEvent(string name)
    {
      if (DLLWin_OnEvent != null)
      {
        DLLWin_OnEvent(name);
      }
    }

    /// <summary>
    /// Points the plugin's callback delegates at this form's methods and copies the trainee and
    /// station details and the work path into it. Nothing here removes the DLLWin_OnEvent
    /// subscription, so each call adds one more handler.
    /// </summary>
    public void InitDllWin(MainFrm frm)
    {
      //初始化DLL窗口.
      frm.DLLWin_GetDataSet += new DLLWinLib.DLLWin_GetDataSet_Define(this.DLLWin_GetDataSet);
      //接口函数：获得浮点数据.
      frm.DLLWin_GetFloat += new DLLWinLib.DLLWin_GetFloat_Define(this.DLLWin_GetFloat);
      //接口函数：获得字符串常量.
      frm.DLLWin_GetString += new DLLWinLib.DLLWin_GetString_Define(this.DLLWin_GetString);
      //接口函数：发送命令.
      frm.DLLWin_OnSendCommad += new DLLWinLib.DLLWin_OnSendCommad_Define(this.DLLWin_OnSendCommad);
      //接口函数：保存数据集.
      frm.DLLWin_SaveDataSet += new DLLWinLib.DLLWin_SaveDataSet_Define(this.DLLWin_SaveDataSet);
      //接口函数：保存浮点数据.
      frm.DLLWin_SaveFloat += new DLLWinLib.DLLWin_SaveFloat_Define(this.DLLWin_SaveFloat);
      //接口函数：保存字符串常量.
      frm.DLLWin_SaveString += new DLLWinLib.DLLWin_SaveString_Define(this.DLLWin_SaveString);
      frm.DLLWin_SetPointValue += new DLLWinLib.DLLWin_SetPointValue_Define(this.DLLWin_SetPointValue);
      frm.DLLWin_GetPointValue += new DLLWinLib.DLLWin_GetPointValue_Define(this.DLLWin_GetPointValue);

      frm.DLLWin_RaiseEvent += new DLLWin_RaiseEvent_Define(this.DLLWin_RaiseEvent);
      // Plugins read m_lmathtime through this callback, the same value SaveDllWinDatas stores as
      // sys_mathtime.
      frm.DLLWin_GetCurrentTime+=new DLLWin_GetCurrentTime_Define(DLLWin_GetCurrentTime);     

      //初始化DLL窗口数据.
      frm.PeixunName = this.PeixunName;
      frm.GongyiName = this.GongyiName;
      frm.StudentName = this.StudentName;
      frm.StudentNumber = this.StudentNumber;
      frm.Station = this.Station;
      //工作路径.
      frm.WorkPath = this.m_strWorkPath;
      //注册DLL窗口事件处理.
      DLLWin_OnEvent += new DLLWin_OnEvent_Define(frm.OnEvent);
    }
    #region 数据接口代码区
    /// <summary>
    /// 设置数据点数值.
    /// </summary>
    /// <param name="point">数据点名.</param>
    /// <param name="value">数据值.</param>
    public void DLLWin_SetPointValue(string point, float value)
    {
      ///判断是否需要交送给主线程来执行.
      if (this.InvokeRequired == true)
      {
        ///构造命令绑定.
        DLLWin_SetPointValue_Define cmd = new DLLWin_SetPointValue_Define(DLLWin_SetPointValue);
        ///执行命令.
        this.Invoke(cmd, new object[] { point, value });
        // Invoke blocks until the call has run on the UI thread, which performs the write.
        // Returning here stops a second write from this thread.
        return;
      }
      ///判断数据点库对象.
      if (m_pointlib != null)
      {
        ///设置数据点值.
        m_pointlib.POgs_setreal(point, value, -1);
      }
    }
    /// <summary>
    /// Sets a point addressed by the index and tail pair that DLLWin_GetPointIndex2 returns. The
    /// pointlib call is marshalled to the UI thread, as in DLLWin_SetPointValue.
    /// </summary>
    public void DLLWin_SetPointValue2(short index, short tail, float value)
    {
      ///判断是否需要交送给主线程来执行.
      if (InvokeRequired == true)
      {
        ///构造命令绑定.
        OPCClient.DLLHardWare_SetPointValue2_Define cmd = new OPCClient.DLLHardWare_SetPointValue2_Define(DLLWin_SetPointValue2);
        ///执行命令.
        this.Invoke(cmd, new object[] { index, tail, value });
        return;
      }
      ///判断数据点库对象.
      if (m_pointlib != null)
      {
        m_pointlib.POss_real(index, tail, value);
      }
    }
    /// <summary>
    /// Unlike the setters, this reads on the calling thread without marshalling. With no point
    /// library it returns -1, whereas DLLWin_GetPointValue returns 0 in that case.
    /// </summary>
    public float DLLWin_GetPointValue2(short index, short tail)
    {
      ///判断数据点库对象.
      if (m_pointlib != null)
      {
        float value = 0;
        m_pointlib.POgs_real(index, tail, ref value);
        return value;
      }
      return -1;
    }

    public long DLLWin_GetCurrentTime()
    {
      return m_lmathtime;
    }
    public void DLLWin_GetPointIndex2(string name, out short index, out short tail)
    {
      ///判断数据点库对象.
      if (m_pointlib != null)
      {
        // Both outputs are preset to -1 before the library call, so they remain -1 if the library
        // does not write them.
        index = tail = -1;
        m_pointlib.PointIndex2(name, ref index, ref tail);
      }
      else
      {
        index = -1;
        tail = -1;
      }
    }
    /// <summary>
    /// 获取数据点数值.
    /// </summary>
    /// <param name="point">数据点名.</param>
    /// <returns></returns>
    public float DLLWin_GetPointValue(string point)
    {
      ///定义数值.
      float result = 0;
      ///判断数据点库对象.
      if (m_pointlib != null)
      {
        ///获得数据点值.
        m_pointlib.POgs_getrealnew(point, -1, ref result);
      }
      // The result is still 0 when no point library is loaded.
      return result;
    }
    #endregion
    /// <summary>
    /// 接口函数：DLL获取数据集.
    /// </summary>
    /// <param name="name">名称.</param>
    /// <returns></returns>
    public DataSet DLLWin_GetDataSet(string name)
    {
      ///查找名字为name的variant数据.
      object v = m_dllwinsave_dataset[name];
      DataSet result = null;
      // A null lookup result, or a stored value that is not a DataSet, gives null. The failed cast
      // is swallowed.
      if (v != null)
      {
        try
        {
          result = (DataSet)v;
        }
        catch
        {
        }
      }
      return result;
    }
    /// <summary>
    /// 接口函数：DLL获取字符串常量.
    /// </summary>
    /// <param name="name">名称.</param>
    /// <returns></returns>
    public string DLLWin_GetString(string name)
    {
      ///查找名字为name的variant数据.
      object v = m_dllwinsave_string[name];
      string result = "";
      if (v != null)
      {
        try
        {
          // A stored value that is not a string is ignored and the empty string is returned.
          result = (string)v;
        }
        catch
        {
        }
      }
      return result;
    }
    /// <summary>
    /// 接口函数：DLL获取浮点数据.
    /// </summary>
    /// <param name="name">名称.</param>
    /// <returns></returns>
    public float DLLWin_GetFloat(string name)
    {
      object v = m_dllwinsave_float[name];
      float result = 0;
      if (v != null)
      {
        try
        {
          // Unboxing needs exactly a boxed float. A boxed double such as 1.5 throws, the catch
          // swallows it, and 0 is returned. Values stored by DLLWin_SaveFloat are floats, so they
          // unbox correctly.
          result = (float)v;
        }
        catch
        {
        }
      }
      return result;
    }
    /// <summary>
    /// 接口函数：DLL保存浮点数据.
    /// </summary>
    /// <param name="data">浮点数据.</param>
    /// <param name="name">名称.</param>
    public void DLLWin_SaveFloat(float data, string name)
    {
      // Removing first means saving an existing name replaces its value instead of making Add fail
      // on a duplicate key.
      if (m_dllwinsave_float.Contains(name))
      {
        m_dllwinsave_float.Remove(name);
      }
      m_dllwinsave_float.Add(name, data);
    }
    /// <summary>
    /// 接口函数：DLL保存字符串常量.
    /// </summary>
    /// <param name="data">字符串.</param>
    /// <param name="name">名称.</param>
    public void DLLWin_SaveString(string data, string name)
    {
      // Replaces an existing name as DLLWin_SaveFloat does.
      if (m_dllwinsave_string.Contains(name))
      {
        m_dllwinsave_string.Remove(name);
      }
      m_dllwinsave_string.Add(name, data);
    }
    /// <summary>
    /// 接口函数：DLL设定数据集.
    /// </summary>
    /// <param name="data">数据集.</param>
    /// <param name="name">名称.</param>
    public void DLLWin_SaveDataSet(DataSet data, string name)
    {
      // Replaces an existing name as DLLWin_SaveFloat does. The DataSet reference itself is
      // stored, not a copy.
      if (m_dllwinsave_dataset.Contains(name))
      {
        m_dllwinsave_dataset.Remove(name);
      }
      m_dllwinsave_dataset.Add(name, data);
    }
    /// <summary>
    /// 保存DLL窗口数据.
    /// </summary>
    /// <param name="filename">文件名.</param>
    private void SaveDllWinDatas(string filename)
    {
      ///创建数据集对象.
      DataSet data = new DataSet();
      // datasetname works as an index. Each stored dataset gets a Type 0 header row with Name and
      // Count, then Count rows of Type 1 each holding a TableName. Example: dataset "A" with
      // tables t1 and t2 gives rows (A,0,2), (1,t1) and (1,t2), plus copied tables "A_t1" and
      // "A_t2". LoadDllWinDatas depends on this row order.
      data.Tables.Add("datasetname");
      data.Tables.Add("stringname");
      data.Tables.Add("floatname");
      data.Tables["datasetname"].Columns.Add("Name");
      data.Tables["datasetname"].Columns.Add("Type");
      data.Tables["datasetname"].Columns.Add("Count");
      data.Tables["datasetname"].Columns.Add("TableName");
      ///保存数据集.
      foreach (DictionaryEntry item in m_dllwinsave_dataset)
      {
        ///获得键名称.
        string name = (string)item.Key;
        ///获得值.
        DataSet table = (DataSet)item.Value;
        // Null or table-less datasets are not written, so they are gone after the next load.
        if (table == null)
        {
          continue;
        }
        if (table.Tables.Count == 0)
        {
          continue;
        }
        ///添加行.
        DataRow row = data.Tables["datasetname"].NewRow();
        row["Name"] = name;
        row["Type"] = 0;
        row["Count"] = table.Tables.Count;
        data.Tables["datasetname"].Rows.Add(row);
        for (int i = 0; i < table.Tables.Count; i++)
        {
          row = data.Tables["datasetname"].NewRow();
          row["Type"] = 1;
          row["TableName"] = table.Tables[i].TableName;
          data.Tables["datasetname"].Rows.Add(row);
          ///生成内置表格.
          string nametable = name + "_" + table.Tables[i].TableName;
          // A DataTable can belong to only one DataSet, so adding the original would throw. The
          // copy is renamed with the dataset name as prefix so that inner tables with the same
          // name in different datasets do not clash.
          DataTable dt = table.Tables[i].Copy();
          dt.TableName = nametable;
          data.Tables.Add(dt);
        }
      }
      ///保存常量.
      data.Tables["stringname"].Columns.Add("Name");
      data.Tables["stringname"].Columns.Add("value");
      foreach (DictionaryEntry item in m_dllwinsave_string)
      {
        ///获得键名称.
        string name = (string)item.Key;
        ///获得值.
        string value = (string)item.Value;
        ///添加行.
        DataRow row = data.Tables["stringname"].NewRow();
        row["Name"] = name;
        row["value"] = value;
        data.Tables["stringname"].Rows.Add(row);
      }
      ///保存浮点.
      data.Tables["floatname"].Columns.Add("Name");
      data.Tables["floatname"].Columns.Add("value");
      ///创建实验时间保存.
      DataRow rowm = data.Tables["floatname"].NewRow();
      // sys_mathtime is always written as row 0, before any plugin float. LoadDllWinDatas looks
      // for it only in that row. The columns have no type set, so every value is stored as a
      // string.
      rowm["Name"] = "sys_mathtime";
      rowm["value"] = m_lmathtime;
      data.Tables["floatname"].Rows.Add(rowm);
      ///保存DLL自定义的浮点数据.
      foreach (DictionaryEntry item in m_dllwinsave_float)
      {
        ///获得键名称.
        string name = (string)item.Key;
        ///获得值.
        float value = (float)item.Value;
        ///添加行.
        DataRow row = data.Tables["floatname"].NewRow();
        row["Name"] = name;
        row["value"] = value;
        data.Tables["floatname"].Rows.Add(row);
      }
      ///写数据文件.
      data.WriteXml(filename + ".dxm");
    }
    /// <summary>
    /// 读入DLL窗口数据.
    /// </summary>
    /// <param name="filename">文件名.</param>
    private void LoadDllWinDatas(string filename)
    {
      // A missing file returns before the stores are cleared, so the current values are kept.
      if (!File.Exists(filename + ".dxm"))
        return;
      ///清空数据.
      m_dllwinsave_dataset.Clear();
      // The stores are emptied before ReadXml runs, so they stay empty if the read throws.
      m_dllwinsave_string.Clear();
      m_dllwinsave_float.Clear();
      ///创建数据集对象.
      DataSet data = new DataSet();
      ///读文件.
      data.ReadXml(filename + ".dxm");
      ///判断是否读取成功：WriteXml 不写空表，没有数据集或常量时只缺那一张表.
      if (data.Tables["floatname"] == null)
        return;
      ///载入数据集.
      if (data.Tables["datasetname"] != null)
      {
        // The inner loop advances i past the header's Count TableName rows, so the outer loop
        // resumes after them. Example: a header at row 0 with Count 2 uses rows 1 and 2, and the
        // outer i++ then moves to row 3.
        for (int i = 0; i < data.Tables["datasetname"].Rows.Count; i++)
        {
          DataRow row = data.Tables["datasetname"].Rows[i];
          // The column holds the text "0" or "1", which Convert.ToInt32 parses.
          int type = Convert.ToInt32(row["Type"]);
          if (type == 0)
          {
            ///创建子数据集.
            DataSet table = new DataSet();
            int count = Convert.ToInt32(row["Count"]);
            string namemain = row["Name"].ToString();
            int m_k = 0;
            for (int j = 0; j < count; j++)
            {
              i++;
              DataRow row1 = data.Tables["datasetname"].Rows[i];
              string dtname = namemain + "_" + row1["TableName"].ToString();
              // A table named in the index but missing from the file is skipped. m_k counts only
              // the tables actually added, so the rename always targets the copy just added.
              if (data.Tables[dtname] != null)
              {
                table.Tables.Add(data.Tables[dtname].Copy());
                table.Tables[m_k].TableName = row1["TableName"].ToString();
                m_k++;
              }
            }
            this.DLLWin_SaveDataSet(table, namemain);
          }
        }
      }
      ///载入常量.
      if (data.Tables["stringname"] != null)
      foreach (DataRow row in data.Tables["stringname"].Rows)
      {
        // Rows are applied through DLLWin_SaveString, so duplicate names keep the last value.
        string name = row["Name"].ToString();
        string v = row["value"].ToString();
        DLLWin_SaveString(v, name);
      }
      ///载入浮点.
      {
        // Row 0 is checked for sys_mathtime because the saver writes it there. If row 0 has any
        // other name, it is stored as an ordinary float. The value passes through a float before
        // Convert.ToInt32 rounds it to a whole number.
        if (data.Tables["floatname"].Rows.Count >= 1)
        {
          DataRow row = data.Tables["floatname"].Rows[0];
          string name = row["Name"].ToString();
          float v = Convert.ToSingle(row["value"]);
          if (name == "sys_mathtime")
          {
            m_lmathtime = Convert.ToInt32(v);
          }
          else
          {
            DLLWin_SaveFloat(v, name);
          }
        }
        // Every later row becomes a plugin float, even one named sys_mathtime.
        for (int i = 1; i < data.Tables["floatname"].Rows.Count; i++)
        {
          DataRow row = data.Tables["floatname"].Rows[i];
          string name = row["Name"].ToString();
          float v = Convert.ToSingle(row["value"]);

          DLLWin_SaveFloat(v, name);
        }
      }
    }
    /// <summary>
    /// 接口函数：DLL发送命令给上层.
    /// </summary>
    /// <param name="cmdstr">命令字符串.</param>
    public void DLLWin_OnSendCommad(string cmdstr)
    {
      ///创建消息对象.
      ReceiveMessageEventArgs e1 = new ReceiveMessageEventArgs();
      ///为命令设置消息类型.
      e1.MsgType = MSGTYPE.TYPE_COMMAD;
      ///为命令设置消息内容.
      e1.Message = cmdstr;
      ///为命令设置发送者站号(0为立即发送，1-64十进制表示发送给机器，65为发送给教师机).
      e1.Send_Station = 0;
      ///为命令设置接受者站号(0为立即发送，1-64十进制表示发送给机器，65为发送给教师机).
      e1.Receiver_Station = -1;
      ///处理命令.
      event_ReceiveMessage(null, e1);
    }


    public int Key_ID
    {
      get
      {
        return key_id;
      }
      set
      {
        key_id = value;
      }
    }
    /// <summary>
    /// Built on first use with a single cmd table holding a button number column and a command
    /// column. LoadUserDefineofSerialBoard and ResetData fill it.
    /// </summary>
    private DataSet LCData
    {
      get
      {
        if (_lcdata == null)
        {
          _lcdata = new DataSet();
          _lcdata.Tables.Add("cmd");
          _lcdata.Tables["cmd"].Columns.Add("按钮编号");
          _lcdata.Tables["cmd"].Columns.Add("按钮命令");
        }
        return _lcdata;
      }
    }

    /// <summary>
    /// Chooses the key-definition file, key_max and key_serial_length from key_id. Case 0 and
    /// unknown values keep the CS3000 file and a length of 15 but leave key_max unchanged. If the
    /// file is missing, the method returns before m_keydefines is cleared, so earlier definitions
    /// stay. Each KeyCodes row maps its Key text to its Code value.
    /// </summary>
    private void LoadKeyDefines()
    {
      string fn = ProjectPath + "keydefines-cs3000.xml";
      key_serial_length = 15;
      switch (key_id)
      {
        case 0:
          break;
        case ((int)INPUT_MODE.CS3000_KEY):
          fn = ProjectPath + "keydefines-cs3000.xml";
          key_max = 32;
          key_serial_length = 15;
          break;
        case ((int)INPUT_MODE.DELTAV_KEY):
          fn = ProjectPath + "keydefines-tdc3000.xml";
          key_max = 46;
          key_serial_length = 13;
          break;
        case ((int)INPUT_MODE.KEYPAD_KEY):
          fn = ProjectPath + "keydefines-ia.xml";
          key_max = 32;
          key_serial_length = 13;
          break;
      }
      if (!File.Exists(fn))
        return;
      DataSet ds = new DataSet();
      ds.ReadXml(fn);
      int count = ds.Tables["KeyCodes"].Rows.Count;
      m_keydefines.Clear();
      for (int i = 0; i < count; i++)
      {
        string key = ds.Tables["KeyCodes"].Rows[i]["Key"].ToString();
        object cmd = ds.Tables["KeyCodes"].Rows[i]["Code"];
        m_keydefines.Add(key, cmd);
      }
      ds.Clear();
      ds.Dispose();
    }
    /// <summary>
    /// 启动串口.
    /// </summary>
    public void LoadSerialPortDriver()
    {
      // An empty port name returns at once and leaves any open ports as they are.
      if (ComPortName == "")
        return;
      try
      {
        // Must run first, because key_serial_length becomes the new port's ReceivedBytesThreshold.
        LoadKeyDefines();

        ///关闭所有串口.
        foreach (DictionaryEntry item in m_serialport)
        {
          SerialPort serialport = (SerialPort)item.Value;
          if (serialport.IsOpen)
          {
            serialport.Close();
          }
        }
        // Pumps messages and waits about 600 ms in total after closing the ports. Events already
        // queued on the UI thread, such as a SerialKeyDown sent by BeginInvoke, can run before the
        // table is cleared and the ports are reopened.
        System.Windows.Forms.Application.DoEvents();
        System.Threading.Thread.Sleep(200);
        System.Windows.Forms.Application.DoEvents();
        System.Threading.Thread.Sleep(200);
        System.Windows.Forms.Application.DoEvents();
        System.Threading.Thread.Sleep(200);

        m_serialport.Clear();

        // Only the port whose name exactly matches ComPortName is opened. If it is absent, no port
        // opens and no error appears, but the button commands are still loaded.
        string[] serials = SerialPort.GetPortNames();
        for (int i = 0; i < serials.Length; i++)
        {
          if (ComPortName != serials[i])
            continue;
          SerialPort serialpor1 = new SerialPort();
          serialpor1.PortName = serials[i];
          serialpor1.BaudRate = 9600;
          serialpor1.Parity = Parity.None;
          serialpor1.DataBits = 8;
          serialpor1.ReadBufferSize = 10240;
          serialpor1.StopBits = StopBits.One;
          // DataReceived fires once at least this many bytes are buffered, for example 15 for
          // CS3000 frames.
          serialpor1.ReceivedBytesThreshold = key_serial_length;
          serialpor1.Open();
          // Drops bytes already waiting from before the port opened, before the handler is
          // attached.
          serialpor1.ReadExisting();
          ///附加事件.
          serialpor1.DataReceived += new SerialDataReceivedEventHandler(this.m_serialport_DataReceived);
          serialpor1.ErrorReceived += new SerialErrorReceivedEventHandler(this.m_serialport_ErrorReceived);

          m_serialport.Add(serials[i], serialpor1);
        }
        LoadUserDefineofSerialBoard();
      }
      catch (Exception ex)
      {
        // Any failure, such as a busy port or an XML file without a KeyCodes table, is shown in a
        // message box, and the remaining steps are skipped.
        MessageBox.Show(ex.Message);
      }
    }
    /// <summary>
    /// 监控到信号处理函数.
    /// </summary>
    /// <param name="sender">事件对象.</param>
    /// <param name="e">事件参数.</param>
    public void m_serialport_DataReceived(object sender, SerialDataReceivedEventArgs e)
    {
      // Runs on a thread-pool thread. The key is buffer[4] * 256 + buffer[5]: m goes from 2 to 1
      // to 0, giving weights 256 and 1. Example: bytes 0x01 and 0x2C give 256 + 44 = 300. All
      // other bytes are ignored.
      SerialPort serialport = (SerialPort)sender;
      ///获得串口值.
      int bytesReceived = serialport.BytesToRead;
      ///定义键码.
      UInt64 key = 0;
      if (bytesReceived > 8)
      {
        ///按顺序读取数据.
        byte[] buffer = new byte[bytesReceived];
        serialport.Read(buffer, 0, bytesReceived);
        ///按高位在前的规则对数据进行处理.
        {
          key = 0;
          int m;
          m = 2;
          ulong pos = 4;
          {
            m--;
            key = key + Convert.ToUInt64(buffer[pos]) * Convert.ToUInt64(Math.Pow(256, m));
          }
          pos = 5;
          {
            m--;
            key = key + Convert.ToUInt64(buffer[pos]) * Convert.ToUInt64(Math.Pow(256, m));
          }
        }
        // Flushes anything that arrived during the read, so the next event starts on a fresh
        // frame. Bytes from a following frame that were already buffered are lost.
        serialport.ReadExisting();
        serialport.DiscardInBuffer();
        serialport.DiscardOutBuffer();
        SerialKeyDown(key);
      }
      else
      {
        // Frames of 8 bytes or fewer are discarded without producing a key.
        serialport.ReadExisting();
        serialport.DiscardInBuffer();
        serialport.DiscardOutBuffer();
      }
      return;
    }

    public void m_serialport_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
    {
      FrmInfomation frm = new FrmInfomation("Error", e.ToString());
      frm.Show();
    }
    /// <summary>
    /// Empties the command table, then reads serialdefine.xml from the Env folder under the work
    /// path into it. When the file is absent, ResetData fills blank rows instead.
    /// </summary>
    public void LoadUserDefineofSerialBoard()
    {
      LCData.Tables["cmd"].Rows.Clear();
      string fn = m_strWorkPath + "Env\\serialdefine.xml";
      if (File.Exists(fn))
      {
        LCData.ReadXml(fn);
      }
      else
      {
        ResetData();
      }
      return;
    }
    /// <summary>
    /// Creates rows numbered "1" to key_max with empty commands. For example, DELTAV_KEY gives rows
    /// "1" to "46". If key_max is 0, the table stays empty.
    /// </summary>
    public void ResetData()
    {
      LCData.Tables["cmd"].Rows.Clear();
      for (int i = 1; i <= key_max; i++)
      {
        DataRow row = LCData.Tables["cmd"].NewRow();
        row["按钮编号"] = i.ToString();
        row["按钮命令"] = "";
        LCData.Tables["cmd"].Rows.Add(row);
      }
    }
    /// <summary>
    /// Uses the same close, pump and pause sequence as LoadSerialPortDriver, then clears the ports,
    /// the button commands and the key definitions. It has no exception handling of its own.
    /// </summary>
    public void UnLoadSerialPortDriver()
    {
      ///关闭所有串口.
      foreach (DictionaryEntry item in m_serialport)
      {
        SerialPort serialport = (SerialPort)item.Value;
        if (serialport.IsOpen)
        {
          serialport.Close();
        }
      }
      System.Windows.Forms.Application.DoEvents();
      System.Threading.Thread.Sleep(200);
      System.Windows.Forms.Application.DoEvents();
      System.Threading.Thread.Sleep(200);
      System.Windows.Forms.Application.DoEvents();
      System.Threading.Thread.Sleep(200);

      m_serialport.Clear();
      LCData.Tables["cmd"].Rows.Clear();
      m_keydefines.Clear();
    }
    public void SerialKeyDown(UInt64 lkey)
    {
      // DataReceived runs on a thread-pool thread, so the key is marshalled to the UI thread.
      // BeginInvoke does not wait for the handler: the UI thread may be closing the port, and
      // Close waits for this thread.
      if (InvokeRequired == true)
      {
        ///获得命令对象绑定.
        SerialKeyDownEvent cmd = new SerialKeyDownEvent(OnSerialKeyDown);
        ///调用命令对象.
        this.BeginInvoke(cmd, new object[] { lkey });
      }
      else
      {
        // On the UI thread the key is handled synchronously.
        OnSerialKeyDown(lkey);
      }
    }
  }
}
