using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using System.Diagnostics;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Windows.Interop;

namespace WPFC
{
    public unsafe partial class WPFCWindow : Window
    {
        /// <summary>
        /// The window starts closable with no delegate handle. SetDelegateHwnd must run before
        /// GetDelegateHwnd, which asserts the handle is set.
        /// </summary>
        public WPFCWindow(bool useCustomIcon)
            :base()
        {
            mAccKeys = new Collection<RegisteredAcceleratorKey>();
            ContextHelp = true;
            CloseButton = true;
            SystemMenu = false;
            TabWindow = false;
            PanelWindow = false;
            IsModal = false;
            AllowControlKillFocus = true;
            NextFocusObject = null;
            IsOpen = false;

            mGrid = null;
            mTabControl = null;
            mCanvas = null;
            mFocusedObject = null;

            mMovedAndResized = false;
            mCloseByCommand = true;
            mUseCustomWindowIcon = useCustomIcon;

            mRefreshDelegate = null;
            mDelegateHwnd = IntPtr.Zero;

            mCancelObjectID = 2;
            mCancelButton = null;
            mDefaultButton = null;

            Loaded += OnLoaded;
            KeyDown += OnKeyDown;
        }
        public bool ContextHelp
        {
            get { return bContextHelp; }
            set { bContextHelp = value; }
        }
        public bool CloseButton
        {
            get { return bCloseButton; }
            set { bCloseButton = value; }
        }
        public bool SystemMenu
        {
            get { return bSystemMenu; }
            set { bSystemMenu = value; }
        }
        public bool TabWindow
        {
            get { return bTabWindow; }
            set { bTabWindow = value; }
        }
        public bool PanelWindow
        {
            get { return bPanelWindow; }
            set { bPanelWindow = value; }
        }
        public bool IsModal
        {
            get { return bIsModal; }
            set { bIsModal = value; }
        }
        public bool AllowControlKillFocus
        {
            get { return bAllowControlKillFocus; }
            set { bAllowControlKillFocus = value; }
        }
        public UIElement NextFocusObject
        {
            get { return oNextFocusObject; }
            set { oNextFocusObject = value; }
        }
        public bool IsOpen
        {
            get { return bIsOpen; }
            set { bIsOpen = value; }
        }

        /// <summary>
        /// Raising nClosingCount and clearing mCloseByCommand around Close lets OnClosing allow the
        /// close, and makes IsClosingDialog report true meanwhile.
        /// </summary>
        public void CloseWindow(bool result)
        {
            nClosingCount += 1;
            mCloseByCommand = false;

            if (IsOpen)
            {
                // WPF only accepts DialogResult on a window shown with ShowDialog, so it is set
                // for modal windows alone.
                if (IsModal)
                    DialogResult = result;
                Close();
            }

            // These resets also run when the window was never open, so IsOpen always ends false.
            mCloseByCommand = true;
            IsOpen = false;
            nClosingCount -= 1;
        }
        /// <summary>
        /// Targets the delegate window unless the object has a native handle, in which case that
        /// handle's parent is the target. Returns 0 when there is no live target; otherwise it
        /// returns the Post or Send result.
        /// </summary>
        public int DispatchMessage(uint message, uint wParam, int lParam, bool post, object @object)
        {
            IntPtr hWin32Parent = GetDelegateHwnd();
            if (@object != null)
            {
                IntPtr hWin32 = (IntPtr)WPFCHelper.GetObjectHwnd(@object);
                if (hWin32 != IntPtr.Zero)
                    hWin32Parent = NativeMethods.GetParent(hWin32);
            }

            if (hWin32Parent != IntPtr.Zero && NativeMethods.IsWindow(hWin32Parent) != 0)
            {
                if (post)
                    return NativeMethods.PostMessageW(hWin32Parent, message, wParam, lParam);

                return NativeMethods.SendMessageW(hWin32Parent, message, wParam, lParam);
            }

            return 0;
        }
        /// <summary>
        /// isSynchronous true sends and false posts; the handle travels as lParam.
        /// </summary>
        public int DispatchMessage(int message, int wParam, HWND__* hWnd, bool isSynchronous, object @object)
        {
            return DispatchMessage((uint)message, (uint)wParam, (int)hWnd, !isSynchronous, @object);
        }
        public IntPtr GetDelegateHwnd()
        {
            // This is checked only in debug builds. In release an unset handle comes back as zero,
            // and DispatchMessage then returns 0 unless an object supplies a target.
            Debug.Assert(mDelegateHwnd != IntPtr.Zero);
            return mDelegateHwnd;
        }
        // The native side hands in the window that stands behind this one
        public void SetDelegateHwnd(IntPtr hWnd)
        {
            mDelegateHwnd = hWnd;
        }
        // Private wpfc variables
        private bool bContextHelp;
        private bool bCloseButton;
        private bool bSystemMenu;
        private bool bTabWindow;
        private bool bPanelWindow;
        private bool bIsModal;
        private bool bAllowControlKillFocus;
        private UIElement oNextFocusObject;
        private bool bIsOpen; // Has ShowWindow with SW_SHOW or SW_SHOWNORMAL been called on this window?
        private Grid mGrid; // Main layout grid.
        private TabControl mTabControl; // Used for child tabs in Tab Windows
        private WPFCCanvas mCanvas; // Optional parameter for picture windows
        private UIElement mFocusedObject; // Manual focus

