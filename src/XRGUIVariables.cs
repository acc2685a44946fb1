/*
 * Declares small shared types: a time holder, enums for font and message kinds, a path-length
 * constant, and structs whose string fields are marshaled as inline buffers sized by that
 * constant.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;



namespace XRGUI
{
    public struct update_time
    {
            public int curr_time;
    };

    public enum XRGUI_FontType
    {
        Regular, Bold, Italic, Underline
    }

    public enum XRGUI_MsgType
    {
        Debug, Warning, Report, Instruct
    };

    public enum XRGUI_MsgFont
    {
        Default, Bold, Font1
    }

    public struct GUIConstants
    {
           /// <summary>
           /// This value is used as SizeConst for the string fields of EXD_UnicodeString and
           /// TXRG_Param, so changing it changes the unmanaged size of both structs.
           /// </summary>
           public const int XRDB_PathLen = 512;
    }

    public struct EXD_UnicodeString
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = GUIConstants.XRDB_PathLen)]
        public string mData;
    }

    /// <summary>
    /// This has the same name and signature as System.Windows.Forms.ScrollEventHandler. Inside
    /// namespace XRGUI, a member of the namespace takes precedence over a using directive, so the
    /// bare name resolves to this delegate.
    /// </summary>
    public delegate void ScrollEventHandler(object sender, ScrollEventArgs e);

    /// <summary>
    /// The field order matches the Win32 SCROLLINFO structure. The Win32 scroll-info calls expect
    /// cbSize to hold the size of the structure.
    /// </summary>
    public struct ScrollInfoStruct
    {
        public int cbSize;
        public int fMask;
        public int nMin;
        public int nMax;
        public int nPage;
        public int nPos;
        public int nTrackPos;
    }

    /// <summary>
    /// Value comes first, followed by Name and Unit, each a fixed buffer of XRDB_PathLen
    /// characters. Reordering the fields changes the unmanaged layout.
    /// </summary>
    public struct TXRG_Param
    {
        public double Value;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = GUIConstants.XRDB_PathLen)]
        public string Name;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = GUIConstants.XRDB_PathLen)]
        public string Unit;
    }
}
