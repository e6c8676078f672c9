/*
 * Imports four user32 functions used to make a window layered and translucent. The usual order is
 * to read the extended style with GetWindowLong and GWL_EXSTYLE, OR in WS_EX_LAYERED, and write it
 * back with SetWindowLong. Only then does SetLayeredWindowAttributes take effect.
 */
using System;
using System.Runtime.InteropServices;

namespace IxreVio.TransForm
{
    class WinAPI
    {
        public enum WindowStyle : int
        {
            GWL_EXSTYLE = -20,
        }
        public enum ExWindowStyle : uint
        {
            WS_EX_LAYERED             = (0x00080000),
        }
          
        [DllImport("user32.dll", EntryPoint = "GetDesktopWindow")]
        public static extern IntPtr GetDesktopWindow();
        [DllImport("user32.dll", EntryPoint = "SetLayeredWindowAttributes")]
        public static extern bool  SetLayeredWindowAttributes(IntPtr hwnd, uint crKey, byte bAlpha, uint dwFlags);
        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        public static extern uint SetWindowLong(IntPtr hwnd, int nIndex, uint dwNewLong);
        [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        public static extern uint GetWindowLong(IntPtr hwnd, int nIndex);

        /// <summary>
        /// These are flags for SetLayeredWindowAttributes. COLORKEY makes pixels of the crKey
        /// colour transparent. ALPHA applies bAlpha, from 0 clear to 255 opaque, to the whole
        /// window.
        /// </summary>
        public static uint LWA_COLORKEY = 0x00000001;
        public static uint LWA_ALPHA =  0x00000002;
    }
}
