// Stand-in for MFC and the client's native WPFC controls: CWnd and its handle map, the main
// window and resource lookup, and the list, combo box and focus functions the WPFC controls call.
// Each sends the control's window the matching Win32 message; the real ones are the client's.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Interop
{
    // MFC's window object; the client's build keeps the window handle at byte 32
    [StructLayout(LayoutKind.Explicit, Size = 40)]
    public unsafe struct CWnd
    {
        [FieldOffset(32)]
        public HWND__* m_hWnd;
    }

    internal static unsafe partial class Module1
    {
        const uint CB_SETCURSEL = 0x014E;
        const uint LVM_REDRAWITEMS = 0x1015;
        const uint LVM_SETSELECTEDCOLUMN = 0x108C;

        // One window object a handle, as MFC's handle map keeps them
        static readonly Dictionary<IntPtr, IntPtr> sHandleMap = new Dictionary<IntPtr, IntPtr>();

        public static CWnd* CWndFromHandle(HWND__* hWnd)
        {
            if (hWnd == null)
                return null;
            IntPtr pWnd;
            if (!sHandleMap.TryGetValue((IntPtr)hWnd, out pWnd))
            {
                // big enough for the WPFC control classes that derive from CWnd
                pWnd = Marshal.AllocHGlobal(sizeof(WPFCListCtrl));
                *(WPFCListCtrl*)pWnd = default;
                ((CWnd*)pWnd)->m_hWnd = hWnd;
                // Entries stay for good in this stub, unlike MFC's temporary CWnd objects, which
                // are freed at idle time.
                sHandleMap.Add((IntPtr)hWnd, pWnd);
            }
            return (CWnd*)pWnd;
        }

        public static CWnd* AfxGetMainWnd()
        {
            return CWndFromHandle((HWND__*)Process.GetCurrentProcess().MainWindowHandle);
        }

        // The resources are in this module
        public static void* AfxFindResourceHandle(ushort* name, ushort* type)
        {
            // Name and type are ignored here, unlike MFC's AfxFindResourceHandle, which looks for
            // the module holding that resource.
            return (void*)Marshal.GetHINSTANCE(typeof(Module1).Module);
        }

        public static float GetDisplayScaleFactor()
        {
            return 1.0f;
        }

        [DllImport("user32.dll")]
        static extern int EnableWindow(HWND__* hWnd, int enable);

        public static void EnableCWnd(CWnd* pWnd, int enable)
        {
            EnableWindow(pWnd->m_hWnd, enable);
        }

        // A window closes: the focus goes back to the one named
        public static void RestoreFocus(HWND__* closing, HWND__* toFocus)
        {
            SetFocus(toFocus);
        }

        public static void SortByColumn(WPFCListCtrl* pCtrl, int column)
        {
            SendMessageW(pCtrl->mWnd.m_hWnd, LVM_SETSELECTEDCOLUMN, (uint)column, 0);
        }

        public static void RefreshRow(WPFCListCtrl* pCtrl, int row)
        {
            SendMessageW(pCtrl->mWnd.m_hWnd, LVM_REDRAWITEMS, (uint)row, row);
        }

        public static void SetComboCurSel(WPFCComboBoxCtl* pCtrl, int index)
        {
            SendMessageW(((CWnd*)pCtrl)->m_hWnd, CB_SETCURSEL, (uint)index, 0);
        }
    }
}

// The client's native list control of a WPFC list view
internal struct WPFCListCtrl
{
    public Interop.CWnd mWnd;
    public int m_nScrollPosAtLoad;

    public enum CURSOR4LISTVIEW
    {
        CURSOR_NONE,
        CURSOR_DRAG
    }
}