        private bool mMovedAndResized; // True if by Close= Move, Resize, or Move & Resize command
        private bool mCloseByCommand; // Test for valid close by user-resulting OnClosing before OnClosed

        private bool mUseCustomWindowIcon;

        private Delegate mRefreshDelegate;
        private IntPtr mDelegateHwnd;
        public static int nClosingCount = 0; // Counts actual call to Close()
        private int mCancelObjectID; // PB window ID for the Cancel button if this is a dialog sheet.
        private Button mCancelButton;
        private Button mDefaultButton;
        private readonly Collection<RegisteredAcceleratorKey> mAccKeys;

        /// <summary>
        /// Creates each shadow window before recursing into the element's children. Only
        /// FrameworkElement children are visited, and the root object itself is skipped.
        /// </summary>
        public void MapObjectToHwnd(object Object, IntPtr hNativeParent)
        {
            if (Object != null)
            {
                foreach (object child in LogicalTreeHelper.GetChildren((DependencyObject)Object))
                {
                    if (child != null && child is FrameworkElement)
                    {
                        FrameworkElement element = child as FrameworkElement;
                        CreateNativeControlHwnd(element, hNativeParent);
                        MapObjectToHwnd(child, hNativeParent);
                    }
                }
            }
        }
        public void DestroyHwndByObject(object Object, IntPtr hNativeParent)
        {
            if (Object != null)
            {
                foreach (object child in LogicalTreeHelper.GetChildren((DependencyObject)Object))
                {
                    if (child != null && child is FrameworkElement)
                    {
                        FrameworkElement element = child as FrameworkElement;
                        // Children are destroyed before their parent, the reverse of
                        // MapObjectToHwnd.
                        DestroyHwndByObject(child, hNativeParent);
                        DestroyNativeControlHwnd(element, hNativeParent);
                    }
                }
            }
        }
        public void SetResizable(bool bValue)
        {
            ResizeMode = bValue ? ResizeMode.CanResize : ResizeMode.NoResize;
        }
        /// <summary>
        /// Access any control on the window by name.
        /// </summary>
        /// <param name="name"></param>
        /// <returns>Object if found</returns>
        public object GetObject(string name)
        {
            object child = FindName(name);
            if (child == null)
            {
                /* Descend tree looking for it if we don't have children, otherwise we can
                 * loop endlessly since the property doesn't exist.
                 */
                if (VisualTreeHelper.GetChildrenCount(this) > 0)
                    child = WPFCHelper.GetObject(this, name);
                else
                    child = WPFCHelper.GetObjectEx(this, name);
            }
            return child;
        }
        /// <summary>
        /// Only a tab window with a tab control answers, otherwise null. The tab index chooses
        /// which page is searched for the tag.
        /// </summary>
        public object GetObject(int nTag, int tabItemIndex)
        {
            object element = null;

