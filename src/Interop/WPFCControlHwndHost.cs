/*
 * Hosts an existing Win32 control window inside a WPF element. Before the host window is built,
 * the caller passes in the control's handle. BuildWindowCore then remembers the control's current
 * parent, stores that parent in the host window's GWL_USERDATA, and moves the control under the
 * host window. After that, WM_COMMAND traffic and Button clicks are forwarded back to the
 * remembered parent, so it still receives its notifications. Focus entering from WPF is handed to
 * the native control, and size changes are converted to pixels before resizing the control.
 */
using System;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace WPFC
{
    public partial class WPFCControlHwndHost : WPFCHwndHost
    {
        unsafe public WPFCControlHwndHost(FrameworkElement element)
            : base(element)
        {
            mControlHwnd = null;
            mControlParent = null;
        }

        /// <summary>
        /// Must be called before the host window is built, because BuildWindowCore asserts a
        /// non-zero handle and reparents it.
        /// </summary>
        unsafe public void SetControlHwnd(Interop.HWND__ * controlHWnd)
        {
            mControlHwnd = controlHWnd;
        }

        unsafe public Interop.HWND__ * GetControlHwnd()
        {
            return mControlHwnd;
        }

        unsafe public Interop.HWND__ * GetHostHwnd()
        {
            return mHostHwnd;
        }

        unsafe public void OnGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Only hooked up when the hosted element is a Button.
            if (sender is Button)
            {
                 // On Shift+Tab, WPF focus moves back to the previous element instead of entering
                 // the native control, so backward tabbing passes over the host.
                 if( System.Windows.Input.Keyboard.Modifiers == ModifierKeys.Shift && e.KeyboardDevice.IsKeyDown(Key.Tab))
                 {
                      TraversalRequest request = new TraversalRequest(FocusNavigationDirection.Previous);
                      mElement.MoveFocus(request);
                 }
                 else
                 {
                     // Any other focus arrival hands Win32 focus to the control and sends it two
                     // 0x0128 messages.
                     Module1.SetFocus(mControlHwnd);
                     Module1.SendMessageW(mControlHwnd, 0x0128, 1<<16 | 2, 0);
                     Module1.SendMessageW(mControlHwnd, 0x0128, 1<<18 | 1, 0);
                 }
            }
        }
 
        unsafe public void OnClick(object sender, RoutedEventArgs e)
        {
            if (sender is Button)
            {
                // Imitates a control notification to the original parent: wParam carries the
                // dialog ID in its low word with a zero notification code in the high word, and
                // lParam carries the control handle.
                Module1.SendMessageW(mControlParent, Common.WM_COMMAND, (ushort)Module1.GetDlgCtrlID(mControlHwnd), (int)mControlHwnd);
            }
        }

        unsafe public static int EnableControlHwnd(Interop.CWnd *pWnd, int enable)
        {
            // Returns 1 after enabling only for hosted controls; 0 leaves the caller to handle
            // ordinary windows.
            if ( IsHostedControl( pWnd) != 0)
            {
                Module1.EnableCWnd(pWnd, enable);
                return 1;
            }
            return 0;
        }

        // A hosted control's parent is a host window, whose GWL_USERDATA BuildWindowCore set
        unsafe public static int IsHostedControl(Interop.CWnd *pWnd)
        {
            return Module1.GetWindowLongW(Module1.GetParent(pWnd->m_hWnd), Common.GWL_USERDATA) != 0 ? 1 : 0;
        }

        protected override unsafe HandleRef BuildWindowCore(HandleRef hwndParent )
        {
            // The base call runs first because it creates mHostHwnd, which the steps below need.
            HandleRef href = base.BuildWindowCore(hwndParent);
            Debug.Assert((int)mControlHwnd != 0, "WPFCControlHwndHost::BuildWindowCore(): mGuestWnd can not be nullptr!");
            // The parent is read before SetParent; reading it afterwards would return the host
            // window.
            mControlParent = Module1.GetParent(mControlHwnd);
            // A non-zero GWL_USERDATA on the host is what IsHostedControl tests for.
            Module1.SetWindowLongW(mHostHwnd, Common.GWL_USERDATA, (int)mControlParent);
            Module1.SetParent(mControlHwnd, mHostHwnd);
            // Places the control at the host's origin (0,0) while keeping its size and Z order.
            Module1.SetWindowPos(mControlHwnd, (Interop.HWND__*)Common.HWND_TOP, 0,0,0,0, Common.SWP_NOZORDER | Common.SWP_NOSIZE);

            // Exact type match, so subclasses of Button get no focus or click handlers.
            if( mElement.GetType() == typeof(Button))
            {
                mElement.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(OnGotKeyboardFocus);
                ((Button)mElement).Click += new RoutedEventHandler(OnClick);
            }

            return href;
        }

        protected override void DestroyWindowCore(HandleRef hwnd)
        {
            base.DestroyWindowCore(hwnd);
        }

        protected override unsafe IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            switch (msg)
            {
                case Common.WM_COMMAND:
                    // Notifications from the reparented control now arrive at the host window, so
                    // they are relayed to the original parent. They still fall through to the base
                    // WndProc.
                    uint wp = (uint)wParam.ToPointer();
                    uint lp = (uint)lParam.ToPointer();
                    Module1.SendMessageW(mControlParent, Common.WM_COMMAND, wp, (int)lp);
                    break;
            }
            return base.WndProc(hwnd, msg, wParam, lParam, ref handled);
        }

        protected override unsafe bool TabIntoCore(TraversalRequest request)
        {
            bool result = false;
            // A disabled control refuses focus, and returning false lets WPF traversal move on
            // past the host.
            if (Module1.IsWindowEnabled(mControlHwnd) != 0)
            {
                Module1.SetFocus(mControlHwnd);
                Module1.SendMessageW(mControlHwnd, 0x0128, 1<<16 | 2, 0);
                result = true;
            }
            return result;
        }

        protected override unsafe void SetControlFocus()
        {
            Module1.SetFocus(mControlHwnd);
        }

        protected override bool TranslateAcceleratorCore(ref MSG msg, ModifierKeys modifiers)
        {
            // No keystrokes are consumed here as accelerators.
            return false;
        }

        protected override unsafe void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            if (mControlHwnd != null)
            {
                // ActualWidth/ActualHeight are WPF units and are scaled to pixels. For example,
                // 100x30 at a factor of 1.5 becomes 150x45. SWP_NOMOVE keeps the control at its
                // position.
                float scaleFactor = Module1.GetDisplayScaleFactor();
                Module1.SetWindowPos(mControlHwnd, (Interop.HWND__*)Common.HWND_TOP, 0, 0, (int)(mElement.ActualWidth * scaleFactor), (int)(mElement.ActualHeight * scaleFactor), Common.SWP_NOZORDER | Common.SWP_NOMOVE);
            }
        }

        /// <summary>
        /// Set through SetControlHwnd; null until then, which OnRenderSizeChanged checks.
        /// </summary>
        unsafe protected Interop.HWND__* mControlHwnd;
        /// <summary>
        /// The control's parent before reparenting, captured in BuildWindowCore; it is the target
        /// of every forwarded WM_COMMAND.
        /// </summary>
        unsafe protected Interop.HWND__* mControlParent;

    }
};
