/*
 * Parses a control's Tag string of semicolon-separated key=value entries into a control ID, an
 * image type and ID, a label target name, and Win32 style and extended-style bits. It also carries
 * an optional HwndHost and a user data object. Create walks the entries once and hands any style=
 * value to ParseStyle, which splits it on '|' and looks up each name in two static tables that
 * InitStyleDictionary fills on first use. Results are read back through the getters, and the image
 * fields can also be overwritten through their setters.
 */
using System;
using System.Collections.Generic;

using System.Windows;
using System.Windows.Controls;

using System.Windows.Interop;
using System.Runtime.InteropServices;


namespace WPFC
{
    /// <summary>
    /// コントロールに設定されているTag情報、Image情報を保持するヘルパークラスです。
    /// このクラスはWPFのHwnd系コントロールでは常に保持しているので、スタイル情報を格納する機能も含んでいます。
    /// </summary>
    public class WPFCTag
    {
        /// <summary>
        /// Image type codes stored in mImageType. Create picks one from a bmp, png or ico entry,
        /// and 0 means no image entry was seen.
        /// </summary>
        public static int kImageTypeNone	= 0;
        public static int kImageTypeBMP	= 1;
        public static int kImageTypePNG	= 2;
        public static int kImageTypeICO	= 3;
        
        /// <summary>
        /// Create matches these keys case-insensitively as a prefix with '=' appended, so "ID=5"
        /// and "id=5" are both read.
        /// </summary>
        private const string kControlID      = "id"  ;
        private const string kImageBMPID     = "bmp" ;
        private const string kImagePNGID     = "png" ;
        private const string kImageICOID     = "ico" ;
        private const string kLabelTargetID  = "target" ;
        private const string kStyle          = "style" ;
        /// <summary>
        /// ToString returns this when no user data has been set.
        /// </summary>
        private const string kIdentity       = "WPFCTag";


        /// <summary>
        /// The constructors set this to null and Create never assigns it, so callers must set it
        /// themselves.
        /// </summary>
        public  System.Windows.Interop.HwndHost HwndHost { set;get;}

        /// <summary>
        /// Set from an id= entry or, for non-window elements, from a bare leading number. It stays
        /// 0 when neither is present.
        /// </summary>
        int mControlID;

        int mImageType;
        int mImageID;

        /// <summary>
        /// Holds the text after target= with spaces removed. It is null until such an entry is
        /// parsed.
        /// </summary>
        string mTargetName;

        /// <summary>
        /// Both style fields only gain bits through OR in ParseStyle and are never cleared after
        /// construction, so repeated Create calls keep flags from earlier calls.
        /// </summary>
        uint mStyle;
        uint mExStyle;

        // 追加で使用する汎用データ領域です.使用の際はユーザーが型にキャストする必要があります。
        object mUserData = null;

        public WPFCTag()
        {
            mControlID = 0;
            mImageType = 0;
            mImageID = 0;
            mStyle = 0;
            mExStyle = 0;
            HwndHost = null;
        }

        /// <summary>
        /// Parses at once and drops Create's bool result, so a tag that cannot be parsed leaves the
        /// numeric fields at 0 and the target name null.
        /// </summary>
        public WPFCTag(FrameworkElement element)
        {
            mControlID = 0;
            mImageType = 0;
            mImageID = 0;
            mStyle = 0;
            mExStyle = 0;
            HwndHost = null;
            Create(element);
        }

