// Stand-in for the AxESTDCVIEWLib ActiveX wrapper (ESTDCView, the TDC key panel under a
// process page). A plain empty panel that holds the point library it was handed.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ATLIB32Lib;

namespace AxESTDCVIEWLib
{
    public class AxESTDCView : Control, ISupportInitialize
    {
        private IATLib m_pointlib = null;

        public AxHost.State OcxState { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public void GetATlib(IATLib pointlib)
        {
            m_pointlib = pointlib;
        }
    }
}
