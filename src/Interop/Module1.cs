/*
 * Forwards calls from managed code to native models held by raw pointer. The callback setters pass
 * their delegate through unchanged, while the string-taking thunks first copy each string into a
 * native UTF-16 buffer owned by a marshal_context that lives only for the call. Alongside them are
 * two WPF helpers for the list view, one walking up the visual tree from a hit element and one
 * choosing a cursor, and P/Invoke declarations for user32, gdi32 and kernel32 that take Win32
 * handles as typed pointers.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using msclr.interop;
using WPFC;

namespace Interop
{
    /*
     *  Module1 is the module's own code: the thunks that hand a managed call, its strings and its
     *  delegates to a native model, the helpers the WPFC list view shares, and the Win32 functions
     *  the module calls. The native functions it also holds (string, vector and lambda runtime, MFC,
     *  the native WPFC controls) are linked in from the client's native code.
     */
    internal static unsafe partial class Module1
    {
        /// <summary>
        /// Passes the delegate straight to the native model with no conversion, as do the other two
        /// sign-in setters below.
        /// </summary>
        public static void _SetSignOutCallback(NativeSignInModel* model, Action<bool> callback)
        {
            model->SetSignOutCallback(callback);
        }

        public static void _SetSignInCallback(NativeSignInModel* model, Action<bool> callback)
        {
            model->SetSignInCallback(callback);
        }

        public static void _SetLoadFilesCallback(NativeSignInModel* model, Action<uint> callback)
        {
            model->SetLoadFilesCallback(callback);
        }

        public static void _InitializeHostFiles(IOpenRemoteModel* model, string hostIPAddress, string hostDisplayName, bool temporarilyTrustHost, Action<int> callback)
        {
            // Both strings are converted in one context, so their buffers stay valid until the
            // using block disposes it after InitializeHostFiles returns; native code must copy any
            // string it keeps past the call.
            using (marshal_context context = new marshal_context())
            {
                model->InitializeHostFiles(ToNativeString(context, hostIPAddress), ToNativeString(context, hostDisplayName), temporarilyTrustHost, callback);
            }
        }

        public static void _SetSearchString(IServerPickerModel* model, string searchString, Action<bool> callback)
        {
            using (marshal_context context = new marshal_context())
            {
                model->SetSearchString(ToNativeString(context, searchString), callback);
            }
        }

        public static void __SignIntoFENVENOR(IServerPickerModel* model, Action<bool> callback)
        {
            model->SignIntoFENVENOR(callback);
        }

        public static void _SetAddNodeCallBack(IServerPickerModel* model, Action<string, string, string, string, bool, uint> callback)
        {
            model->SetAddNodeCallBack(callback);
        }

        public static void _SetEditNodeCallBack(IServerPickerModel* model, Action<string, string, string> callback)
        {
            model->SetEditNodeCallBack(callback);
        }

        // The string's UTF-16 copy, freed with the context
        static ushort* ToNativeString(marshal_context context, string text)
        {
            // Left unassigned here: its only write is through the address handed to the marshaler,
            // so the returned pointer is whatever the marshaler's constructor stores there.
            ushort* result;
            context._clean_up_list.AddLast(new UnicodeStringMarshaler(&result, text));
            return result;
        }

        // The nearest ListViewItem at or above the object in the visual tree
        public static ListViewItem FindListViewItem(object obj)
        {
            // An obj that is not a DependencyObject, null included, becomes null here, and the
            // method returns null without walking.
            DependencyObject element = obj as DependencyObject;
            // Climbs one parent at a time until it reaches a ListViewItem or the tree's root,
            // where GetParent gives null; for a TextBlock inside an item's template it stops at
            // that item. GetParent throws on a DependencyObject that is neither a Visual nor a
            // Visual3D, so obj must be one of those.
            while (element != null && !(element is ListViewItem))
                element = VisualTreeHelper.GetParent(element);
            return element as ListViewItem;
        }

        public static Cursor GetListViewCursor(ListView lview, WPFCListCtrl.CURSOR4LISTVIEW cursor)
        {
            // Only CURSOR_DRAG maps to a cursor, the north-south resize arrows; every other value
            // gives null, meaning no cursor of its own.
            return cursor == WPFCListCtrl.CURSOR4LISTVIEW.CURSOR_DRAG ? Cursors.SizeNS : null;
        }

        /// <summary>
        /// SendMessageW waits for the target window procedure and returns its result; PostMessageW
        /// below only queues the message and returns nonzero on success.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessageW(HWND__* hWnd, uint msg, uint wParam, int lParam);
        [DllImport("user32.dll")]
        public static extern int PostMessageW(HWND__* hWnd, uint msg, uint wParam, int lParam);
        [DllImport("user32.dll")]
        public static extern int SetWindowPos(HWND__* hWnd, HWND__* hWndInsertAfter, int x, int y, int cx, int cy, uint flags);
        /// <summary>
        /// Overload taking hWndInsertAfter as an int, so constants such as Common.HWND_TOP can be
        /// passed without a cast to a handle.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SetWindowPos(HWND__* hWnd, int hWndInsertAfter, int x, int y, int cx, int cy, uint flags);
        /// <summary>
        /// CharSet.Unicode marshals className and windowName as UTF-16, as the W entry point
        /// expects.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern HWND__* CreateWindowExW(int exStyle, string className, string windowName, int style, int x, int y, int width, int height, HWND__* parent, void* menu, void* instance, void* param);
        [DllImport("user32.dll")]
        public static extern int DestroyWindow(HWND__* hWnd);
        [DllImport("user32.dll")]
        public static extern int RedrawWindow(int hWnd, void* lprcUpdate, void* hrgnUpdate, uint flags);
        [DllImport("user32.dll")]
        public static extern HWND__* SetFocus(HWND__* hWnd);
        [DllImport("user32.dll")]
        public static extern int GetDlgCtrlID(HWND__* hWnd);
        [DllImport("user32.dll")]
        public static extern HWND__* GetParent(HWND__* hWnd);
        [DllImport("user32.dll")]
        public static extern HWND__* SetParent(HWND__* hWndChild, HWND__* hWndNewParent);
        [DllImport("user32.dll")]
        public static extern int SetWindowLongW(HWND__* hWnd, int index, int newLong);
        [DllImport("user32.dll")]
        public static extern int GetWindowLongW(HWND__* hWnd, int index);
        [DllImport("user32.dll")]
        public static extern int IsWindowEnabled(HWND__* hWnd);
        [DllImport("user32.dll")]
        public static extern HWND__* GetActiveWindow();
        [DllImport("user32.dll")]
        public static extern HWND__* GetDlgItem(HWND__* hDlg, int nIDDlgItem);
        [DllImport("user32.dll")]
        public static extern HWND__* GetWindow(HWND__* hWnd, uint cmd);
        [DllImport("user32.dll")]
        public static extern uint MapVirtualKeyW(uint code, uint mapType);
        /// <summary>
        /// name is a raw UTF-16 pointer, so it can carry either a string or a resource ordinal made
        /// with MAKEINTRESOURCE; the handle is freed with DestroyIcon or DeleteObject according to
        /// its type.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern void* LoadImageW(void* hInst, ushort* name, uint type, int cx, int cy, uint fuLoad);
        [DllImport("user32.dll")]
        public static extern int DestroyIcon(HICON__* hIcon);
        [DllImport("gdi32.dll")]
        public static extern int DeleteObject(void* hObject);
        /// <summary>
        /// Used in this order: FindResourceW gives hResInfo, LoadResource turns it into a handle,
        /// LockResource gives a pointer to the bytes, and SizeofResource with the same hModule and
        /// hResInfo gives their length.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern void* FindResourceW(void* hModule, ushort* name, ushort* type);
        [DllImport("kernel32.dll")]
        public static extern void* LoadResource(void* hModule, void* hResInfo);
        [DllImport("kernel32.dll")]
        public static extern void* LockResource(void* hResData);
        [DllImport("kernel32.dll")]
        public static extern uint SizeofResource(void* hModule, void* hResInfo);
    }
}
