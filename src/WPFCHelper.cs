/*
 * Static helpers that bridge WPF elements and Win32/MFC windows. They find elements in the visual
 * or logical tree by WPFCTag control ID, name or exact type, and walk upward to the enclosing
 * Window, TabItem or typed visual parent. They map an element to a native child HWND through its
 * window's delegate HWND, the tab page order and the control ID. They also load bitmap, PNG and
 * icon resources into Image controls. Bitmaps and icons are funnelled through
 * SetImageWithBitmapTrasparent, which can colour-key one colour to transparent and recolour black.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Interop;

namespace WPFC
{
    partial class WPFCHelper
    {
        public static string kTagControlID = "ID";
        public static string kTagBMPID = "BMP";

        /// <summary>
        /// Walks logical parents upward starting above the control, so the control itself is never
        /// returned even if it is a Window. Returns the first Window found, or null when the
        /// logical chain ends first.
        /// </summary>
        public static Window GetWindow(object control)
        {
            System.Windows.DependencyObject parent = control as System.Windows.DependencyObject;

            // Debug.Assert is only evaluated in debug builds.
            Debug.Assert(parent != null, "WPFCHelper::GetWindow() can not have a null object!");

            Window window = null;

            do
            {
                parent = LogicalTreeHelper.GetParent(parent);

                if (parent == null)
                    break;

                window = parent as Window;

                if (window != null)
                    break;
            } while (parent != null);

            return window;
        }

        /// <summary>
        /// When forModal is true, it prefers the active window attached to the calling thread.
        /// Otherwise, or when there is no active window, it falls back to the main window object
        /// from AfxGetMainWnd.
        /// </summary>
        public static unsafe HWND__* FindAWindowAsOwner(bool forModal)
        {
            HWND__* hWnd = null;
            if (forModal)
            {
                hWnd = Module1.GetActiveWindow();
                if (hWnd != null)
                {
                    return hWnd;
                }
            }
            CWnd* mainWnd = Module1.AfxGetMainWnd();
            // Reads the HWND__ pointer stored at byte offset 32 of the object returned by
            // AfxGetMainWnd; with no main window the result is null.
            hWnd = (mainWnd != null) ? *(HWND__**)((byte*)mainWnd + 32) : null;

            return hWnd;
        }

        /// <summary>
        /// Copies each public property that exists on the source onto a writable property of the
        /// same name on the destination. Null source values are skipped, so the destination keeps
        /// its current value for those. Type compatibility is not checked, so a mismatched value
        /// makes SetValue throw.
        /// </summary>
        public static void CloneObjectProperties(object dstObj, object srcObj)
        {
            System.Type dstType = dstObj.GetType();
            System.Type srcType = srcObj.GetType();

            System.Reflection.PropertyInfo[] properties = srcType.GetProperties();
            for (int i = 0; i < properties.Length; i++)
            {
                System.Reflection.PropertyInfo srcPropertie = properties[i];
                System.Reflection.PropertyInfo dstPropertie;
                if (dstType == srcType)
                {
                    dstPropertie = srcPropertie;
                }
                else
                {
                    // For different types the property is matched by name only; a name missing on
                    // the destination gives null, and that property is skipped.
                    dstPropertie = dstType.GetProperty(srcPropertie.Name);
                }

                if (dstPropertie != null && dstPropertie.CanWrite)
                {
                    object value = srcPropertie.GetValue(srcObj, null);
                    if (value != null)
                    {
                        dstPropertie.SetValue(dstObj, value, null);
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first search of the visual tree for the first element whose WPFCTag control ID
        /// equals nID. Each child is tested, then its whole subtree is searched before the next
        /// sibling. The parent itself is never tested. parent must be a DependencyObject, or the
        /// cast throws.
        /// </summary>
        public static object GetObject(object parent, int nID)
        {
            System.Windows.DependencyObject parentDependency = (System.Windows.DependencyObject)parent;
            FrameworkElement fe;
            object resultObject = null;

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parentDependency); i++)
            {
                System.Windows.DependencyObject visualChild = VisualTreeHelper.GetChild(parentDependency, i);
                if (visualChild != null)
                {
                    fe = visualChild as FrameworkElement;
                    if (fe != null && !WPFCHelper.IsWindowType(fe))
                    {
                        WPFCTag tag = fe.Tag as WPFCTag;
                        if (tag != null && tag.GetControlID() == nID)
                             return fe;
                    }
                }
                // Recursion runs even for Window-type or untagged children, so elements inside a
                // nested window are still searched.
                resultObject = GetObject(visualChild, nID);
                if (resultObject != null)
                    return resultObject;
            }

            return resultObject;
        }

        /// <summary>
        /// Same visual-tree traversal as the ID overload, but it matches FrameworkElement.Name and
        /// does not exclude window types.
        /// </summary>
        public static object GetObject(object parent, string name)
        {
            System.Windows.DependencyObject parentDependency = (System.Windows.DependencyObject)parent;
            FrameworkElement fe;
            object resultObject = null;

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parentDependency); i++)
            {
                System.Windows.DependencyObject visualChild = VisualTreeHelper.GetChild(parentDependency, i);
                if (visualChild != null)
                {
                    fe = visualChild as FrameworkElement;
                    if (fe != null && fe.Name == name)
                        return fe;
                }
                resultObject = GetObject(visualChild, name);
                if (resultObject != null)
                    return resultObject;
            }

            return resultObject;
        }

        /// <summary>
        /// Logical-tree counterpart of GetObject. The parent itself is tested first, and only
        /// FrameworkElement children are descended into. A match is accepted from a WPFCTag in Tag,
        /// or from a WPFCTag built from the element when Tag holds a plain string. Window-type
        /// elements are never matched, but their logical children are still searched.
        /// </summary>
        public static object GetObjectEx(object parent, int nID)
        {
            FrameworkElement element = parent as FrameworkElement;
            object resultObject = null;

            if (element != null && !WPFCHelper.IsWindowType(element))
            {
                WPFCTag tag = element.Tag as WPFCTag;
                if (tag != null && tag.GetControlID() == nID)
                    return element;
                else
                {
                    // Only an exact string Tag is converted; other Tag types that are not WPFCTag
                    // are ignored.
                    if (element.Tag != null && element.Tag.GetType() == typeof(string))
                    {
                        WPFCTag wpfcTag = new WPFCTag(element);
                        if (wpfcTag != null && wpfcTag.GetControlID() == nID)
                            return element;
                    }
                }
            }

            System.Windows.DependencyObject parentDependency = parent as System.Windows.DependencyObject;

            if (parentDependency != null)
            {
                // Logical children can include non-element content such as strings, which the
                // FrameworkElement check below skips.
                System.Collections.IEnumerator visualChildren = LogicalTreeHelper.GetChildren(parentDependency).GetEnumerator();

                try
                {
                    while (visualChildren.MoveNext())
                    {
                        object visualChild = visualChildren.Current;
                        if (visualChild != null && visualChild is FrameworkElement)
                        {
                            resultObject = GetObjectEx(visualChild, nID);
                            if (resultObject != null)
                                return resultObject;
                        }
                    }
                }
                finally
                {
                    // This mirrors foreach: the non-generic enumerator is disposed only if it
                    // implements IDisposable.
                    IDisposable disposable = visualChildren as IDisposable;
                    if (disposable != null) disposable.Dispose();
                }
            }
            return resultObject;
        }

        /// <summary>
        /// Name-based logical-tree search: the parent itself is checked first, then the
        /// FrameworkElement children in order, depth first, with no window-type exclusion.
        /// </summary>
        public static object GetObjectEx(object parent, string name)
        {
            object resultObject = null;

            FrameworkElement element = parent as FrameworkElement;

            if (element != null && element.Name == name)
                return element;

            System.Windows.DependencyObject parentDependency = parent as System.Windows.DependencyObject;

            if (parentDependency != null)
            {
                System.Collections.IEnumerator visualChildren = LogicalTreeHelper.GetChildren(parentDependency).GetEnumerator();

                try
                {
                    while (visualChildren.MoveNext())
                    {
                        object visualChild = visualChildren.Current;
                        if (visualChild != null && visualChild is FrameworkElement)
                        {
                            resultObject = GetObjectEx(visualChild, name);
                            if (resultObject != null)
                                return resultObject;
                        }
                    }
                }
                finally
                {
                    IDisposable disposable = visualChildren as IDisposable;
                    if (disposable != null) disposable.Dispose();
                }
            }

            return resultObject;
        }

        /// <summary>
        /// Scans only the keys of the window's own resource dictionary, comparing their ToString()
        /// text, and returns the first match or null. Example: a style keyed by typeof(Button)
        /// matches "System.Windows.Controls.Button". Ancestor and application resources are not
        /// consulted, because FindResource is not used.
        /// </summary>
        public static object GetStyleByKey(System.Windows.Window window, string styleKey)
        {
            foreach (object key in window.Resources.Keys)
            {
                if (key.ToString() == styleKey)
                {
                    return window.Resources[key];
                }
            }

            return null;
        }

        /// <summary>
        /// Matches only the exact Window type, or a WPFCWindow including its subclasses. A class
        /// derived from Window but not from WPFCWindow returns false.
        /// </summary>
        public static bool IsWindowType(FrameworkElement element)
        {
            return element.GetType() == typeof(System.Windows.Window) || element is WPFCWindow;
        }

        /// <summary>
        /// Example: 1001 becomes "IDC_1001".
        /// </summary>
        public static string ControlIntToString(int nID)
        {
            return ("IDC_" + nID);
        }

        /// <summary>
        /// Parses everything after the first "IDC_", so "MY_IDC_42" gives 42 and a string with no
        /// "IDC_" gives 0. A non-numeric suffix makes Int32.Parse throw FormatException.
        /// </summary>
        public static int ControlStringToInt(string stringID)
        {
            int pos = stringID.IndexOf("IDC_");
            if (pos != -1)
            {
                return Int32.Parse(stringID.Substring(pos + 4));
            }

            return 0;
        }

        /// <summary>
        /// Returns the WPFCTag control ID, or 0 for window types and for elements whose Tag is not
        /// a WPFCTag. Unlike GetObjectEx, it does not parse string tags.
        /// </summary>
        public static int GetObjectID(object @object)
        {
            FrameworkElement element = @object as FrameworkElement;
            if (!WPFCHelper.IsWindowType(element))
            {
                WPFCTag tag = element.Tag as WPFCTag;
                if (tag != null)
                    return tag.GetControlID();
            }

            return 0;
        }

        /// <summary>
        /// Same upward logical walk as GetWindow; it returns the nearest enclosing TabItem,
        /// excluding the object itself, or null.
        /// </summary>
        public static TabItem GetTabItemFromObject(object control)
        {
            System.Windows.DependencyObject parent = control as System.Windows.DependencyObject;

            Debug.Assert(parent != null, "WPFCHelper::object() can not have a null object!");

            TabItem tabItem = null;

            do
            {
                parent = LogicalTreeHelper.GetParent(parent);

                if (parent == null)
                    break;

                tabItem = parent as TabItem;

                if (tabItem != null)
                    break;
            } while (parent != null);

            return tabItem;
        }

        /// <summary>
        /// pageIndex is the zero-based position of the enclosing TabItem among its TabControl's
        /// item containers. Example: an object on the second tab matches pageIndex 1. An object
        /// outside any TabItem returns false.
        /// </summary>
        public static bool ObjectBelongsToTabItem(object @object, int pageIndex)
        {
            Debug.Assert(@object != null, "WPFCHelper::ObjectBelongToTabItem() can not have a null object!");
            TabItem tabItem = WPFCHelper.GetTabItemFromObject(@object);
            if (tabItem != null && (ItemsControl.ItemsControlFromItemContainer(tabItem).ItemContainerGenerator.IndexFromContainer(tabItem) == pageIndex))
                return true;

            return false;
        }

        /// <summary>
        /// Takes ownership of hIcon: the icon is converted to a GDI+ bitmap, colour-keyed at its
        /// pixel size through SetImageWithBitmapTrasparent, and then both the temporary HBITMAP and
        /// the icon handle are released. Callers must not use hIcon afterwards.
        /// </summary>
        public static unsafe Image ImageFromHIcon(HICON__* hIcon)
        {
            System.IntPtr ptr = new System.IntPtr(hIcon);
            System.Drawing.Icon Icon = System.Drawing.Icon.FromHandle(ptr);
            Image image = new Image();
            // GetHbitmap creates a new GDI handle, which is deleted as soon as its pixels have
            // been copied into the Image.
            System.IntPtr hBitmap = Icon.ToBitmap().GetHbitmap();
            SetImageWithBitmapTrasparent(image, (HBITMAP__*)hBitmap.ToPointer(), true, true);
            Module1.DeleteObject(hBitmap.ToPointer());
            // Icon.FromHandle does not take ownership, so the handle is destroyed explicitly here.
            System.IntPtr iconHandle = Icon.Handle;
            Module1.DestroyIcon((HICON__*)iconHandle.ToPointer());
            return image;
        }

        /// <summary>
        /// Int32Rect.Empty copies the whole bitmap into a WPF BitmapSource. The caller keeps
        /// ownership of hBitmap and must delete it. Width and Height are not set here.
        /// </summary>
        public static unsafe Image ImageFromHBitmap(HBITMAP__* hBitmap)
        {
            Image image = new Image();
            System.IntPtr ptrBitmap = new System.IntPtr(hBitmap);
            System.Windows.Media.Imaging.BitmapSource bitmapSource;
            System.Windows.Int32Rect sourceRect = System.Windows.Int32Rect.Empty;
            bitmapSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(ptrBitmap, System.IntPtr.Zero, sourceRect, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
            image.Source = bitmapSource;
            return image;
        }

        /// <summary>
        /// Same conversion as ImageFromHBitmap, returning only the source; hBitmap stays owned by
        /// the caller.
        /// </summary>
        public static unsafe System.Windows.Media.ImageSource ImageSourceFromHBitmap(HBITMAP__* hBitmap)
        {
            System.IntPtr ptrBitmap = new System.IntPtr(hBitmap);
            System.Windows.Int32Rect sourceRect = System.Windows.Int32Rect.Empty;

            return System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(ptrBitmap, System.IntPtr.Zero, sourceRect, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
        }

        /// <summary>
        /// Dispatches on the tag's image type: 1 loads a bitmap, 2 a PNG and 3 an icon resource.
        /// Any other type asserts in debug builds and returns false. Image.Tag must hold a WPFCTag.
        /// </summary>
        public static bool SetImageObjectWithImage(Image imageObject)
        {
            bool result = false;

            WPFCTag tag = imageObject.Tag as WPFCTag;

            Debug.Assert(tag != null, "WPFCHelper::SetImageObjectWithImage() needs to have a valid tag property!");

            // Image ID 0 returns false before the image type is examined.
            if (tag.GetImageID() == 0)
                return false;

            int type = tag.GetImageType();

            switch (type)
            {
                case 1:
                {
                    result = SetImageObjectWithBitmap(imageObject);
                    break;
                }
                case 2:
                {
                    result = SetImageObjectWithPNG(imageObject);
                    break;
                }
                case 3:
                {
                    result = SetImageObjectWithIcon(imageObject);
                    break;
                }
                default:
                {
                    Debug.Assert(false, "WPFCHelper::SetImageObjectWithImage() not implemented yet with these image types!");
                    break;
                }
            }

            return result;
        }

        public static unsafe bool SetImageObjectWithBitmap(Image imageObject)
        {
            WPFCTag tag = imageObject.Tag as WPFCTag;
            Debug.Assert(tag != null, "WPFCHelper::SetImageObjectWithBitmap() needs to have a valid tag property!");
            // The ID is narrowed to 16 bits and then turned into a pointer, the integer-resource
            // form the Win32 resource calls accept. IDs above 65535 lose their high bits; for
            // example, 65537 becomes 1.
            ushort* nID = (ushort*)(ushort)(tag.GetImageID());

            // AfxFindResourceHandle picks the module holding the resource before loading. A failed
            // load gives null, which SetImageWithBitmapTrasparent rejects with false.
            HBITMAP__* hBitmap = (HBITMAP__*)Module1.LoadImageW(Module1.AfxFindResourceHandle(nID, (ushort*)2), nID, 0, 0, 0, 0x2000);
            bool result = SetImageWithBitmapTrasparent(imageObject, hBitmap, true, true);

            // The loaded bitmap is deleted because SetImageWithBitmapTrasparent has already copied
            // its pixels into the Image.
            Module1.DeleteObject(hBitmap);
            return result;
        }

        public static unsafe bool SetImageObjectWithPNG(Image imageObject)
        {
            WPFCTag tag = imageObject.Tag as WPFCTag;
            Debug.Assert(tag != null, "WPFCHelper::SetImageObjectWithPNG() needs to have a valid tag property!");
            ushort* nID = (ushort*)(ushort)(tag.GetImageID());

            // fixed pins the "PNG" type name, so the pointer passed as the wide-string resource
            // type is valid only inside this block. All lookups therefore happen within it.
            fixed (char* type = "PNG")
            {
                void* hInst = Module1.AfxFindResourceHandle(nID, (ushort*)type);
                void* hResource = Module1.FindResourceW(hInst, nID, (ushort*)type);
                if (hResource == null)
                    return false;

                // The resource bytes are read in place from the module, and the buffer overload
                // copies them before decoding.
                return SetImageObjectWithPNG(imageObject, (byte*)Module1.LockResource(Module1.LoadResource(hInst, hResource)), Module1.SizeofResource(hInst, hResource));
            }
        }

        public static unsafe bool SetImageObjectWithIcon(Image imageObject)
        {
            WPFCTag tag = imageObject.Tag as WPFCTag;
            Debug.Assert(tag != null, "WPFCHelper::SetImageObjectWithIcon() needs to have a valid tag property!");
            ushort* nID = (ushort*)(ushort)(tag.GetImageID());

            // A failed load returns false. On success the icon handle is consumed by
            // ImageFromHIcon, which also sizes the temporary Image from the bitmap.
            HICON__* hIcon = (HICON__*)Module1.LoadImageW(Module1.AfxFindResourceHandle(nID, (ushort*)14), nID, 1, 0, 0, 0x40);
            if (hIcon == null)
                return false;

            // The temporary Image's Source and size are copied onto imageObject, because
            // ImageFromHIcon builds its own Image.
            Image image = ImageFromHIcon(hIcon);
            imageObject.Source = image.Source;
            imageObject.Width = image.Width;
            imageObject.Height = image.Height;
            return true;
        }

        /// <summary>
        /// Copies bufferSize unmanaged bytes into a managed array and decodes them through a
        /// MemoryStream. It returns true without inspecting the result, and unlike the bitmap and
        /// icon paths it leaves Width and Height alone.
        /// </summary>
        public static unsafe bool SetImageObjectWithPNG(Image imageObject, byte* pBuffer, uint bufferSize)
        {
            System.Windows.Media.Imaging.BitmapImage bitmap = new System.Windows.Media.Imaging.BitmapImage();
            byte[] buffer = new byte[bufferSize];
            System.IntPtr ptrBuffer = new System.IntPtr(pBuffer);
            System.Runtime.InteropServices.Marshal.Copy(ptrBuffer, buffer, 0, (int)bufferSize);
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            ms.Write(buffer, 0, buffer.Length);
            // Write leaves the position at the end, so the stream is rewound or the decoder would
            // find nothing to read.
            ms.Position = 0;

            bitmap.BeginInit();
            bitmap.StreamSource = ms;
            bitmap.EndInit();

            imageObject.Source = bitmap;

            return true;
        }

        /// <summary>
        /// Returns false when either argument is null. The HBITMAP is only read, so the caller
        /// keeps ownership. With useImgResSize set, the Image takes the bitmap's pixel size.
        /// bTransparent false copies the bitmap as is. Otherwise one key colour becomes transparent
        /// and opaque black becomes the window text colour.
        /// </summary>
        public static unsafe bool SetImageWithBitmapTrasparent(Image imageObject, HBITMAP__* hBitmap, bool bTransparent, bool useImgResSize)
        {
            if (hBitmap != null && imageObject != null)
            {
                System.IntPtr ptrBitmap = new System.IntPtr(hBitmap);
                using System.Drawing.Bitmap bitmap = System.Drawing.Image.FromHbitmap(ptrBitmap);

                if (useImgResSize)
                {
                    imageObject.Width = bitmap.Width;
                    imageObject.Height = bitmap.Height;
                }

                if (!bTransparent)
                {
                    // This copy is a new handle made from the GDI+ bitmap, so it is deleted right
                    // after conversion.
                    System.IntPtr hBitmapCopy = bitmap.GetHbitmap();
                    System.Windows.Int32Rect sourceRect = System.Windows.Int32Rect.Empty;

                    System.Windows.Media.ImageSource imageSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmapCopy, System.IntPtr.Zero, sourceRect, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                    imageObject.Source = imageSource;
                    Module1.DeleteObject(hBitmapCopy.ToPointer());
                    return true;
                }

                //always consider the first pixel is the desired transparent color
                System.Drawing.Color transparentColor = bitmap.GetPixel(0, 0);

                //set the transparent color to opacity mask of the image object
                SolidColorBrush opacityMask = imageObject.OpacityMask as SolidColorBrush;
                // A SolidColorBrush OpacityMask overrides the top-left pixel as the key, alpha
                // included. Other brush types are ignored. Example: a mask of #FFFF00FF makes
                // opaque magenta pixels transparent.
                if (opacityMask != null)
                {
                    transparentColor = System.Drawing.Color.FromArgb(opacityMask.Color.A, opacityMask.Color.R, opacityMask.Color.G, opacityMask.Color.B);
                }

                //replace the black color with the system window text color
                using System.Drawing.Bitmap bitmapReplacedColors = new System.Drawing.Bitmap(bitmap.Width, bitmap.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                using System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmapReplacedColors);
                // The bitmap is redrawn onto a 32bpp ARGB canvas so that individual pixels can
                // receive alpha.
                g.DrawImage(bitmap, 0, 0);

                // The WPF system colour is converted to a System.Drawing.Color for SetPixel.
                System.Drawing.Color black = System.Drawing.Color.FromArgb(SystemColors.WindowTextColor.A, SystemColors.WindowTextColor.R, SystemColors.WindowTextColor.G, SystemColors.WindowTextColor.B);

                // Visits every pixel with GetPixel/SetPixel; a 16×16 bitmap takes 256 reads.
                for (int i = 0; i < bitmapReplacedColors.Width; i++)
                {
                    for (int j = 0; j < bitmapReplacedColors.Height; j++)
                    {
                        System.Drawing.Color pixelColor = bitmapReplacedColors.GetPixel(i, j);
                        // The key is tested first, so when the key colour is black, black pixels
                        // become transparent rather than recoloured.
                        if (pixelColor.Equals(transparentColor))
                        {
                            //transparent the target color
                            bitmapReplacedColors.SetPixel(i, j, System.Drawing.Color.Transparent);
                        }
                        else
                        {
                            // ToArgb is used because Color.Equals also compares known-colour
                            // identity, so a GetPixel result never Equals Color.Black; only opaque
                            // black 0xFF000000 matches.
                            if (pixelColor.ToArgb() == System.Drawing.Color.Black.ToArgb())
                                bitmapReplacedColors.SetPixel(i, j, black);

                        }
                    }
                }

                //set the image to the resulting bitmap
                System.IntPtr hBitmapReplacedColors = bitmapReplacedColors.GetHbitmap();
                // CreateBitmapSourceFromHBitmap copies the pixels, which is why the handle can be
                // deleted on the next line.
                imageObject.Source = Imaging.CreateBitmapSourceFromHBitmap(
                                          hBitmapReplacedColors,
                                          IntPtr.Zero,
                                          Int32Rect.Empty,
                                          System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                Module1.DeleteObject(hBitmapReplacedColors.ToPointer());

                return true;
            }

            return false;
        }

        /// <summary>
        /// The enclosing window must be a WPFCWindow or absent. A plain Window makes the cast throw
        /// InvalidCastException, and no window yields null.
        /// </summary>
        public static unsafe HWND__* GetObjectHwnd(object @object)
        {
            WPFCWindow window = (WPFCWindow)GetWindow(@object);
            return WPFCHelper.GetObjectHwndFromWindow(@object, window);
        }

        /// <summary>
        /// Starts from the window's delegate HWND and, for tab windows, may switch to the page HWND
        /// of the object's tab. It then looks up the child whose dialog ID is the object's WPFCTag
        /// ID. A null window gives null.
        /// </summary>
        public static unsafe HWND__* GetObjectHwndFromWindow(object @object, WPFCWindow window)
        {
            HWND__* hWnd = null;
            if (window != null)
            {
                hWnd = (HWND__*)window.GetDelegateHwnd();

                if (window.TabWindow)
                {
                    if (window.PanelWindow)
                    {
                        // FindVisualParent matches the exact TabControl type, and the page is used
                        // only if that TabControl is the window's own. Objects in nested tab
                        // controls keep the delegate HWND.
                        TabControl tabControl = WPFCHelper.FindVisualParent(@object as DependencyObject, typeof(TabControl)) as TabControl;
                        if (tabControl != null && tabControl == window.GetTabControl())
                        {
                            hWnd = WPFCHelper.GetTabItemHwnd(hWnd, @object);
                        }
                    }
                    else
                    {
                        // Non-panel tab windows always try the page, falling back to the delegate
                        // HWND when the object has no tab or no page window exists.
                        hWnd = WPFCHelper.GetTabItemHwnd(hWnd, @object);
                        if (hWnd == null)
                        {
                            hWnd = (HWND__*)window.GetDelegateHwnd();
                        }
                    }
                }

                int nID = WPFCHelper.GetObjectID(@object);

                hWnd = Module1.GetDlgItem(hWnd, nID);
            }

            return hWnd;
        }

        // The page window of the object's tab item: the index-th child of the window
        public static unsafe HWND__* GetTabItemHwnd(HWND__* hWnd, object @object)
        {
            // Objects outside any TabItem have no page, so null is returned.
            TabItem tabItem = WPFCHelper.GetTabItemFromObject(@object);
            if (tabItem == null)
                return null;

            int pageIndex = ItemsControl.ItemsControlFromItemContainer(tabItem).ItemContainerGenerator.IndexFromContainer(tabItem);
            // GW_CHILD gives the first child in z-order, and each GW_HWNDNEXT moves to the next
            // sibling. The result is right only when the page windows are ordered like the tabs.
            HWND__* hPage = Module1.GetWindow(hWnd, 5 /*GW_CHILD*/);
            // Example: pageIndex 2 takes GW_CHILD and then two GW_HWNDNEXT steps, giving the third
            // child. Running out of siblings gives null. An index of -1 skips the loop and returns
            // the first child.
            for (int i = 0; i < pageIndex && hPage != null; i++)
                hPage = Module1.GetWindow(hPage, 2 /*GW_HWNDNEXT*/);

            return hPage;
        }

        /// <summary>
        /// Builds the element's local bounds at the origin and transforms them by RenderTransform
        /// only. The parent offset, layout transform and RenderTransformOrigin are not applied.
        /// Example: 100×50 with a ScaleTransform of 2 gives (0,0,200,100). The Rect is returned
        /// boxed.
        /// </summary>
        public static System.ValueType GetRectOfObject(FrameworkElement elem)
        {
            Rect bounds = new Rect(0.0, 0.0, elem.ActualWidth, elem.ActualHeight);

            return elem.RenderTransform.TransformBounds(bounds);
        }

        /// <summary>
        /// Walks visual parents upward starting above child and returns the first whose exact type
        /// equals parentType, so subclasses do not match. Returns null when none is found.
        /// </summary>
        public static DependencyObject FindVisualParent(DependencyObject child, Type parentType)
        {
            DependencyObject parent = VisualTreeHelper.GetParent(child);

            if (parent != null)
            {
                while (parent.GetType() != parentType)
                {
                    parent = VisualTreeHelper.GetParent(parent);

                    if (parent == null)
                        break;
                }
            }

            return parent;
        }

        /// <summary>
        /// Pre-order logical-tree search for the first element of exactly childType, testing the
        /// parent itself first and descending only into FrameworkElement children.
        /// </summary>
        public static object FindChildFromLogicalTree(object parent, Type childType)
        {
            object result = null;

            FrameworkElement element = parent as FrameworkElement;

            if (element != null && element.GetType() == childType)
                return element;

            DependencyObject parentDependency = parent as DependencyObject;

            if (parentDependency != null)
            {
                System.Collections.IEnumerator visualChildren = LogicalTreeHelper.GetChildren(parentDependency).GetEnumerator();

                try
                {
                    while (visualChildren.MoveNext())
                    {
                        object visualChild = visualChildren.Current;
                        if (visualChild != null && visualChild is FrameworkElement)
                        {
                            result = FindChildFromLogicalTree(visualChild, childType);
                            if (result != null)
                                return result;
                        }
                    }
                }
                finally
                {
                    IDisposable disposable = visualChildren as IDisposable;
                    if (disposable != null) disposable.Dispose();
                }
            }

            return result;
        }

        /// <summary>
        /// Pre-order visual-tree search that does not test the parent itself. Every child is tested
        /// for an exact type match, but the search recurses only into FrameworkElement children.
        /// </summary>
        public static object FindChildFromVisualTree(object parent, Type childType)
        {
            object result = null;

            if (parent is DependencyObject)
            {
                DependencyObject parentDependency = (DependencyObject)parent;

                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parentDependency); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(parentDependency, i);
                    if (child is DependencyObject && child.GetType() == childType)
                    {
                        return child;
                    }
                    else if (child is FrameworkElement)
                    {
                        // The first match found in a subtree ends the loop and is returned.
                        result = FindChildFromVisualTree(child, childType);
                        if (result != null)
                            break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Converts Win32 '&amp;' mnemonics into WPF '_' access keys. Example: "Save &amp;As"
        /// becomes "Save _As". A doubled "&amp;&amp;" becomes a literal "&amp;", so "Fish
        /// &amp;&amp; Chips" gives "Fish &amp; Chips". A trailing lone '&amp;' is dropped, so
        /// "Exit&amp;" gives "Exit".
        /// </summary>
        public static string ConvertAcceleratorKey(string input)
        {
            string result = input;

            int pos = 0;
            int found;

            do
            {
                found = result.IndexOf("&", pos);
                if (found != -1 && found < result.Length)
                {
                    int amper = found + 1;

                    // A '&' in the last position is left for the final regex to remove, and a
                    // second '&' marks an escaped pair that stays untouched.
                    if (amper < result.Length)
                    {
                        if (result[amper] != '&')
                        {
                            result = result.Remove(found, 1);

                            result = result.Insert(found, @"_");
                        }
                    }
                }

                // Jumps past the marker and the character after it, so both halves of a "&&" pair
                // are skipped. When nothing is found, the loop ends regardless of pos.
                pos = found + 2;
            } while (found != -1 && pos < result.Length);

            // Each '&' that is left, together with the character after it, is replaced by that
            // character alone: "&&" collapses to "&", and a final '&' with nothing after it is
            // removed.
            return System.Text.RegularExpressions.Regex.Replace(result, "&(.?)", "$1");
        }
    }
}
