/*
 * Declares six void delegate types whose parameters are one string, two strings, none, two strings
 * and an int, one string, and one int.
 */
using System.Windows.Forms;

namespace IxreVio
{
    public delegate void CommandHandler(string strcmd);
    public delegate void CommandHandler2(string strcmd,string strcmd2);
    public delegate void CommandHandler3();
    public delegate void PFInfomationDelegate(string information, string knowledge, int infotype);
      public delegate void OnStepChanged(string curstepstr);

    public delegate void RunDelegate(int id);
}
