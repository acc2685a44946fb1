using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace XRGUI
{
    /// <summary>
    /// SCROLLABLE TREEVIEW CONTROL
    /// </summary>
    public class MyScrollTree : TreeView
    {
        public event ScrollEventHandler Scroll;
        protected void OnIdle(object s, EventArgs e)
        {
            ScrollEventHandler handler = Scroll;
            // The handler is copied first so a subscriber leaving between the null check and the
            // call cannot cause a null call.
            if (handler != null)
                handler(this, tmpScrollArgs);
            // Unhooking after one report means a burst of scroll messages before the app goes idle
            // yields a single event carrying only the last position.
            if (idleHooked)
            {
                Application.Idle -= new EventHandler(OnIdle);
                idleHooked = false;
            }
        }//END OnIdle
        protected virtual void OnScroll(ScrollEventArgs e)
        {
            // ScrollEventArg must be preserved for OnIdle method use
            tmpScrollArgs = e;
            // Hook Idle event to ensure delayed calculations
            if (!idleHooked)
            {
                // The flag keeps the handler from being added twice, which would report the same
                // scroll twice per idle.
                Application.Idle += new EventHandler(OnIdle);
                idleHooked = true;
            }
        }//END OnScroll
        protected override void WndProc(ref  Message m)
        {
            try
            {
                // Let base class method run -
                // if not, no scrolling will occur 
                base.WndProc(ref  m);
                // Check Message indicating scrolling action:
                // *** SCROLLBAR DRAG ***
                if (m.Msg == NativeMethods.WM_VSCROLL ||
                    // *** SCROLL INFO SET ***
                    m.Msg == NativeMethods.SBM_SETSCROLLINFO ||
                    // *** SCROLL WHEEL ***
                    m.Msg == NativeMethods.WM_MOUSEWHEEL)
                {
                    RaiseScrollEvent(m.HWnd);
                }
            }
            catch { }
        }//END WndProc
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // keyboard-invoked scrolling uses OnKeyDown event
            base.OnKeyDown(e);
            // This runs on every key, not only scrolling keys, so listeners may get a report with
            // an unchanged position.
            RaiseScrollEvent(this.Handle);
        }//END OnKeyDown
        /// <summary>
        /// Invoked after scrolling to raise a ScrollEvent
        /// </summary>
        /// <param name="handle"></param>
        private void RaiseScrollEvent(IntPtr handle)
        {
            ScrollInfoStruct scrollInfo = new ScrollInfoStruct();
            scrollInfo.fMask = NativeMethods.SIF_ALL;
            // GetScrollInfo needs cbSize set to the struct size, or the call fails and the fields
            // stay zero.
            scrollInfo.cbSize = Marshal.SizeOf(scrollInfo);
            NativeMethods.GetScrollInfo(handle, NativeMethods.SB_VERT, ref scrollInfo);
            ScrollEventArgs e = new ScrollEventArgs();
            e.SINFO = scrollInfo;
            OnScroll(e);
        }//END RaiseScrollEvent
        /// <summary>
        /// Call this function to scroll
        /// </summary>
        public void ScrollToPosition(ScrollEventArgs e)
        {
            ScrollInfoStruct scrollInfo = e.SINFO;
            ScrollInfoStruct BEFORE = new ScrollInfoStruct();
            BEFORE.fMask = NativeMethods.SIF_ALL;
            BEFORE.cbSize = Marshal.SizeOf(scrollInfo);
            NativeMethods.GetScrollInfo(this.Handle, NativeMethods.SB_VERT, ref BEFORE);
            // Skipping an equal position avoids a needless redraw and keeps two lists that mirror
            // each other from scrolling back and forth.
            if (BEFORE.nPos != scrollInfo.nPos)
            {
                IntPtr hwnd = this.Handle;
                // Setting the scrollbar alone moves only the thumb, so the WM_VSCROLL that follows
                // is what makes the tree scroll its content.
                NativeMethods.SetScrollInfo(hwnd.ToInt32(), NativeMethods.SB_VERT, ref scrollInfo, true);
                // wParam packs SB_THUMBTRACK in the low word and the position in the high word,
                // e.g. position 12 gives 5 + 65536 * 12 = 786437; positions above 32767 overflow
                // the signed int.
                NativeMethods.SendMessageLong(this.Handle.ToInt32(), NativeMethods.WM_VSCROLL, NativeMethods.SB_THUMBTRACK + 65536 * scrollInfo.nPos, 0);
            }//END IF
        }//END ScrollToPosition
        //PRIVATE MEMBERS
        private ScrollEventArgs tmpScrollArgs;
        internal sealed class NativeMethods
        {
            // Get Scroll Information
            [DllImport("user32.dll", EntryPoint = "GetScrollInfo", SetLastError = true)]
            internal static extern int GetScrollInfo(IntPtr hWnd, int n,ref ScrollInfoStruct lpScrollInfo);
            // Message Constants (WinUser.h)
            public const int SBM_SETSCROLLINFO = 233;
            public const int WM_VSCROLL = 277;
            public const int WM_MOUSEWHEEL = 522;
            public const int SB_VERT = 1;
            public const int SB_THUMBTRACK = 5;
            // Used with SetScrollInfo and GetScrollInfo
            public const int SIF_TRACKPOS = 0X10;
            public const int SIF_RANGE = 0X1;
            public const int SIF_POS = 0X4;
            public const int SIF_PAGE = 0X2;
            /// <summary>
            /// SIF_ALL asks for range, page, position and track position together.
            /// </summary>
            public const int SIF_ALL = SIF_RANGE | SIF_PAGE | SIF_POS | SIF_TRACKPOS;
            // Set Scroll Information
            [DllImport("user32.dll", EntryPoint = "SetScrollInfo")]
            internal static extern int SetScrollInfo(int hWnd, int n,
                [MarshalAs(UnmanagedType.Struct)] ref ScrollInfoStruct
                lpcScrollInfo, bool b);
            // Send Message
            [DllImport("user32.dll", EntryPoint = "SendMessageA")]
            internal static extern int SendMessageLong(int hwnd, uint
                wMsg, int wParam, int lParam);
        }//END NativeMethod
        private bool idleHooked = false;
    }//END MyScrollTree
}