            if (TabWindow && mTabControl != null)
            {
                TabItem tabItem = mTabControl.Items.GetItemAt(tabItemIndex) as TabItem;
                if (tabItem != null)
                    element = WPFCHelper.GetObjectEx(tabItem, nTag);
            }
            return element;
        }
        public object GetObject(int nTag)
        {
            return WPFCHelper.GetObjectEx(this, nTag);
        }
        /// <summary>
        /// Lookup order: the pending NextFocusObject, then the grid's focus scope, then the last
        /// object passed to SetFocusedObject.
        /// </summary>
        public UIElement GetFocusedObject()
        {
            if (oNextFocusObject != null)
                return oNextFocusObject;

            // Overkill? Help PB with focus issue so it won't have two blinking cursors.
            FocusManager.SetIsFocusScope(mGrid, true);
            IInputElement focus = FocusManager.GetFocusedElement(mGrid);
            if (focus == null)
                focus = mFocusedObject;

            return focus as UIElement;
        }
        /// <summary>
        /// A null argument is ignored and the current focus stays.
        /// </summary>
        public void SetFocusedObject(UIElement newFocus)
        {
            if (newFocus != null)
            {
                FocusManager.SetIsFocusScope(mGrid, true);
                FocusManager.SetFocusedElement(mGrid, newFocus);
                newFocus.InvalidateArrange();
                mFocusedObject = newFocus;
                Keyboard.Focus(newFocus);
            }
        }
        /// <summary>
        /// Find PB Default or Cancel buttons by descending the visual tree
        /// and looking for the IsCancel or IsDefault property of each
        /// Button. As soon as we find one, return it. 
        /// </summary>
        public Button GetButton(object parent, string propertyName)
        {
            Button button = null;

            DependencyObject dobj = parent as DependencyObject;
            int i = 0;

            // With visual children, the visual tree is searched depth-first and every child is
            // descended, matching or not. The logical tree is used only when there are none, and
            // there a non-matching Button is not descended.
            if (i < VisualTreeHelper.GetChildrenCount(dobj))
            {
                do
                {
                    DependencyObject child = VisualTreeHelper.GetChild(dobj, i);

                    if (child != null)
                    {
                        FrameworkElement element = child as FrameworkElement;
                        if (element != null)
                        {
                            Button btn = element as Button;
                            if (ButtonWithProperty(btn, propertyName))
                                return btn;
                        }
                    }

                    button = GetButton(child, propertyName);
                    if (button != null)
                        return button;

                    ++i;
                }
                while (i < VisualTreeHelper.GetChildrenCount(dobj));
                return button;
            }

            foreach (object child in LogicalTreeHelper.GetChildren(dobj))
            {
                if (child != null && child is FrameworkElement)
                {
                    Button btn = child as Button;
                    if (btn != null)
                    {
                        if (ButtonWithProperty(btn, propertyName))
                            return btn;
                    }
                    else
                    {
                        button = GetButton(child, propertyName);
                        if (button != null)
                            return button;
                    }
                }
            }

            return button;
        }

        public Button GetDefaultButton(object parent)
        {
            // A button remembered by SetDefaultButton wins over the search, whatever parent is
            // passed.
            return mDefaultButton ?? GetButton(parent, "IsDefault");
        }

        public Button GetCancelButton(object parent)
        {
            return mCancelButton ?? GetButton(parent, "IsCancel");
        }

        /// <summary>
        /// Only one default is remembered at a time. Setting a new one clears the old button's
        /// flag, and clearing forgets the cached one only if it is this same button.
        /// </summary>
        public void SetDefaultButton(Button btn, bool isDefault)
        {
            Debug.Assert(btn != null);
            if (isDefault)
            {
                if (mDefaultButton != null)
                    mDefaultButton.IsDefault = false;
                mDefaultButton = btn;
            }
            else
            {
                if (mDefaultButton == btn)
                    mDefaultButton = null;
            }
            btn.IsDefault = isDefault;
        }

