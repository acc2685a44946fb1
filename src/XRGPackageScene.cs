/*
 * A JPG scene whose ExtractJpg fetches the image string for an item in the package tree through a
 * native database call.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace XRGUI
{
    public class XRGPackageScene : XRJpgScene
    {
        public XRGPackageScene() : base()
        {
            InitializeComponent();
        }

        protected override void ExtractJpg(int ID, StringBuilder str)
        {
            EXD_UnicodeString UnicodeString = new EXD_UnicodeString();
            // The unmanaged buffer is sized to the struct so the native call can write into it;
            // its contents are copied back into managed memory before FreeHGlobal releases it.
            IntPtr PtrUni = Marshal.AllocHGlobal(Marshal.SizeOf(UnicodeString));
            XRGBaseScene.XRDB_GetJpg(EXRDB_TreeView.EXRDB_TV_Pkg, ID, PtrUni);
            UnicodeString = (EXD_UnicodeString)Marshal.PtrToStructure(PtrUni, typeof(EXD_UnicodeString));
            str.Append(UnicodeString.mData);
            Marshal.FreeHGlobal(PtrUni);
        }
    }
}
