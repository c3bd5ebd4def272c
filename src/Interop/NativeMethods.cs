/*
 * Declares the user32 functions the WPF windows call with IntPtr handles, adds two helpers on top
 * of them, and keeps the Win32 constants and notification codes the controls use.
 * ActivateBackWindow walks the Z order below a window and gives the foreground to the first window
 * that is visible and enabled. GetWindowFromNativeObject turns a native object's first field back
 * into its managed window through a GCHandle.
 */
using System;
using System.Runtime.InteropServices;

namespace WPFC
{
    /*
     *  NativeMethods: the Win32 functions WPFCWindow calls with IntPtr handles.
     */
    internal static class NativeMethods
    {
        const uint GW_HWNDNEXT = 2;

        [DllImport("user32.dll")]
        public static extern IntPtr GetParent(IntPtr hWnd);
        [DllImport("user32.dll")]
        public static extern int IsWindow(IntPtr hWnd);
        [DllImport("user32.dll")]
        public static extern int PostMessageW(IntPtr hWnd, uint msg, uint wParam, int lParam);
        [DllImport("user32.dll")]
        public static extern int SendMessageW(IntPtr hWnd, uint msg, uint wParam, int lParam);
        [DllImport("user32.dll")]
        public static extern IntPtr GetFocus();
        [DllImport("user32.dll")]
        public static extern IntPtr SetFocus(IntPtr hWnd);
        [DllImport("user32.dll")]
        public static extern int DestroyWindow(IntPtr hWnd);
        [DllImport("user32.dll")]
        static extern IntPtr GetWindow(IntPtr hWnd, uint cmd);
        [DllImport("user32.dll")]
        static extern int IsWindowVisible(IntPtr hWnd);
        [DllImport("user32.dll")]
        static extern int IsWindowEnabled(IntPtr hWnd);
        [DllImport("user32.dll")]
        static extern int SetForegroundWindow(IntPtr hWnd);

        // Activates the next visible, enabled top-level window below hWnd
        public static void ActivateBackWindow(IntPtr hWnd, int flags)
        {
            // GW_HWNDNEXT steps to the next window lower in the Z order; the loop ends when
            // GetWindow returns zero at the bottom, and then nothing is activated.
            for (IntPtr next = GetWindow(hWnd, GW_HWNDNEXT); next != IntPtr.Zero; next = GetWindow(next, GW_HWNDNEXT))
            {
                // The first window that is both visible and enabled wins; later ones are never
                // checked.
                if (IsWindowVisible(next) != 0 && IsWindowEnabled(next) != 0)
                {
                    SetForegroundWindow(next);
                    return;
                }
            }
        }

        // The native object of a WPFC window holds the GCHandle of its WPFCWindow in its first field
        public static WPFCWindow GetWindowFromNativeObject(IntPtr pWPFObject)
        {
            // Reads one pointer-sized value at pWPFObject and treats it as a GCHandle; a zero
            // value makes FromIntPtr throw, and a target of another type gives null.
            return GCHandle.FromIntPtr(Marshal.ReadIntPtr(pWPFObject)).Target as WPFCWindow;
        }
    }

    /*
     *  Common: Win32 constants of the WPFC controls.
     */
    internal static class Common
    {
        public const int WM_SETFOCUS = 0x0007;
        public const int WM_PAINT = 0x000F;
        public const int WM_COMMAND = 0x0111;
        public const int GWL_USERDATA = -21;
        public const int WS_CHILD = 0x40000000;
        public const int WS_CLIPCHILDREN = 0x02000000;
        public const int HWND_TOP = 0;
        public const int RDW_INVALIDATE = 0x0001;
        public const int RDW_ERASE = 0x0004;
        public const int SWP_NOSIZE = 0x0001;
        public const int SWP_NOMOVE = 0x0002;
        public const int SWP_NOZORDER = 0x0004;
        public const uint EN_CHANGE = 0x0300;
        public const uint EN_MAXTEXT = 0x0501;

        public enum eImageType
        {
            BMP_IMAGE = 1
        }
    }

    /*
     *  WindowsMessageF: the Win32 messages and notification codes the WPFC controls send.
     */
    internal enum WindowsMessageF
    {
        /// <summary>
        /// LBN_SELCHANGE and CBN_SELCHANGE share the value 1, so a code can only be told apart by
        /// the control that sent it, and ToString on 1 may give either name.
        /// </summary>
        LBN_SELCHANGE = 1,
        CBN_SELCHANGE = 1,
        LBN_DBLCLK = 2,
        WM_SIZE = 0x0005,
        CBN_EDITCHANGE = 5
    }
}
