/*
 * Extends the WPF ComboBox so that its selection, edit-text and click events reach the owning
 * WPFCWindow as Win32 WM_COMMAND combo notifications. It also adds keyboard type-ahead, and
 * opening on click for editable read-only combos. The static handlers can be attached to any
 * ComboBox. The drop-down open state and the object that got focus before a mouse press live in
 * two static fields, so every combo in the process shares them. OnGotFocus, OnLostFocus,
 * OnDropDownOpened and OnDropDownClosed keep those fields current, and OnPreviewMouseDown and
 * OnGotMouseCapture read them to decide whether to open or close the drop-down. Selection changes
 * are posted through SendSelectionChangedMsg; a selection cleared to -1 reaches the native control
 * later, through a one-shot timer.
 */
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows;
using System;
using System.Runtime.InteropServices;

namespace WPFC
{
    public class WPFCComboBox : ComboBox
    {
        /// <summary>
        /// Win32 MapVirtualKey mode that maps a virtual-key code to its unshifted character value,
        /// used by OnPreviewKeyDown.
        /// </summary>
        const uint MAPVK_VK_TO_CHAR = 2;

        public WPFCComboBox()
        {
        }

        /// <summary>
        /// Notifies only when the combo has items, and moves keyboard focus to the combo after
        /// posting CBN_SELCHANGE. When the selection became -1, a 50 ms Render-priority timer
        /// defers pushing the empty selection to the native control. The cast on the timer line
        /// requires the sender to be a WPFCComboBox.
        /// </summary>
        public static  void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cbox = sender as ComboBox;
            if (cbox != null && cbox.Items.Count != 0)
            {
                SendSelectionChangedMsg(cbox);
                Keyboard.Focus(cbox);
                if (cbox.SelectedIndex == -1)
                {
                    DispatcherTimer timer = new DispatcherTimer(DispatcherPriority.Render);
                    // The instance handler stops and unhooks the timer on its first tick, so it
                    // fires only once.
                    timer.Tick += ((WPFCComboBox)cbox).OnUpdateEmptySelectionTimer;
                    TimeSpan timeSpan = TimeSpan.FromSeconds(0.05);
                    timer.Interval = timeSpan;
                    timer.Start();
                }
            }
        }

