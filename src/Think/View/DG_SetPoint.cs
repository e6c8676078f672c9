/*
 * Declares a delegate type that takes an object name and a float value and returns bool.
 */
using System;
using System.Windows.Forms;

namespace IxreVio.Think.View
{
    public delegate bool DG_SetPoint(String ObjName, float Value);
}
