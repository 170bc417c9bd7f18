/*
 * Declares user32 bindings to RegisterHotKey and UnregisterHotKey, which register or release a
 * system-wide hotkey for a window handle and id; each returns false on failure and keeps the last
 * Win32 error.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace Zalrilia.Apis.CommonControl
{
    public class HotKey
    {
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool RegisterHotKey(
            IntPtr hWnd, // 窗口句柄    
            int id, // 热键ID
            KeyModifiers fsModifiers, // 组合键
            Keys vk //热键
            );
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool UnregisterHotKey(
            IntPtr hWnd, // 窗口句柄
            int id // 热键ID
            );
    }
}