        /// <summary>
        /// Clicking the item that is already selected leaves SelectedIndex unchanged, so no
        /// SelectionChanged arrives. In exactly that case this handler re-sends CBN_SELCHANGE,
        /// found by comparing the clicked container with the container at the selected index.
        /// </summary>
        public static  void ComboBoxItem_MouseUp(object sender, RoutedEventArgs e)
        {
            ComboBoxItem cboxItem = sender as ComboBoxItem;
            if (cboxItem != null)
            {
                // Maps the item container back to the combo that generated it; null when the item
                // is not hosted by a ComboBox.
                ComboBox cbox = ItemsControl.ItemsControlFromItemContainer(cboxItem) as ComboBox;
                if (cbox != null && cbox.Items.Count > 0)
                {
                    int selectedIndex = cbox.SelectedIndex;
                    if (selectedIndex >= 0)
                    {
                        ComboBoxItem selectedItem = cbox.ItemContainerGenerator.ContainerFromIndex(selectedIndex) as ComboBoxItem;
                        if (cboxItem == selectedItem)
                        {
                            SendSelectionChangedMsg(cbox);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Records which control got focus, so the next OnPreviewMouseDown can tell whether this
        /// combo already had focus when it was pressed.
        /// </summary>
        public static  void OnGotFocus(object sender, RoutedEventArgs e)
        {
            mObjectGotFocusBeforeMouseDown = sender;
        }

        /// <summary>
        /// Any focus loss clears the shared record, whichever control lost it.
        /// </summary>
        public static  void OnLostFocus(object sender, RoutedEventArgs e)
        {
            mObjectGotFocusBeforeMouseDown = null;
        }

        /// <summary>
        /// Posts CBN_EDITCHANGE asynchronously, packed the same way as in SendSelectionChangedMsg,
        /// and only once the owning window has loaded.
        /// </summary>
        public static unsafe void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Dispatch Textbox Changed event message

            ComboBox comboCtrl = sender as ComboBox;
            if (comboCtrl != null)
            {
                int unique_id = WPFCHelper.GetObjectID(comboCtrl);
                HWND__* hWnd = WPFCHelper.GetObjectHwnd(comboCtrl);
                WPFCWindow wndCtrl = WPFCHelper.GetWindow(comboCtrl) as WPFCWindow;

                if (wndCtrl.IsLoaded)
                {
                    wndCtrl.DispatchMessage(Common.WM_COMMAND, (ushort)unique_id | (ushort)WindowsMessageF.CBN_EDITCHANGE << 16, hWnd, isSynchronous: false, comboCtrl);
                }
            }
        }

        /// <summary>
        /// Acts on editable read-only combos only, and the hit element decides. A bare Border
        /// outside the toggle button toggles the drop-down, based on the shared open flag and mouse
        /// capture. Otherwise the drop-down opens when nothing holds capture and it is not already
        /// open, and either the combo had focus before and the click landed on its text box or
        /// another part of it, or no focus was recorded and the click landed on the text box.
        /// </summary>
        public static void OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            ComboBox cbox = sender as ComboBox;
            if (cbox != null)
            {
                if (cbox.IsEditable && cbox.IsReadOnly)
                {
                    HitTestResult hitTestResult = VisualTreeHelper.HitTest(cbox, e.GetPosition(cbox));
                    DependencyObject textBoxParent;
                    DependencyObject toggleButtonBoxParent;
                    DependencyObject comboBoxParent;

                    if (hitTestResult != null)
                    {
                        // mouse down next to toggle button, but not on button(from combo box, comboboxitem container etc.)
                        if (hitTestResult.VisualHit.GetType() == typeof(Border) && WPFCHelper.FindVisualParent(hitTestResult.VisualHit, typeof(ToggleButton)) as ToggleButton == null)
                        {
                            // Opens only when no control was recorded as focused before this
                            // press; closes only while the combo itself holds mouse capture.
                            if (mObjectGotFocusBeforeMouseDown == null && !mMyIsDropDownOpen && !cbox.IsDropDownOpen)
                            {
                                cbox.IsDropDownOpen = true;
                            }
                            else if (mMyIsDropDownOpen && cbox.IsDropDownOpen && Mouse.Captured == cbox)
                            {
                                cbox.IsDropDownOpen = false;
                            }
                        }

                        textBoxParent = WPFCHelper.FindVisualParent(hitTestResult.VisualHit, typeof(TextBox));
                    }
                    else
                    { textBoxParent = null; }

                    if (hitTestResult != null)
                        toggleButtonBoxParent = WPFCHelper.FindVisualParent(hitTestResult.VisualHit, typeof(ToggleButton));
                    else
                        toggleButtonBoxParent = null;

                    // The ComboBox ancestor is looked up only when the hit is in neither the text
                    // box nor the toggle button, so a non-null comboBoxParent marks a click
                    // elsewhere in the combo.
                    if (hitTestResult != null && textBoxParent == null && toggleButtonBoxParent == null)
                        comboBoxParent = WPFCHelper.FindVisualParent(hitTestResult.VisualHit, typeof(ComboBox));
                    else
                        comboBoxParent = null;

                    if ((mObjectGotFocusBeforeMouseDown == sender && Mouse.Captured == null && !mMyIsDropDownOpen && (textBoxParent != null || comboBoxParent != null)) ||
                            (mObjectGotFocusBeforeMouseDown == null && Mouse.Captured == null && !mMyIsDropDownOpen && textBoxParent != null))
                        cbox.IsDropDownOpen = true;
                }
            }
            // Cleared on every press, even for other combo styles, so a recorded focus applies to
            // one mouse press only.
            mObjectGotFocusBeforeMouseDown = null;
        }

        /// <summary>
        /// Keys whose mapped character is an ASCII digit or letter go to type-ahead. Space or
        /// Return with the drop-down open commits the focused item as the selection. The event is
        /// marked handled only in those cases, so other keys keep their default behaviour.
        /// </summary>
        public static void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
 
            // MapVirtualKeyW returns 0 for keys without a character, which fails every range test
            // below.
            uint key = Module1.MapVirtualKeyW((uint)KeyInterop.VirtualKeyFromKey(e.Key), MAPVK_VK_TO_CHAR);
            ComboBox cbox = sender as ComboBox;
            if ((key >= 0x30 && key <= 0x39) || (key >= 0x61 && key <= 0x7a) || (key >= 0x41 && key <= 0x5a))
            {
                // Returns true for any non-editable or read-only combo even when nothing matches,
                // so the letter is swallowed there but reaches the text in an editable combo.
                if (TypeAheadSimulator(cbox, (char)key))
                {
                    e.Handled = true;
                 }
            }
           else if (e.Key == Key.Space || e.Key == Key.Return)
            {
                if (cbox != null && cbox.IsDropDownOpen)
                {
                    // -1 when no item container in the open list has focus, in which case the key
                    // is left to the control.
                    int nItemID = GetFocusedItemInDropDown(cbox);
                    if (nItemID != -1)
                    {
                        cbox.SelectedIndex = nItemID;
                        e.Handled = true;
                     }
                }
            }
        }

        public static  void OnDropDownOpened(object sender, EventArgs e)
        {
            // Shared by all combos: whichever combo opens its drop-down sets the flag.
            mMyIsDropDownOpen = true;
        }

        public static  void OnDropDownClosed(object sender, EventArgs e)
        {
            // Closing also forgets the recorded focus, so the next press is treated as a press on
            // an unfocused combo.
            mMyIsDropDownOpen = false;
            mObjectGotFocusBeforeMouseDown = null;
        }

        /// <summary>
        /// When the inner TextBox (exact type) of an editable read-only combo takes mouse capture,
        /// and neither the control nor the shared flag shows the drop-down as open, the drop-down
        /// is opened.
        /// </summary>
        public static  void OnGotMouseCapture(object sender, MouseEventArgs e)
        {
            ComboBox cbox = sender as ComboBox;
            if (cbox != null)
            {
                if (cbox.IsEditable && cbox.IsReadOnly)
                {
                    IInputElement elementCatpured = Mouse.Captured;
                    if (elementCatpured != null)
                        if (elementCatpured.GetType() == typeof(TextBox))
                            if (!((ComboBox)sender).IsDropDownOpen)
                                if (!mMyIsDropDownOpen)
                                    ((ComboBox)sender).IsDropDownOpen = true;
                }
            }
        }

        #region Public Methods
        /// <summary>
        /// A new delegate is built on each call, but delegates to the same static method compare
        /// equal, so removal detaches a handler added earlier. Calling with true twice adds it
        /// twice, and a single call with false then removes only one.
        /// </summary>
        public void EnableSelectionChangedEvent([MarshalAs(UnmanagedType.U1)] bool enable)
        {
            // <summary>
            // enable or disable XPA event SelectionChanged
            // </summary>

            SelectionChangedEventHandler selectionchange = new SelectionChangedEventHandler(OnSelectionChanged);

            if (enable)
                SelectionChanged += selectionchange;
            else
                SelectionChanged -= selectionchange;
        }

        /// <summary>
        /// Runs once per timer: it stops and unhooks itself. It then writes -1 to the native combo
        /// through SetComboCurSel only if the selection is still empty, so a selection made during
        /// the 50 ms wait is not overwritten.
        /// </summary>
        public unsafe void OnUpdateEmptySelectionTimer(object sender, EventArgs e)
        {
            DispatcherTimer timer = sender as DispatcherTimer;
            timer.Stop();
            timer.Tick -= OnUpdateEmptySelectionTimer;

            if (this != null)
                if (this.SelectedIndex == -1)
                {
                    CWnd* pCombo = Module1.CWndFromHandle(WPFCHelper.GetObjectHwnd(this));
                    if (pCombo != null)
                        Module1.SetComboCurSel((WPFCComboBoxCtl*)pCombo, -1);
                }
        }
        #endregion Public Methods

        #region Private Methods
        /// <summary>
        /// Posts WM_COMMAND with the control id in the low word and CBN_SELCHANGE in the high word;
        /// nothing is sent until the window has loaded. Ids above 0xFFFF are cut to 16 bits by the
        /// ushort cast.
        /// </summary>
        static unsafe void SendSelectionChangedMsg(ComboBox cbox)
        {
            int unique_id = WPFCHelper.GetObjectID(cbox);
            HWND__* hWnd = WPFCHelper.GetObjectHwnd(cbox);
            WPFCWindow wndCtrl = WPFCHelper.GetWindow(cbox) as WPFCWindow;
            if (wndCtrl.IsLoaded)
            {
                wndCtrl.DispatchMessage(Common.WM_COMMAND, (ushort)unique_id | (ushort)WindowsMessageF.CBN_SELCHANGE << 16, hWnd, isSynchronous: false, cbox);
            }
        }

        /// <summary>
        /// Starts from the focused drop-down item, else from SelectedIndex. It looks for the next
        /// item whose trimmed text starts with ch in either case, searching forward to the end and
        /// then wrapping from 0 to just before the start, so the start item itself is never
        /// matched. Example: items Apple, Banana, Berry, Cherry with index 1 selected; typing 'b'
        /// finds Berry (2), and typing 'b' again checks Cherry, wraps past Apple and lands on
        /// Banana (1).
        /// </summary>
        static bool TypeAheadSimulator(ComboBox cbox, [MarshalAs(UnmanagedType.U2)] char ch)
        {
            int index;
            string text;
            int wrappedIndex;
            int comboIndex,i;
            Boolean bHandled = false;
            ComboBoxItem comboBoxItem;
            int focusedInDropDownIndex = GetFocusedItemInDropDown(cbox);
            if (focusedInDropDownIndex != -1)
                comboIndex = focusedInDropDownIndex;
            else
                comboIndex = cbox.SelectedIndex;


            // Editable combos that accept typing are left alone, so the character goes into their
            // text.
            if (!cbox.IsEditable || (cbox.IsEditable && cbox.IsReadOnly))
            {
                index = -1;
                // With no selection comboIndex is -1, so this pass covers every item and the wrap
                // pass below does not run.
                i = comboIndex + 1;
                while (i < cbox.Items.Count)
                {
                    text = GetComboBoxItemText(cbox, i);
                    if (text != null)
                    {
                        text = text.Trim();
                        if (text.Length > 0)
                        {
                            if (char.ToUpper(ch) == text[0] || char.ToLower(ch) == text[0])
                            {
                                index = i;
                            }
                        }
                    }

                    i = i + 1;
                    // Checked after the increment, so the loop stops at the first match.
                    if (index != -1)
                        break;
                }

                wrappedIndex = 0;
                while (index == -1 && wrappedIndex < comboIndex)
                {
                    text = GetComboBoxItemText(cbox, wrappedIndex);
                    if (text != null)
                    {
                        text = text.Trim();
                        if (text.Length > 0)
                        {
                            if (char.ToUpper(ch) == text[0] || char.ToLower(ch) == text[0])
                            {
                                index = wrappedIndex;
                            }
                        }
                    }

                    wrappedIndex++;
                }

                // A closed combo changes its selection directly. An open one only moves focus to
                // the matching container, which is skipped if that container has not been
                // generated; Space or Return then commits it.
                if (index != -1)
                {
                    if (!cbox.IsDropDownOpen)
                        cbox.SelectedIndex = index;
                    else
                    {
                        comboBoxItem = cbox.ItemContainerGenerator.ContainerFromIndex(index) as ComboBoxItem;
                        if (comboBoxItem != null)
                            comboBoxItem.Focus();
                    }
                }
                bHandled = true;
            }
            return bHandled;
        }

        /// <summary>
        /// Reads text only from items that are ComboBoxItem objects whose Content is exactly a
        /// string or a StackPanel, using a TextBlock found inside the panel. Any other item, any
        /// other content or an out-of-range index yields null, which type-ahead skips.
        /// </summary>
        static string GetComboBoxItemText(ComboBox cbox, int index)
        {
            object comboBoxContent;
            string result = null;
            if (cbox != null &&
                index >= 0 && index < cbox.Items.Count)
            {
                ComboBoxItem comboBoxItem = cbox.Items[index] as ComboBoxItem;
                if (comboBoxItem != null)
                    comboBoxContent = comboBoxItem.Content;
                else
                    comboBoxContent = null;

                if (comboBoxContent != null)
                {
                    if (comboBoxContent.GetType() == typeof(string))
                    {
                        result = comboBoxContent as string;
                    }
                    else if (comboBoxContent.GetType() == typeof(StackPanel))
                    {
                        TextBlock textBlock = WPFCHelper.FindChildFromVisualTree(comboBoxContent, typeof(TextBlock)) as TextBlock;
                        if (textBlock != null)
                            result = textBlock.Text;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Linear scan over the generated containers for the one with keyboard focus; -1 when the
        /// drop-down is closed or no container is focused.
        /// </summary>
        static int GetFocusedItemInDropDown(ComboBox cbox)
        {
            int result = -1;

            if (cbox.IsDropDownOpen)
            {
                int i = 0;
                while (i < cbox.Items.Count)
                {
                    ComboBoxItem comboBoxItem = cbox.ItemContainerGenerator.ContainerFromIndex(i) as ComboBoxItem;
                    if (comboBoxItem != null && comboBoxItem.IsFocused)
                    {
                        result = i;
                        break;
                    }
                    i++;
                }
            }
            return result;
        }
        #endregion Private Methods

        #region Private Members
        /// <summary>
        /// Mirrors the drop-down state from the Opened and Closed events; static, so every combo
        /// shares it.
        /// </summary>
        static Boolean mMyIsDropDownOpen = false;  // used by Open/Close combo box logic
        /// <summary>
        /// Set on GotFocus and cleared on LostFocus, on drop-down close and after each preview
        /// mouse press; compared by reference with the pressed combo.
        /// </summary>
        static Object mObjectGotFocusBeforeMouseDown = null;
        #endregion Private Members
    }
}
