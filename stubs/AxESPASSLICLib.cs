// Stand-in for the AxESPASSLICLib ActiveX wrapper (ESPassLic, the licence-file and dongle
// control). There is no dongle here and the licence file is not read: the control names the
// licence a plain dongle licence (type 0) with no user, and CheckDog reports that no key is
// plugged in, so the program runs in its demo mode.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace AxESPASSLICLib
{
    public class AxESPassLic : Control, ISupportInitialize
    {
        public AxHost.State OcxState { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public void LoadECS(string filename)
        {
        }

        /// <summary>
        /// 0: dongle licence, checked with CheckDog.
        /// </summary>
        public int GetECFType()
        {
            return 0;
        }

        public string GetUserName()
        {
            return "";
        }

        public int GetUseNumber()
        {
            return 0;
        }

        public string GetUserID()
        {
            return "";
        }

        public string GetProdcutID()
        {
            return "";
        }

        public bool FindUnit(string unitid)
        {
            return false;
        }

        /// <summary>
        /// 0 when the dongle is present and valid; here there is none.
        /// </summary>
        public int CheckDog()
        {
            return 1;
        }
    }
}
