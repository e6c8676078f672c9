/*
 * Declares a delegate type that takes no arguments and returns nothing.
 */
using System.Windows.Forms;
using System.Net.Sockets;

namespace IxreVio.Climbing
{
    public delegate void DG_Ref();
}
