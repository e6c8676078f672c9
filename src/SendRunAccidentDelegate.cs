/*
 * Declares a void delegate type that receives a DataSet.
 */
using System.Data;
using System.Windows.Forms;

namespace IxreVio
{
    public delegate void SendRunAccidentDelegate(DataSet data);
}
