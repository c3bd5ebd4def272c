/*
 * Forwards ListBox selection changes and double clicks to the owning WPFCWindow as asynchronous
 * WM_COMMAND messages carrying LBN_SELCHANGE or LBN_DBLCLK, with the control id in the low word
 * and the code in the high word.
 */
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Input;

namespace WPFC
{
    public class WPFCListBox : ListBox
    {
        public WPFCListBox()
        {
        }

        /// <summary>
        /// Posts whenever the selection changes, with no check that the window has loaded.
        /// </summary>
        public static unsafe void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Debug.Assert(sender.GetType() == typeof(System.Windows.Controls.ListBox));
            int unique_id = WPFCHelper.GetObjectID(sender);
            HWND__* hWnd = WPFCHelper.GetObjectHwnd(sender);
            WPFCWindow wndCtrl = WPFCHelper.GetWindow(sender) as WPFCWindow;
            wndCtrl.DispatchMessage(Common.WM_COMMAND, (ushort)unique_id | (ushort)WindowsMessageF.LBN_SELCHANGE << 16, hWnd, isSynchronous: false, sender);
        }

        public static  unsafe void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            bool bResult = sender as System.Windows.Controls.ListBox != null;
            Debug.Assert(bResult);
            HWND__* hWnd = WPFCHelper.GetObjectHwnd(sender);
            int unique_id = WPFCHelper.GetObjectID(sender);
            WPFCWindow wndCtrl = WPFCHelper.GetWindow(sender) as WPFCWindow;
            wndCtrl.DispatchMessage(Common.WM_COMMAND, (ushort)unique_id | (ushort)WindowsMessageF.LBN_DBLCLK << 16, hWnd, isSynchronous: false, sender);
        }

        #region Private Methods
        /// <summary>
        /// Returns a string as is, a Label's Content cast to string, or the result of ToString for
        /// anything else.
        /// </summary>
        static string GetObjectText(object obj)
        {
            if (obj.GetType() == typeof(string))
                return (string)obj;
            if (obj.GetType() == typeof(System.Windows.Controls.Label))
                return (string)((Label)obj).Content;

            return obj.ToString();
        }
        #endregion Private Methods
    }
}
