/*
 * Keeps a hosted native control sized to its Border. When a Border raises SizeChanged, its
 * ContentControl child takes the Border's size, and the hosted window inside is resized to match
 * through Module1.SetWindowPos.
 */
using System.Windows.Interop;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace WPFC
{
    public class WPFFrameworkElement
        : FrameworkElement
    {
        public WPFFrameworkElement()
            : base()
        {
        }

        unsafe public void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The exact type check ignores Border subclasses and any other element that raises the
            // event.
            if ((e.Source.GetType() == typeof(Border)))
            {
                Border border = (Border)e.Source;
                if (border != null)
                {

                    ContentControl control = (ContentControl)WPFCHelper.FindChildFromLogicalTree(border, typeof(ContentControl));
                    if (control != null)
                    {
                        // Sizes are truncated to whole units, so an ActualWidth of 120.7 becomes
                        // 120 for both the WPF size and the native size.
                        int width = ((int)border.ActualWidth);
                        int height = ((int)border.ActualHeight);
                        control.Width = width;
                        control.Height = height;

                        WPFCControlHwndHost hwndHost = (control.Content as WPFCControlHwndHost);
                        if (hwndHost != null)
                        {
                         Module1.SetWindowPos(hwndHost.GetControlHwnd(), 0, 0, 0, width, height, 6);
                        }
                    }
                }
            }
        }
    }
}
