// Stand-in for the AxESGDENetViewLib ActiveX wrapper (ESGDENetView, the renderer of the GDE
// pages and of the global script page). It is the plain renderer of AxESHGENetViewLib
// (AxESHGENetViewLib.PlainDisplayView, display file format at the top of that file): it loads
// the display file, draws its lines, raises Command when a command line is clicked, and shows
// the newest value of each trend slot.
using System;
using System.Windows.Forms;
using AxESHGENetViewLib;

namespace AxESGDENetViewLib
{
    public class _DESGDENetViewEvents_CommandEvent
    {
        public string scommand;

        public _DESGDENetViewEvents_CommandEvent(string scommand)
        {
            this.scommand = scommand;
        }
    }

    public delegate void _DESGDENetViewEvents_CommandEventHandler(object sender, _DESGDENetViewEvents_CommandEvent e);

    public class AxESGDENetView : PlainDisplayView
    {
        public event _DESGDENetViewEvents_CommandEventHandler Command;

        public void SetVisibleMode(bool visible)
        {
            Visible = visible;
        }

        protected override void OnDisplayCommand(string command)
        {
            if (Command != null)
                Command(this, new _DESGDENetViewEvents_CommandEvent(command));
        }
    }
}
