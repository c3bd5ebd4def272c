/*
 * Provides static event handlers for TextBox and PasswordBox that turn WPF edit events into
 * Win32-style WM_COMMAND notifications. These are dispatched through the owning WPFCWindow, with
 * wParam holding the control ID in its low word and an EN_ code in its high word. A static flag
 * shared by all text boxes suppresses change notifications while an IME composition is in
 * progress: composition start sets it, and preview text input clears it. Password boxes also show
 * an image at the right edge while Caps Lock is on and they have focus.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using WPFC;

namespace WPFC
{
    public class WPFCTextBox : TextBox
    {
        public WPFCTextBox()
        {
        }

        unsafe public static void OnGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (tb != null)
            {
                // Sends WM_SETFOCUS to the window that holds the text box; the whole text is
                // selected only when focus arrived through Tab.
                Module1.SendMessageW((Interop.HWND__*)WPFCHelper.GetObjectHwnd(sender), Common.WM_SETFOCUS, 0, 0);
                if(e.KeyboardDevice.IsKeyDown(Key.Tab))
                {
                    tb.SelectAll();
                }
            }
        }

        unsafe public static void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            Debug.Assert(tb != null);
            // Focus is recorded before dispatching because the change handler may move it; it is
            // restored below if it was lost.
            bool oldKeyboardFocus = (Keyboard.FocusedElement == tb );
            // Notifications are skipped during IME composition. Example wParam for ID 5: 5 |
            // (EN_CHANGE << 16), since the shift binds tighter than the OR.
            if(!mComposingIMEText)
            {
                ((WPFCWindow)WPFCHelper.GetWindow(tb)).DispatchMessage(Common.WM_COMMAND, (ushort)WPFCHelper.GetObjectID(tb) | Common.EN_CHANGE << 16, (int)WPFCHelper.GetObjectHwnd(tb), false, sender);
            }
            if( oldKeyboardFocus && (Keyboard.FocusedElement != tb) )
            {
                Keyboard.Focus(tb);
            }
        }

        public static void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            mComposingIMEText = false;
        }

        public static void OnTextCompInputStart(object sender, TextCompositionEventArgs e)
        {
            mComposingIMEText = true;
        }

        // when the textbox has a maxlength and user paste the text from clipboard which has a longer length, the text will be truncated but with undesired scrolling behavior
        // so we need to verify the text size befor exec the paste command by handle the PASTE event
        unsafe public static void CheckPastedSize(object sender, DataObjectPastingEventArgs e)
        {
            bool hasDataForFormat = e.SourceDataObject.GetDataPresent(DataFormats.Text, true);
            
            if (hasDataForFormat)
            {
                TextBox tb = sender as TextBox;
                string textData = e.SourceDataObject.GetData(DataFormats.Text) as string;
                // Measures the resulting length, with the selection replaced. For example,
                // MaxLength 10, text 8, selection 3, paste 6 gives 6 - 3 + 8 = 11 > 10, so the
                // paste is cancelled and EN_MAXTEXT is sent.
                if (tb.MaxLength > 0 && textData.Length - tb.SelectedText.Length + tb.Text.Length > tb.MaxLength)
                {
                    e.CancelCommand();
                    ((WPFCWindow)WPFCHelper.GetWindow(tb)).DispatchMessage(Common.WM_COMMAND, (ushort)WPFCHelper.GetObjectID(tb) | Common.EN_MAXTEXT << 16, (int)WPFCHelper.GetObjectHwnd(tb), true, sender);
                }
            }

        }

        public static void OnSelectionChanged(object sender, RoutedEventArgs e)
        {
            if(sender is TextBox)
            {
                // Stops further routing of selection changes from text boxes.
                e.Handled = true;
            }
        }

        unsafe public static void OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            PasswordBox pwdBox = sender as PasswordBox;
            
            Debug.Assert(pwdBox != null);
            ((WPFCWindow)WPFCHelper.GetWindow(pwdBox)).DispatchMessage(Common.WM_COMMAND, (ushort)WPFCHelper.GetObjectID(pwdBox) | Common.EN_CHANGE << 16, (int)WPFCHelper.GetObjectHwnd(pwdBox), false, sender);

        }

        public static void OnPasswordGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            HandleCapsLockIfNeeded(sender, true);
        }
        public static void OnPasswordLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            HandleCapsLockIfNeeded(sender, false);
        }
        protected static void HandleCapsLockIfNeeded(object sender, bool focus)
        {
            PasswordBox pwdBox = sender as PasswordBox;
            
            Debug.Assert(pwdBox != null);
            
            ImageBrush imgBrush = null;
            // With Caps Lock on and gaining focus, an image brush aligned to the right is built,
            // and 16 units of right padding keep the text off it.
            if (System.Console.CapsLock && focus)
            {
                Image img = new Image();
                var imgTag = img.Tag as WPFCTag;
                if (imgTag == null)
                {
                    imgTag = new WPFCTag();
                    img.Tag = imgTag;
                }
                imgTag.SetImageType((int)Common.eImageType.BMP_IMAGE);
                // Image type and ID are passed to WPFCHelper, which loads the picture into
                // img.Source.
                imgTag.SetImageID(17102);
                WPFCHelper.SetImageObjectWithImage(img);
                imgBrush = new ImageBrush(img.Source);
                imgBrush.AlignmentX = AlignmentX.Right;
                imgBrush.Stretch = System.Windows.Media.Stretch.Uniform;
                Thickness pad = pwdBox.Padding;
                pad.Right += 16;
                pwdBox.Padding = pad;
            }
            else if (pwdBox.Background != null)
            {
                Thickness pad = pwdBox.Padding;
                // The padding is only reduced when at least 16 remain, so repeated focus loss
                // cannot make it negative.
                if (pad.Right >= 16)
                {
                    pad = pwdBox.Padding;
                    pad.Right -= 16;
                    pwdBox.Padding = pad;
                }
            }
            if (imgBrush != null)
            {
                Grid grid = WPFCHelper.FindVisualParent(pwdBox, typeof(Grid)) as Grid;
                // A surrounding Grid tagged "PhantomGrid" gets the window brush, so the area
                // around the image is painted.
                if (grid != null && grid.Tag == "PhantomGrid")
                {
                    grid.Background = SystemColors.WindowBrush;
                }
                pwdBox.Background = imgBrush;
            }
            else
            {
                // Without the image the box returns to the window brush background.
                pwdBox.Background = SystemColors.WindowBrush;
            }

        }
        // for IME input
        private static bool mComposingIMEText = false;
        
    }
}
