using System.Windows.Forms;
using System.ServiceProcess;
using System.Net.Sockets;

namespace IxreVio
{
    // Enumerations
    /// <summary>
    /// 阿拉丁报告窗口注册类型
    /// </summary>
    public enum RegWin
    {
        /// <summary>
        /// Values start at 1, so a default RegWin (0) matches no member.
        /// </summary>
        REG_CTRL_WIN = 1,
        REG_DIN_WIN  = 2,
        REG_DOUT_WIN = 3,
        REG_SMALLD_WIN =4,
        REG_SMALL_ON_WIN = 5,
        REG_SMALL_OFF_WIN = 6,
    }
}
