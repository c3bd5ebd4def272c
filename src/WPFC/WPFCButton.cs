/*
 * Static helpers that open a Button's ContextMenu as a drop-down. The mouse-down handler swallows
 * the event, and the mouse-up handler finds the enclosing Button and opens its menu beneath it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using System.Windows.Interop;


namespace WPFC
{
    // WPFCのボタン用拡張ヘルパー
    public partial class WPFCButton
        : Button
    {
        public static void OnDropdownMouseDown(object sender, RoutedEventArgs e)
        {
            // Marking the event handled keeps it from reaching later handlers on the route, except
            // those registered for handled events.
            e.Handled = true;
        }

        public static void OnDropdownMouseUp(object sender, RoutedEventArgs e)
        {
            OpenDropdownMenu(WPFCHelper.FindVisualParent(sender as System.Windows.DependencyObject, typeof(Button)) as Button);
        }

        // Opens the button's drop-down menu under it
        public static void OpenDropdownMenu(Button button)
        {
            if (button != null && button.ContextMenu != null)
            {
                // The target is set first so that Bottom placement is measured from this button.
                button.ContextMenu.PlacementTarget = button;
                button.ContextMenu.Placement = PlacementMode.Bottom;
                button.ContextMenu.IsOpen = true;
            }
        }
    }
}
