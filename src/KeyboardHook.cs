/*
 * Registers itself as a message filter at construction, turns each key-down message into a name
 * built from the modifier state and key code, and raises KeyIntercepted with it; Dispose
 * unregisters it.
 */
using System;
using System.Windows.Forms;

namespace IxreVio
{
    /// <summary>
    /// 热键：截取本程序各窗口的按键（消息过滤器，不是系统全局钩子），
    /// 以 "Control+D1"、"Shift+F3" 这样的名字发出 KeyIntercepted；按键照常送到窗口
    /// </summary>
    public class KeyboardHook : IMessageFilter, IDisposable
    {
        public delegate void KeyboardHookEventHandler(KeyboardHookEventArgs e);

        public class KeyboardHookEventArgs : EventArgs
        {
            private string keyname;
            public KeyboardHookEventArgs(string keyname)
            {
                this.keyname = keyname;
            }
            /// <summary>
            /// 修饰键（Control、Shift、Alt）加键名，用 + 连接
            /// </summary>
            public string KeyName
            {
                get { return keyname; }
            }
        }

        public event KeyboardHookEventHandler KeyIntercepted;

        private const int WM_KEYDOWN = 0x100;
        private const int WM_SYSKEYDOWN = 0x104;

        public KeyboardHook()
        {
            // The filter sees only messages of the calling thread's message loop.
            Application.AddMessageFilter(this);
        }

        public bool PreFilterMessage(ref System.Windows.Forms.Message m)
        {
            // Nothing is built while no handler is attached; key-up messages are ignored.
            if ((m.Msg == WM_KEYDOWN || m.Msg == WM_SYSKEYDOWN) && KeyIntercepted != null)
            {
                // Masking with KeyCode keeps the virtual-key code and drops any modifier bits.
                Keys key = (Keys)(int)m.WParam & Keys.KeyCode;
                // 单按修饰键本身不算热键
                if (key == Keys.ControlKey || key == Keys.ShiftKey || key == Keys.Menu
                    || (key >= Keys.LShiftKey && key <= Keys.RMenu))
                    return false;
                string name = "";
                Keys modifiers = Control.ModifierKeys;
                if ((modifiers & Keys.Control) == Keys.Control)
                    name += "Control+";
                if ((modifiers & Keys.Shift) == Keys.Shift)
                    name += "Shift+";
                if ((modifiers & Keys.Alt) == Keys.Alt)
                    name += "Alt+";
                // Example: Ctrl and Shift held with F3 gives "Control+Shift+F3", and the 1 key
                // alone gives "D1".
                KeyIntercepted(new KeyboardHookEventArgs(name + key.ToString()));
            }
            // Returning false lets every key reach its window after the event has been raised.
            return false;
        }

        public void Dispose()
        {
            // Without this the filter stays registered and keeps raising events.
            Application.RemoveMessageFilter(this);
        }
    }
}
