/*
 * Opens diagram windows inside the main MDI form and builds the right-click menu tree, then turns
 * menu clicks and intercepted hotkeys into commands. Load_BigForm keeps one long-lived child form:
 * the first call sets it up fully, and later calls only switch its file. Load_SmallForm replaces a
 * single popup, placed beside the big form's current point. Load_3DForm unloads the main frame and
 * opens a fresh maximized child. The menus come from fixed parallel string arrays or from files
 * under m_strWorkPath. Handlers dispatch on the displayed text, and the hotkey handler finds
 * submenus by their Name, so labels and names must stay in step with their lookups.
 */
namespace IxreVio {
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Resources;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;
    using ATLIB32Lib;
    using System.Drawing;
    using ESAConnect;


    //-----------------------------------------------------------------
    //  ³¢ÊÔÄ£ÄâÆ÷¶ÁÈ¡ÅäÖÃÐÅÏ¢
    //-----------------------------------------------------------------
    public partial class FrmMain : System.Windows.Forms.Form {

        #region »­ÃæÏÔÊ¾

        /// <summary>
        /// A title of "--" means the file name is used as the caption. Only the first call, while
        /// m_frmg.is_inited is false, does the full setup. Every later call just retitles the form
        /// and calls Change_GDE, so the DCS mode and placement chosen the first time stay in force.
        /// </summary>
        protected void Load_BigForm(string strfilename, IATLib pointlib, string title) {

            if (title == "--") {
                title = strfilename;
            }

            // The is_inited flag is set only after all wiring is done. Because of this, the
            // event_ReceiveMessage handler is attached once per form instance and is not stacked
            // on every diagram switch.
            if (!m_frmg.is_inited) {
                m_frmg.m_args = strfilename;
                InitGDEParent(m_frmg);
                m_frmg.m_lsdata = m_lsdata;
                // The form gets the field m_pointlib, not the pointlib argument.
                m_frmg.SetATLLib(m_pointlib);
                m_frmg.ReceiveMessage += new NetWorkingLib.MessageReceiveHandler(event_ReceiveMessage);
                m_frmg.is_inited = true;

                // DCSType is compared as a string: "2" and "5" each pick their own mode setter,
                // and any other value, including null, falls to SetNormal.
                switch (DCSType) {
                    case "2":
                        m_frmg.SetTDC3000();
                        break;

                    case "5":
                        m_frmg.SetCs3000();
                        break;
                    default:
                        m_frmg.SetNormal();
                        break;
                }

                m_frmg.ControlBox = false;
                m_frmg.MdiParent = this;
                // The same DCSType values drive placement. "5" leaves the child in a normal,
                // manually placed window; "2" and every other value make it maximized and centred
                // in the MDI parent.
                switch (DCSType) {
                    case "2":
                        m_frmg.StartPosition = FormStartPosition.CenterParent;
                        m_frmg.WindowState = FormWindowState.Maximized;
                        break;

                    case "5":
                        m_frmg.StartPosition = FormStartPosition.Manual;
                        m_frmg.WindowState = FormWindowState.Normal;
                        break;
                    default:
            m_frmg.StartPosition = FormStartPosition.CenterParent;
            m_frmg.WindowState = FormWindowState.Maximized;
                        break;
                }

                m_frmg.Text = title;
                // gde_init runs before Show, and Start runs after Show. The is_started flag
                // ensures Start is called at most once for this form.
                m_frmg.gde_init();
                m_frmg.Show();

                if (!m_frmg.is_started) {
                    m_frmg.Start();
                    m_frmg.is_started = true;
                }
            } else {
                m_frmg.Text = title;
                m_frmg.Change_GDE(strfilename);
            }
        }

        /// <summary>
        /// Only one small popup is tracked. Any existing one is asked to close through BeginClose
        /// before the field is pointed at the new form. The popup gets the point library and the
        /// message handler but no MDI parent, so it floats as a top-level window.
        /// </summary>
        protected void Load_SmallForm(string strfilename, IATLib pointlib, string title, Rectangle rc) {

            if (m_frmg2 != null) {
                m_frmg2.BeginClose();
            }

            m_frmg2 = new FrmGDE3(strfilename);

            m_frmg2.SetATLLib(m_pointlib);
            m_frmg2.ReceiveMessage += new NetWorkingLib.MessageReceiveHandler(event_ReceiveMessage);

            // The requested size is enlarged before placement: for example, a 300 by 200 rectangle
            // becomes 306 by 225.
            rc.Height += 25;
            rc.Width += 6;

            // This overload replaces X and Y with a position taken from the big form and the point
            // library's current coordinates. The location passed in through rc is therefore
            // discarded; only its enlarged size is kept.
            Rectangle rcF = GetFormRectangleF(rc, m_frmg);

            if (title == "--") {
                title = strfilename;
            }

            m_frmg2.Text = title;
            m_frmg2.StartPosition = FormStartPosition.Manual;

            m_frmg2.Left = rcF.Left;
            m_frmg2.Top = rcF.Top;
            m_frmg2.Width = rcF.Width;
            m_frmg2.Height = rcF.Height;

            m_frmg2.Show();

        }


