/*
 * Forwards ListView events to the native list control behind each view. Selection changes go out
 * as LBN_SELCHANGE, resizes and loading as WM_SIZE, left presses as WM_LBUTTONDOWN, header clicks
 * as a native column sort, and scrolling as row refreshes. It also handles moving rows by their
 * drag icon: pressing an Image inside a row records the source row in the static MovingSrcRow,
 * shows the drag cursor and adds a single shared separator adorner, which OnMouseLeave removes.
 * All handlers are static and keep their state in static fields, so a drag in progress and its
 * adorner are shared by every list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows;

using WindowsUI;
using System.Runtime.InteropServices;

namespace WPFC
{
    public partial class WPFCListView : ListView
    {
        /// <summary>
        /// Window-style index, and the style bit that, when set on the native list, disables
        /// sorting from header clicks.
        /// </summary>
        const int GWL_STYLE = -16;
        const int LVS_NOSORTHEADER = 0x8000;

        /// <summary>
        /// Index of the row being moved; -1 when no move is in progress, which OnMouseDown and
        /// OnMouseLeaveImage test.
        /// </summary>
        public static int MovingSrcRow
        {
            get
            {
                return mMovingSrcRow;
            }
            set
            {
                mMovingSrcRow = value;
            }
        }
        public static int MovingDstRow
        {
            get 
            {
                return mMovingDstRow;
            }
            set
            {
                mMovingDstRow = value;
            }
        }
        static int mMovingSrcRow;
        static int mMovingDstRow;

        /// <summary>
        /// Resets the static move rows, so creating any list view also clears a move in progress in
        /// another list.
        /// </summary>
        public WPFCListView()
        {
            MovingSrcRow = -1;
            MovingDstRow = -1;
        }

        /// <summary>
        /// Sends the same LBN_SELCHANGE notification as the list box, posted without a loaded
        /// check.
        /// </summary>
        public static unsafe void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int unique_id = WPFCHelper.GetObjectID(sender);
            HWND__* hWnd = WPFCHelper.GetObjectHwnd(sender);
            WPFCWindow wndCtrl = WPFCHelper.GetWindow(sender) as WPFCWindow;
            wndCtrl.DispatchMessage(Common.WM_COMMAND, (ushort)unique_id | (ushort)WindowsMessageF.LBN_SELCHANGE << 16, hWnd, isSynchronous: false, sender);
        }

        /// <summary>
        /// Sorts only when the native control lacks the no-sort-header style. The clicked column is
        /// located by comparing header text, so with duplicate header texts the first such column
        /// is sorted, and an unmatched header passes -1. Items.Refresh then regenerates the view
        /// after the native sort.
        /// </summary>
        public static unsafe void OnColumnHeaderClick(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader columnHeaderClicked = e.OriginalSource as GridViewColumnHeader;
            if (columnHeaderClicked != null)
            {
                ListView lview = sender as ListView;
                if (lview != null)
                {
                    CWnd* pCtrl = Module1.CWndFromHandle(WPFCHelper.GetObjectHwnd(lview));
                    if (pCtrl != null && (Module1.GetWindowLongW(pCtrl->m_hWnd, GWL_STYLE) & LVS_NOSORTHEADER) == 0)
                    {
                        GridViewColumn column = columnHeaderClicked.Column;
                        if (column != null)
                        {
                            int index = GetColumnIndex(lview.View as GridView, column.Header.ToString());
                            Module1.SortByColumn((WPFCListCtrl*)pCtrl, index);
                            lview.Items.Refresh();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Once the list has loaded, the native control gets WM_SIZE with the actual size. The row
        /// saved in m_nScrollPosAtLoad is then scrolled into view and focused, but only if it is in
        /// range, its container exists and the list has focus. The saved value is then set to -1,
        /// so it is applied only once.
        /// </summary>
        public static unsafe void OnListViewLoaded(object sender, RoutedEventArgs e)
        {
            ListView lview = sender as ListView;
            if (lview != null)
            {
                CWnd* pCtrl = Module1.CWndFromHandle(WPFCHelper.GetObjectHwnd(lview));
                if (pCtrl != null)
                {
                    // lParam packs the height in the high word and the width in the low word, each
                    // cut to 16 bits: 300 wide by 120 high gives (120 << 16) | 300 = 0x0078012C.
                    int lParam = ((ushort)(uint)lview.ActualHeight << 16) | (ushort)(uint)lview.ActualWidth;
                    Module1.SendMessageW(WPFCHelper.GetObjectHwnd(lview), (uint)WindowsMessageF.WM_SIZE, 0u, lParam);
                    int scrollPos;
                    scrollPos = ((WPFCListCtrl*)pCtrl)->m_nScrollPosAtLoad;
                    if (scrollPos >= 0 && scrollPos < lview.Items.Count)
                    {
                        object itemAtIndex = lview.Items[scrollPos];

                        ListViewItem lvItem = lview.ItemContainerGenerator.ContainerFromItem(itemAtIndex) as ListViewItem;
                        if (lvItem != null && lview.IsFocused)
                        {
                            lvItem.FocusToListViewItem();
                            ((WPFCListCtrl*)pCtrl)->m_nScrollPosAtLoad = -1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When the press hits nothing, a ScrollViewer or an Image while a TextBox holds keyboard
        /// focus, focus moves to the list and the event is handled, so the press goes no further.
        /// </summary>
        public static void OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            ListView lview = sender as ListView;
            Point pptList = e.GetPosition(lview);
            HitTestResult hitTestResult = VisualTreeHelper.HitTest(lview, pptList);
            if (hitTestResult == null || hitTestResult.VisualHit is ScrollViewer || hitTestResult.VisualHit is Image)
                if (Keyboard.FocusedElement is TextBox)
                {
                    Keyboard.Focus(lview);
                    e.Handled = true;
                }
        }

        // The purpose of this event handler is to NOT allow XPA to put the focus on list control 
        //      if the mouse is clicked on any object that is in the cursor row of the control. 
        // Specifically this means clicking on a control that is inside an xpa single row control 
        //      should not move the focus away from that inner control. 
        public static unsafe void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            ListView lview = sender as ListView;

            Point pptList = e.GetPosition(lview);
            HitTestResult hitTestResult = VisualTreeHelper.HitTest(lview, pptList);
            // A press inside a CheckBox skips both the early return and the native mouse-down
            // below.
            Boolean clickOnCheckboxColumn = hitTestResult != null && WPFCHelper.FindVisualParent(hitTestResult.VisualHit, typeof(CheckBox)) != null;

            if (!clickOnCheckboxColumn)
            {
                // Must handle the case where we have a toplevel window AND we have a textbox focused (but have not InputTabbed to it yet)
                WPFCWindow ownerWnd = WPFCHelper.GetWindow(lview) as WPFCWindow;
                // Leaves focus in the owning window's focused TextBox when no next focus object is
                // queued.
                if (ownerWnd != null && ownerWnd.GetFocusedObject() != null &&
                    ownerWnd.GetFocusedObject() is TextBox &&
                    ownerWnd.NextFocusObject == null)
                    return;
            }
            if (lview != null)
            {
                Module1.CWndFromHandle(WPFCHelper.GetObjectHwnd(lview));
            }
            if (!clickOnCheckboxColumn)
            {
                // The press is passed to the native control only when it hit something and no row
                // move is in progress.
                if (hitTestResult != null && MovingSrcRow == -1)
                    NotifyXPALMouseDown(lview, e, -1, -1);
                // Focus is pulled to this list only when the focused element's nearest ListView
                // ancestor is not this list, so an inner control of a row keeps focus.
                if (Keyboard.FocusedElement != null && WPFCHelper.FindVisualParent(Keyboard.FocusedElement as DependencyObject, typeof(ListView)) != lview)
                    Keyboard.Focus(lview);
            }
        }

        /// <summary>
        /// During a left-button drag with several rows selected in a multi-select list, leaving to
        /// a point where no ListViewItem is found removes the drag separator.
        /// </summary>
        public static void OnMouseLeave(object sender, MouseEventArgs e)
        {
            Debug.Assert(sender.GetType() == typeof(System.Windows.Controls.ListView));

            if (e.LeftButton == MouseButtonState.Pressed && ((System.Windows.Controls.ListBox)sender).SelectionMode != SelectionMode.Single && ((System.Windows.Controls.ListBox)sender).SelectedItems.Count > 1)
            {
                Point pptMouse = e.GetPosition((IInputElement)sender);
                HitTestResult hitTestResult = VisualTreeHelper.HitTest((Visual)sender, pptMouse);
                ListViewItem item;
                if (hitTestResult != null)
                    item = Module1.FindListViewItem(hitTestResult.VisualHit);
                else
                    item = null;
                if (item == null)
                    RemoveDragFeedbackSeparator(((System.Windows.Controls.ListView)sender));
            }
        }

        /// <summary>
        /// Shows the drag cursor only for images that sit inside a row of a list view.
        /// </summary>
        public static void OnMouseEnterImage(object sender, MouseEventArgs e)
        {
            Image imgCtrl = sender as Image;
            if (imgCtrl != null)
            {
                ListView lview = WPFCHelper.FindVisualParent(imgCtrl, typeof(ListView)) as ListView;
                if (lview != null)
                    if (IsDragIcon(imgCtrl))
                        lview.Cursor = Module1.GetListViewCursor(lview, WPFCListCtrl.CURSOR4LISTVIEW.CURSOR_DRAG);
            }
        }

        public static void OnMouseLeaveImage(object sender, MouseEventArgs e)
        {
            Image image = sender as Image;

            // Only remove the drag cursor if we are not performing a drag operation
            if (image != null)
            {
                ListView lview = WPFCHelper.FindVisualParent(image, typeof(ListView)) as ListView;
                if (lview != null)
                    if (e.LeftButton != MouseButtonState.Pressed || MovingSrcRow == -1)
                        lview.Cursor = Module1.GetListViewCursor(lview, WPFCListCtrl.CURSOR4LISTVIEW.CURSOR_NONE);
            }
        }

        /// <summary>
        /// In an Extended list with more than one selected row, starts the move at the preview
        /// stage and handles the event, so the press does not reach the row and reset the selection
        /// to a single item.
        /// </summary>
        public static void OnPreviewMouseLeftButtonDownImage(object sender, MouseButtonEventArgs e)
        {
            if (sender is Image)
            {
                // Looks up the row from OriginalSource, the element actually pressed, rather than
                // from the image itself.
                ListViewItem lviewItem = Module1.FindListViewItem(e.OriginalSource) ;
                if (lviewItem != null)
                {
                    ListView lview = WPFCHelper.FindVisualParent(lviewItem, typeof(ListView)) as ListView;

                    // n.b. by definition Image controls having this handler are multi-select and drag-drop enabled
                    if (lview.SelectionMode == SelectionMode.Extended && lview.SelectedItems.Count > 1)
                    {
                        OnMouseLeftButtonDownImage(sender, e);  // selection is kept
                        e.Handled = true;
                    }
                }
            }
        }

        // Starts moving the image's row
        public static void OnMouseLeftButtonDownImage(object sender, MouseButtonEventArgs e)
        {
            // Records the row's index from its container (-1 if the list does not own it), sets
            // the drag cursor and adds the separator adorner if none exists.
            ListViewItem lviewItem = Module1.FindListViewItem(sender);
            if (lviewItem != null)
            {
                ListView lview = WPFCHelper.FindVisualParent(lviewItem, typeof(ListView)) as ListView;
                MovingSrcRow = lview.ItemContainerGenerator.IndexFromContainer(lviewItem);
                lview.Cursor = Module1.GetListViewCursor(lview, WPFCListCtrl.CURSOR4LISTVIEW.CURSOR_DRAG);
                CreateDragFeedbackSeparator(lview);
            }
        }

        /// <summary>
        /// Restores the normal cursor when the button is released over a row image.
        /// </summary>
        public static void OnMouseLeftButtonUpImage(object sender, MouseButtonEventArgs e)
        {
            Image image = sender as Image;
            if (image != null)
            {
                ListView lview = WPFCHelper.FindVisualParent(image, typeof(ListView)) as ListView;
                if (lview != null)
                    lview.Cursor = Module1.GetListViewCursor(lview, WPFCListCtrl.CURSOR4LISTVIEW.CURSOR_NONE);
            }
        }

        /// <summary>
        /// Static form for any ListView; as with the combo version, equal static delegates make
        /// removal detach an earlier add.
        /// </summary>
        public static void EnableSelectionChangedEvent(ListView lview, [MarshalAs(UnmanagedType.U1)] bool enable)
        {
           SelectionChangedEventHandler selectionchange = new SelectionChangedEventHandler(OnSelectionChanged);

            if (enable)
                lview.SelectionChanged += selectionchange;
            else
                lview.SelectionChanged -= selectionchange;
        }

        /// <summary>
        /// Re-sends WM_SIZE with the new size, packed as in OnListViewLoaded, only while a native
        /// control wraps the list.
        /// </summary>
        public static unsafe void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            ListView lview = sender as ListView;
            if (lview != null && Module1.CWndFromHandle(WPFCHelper.GetObjectHwnd(lview)) != null)
            {
                int lParam = ((ushort)(uint)e.NewSize.Height << 16) | (ushort)(uint)e.NewSize.Width;
                Module1.SendMessageW(WPFCHelper.GetObjectHwnd(sender), (uint)WindowsMessageF.WM_SIZE, 0u, lParam);
            }
        }

        /// <summary>
        /// Treats VerticalOffset and ViewportHeight as item counts, with fractions dropped by the
        /// int casts. It refreshes native rows from the first visible one through the first plus
        /// the viewport height, inclusive: offset 10 and viewport 5 refresh rows 10 to 15, six
        /// rows.
        /// </summary>
        public static unsafe void OnScrollChanged(object sender, RoutedEventArgs e)
        {
            ListView listCtrl = sender as ListView;

            bool bResult = sender as System.Windows.Controls.ListView != null;
            Debug.Assert(bResult);


            ScrollChangedEventArgs scrollChanged = e as ScrollChangedEventArgs;
            if (scrollChanged != null)
            {
                int firstVisibleItem = (int)scrollChanged.VerticalOffset;
                int viewportHeight = (int)scrollChanged.ViewportHeight;

                if (listCtrl != null)
                {
                    CWnd* pCwnd = Module1.CWndFromHandle(WPFCHelper.GetObjectHwnd(listCtrl));
                    if (pCwnd != null)
                    {
                        for (int i = firstVisibleItem, lastVisibleItem = firstVisibleItem + viewportHeight; i <= lastVisibleItem; i++)
                            Module1.RefreshRow((WPFCListCtrl*)pCwnd, i);
                    }
                }
            }
        }

        // Sends the left button down to the list's native window, at (x, y) or, for -1, the event's point
        static unsafe void NotifyXPALMouseDown(ListView lview, MouseButtonEventArgs e, int x, int y)
        {
            Point point = e.GetPosition(lview);
            // -1 is the marker for using the event's position, so an explicit coordinate of -1
            // cannot be passed.
            if (x == -1)
                x = (int)point.X;
            if (y == -1)
                y = (int)point.Y;
            // lParam holds y in the high word and x in the low word, each cut to 16 bits: (40, 12)
            // gives 0x000C0028.
            Module1.SendMessageW(WPFCHelper.GetObjectHwnd(lview), 0x0201 /*WM_LBUTTONDOWN*/, 0x0001 /*MK_LBUTTON*/, (ushort)y << 16 | (ushort)x);
        }

        // The drag icon is the image that sits in a row
        static bool IsDragIcon(Image image)
        {
            return Module1.FindListViewItem(image) != null;
        }

        /// <summary>
        /// Returns the index of the first column whose header text equals columnName, or -1 if none
        /// does.
        /// </summary>
        static int GetColumnIndex(GridView gview, string columnName)
        {
            for (int i = 0; i < gview.Columns.Count; i++)
            {
                if (gview.Columns[i].Header.ToString() == columnName)
                    return i;
            }
            return -1;
        }

        // <summary>
        // Checks if the mouse down position fell on the list view itself rather than on an item or a column header
        // </summary>
        static bool ClickOnEmptySpace(MouseButtonEventArgs e)
        {
            object originalSource;
            Boolean clickOnList = false;
            originalSource = e.OriginalSource;
            while (originalSource.GetType() != typeof(ListView))
            {
                if (originalSource.GetType() == typeof(ListViewItem))
                {
                    clickOnList = false;
                    break;
                }
                else if (originalSource.GetType() == typeof(GridViewColumnHeader))
                {
                    clickOnList = false;
                    break;
                }
                else
                {
                    originalSource = VisualTreeHelper.GetParent(originalSource as DependencyObject);
                    if (originalSource == null)
                        break;
                }
            }

            if (originalSource != null && originalSource.GetType() == typeof(ListView))
                clickOnList = true;
            return clickOnList;
        }

        /// <summary>
        /// True when FindVisualParent finds a GridViewColumnHeader from the pressed element.
        /// </summary>
        static bool ClickOnColumnHeader(MouseButtonEventArgs e)
        {
            int clickOnColumn = (WPFCHelper.FindVisualParent(e.OriginalSource as DependencyObject, typeof(GridViewColumnHeader)) == null) ? 0 : 1;
            return clickOnColumn != 0;
        }

        /// <summary>
        /// The one separator adorner shared by all lists; null while no drag feedback is shown.
        /// </summary>
        static ListViewDragFeedbackSeparator visualFeedBackOnDrag = null;

        /// <summary>
        /// Adds the adorner to the list's adorner layer only if none exists, so repeated presses do
        /// not stack lines.
        /// </summary>
        static void CreateDragFeedbackSeparator(ListView lview)
        {
            if (visualFeedBackOnDrag == null)
            {
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(lview);
                visualFeedBackOnDrag = new ListViewDragFeedbackSeparator(lview);
                layer.Add(visualFeedBackOnDrag);
            }
        }

        /// <summary>
        /// Removes the adorner from the layer of the list passed in and clears the field, so a
        /// later drag can create a new one.
        /// </summary>
        static void RemoveDragFeedbackSeparator(ListView lview)
        {
            if (visualFeedBackOnDrag != null)
            {
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(lview);
                layer.Remove(visualFeedBackOnDrag);
                visualFeedBackOnDrag = null;
            }
        }
    }

    public static class ListViewItemExtension
    {
        /// <summary>
        /// Scrolls the row into view before focusing it.
        /// </summary>
        public static void FocusToListViewItem(this ListViewItem item)
        {
            item.BringIntoView();
            item.Focus();
        }
    }

    /// <summary>
    /// Drag feedback line drawn over a list view; currentPoint sets where it starts and at what
    /// height.
    /// </summary>
    public class ListViewDragFeedbackSeparator : Adorner
    {
        public Point currentPoint { get; set; }

        public ListViewDragFeedbackSeparator(UIElement element) : base(element)
        {
            // Not hit-testable, so the line never takes mouse input from the list beneath it.
            IsHitTestVisible = false;
        }

        /// <summary>
        /// The line runs from currentPoint to the list's width plus currentPoint.X, shortened by
        /// the vertical scrollbar's width when that bar is visible: width 400, X 5 and a 17-wide
        /// bar end it at x 388.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            ListView lview = AdornedElement as ListView;
            double width = lview.ActualWidth + currentPoint.X;

            // Check if we need to adjust for scrollbar
            ScrollViewer list = WPFCHelper.FindChildFromVisualTree(lview, typeof(ScrollViewer)) as ScrollViewer;
            if (list != null && list.ComputedVerticalScrollBarVisibility == Visibility.Visible)
            {
                ScrollBar scrollbar = WPFCHelper.FindChildFromVisualTree(lview, typeof(System.Windows.Controls.Primitives.ScrollBar)) as System.Windows.Controls.Primitives.ScrollBar;
                if (scrollbar != null)
                {
                    width = width - scrollbar.Width;
                }
            }

            Point endPoint = new Point(width, currentPoint.Y);
            Pen pen = new Pen(SystemColors.ControlTextBrush, 1.5);
            drawingContext.DrawLine(pen, currentPoint, endPoint);
        }
    }
}