        public void SetDefaultButton(int nID)
        {
            Button lastDefaultButton = GetDefaultButton(this);

            if (lastDefaultButton != null)
                lastDefaultButton.IsDefault = false;

            Button pButton = GetObject(nID) as Button;
            if (pButton != null)
            {
                pButton.IsDefault = true;
                mDefaultButton = pButton;
            }
        }
        public void SetCancelObjectID(int nID)
        {
            mCancelObjectID = nID;
        }
        public int GetCancelObjectID()
        {
            return mCancelObjectID;
        }
        public void ReplaceControl(Control oldControl, Control newControl)
        {
            // Inserting before removing keeps the old index valid. An oldControl not in the grid
            // gives index -1, and Insert then throws.
            mGrid.Children.Insert(mGrid.Children.IndexOf(oldControl), newControl); // Preserve control order
            mGrid.Children.Remove(oldControl);
        }
        // (Re)positions a window.
        public void Move(double left, double top)
        {
            MoveAndResize(left, top, -1, -1);
        }
        // Resizes a window
        public void Resize(double width, double height)
        {
            MoveAndResize(-1, -1, width, height);
        }

        // Allow code to programatically resize a window during OnInitializeWindow.
        public void MoveAndResize(double left, double top, double width, double height)
        {
            // Only exactly -1 leaves left or top unchanged, while any negative width or height is
            // left unchanged. The flag and Manual startup stop OnLoaded from re-centring the
            // window.
            if (left != -1)
                Left = left;
            if (top != -1)
                Top = top;
            if (width >= 0)
                this.Width = width;
            if (height >= 0)
                this.Height = height;
            mMovedAndResized = true;
            WindowStartupLocation = WindowStartupLocation.Manual;
        }
        // Mainly for picture windows, doesn't work on a tab window
        public WPFCCanvas DrawingCanvas()
        {
            if (mCanvas == null) // No reason to keep recreating this wherever it's called.
            {
                mCanvas = new WPFCCanvas();
                // The canvas joins the grid only once, so content must already be set.
                mGrid.Children.Add(mCanvas);
            }
            return mCanvas;
        }
        public void DeleteDrawingCanvas()
        {
            WPFCCanvas c = mCanvas;
            if (c != null)
            {
                IDisposable d = c as IDisposable;
                if (d != null)
                    d.Dispose();
                mGrid.Children.Remove(c);
                mCanvas = null;
            }
        }

        public void DrawImage(int x, int y, Image image)
        {
            WPFCCanvas canvas = DrawingCanvas();
            Canvas.SetLeft(image, x);
            Canvas.SetTop(image, y);
            canvas.Children.Add(image);
        }

        public TabControl GetTabControl()
        {
            return mTabControl;
        }