        /// <summary>
        /// Returns false without touching any field when the Tag is not a string, is empty, or
        /// holds only semicolons and spaces. Otherwise it returns true, even if no key was
        /// recognised.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Create(FrameworkElement element)
        {
            String s = (element.Tag as String);
            if (s == null)
            {
                return false;
            }

            if (s.Length == 0)
            {
                return false;
            }

            // Spaces are stripped from the whole tag before splitting, so "id = 5 ; png = 2"
            // yields the entries "id=5" and "png=2". Tabs and other whitespace are kept.
            String[] params_ = s.Replace(" ", "").Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            int len = params_.Length;
            if (len == 0)
            {
                return false;
            }


            // Entries are handled in order, and a later entry overwrites an earlier one of the
            // same kind, so "bmp=1;png=4" ends with mImageType 2 and mImageID 4. Entries that
            // match no key are ignored.
            for (int i = 0; i < params_.Length; ++i)
            {
                String key = params_[i];

                if (key.StartsWith(kControlID + "=", StringComparison.OrdinalIgnoreCase))
                {
                    String value = key.Substring(kControlID.Length + 1);
                    // int.Parse throws FormatException for a value such as "id=abc" and
                    // OverflowException beyond the int range. Fields parsed before that entry stay
                    // set when the exception leaves Create.
                    mControlID = int.Parse(value);
                }
                else if (key.StartsWith(kImageBMPID + "=", StringComparison.OrdinalIgnoreCase))
                {
                    String value = key.Substring(kImageBMPID.Length + 1);
                    mImageID = int.Parse(value);
                    mImageType = kImageTypeBMP;
                }
                else if (key.StartsWith(kImagePNGID + "=", StringComparison.OrdinalIgnoreCase))
                {
                    String value = key.Substring(kImagePNGID.Length + 1);
                    mImageID = int.Parse(value);
                    mImageType = kImageTypePNG;
                }
                else if (key.StartsWith(kImageICOID + "=", StringComparison.OrdinalIgnoreCase))
                {
                    String value = key.Substring(kImageICOID.Length + 1);
                    mImageID = int.Parse(value);
                    mImageType = kImageTypeICO;
                }
                else if (key.StartsWith(kLabelTargetID + "=", StringComparison.OrdinalIgnoreCase))
                {
                    // The name is stored as text without checking it.
                    mTargetName = key.Substring(kLabelTargetID.Length + 1);
                }
                else if (key.StartsWith(kStyle + "=", StringComparison.OrdinalIgnoreCase))
                {
                    String value = key.Substring(kStyle.Length + 1);
                    // style= may appear more than once, and each occurrence ORs more bits into the
                    // existing style fields.
                    ParseStyle(value);
                }
            }

            // For elements that WPFCHelper.IsWindowType rejects, a bare number in the first entry
            // becomes the ID when no nonzero id= was parsed, so "100;png=3" gives ID 100. TryParse
            // writes 0 when the first entry is not a number, such as "png=3".
            if(mControlID == 0 && !WPFCHelper.IsWindowType(element)){

                // コントロールの場合です、数値指定はIDに
                int.TryParse(params_[0], out mControlID);
            }
            return true;
        }

    // Id-- Control ID, 
    public int GetControlID()
    {
    	// Returns 0 when Create found neither an id= entry nor a usable leading number.
    	return mControlID; 
    }
    
    public int GetImageType(){
      return mImageType;
    }

    /// <summary>
    /// The setters replace the parsed image values and do not check that the type is one of the
    /// kImageType codes.
    /// </summary>
    public void SetImageType(int type){
      mImageType = type;
    }

    public int GetImageID(){
      return mImageID;
    }
    
    public void SetImageID(int nID){
      mImageID = nID;
    }
    
    /// <summary>
    /// Null unless a target= entry was parsed.
    /// </summary>
    public string GetLabelTargetName(){
      return mTargetName;
    }
    
    /// <summary>
    /// Both style values hold bit patterns OR-ed together from the lookup tables. For example,
    /// style=WS_CHILD|WS_VISIBLE gives 0x50000000.
    /// </summary>
    public UInt32 GetStyle(){
      return mStyle;
    }

    public UInt32 GetExStyle(){
      return mExStyle;
    }
    
    /// <summary>
    /// The user data is stored as given, and ToString reports it when present.
    /// </summary>
    public object GetUserData(){
      return mUserData;
    }

    public void SetUserData(object data){
      mUserData = data;
    }
    
    /// <summary>
    /// Shows the tag as its user data's text, falling back to the identity string.
    /// </summary>
    public override string ToString()
    {
      return (mUserData != null) ? mUserData.ToString() : kIdentity;
    }

    // WPFCでサポートしている数値のみです
    static Dictionary<String,int> sStyleDict = null;
    /// <summary>
    /// Extended-style names are kept in a separate table so that ParseStyle can put their bits into
    /// mExStyle rather than mStyle.
    /// </summary>
    static Dictionary<String,int> sExStyleDict = null;

