/*
 * Base host that creates a zero-sized STATIC child window under the WPF parent and keeps the
 * element hidden until a one-shot DispatcherTimer fires. On that first tick the element becomes
 * visible and, unless SetNeedInitFocus(false) was called, the virtual SetControlFocus runs; it
 * does nothing here and is overridden by subclasses. WM_PAINT on the host invalidates it and posts
 * a paint request to the element's own window.
 */
using System;
using System.Windows.Interop;
using System.Windows;
using System.Runtime.InteropServices;
using System.Windows.Threading;

namespace WPFC
{
    /// <summary>
    /// Represents a simple customized window-enabled control.
    /// </summary>
    public partial class WPFCHwndHost : HwndHost
    {
        unsafe public WPFCHwndHost(FrameworkElement element)
        {
            mElement = element;
            mHostHwnd = null;
            mInitFocus = true;
        }

        unsafe public void SetNeedInitFocus(bool value)
        {
            // Must be set before the timer fires to have any effect on the first focus.
            mInitFocus = value;
        }
        // The host child window starts hidden; OnTimer shows it and sets the first focus
        protected override unsafe HandleRef BuildWindowCore(HandleRef hwndParent)
        {
            // WS_CLIPCHILDREN keeps the host's painting out of its child windows; size starts at
            // zero and is set by layout.
            mHostHwnd = Module1.CreateWindowExW(0, "STATIC", null, Common.WS_CHILD | Common.WS_CLIPCHILDREN, 0, 0, 0, 0, (Interop.HWND__*)hwndParent.Handle, null, null, null);
            this.Visibility = Visibility.Hidden;
            DispatcherTimer timer = new DispatcherTimer();
            timer.Tick += OnTimer;
            timer.Start();
            return new HandleRef(this, (IntPtr)mHostHwnd);
        }

        protected override unsafe void DestroyWindowCore(HandleRef hwnd)
        {
            Module1.DestroyWindow(mHostHwnd);
        }

        protected override unsafe IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            switch (msg)
            {
                case Common.WM_PAINT:
                    // The host is invalidated and erased, then WM_PAINT is posted to the window of
                    // mElement, so both repaint.
                    Module1.RedrawWindow((int)hwnd.ToInt64(), null, null, Common.RDW_INVALIDATE|Common.RDW_ERASE);
                    Module1.PostMessageW((Interop.HWND__ *)WPFCHelper.GetObjectHwnd(mElement), Common.WM_PAINT, 0, 0);
                    break;
            }
            return base.WndProc(hwnd, msg, wParam, lParam, ref handled);
        }

        protected virtual void SetControlFocus()
        {

        }

        private void OnTimer(object sender, EventArgs e)
        {
            DispatcherTimer timer = sender as DispatcherTimer;
            // Stopping and unhooking makes the tick run only once per BuildWindowCore.
            timer.Stop();
            timer.Tick -= OnTimer;
            this.Visibility = Visibility.Visible;
            if(mInitFocus)
            {
                SetControlFocus();
            }
        }

        protected FrameworkElement mElement ;
        unsafe protected Interop.HWND__ * mHostHwnd;
        protected bool mInitFocus;
    }
}