        /// <summary>
        /// An empty file name shows an error box ("flow diagram not found") and returns before
        /// anything is unloaded. In that case the current main frame stays up.
        /// </summary>
        protected void Load_3DForm(string strfilename, IATLib pointlib, string title) {
            if (strfilename == String.Empty) {
                FrmInfomation frminfo = new FrmInfomation("错误", "没有找到流程图！", FrmInfomation.MODE_3_SURE);
                frminfo.Show();
                return;
            }
            // The main frame is unloaded first. A new FrmGDE3 is created on every call, and the
            // m_frmg3 field is simply overwritten with it.
            Unload_MainFrm();
            m_frmg3 = new FrmGDE3(strfilename);
            InitGDEParent(m_frmg3);
            m_frmg3.m_lsdata = m_lsdata;
            m_frmg3.SetATLLib(m_pointlib);
            m_frmg3.ReceiveMessage += new NetWorkingLib.MessageReceiveHandler(event_ReceiveMessage);

            m_frmg3.Text = "";
            m_frmg3.ControlBox = false;
            m_frmg3.MdiParent = this;
            m_frmg3.StartPosition = FormStartPosition.CenterParent;
            m_frmg3.WindowState = FormWindowState.Maximized;

            m_frmg3.Show();
        }

        /// <summary>
        /// Manual start position makes the given bounds take effect when Show is called, instead of
        /// the system picking a location.
        /// </summary>
        protected void ShowForm(Rectangle GDE_RangF, Form form) {

            form.StartPosition = FormStartPosition.Manual;
            form.Left = GDE_RangF.Left;
            form.Top = GDE_RangF.Top;
            form.Width = GDE_RangF.Width;
            form.Height = GDE_RangF.Height;

            form.Show();
        }

        /// <summary>
        /// Clamps only the right and bottom edges against this form's size, keeping a 10-pixel
        /// margin on the right and 54 + 22 + 10 = 86 pixels at the bottom. For example, with Width
        /// 1024, a 300-wide rectangle at X 800 moves to X 714. There is no lower bound, so a
        /// rectangle larger than the available area ends up with a negative coordinate.
        /// </summary>
        protected Rectangle GetFormRectangleF(Rectangle CurentForm_RtangF) {
            if ((CurentForm_RtangF.X) > (this.Width - 10 - CurentForm_RtangF.Width)) CurentForm_RtangF.X = this.Width - 10 - CurentForm_RtangF.Width;

            if ((CurentForm_RtangF.Y) > (this.Height - 54 - 22 - 10 - CurentForm_RtangF.Height)) CurentForm_RtangF.Y = this.Height - 54 - 22 - 10 - CurentForm_RtangF.Height;

            return new Rectangle(CurentForm_RtangF.X, CurentForm_RtangF.Y, CurentForm_RtangF.Width, CurentForm_RtangF.Height);
        }

        /// <summary>
        /// The position is the given form's top-left plus m_pointlib.CurXDia and CurYDia, converted
        /// with Convert.ToInt32, which rounds. If the rectangle would cross the form's right edge,
        /// it is pulled back to end 10 pixels inside it; if it would cross the bottom, it is
        /// aligned flush with the bottom. For example, with the form at Left 0, Width 1000, CurXDia
        /// 850 and width 306, X becomes 1000 - 306 - 10 = 684.
        /// </summary>
        protected Rectangle GetFormRectangleF(Rectangle CurentForm_RtangF, FrmGDE1 form) {
            CurentForm_RtangF.X = form.Left + Convert.ToInt32(m_pointlib.CurXDia);
            CurentForm_RtangF.Y = form.Top + Convert.ToInt32(m_pointlib.CurYDia);

            if ((CurentForm_RtangF.X + CurentForm_RtangF.Width) > (form.Left + form.Width)) CurentForm_RtangF.X = form.Right - CurentForm_RtangF.Width - 10;

            if ((CurentForm_RtangF.Y + CurentForm_RtangF.Height) > (form.Top + form.Height)) CurentForm_RtangF.Y = form.Bottom - CurentForm_RtangF.Height;

            return new Rectangle(CurentForm_RtangF.X, CurentForm_RtangF.Y, CurentForm_RtangF.Width, CurentForm_RtangF.Height);
        }

        #endregion

        #region ²Ëµ¥

