/*
 * Turns one numeric key code from a hardware keypad into an action on the main form. The code is
 * first compared with every value in m_keydefines. An unknown code is logged and only arms
 * timer_ReLoadSerial, whose handler does the reloading. A known code is then matched name by name
 * inside the branch that key_id selects, so the same physical code can mean different things in
 * the CS3000, DeltaV and keypad layouts. A match either simulates keystrokes with SendKeys, calls
 * a form method, reads a configuration file under m_strWorkPath and passes a built request to
 * RefreshHistory, or runs command text from the "cmd" table in LCData for BUTTONn codes.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using Microsoft.DirectX.DirectSound;
using System.Text;
using System.Media;
using System.Timers;
using System.Data.OleDb;
using System.Xml;
using System.Xml.Xsl;
using System.Net.Sockets;
using Microsoft.Win32;
using System.IO.Ports;
using System.Resources;
using CGWindows;
using QSWindows;
using NetWorkingLib;
using ATLIB32Lib;
using DLLWinLib;
using VoiceChat;

namespace IxreVio
{
	public partial class FrmMain : 
		System.Windows.Forms.Form
	{
        /// <summary>
        /// Dispatches one code read from the serial keypad. The code must first equal some value in
        /// m_keydefines; only then is it matched by name within the layout chosen by key_id
        /// (CS3000_KEY, DELTAV_KEY or KEYPAD_KEY). The same name, such as "ENTER", "DOT" or a
        /// digit, can be looked up in any layout, so each branch compares against whatever value
        /// m_keydefines holds for that name.
        /// </summary>
        public void OnSerialKeyDown(ulong lkey)
        {          
            // Set only when lkey equals at least one defined value. The name-by-name branches
            // below never log or reload, so a code has to pass this test to be handled at all.
            bool isexit = false;

            // Linear scan over every entry, run on each key press before the branch lookups. An
            // empty m_keydefines leaves isexit false, so every code is logged and triggers a
            // reload.
            foreach (DictionaryEntry kv in m_keydefines)
            {
                // Only each entry's value is compared, never its name. A code that is defined
                // under any name, including a name used only by another layout or a BUTTONn entry,
                // passes this check. A string value such as "37" is parsed, and a boxed number is
                // converted.
                object obj = kv.Value;
                // Convert.ToUInt64 throws on a value that is not numeric or is out of the ulong
                // range, so one bad entry stops dispatch for every key scanned after it.
                if (lkey == Convert.ToUInt64(obj))
                {
                    // One equal value is enough here. Which name the code belongs to is worked out
                    // later by the switch, and that lookup can still find nothing in the current
                    // layout.
                    isexit = true;
                    // Stopping at the first match also means later entries are not converted for
                    // this code. A malformed value placed after the matching entry therefore
                    // cannot throw for it.
                    break;
                }
            }

            // An unknown code takes no other action. No keystroke reaches the focused window and
            // no form method is called.
            if (!isexit)
            {
                // The log line ends with the raw decimal code, for example "key = 4660". That
                // number can be compared with the values in m_keydefines to see which definition
                // is missing.
                writeLog("硬键盘错误，重新加载！ key = " + lkey);
                // The reload happens later, in the timer's handler, and not here. Each unknown
                // code logs once and sets Enabled again; setting it again while it is already
                // running has no further effect.
                timer_ReLoadSerial.Enabled = true;
            }
            else
            {
                // A key_id value that matches none of the three cases does nothing once the code
                // has passed the defined-value check.
                switch (key_id)
                {
                    // Every else-if below looks up and converts its table value again, so a code
                    // near the end of the chain, such as BEEP, is compared only after each earlier
                    // name has been converted. A name that is not in m_keydefines yields null,
                    // which Convert.ToUInt64 turns into 0, so it can only ever match a code of 0.
                    case ((int)INPUT_MODE.CS3000_KEY):
                        {                                   
                            // Branch order matters. The first name whose value equals lkey wins,
                            // so if two names share one value, the later name is never reached.
                            // Names with an empty body consume their code on purpose, so it never
                            // falls through to the BUTTON search.
                            if(lkey == Convert.ToUInt64( m_keydefines["SYSTEM"]))
                            {
                            }
                            else if(lkey == Convert.ToUInt64( m_keydefines["COPY"]))
                            {
                            }
                            else if(lkey == Convert.ToUInt64( m_keydefines["AUX"]))
                            {
                            }
                            else if(lkey == Convert.ToUInt64( m_keydefines["HELP"]))
                            {
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["ALAM"]))
                            {
                                // ALAM does no file or table work. It only calls ShowFrmAlam, and
                                // nothing else in the handler runs afterwards.
                                ShowFrmAlam();
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["CONTROL"]))
                            {

                                // Opens the first graphic page listed in CGData.xml. The page is
                                // the local name of the first child element of the root whose name
                                // is not empty.
                                string strFileName = m_strWorkPath+"env\\cg\\CGData.xml";

                                // When CGData.xml is absent, the key is ignored silently. Nothing
                                // is logged and no request is raised.
                                if (File.Exists(strFileName))
                                {
                                    // The document is loaded again on every CONTROL press, so an
                                    // edit to CGData.xml takes effect on the next press without
                                    // restarting the form.
                                    XmlDocument xmlDocument = new XmlDocument();
                                    // XmlDocument.Load throws on a file that is not well formed,
                                    // and nothing in this method catches it.
                                    xmlDocument.Load(strFileName);

                                    // Only the direct children of the root are examined. Elements
                                    // nested deeper are never reached, however the file is
                                    // organised.
                                    XmlNode rootNode = xmlDocument.DocumentElement;
                                    // Holds the name of the node currently being examined. It is
                                    // overwritten on every iteration before the test, so its
                                    // starting value never matters.
                                    String schemName="";

                                    // ChildNodes also holds comment and text nodes. Their
                                    // LocalName is "#comment" or "#text", which is not empty, so
                                    // only elements are taken.
                                    foreach (XmlNode childNode in rootNode.ChildNodes)
                                    {
                                        // For a child written as <pre:Boiler1 .../>, LocalName is
                                        // "Boiler1" without its namespace prefix, and that text
                                        // becomes the request message.
                                        schemName = childNode.LocalName;

                                      // An element's LocalName is never empty, so the NodeType
                                      // test decides on its own. A root with no child elements
                                      // sends nothing.
                                      if (schemName != String.Empty && childNode.NodeType == XmlNodeType.Element)
                                       {
                                            // A new argument object is built for every request,
                                            // and nothing from a received network message is
                                            // reused.
                                            NetWorkingLib.ReceiveMessageEventArgs msg 
                                                = new NetWorkingLib.ReceiveMessageEventArgs();

                                            // MSGTYPE.CG tells RefreshHistory which kind of
                                            // request this is. The XIMU, QUSHI and GRAPHY keys
                                            // build the same object but set XIMU2, QUSHI or XIANTU
                                            // instead.
                                            msg.MsgType = NetWorkingLib.MSGTYPE.CG;
                                            msg.Message=schemName;
                                            // Sender 0 and receiver -1 are the values every
                                            // locally raised request in this method uses when
                                            // calling RefreshHistory.
                                            msg.Send_Station=0;
                                            msg.Receiver_Station = -1;
                                            // The sender argument is null. RefreshHistory receives
                                            // the request as if it were a network message of type
                                            // CG.
                                            RefreshHistory(null,msg);
                                            // Only the first element child is ever sent, so the
                                            // order of the elements in CGData.xml decides which
                                            // page CONTROL opens.
                                            break;
                                        }
                                    }//end foreach
                                }//end if
                            }                
                            else if (lkey == Convert.ToUInt64(m_keydefines["XIMU"]))
                            {	
                                // point2.reg is read as text. A line reading exactly "P01" is
                                // followed by a count line and then that many entry lines, and
                                // only the first entry line is ever used.
                                string strFileName = m_strWorkPath+"run\\point2.reg";
                                // As with CGData.xml, a missing point2.reg makes XIMU do nothing
                                // and logs nothing.
                                if (File.Exists(strFileName))
                                {
                                    StringBuilder strb = new StringBuilder();
                                    // GB2312 makes the file's bytes decode correctly for the
                                    // Chinese text it may contain. Encoding.GetEncoding throws if
                                    // the code page is not available on the machine.
                                    StreamReader Reader = new StreamReader(strFileName, Encoding.GetEncoding("GB2312"));
                                    // The reader is created before try. If opening the file or
                                    // getting the code page throws, there is nothing to dispose,
                                    // and the exception leaves the handler because nothing here
                                    // catches it.
                                    try 
                                    {
                                        string str = "";
                                        // Receives the count line that follows the marker.
                                        string str_temp = "";
                                        // Receives the entry lines that follow the count. Only the
                                        // first of them is ever used.
                                        string str_temp1 = "";
                                        // Lines before the "P01" marker are skipped. If there is
                                        // no marker, nothing is sent.
                                        while ((str = Reader.ReadLine()) != null)
                                        {
                                            // ReadLine strips the line ending, so "P01" followed
                                            // by CR LF matches. " P01", "p01" and "P01 " do not,
                                            // because the comparison is exact and case sensitive.
                                            if (str == "P01")
                                            {
                                                // If the file ends right after the marker, ReadLine
                                                // returns null, the block is skipped, and the outer
                                                // loop ends on its next read.
                                                if ((str_temp = Reader.ReadLine()) != null)
                                                {
                                                    // The line after "P01" must be an integer.
                                                    // Convert.ToInt32 throws on other text. A count of 0
                                                    // or less skips the entries, and the scan carries on
                                                    // for a later "P01".
                                                    int icount = Convert.ToInt32(str_temp);
                                                    // Example: the lines "P01", "3", "TAG_A", "TAG_B",
                                                    // "TAG_C" send only "TAG_A". The two remaining entry
                                                    // lines are never read because the handler returns
                                                    // first.
                                                    for (int j = 0; j < icount; j++)
                                                    {
                                                        // An empty entry line is not null, so it is sent as
                                                        // an empty message. If the file ends before the
                                                        // first entry, each later iteration reads null
                                                        // again, and the loop stops once j reaches icount.
                                                        if ((str_temp1 = Reader.ReadLine()) != null)
                                                        {                                                                                                     
                                                            // The return exits the whole handler, not just the
                                                            // loop. The finally block still runs and disposes
                                                            // the reader.
                                                            NetWorkingLib.ReceiveMessageEventArgs msg =
                                                                new NetWorkingLib.ReceiveMessageEventArgs();

                                                            // XIMU2 is the request type that RefreshHistory
                                                            // receives for this key. The sender and receiver
                                                            // values are the same as in the CONTROL request.
                                                            msg.MsgType = NetWorkingLib.MSGTYPE.XIMU2;
                                                            msg.Message = str_temp1;
                                                            msg.Send_Station = 0;
                                                            msg.Receiver_Station = -1;
                                                            RefreshHistory(null, msg);
                                                            return;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    finally
                                    {
                                        // Keeping Dispose in finally closes the file on the early
                                        // return above and also when Convert.ToInt32 throws on a
                                        // count line that is not a number.
                                        if (Reader != null)
                                        {
                                            Reader.Dispose();
                                        }
                                    }
                                }
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["QUSHI"]))
                            {	
                                // qushi.anc is read as pairs of lines, a name line followed by a
                                // value line. The value of the first pair whose name line is not
                                // empty is sent as the trend request. A trailing line without a
                                // partner is ignored.
                                string strFileName = m_strWorkPath + "env\\qushi.anc";
                                // A missing qushi.anc leaves QUSHI with no effect.
                                if (File.Exists(strFileName))
                                {
                                    StringBuilder strb = new StringBuilder();
                                    StreamReader Reader = new StreamReader(strFileName, Encoding.GetEncoding("GB2312"));
                                    try
                                    {
                                        // Holds the name line of the current pair.
                                        string str = "";
                                        // Holds the value line of the current pair. This is the
                                        // text that gets sent.
                                        string str_temp = "";
                                        
                                        // Example: the lines "", "skip", "Boiler", "T101" send
                                        // "T101". The first pair is passed over because its name
                                        // line is empty.
                                        while ((str = Reader.ReadLine()) != null)
                                        {
                                            // This second read consumes the partner line. Pairs
                                            // therefore always start on odd lines (1, 3, 5, ...),
                                            // and one missing line shifts every later pair.
                                            if ((str_temp = Reader.ReadLine()) != null)
                                            {
                                                // A name line made only of spaces is not empty, so
                                                // it counts as a match and its value line is sent.
                                                if (str != string.Empty)
                                                {

                                                    NetWorkingLib.ReceiveMessageEventArgs msg =
                                                        new NetWorkingLib.ReceiveMessageEventArgs();

                                                    msg.MsgType = NetWorkingLib.MSGTYPE.QUSHI;
                                                    // The second line of the pair is sent, not the name
                                                    // line that was tested for being empty.
                                                    msg.Message = str_temp;
                                                    msg.Send_Station = 0;
                                                    msg.Receiver_Station = -1;
                                                    RefreshHistory(null, msg);
                                                    // The break ends the scan after the first request.
                                                    // The finally block below still runs and disposes
                                                    // the reader.
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    finally
                                    {
                                        if (Reader != null)
                                        {
                                            Reader.Dispose();
                                        }
                                    }
                                }
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["GRAPHY"]))
                            {	
                                // huamiancaidan.anc is read as groups of three lines. The second
                                // line of the first group whose first line is not empty is sent as
                                // the graphic page. An incomplete last group is ignored.
                                string strFileName = m_strWorkPath + "env\\huamiancaidan.anc";
                                // A missing huamiancaidan.anc makes GRAPHY do nothing.
                                if (File.Exists(strFileName))
                                {
                                    StringBuilder strb = new StringBuilder();
                                    StreamReader Reader = new StreamReader(strFileName, Encoding.GetEncoding("GB2312"));
                                    try
                                    {
                                        // Holds the first line of each group. Only that line is
                                        // tested.
                                        string str = "";
                                        // Holds the second line of each group. This line becomes
                                        // the page name that is sent.
                                        string str_temp = "";
                                        string str_temp1 = "";
                                        // Example: the lines "Main", "PAGE_01", "x", "Aux",
                                        // "PAGE_02", "y" send "PAGE_01". A file holding only
                                        // "Main" and "PAGE_01" sends nothing, because the third
                                        // read returns null.
                                        while ((str = Reader.ReadLine()) != null)
                                        {
                                            if ((str_temp = Reader.ReadLine()) != null)
                                            {
                                                // The third line of each group is read only to keep
                                                // the three-line framing and is never used.
                                                if ((str_temp1 = Reader.ReadLine()) != null)
                                                {
                                                    // An empty first line skips its whole group of three
                                                    // lines. The next read of the while loop then starts
                                                    // at the following group.
                                                    if (str != string.Empty)
                                                    {

                                                        NetWorkingLib.ReceiveMessageEventArgs msg =
                                                            new NetWorkingLib.ReceiveMessageEventArgs();

                                                        // XIANTU is the request type that RefreshHistory
                                                        // receives for this key.
                                                        msg.MsgType = NetWorkingLib.MSGTYPE.XIANTU;
                                                        msg.Message = str_temp;
                                                        msg.Send_Station = 0;
                                                        msg.Receiver_Station = -1;
                                                        RefreshHistory(null, msg);
                                                        // Stops at the first qualifying group. The finally
                                                        // block below still disposes the reader.
                                                        break;

                                                    }
                                                }

                                            }
                                        }
                                    }
                                    finally
                                    {
                                        if (Reader != null)
                                        {
                                            Reader.Dispose();
                                        }
                                    }
                                }
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["NAVIGATE"]))
                            {
                                // NAVIGATE, PRE, UP and NEXT each call one form method without
                                // arguments. The key code itself is never passed on.
                                ShowFrmList();
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["PRE"]))
                            {
                               MoveToPreView();
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["UP"]))
                            {
                                // In this layout UP is a view command. The arrow keys use the
                                // separate names ARROWUP to ARROWRIGHT, while the DeltaV layout
                                // uses UP for the arrow key.
                                MoveToUpView();
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["NEXT"]))
                            {
                                MoveToNextView();
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["OVERVIEW"]))
                            {
                                // bm.eso names the overview file on its first line. The last four
                                // characters of that line are dropped and ".eso" is added back.
                                // For example, "boiler.eso" becomes "boiler", which opens
                                // env\eso\boiler.eso.
                                string strFileName = m_strWorkPath + "env\\eso\\bm.eso";
                                // A missing bm.eso makes OVERVIEW do nothing.
                                if (File.Exists(strFileName))
                                {
                                    StringBuilder strb = new StringBuilder();
                                    StreamReader Reader = new StreamReader(strFileName, Encoding.GetEncoding("GB2312"));
                                    try
                                    {
                                        string str = "";
                                      
                                        // Rebuilt from the first line of the file. It is the name
                                        // that goes between env\eso\ and .eso.
                                        string filename1 = "";
                                       
                                        // The break at the end means the body runs at most once.
                                        // The loop only guards against an empty file, where
                                        // ReadLine returns null at once and nothing is opened.
                                        while ((str = Reader.ReadLine()) != null)
                                        {
                                            filename1 = "";
                                            // This assumes the line ends in a four-character
                                            // extension. A line of four characters or fewer
                                            // produces an empty name, so showoverview receives
                                            // "env\eso\.eso".
                                            for (int i = 0; i < str.Length - 4; i++)
                                            {
                                                filename1 = filename1 + str[i];
                                            }
                                            
                                           // The path is passed as m_strWorkPath followed by
                                           // env\eso\. What happens when that file does not exist
                                           // is left to showoverview.
                                           showoverview(m_strWorkPath + "env\\eso\\"+filename1+".eso");
                                            // Only the first line is read, even when it is empty.
                                            break;
                                        }
                                    }
                                    finally
                                    {
                                        if (Reader != null)
                                        {
                                            // Runs after showoverview returns or throws, so bm.eso
                                            // is never left open by this branch.
                                            Reader.Dispose();
                                        }
                                    }
                                }
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["CAPSLOCK"]))
                            {
                                // SendKeys sends to the window that currently has focus, which is
                                // not necessarily this form, so the simulated keys go wherever the
                                // operator last focused.
                                SendKeys.Send("{CAPSLOCK}");                
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["Q"]))
                            {
                                // A letter inside braces is typed as that literal key. Every
                                // letter name in this layout sends the letter that matches its
                                // table name.
                                SendKeys.Send("{Q}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["W"]))
                            {
                                SendKeys.Send("{W}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["E"]))
                            {
                                SendKeys.Send("{E}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["R"]))
                            {
                                SendKeys.Send("{R}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["T"]))
                            {
                                SendKeys.Send("{T}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["Y"]))
                            {
                                SendKeys.Send("{Y}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["U"]))
                            {
                                SendKeys.Send("{U}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["I"]))
                            {
                                SendKeys.Send("{I}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["O"]))
                            {
                                SendKeys.Send("{O}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["P"]))
                            {
                                SendKeys.Send("{P}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["A"]))
                            {
                                SendKeys.Send("{A}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["S"]))
                            {
                                SendKeys.Send("{S}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["D"]))
                            {
                                SendKeys.Send("{D}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["F"]))
                            {
                                SendKeys.Send("{F}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["G"]))
                            {
                                SendKeys.Send("{G}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["H"]))
                            {
                                SendKeys.Send("{H}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["J"]))
                            {
                                SendKeys.Send("{J}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["K"]))
                            {
                                SendKeys.Send("{K}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["L"]))
                            {
                                SendKeys.Send("{L}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["Z"]))
                            {
                                SendKeys.Send("{Z}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["X"]))
                            {
                                SendKeys.Send("{X}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["C"]))
                            {
                                SendKeys.Send("{C}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["V"]))
                            {
                                SendKeys.Send("{V}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["B"]))
                            {
                                SendKeys.Send("{B}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["N"]))
                            {
                                SendKeys.Send("{N}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["M"]))
                            {
                                SendKeys.Send("{M}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["1"]))
                            {
                                // Digits are sent in braces here, while the keypad layout sends
                                // them without braces. Digits have no special meaning to SendKeys,
                                // so both forms type the same digit.
                                SendKeys.Send("{1}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["2"]))
                            {
                                SendKeys.Send("{2}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["3"]))
                            {
                                SendKeys.Send("{3}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["4"]))
                            {
                                SendKeys.Send("{4}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["5"]))
                            {
                                SendKeys.Send("{5}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["6"]))
                            {
                                SendKeys.Send("{6}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["7"]))
                            {
                                SendKeys.Send("{7}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["8"]))
                            {
                                SendKeys.Send("{8}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["9"]))
                            {
                                SendKeys.Send("{9}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["0"]))
                            {
                                SendKeys.Send("{0}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["DOT"]))
                            {
                                // "." is not a special character for SendKeys. The braces only
                                // keep this line in the same form as the others, and one period is
                                // typed.
                                SendKeys.Send("{.}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["BACKSPACE"]))
                            {
                                // BACKSPACE and DEL inside braces are SendKeys key names. They
                                // press the key instead of typing the word.
                                SendKeys.Send("{BACKSPACE}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["DEL"]))
                            {
                                SendKeys.Send("{DEL}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["ENTER"]))
                            {
                                // {ENTER} presses the Enter key. Four names in this layout end up
                                // here or send the same key.
                                SendKeys.Send("{ENTER}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["NAME"]))
                            {
                                // NAME opens the input form instead of sending a key.
                                ShowFrmInput();
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["SPACE"]))
                            {
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["ARROWUP"]))
                            {
                                // ARROWUP sends the up arrow key. The UP name earlier in this
                                // layout runs MoveToUpView instead, so the two must keep different
                                // codes.
                                SendKeys.Send("{UP}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["ARROWDOWN"]))
                            {
                                SendKeys.Send("{DOWN}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["ARROWLEFT"]))
                            {
                                SendKeys.Send("{LEFT}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["ARROWRIGHT"]))
                            {
                                SendKeys.Send("{RIGHT}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["RETURN2"]))
                            {
                                // RETURN2, ENTER2 and RETURN all send the same Enter key as ENTER.
                                SendKeys.Send("{ENTER}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["ENTER2"]))
                            {
                                SendKeys.Send("{ENTER}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["RETURN"]))
                            {
                                SendKeys.Send("{ENTER}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["BEEP"]))
                            {
                                // In this layout BEEP acknowledges the current alarms, the same
                                // action as ACK in the DeltaV layout.
                                ConfirmCurAlams();
                            }
                            else
                            {
                                // Any code not matched by name is looked up as BUTTON1 to
                                // BUTTONkey_max. BUTTONi corresponds to row i-1 of the "cmd"
                                // table; for example, BUTTON3 reads row 2.
                                for (uint i = 1; i <= key_max; i++)
                                {
                                    // A missing BUTTONi entry gives null from the Hashtable, and
                                    // Convert.ToUInt64(null) returns 0, so a key code of 0 matches
                                    // the first missing button number.
                                    if (lkey == Convert.ToUInt64(m_keydefines["BUTTON" + i.ToString() ]))
                                    {
                                        // i is a uint starting at 1. After the cast, index is the
                                        // 1-based button number, used first for the count check
                                        // and then, minus one, as the row index. The "cmd" table
                                        // must exist in LCData whenever a button code reaches this
                                        // point.
                                        int index = (int)i;
                                        // A button numbered past the table's row count has no
                                        // command. The loop then goes on checking higher numbers
                                        // instead of stopping.
                                        if (index <= LCData.Tables["cmd"].Rows.Count)
                                        {
                                            // The command text comes from the "按钮命令" column of the
                                            // matching row.
                                            string strCmd = LCData.Tables["cmd"].Rows[index-1]["按钮命令"].ToString();
                                            // A DBNull cell turns into an empty string through
                                            // ToString. A row whose command cell is empty or null
                                            // therefore runs nothing, but it still ends the
                                            // search.
                                            if (strCmd != string.Empty)
                                            {
                                                // In this layout a button's command runs through
                                                // OnCommand. The other two layouts pass it to OnKeyboardCommand as
                                                // a key name instead.
                                                OnCommand(strCmd);
                                            }
                                            // The search stops at the first button whose row
                                            // exists, even when its command is empty.
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        // Leaves the switch after the CS3000 branch. The handler has nothing after
                        // the switch, so it returns here.
                        break;
                    // In the DeltaV layout, most function keys are passed by name to OnKeyboardCommand. Names
                    // with an empty body accept the key and do nothing.
                    case ((int)INPUT_MODE.DELTAV_KEY):
                        {
                            // Each string passed below matches the table name that was tested,
                            // such as "GROUP", or "UNIT TREND" with its space. OnKeyboardCommand
                            // therefore receives this layout's own key names.
                            if(lkey == Convert.ToUInt64( m_keydefines["GROUP"]))
                            {
                                
                                OnKeyboardCommand("GROUP");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["DETAIL"]))
                            {
                                // DETAIL follows the same pattern: the name is looked up for its
                                // code and then passed unchanged as the command.
                                OnKeyboardCommand("DETAIL");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["UNIT TREND"]))
                            {
                                OnKeyboardCommand("UNIT TREND");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["TREND"]))
                            {
                                // TREND and UNIT TREND are separate names with separate codes.
                                // Each passes its own string, so the receiver can tell them apart.
                                OnKeyboardCommand("TREND");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["GOTO"]))
                            {
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["SCHEM"]))
                            {
                                // SCHEM is passed by name like the other display keys. It does not
                                // read CGData.xml the way CONTROL does in the CS3000 layout.
                                OnKeyboardCommand("SCHEM");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["HELP"]))
                            {
                                // HELP shows the help screen here, while in the CS3000 layout the
                                // HELP key does nothing.
                                ShowHelp();
                            }
                            else if(lkey == Convert.ToUInt64( m_keydefines["HOUR AVG"]))
                            {
                            }
                            else if(lkey == Convert.ToUInt64( m_keydefines["PRIOR DISP"]))
                            {
                                // PRIOR DISP is forwarded by name. Next to it, ASSOC DISP and HOUR
                                // AVG have empty bodies and only absorb their codes.
                                OnKeyboardCommand("PRIOR DISP");
                            }
                            else if(lkey == Convert.ToUInt64( m_keydefines["ASSOC DISP"]))
                            {
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["DISP BACK"]))
                            {
                                OnKeyboardCommand("DISP BACK");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["PAGE BACK"]))
                            {
                                // PAGE BACK and PAGE FWD are forwarded as two separate commands
                                // with the same spelling as their table names.
                                OnKeyboardCommand("PAGE BACK");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["PAGE FWD"]))
                            {
                                OnKeyboardCommand("PAGE FWD");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["ENTER"]))
                            {
                                // ENTER uses the same table name as in the other two layouts. If
                                // m_keydefines holds one value for it, that code means Enter in
                                // all three layouts.
                                SendKeys.Send("{ENTER}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["ACK"]))
                            {
                                // ACK calls the same alarm acknowledgement that BEEP calls in the
                                // CS3000 layout.
                                ConfirmCurAlams();
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["SIL"]))
                            {
                            }
                            else if(lkey == Convert.ToUInt64( m_keydefines["MSG SUMM"]))
                            {
                            }
                            else if(lkey == Convert.ToUInt64( m_keydefines["ALM SUMM"]))
                            {
                            }
                            else if(lkey == Convert.ToUInt64( m_keydefines["ALM ANNC"]))
                            {
                            }
                            else if(lkey == Convert.ToUInt64( m_keydefines["MSC CONF"]))
                            {
                            }
                            else if(lkey == Convert.ToUInt64( m_keydefines["MSG CLEA"]))
                            {
                            }
                            else if(lkey == Convert.ToUInt64( m_keydefines["UNIT ALM SUMM"]))
                            {
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["MAN"]))
                            {
                                // MAN, AUTO, SP and OUT pass their names to OnKeyboardCommand,
                                // just like the display keys. Nothing else happens here.
                                OnKeyboardCommand("MAN");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["AUTO"]))
                            {
                                OnKeyboardCommand("AUTO");
                            }
                            else if(lkey == Convert.ToUInt64( m_keydefines["NORM"]))
                            {
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["SP"]))
                            {
                                // SP is also tested further down with an empty body. That later
                                // test can never match because this one catches the code first.
                                OnKeyboardCommand("SP");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["OUT"]))
                            {
                                // OUT is forwarded by name. INS, DES, INB, DDEB, CLR ENTE and
                                // SELECT below have empty bodies and only absorb their codes.
                                OnKeyboardCommand("OUT");
                            }
                            else if(lkey == Convert.ToUInt64( m_keydefines["INS"]))
                            {
                            }
                            else if(lkey == Convert.ToUInt64( m_keydefines["DES"]))
                            {
                            }
                            else if(lkey == Convert.ToUInt64( m_keydefines["INB"]))
                            {
                            }
                            else if(lkey == Convert.ToUInt64( m_keydefines["DDEB"]))
                            {
                            }
                            else if(lkey == Convert.ToUInt64( m_keydefines["CLR ENTE"]))
                            {
                            }
                            else if(lkey == Convert.ToUInt64( m_keydefines["SELECT"]))
                            {
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["UP"]))
                            {
                                // In this layout UP, DOWN, LEFT and RIGHT are the arrow keys. In
                                // the CS3000 layout UP changes the view and the arrows have their
                                // own names.
                                SendKeys.Send("{UP}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["DOWN"]))
                            {
                                SendKeys.Send("{DOWN}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["LEFT"]))
                            {
                                SendKeys.Send("{LEFT}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["RIGHT"]))
                            {
                                SendKeys.Send("{RIGHT}");
                            }
                            else if(lkey == Convert.ToUInt64( m_keydefines["SP"]))
                            {
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["BACK SP"]))
                            {
                                // BACK SP, with a space, is this layout's name for Backspace. The
                                // CS3000 layout uses BACKSPACE and the keypad layout uses CE.
                                SendKeys.Send("{BACKSPACE}");
                            }
                            else if(lkey == Convert.ToUInt64( m_keydefines["ALPHA"]))
                            {
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["A"]))
                            {
                                // Letters are tested in A to Z order here, but in keyboard-row
                                // order in the CS3000 layout. The order only matters if two names
                                // share one value.
                                SendKeys.Send("{A}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["B"]))
                            {
                                SendKeys.Send("{B}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["C"]))
                            {
                                SendKeys.Send("{C}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["D"]))
                            {
                                SendKeys.Send("{D}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["E"]))
                            {
                                SendKeys.Send("{E}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["F"]))
                            {
                                SendKeys.Send("{F}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["G"]))
                            {
                                SendKeys.Send("{G}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["H"]))
                            {
                                SendKeys.Send("{H}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["I"]))
                            {
                                SendKeys.Send("{I}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["J"]))
                            {
                                SendKeys.Send("{J}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["K"]))
                            {
                                SendKeys.Send("{K}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["L"]))
                            {
                                SendKeys.Send("{L}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["M"]))
                            {
                                SendKeys.Send("{M}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["N"]))
                            {
                                SendKeys.Send("{N}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["O"]))
                            {
                                SendKeys.Send("{O}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["P"]))
                            {
                                SendKeys.Send("{P}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["Q"]))
                            {
                                SendKeys.Send("{Q}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["R"]))
                            {
                                SendKeys.Send("{R}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["S"]))
                            {
                                SendKeys.Send("{S}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["T"]))
                            {
                                SendKeys.Send("{T}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["U"]))
                            {
                                SendKeys.Send("{U}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["V"]))
                            {
                                SendKeys.Send("{V}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["W"]))
                            {
                                SendKeys.Send("{W}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["X"]))
                            {
                                SendKeys.Send("{X}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["Y"]))
                            {
                                SendKeys.Send("{Y}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["Z"]))
                            {
                                SendKeys.Send("{Z}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["0"]))
                            {
                                // The digits are tested from 0 to 9 here, while the CS3000 layout
                                // tests 1 to 9 and then 0. Each sends the digit named by its table
                                // key.
                                SendKeys.Send("{0}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["1"]))
                            {
                                SendKeys.Send("{1}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["2"]))
                            {
                                SendKeys.Send("{2}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["3"]))
                            {
                                SendKeys.Send("{3}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["4"]))
                            {
                                SendKeys.Send("{4}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["5"]))
                            {
                                SendKeys.Send("{5}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["6"]))
                            {
                                SendKeys.Send("{6}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["7"]))
                            {
                                SendKeys.Send("{7}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["8"]))
                            {
                                SendKeys.Send("{8}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["9"]))
                            {
                                SendKeys.Send("{9}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["!"]))
                            {
                                // Each character is wrapped in braces, for example "{!}", so
                                // SendKeys treats SendKeys special characters such as + as literal
                                // keys rather than modifiers.
                                SendKeys.Send("{!}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["\""]))
                            {
                                // The C# string "{\"}" is the three characters {"}, so SendKeys
                                // sends one double-quote key.
                                SendKeys.Send("{\"}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["\\"]))
                            {
                                // The C# literal "{\\}" is the three characters {\}, so one
                                // backslash key is typed.
                                SendKeys.Send("{\\}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["$"]))
                            {
                                // $ has no special meaning to SendKeys. The braces keep all the
                                // punctuation lines in the same form.
                                SendKeys.Send("{$}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["="]))
                            {
                                SendKeys.Send("{=}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["&"]))
                            {
                                // & is typed as a literal ampersand.
                                SendKeys.Send("{&}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["*"]))
                            {
                                // * is typed as a literal asterisk inside braces. The keypad
                                // layout has no name for it.
                                SendKeys.Send("{*}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["<"]))
                            {
                                SendKeys.Send("{<}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines[">"]))
                            {
                                SendKeys.Send("{>}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["?"]))
                            {
                                // ? is typed as a literal question mark.
                                SendKeys.Send("{?}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["+"]))
                            {
                                // Without braces, + would mean Shift in SendKeys. Inside braces it
                                // types a plus sign. The keypad layout sends {ADD} for the same
                                // table name.
                                SendKeys.Send("{+}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["-"]))
                            {
                                // The minus sign is typed here as a character, while the keypad
                                // layout sends {SUBTRACT} for the same name.
                                SendKeys.Send("{-}");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["DOT"]))
                            {
                                // DOT is tested last among the named keys. Its body is identical
                                // to the DOT handling in the other two layouts.
                                SendKeys.Send("{.}");
                            }
                            else
                            {
                                // This button lookup works the same way as the one in the CS3000
                                // layout, but the command text is passed to OnKeyboardCommand.
                                for (uint i = 1; i <= key_max; i++)
                                {
                                    // BUTTONn names are tried only after every named key above has
                                    // failed. A BUTTON code equal to a named key's value is
                                    // therefore caught by the name and never runs its command.
                                    if (lkey == Convert.ToUInt64(m_keydefines["BUTTON" + i.ToString() ]))
                                    {
                                        int index = (int)i;
                                        // A button number above the row count is skipped. For
                                        // example, BUTTON9 with a seven-row table is ignored, and
                                        // the search continues with BUTTON10.
                                        if (index <= LCData.Tables["cmd"].Rows.Count)
                                        {
                                            string strCmd = LCData.Tables["cmd"].Rows[index-1]["按钮命令"].ToString();
                                            if (strCmd != string.Empty)
                                            {
                                                // The row text follows the same path as the strings
                                                // of the named keys above. A row holding, for
                                                // example, "TREND" acts like the TREND key.
                                                OnKeyboardCommand(strCmd);
                                            }
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        // Leaves the switch after the DeltaV branch.
                        break;
                    // In the numeric keypad layout, digits are sent as digit keys. The
                    // minus and plus keys are sent as the keypad's SUBTRACT and ADD rather than as
                    // characters.
                    case ((int)INPUT_MODE.KEYPAD_KEY):
                        {
                            // CE sends the same Backspace key as BACKSPACE in the CS3000 layout
                            // and BACK SP in the DeltaV layout.
                            if (lkey == Convert.ToUInt64(m_keydefines["CE"]))
                            {
                                // CE clears one character by sending Backspace.
                                SendKeys.Send("{BACKSPACE}"); 
                            }
                            else if(lkey == Convert.ToUInt64( m_keydefines["NUM LOCK"]))
                            {
                                // NUMLOCK is sent as a real key press, so it toggles the Num Lock
                                // state for the whole keyboard input, not only for this form.
                                SendKeys.Send("{NUMLOCK}");  
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["-"]))
                            {
                                // In SendKeys, {SUBTRACT} and {ADD} name the numeric keypad's
                                // minus and plus keys, not the main-row characters.
                                SendKeys.Send("{SUBTRACT}");  
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["+"]))
                            {
                                SendKeys.Send("{ADD}");  
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["ENTER"]))
                            {
                                // ENTER uses the shared table name here as well, so the same code
                                // can mean Enter in every layout.
                                SendKeys.Send("{ENTER}");  
                            }
                            else if(lkey == Convert.ToUInt64( m_keydefines["SIL"]))
                            {
                            }
                            else if(lkey == Convert.ToUInt64( m_keydefines["ALM ANNC"]))
                            {
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["DOT"]))
                            {
                                // DOT sends a period here too. The numeric keypad's decimal key is
                                // not used.
                                SendKeys.Send("{.}"); 
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["0"]))
                            {
                                // SendKeys has no keypad digit keys ("{NumPad0}" is rejected), so
                                // the keypad digits type the plain digits.
                                SendKeys.Send("0");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["1"]))
                            {
                                // Digits have no special SendKeys meaning, so they are sent
                                // without braces, unlike in the other two layouts.
                                SendKeys.Send("1"); 
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["2"]))
                            {
                                SendKeys.Send("2");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["3"]))
                            {
                                SendKeys.Send("3");
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["4"]))
                            {
                                SendKeys.Send("4"); 
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["5"]))
                            {
                                SendKeys.Send("5"); 
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["6"]))
                            {
                                SendKeys.Send("6"); 
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["7"]))
                            {
                                SendKeys.Send("7"); 
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["8"]))
                            {
                                SendKeys.Send("8"); 
                            }
                            else if (lkey == Convert.ToUInt64(m_keydefines["9"]))
                            {
                                SendKeys.Send("9"); 
                            }
                            else
                            {
                                // This button lookup works the same way as in the DeltaV layout.
                                // An unmatched code with no BUTTON match does nothing.
                                for (uint i = 1; i <= key_max; i++)
                                {
                                    // This runs the same search as the other layouts. The first
                                    // BUTTONi whose value equals lkey and whose row exists is
                                    // used, and any later button numbers are never examined.
                                    if (lkey == Convert.ToUInt64(m_keydefines["BUTTON" + i.ToString() ]))
                                    {
                                        int index = (int)i;
                                        if (index <= LCData.Tables["cmd"].Rows.Count)
                                        {
                                            // The row index is i-1, so BUTTON1 reads the first row
                                            // of "cmd". Empty or DBNull command text runs nothing.
                                            string strCmd = LCData.Tables["cmd"].Rows[index-1]["按钮命令"].ToString();
                                            if (strCmd != string.Empty)
                                            {
                                                // As in the DeltaV layout, the command text goes to
                                                // OnKeyboardCommand and not to OnCommand.
                                                OnKeyboardCommand(strCmd);
                                            }
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        // Leaves the switch after the keypad branch. A code that matched a value
                        // in the first check but no name here ends with no action and no log
                        // entry.
                        break;
                }               
            }
			
        }
	}

}
