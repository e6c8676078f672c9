/*
 * Declares six void delegate types: three take the standard sender and EventArgs pair, and three
 * take no arguments.
 */
using System;
using System.Windows.Forms;

namespace IxreVio
{
	public delegate void CPFInfoListChangedHandler (Object sender, EventArgs e);
	public delegate void CPFListSelectedChangedHandler (Object sender, EventArgs e);
	public delegate void StartStateMonitorDelegate();
	public delegate void CPFSelectedChangedHandler (Object sender, EventArgs e);

    public delegate void CheckConfigureInfoDelegate();

    //启动其他Acc会用到
    public delegate void CheckEsd();
}