        //------------------------------------------------------------
        //  ³õÊ¼»¯ÓÒ¼ü3D²Ëµ¥
        //------------------------------------------------------------
        protected void InitToolStrip(ContextMenuStrip CMStrip) {


            // The order of the Add calls sets the order of the top-level menus. The hotkey and
            // freeze handlers look up "gongyi" and "huamian" in Tool_Strip, not in CMStrip, so
            // those lookups only find these items when Tool_Strip is the strip passed here.
            CMStrip.Items.Add(InitGongYi());
            CMStrip.Items.Add(InitHuaMian());
            CMStrip.Items.Add(initSheZhi());
            CMStrip.Items.Add(initGongJu());
            CMStrip.Items.Add(initBangZhu());
            CMStrip.Items.Add(initYingJianTongXun());
            CMStrip.Items.Add(initYingJianZhuangTai());
        }

        /// <summary>
        /// The tagname and text arrays are parallel. The four-argument ToolStripMenuItem
        /// constructor uses each tag as the item's Name, which is how the freeze entry is later
        /// found as "block". If text grew longer than tagname, indexing tagname[i] would throw.
        /// </summary>
        protected virtual ToolStripMenuItem InitGongYi() {
            ToolStripMenuItem itemGongYi = new ToolStripMenuItem("工艺", null);

            itemGongYi.Name = "gongyi";

            //´´½¨²Ëµ¥
            string[] tagname = new string[] { "zongLan", "restart", "selectpeixun", "selectgongyi",
                                              "savekm","readkm","block",
                                              "xiayiti","jiaojuan","exit" };

            string[] text = new string[] { "当前信息总览", "重做当前任务", "培训项目选择", "切换工艺内容",
                                           "进度存盘","进度重演","系统冻结",
                                           "进入下一题","提前交卷","系统退出" };


            int i = 0;
            foreach (string item in text) {
                // The click handler matches on this text, not on the Name, so changing a label
                // here means changing the matching case in OnGongYi_Click.
                itemGongYi.DropDownItems.Add(new ToolStripMenuItem(item, null, new EventHandler(OnGongYi_Click), tagname[i]));
                i++;
            }

            //²åÈë·Ö¸ôÏß
            int[] line = new int[] { 1, 5, 8, 10 };
            // Separators go in at ascending indices, and each insert shifts the items after it.
            // Tracing the inserts: index 1 lands after the overview item, 5 lands before "savekm",
            // 8 before "block" and 10 before "xiayiti". That leaves groups of overview,
            // task/project items, save/replay, freeze, and next/submit/exit. They are named line1
            // to line4.
            int j = 1;
            foreach (int item in line) {
                ToolStripSeparator itemLine = new ToolStripSeparator();
                itemLine.Name = "line" + j.ToString();
                itemGongYi.DropDownItems.Insert(item, itemLine);
                j++;
            }

            return itemGongYi;
        }