        public void RedrawObject(UIElement Object)
        {
            if (mRefreshDelegate == null)
                mRefreshDelegate = new Action(RedrawDispatchProc);
            // One cached delegate is reused; the empty work item is queued at Render priority.
            Object.Dispatcher.BeginInvoke(DispatcherPriority.Render, mRefreshDelegate); // queue the work item to the dispatcher
        }
        public void RedrawDispatchProc() // Does nothing. Exists only to refresh window.
        {

        }
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            // Posted rather than sent, so the native paint handling runs after this render pass,
            // not inside it.
            DispatchMessage(Common.WM_PAINT, 0, 0, true, null);
        }
        // The main layout grid is the content; a tab window's tabs are the first TabControl in it
        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);
            // mGrid becomes null when the new content is not a Grid.
            mGrid = newContent as Grid;
            mTabControl = WPFCHelper.FindChildFromLogicalTree(newContent, typeof(TabControl)) as TabControl;
        }
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // ignore all programatic calls to Close for user input
            if (mCloseByCommand)
            {
                // mCloseByCommand is true except inside CloseWindow, so this close came from the
                // user. It is cancelled, and the native side is told and decides.
                e.Cancel = true;
                base.OnClosing(e); // Delegates to subclassed events.
                                   // ignore all CloseButton calls. Behave like PowerBuilder and ignore close option.
                if (IsModal || GetCancelButton(this) != null)
                {
                    // Test for a custom cancel button where we don't want to call IDCANCEL
                    WPFCTag tag = Tag as WPFCTag;
                    // A tag holding "IDCANCELSent" swallows one dispatch and is reset to an empty
                    // string.
                    if (tag != null && (tag.GetUserData() is string &&
                                        Equals(tag.GetUserData(), "IDCANCELSent")))
                        tag.SetUserData("");
                    else
                        DispatchMessage(Common.WM_COMMAND, 2, 0, true, null);
                }
                else
                    DispatchMessage(16, 0, 0, true, null);
            }

            else // PB close command executed (not by user action)
            {
                base.OnClosing(e);

                // MS SetFocus behaves differently when invoked from OnClosing and OnClosed.
                if (!IsModal)
                {
                    IntPtr windowHandle = new WindowInteropHelper(this).Handle;
                    IntPtr focus = NativeMethods.GetFocus();
                    if (focus == windowHandle)
                        NativeMethods.ActivateBackWindow(windowHandle, 0); // make back window active
                    else
                        NativeMethods.SetFocus(focus);
                }
                else  // Attempt to fix KeyGetter Bug in modal dialogs (too soon)
                    WindowsUI.FMWindow.appKeyGetter.WillCloseModalWindow();
            }
        }
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Keeps the last focus as the fallback that GetFocusedObject returns.
            mFocusedObject = GetFocusedObject();
            // Only a programmatic close reports from here, because a user close already dispatched
            // from OnClosing.
            if (!mCloseByCommand)
                DispatchMessage(16, 0, 0, true, null);
            mCloseByCommand = true; // reset variable
        }
        // Keeps the element's tag as a WPFCTag and gives a control with an ID its native shadow window
        private void CreateNativeControlHwnd(FrameworkElement element, IntPtr hNativeParent)
        {
            // A string tag is replaced by its parsed WPFCTag on the first visit, so later passes
            // reuse that parse.
            if (element.Tag is string)
                element.Tag = new WPFCTag(element);

            WPFCTag tag = element.Tag as WPFCTag;
            // The dialog-item check stops repeated mapping from creating a second window with the
            // same ID.
            if (tag != null && tag.GetControlID() != 0 && Module1.GetDlgItem((HWND__*)hNativeParent, tag.GetControlID()) == null)
            {
                // WS_CHILD is always added. For a child window the ID goes where a menu handle
                // would, and the window has zero size.
                Module1.CreateWindowExW((int)tag.GetExStyle(), "STATIC", null, (int)tag.GetStyle() | Common.WS_CHILD, 0, 0, 0, 0,
                                        (HWND__*)hNativeParent, (void*)tag.GetControlID(), null, null);
            }
        }
        private void DestroyNativeControlHwnd(FrameworkElement element, IntPtr hNativeParent)
        {
            IntPtr hWin32 = (IntPtr)WPFCHelper.GetObjectHwnd(element);
            if (hWin32 != IntPtr.Zero)
            {
                NativeMethods.DestroyWindow(hWin32);
            }
        }

        /// <summary>
        /// Freezes the first laid-out size as the minimum, but only where no minimum of 1 or more
        /// was already set.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            /* Prevent window from resizing when ResizeMode Property is set to NoResize */
            if (this.ActualWidth > 0 && this.MinWidth < 1.0f)
                this.MinWidth = this.ActualWidth;
            if (this.ActualHeight > 0 && this.MinHeight < 1.0f)
                this.MinHeight = this.ActualHeight;

            // This message is sent synchronously, before the startup position below is settled.
            DispatchMessage(24, 1, 0, false, null);
            if (!mMovedAndResized)
            {
                /* The Left and Top properties of a window will start referring to
                 * window coordinates rather than screen coordinates once the
                 * Left or Top property has been set by the user
                 */
                ClearValue(Window.LeftProperty);
                ClearValue(Window.TopProperty);
                WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            // From here on any close counts as a user close until CloseWindow runs.
            mCloseByCommand = true;
            IsOpen = true;
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            Key key = e.Key == Key.System ? e.SystemKey : e.Key; // Alt combinations come as Key.System
            int cmd = GetAcceleratorCmd(GetDelegateHwnd(), GetCurrentModifier(), key);
            if (cmd != 0)
            {
                // For example, cmd 101 becomes wParam 0x00010065.
                DispatchMessage(Common.WM_COMMAND, (uint)cmd | 1 << 16, 0, false, null); // HIWORD 1: from an accelerator
                e.Handled = true;
            }
        }

        private bool ButtonWithProperty(Button btn, string propName)
        {
            if (btn != null)
            {
                if (propName == "IsDefault" && btn.IsDefault)
                    return true;
                if (propName == "IsCancel" && btn.IsCancel)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Bits are Alt 1, Ctrl 2, Shift 4 and Win 8, so Ctrl+Shift gives 6. An accelerator needs
        /// this exact set.
        /// </summary>
        private int GetCurrentModifier()
        {
            int modifiers = 0;
            if (Keyboard.IsKeyDown(Key.LeftAlt) || Keyboard.IsKeyDown(Key.RightAlt))
                modifiers |= 1;
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                modifiers |= 2;
            if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                modifiers |= 4;
            if (Keyboard.IsKeyDown(Key.LWin) || Keyboard.IsKeyDown(Key.RWin))
                modifiers |= 8;
            return modifiers;
        }
        /// <summary>
        /// key is a virtual-key code. Duplicates are kept, and the first registered match wins.
        /// </summary>
        public virtual void RegisterAcceleratorKey(int modifier, int key, int cmd, IntPtr hwnd)
        {
            var accKey = new RegisteredAcceleratorKey();
            accKey.mModifierKey = modifier;
            accKey.mAcceleratorKey = KeyInterop.KeyFromVirtualKey(key);
            accKey.mCommandID = cmd;
            accKey.mHwnd = (HWND__*)hwnd;
            mAccKeys.Add(accKey);
        }
        private int GetAcceleratorCmd(IntPtr hwnd, int modifier, Key key)
        {
            // Highly likely that the loop will fail most of the time. Rely on [return 0] to exit loop.
            for (int i = 0; i < mAccKeys.Count; ++i)
            {
                RegisteredAcceleratorKey acc = mAccKeys[i];
                // The registered handle must equal the delegate handle at key time, so keys
                // registered for another window do not fire here.
                if (acc.mAcceleratorKey == key && acc.mHwnd == (HWND__*)hwnd && acc.mModifierKey == modifier)
                    return acc.mCommandID;
            }
            return 0;
        }
        // Registers or unregisters the handler for selection changes in the tab control
        public void EnableTabSelectionChangedEvent(bool enable)
        {
            if (mTabControl != null)
            {
                if (enable)
                    mTabControl.SelectionChanged += OnTabSelectionChanged; // Register and activate
                else
                    mTabControl.SelectionChanged -= OnTabSelectionChanged; // Unregister
            }
        }
        // Tells the delegate window that the window's own tab control changed its page
        private void OnTabSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.OriginalSource != mTabControl)
                return; // bubbled up from a selector inside a page

            // The buffer lives in this stack frame, so the dispatch below must stay a send (post
            // false); a posted message would carry a stale pointer.
            IntPtr* nmhdr = stackalloc IntPtr[3]; // NMHDR: hwndFrom, idFrom, code
            nmhdr[0] = (IntPtr)WPFCHelper.GetObjectHwnd(mTabControl);
            nmhdr[1] = (IntPtr)WPFCHelper.GetObjectID(mTabControl);
            *(int*)(nmhdr + 2) = TCN_SELCHANGE;
            DispatchMessage(WM_NOTIFY, (uint)WPFCHelper.GetObjectID(mTabControl), (int)nmhdr, false, null);
        }
        private const uint WM_NOTIFY = 0x004E;
        private const int TCN_SELCHANGE = -551;
        // This allows XPWindow to hide close command when the custom close event is registered from Close Event
        public bool IsClosedBySysCommand()
        {
            // True except while CloseWindow is running, including before the window loads.
            return mCloseByCommand;
        }
        // Intialize a WPFCWindow from a WPFC window as it is being allocated
        public static WPFCWindow FromPtr(IntPtr pWPFObject)
        {
            return NativeMethods.GetWindowFromNativeObject(pWPFObject);
        }
    }
}
