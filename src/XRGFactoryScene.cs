/*
 * Supplies factory-part picture paths to the picture scene. DisplayBox and DisplayRestBox call
 * ExtractJpg, which asks the adapter for the path that matches the tab's current mapping state. It
 * then appends that path to the caller's builder.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace XRGUI
{
    public class XRGFactoryScene : XRJpgScene
    {
        public XRGFactoryScene()
            :base()
        {
            InitializeComponent();
        }
        protected override void ExtractJpg(int ID, StringBuilder str)
        {
            EXD_UnicodeString JpgPath = new EXD_UnicodeString();
            IntPtr ptrJpgPath = Marshal.AllocHGlobal(Marshal.SizeOf(JpgPath));
            // With no mapping the buffer is freed and nothing is appended. The caller then shows
            // the built-in default picture for the empty path.
            if (Tab.CurrentState == EXRTab_State.EXRSMI_sNoMapping)
            {
                Marshal.FreeHGlobal(ptrJpgPath);
                return;
            }
            else if (Tab.CurrentState == EXRTab_State.EXRSMI_sPartialMap)
            {
                XRGBaseScene.XRDB_GetJpg(EXRDB_TreeView.EXRDB_TV_MappingPartial, ID, ptrJpgPath);
            }
            else if (Tab.CurrentState == EXRTab_State.EXRSMI_sTreeView)
            {
                XRGBaseScene.XRDB_GetJpg(EXRDB_TreeView.EXRDB_TV_Mapping, ID, ptrJpgPath);
            }
            JpgPath = (EXD_UnicodeString)Marshal.PtrToStructure(ptrJpgPath, typeof(EXD_UnicodeString));
            str.Append(JpgPath.mData);
            Marshal.FreeHGlobal(ptrJpgPath);
        }
    }
}
