using System;
using System.Windows.Forms;

namespace IxreVio
{
    /// <summary>
    /// Base of the station's child windows (displays, faceplates, overview, notices). It keeps the
    /// close flag and a close timer for the subclasses, and reports its opening and closing to the
    /// main window (FrmMain.InitGDEParent binds the two handlers to the count of open displays).
    /// </summary>
    public class FrmParent : Form
    {
        /// <summary>
        /// Display times for FrmInfomation's third constructor argument, in seconds: a notice the
        /// user should read (MODE_3_SURE) stays 3 s, a plain hint (MODE_2_INFO) 2 s.
        /// </summary>
        public const int MODE_2_INFO = 2;
        public const int MODE_3_SURE = 3;

        /// <summary>
        /// Raised when the window loads and when it has closed. Fields, not events, so that the
        /// main window can bind them from outside.
        /// </summary>
        public CommandHandler3 MainAddGDEFrm = null;
        public CommandHandler3 MainDelGDEFrm = null;

        /// <summary>
        /// Set once closing has begun; timers of the subclasses test it and stop their work.
        /// </summary>
        protected bool m_bbeginclose = false;

        /// <summary>
        /// Created here, disabled; each subclass sets its interval and handler itself.
        /// </summary>
        protected System.Windows.Forms.Timer closeTimer;

        public FrmParent()
        {
            closeTimer = new System.Windows.Forms.Timer();
        }

        /// <summary>
        /// Marks the window as closing and closes it. Subclasses stop their own timers first.
        /// </summary>
        public virtual void BeginClose()
        {
            m_bbeginclose = true;
            Close();
        }

        protected override void OnLoad(EventArgs e)
        {
            if (MainAddGDEFrm != null)
            {
                MainAddGDEFrm();
            }
            base.OnLoad(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (MainDelGDEFrm != null)
            {
                MainDelGDEFrm();
            }
            base.OnFormClosed(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                closeTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