        /// <summary>
        /// Dispatches on the clicked item's current Text. Because the freeze item's label
        /// alternates, both of its labels are listed as cases.
        /// </summary>
        protected virtual void OnGongYi_Click(object obj, EventArgs e) {
            string text = ((ToolStripMenuItem)obj).Text;

            switch (text) {

                case "当前信息总览":
                    ShowCurrentStatus();
                    break;
                // Restarting the task stops mathtimer while the main frame is unloaded and the
                // point library is rebuilt. The timer is turned back on and Panda_3D_Init is
                // called even when the rebuild fails and only a message box is shown.
                case "重做当前任务":
                    Unload_MainFrm();
                    mathtimer.Enabled = false;
                    {
                        //»Âµì³µÈÎÎñ¹Ø±ÕÉÏ´Î3d³ÌÐò 
                        if (p3d_process != null) {
                            // Only when p3d_process is set, every process named "python" on the
                            // machine is killed, not just p3d_process. The catch covers a process
                            // that exited between enumeration and Kill, and each handle is
                            // disposed either way.
                            Process[] proAll = Process.GetProcessesByName("python");
                            for (int i = 0; i < proAll.Length; i++) {
                                try {
                                    proAll[i].Kill();
                                } catch (InvalidOperationException) {
                                    // It ended by itself meanwhile.
                                }
                                proAll[i].Dispose();
                            }
                            proAll = null;
                        }

                        //ÖØÐÂ³õÊ¼»¯3d³ÌÐò
                        if (!InitATLibObj(ProjectPath, ShiBiao, ProjectName, ShujuName, MathName)) {
                            MessageBox.Show("Can not load point lib!");
                        }
                        mathtimer.Enabled = true;
                        Panda_3D_Init();
                    }
                    break;
                // Both the training-item entry and the process-switch entry lead to the same
                // ReSelectGongyi.
                case "培训项目选择":
                    ReSelectGongyi();
                    break;
                case "切换工艺内容":
                    ReSelectGongyi();
                    break;
                case "进度存盘":
                    Main_SaveKM();
                    break;
                case "进度重演":
                    Main_ReadKM();
                    break;
                // After ChangeChosenMode, the item named "block" is relabelled from BChosened.
                // True shows the unfreeze label and false shows the freeze label, and the next
                // click matches whichever label is showing.
                case "系统冻结":
                case "系统解冻":
                    ChangeChosenMode();
                    if (BChosened) {
                        ((ToolStripMenuItem)Tool_Strip.Items["gongyi"]).DropDownItems["block"].Text = "系统解冻";
                    } else {
                        ((ToolStripMenuItem)Tool_Strip.Items["gongyi"]).DropDownItems["block"].Text = "系统冻结";
                    }

                    break;
                case "进入下一题":
                    {
                        // The dialog defaults to No (Button2). Only an explicit Yes moves on; No
                        // and Cancel both do nothing.
                        DialogResult result = MessageBox.Show("确定要进入下一道题?", "警告", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                        if (result == DialogResult.Yes) {
                            GotoNextExam();
                        }
                    }
                    break;
                case "提前交卷":
                    {
                        // The warning says the exam can be taken only once. As with the previous
                        // case, only Yes calls EndCurrentExam.
                        DialogResult result = MessageBox.Show("您确认要交卷吗？考试只能进行一次，不能重考！", "警告", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                        if (result == DialogResult.Yes) {
                            EndCurrentExam();
                        }
                    }
                    break;
                case "系统退出":
                    this.Close();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Runs only while command_cache is true, and clears it straight away, so each time it is
        /// set at most one intercepted key is acted on. The submenus are looked up by the Names set
        /// in InitHuaMian and its builders. If those names change, the lookups return null and the
        /// DropDownItems access below throws.
        /// </summary>
        protected virtual void Onkh_KeyIntercepted(KeyboardHook.KeyboardHookEventArgs e) {
            if (!command_cache) {
                return;
            }

            command_cache = false;

            ToolStripMenuItem tool_item_huamian = (ToolStripMenuItem)Tool_Strip.Items["huamian"];
            ToolStripMenuItem tool_item_liuchengtu = (ToolStripMenuItem)tool_item_huamian.DropDownItems["liuchengtu"];
            ToolStripMenuItem tool_item_kongzhizu = (ToolStripMenuItem)tool_item_huamian.DropDownItems["kongzhizu"];
            ToolStripMenuItem tool_item_qushi = (ToolStripMenuItem)tool_item_huamian.DropDownItems["qushi"];


            // Control+D1 to D9 pass the Tag of the n-th flow-chart item to OnCommand, which is the
            // same path as clicking that item. For example, Control+D3 needs at least three items
            // and otherwise reports that item 3 is not configured. The keys D1 to D9 map to
            // indices 0 to 8.
            switch (e.KeyName) {
                case "Control+D1":
                    if (tool_item_liuchengtu.DropDownItems.Count >= 1) {
                        OnCommand(tool_item_liuchengtu.DropDownItems[0].Tag.ToString());
                    } else {
                        ShowInfomation("信息", "第 1 项菜单未组态，命令执行失败！...");
                    }
                    break;
                case "Control+D2":
                    if (tool_item_liuchengtu.DropDownItems.Count >= 2) {
                        OnCommand(tool_item_liuchengtu.DropDownItems[1].Tag.ToString());
                    } else {
                        ShowInfomation("信息", "第 2 项菜单未组态，命令执行失败！...");
                    }
                    break;
                case "Control+D3":
                    if (tool_item_liuchengtu.DropDownItems.Count >= 3) {
                        OnCommand(tool_item_liuchengtu.DropDownItems[2].Tag.ToString());
                    } else {
                        ShowInfomation("信息", "第 3 项菜单未组态，命令执行失败！...");
                    }
                    break;
                case "Control+D4":
                    if (tool_item_liuchengtu.DropDownItems.Count >= 4) {
                        OnCommand(tool_item_liuchengtu.DropDownItems[3].Tag.ToString());
                    } else {
                        ShowInfomation("信息", "第 4 项菜单未组态，命令执行失败！...");
                    }
                    break;
                case "Control+D5":
                    if (tool_item_liuchengtu.DropDownItems.Count >= 5) {
                        OnCommand(tool_item_liuchengtu.DropDownItems[4].Tag.ToString());
                    } else {
                        ShowInfomation("信息", "第 5 项菜单未组态，命令执行失败！...");
                    }
                    break;
                case "Control+D6":
                    if (tool_item_liuchengtu.DropDownItems.Count >= 6) {
                        OnCommand(tool_item_liuchengtu.DropDownItems[5].Tag.ToString());
                    } else {
                        ShowInfomation("信息", "第 6 项菜单未组态，命令执行失败！...");
                    }
                    break;
                case "Control+D7":
                    if (tool_item_liuchengtu.DropDownItems.Count >= 7) {
                        OnCommand(tool_item_liuchengtu.DropDownItems[6].Tag.ToString());
                    } else {
                        ShowInfomation("信息", "第 7 项菜单未组态，命令执行失败！...");
                    }
                    break;
                case "Control+D8":
                    if (tool_item_liuchengtu.DropDownItems.Count >= 8) {
                        OnCommand(tool_item_liuchengtu.DropDownItems[7].Tag.ToString());
                    } else {
                        ShowInfomation("信息", "第 8 项菜单未组态，命令执行失败！...");
                    }
                    break;
                case "Control+D9":
                    if (tool_item_liuchengtu.DropDownItems.Count >= 9) {
                        OnCommand(tool_item_liuchengtu.DropDownItems[8].Tag.ToString());
                    } else {
                        ShowInfomation("信息", "第 9 项菜单未组态，命令执行失败！...");
                    }
                    break;
                // Shift+F1 to F8 call PerformClick on the n-th trend item, which raises
                // OnQuShi_Click with that item's Tag. A group number larger than the item count
                // reports that the trend group is not configured.
                case "Shift+F1":
                    if (tool_item_qushi.DropDownItems.Count >= 1) {
                        tool_item_qushi.DropDownItems[0].PerformClick();
                    } else {
                        ShowInfomation("信息", "趋势组 1 未组态，命令执行失败！...");
                    }
                    break;
                case "Shift+F2":
                    if (tool_item_qushi.DropDownItems.Count >= 2) {
                        tool_item_qushi.DropDownItems[1].PerformClick();
                    } else {
                        ShowInfomation("信息", "趋势组 2 未组态，命令执行失败！...");
                    }
                    break;
                case "Shift+F3":
                    if (tool_item_qushi.DropDownItems.Count >= 3) {
                        tool_item_qushi.DropDownItems[2].PerformClick();
                    } else {
                        ShowInfomation("信息", "趋势组 3 未组态，命令执行失败！...");
                    }
                    break;
                case "Shift+F4":
                    if (tool_item_qushi.DropDownItems.Count >= 4) {
                        tool_item_qushi.DropDownItems[3].PerformClick();
                    } else {
                        ShowInfomation("信息", "趋势组 4 未组态，命令执行失败！...");
                    }
                    break;
                case "Shift+F5":
                    if (tool_item_qushi.DropDownItems.Count >= 5) {
                        tool_item_qushi.DropDownItems[4].PerformClick();
                    } else {
                        ShowInfomation("信息", "趋势组 5 未组态，命令执行失败！...");
                    }
                    break;
                case "Shift+F6":
                    if (tool_item_qushi.DropDownItems.Count >= 6) {
                        tool_item_qushi.DropDownItems[5].PerformClick();
                    } else {
                        ShowInfomation("信息", "趋势组 6 未组态，命令执行失败！...");
                    }
                    break;
                case "Shift+F7":
                    if (tool_item_qushi.DropDownItems.Count >= 7) {
                        tool_item_qushi.DropDownItems[6].PerformClick();
                    } else {
                        ShowInfomation("信息", "趋势组 7 未组态，命令执行失败！...");
                    }
                    break;
                case "Shift+F8":
                    if (tool_item_qushi.DropDownItems.Count >= 8) {
                        tool_item_qushi.DropDownItems[7].PerformClick();
                    } else {
                        ShowInfomation("信息", "趋势组 8 未组态，命令执行失败！...");
                    }
                    break;




                // Only one hotkey picker exists at a time: any open one is hidden, closed and
                // cleared before the new one is built. Control+Q gives the picker the
                // control-group submenu, and it prompts for a group number.
                case "Control+Q":
                    if (m_hotkey != null) {
                        m_hotkey.Hide();
                        CloseFrm(m_hotkey);
                        m_hotkey = null;
                    }
                    m_hotkey = new FrmHotKeySelect("Control+Q", tool_item_kongzhizu, "切换到指定的控制组画面", "请输入控制组的编号：", "");
                    m_hotkey.Show();
                    break;
                // Control+W and Control+E are recognised but lead to no action.
                case "Control+W":

                    break;
                case "Control+E":
                    break;
                // Like Control+Q, but the picker is handed the trend submenu, so it selects a
                // trend group by number.
                case "Control+R":
                    if (m_hotkey != null) {
                        m_hotkey.Hide();
                        CloseFrm(m_hotkey);
                        m_hotkey = null;
                    }
                    m_hotkey = new FrmHotKeySelect("Control+R", tool_item_qushi, "切换到指定的趋势组画面", "请输入趋势组的编号：", "");
                    m_hotkey.Show();
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// Keeps a single information window: the previous m_frminfo is closed before the field is
        /// replaced and the new one is shown.
        /// </summary>
        private void ShowInfomation(string title, string str_text) {
            CloseFrm(m_frminfo);
            m_frminfo = new FrmInfomation(title, str_text);
            m_frminfo.Show();
        }

        //------------------------------------------------------------
        //  ³õÊ¼»¯»­Ãæ²Ëµ¥
        //------------------------------------------------------------
        protected virtual ToolStripMenuItem InitHuaMian() {
            // The submenu order is flow charts, control groups, trends, alarm, auxiliary. The
            // separator inserted at index 4 therefore sits between the alarm item and the
            // auxiliary item.
            ToolStripMenuItem itemHuaMian = new ToolStripMenuItem("画面", null);

            itemHuaMian.Name = "huamian";

            itemHuaMian.DropDownItems.Add(initliuchengtu());

            itemHuaMian.DropDownItems.Add(initkongzhizu());

            itemHuaMian.DropDownItems.Add(initqushi());

            itemHuaMian.DropDownItems.Add(new ToolStripMenuItem("报警画面", null, new EventHandler(OnBaoJing_Click), "baojing"));
            itemHuaMian.DropDownItems.Add(new ToolStripMenuItem("辅助界面", null, new EventHandler(OnFuZhu_Click), "fuzhu"));


            //²åÈë·Ö¸ôÏß
            int[] line = new int[] { 4};
            foreach (int item in line) {
                ToolStripSeparator itemLine = new ToolStripSeparator();
                itemHuaMian.DropDownItems.Insert(item, itemLine);
            }

            return itemHuaMian;
        }

        /// <summary>
        /// Reads env\huamiancaidan.anc as GB2312 in records of three lines: the label, then a tag
        /// that becomes both Name and Tag, then a third line that completes the record. A trailing
        /// record with fewer than three lines adds no item. A missing file leaves the submenu
        /// empty, and then every Control+digit hotkey reports "not configured".
        /// </summary>
        protected virtual ToolStripMenuItem initliuchengtu() {
            ToolStripMenuItem itemliuchengtu = new ToolStripMenuItem("流程图画面", null);
            itemliuchengtu.Name = "liuchengtu";

            // m_strWorkPath is joined by plain concatenation, so it must already end with a path
            // separator.
            string filename = m_strWorkPath + "env\\huamiancaidan.anc";
            if (File.Exists(filename)) {
                StringBuilder sb = new StringBuilder();
                using (StreamReader ob = new StreamReader(filename, Encoding.GetEncoding("GB2312"))) {
                    string str = "";
                    string _tagname = "";
                    string _text = "";

                    while ((str = ob.ReadLine()) != null) {
                        if ((_tagname = ob.ReadLine()) != null) {
                            if ((_text = ob.ReadLine()) != null) {
                                ToolStripMenuItem item = new ToolStripMenuItem(str, null, new EventHandler(OnHuaMian_Click));
                                item.Name = _tagname;
                                item.Tag = _tagname;
                                itemliuchengtu.DropDownItems.Add(item);
                            }
                        }
                    }
                }
            }

            return itemliuchengtu;
        }

        /// <summary>
        /// Loads env\cg\CGData.xml with XmlResolver set to null, so no external DTDs or entities
        /// are fetched. Each element directly under the root becomes one item, with its local name
        /// used as both label and Tag. Comments, text and other non-element children are skipped.
        /// </summary>
        protected virtual ToolStripMenuItem initkongzhizu() {
            ToolStripMenuItem itemkongzhizu = new ToolStripMenuItem("控制组画面", null);
            itemkongzhizu.Name = "kongzhizu";

            string filename = m_strWorkPath + "env\\cg\\CGData.xml";
            if (File.Exists(filename)) {
                XmlDocument myXML = new XmlDocument();
                myXML.XmlResolver = null;
                myXML.Load(filename);
                XmlNode root = myXML.DocumentElement;
                XmlNode categoru;
                string _text = "";
                for (categoru = root.FirstChild; categoru != null; categoru = categoru.NextSibling) {
                    if (categoru.NodeType != XmlNodeType.Element)
                        continue;
                    _text = categoru.LocalName;
                    ToolStripMenuItem item = new ToolStripMenuItem(_text, null, new EventHandler(OnKongZhiZu_Click));
                    item.Tag = _text;
                    itemkongzhizu.DropDownItems.Add(item);
                }
            }

            return itemkongzhizu;
        }

        /// <summary>
        /// Reads env\qushi.anc as GB2312 in two-line records: the label, then a tag used as Name
        /// and Tag. A final unpaired line is read but adds nothing. Item order here decides which
        /// Shift+F key reaches which trend group.
        /// </summary>
        protected virtual ToolStripMenuItem initqushi() {
            ToolStripMenuItem itemqushi = new ToolStripMenuItem("趋势画面", null);
            itemqushi.Name = "qushi";

            string filename = m_strWorkPath + "env\\qushi.anc";
            if (File.Exists(filename)) {
                StringBuilder sb = new StringBuilder();
                using (StreamReader ob = new StreamReader(filename, Encoding.GetEncoding("GB2312"))) {
                    string str = "";
                    string _tagname = "";

                    while ((str = ob.ReadLine()) != null) {
                        if ((_tagname = ob.ReadLine()) != null) {
                            ToolStripMenuItem item = new ToolStripMenuItem(str, null, new EventHandler(OnQuShi_Click));
                            item.Name = _tagname;
                            item.Tag = _tagname;
                            itemqushi.DropDownItems.Add(item);
                        }
                    }
                }
            }

            return itemqushi;

        }

        /// <summary>
        /// The Tag holds the tag line from huamiancaidan.anc and goes straight to OnCommand, the
        /// same route as the Control+digit hotkeys.
        /// </summary>
        protected virtual void OnHuaMian_Click(object obj, EventArgs e) {
            ToolStripDropDownItem item = (ToolStripDropDownItem)obj;
            string tagname = item.Tag.ToString();
            OnCommand(tagname);
        }

        /// <summary>
        /// The Tag holds the tag line from qushi.anc; it is reached both by a mouse click and by
        /// PerformClick from Shift+F keys.
        /// </summary>
        protected virtual void OnQuShi_Click(object obj, EventArgs e) {
            show_Qushi(((ToolStripItem)obj).Tag.ToString());
        }

        /// <summary>
        /// The Tag is the XML element name from CGData.xml, passed with the work path to ShowCGWin.
        /// </summary>
        protected virtual void OnKongZhiZu_Click(object obj, EventArgs e) {
            ShowCGWin(m_strWorkPath, ((ToolStripItem)obj).Tag.ToString());
        }

        protected virtual void OnBaoJing_Click(object obj, EventArgs e) {
            ShowFrmAlam();
        }

        /// <summary>
        /// A closed form is disposed, so the score-climbing window is rebuilt when it is null or
        /// disposed. An instance that is only hidden is reused.
        /// </summary>
        protected virtual void OnFuZhu_Click(object obj, EventArgs e) {
            //辅助界面：成绩爬坡图
            if (Frm_Climb == null || Frm_Climb.IsDisposed) {
                Frm_Climb = new IxreVio.Climbing.Frm_Climbing();
            }
            Frm_Climb.Show();
        }

        //-----------------------------------------------------------
        //  ³õÊ¼»¯ÉèÖÃ²Ëµ¥
        //-----------------------------------------------------------
        protected virtual ToolStripMenuItem initSheZhi() {
            // Same parallel-array pattern as the other fixed menus: each tag becomes the Name of
            // the item at the same position.
            ToolStripMenuItem iteminitSheZhi = new ToolStripMenuItem("设置", null);
            iteminitSheZhi.Name = "shezhi";
            //´´½¨²Ëµ¥
            string[] tagname = new string[] { "lianhe", "qushi", "baojing", "tishi", "fuzhu" };

            string[] text = new string[] { "联合操作模式", "趋势设置", "报警设置", "允许报警提示", "辅助界面设置"};

            int i = 0;
            foreach (string item in text) {
                iteminitSheZhi.DropDownItems.Add(new ToolStripMenuItem(item, null, new EventHandler(OnSheZhi_Click), tagname[i]));

                i++;
            }

            return iteminitSheZhi;
        }

        /// <summary>
        /// Of these entries, only the joint-operation item acts. It opens FrmUnion modally with the
        /// current union mode, server name and message handler; the other cases fall out with no
        /// action.
        /// </summary>
        protected virtual void OnSheZhi_Click(object obj, EventArgs e) {

            string text = ((ToolStripMenuItem)obj).Text;

            switch (text) {
                case "联合操作模式":
                    {
                        FrmUnion frmu = new FrmUnion();
                        frmu.ReceiveMessage += new NetWorkingLib.MessageReceiveHandler(event_ReceiveMessage);
                        frmu.m_unionmode = m_unionmode;
                        frmu.m_unionservername = m_unionservername;
                        frmu.ShowDialog();
                        break;
                    }
                case "趋势设置":
                    {
                        break;
                    }
                case "报警设置":
                    {
                        break;
                    }
                case "允许报警提示":
                    {
                        break;
                    }
                case "辅助界面设置":
                    {
                        break;
                    }
                default:
                    break;
            }
        }

        //------------------------------------------------------------
        //  ³õÊ¼»¯¹€ŸßŽúÖÐ3D²Ëµ¥
        //------------------------------------------------------------
        protected virtual ToolStripMenuItem initGongJu() {
            // Parallel arrays as elsewhere. Afterwards the item named "tishi" (automatic scoring
            // prompt) is turned into a check toggle that starts checked.
            ToolStripMenuItem itemGongJu = new ToolStripMenuItem("工具",null);
            itemGongJu.Name = "gongju";
            //´´½¨²Ëµ¥
            string[] tagname = new string[] { "duqu", "bianliang", "tongxun", "settimer", "panfen","tishi" };

            string[] text = new string[] { "读取监控系统数据", "变量监视", "通讯变量",
                                           "仿真时钟设置", "思考题判分", "评分自动提示"};

            int i = 0;
            foreach (string item in text) {
                itemGongJu.DropDownItems.Add(new ToolStripMenuItem(item, null, new EventHandler(OnGongJu_Click), tagname[i]));

                i++;
            }

            ToolStripMenuItem tool = (ToolStripMenuItem)itemGongJu.DropDownItems["tishi"];
            // With CheckOnClick, ToolStripMenuItem flips Checked before raising Click, so
            // OnGongJu_Click sees the new state.
            tool.CheckOnClick = true;
            tool.CheckState = CheckState.Checked;

            return itemGongJu;
        }

        /// <summary>
        /// Dispatches on the item's Text, so each label must match its case exactly.
        /// </summary>
        protected virtual void OnGongJu_Click(object obj, EventArgs e) {
            string text = ((ToolStripMenuItem)obj).Text;

            switch (text) {
                case "读取监控系统数据":
                    // 历史重现: the panel plays the monitoring system's history sheet into the points;
                    // the model tick drives it (hr_panel), and drops it once it is closed.
                    if (hr_panel == null)
                        hr_panel = new History_Review.HR_control_panel(m_pointlib);
                    // The panel is built only while hr_panel is null. Otherwise the existing
                    // instance is shown again.
                    hr_panel.Show();
                    break;
                case "变量监视":
                    show_vmlist();
                    break;
                case "通讯变量":
                    break;
                case "仿真时钟设置":
                    ShowSetClock();
                    break;
                // The main frame is unloaded before the thought-question scoring starts, with this
                // form passed in.
                case "思考题判分":
                    {
                        Unload_MainFrm();
                        SikaotiPanfen(this);
                        break;
                    }
                // TF's visibility follows the toggle's new checked state. If TF is null or
                // disposed, the method returns, but the check mark has still flipped, so it can
                // get out of step with the window.
                case "评分自动提示":
                    {
                        if (TF == null) {
                            return;
                        }
                        if (TF.IsDisposed) {
                            return;
                        }
                        ToolStripMenuItem item = (ToolStripMenuItem)obj;
                        if (item.Checked) {
                            TF.Visible = true;
                        } else {
                            TF.Visible = false;
                        }
                        break;
                    }
                default:
                    break;
            }
        }

        //-----------------------------------------------------------
        //  ³õÊ¼»¯°ïÖú²Ëµ¥
        //-----------------------------------------------------------
        protected virtual ToolStripMenuItem initBangZhu() {
            // Same parallel-array pattern; the handler dispatches on these labels.
            ToolStripMenuItem itemBangZhu = new ToolStripMenuItem("帮助", null);
            itemBangZhu.Name = "bangzhu";
            //´´½¨²Ëµ¥
            string[] tagname = new string[] { "zhuti", "chanpin", "jihuo", "guanyu" };

            string[] text = new string[] { "帮助主题", "产品反馈", "激活管理...", "关于" };

            int i = 0;
            foreach (string item in text) {
                itemBangZhu.DropDownItems.Add(new ToolStripMenuItem(item, null, new EventHandler(OnBangZhu_Click), tagname[i]));

                i++;
            }
            return itemBangZhu;
        }

        /// <summary>
        /// The feedback entry hands a mailto URI to Process.Start, which opens the system's default
        /// mail client. The other entries call their own dialogs.
        /// </summary>
        protected virtual void OnBangZhu_Click(object obj, EventArgs e) {
            string text = ((ToolStripMenuItem)obj).Text;

            switch (text) {
                case "帮助主题":
                    ShowHelp();
                    break;
                case "产品反馈":
                    Process.Start("mailto:support@vendor.example");
                    break;
                case "激活管理...":
                    ShowAcitveInfoDig();
                    break;
                case "关于":
                    ShowAbout();
                    break;
                default:
                    break;
            }

        }
        #endregion
    }

}