    /// <summary>
    /// Fills each table only while it is still null, so later calls do nothing. ParseStyle calls it
    /// before every lookup. Lookups use the dictionary's default case-sensitive comparer, so
    /// "ws_child" is not found, even though Tag keys themselves ignore case.
    /// </summary>
    public static void InitStyleDictionary()
    {
        if (sStyleDict == null)
        {
            // Several names share a value, such as WS_GROUP and WS_MINIMIZEBOX. That is allowed
            // because only keys must be unique, and Add would throw on a repeated key.
            sStyleDict = new Dictionary<String,int>();

            // common style
            sStyleDict.Add("WS_OVERLAPPED"       , 0x00000000);
            // unchecked is needed because 0x80000000 exceeds int.MaxValue. ParseStyle casts the
            // stored negative int back to uint, which restores the same bit pattern.
            sStyleDict.Add("WS_POPUP"            , unchecked((int)0x80000000));
            sStyleDict.Add("WS_CHILD"            , 0x40000000);
            sStyleDict.Add("WS_MINIMIZE"         , 0x20000000);
            sStyleDict.Add("WS_VISIBLE"          , 0x10000000);
            sStyleDict.Add("WS_DISABLED"         , 0x08000000);
            sStyleDict.Add("WS_CLIPSIBLINGS"     , 0x04000000);
            sStyleDict.Add("WS_CLIPCHILDREN"     , 0x02000000);
            sStyleDict.Add("WS_MAXIMIZE"         , 0x01000000);
            sStyleDict.Add("WS_CAPTION"          , 0x00C00000);     /* WS_BORDER | WS_DLGFRAME  */
            sStyleDict.Add("WS_BORDER"           , 0x00800000);
            sStyleDict.Add("WS_DLGFRAME"         , 0x00400000);
            sStyleDict.Add("WS_VSCROLL"          , 0x00200000);
            sStyleDict.Add("WS_HSCROLL"          , 0x00100000);
            sStyleDict.Add("WS_SYSMENU"          , 0x00080000);
            sStyleDict.Add("WS_THICKFRAME"       , 0x00040000);
            sStyleDict.Add("WS_GROUP"            , 0x00020000);
            sStyleDict.Add("WS_TABSTOP"          , 0x00010000);            
            sStyleDict.Add("WS_MINIMIZEBOX"      , 0x00020000);
            sStyleDict.Add("WS_MAXIMIZEBOX"      , 0x00010000);            
 
            sStyleDict.Add("WS_TILED"            , 0x00000000);
            sStyleDict.Add("WS_ICONIC"           , 0x20000000);
            sStyleDict.Add("WS_SIZEBOX"          , 0x00040000);
            
            // composite style
            sStyleDict.Add("WS_TILEDWINDOW"      , 0x00CF0000);
            // Composite entries hold several bits at once, so naming one ORs all of them in.
            sStyleDict.Add("WS_OVERLAPPEDWINDOW" , 0x00CF0000);
            sStyleDict.Add("WS_POPUPWINDOW"      , unchecked((int)0x80880000));
            sStyleDict.Add("WS_CHILDWINDOW"      , 0x40000000);

            // Button Control Styles
            sStyleDict.Add("BS_PUSHBUTTON",0x00000000);
            // Names from different control families share low values, and ParseStyle ORs whatever
            // names it is given regardless of family, so BS_DEFPUSHBUTTON|ES_CENTER gives 1.
            sStyleDict.Add("BS_DEFPUSHBUTTON",0x00000001);
            sStyleDict.Add("BS_CHECKBOX",0x00000002);
            sStyleDict.Add("BS_AUTOCHECKBOX",0x00000003);
            sStyleDict.Add("BS_RADIOBUTTON",0x00000004);
            sStyleDict.Add("BS_3STATE",0x00000005);
            sStyleDict.Add("BS_AUTO3STATE",0x00000006);
            sStyleDict.Add("BS_GROUPBOX",0x00000007);
            sStyleDict.Add("BS_USERBUTTON",0x00000008);
            sStyleDict.Add("BS_AUTORADIOBUTTON",0x00000009);
            sStyleDict.Add("BS_PUSHBOX",0x0000000A);
            sStyleDict.Add("BS_OWNERDRAW",0x0000000B);
            sStyleDict.Add("BS_TYPEMASK",0x0000000F);
            sStyleDict.Add("BS_LEFTTEXT",0x00000020);
            // Zero-valued names such as BS_TEXT are accepted but add no bits.
            sStyleDict.Add("BS_TEXT",0x00000000);
            sStyleDict.Add("BS_ICON",0x00000040);
            sStyleDict.Add("BS_BITMAP",0x00000080);
            sStyleDict.Add("BS_LEFT",0x00000100);
            sStyleDict.Add("BS_RIGHT",0x00000200);
            sStyleDict.Add("BS_CENTER",0x00000300);
            sStyleDict.Add("BS_TOP",0x00000400);
            sStyleDict.Add("BS_BOTTOM",0x00000800);
            sStyleDict.Add("BS_VCENTER",0x00000C00);
            sStyleDict.Add("BS_PUSHLIKE",0x00001000);
            sStyleDict.Add("BS_MULTILINE",0x00002000);
            sStyleDict.Add("BS_NOTIFY",0x00004000);
            sStyleDict.Add("BS_FLAT",0x00008000);
            sStyleDict.Add("BS_RIGHTBUTTON",0x00000020);

            // Edit Control Styles
            sStyleDict.Add("ES_LEFT",0x0000);
            sStyleDict.Add("ES_CENTER",0x0001);
            sStyleDict.Add("ES_RIGHT",0x0002);
            sStyleDict.Add("ES_MULTILINE",0x0004);
            sStyleDict.Add("ES_UPPERCASE",0x0008);
            sStyleDict.Add("ES_LOWERCASE",0x0010);
            sStyleDict.Add("ES_PASSWORD",0x0020);
            sStyleDict.Add("ES_AUTOVSCROLL",0x0040);
            sStyleDict.Add("ES_AUTOHSCROLL",0x0080);
            sStyleDict.Add("ES_NOHIDESEL",0x0100);
            sStyleDict.Add("ES_OEMCONVERT",0x0400);
            sStyleDict.Add("ES_READONLY",0x0800);
            sStyleDict.Add("ES_WANTRETURN",0x1000);
            sStyleDict.Add("ES_NUMBER",0x2000);

            // Combo Box styles
            sStyleDict.Add("CBS_SIMPLE"            , 0x0001);
            sStyleDict.Add("CBS_DROPDOWN"          , 0x0002);
            sStyleDict.Add("CBS_DROPDOWNLIST"      , 0x0003);
            sStyleDict.Add("CBS_OWNERDRAWFIXED"    , 0x0010);
            sStyleDict.Add("CBS_OWNERDRAWVARIABLE" , 0x0020);
            sStyleDict.Add("CBS_AUTOHSCROLL"       , 0x0040);
            sStyleDict.Add("CBS_OEMCONVERT"        , 0x0080);
            sStyleDict.Add("CBS_SORT"              , 0x0100);
            sStyleDict.Add("CBS_HASSTRINGS"        , 0x0200);
            sStyleDict.Add("CBS_NOINTEGRALHEIGHT"  , 0x0400);
            sStyleDict.Add("CBS_DISABLENOSCROLL"   , 0x0800);
            sStyleDict.Add("CBS_UPPERCASE"         , 0x2000);
            sStyleDict.Add("CBS_LOWERCASE"         , 0x4000);

            // List View Control Styles
            sStyleDict.Add("LVS_ICON",0x0000);
            sStyleDict.Add("LVS_REPORT",0x0001);
            sStyleDict.Add("LVS_SMALLICON",0x0002);
            sStyleDict.Add("LVS_LIST",0x0003);
            sStyleDict.Add("LVS_TYPEMASK",0x0003);
            sStyleDict.Add("LVS_SINGLESEL",0x0004);
            sStyleDict.Add("LVS_SHOWSELALWAYS",0x0008);
            sStyleDict.Add("LVS_SORTASCENDING",0x0010);
            sStyleDict.Add("LVS_SORTDESCENDING",0x0020);
            sStyleDict.Add("LVS_SHAREIMAGELISTS",0x0040);
            sStyleDict.Add("LVS_NOLABELWRAP",0x0080);
            sStyleDict.Add("LVS_AUTOARRANGE",0x0100);
            sStyleDict.Add("LVS_EDITLABELS",0x0200);
            sStyleDict.Add("LVS_OWNERDATA",0x1000);
            sStyleDict.Add("LVS_NOSCROLL",0x2000);
            sStyleDict.Add("LVS_ALIGNLEFT",0x0800);
            sStyleDict.Add("LVS_ALIGNMASK",0x0c00);
            sStyleDict.Add("LVS_NOCOLUMNHEADER",0x4000);
            sStyleDict.Add("LVS_NOSORTHEADER",0x8000);

            // Listbox Styles
            sStyleDict.Add("LBS_NOTIFY",0x00000001);
            sStyleDict.Add("LBS_SORT",0x00000002);
            sStyleDict.Add("LBS_NOREDRAW",0x00000004);
            sStyleDict.Add("LBS_MULTIPLESEL",0x00000008);
            sStyleDict.Add("LBS_OWNERDRAWFIXED",0x00000010);
            sStyleDict.Add("LBS_OWNERDRAWVARIABLE",0x00000020);
            sStyleDict.Add("LBS_HASSTRINGS",0x00000040);
            sStyleDict.Add("LBS_USETABSTOPS",0x00000080);
            sStyleDict.Add("LBS_NOINTEGRALHEIGHT",0x00000100);
            sStyleDict.Add("LBS_MULTICOLUMN",0x00000200);
            sStyleDict.Add("LBS_WANTKEYBOARDINPUT",0x00000400);
            sStyleDict.Add("LBS_EXTENDEDSEL",0x00000800);
            sStyleDict.Add("LBS_DISABLENOSCROLL",0x00001000);
            sStyleDict.Add("LBS_NODATA",0x00002000);
            sStyleDict.Add("LBS_NOSEL",0x00004000);
            sStyleDict.Add("LBS_COMBOBOX",0x00008000);
            sStyleDict.Add("LBS_STANDARD",0x00A00003);

            // Static Control Constants
            sStyleDict.Add("SS_LEFT",0x00000000);
            sStyleDict.Add("SS_CENTER",0x00000001);
            sStyleDict.Add("SS_RIGHT",0x00000002);
            sStyleDict.Add("SS_ICON",0x00000003);
            sStyleDict.Add("SS_BLACKRECT",0x00000004);
            sStyleDict.Add("SS_GRAYRECT",0x00000005);
            sStyleDict.Add("SS_WHITERECT",0x00000006);
            sStyleDict.Add("SS_BLACKFRAME",0x00000007);
            sStyleDict.Add("SS_GRAYFRAME",0x00000008);
            sStyleDict.Add("SS_WHITEFRAME",0x00000009);
            sStyleDict.Add("SS_USERITEM",0x0000000A);
            sStyleDict.Add("SS_SIMPLE",0x0000000B);
            sStyleDict.Add("SS_LEFTNOWORDWRAP",0x0000000C);
            sStyleDict.Add("SS_OWNERDRAW",0x0000000D);
            sStyleDict.Add("SS_BITMAP",0x0000000E);
            sStyleDict.Add("SS_ENHMETAFILE",0x0000000F);
            sStyleDict.Add("SS_ETCHEDHORZ",0x00000010);
            sStyleDict.Add("SS_ETCHEDVERT",0x00000011);
            sStyleDict.Add("SS_ETCHEDFRAME",0x00000012);
            sStyleDict.Add("SS_TYPEMASK",0x0000001F);
            sStyleDict.Add("SS_REALSIZECONTROL",0x00000040);
            sStyleDict.Add("SS_NOPREFIX",0x00000080);
            sStyleDict.Add("SS_NOTIFY",0x00000100);
            sStyleDict.Add("SS_CENTERIMAGE",0x00000200);
            sStyleDict.Add("SS_RIGHTJUST",0x00000400);
            sStyleDict.Add("SS_REALSIZEIMAGE",0x00000800);
            sStyleDict.Add("SS_SUNKEN",0x00001000);
            sStyleDict.Add("SS_EDITCONTROL",0x00002000);
            sStyleDict.Add("SS_ENDELLIPSIS",0x00004000);
            sStyleDict.Add("SS_PATHELLIPSIS",0x00008000);
            sStyleDict.Add("SS_WORDELLIPSIS",0x0000C000);
            sStyleDict.Add("SS_ELLIPSISMASK",0x0000C000);
            sStyleDict.Add("DS_CONTEXTHELP",0x00002000);
            
        }

        // This table is checked separately from the style table, so each table is built once even
        // if only one of them was still null.
        if (sExStyleDict == null)
        {
            sExStyleDict = new Dictionary<String, int>();

            // common style
            sExStyleDict.Add("WS_EX_DLGMODALFRAME"        , 0x00000001);     
            sExStyleDict.Add("WS_EX_NOPARENTNOTIFY"       , 0x00000004);
            sExStyleDict.Add("WS_EX_TOPMOST"              , 0x00000008);
            sExStyleDict.Add("WS_EX_ACCEPTFILES"          , 0x00000010);
            sExStyleDict.Add("WS_EX_TRANSPARENT"          , 0x00000020);
            sExStyleDict.Add("WS_EX_MDICHILD"             , 0x00000040);
            sExStyleDict.Add("WS_EX_TOOLWINDOW"           , 0x00000080);
            sExStyleDict.Add("WS_EX_WINDOWEDGE"           , 0x00000100);
            sExStyleDict.Add("WS_EX_CLIENTEDGE"           , 0x00000200);
            sExStyleDict.Add("WS_EX_CONTEXTHELP"          , 0x00000400);
            sExStyleDict.Add("WS_EX_RIGHT"                , 0x00001000);
            sExStyleDict.Add("WS_EX_LEFT"                 , 0x00000000);
            sExStyleDict.Add("WS_EX_RTLREADING"           , 0x00002000);
            sExStyleDict.Add("WS_EX_LTRREADING"           , 0x00000000);
            sExStyleDict.Add("WS_EX_LEFTSCROLLBAR"        , 0x00004000);
            sExStyleDict.Add("WS_EX_RIGHTSCROLLBAR"       , 0x00000000);
            sExStyleDict.Add("WS_EX_CONTROLPARENT"        , 0x00010000);
            sExStyleDict.Add("WS_EX_STATICEDGE"           , 0x00020000);
            sExStyleDict.Add("WS_EX_APPWINDOW"            , 0x00040000);
            sExStyleDict.Add("WS_EX_OVERLAPPEDWINDOW"     , 0x00000300);     /* WS_EX_WINDOWEDGE | WS_EX_CLIENTEDGE */
            sExStyleDict.Add("WS_EX_PALETTEWINDOW"        , 0x00000188);     /* WS_EX_WINDOWEDGE | WS_EX_TOOLWINDOW | WS_EX_TOPMOST */
            sExStyleDict.Add("WS_EX_LAYERED"              , 0x00080000);
            sExStyleDict.Add("WS_EX_NOREDIRECTIONBITMAP"  , 0x00200000);
            sExStyleDict.Add("WS_EX_LAYOUTRTL"            , 0x00400000);
            sExStyleDict.Add("WS_EX_COMPOSITED"           , 0x02000000);
            sExStyleDict.Add("WS_EX_NOACTIVATE"           , 0x08000000);
        }
    }


        /// <summary>
        /// Each name is looked up first in the style table and then in the extended table, so a
        /// name present in both would set only a style bit. Unknown names, including ones in the
        /// wrong case, are skipped without error.
        /// </summary>
        void ParseStyle(String valueString)
        {
            InitStyleDictionary();
            // Spaces are removed and empty pieces dropped, so "WS_CHILD | | WS_BORDER" yields two
            // names and mStyle gains 0x40800000.
            String[] arguments = valueString.Replace(" ", "").Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

	        for (int i = 0; i < arguments.Length; ++i)
	        {
		        String key = arguments[i];

                if (key != null)
                {
                    int value = 0;
                    if (sStyleDict.TryGetValue(key, out value))
                    {
                        // The cast turns negative entries such as WS_POPUP back into their uint
                        // bit pattern 0x80000000.
                        mStyle |= (uint)value;
                        // DS_CONTEXTHELP also sets the extended bit 0x400, the value the extended
                        // table holds for WS_EX_CONTEXTHELP, so style=DS_CONTEXTHELP puts 0x2000
                        // in mStyle and 0x400 in mExStyle.
                        if (key == "DS_CONTEXTHELP")
                        {
                            mExStyle |= 0x400;
                        }
                    }
                    else if (sExStyleDict.TryGetValue(key, out value))
                    {
                        // Extended names reach this branch only when the style table lacks them,
                        // and their bits go only into mExStyle.
                        mExStyle |= (uint)value;
                    }
                }
	        }
        }
    }
}
